/*
 * Hosts a login area on the right and a four-slot promotional image carousel on the left, in one
 * borderless window. On load, Inits shows the device-info sub-form if a user is already logged in.
 * Otherwise it tries automatic login with credentials decrypted from the local config file, but
 * only when system.ini allows it and the machine is online; failing that, it shows the login
 * sub-form. Sub-forms are swapped into panelMain through the static Common.onChangeForm event,
 * which Loging triggers via Common.ChangeForm. A background thread refreshes the ad list and
 * images and raises picDownOk when done; the carousel timer then reloads folderFile, which it
 * shares with the indicator labels and the picture click handler through selected.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using Navi.Base.NetWork;
using Navi.Base.Control;
using Navi.Base.Method;
using Navi.Base.Navione;
using Navi.Control.Autoupdate;


namespace pcNaviOne
{
    public class frmLoginMain : Form
    {
        /// <summary>
        /// Only the boolean result of this wininet call is used, as an online/offline test; the
        /// connection description flags are ignored.
        /// </summary>
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int connectionDescription, int reservedValue);
        private System.ComponentModel.IContainer components =null;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Timer timerImageViewer;
        private System.Windows.Forms.Label labT1;
        private System.Windows.Forms.Label labT4;
        private System.Windows.Forms.Label labT3;
        private System.Windows.Forms.Label labT2;

        /// <summary>
        /// Holds the user name, password and device list read from the decrypted config; Inits may
        /// replace it with ReadCFGInfo's result, and Loging rebuilds it when it has no device list.
        /// </summary>
        private MyNaviInfo info = new MyNaviInfo();
        /// <summary>
        /// naviInfo.cld is a transient plain working file: it is written by decryption or by Loging
        /// and deleted right after use, while navi.cld is the copy that persists.
        /// </summary>
        private string enfilepath = Application.StartupPath + "\\naviInfo.cld";
        private string denfilepath = Application.StartupPath + "\\navi.cld";
        private string username = "";
        private string password = "";
        /// <summary>
        /// Current carousel slot, always 0 to 3; it indexes the rows of folderFile and picks which
        /// indicator label is green.
        /// </summary>
        private int selected = 0;
        private bool isExpired = true;
        /// <summary>
        /// Set by the download thread when it finishes, even after a failure, and cleared by the
        /// carousel timer once it has reloaded the list.
        /// </summary>
        private bool picDownOk = false;
        /// <summary>
        /// Four rows, one per slot: column 0 is the local image path and column 1 the click-through
        /// address. Both stay empty until initAdlist fills them.
        /// </summary>
        private string[,] folderFile = new string[4, 2] { { "", "" }, { "", "" }, { "", "" }, { "", "" } };
        /// <summary>
        /// Entries parsed from adlist.xml; each value is a string array whose index 0 is the image
        /// file name and index 3 its link. Both the download thread and initAdlist assign it.
        /// </summary>
        private Hashtable m_hsList;
        /// <summary>
        /// Server time parsed from curtime by getNetWorkCurTime; it keeps its old value when the
        /// server returns an empty string.
        /// </summary>
        private DateTime dt2;
        private string curtime = "";

        public frmLoginMain()
        {
            // InitializeComponent later sets AutoScaleMode to None, so that later assignment is
            // the one in effect.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            InitializeComponent();
            // The form subscribes to a static event; unsubscribing on dispose stops Common from
            // holding the form and calling into its disposed panel.
            this.Disposed += new EventHandler(frmLoginMain_Disposed);

            //添加用户登录状态改变事件
            Common.onChangeForm += new EventChangeForm(Common_onChangeForm);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. labT1 to labT4 are the slot indicators (green marks the active slot,
        /// gray the others); timerImageViewer advances the carousel every 4000 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.labT2 = new System.Windows.Forms.Label();
            this.labT1 = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labT3 = new System.Windows.Forms.Label();
            this.labT4 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timerImageViewer = new System.Windows.Forms.Timer(this.components);
            this.panelLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelMain.Location = new System.Drawing.Point(349, -2);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(425, 398);
            this.panelMain.TabIndex = 1;
            // 
            // panelLeft
            // 
            this.panelLeft.BackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.panelLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelLeft.Controls.Add(this.labT2);
            this.panelLeft.Controls.Add(this.labT1);
            this.panelLeft.Controls.Add(this.lblTime);
            this.panelLeft.Controls.Add(this.label4);
            this.panelLeft.Controls.Add(this.label2);
            this.panelLeft.Controls.Add(this.label1);
            this.panelLeft.Controls.Add(this.labT3);
            this.panelLeft.Controls.Add(this.labT4);
            this.panelLeft.Controls.Add(this.pictureBox3);
            this.panelLeft.Location = new System.Drawing.Point(0, 0);
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(395, 395);
            this.panelLeft.TabIndex = 2;
            // 
            // labT2
            // 
            this.labT2.BackColor = System.Drawing.Color.Gray;
            this.labT2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labT2.ForeColor = System.Drawing.Color.White;
            this.labT2.Location = new System.Drawing.Point(289, 268);
            this.labT2.Name = "labT2";
            this.labT2.Size = new System.Drawing.Size(20, 15);
            this.labT2.TabIndex = 15;
            this.labT2.Text = "2";
            this.labT2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labT2.MouseLeave += new System.EventHandler(this.labT2_MouseLeave);
            this.labT2.Click += new System.EventHandler(this.labT2_Click);
            this.labT2.MouseEnter += new System.EventHandler(this.labT2_MouseEnter);
            // 
            // labT1
            // 
            this.labT1.BackColor = System.Drawing.Color.Green;
            this.labT1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labT1.ForeColor = System.Drawing.Color.White;
            this.labT1.Location = new System.Drawing.Point(263, 268);
            this.labT1.Name = "labT1";
            this.labT1.Size = new System.Drawing.Size(20, 15);
            this.labT1.TabIndex = 14;
            this.labT1.Text = "1";
            this.labT1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labT1.MouseLeave += new System.EventHandler(this.labT1_MouseLeave);
            this.labT1.Click += new System.EventHandler(this.labT1_Click);
            this.labT1.MouseEnter += new System.EventHandler(this.labT1_MouseEnter);
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.BackColor = System.Drawing.Color.Transparent;
            this.lblTime.ForeColor = System.Drawing.Color.FromArgb(204, 102, 0);
            this.lblTime.Location = new System.Drawing.Point(373, 322);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(11, 12);
            this.lblTime.TabIndex = 13;
            this.lblTime.Text = " ";
            this.lblTime.Visible = false;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("宋体", 9F);
            this.label4.ForeColor = System.Drawing.Color.Gray;
            this.label4.Location = new System.Drawing.Point(12, 361);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(307, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = ".升级过程需进行在线支付";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("宋体", 9F);
            this.label2.ForeColor = System.Drawing.Color.Gray;
            this.label2.Location = new System.Drawing.Point(12, 341);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(280, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = ".您还可以注册一个帐号，并以此登录";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 9F);
            this.label1.ForeColor = System.Drawing.Color.Gray;
            this.label1.Location = new System.Drawing.Point(12, 321);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(307, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = ".您可以使用示例导航家园网帐号直接登录";
            // 
            // labT3
            // 
            this.labT3.BackColor = System.Drawing.Color.Gray;
            this.labT3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labT3.ForeColor = System.Drawing.Color.White;
            this.labT3.Location = new System.Drawing.Point(315, 268);
            this.labT3.Name = "labT3";
            this.labT3.Size = new System.Drawing.Size(20, 15);
            this.labT3.TabIndex = 16;
            this.labT3.Text = "3";
            this.labT3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labT3.MouseLeave += new System.EventHandler(this.labT3_MouseLeave);
            this.labT3.Click += new System.EventHandler(this.labT3_Click);
            this.labT3.MouseEnter += new System.EventHandler(this.labT3_MouseEnter);
            // 
            // labT4
            // 
            this.labT4.BackColor = System.Drawing.Color.Gray;
            this.labT4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labT4.ForeColor = System.Drawing.Color.White;
            this.labT4.Location = new System.Drawing.Point(341, 268);
            this.labT4.Name = "labT4";
            this.labT4.Size = new System.Drawing.Size(20, 15);
            this.labT4.TabIndex = 17;
            this.labT4.Text = "4";
            this.labT4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labT4.MouseLeave += new System.EventHandler(this.labT4_MouseLeave);
            this.labT4.Click += new System.EventHandler(this.labT4_Click);
            this.labT4.MouseEnter += new System.EventHandler(this.labT4_MouseEnter);
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.pictureBox3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox3.Location = new System.Drawing.Point(15, 32);
            this.pictureBox3.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(360, 260);
            this.pictureBox3.TabIndex = 12;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timerImageViewer
            // 
            this.timerImageViewer.Interval = 4000;
            this.timerImageViewer.Tick += new System.EventHandler(this.timerImageViewer_Tick);
            // 
            // frmLoginMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(767, 395);
            this.Controls.Add(this.panelLeft);
            this.Controls.Add(this.panelMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmLoginMain";
            this.Text = "frmLoginMain";
            this.Load += new System.EventHandler(this.frmLoginMain_Load);
            this.panelLeft.ResumeLayout(false);
            this.panelLeft.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
        }

        void frmLoginMain_Disposed(object sender, EventArgs e)
        {
            // A new delegate built from the same target and method compares equal, so this removes
            // the handler added in the constructor.
            Common.onChangeForm -= new EventChangeForm(Common_onChangeForm);
        }

        /// <summary>
        /// Chooses which sub-form or login path to use, then starts the ad download and the
        /// carousel. Every exception is swallowed, so a failure here leaves panelMain as it was.
        /// </summary>
        private void Inits()
        {

            try
            {
                if (Common.loginuser != null)
                {
                    frmMacInfo frmmacinfo = new frmMacInfo();
                    // A Form must have TopLevel false before it can be added as a child control;
                    // Controls.Add rejects top-level forms.
                    frmmacinfo.TopLevel = false;
                    panelMain.Controls.Add(frmmacinfo);
                    frmmacinfo.Show(); 
                }
                else
                {
                    //网络环境下指定是否允许自动登录
                    string itemlogin = IniFile.IniReadValue(Application.StartupPath + "\\system.ini", "Config", "itemlogin");

                    // Only the exact lowercase string "true" enables automatic login; any other
                    // value goes straight to the login sub-form.
                    if (itemlogin== "true")
                    {
                        //获得是否联网
                        int iRasState = 0;
                        bool bConn = InternetGetConnectedState(out iRasState, 0);

                        // Without navi.cld, info stays the object from the field initializer, and
                        // those values are what Loging receives.
                        if (File.Exists(denfilepath))
                        {
                            MyNaviInfo.DecryptFile(denfilepath, enfilepath, "CFG_FILE_KEY_PLACEHOLDER");

                            //获取文件中信息
                            info = info.ReadCFGInfo(enfilepath);
                            //把这个文件删除掉
                            File.Delete(enfilepath);
                        }
                        //如果联网，判断配置文件中是否有用户名和密码信息

                        if (bConn)
                        {
                            // The credentials are copied into fields because Loging reads username
                            // and password from them rather than taking parameters.
                            if (info != null)
                            {
                                password = info.password;
                                username = info.username;
                                //自动登陆
                                 Loging(); 
                            }
                        }
                        else
                        {
                            //如果未联网，显示登录界面
                            frmLoginin flog = new frmLoginin();
                            flog.TopLevel = false;
                            panelMain.Controls.Add(flog);
                            flog.Show();
                        }
                    }
                    else
                    {
                        //显示登录界面
                        frmLoginin flog = new frmLoginin();
                        flog.TopLevel = false;
                        panelMain.Controls.Add(flog);
                        flog.Show();
                    }
                   
                }
                //获取推广图
                try
                {
                    //创建图片存放的目录
                    CLDMethod.CreateDir(Application.StartupPath + "\\mis");
                    // The directories must exist before the download thread copies adlist.xml and
                    // images into mis\farmshow.
                    CLDMethod.CreateDir(Application.StartupPath + "\\mis\\farmshow");

                    // The download runs off the UI thread so the form stays responsive; its only
                    // link back to the form is picDownOk.
                    System.Threading.Thread thdGetXmlFile = new System.Threading.Thread(GetXmlFile);
                    // On first load folderFile still holds empty strings, so File.Exists fails and
                    // the picture stays blank until the timer reloads the list after the download.
                    thdGetXmlFile.Start();
                    //读取图片文件
                    showImage(folderFile[selected, 0]);
                    //循环显示图片文件
                    this.timerImageViewer.Start();
                }
                catch (Exception e)
                {
                }

            }
            catch (Exception e)
            {
            }
        }


        //读取图片地址和图片在网站上的地址
        private void initAdlist()
        {
            // Maps the local adlist.xml onto the four carousel slots. If an exception occurs
            // partway, the rows filled so far keep their new values and the rest keep their old
            // ones.
            try
            {
                XmlUpdate xu = new XmlUpdate();
                // Hashtable enumeration order is not file order, so which entries land in which
                // slots depends on the table's internal ordering.
                m_hsList = xu.getXmlContent(Application.StartupPath + "\\mis\\farmshow\\adlist.xml");
                int i = 0;
                //根据路径获取文件夹的名字
                foreach (DictionaryEntry o in m_hsList)
                {
                    string[] v = (string[])o.Value;
                    // Only the first four entries are used; with six entries rows 0 to 3 are
                    // filled and i ends at 6. With fewer than four, the remaining rows keep their
                    // previous values.
                    if (i < 4)
                    {
                        string imgPath = v[0];
                        string imgUrl = v[3];

                        folderFile[i, 0] = Application.StartupPath + "\\mis\\farmshow\\" + imgPath;
                        folderFile[i, 1] = imgUrl;
                    }
                    i++;
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Runs on the worker thread started by Inits. It asks XmlUpdate whether the server's
        /// adlist.xml is newer than the local one; if so, it downloads the files and installs them
        /// into mis\farmshow.
        /// </summary>
        private void GetXmlFile()
        {
            bool result = false;
            try
            {              

                //获取文件的下载地址
                //下载new.xml 文件
                string ServerList = "";//包证服务器地址
                string strVerList = "";//包证文件路径
                bool strMustdown = false;//是否强制
                string strpath = "";
                string _strNavioneLocalVer = Application.StartupPath + "\\mis\\farmshow\\adlist.xml";
                
                Navi.Control.Autoupdate.XmlUpdate xu = new Navi.Control.Autoupdate.XmlUpdate();
                xu.ServerList = "http://ads.example/template/default/pcinfo/image/";
                xu.UpdateFileName = "adlist.xml";
                // A positive retval means an update is available; the out parameters give the
                // server base, the downloaded list path, the entry table and whether entries
                // arrive as zip archives.
                int retval = xu.CheckUpdate(_strNavioneLocalVer, out ServerList, out strVerList, out m_hsList, out strMustdown, out strpath);
                // Falls back to the fixed base address when CheckUpdate reports no server.
                if (ServerList == "") ServerList = "http://ads.example/template/default/pcinfo/image/";

                if (retval > 0)
                {
                    // Only the directory part of the list path is kept; it serves as the temporary
                    // folder holding the downloaded adlist.xml and images.
                    strVerList = Path.GetDirectoryName(strVerList);
                    //注册下载事件
                    xu.DownFile += new Navi.Control.Autoupdate.DownFileEvent(au_DownFile);

                    xu.DownFiles(ServerList, strVerList, m_hsList, strMustdown, out strpath);

                    string tmpPath = strVerList;
                    string policyPath = Application.StartupPath + "\\mis\\farmshow";
                    //复制下载或解压的文件到制定目录
                    File.Copy(tmpPath + "\\adlist.xml", policyPath + "\\adlist.xml", true);

                    int maxCount = m_hsList.Count;
                    int currCount = 1;

                    foreach (DictionaryEntry o in m_hsList)
                    {
                        string[] v = (string[])o.Value;
                        string spath = "";
                        string dpath = "";
                        //类似thinkpad.gif
                        spath = tmpPath + "\\" + v[0];//源地址
                        dpath = policyPath + "\\" + v[0];//目的地址
                        //列表中的文件名只能指向推广图目录之内
                        if (!XmlUpdate.IsInsideFolder(policyPath, dpath))
                            continue;
                        if (strMustdown)
                        {
                            // The zip is named after the entry's base name: for example,
                            // banner.gif is looked up as banner.zip in the temp folder and
                            // unpacked under the startup directory.
                            string LocalZipPath = tmpPath + "\\" + Path.GetFileNameWithoutExtension(v[0]) + ".zip";
                            Compression.unZipDirectory(LocalZipPath, Application.StartupPath);
                        }
                        else
                        {
                            CopyFile(spath, dpath, v[0]);
                        }

                        currCount = currCount + 1;
                    }
                }
                result = true;
            }
            catch (Exception e)
            {
                result = false;
            }
            // Set outside the try/catch, so the timer reloads the list even after a failure; it
            // then reads whatever local adlist.xml exists.
            picDownOk = true;
        }

        //描述：下载进度事件
        //<param name="MaxFile">最大文件</param>
        //<param name="currFile">当前文件</param>
        //<param name="FileName">文件名</param>
        //<param name="filesize">文件大小</param>
        //<param name="scale">进度</param>
        //<returns></returns>
        static void au_DownFile(int MaxFile, int currFile, string FileName, Int64 filesize, int scale)
        {
        }


        //描述：复制文件
        //<param name="SourcePath">源路径</param>
        //<param name="objPath">目的路径</param>
        //<param name="FileName">文件名称</param>
        private void CopyFile(string SourcePath, string objPath, string FileName)
        {
            // Copies in chunks of up to 2 MB; destStream reads the source file and sourceStream
            // appends to the destination.
            try
            {
                // The destination is opened in Append mode, so any existing file is deleted first
                // to keep old bytes from staying ahead of the new ones.
                if (File.Exists(objPath)) File.Delete(objPath);
                FileStream destStream = new FileStream(SourcePath, FileMode.Open);
                FileStream sourceStream = new FileStream(objPath, FileMode.Append);
                long postion = 0;
                byte[] bufferRead = new byte[1024 * 1024 * 2];
                //先分割文件,再合并
                while (postion < destStream.Length)
                {
                    if (postion + bufferRead.Length >= destStream.Length)
                    {
                        // The final chunk gets a buffer of exactly the remaining length, so Write
                        // emits no stale bytes. A 5 MB file is copied as 2 MB, 2 MB, then a 1 MB
                        // buffer.
                        bufferRead = new byte[destStream.Length - postion];
                    }
                    destStream.Seek(postion, SeekOrigin.Begin);
                    destStream.Read(bufferRead, 0, bufferRead.Length);

                    sourceStream.Seek(postion, SeekOrigin.Begin);
                    sourceStream.Write(bufferRead, 0, bufferRead.Length);
                    postion += bufferRead.Length;
                }
                destStream.Close();
                sourceStream.Close();
            }
            catch (Exception e)
            {
            }
        }


        //描述：获取服务器时间.
        //<returns></returns>
        private void getNetWorkCurTime()
        {
            // Reads the server time as text; an empty result leaves dt2 unchanged, and a string
            // Convert.ToDateTime cannot parse is swallowed.
            try
            {
                curtime = CLDNet.getNetTime();
                if (curtime != "")
                {
                    dt2 = Convert.ToDateTime(curtime);
                }
            }
            catch (Exception e)
            {
            }
        }

        //描述：根据form类型切换控件
        //<param name="formName">form名称</param>
        void Common_onChangeForm(string formName)
        {
            // The panel is always cleared first, so a name matching none of the three cases leaves
            // panelMain empty.
            panelMain.Controls.Clear();
            if (formName == "frmRegister")
            {
                frmRegister flog = new frmRegister();
                flog.TopLevel = false;
                panelMain.Controls.Add(flog);
                flog.Show();
            }
            if (formName == "frmMacInfo")
            {
                frmMacInfo flog = new frmMacInfo();
                flog.TopLevel = false;
                panelMain.Controls.Add(flog);
                flog.Show();
            }
            if (formName == "frmLoginin")
            {
                frmLoginin flog = new frmLoginin();
                flog.TopLevel = false;
                panelMain.Controls.Add(flog);
                flog.Show();
            }
        }


        //描述：登录操作
        private void Loging()
        {
            // Logs in with the username and password fields. On success it refreshes devices,
            // prunes stale device entries from the config, re-saves it encrypted and switches to
            // frmMacInfo; every other outcome shows frmLoginin.
            try
            {
                // The password field is replaced by its transformed form before being sent; the
                // credentials saved to the config come from info, not from this field.
                password = CLDMethod.GetPassword(password,Common.urlhead);
                UserInfo user = new UserInfo();
                ResultInfo res = user.Login(Common.ApiUrl + "ac=login", username, password);
                // Only Result 1 counts as success; 0 and any other value both return to the login
                // sub-form.
                if (res.Result == 1)
                {
                    //设备下载
                    Common.Devices = Common.RefreshDevice();

                    MyNaviInfo.tagUser_Info tmp = new MyNaviInfo.tagUser_Info();
                    tmp.strUserName = info.username;
                    tmp.strPassWord = info.password;
                    // tmp carries the credentials and count that GetBytesByNaviInfo writes
                    // alongside the device list.
                    tmp.strCount = 20;


                    user.password = info.password;
                    //配置文件信息不正确则创建
                    if ((info == null) || (info.NaviInfo == null))
                    {
                        info = new MyNaviInfo();
                        info.NaviInfo = new List<MyNaviInfo.tagNAVI_Info>(20);
                    }
                    //从配置文件里清除后台已经被删除的设备ID
                    //清除配置文件里已经不具备下载信息的设备ID(从服务器获取被删除的设备ID)
                    for (int i = 0; i < info.NaviInfo.Count; i++)
                    {
                        bool bExists = false;
                        for (int j = 0; j < Common.Devices.Count; j++)
                        {
                            if (info.NaviInfo[i].strID == Common.Devices[j].id)
                            {
                                bExists = true;
                            }
                        }
                        if (bExists == false)
                        {
                            // Removal shifts later items down, so i is stepped back to recheck the
                            // same index. With saved IDs A, B, C and devices A, C, B is removed at
                            // i=1, and C is then checked at i=1.
                            info.NaviInfo.Remove(info.NaviInfo[i]);
                            i--;
                        }
                    }

                    //保存当前登录用户信息
                    File.WriteAllBytes(Application.StartupPath + "\\naviInfo.cld", info.GetBytesByNaviInfo(info, tmp));

                    // The plain file just written is encrypted into navi.cld and then deleted,
                    // leaving only the encrypted copy on disk.
                    MyNaviInfo.EncryptFile(enfilepath, denfilepath, "CFG_FILE_KEY_PLACEHOLDER");
                    //将项目的文件删除掉
                    File.Delete(enfilepath);
                    //登录服务器用户名.
                    Common.loginuser = user;
                    Common.ChangeForm("frmMacInfo");
                    Common.GetDeviceIfno();
                    Common.UserLogin();
                }
                else if(res.Result == 0)
                {
                    Common.ChangeForm("frmLoginin");
                }
                else
                {
                    Common.ChangeForm("frmLoginin");
                }
            }
            catch (Exception e)
            {
                //自动登录出错时显示登录界面
                Common.ChangeForm("frmLoginin");
            }
        }

        private void frmLoginMain_Load(object sender, EventArgs e)
        {
            Inits();
        }
        private void pictureBox3_Click(object sender, EventArgs e)
        {
            //点击推广图片跳转
            try
            {
                Uri adUri;
                // Only absolute http or https addresses are opened; an empty slot fails TryCreate
                // and the click does nothing.
                if (Uri.TryCreate(folderFile[selected, 1].ToString(), UriKind.Absolute, out adUri)
                    && (adUri.Scheme == Uri.UriSchemeHttp || adUri.Scheme == Uri.UriSchemeHttps))
                {
                    System.Diagnostics.Process.Start(adUri.AbsoluteUri);
                }
            }
            catch (Exception ex)
            {
            }

        }

        private void timer1_Tick(object sender, EventArgs e)
        {

        }
        //图像展示器
        private void showImage(string path)
        {
            try
            {
                // The image is always taken from folderFile[selected, 0] and the path argument is
                // not read, so callers must set selected first.
                if (selected == 0)
                {
                    labT1.BackColor = Color.Green;
                    labT2.BackColor = Color.Gray;
                    labT3.BackColor = Color.Gray;
                    labT4.BackColor = Color.Gray;
                }
                if (selected == 1)
                {
                    labT1.BackColor = Color.Gray;
                    labT2.BackColor = Color.Green;
                    labT3.BackColor = Color.Gray;
                    labT4.BackColor = Color.Gray;
                }
                if (selected == 2)
                {
                    labT1.BackColor = Color.Gray;
                    labT2.BackColor = Color.Gray;
                    labT3.BackColor = Color.Green;
                    labT4.BackColor = Color.Gray;
                }
                if (selected == 3)
                {
                    labT1.BackColor = Color.Gray;
                    labT2.BackColor = Color.Gray;
                    labT3.BackColor = Color.Gray;
                    labT4.BackColor = Color.Green;
                }
                if (File.Exists(folderFile[selected, 0]))
                {
                    // Reading the bytes into a MemoryStream leaves the file unlocked, so the
                    // download thread can delete and replace it while it is displayed.
                    Image img = Image.FromStream(new MemoryStream(File.ReadAllBytes(folderFile[selected, 0])));
                    pictureBox3.Width = 360;
                    pictureBox3.Height = 260;
                    //释放上一张图片
                    Image oldImg = pictureBox3.Image;
                    pictureBox3.Image = (System.Drawing.Image)(img);
                    // The previous image is disposed only after the new one is assigned, so the
                    // PictureBox never paints a disposed image.
                    if (oldImg != null) oldImg.Dispose();
                }
            }
            catch
            {
            }
        }
        private void nextImage()
        {
            // Steps through slots 0, 1, 2, 3 and wraps from 3 back to 0.
            if (selected == 3)
            {
                selected = 0;
                showImage(folderFile[selected, 0].ToString());
            }
            else
            {
                selected++;
                showImage(folderFile[selected, 0].ToString());
            }
        }
        private void timerImageViewer_Tick(object sender, EventArgs e)
        {
            //如果下载成功,刷新图片的地址
            if (picDownOk)
            {
                // The list is reloaded on the UI thread, and clearing the flag makes this happen
                // once per finished download.
                initAdlist();
                picDownOk = false;
            }
            nextImage();
        }
        private void pictureBox2_Click(object sender, EventArgs e)
        {
            selected = 1;
            showImage(folderFile[1, 0].ToString());
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            selected = 0;
            showImage(folderFile[0, 0].ToString());
        }

        private void pictureBox4_Click(object sender, EventArgs e)
        {
            selected = 2;
            showImage(folderFile[2, 0].ToString());
        }

        private void pictureBox5_Click(object sender, EventArgs e)
        {
            selected = 3;
            showImage(folderFile[3, 0].ToString());
        }

        private void labT1_Click(object sender, EventArgs e)
        {
            selected = 0;
            showImage(folderFile[0, 0].ToString());
            labT1.BackColor = Color.Green;
            labT2.BackColor = Color.Gray;
            labT3.BackColor = Color.Gray;
            labT4.BackColor = Color.Gray;
        }

        private void labT2_Click(object sender, EventArgs e)
        {
            selected = 1;
            showImage(folderFile[1, 0].ToString());
            labT1.BackColor = Color.Gray;
            labT2.BackColor = Color.Green;
            labT3.BackColor = Color.Gray;
            labT4.BackColor = Color.Gray;
        }

        private void labT3_Click(object sender, EventArgs e)
        {
            selected = 2;
            showImage(folderFile[2, 0].ToString());
            labT1.BackColor = Color.Gray;
            labT2.BackColor = Color.Gray;
            labT3.BackColor = Color.Green;
            labT4.BackColor = Color.Gray;
        }

        private void labT4_Click(object sender, EventArgs e)
        {
            selected = 3;
            showImage(folderFile[3, 0].ToString());
            labT1.BackColor = Color.Gray;
            labT2.BackColor = Color.Gray;
            labT3.BackColor = Color.Gray;
            labT4.BackColor = Color.Green;
        }

        private void labT1_MouseEnter(object sender, EventArgs e)
        {
            selected = 0;
            showImage(folderFile[0, 0].ToString());
            labT1.BackColor = Color.Green;
            labT2.BackColor = Color.Gray;
            labT3.BackColor = Color.Gray;
            labT4.BackColor = Color.Gray;
            // Hovering a label pins that slide by stopping rotation; the matching MouseLeave
            // restarts the timer, which begins a fresh 4-second interval.
            this.timerImageViewer.Stop();
        }

        private void labT2_MouseEnter(object sender, EventArgs e)
        {
            selected = 1;
            showImage(folderFile[1, 0].ToString());
            labT1.BackColor = Color.Gray;
            labT2.BackColor = Color.Green;
            labT3.BackColor = Color.Gray;
            labT4.BackColor = Color.Gray;
            this.timerImageViewer.Stop();
        }

        private void labT3_MouseEnter(object sender, EventArgs e)
        {
            selected = 2;
            showImage(folderFile[2, 0].ToString());
            labT1.BackColor = Color.Gray;
            labT2.BackColor = Color.Gray;
            labT3.BackColor = Color.Green;
            labT4.BackColor = Color.Gray;
            this.timerImageViewer.Stop();
        }

        private void labT4_MouseEnter(object sender, EventArgs e)
        {
            selected = 3;
            showImage(folderFile[3, 0].ToString());
            labT1.BackColor = Color.Gray;
            labT2.BackColor = Color.Gray;
            labT3.BackColor = Color.Gray;
            labT4.BackColor = Color.Green;
            this.timerImageViewer.Stop();
        }

        private void labT1_MouseLeave(object sender, EventArgs e)
        {
            this.timerImageViewer.Start();
        }

        private void labT2_MouseLeave(object sender, EventArgs e)
        {
            this.timerImageViewer.Start();
        }

        private void labT3_MouseLeave(object sender, EventArgs e)
        {
            this.timerImageViewer.Start();
        }

        private void labT4_MouseLeave(object sender, EventArgs e)
        {
            this.timerImageViewer.Start();
        }



    }
}
