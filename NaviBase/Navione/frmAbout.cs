using System;
using System.Windows.Forms;

namespace Navi.Base.Navione
{
    /// <summary>
    /// 关于：程序名称与版本
    /// </summary>
    internal partial class frmAbout : Form
    {
        public frmAbout()
        {
            InitializeComponent();
            lblName.Text = Application.ProductName;
            lblVersion.Text = "版本 " + Application.ProductVersion;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
