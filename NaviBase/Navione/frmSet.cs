/*
 * Settings dialog that loads four [Config] keys from system.ini into its controls on Load and
 * writes them back only when OK is pressed. Edits are discarded on Cancel or the close box because
 * nothing is written outside btnOK_Click. The tip checkbox is stored inverted: checked is saved as
 * istip "false", and an empty or "false" value loads as checked, so a missing key shows the prompt
 * option on.
 */
using System;
using System.Windows.Forms;
using Navi.Base.Control;

namespace Navi.Base.Navione
{
    /// <summary>
    /// 设置：关闭主窗口时是否询问 (istip)、关闭即退出还是最小化到托盘 (isclose)、自动登录 (itemlogin)、
    /// 下载目录 (filedown)，保存在程序目录 system.ini 的 [Config]
    /// </summary>
    internal partial class frmSet : Form
    {
        private readonly string iniPath = Application.StartupPath + "\\system.ini";

        public frmSet()
        {
            InitializeComponent();
        }

        private void frmSet_Load(object sender, EventArgs e)
        {
            // istip 为空或 "false" 时主窗口关闭前弹出询问
            string istip = IniFile.IniReadValue(iniPath, "Config", "istip");
            chkTip.Checked = istip == "" || istip == "false";
            rdoExit.Checked = IniFile.IniReadValue(iniPath, "Config", "isclose") == "true";
            // The radio buttons are set as a pair so exactly one is on, even when isclose is
            // missing or not "true".
            rdoTray.Checked = !rdoExit.Checked;
            chkAutoLogin.Checked = IniFile.IniReadValue(iniPath, "Config", "itemlogin") == "true";
            txtFileDown.Text = IniFile.IniReadValue(iniPath, "Config", "filedown");
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                // The browser opens at the current text, and a cancelled dialog leaves the text
                // unchanged.
                dlg.SelectedPath = txtFileDown.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    txtFileDown.Text = dlg.SelectedPath;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            IniFile.IniWriteValue(iniPath, "Config", "istip", chkTip.Checked ? "false" : "true");
            IniFile.IniWriteValue(iniPath, "Config", "isclose", rdoExit.Checked ? "true" : "false");
            IniFile.IniWriteValue(iniPath, "Config", "itemlogin", chkAutoLogin.Checked ? "true" : "false");
            // Trimmed so spaces around the path are not stored.
            IniFile.IniWriteValue(iniPath, "Config", "filedown", txtFileDown.Text.Trim());
            // A ShowDialog caller sees OK only after the values are written; Cancel closes without
            // setting it, which a modal caller sees as Cancel.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
