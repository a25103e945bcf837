namespace pcNaviOne
{
    partial class frmMacInfo
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMacInfo));
            this.labMacName = new System.Windows.Forms.Label();
            this.labDevInfo = new System.Windows.Forms.Label();
            this.labInfo = new System.Windows.Forms.Label();
            this.labVersion = new System.Windows.Forms.Label();
            this.labDevVersion = new System.Windows.Forms.Label();
            this.labtop = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.cldbtnRe = new Navi.Base.OBDAREXButton();
            this.labcoment2 = new System.Windows.Forms.Label();
            this.labcoment1 = new System.Windows.Forms.Label();
            this.labline = new System.Windows.Forms.Label();
            this.labVerName = new System.Windows.Forms.Label();
            this.linkLabVer = new System.Windows.Forms.LinkLabel();
            this.labContent = new System.Windows.Forms.Label();
            this.txtMobile = new Navi.Base.Control.OBDAREXTextBox();
            this.txtEmailQQ = new Navi.Base.Control.OBDAREXTextBox();
            this.labSaveVerOK = new System.Windows.Forms.Label();
            this.lblMap = new System.Windows.Forms.Label();
            this.lblSpec = new System.Windows.Forms.Label();
            this.labOldVerName = new System.Windows.Forms.Label();
            this.labDveName = new System.Windows.Forms.Label();
            this.labSpecUpInfo = new System.Windows.Forms.Label();
            this.linkLabSpec = new System.Windows.Forms.LinkLabel();
            this.specGroupBox = new System.Windows.Forms.GroupBox();
            this.picSpec = new System.Windows.Forms.PictureBox();
            this.btnSpec = new System.Windows.Forms.Button();
            this.mapGroupBox = new System.Windows.Forms.GroupBox();
            this.picMap = new System.Windows.Forms.PictureBox();
            this.btnMain1 = new System.Windows.Forms.Button();
            this.picInfo = new System.Windows.Forms.PictureBox();
            this.cldbtnRe1 = new System.Windows.Forms.Button();
            this.picTop = new System.Windows.Forms.PictureBox();
            this.piclogo = new System.Windows.Forms.PictureBox();
            this.piccoment2 = new System.Windows.Forms.PictureBox();
            this.picNoConn = new System.Windows.Forms.PictureBox();
            this.picDel = new System.Windows.Forms.PictureBox();
            this.picAdd = new System.Windows.Forms.PictureBox();
            this.specGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSpec)).BeginInit();
            this.mapGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.piclogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.piccoment2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNoConn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAdd)).BeginInit();
            this.SuspendLayout();
            // 
            // labMacName
            // 
            this.labMacName.BackColor = System.Drawing.Color.White;
            this.labMacName.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labMacName.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
            this.labMacName.Location = new System.Drawing.Point(138, 38);
            this.labMacName.Name = "labMacName";
            this.labMacName.Size = new System.Drawing.Size(264, 33);
            this.labMacName.TabIndex = 4;
            this.labMacName.Text = "/已连接";
            this.labMacName.Visible = false;
            // 
            // labDevInfo
            // 
            this.labDevInfo.AutoSize = true;
            this.labDevInfo.BackColor = System.Drawing.Color.Transparent;
            this.labDevInfo.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labDevInfo.ForeColor = System.Drawing.Color.FromArgb(77, 156, 29);
            this.labDevInfo.Location = new System.Drawing.Point(28, 44);
            this.labDevInfo.Name = "labDevInfo";
            this.labDevInfo.Size = new System.Drawing.Size(150, 13);
            this.labDevInfo.TabIndex = 5;
            this.labDevInfo.Text = "已连接设备有可升级版本";
            this.labDevInfo.Visible = false;
            // 
            // labInfo
            // 
            this.labInfo.AutoSize = true;
            this.labInfo.BackColor = System.Drawing.Color.White;
            this.labInfo.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labInfo.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
            this.labInfo.Location = new System.Drawing.Point(78, 94);
            this.labInfo.Name = "labInfo";
            this.labInfo.Size = new System.Drawing.Size(76, 16);
            this.labInfo.TabIndex = 6;
            this.labInfo.Text = "设备信息";
            this.labInfo.Visible = false;
            // 
            // labVersion
            // 
            this.labVersion.AutoSize = true;
            this.labVersion.BackColor = System.Drawing.Color.White;
            this.labVersion.Font = new System.Drawing.Font("宋体", 10F);
            this.labVersion.ForeColor = System.Drawing.Color.Gray;
            this.labVersion.Location = new System.Drawing.Point(80, 139);
            this.labVersion.Name = "labVersion";
            this.labVersion.Size = new System.Drawing.Size(70, 14);
            this.labVersion.TabIndex = 12;
            this.labVersion.Text = "版 本 号:";
            this.labVersion.Visible = false;
            // 
            // labDevVersion
            // 
            this.labDevVersion.BackColor = System.Drawing.Color.White;
            this.labDevVersion.Font = new System.Drawing.Font("宋体", 10F);
            this.labDevVersion.ForeColor = System.Drawing.Color.Gray;
            this.labDevVersion.Location = new System.Drawing.Point(155, 138);
            this.labDevVersion.Name = "labDevVersion";
            this.labDevVersion.Size = new System.Drawing.Size(147, 14);
            this.labDevVersion.TabIndex = 14;
            this.labDevVersion.Text = "P0267-C05010-08A6ZF4";
            this.labDevVersion.Visible = false;
            // 
            // labtop
            // 
            this.labtop.AutoSize = true;
            this.labtop.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labtop.ForeColor = System.Drawing.Color.FromArgb(249, 94, 0);
            this.labtop.Location = new System.Drawing.Point(82, 26);
            this.labtop.Name = "labtop";
            this.labtop.Size = new System.Drawing.Size(277, 14);
            this.labtop.TabIndex = 67;
            this.labtop.Text = "设备未连接！请按照以下方法连接设备。";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("宋体", 9F);
            this.linkLabel1.LinkColor = System.Drawing.Color.FromArgb(9, 128, 6);
            this.linkLabel1.Location = new System.Drawing.Point(214, 51);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(89, 12);
            this.linkLabel1.TabIndex = 68;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "无法连接设备？";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked_1);
            // 
            // cldbtnRe
            // 
            this.cldbtnRe.Arrow = Navi.Base.OBDAREXButton.e_arrow.none;
            this.cldbtnRe.BackColor = System.Drawing.Color.Transparent;
            this.cldbtnRe.ColorBase = System.Drawing.Color.FromArgb(196, 232, 174);
            this.cldbtnRe.ColorBaseStroke = System.Drawing.Color.FromArgb(85, 177, 119);
            this.cldbtnRe.ColorOn = System.Drawing.Color.FromArgb(155, 234, 51);
            this.cldbtnRe.ColorOnStroke = System.Drawing.Color.FromArgb(100, 50, 76, 16);
            this.cldbtnRe.ColorPress = System.Drawing.Color.FromArgb(148, 206, 68);
            this.cldbtnRe.ColorPressStroke = System.Drawing.Color.FromArgb(85, 177, 119);
            this.cldbtnRe.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cldbtnRe.FadingSpeed = 20;
            this.cldbtnRe.FlatAppearance.BorderSize = 0;
            this.cldbtnRe.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cldbtnRe.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold);
            this.cldbtnRe.ForeColor = System.Drawing.Color.Green;
            this.cldbtnRe.GroupPos = Navi.Base.OBDAREXButton.e_groupPos.None;
            this.cldbtnRe.ImageLocation = Navi.Base.OBDAREXButton.e_imagelocation.Right;
            this.cldbtnRe.ImageOffset = 2;
            this.cldbtnRe.IsPressed = false;
            this.cldbtnRe.KeepPress = false;
            this.cldbtnRe.Location = new System.Drawing.Point(335, 44);
            this.cldbtnRe.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cldbtnRe.MenuPos = new System.Drawing.Point(0, 0);
            this.cldbtnRe.Name = "cldbtnRe";
            this.cldbtnRe.Radius = 4;
            this.cldbtnRe.ShowBase = Navi.Base.OBDAREXButton.e_showbase.Yes;
            this.cldbtnRe.Size = new System.Drawing.Size(58, 25);
            this.cldbtnRe.SplitButton = Navi.Base.OBDAREXButton.e_splitbutton.No;
            this.cldbtnRe.SplitDistance = 0;
            this.cldbtnRe.TabIndex = 69;
            this.cldbtnRe.Text = "  刷 新  ";
            this.cldbtnRe.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.cldbtnRe.Title = "";
            this.cldbtnRe.UseVisualStyleBackColor = true;
            this.cldbtnRe.Visible = false;
            // 
            // labcoment2
            // 
            this.labcoment2.AutoSize = true;
            this.labcoment2.BackColor = System.Drawing.Color.White;
            this.labcoment2.Font = new System.Drawing.Font("宋体", 10F);
            this.labcoment2.ForeColor = System.Drawing.Color.Gray;
            this.labcoment2.Location = new System.Drawing.Point(80, 256);
            this.labcoment2.Name = "labcoment2";
            this.labcoment2.Size = new System.Drawing.Size(280, 14);
            this.labcoment2.TabIndex = 70;
            this.labcoment2.Text = "方法二：使用USB数据线将设备连接至电脑。";
            // 
            // labcoment1
            // 
            this.labcoment1.AutoSize = true;
            this.labcoment1.BackColor = System.Drawing.Color.White;
            this.labcoment1.Font = new System.Drawing.Font("宋体", 10F);
            this.labcoment1.ForeColor = System.Drawing.Color.Gray;
            this.labcoment1.Location = new System.Drawing.Point(80, 101);
            this.labcoment1.Name = "labcoment1";
            this.labcoment1.Size = new System.Drawing.Size(273, 14);
            this.labcoment1.TabIndex = 71;
            this.labcoment1.Text = "方法一：使用读卡器将存储卡连接至电脑。";
            // 
            // labline
            // 
            this.labline.AutoSize = true;
            this.labline.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.labline.Location = new System.Drawing.Point(0, 72);
            this.labline.Name = "labline";
            this.labline.Size = new System.Drawing.Size(437, 12);
            this.labline.TabIndex = 72;
            this.labline.Text = "________________________________________________________________________";
            // 
            // labVerName
            // 
            this.labVerName.AutoSize = true;
            this.labVerName.BackColor = System.Drawing.Color.Transparent;
            this.labVerName.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labVerName.ForeColor = System.Drawing.Color.Gray;
            this.labVerName.Location = new System.Drawing.Point(28, 65);
            this.labVerName.Name = "labVerName";
            this.labVerName.Size = new System.Drawing.Size(85, 13);
            this.labVerName.TabIndex = 73;
            this.labVerName.Text = "新版本名称：";
            this.labVerName.Visible = false;
            // 
            // linkLabVer
            // 
            this.linkLabVer.AutoSize = true;
            this.linkLabVer.LinkColor = System.Drawing.Color.FromArgb(6, 128, 9);
            this.linkLabVer.Location = new System.Drawing.Point(168, 97);
            this.linkLabVer.Name = "linkLabVer";
            this.linkLabVer.Size = new System.Drawing.Size(77, 12);
            this.linkLabVer.TabIndex = 74;
            this.linkLabVer.TabStop = true;
            this.linkLabVer.Text = "查看版本介绍";
            this.linkLabVer.Visible = false;
            this.linkLabVer.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabVer_LinkClicked);
            // 
            // labContent
            // 
            this.labContent.AutoSize = true;
            this.labContent.BackColor = System.Drawing.Color.White;
            this.labContent.Font = new System.Drawing.Font("宋体", 10F);
            this.labContent.ForeColor = System.Drawing.Color.Gray;
            this.labContent.Location = new System.Drawing.Point(58, 275);
            this.labContent.Name = "labContent";
            this.labContent.Size = new System.Drawing.Size(70, 14);
            this.labContent.TabIndex = 75;
            this.labContent.Text = "联系方式:";
            this.labContent.Visible = false;
            // 
            // txtMobile
            // 
            this.txtMobile.BorderColor = System.Drawing.Color.Green;
            this.txtMobile.CausesValidation = false;
            this.txtMobile.EmptyTextTip = "手机号";
            this.txtMobile.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtMobile.ImeMode = System.Windows.Forms.ImeMode.Hangul;
            this.txtMobile.Location = new System.Drawing.Point(134, 268);
            this.txtMobile.MaxLength = 11;
            this.txtMobile.Multiline = true;
            this.txtMobile.Name = "txtMobile";
            this.txtMobile.Size = new System.Drawing.Size(203, 25);
            this.txtMobile.TabIndex = 76;
            this.txtMobile.Visible = false;
            this.txtMobile.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMobile_KeyPress);
            // 
            // txtEmailQQ
            // 
            this.txtEmailQQ.BorderColor = System.Drawing.Color.Green;
            this.txtEmailQQ.EmptyTextTip = "其他,如邮箱或QQ";
            this.txtEmailQQ.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtEmailQQ.Location = new System.Drawing.Point(134, 303);
            this.txtEmailQQ.MaxLength = 25;
            this.txtEmailQQ.Multiline = true;
            this.txtEmailQQ.Name = "txtEmailQQ";
            this.txtEmailQQ.Size = new System.Drawing.Size(203, 25);
            this.txtEmailQQ.TabIndex = 77;
            this.txtEmailQQ.Visible = false;
            // 
            // labSaveVerOK
            // 
            this.labSaveVerOK.AutoSize = true;
            this.labSaveVerOK.BackColor = System.Drawing.Color.White;
            this.labSaveVerOK.Font = new System.Drawing.Font("宋体", 10F);
            this.labSaveVerOK.ForeColor = System.Drawing.Color.Green;
            this.labSaveVerOK.Location = new System.Drawing.Point(307, 346);
            this.labSaveVerOK.Name = "labSaveVerOK";
            this.labSaveVerOK.Size = new System.Drawing.Size(63, 14);
            this.labSaveVerOK.TabIndex = 80;
            this.labSaveVerOK.Text = "提交成功";
            this.labSaveVerOK.Visible = false;
            // 
            // lblMap
            // 
            this.lblMap.AutoSize = true;
            this.lblMap.BackColor = System.Drawing.Color.Transparent;
            this.lblMap.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMap.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
            this.lblMap.Location = new System.Drawing.Point(28, 18);
            this.lblMap.Name = "lblMap";
            this.lblMap.Size = new System.Drawing.Size(76, 16);
            this.lblMap.TabIndex = 84;
            this.lblMap.Text = "地图升级";
            // 
            // lblSpec
            // 
            this.lblSpec.AutoSize = true;
            this.lblSpec.BackColor = System.Drawing.Color.Transparent;
            this.lblSpec.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblSpec.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
            this.lblSpec.Location = new System.Drawing.Point(28, 16);
            this.lblSpec.Name = "lblSpec";
            this.lblSpec.Size = new System.Drawing.Size(76, 16);
            this.lblSpec.TabIndex = 85;
            this.lblSpec.Text = "专题更新";
            // 
            // labOldVerName
            // 
            this.labOldVerName.BackColor = System.Drawing.Color.White;
            this.labOldVerName.Font = new System.Drawing.Font("宋体", 10F);
            this.labOldVerName.ForeColor = System.Drawing.Color.Gray;
            this.labOldVerName.Location = new System.Drawing.Point(155, 115);
            this.labOldVerName.Name = "labOldVerName";
            this.labOldVerName.Size = new System.Drawing.Size(247, 29);
            this.labOldVerName.TabIndex = 65;
            this.labOldVerName.Text = "我的导航设备";
            this.labOldVerName.Visible = false;
            // 
            // labDveName
            // 
            this.labDveName.AutoSize = true;
            this.labDveName.BackColor = System.Drawing.Color.White;
            this.labDveName.Font = new System.Drawing.Font("宋体", 10F);
            this.labDveName.ForeColor = System.Drawing.Color.Gray;
            this.labDveName.Location = new System.Drawing.Point(80, 115);
            this.labDveName.Name = "labDveName";
            this.labDveName.Size = new System.Drawing.Size(70, 14);
            this.labDveName.TabIndex = 8;
            this.labDveName.Text = "版本名称:";
            this.labDveName.Visible = false;
            // 
            // labSpecUpInfo
            // 
            this.labSpecUpInfo.AutoSize = true;
            this.labSpecUpInfo.BackColor = System.Drawing.Color.Transparent;
            this.labSpecUpInfo.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labSpecUpInfo.ForeColor = System.Drawing.Color.Gray;
            this.labSpecUpInfo.Location = new System.Drawing.Point(30, 40);
            this.labSpecUpInfo.Name = "labSpecUpInfo";
            this.labSpecUpInfo.Size = new System.Drawing.Size(241, 13);
            this.labSpecUpInfo.TabIndex = 86;
            this.labSpecUpInfo.Text = "无可更新专题无可更新专题无可更新专题";
            // 
            // linkLabSpec
            // 
            this.linkLabSpec.AutoSize = true;
            this.linkLabSpec.LinkColor = System.Drawing.Color.FromArgb(6, 128, 9);
            this.linkLabSpec.Location = new System.Drawing.Point(168, 79);
            this.linkLabSpec.Name = "linkLabSpec";
            this.linkLabSpec.Size = new System.Drawing.Size(77, 12);
            this.linkLabSpec.TabIndex = 87;
            this.linkLabSpec.TabStop = true;
            this.linkLabSpec.Text = "查看专题介绍";
            // 
            // specGroupBox
            // 
            this.specGroupBox.BackColor = System.Drawing.Color.FromArgb(253, 253, 253);
            this.specGroupBox.Controls.Add(this.picSpec);
            this.specGroupBox.Controls.Add(this.lblSpec);
            this.specGroupBox.Controls.Add(this.linkLabSpec);
            this.specGroupBox.Controls.Add(this.btnSpec);
            this.specGroupBox.Controls.Add(this.labSpecUpInfo);
            this.specGroupBox.Location = new System.Drawing.Point(52, 281);
            this.specGroupBox.Name = "specGroupBox";
            this.specGroupBox.Size = new System.Drawing.Size(359, 100);
            this.specGroupBox.TabIndex = 88;
            this.specGroupBox.TabStop = false;
            // 
            // picSpec
            // 
            this.picSpec.BackgroundImage = Resource1.navi_spec;
            this.picSpec.Location = new System.Drawing.Point(8, 16);
            this.picSpec.Name = "picSpec";
            this.picSpec.Size = new System.Drawing.Size(17, 17);
            this.picSpec.TabIndex = 88;
            this.picSpec.TabStop = false;
            // 
            // btnSpec
            // 
            this.btnSpec.BackColor = System.Drawing.Color.Transparent;
            this.btnSpec.BackgroundImage = Resource1.btn90x30_4;
            this.btnSpec.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSpec.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(42, 108, 47);
            this.btnSpec.FlatAppearance.BorderSize = 0;
            this.btnSpec.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSpec.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
            this.btnSpec.ForeColor = System.Drawing.Color.Gray;
            this.btnSpec.Location = new System.Drawing.Point(251, 64);
            this.btnSpec.Name = "btnSpec";
            this.btnSpec.Size = new System.Drawing.Size(90, 30);
            this.btnSpec.TabIndex = 83;
            this.btnSpec.Text = "更新专题";
            this.btnSpec.UseVisualStyleBackColor = false;
            this.btnSpec.Click += new System.EventHandler(this.button1_Click);
            // 
            // mapGroupBox
            // 
            this.mapGroupBox.BackColor = System.Drawing.Color.FromArgb(253, 253, 253);
            this.mapGroupBox.Controls.Add(this.picMap);
            this.mapGroupBox.Controls.Add(this.lblMap);
            this.mapGroupBox.Controls.Add(this.labVerName);
            this.mapGroupBox.Controls.Add(this.linkLabVer);
            this.mapGroupBox.Controls.Add(this.labDevInfo);
            this.mapGroupBox.Controls.Add(this.btnMain1);
            this.mapGroupBox.Location = new System.Drawing.Point(52, 157);
            this.mapGroupBox.Name = "mapGroupBox";
            this.mapGroupBox.Size = new System.Drawing.Size(359, 118);
            this.mapGroupBox.TabIndex = 89;
            this.mapGroupBox.TabStop = false;
            // 
            // picMap
            // 
            this.picMap.BackgroundImage = Resource1.navi_map;
            this.picMap.Location = new System.Drawing.Point(8, 18);
            this.picMap.Name = "picMap";
            this.picMap.Size = new System.Drawing.Size(17, 17);
            this.picMap.TabIndex = 85;
            this.picMap.TabStop = false;
            // 
            // btnMain1
            // 
            this.btnMain1.BackColor = System.Drawing.Color.Transparent;
            this.btnMain1.BackgroundImage = Resource1.btn90x30_1;
            this.btnMain1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnMain1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(42, 108, 47);
            this.btnMain1.FlatAppearance.BorderSize = 0;
            this.btnMain1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMain1.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
            this.btnMain1.ForeColor = System.Drawing.Color.Green;
            this.btnMain1.Location = new System.Drawing.Point(251, 82);
            this.btnMain1.Name = "btnMain1";
            this.btnMain1.Size = new System.Drawing.Size(90, 30);
            this.btnMain1.TabIndex = 81;
            this.btnMain1.Text = "开始升级";
            this.btnMain1.UseVisualStyleBackColor = false;
            this.btnMain1.Visible = false;
            this.btnMain1.Click += new System.EventHandler(this.btnMain1_Click);
            this.btnMain1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnMain1_MouseDown);
            this.btnMain1.MouseEnter += new System.EventHandler(this.btnMain1_MouseEnter);
            this.btnMain1.MouseLeave += new System.EventHandler(this.btnMain1_MouseLeave);
            // 
            // picInfo
            // 
            this.picInfo.BackgroundImage = Resource1.navi_info;
            this.picInfo.Location = new System.Drawing.Point(58, 93);
            this.picInfo.Name = "picInfo";
            this.picInfo.Size = new System.Drawing.Size(17, 17);
            this.picInfo.TabIndex = 90;
            this.picInfo.TabStop = false;
            // 
            // cldbtnRe1
            // 
            this.cldbtnRe1.BackColor = System.Drawing.Color.Transparent;
            this.cldbtnRe1.BackgroundImage = Resource1.login_03;
            this.cldbtnRe1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cldbtnRe1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(42, 108, 47);
            this.cldbtnRe1.FlatAppearance.BorderSize = 0;
            this.cldbtnRe1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cldbtnRe1.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold);
            this.cldbtnRe1.ForeColor = System.Drawing.Color.Green;
            this.cldbtnRe1.Location = new System.Drawing.Point(323, 44);
            this.cldbtnRe1.Name = "cldbtnRe1";
            this.cldbtnRe1.Size = new System.Drawing.Size(70, 25);
            this.cldbtnRe1.TabIndex = 82;
            this.cldbtnRe1.Text = "刷新";
            this.cldbtnRe1.UseVisualStyleBackColor = false;
            this.cldbtnRe1.Click += new System.EventHandler(this.cldbtnRe1_Click);
            this.cldbtnRe1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button1_MouseDown);
            this.cldbtnRe1.MouseEnter += new System.EventHandler(this.button1_MouseEnter);
            this.cldbtnRe1.MouseLeave += new System.EventHandler(this.button1_MouseLeave);
            // 
            // picTop
            // 
            this.picTop.Image = ((System.Drawing.Image)(resources.GetObject("picTop.Image")));
            this.picTop.Location = new System.Drawing.Point(46, 19);
            this.picTop.Name = "picTop";
            this.picTop.Size = new System.Drawing.Size(29, 32);
            this.picTop.TabIndex = 66;
            this.picTop.TabStop = false;
            // 
            // piclogo
            // 
            this.piclogo.Image = Resource1.car;
            this.piclogo.Location = new System.Drawing.Point(59, 22);
            this.piclogo.Name = "piclogo";
            this.piclogo.Size = new System.Drawing.Size(72, 63);
            this.piclogo.TabIndex = 3;
            this.piclogo.TabStop = false;
            this.piclogo.Visible = false;
            // 
            // piccoment2
            // 
            this.piccoment2.BackColor = System.Drawing.SystemColors.Control;
            this.piccoment2.Image = ((System.Drawing.Image)(resources.GetObject("piccoment2.Image")));
            this.piccoment2.Location = new System.Drawing.Point(143, 277);
            this.piccoment2.Name = "piccoment2";
            this.piccoment2.Size = new System.Drawing.Size(138, 104);
            this.piccoment2.TabIndex = 1;
            this.piccoment2.TabStop = false;
            // 
            // picNoConn
            // 
            this.picNoConn.Image = ((System.Drawing.Image)(resources.GetObject("picNoConn.Image")));
            this.picNoConn.Location = new System.Drawing.Point(143, 125);
            this.picNoConn.Name = "picNoConn";
            this.picNoConn.Size = new System.Drawing.Size(138, 104);
            this.picNoConn.TabIndex = 0;
            this.picNoConn.TabStop = false;
            // 
            // picDel
            // 
            this.picDel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picDel.Image = ((System.Drawing.Image)(resources.GetObject("picDel.Image")));
            this.picDel.Location = new System.Drawing.Point(344, 304);
            this.picDel.Name = "picDel";
            this.picDel.Size = new System.Drawing.Size(26, 20);
            this.picDel.TabIndex = 79;
            this.picDel.TabStop = false;
            this.picDel.Visible = false;
            this.picDel.Click += new System.EventHandler(this.picDel_Click);
            // 
            // picAdd
            // 
            this.picAdd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picAdd.Image = ((System.Drawing.Image)(resources.GetObject("picAdd.Image")));
            this.picAdd.Location = new System.Drawing.Point(344, 268);
            this.picAdd.Name = "picAdd";
            this.picAdd.Size = new System.Drawing.Size(26, 20);
            this.picAdd.TabIndex = 78;
            this.picAdd.TabStop = false;
            this.picAdd.Visible = false;
            this.picAdd.Click += new System.EventHandler(this.picAdd_Click);
            // 
            // frmMacInfo
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(423, 390);
            this.Controls.Add(this.labDevVersion);
            this.Controls.Add(this.picInfo);
            this.Controls.Add(this.mapGroupBox);
            this.Controls.Add(this.specGroupBox);
            this.Controls.Add(this.cldbtnRe1);
            this.Controls.Add(this.txtEmailQQ);
            this.Controls.Add(this.labSaveVerOK);
            this.Controls.Add(this.labline);
            this.Controls.Add(this.labcoment1);
            this.Controls.Add(this.cldbtnRe);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.labtop);
            this.Controls.Add(this.picTop);
            this.Controls.Add(this.labOldVerName);
            this.Controls.Add(this.labVersion);
            this.Controls.Add(this.labDveName);
            this.Controls.Add(this.labInfo);
            this.Controls.Add(this.labMacName);
            this.Controls.Add(this.piclogo);
            this.Controls.Add(this.piccoment2);
            this.Controls.Add(this.picNoConn);
            this.Controls.Add(this.labcoment2);
            this.Controls.Add(this.picDel);
            this.Controls.Add(this.txtMobile);
            this.Controls.Add(this.picAdd);
            this.Controls.Add(this.labContent);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmMacInfo";
            this.Text = "frmMacInfo";
            this.Load += new System.EventHandler(this.frmMacInfo_Load);
            this.specGroupBox.ResumeLayout(false);
            this.specGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSpec)).EndInit();
            this.mapGroupBox.ResumeLayout(false);
            this.mapGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.piclogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.piccoment2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNoConn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAdd)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.PictureBox picNoConn;
        private System.Windows.Forms.PictureBox piccoment2;
        private System.Windows.Forms.PictureBox piclogo;
        private System.Windows.Forms.Label labMacName;
        private System.Windows.Forms.Label labDevInfo;
        private System.Windows.Forms.Label labInfo;
        private System.Windows.Forms.Label labVersion;
        private System.Windows.Forms.Label labDevVersion;
        private System.Windows.Forms.PictureBox picTop;
        private System.Windows.Forms.Label labtop;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private Navi.Base.OBDAREXButton cldbtnRe;
        private System.Windows.Forms.Label labcoment2;
        private System.Windows.Forms.Label labcoment1;
        private System.Windows.Forms.Label labline;
        private System.Windows.Forms.Label labVerName;
        private System.Windows.Forms.LinkLabel linkLabVer;
        private System.Windows.Forms.Label labContent;
        private Navi.Base.Control.OBDAREXTextBox txtMobile;
        private Navi.Base.Control.OBDAREXTextBox txtEmailQQ;
        private System.Windows.Forms.PictureBox picAdd;
        private System.Windows.Forms.PictureBox picDel;
        private System.Windows.Forms.Label labSaveVerOK;
        private System.Windows.Forms.Button btnMain1;
        private System.Windows.Forms.Button cldbtnRe1;
        private System.Windows.Forms.Button btnSpec;
        private System.Windows.Forms.Label lblMap;
        private System.Windows.Forms.Label lblSpec;
        private System.Windows.Forms.Label labOldVerName;
        private System.Windows.Forms.Label labDveName;
        private System.Windows.Forms.Label labSpecUpInfo;
        private System.Windows.Forms.LinkLabel linkLabSpec;
        private System.Windows.Forms.GroupBox specGroupBox;
        private System.Windows.Forms.GroupBox mapGroupBox;
        private System.Windows.Forms.PictureBox picMap;
        private System.Windows.Forms.PictureBox picSpec;
        private System.Windows.Forms.PictureBox picInfo;
    }
}
