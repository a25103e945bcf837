/*
 * Asks what closing the main window should do, preselecting an option from [Config] isclose in
 * system.ini beside the executable. OK writes isclose and istip back and closes with Yes; Cancel
 * closes with Cancel and writes nothing.
 */
using System;
using System.Windows.Forms;
using Navi.Base.Control;

namespace pcNaviOne
{
    /// <summary>
    /// 关闭主窗体时的确认：退出程序或最小化到托盘，可选不再提示
    /// </summary>
    public partial class frmExit : Form
    {
        private string iniPath = Application.StartupPath + "\\system.ini";

        public frmExit()
        {
            InitializeComponent();
            // Any value other than exactly "true" preselects the tray option.
            if (IniFile.IniReadValue(iniPath, "Config", "isclose") == "true")
                rbExit.Checked = true;
            else
                rbTray.Checked = true;
        }

        /// <summary>
        /// 记下选择 ([Config] isclose、istip)，以 Yes 关闭
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            IniFile.IniWriteValue(iniPath, "Config", "isclose", rbExit.Checked ? "true" : "false");
            IniFile.IniWriteValue(iniPath, "Config", "istip", chkNoTip.Checked ? "true" : "false");
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
