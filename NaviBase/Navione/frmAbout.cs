/*
 * Shows the product name and the SoftVer value from [SoftWare] in system.ini beside the program;
 * OK or Esc closes the dialog.
 */
using System;
using System.Windows.Forms;
using Navi.Base.Control;

namespace Navi.Base.Navione
{
    /// <summary>
    /// 关于：程序名称与版本 (程序启动时写入程序目录 system.ini 的 [SoftWare] SoftVer)
    /// </summary>
    internal partial class frmAbout : Form
    {
        public frmAbout()
        {
            InitializeComponent();
            lblName.Text = Application.ProductName;
            lblVersion.Text = "版本 " + IniFile.IniReadValue(Application.StartupPath + "\\system.ini", "SoftWare", "SoftVer");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
