/*
 * Lets the user pick one drive from a list of up to five passed in by the caller, with its free
 * space shown beside it. The constructor stores the list and calls Inits, which resets five
 * checkbox and label pairs and fills those the list needs. Each box's click handler writes the
 * chosen drive's root into the shared frmMain.devPath and unchecks the others. The refresh button
 * reruns Inits, and the continue button closes the dialog with OK only once a drive is chosen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Navi.Base.Control;

namespace pcNaviOne
{
    /// <summary>
    /// 选择升级盘
    /// </summary>
    public partial class frmChoose : Form
    {
        /// <summary>
        /// Item i of this list belongs to ckb(i+1) and lab(i+1), and the click handlers index it
        /// directly on that basis.
        /// </summary>
        public List<DriveInfo> devlist = null;
        /// <summary>
        /// This constructor leaves devlist null and skips Inits, so the designer's placeholder
        /// texts stay on screen.
        /// </summary>
        public frmChoose()
        {
            InitializeComponent();
        }
        public frmChoose( List<DriveInfo> list)
        {
            InitializeComponent();
            devlist = list;
            // Inits writes to the controls, so it has to follow InitializeComponent, which creates
            // them.
            Inits();
        }
        /// <summary>
        /// Texts go back to the placeholders before the drive names are prefixed, so repeated
        /// refreshes don't stack names: with a root of "E:\" the box reads "E:\盘" after each call,
        /// not "E:\E:\盘".
        /// </summary>
        public void Inits()
        {
            // Clearing the chosen path means a refresh discards the earlier pick, and continuing
            // needs a box clicked into the checked state again, so the boxes are cleared too.
            frmMain.devPath = "";
            ckb1.Checked = false;
            ckb2.Checked = false;
            ckb3.Checked = false;
            ckb4.Checked = false;
            ckb5.Checked = false;
            ckb1.Text = "盘";
            ckb2.Text = "盘";
            ckb3.Text = "盘";
            ckb4.Text = "盘";
            ckb5.Text = "盘";
            lab1.Text = "可用空间:";
            lab2.Text = "可用空间:";
            lab3.Text = "可用空间:";
            lab4.Text = "可用空间:";
            lab5.Text = "可用空间:";
            if (devlist != null)
            {
                // Only counts 2 to 5 fill the controls, and any other count leaves the bare
                // placeholders. ckb1 and ckb2 are visible from the designer, and the rest are
                // shown here as the count requires. A drive removed since the list was made is
                // not ready, and its free space is left out.
                if (devlist.Count == 2)
                {
                    ckb1.Text = devlist[0].Name + ckb1.Text;
                    // AvailableFreeSpace is a long, so each division truncates: 15,000,000,000
                    // bytes gives 14648437, then 14305, then 13, and the label reads "可用空间:13G".
                    if (devlist[0].IsReady) lab1.Text += devlist[0].AvailableFreeSpace / 1024 / 1024 / 1024 + "G";
                    ckb2.Text = devlist[1].Name + ckb2.Text;
                    if (devlist[1].IsReady) lab2.Text += devlist[1].AvailableFreeSpace / 1024 / 1024 / 1024 + "G";
                }
                if (devlist.Count == 3)
                {
                    // Visibility is only ever switched on here. Since devlist is fixed after
                    // construction, a refresh shows the same set of boxes.
                    ckb3.Visible = true;
                    lab3.Visible = true;
                    ckb1.Text = devlist[0].Name + ckb1.Text;
                    if (devlist[0].IsReady) lab1.Text += devlist[0].AvailableFreeSpace / 1024 / 1024 / 1024 + "G";
                    ckb2.Text = devlist[1].Name + ckb2.Text;
                    if (devlist[1].IsReady) lab2.Text += devlist[1].AvailableFreeSpace / 1024 / 1024 / 1024 + "G";
                    ckb3.Text = devlist[2].Name + ckb3.Text;
                    if (devlist[2].IsReady) lab3.Text += devlist[2].AvailableFreeSpace / 1024 / 1024 / 1024 + "G";
                }
                if (devlist.Count == 4)
                {
                    ckb3.Visible = true;
                    lab3.Visible = true;
                    ckb4.Visible = true;
                    lab4.Visible = true;
                    ckb1.Text = devlist[0].Name + ckb1.Text;
                    if (devlist[0].IsReady) lab1.Text += devlist[0].AvailableFreeSpace / 1024 / 1024 / 1024 + "G";
                    ckb2.Text = devlist[1].Name + ckb2.Text;
                    if (devlist[1].IsReady) lab2.Text += devlist[1].AvailableFreeSpace / 1024 / 1024 / 1024 + "G";
                    ckb3.Text = devlist[2].Name + ckb3.Text;
                    if (devlist[2].IsReady) lab3.Text += devlist[2].AvailableFreeSpace / 1024 / 1024 / 1024 + "G";
                    ckb4.Text = devlist[3].Name + ckb4.Text;
                    if (devlist[3].IsReady) lab4.Text += devlist[3].AvailableFreeSpace / 1024 / 1024 / 1024 + "G";
                }
                if (devlist.Count == 5)
                {
                    ckb3.Visible = true;
                    lab3.Visible = true;
                    ckb4.Visible = true;
                    lab4.Visible = true;
                    ckb5.Visible = true;
                    lab5.Visible = true;
                    ckb1.Text = devlist[0].Name + ckb1.Text;
                    if (devlist[0].IsReady) lab1.Text += devlist[0].AvailableFreeSpace / 1024 / 1024 / 1024 + "G";
                    ckb2.Text = devlist[1].Name + ckb2.Text;
                    if (devlist[1].IsReady) lab2.Text += devlist[1].AvailableFreeSpace / 1024 / 1024 / 1024 + "G";
                    ckb3.Text = devlist[2].Name + ckb3.Text;
                    if (devlist[2].IsReady) lab3.Text += devlist[2].AvailableFreeSpace / 1024 / 1024 / 1024 + "G";
                    ckb4.Text = devlist[3].Name + ckb4.Text;
                    if (devlist[3].IsReady) lab4.Text += devlist[3].AvailableFreeSpace / 1024 / 1024 / 1024 + "G";
                    ckb5.Text = devlist[4].Name + ckb5.Text;
                    if (devlist[4].IsReady) lab5.Text += devlist[4].AvailableFreeSpace / 1024 / 1024 / 1024 + "G";
                }
            }
        }
        /// <summary>
        /// Empty; all setup runs in the constructor.
        /// </summary>
        private void frmChoose_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// WinForms toggles Checked before raising Click, so this test sees the new state. Setting
        /// Checked on the other boxes from code raises no Click, so the handlers never call one
        /// another.
        /// </summary>
        private void ckb1_Click(object sender, EventArgs e)
        {
            if (ckb1.Checked)
            {
                // The first two characters of the root name keep the drive letter and colon, so
                // "E:\" becomes "E:". Unchecking the other boxes makes the five act as a single
                // choice. Clicking a checked box unchecks it and clears the chosen path.
                frmMain.devPath = devlist[0].Name.Substring(0, 2);
                ckb2.Checked = false;
                ckb3.Checked = false;
                ckb4.Checked = false;
                ckb5.Checked = false;
            }
            else
            {
                frmMain.devPath = "";
            }
        }

        /// <summary>
        /// Same pattern as ckb1_Click with item 1. The handlers for ckb3 to ckb5 use items 2 to 4.
        /// </summary>
        private void ckb2_Click(object sender, EventArgs e)
        {
            if (ckb2.Checked)
            {
                frmMain.devPath = devlist[1].Name.Substring(0, 2);
                ckb1.Checked = false;
                ckb3.Checked = false;
                ckb4.Checked = false;
                ckb5.Checked = false;
            }
            else
            {
                frmMain.devPath = "";
            }
        }

        private void ckb3_Click(object sender, EventArgs e)
        {
            if (ckb3.Checked)
            {
                frmMain.devPath = devlist[2].Name.Substring(0, 2);
                ckb1.Checked = false;
                ckb2.Checked = false;
                ckb4.Checked = false;
                ckb5.Checked = false;
            }
            else
            {
                frmMain.devPath = "";
            }
        }

        private void ckb4_Click(object sender, EventArgs e)
        {
            if (ckb4.Checked)
            {
                frmMain.devPath = devlist[3].Name.Substring(0, 2);
                ckb1.Checked = false;
                ckb3.Checked = false;
                ckb2.Checked = false;
                ckb5.Checked = false;
            }
            else
            {
                frmMain.devPath = "";
            }
        }

        private void ckb5_Click(object sender, EventArgs e)
        {
            if (ckb5.Checked)
            {
                frmMain.devPath = devlist[4].Name.Substring(0, 2);
                ckb1.Checked = false;
                ckb3.Checked = false;
                ckb4.Checked = false;
                ckb2.Checked = false;
            }
            else
            {
                frmMain.devPath = "";
            }
        }

        /// <summary>
        /// The caller reads frmMain.devPath once the dialog returns OK. With no drive chosen, a
        /// message is shown and the dialog stays open.
        /// </summary>
        private void obdarexButton1_Click(object sender, EventArgs e)
        {
            if (frmMain.devPath != "")
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                OBDAREXMessageBox.Show("请选择存储一张存储卡");
            }
        }

        /// <summary>
        /// Refresh rereads readiness and free space from the same DriveInfo objects and clears the
        /// current pick. It lists no new drives because devlist is left unchanged.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Inits();
        }

    }
}
