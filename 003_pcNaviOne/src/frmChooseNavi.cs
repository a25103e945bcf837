/*
 * Lets the user pick one of two drives that hold a navigation install and stores the pick in the
 * shared frmMain.devNaviPath. The constructor clears that path, so OK closes with DialogResult.OK
 * only after a radio button has set it.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Navi.Base.Control;

namespace pcNaviOne
{
    /// <summary>
    /// 两张存储卡都有导航时，选择要升级的一张
    /// </summary>
    public partial class frmChooseNavi : Form
    {
        private string[] drives = new string[2];

        /// <summary>
        /// list：盘符 ("E:") 对应导航版本
        /// </summary>
        public frmChooseNavi(Hashtable list)
        {
            InitializeComponent();
            frmMain.devNaviPath = "";
            int i = 0;
            foreach (DictionaryEntry de in list)
            {
                // Only the first two entries fit the two radio buttons, and Hashtable order
                // decides which drive goes on rb1.
                if (i > 1) break;
                drives[i] = de.Key.ToString();
                RadioButton rb = i == 0 ? rb1 : rb2;
                rb.Text = de.Key + "盘  导航版本:" + de.Value;
                i++;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (rb1.Checked) frmMain.devNaviPath = drives[0];
            if (rb2.Checked) frmMain.devNaviPath = drives[1];
            if (frmMain.devNaviPath != "")
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                OBDAREXMessageBox.Show("请选择一张存储卡");
            }
        }
    }
}
