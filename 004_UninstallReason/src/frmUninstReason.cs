/*
 * Collects an uninstall reason from four check boxes and a free-text box, then posts it along with
 * the user name, software version, Windows name and cpid, and ends the process. At construction,
 * init decrypts a config file next to the executable, reads the username from the decrypted copy
 * and deletes that copy. The username field is the only state carried from init to the submit
 * handler. Every check box or text change calls changeState, which keeps the picSure image button
 * disabled until some reason is given. Clicking picSure joins the reasons, reads system.ini, sends
 * the report and exits with code 0.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using UninstallReason.Properties;
using Navi.Base.NetWork;
using Navi.Base.Control;

namespace UninstallReason
{
    public partial class frmUninstReason : Form
    {
        /// <summary>
        /// Filled by init from the decrypted config. It stays empty if neither file exists or
        /// reading throws, and is then sent as an empty name.
        /// </summary>
        String username = "";
        public frmUninstReason()
        {
            InitializeComponent();
            init();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private void init()
        {
            try
            {
                MyNaviInfo info = new MyNaviInfo();
                // The decrypted copy is deleted only after ReadCFGInfo returns; if reading throws,
                // the empty catch leaves it on disk.
                String afterName = Application.StartupPath + @"\naviInfo.cld";
                String beforename = Application.StartupPath + @"\navi.cld";
                if (System.IO.File.Exists(beforename))
                {
                    MyNaviInfo.DecryptFile(beforename, afterName, "CFG_FILE_KEY_PLACEHOLDER");
                }
                // Tested separately from navi.cld, so a decrypted copy left on disk by an earlier
                // run is still read even when navi.cld is absent.
                if (System.IO.File.Exists(afterName))
                {
                    info = info.ReadCFGInfo(afterName);
                    username = info.username;
                    System.IO.File.Delete(afterName);
                }
            }
            catch (Exception)
            {
                
                
            }
            
        }
        private void button1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Maps Environment.OSVersion to a display name by platform and Major.Minor. For example,
        /// an NT platform with version 6.1 yields "Windows 7"; any pair not listed, or an
        /// exception, yields the unknown string 未知.
        /// </summary>
        private String getWinType() //获取windows操作系统 版本
        {
            String win = "";
            try
            {
                OperatingSystem osInfo = System.Environment.OSVersion;
                Version systemVersion = osInfo.Version;
                int pID = (int)osInfo.Platform; //判断是Windows 95/98/2000 OR Windows NT
                // Win32Windows is the 95/98/Me family; every other PlatformID, Win32NT included,
                // is matched against the NT table below.
                if (pID == (int)PlatformID.Win32Windows) //windows 95/98/me
                {
                    if (systemVersion.Major == 4 && systemVersion.Minor == 0)
                    {
                        win = "Windows 95";
                    }
                    else if (systemVersion.Major == 4 && systemVersion.Minor == 10)
                    {
                        win = "Windows 98";
                    }
                    else if (systemVersion.Major == 4 && systemVersion.Minor == 90)
                    {
                        win = "Windows Me";
                    }
                    else
                    {
                        win = "未知";
                    }
                }
                else //以下是windows NT/2000/2003/xp/7
                {
                    if (systemVersion.Major == 4 && systemVersion.Minor == 0)
                    {
                        win = "Windows NT";
                    }
                    else if (systemVersion.Major == 5 && systemVersion.Minor == 1)
                    {
                        win = "Windows XP";
                    }
                    else if (systemVersion.Major == 5 && systemVersion.Minor == 2)
                    {
                        win = "Windows 2003";
                    }
                    else if (systemVersion.Major == 6 && systemVersion.Minor == 0)
                    {
                        win = "Windows Vista";
                    }
                    else if (systemVersion.Major == 6 && systemVersion.Minor == 1)
                    {
                        win = "Windows 7";
                    }
                    else if (systemVersion.Major == 5 && systemVersion.Minor == 0)//WIN2000
                    {
                        win = "Windows 2000";
                    }
                    else
                    {
                        win = "未知";
                    }
                }
            }
            catch (Exception)
            {
                win = "未知";
            }
            return win;

        }

        private void frmUninstReason_Resize(object sender, EventArgs e)
        {
        }
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            try
            {
            // Joins the chosen reasons with '^' in check-box order, then the free text. For
            // example, boxes 1 and 3 checked plus text " slow " gives chbox1.Text + "^" +
            // chbox3.Text + "^slow".
            String reasonText = "";
            if(chbox1.Checked)
            reasonText = chbox1.Text;
            if (chbox2.Checked)
            {
                if (reasonText.Length > 0)
                    reasonText += "^" + chbox2.Text;
                else
                    reasonText = chbox2.Text;
            }
            if (chbox3.Checked)
            {
                 if (reasonText.Length > 0)
                    reasonText += "^" + chbox3.Text;
                else
                    reasonText = chbox3.Text;
            }

            if (chbox4.Checked)
            {
                if (reasonText.Length > 0)
                    reasonText += "^" + chbox4.Text;
                else
                    reasonText = chbox4.Text;
            }
            // The text is trimmed both for the emptiness test and when appended, so
            // whitespace-only input adds nothing.
            if (reason.Text.Trim().Length > 0)
            {
                if (reasonText.Length > 0)
                    reasonText += "^" + reason.Text.Trim();
                else
                    reasonText = reason.Text.Trim();
            }
            // Caps the result at 200 UTF-16 chars, which may cut a label or the free text mid-way.
            // The length check is needed because Substring throws when the length runs past the
            // end.
            if(reasonText.Length>200)
            reasonText = reasonText.Substring(0, 200);
                try
                {
                    String version = IniFile.IniReadValue(Application.StartupPath + "\\system.ini", "SoftWare", "SoftVer");
                    String cpid = IniFile.IniReadValue(Application.StartupPath + "\\system.ini", "System", "cpid");
                    // An empty cpid entry is sent as "0".
                    if (cpid == "")
                        cpid = "0";
                    if (username.Length > 0 || version.Length > 0 || cpid.Length > 0 || reasonText.Length>0)
                    {
                        UserInfo info = new UserInfo();
                        // The Boolean result is not used; the form exits whether the request
                        // succeeded or not.
                        Boolean flag = info.UnInstallReason("http://www.navi-portal.example/pcinfo.php?mod=uninstall&cld_pc=1", username, version, getWinType(), cpid, reasonText);
                        info = null;
                    }
                }
                catch (Exception)
                {

                    
                }
            }
            catch (Exception)
            {

                
            }

            // Reached on every path, including after swallowed exceptions, so submitting always
            // ends the whole process with code 0 rather than only closing the form.
            Environment.Exit(0);
        }

        private void reason_TextChanged(object sender, EventArgs e)
        {
            changeState();
        }
        /// <summary>
        /// The enabled state and the image switch together: picSure shows the ok image and accepts
        /// clicks only while some box is checked or the text has a non-blank character.
        /// </summary>
        private void changeState()
        {
            if(chbox1.Checked || chbox2.Checked || chbox3.Checked || chbox4.Checked || reason.Text.Trim().Length>0)
{
	picSure.Image = Resources.ok;
	picSure.Enabled = true;
}else{
	picSure.Enabled = false;
	picSure.Image = Resources.ok_hui;

}
        }
        /// <summary>
        /// Each box wires both CheckedChanged and CheckStateChanged to changeState, so one toggle
        /// runs it twice. The update sets the same values each time, so the repeat does no harm.
        /// </summary>
        private void chbox1_CheckedChanged(object sender, EventArgs e)
        {
            changeState();
        }

        private void chbox1_CheckStateChanged(object sender, EventArgs e)
        {
            changeState();
        }

        private void chbox2_CheckedChanged(object sender, EventArgs e)
        {
            changeState();
        }

        private void chbox2_CheckStateChanged(object sender, EventArgs e)
        {
            changeState();
        }

        private void chbox3_CheckedChanged(object sender, EventArgs e)
        {
            changeState();
        }

        private void chbox3_CheckStateChanged(object sender, EventArgs e)
        {
            changeState();
        }

        private void chbox4_CheckedChanged(object sender, EventArgs e)
        {
            changeState();
        }

        private void chbox4_CheckStateChanged(object sender, EventArgs e)
        {
            changeState();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A failure to launch the browser is ignored and the form stays open.
            try
            {
                System.Diagnostics.Process.Start("http://www.navi-vendor.example/");
            }
            catch (Exception)
            {
                
                
            }
        }
    }
}
