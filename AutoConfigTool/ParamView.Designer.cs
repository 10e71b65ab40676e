namespace AutoConfigTool
{
    partial class ParamView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParamView));
            this.propertyGridNet = new System.Windows.Forms.PropertyGrid();
            this.propertyGridP2P = new System.Windows.Forms.PropertyGrid();
            this.buttonP2P = new System.Windows.Forms.Button();
            this.buttonNet = new System.Windows.Forms.Button();
            this.timerModify = new System.Windows.Forms.Timer(this.components);
            this.buttonReadP2P = new System.Windows.Forms.Button();
            this.buttonReadNet = new System.Windows.Forms.Button();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.buttonWriteName = new System.Windows.Forms.Button();
            this.buttonTime = new System.Windows.Forms.Button();
            this.buttonQR = new System.Windows.Forms.Button();
            this.timerWrite = new System.Windows.Forms.Timer(this.components);
            this.textBoxQR = new System.Windows.Forms.TextBox();
            this.pictureBoxQR = new System.Windows.Forms.PictureBox();
            this.checkBoxAJT = new System.Windows.Forms.CheckBox();
            this.propertyGridBoard = new System.Windows.Forms.PropertyGrid();
            this.buttonWriteBoard = new System.Windows.Forms.Button();
            this.buttonReadBoard = new System.Windows.Forms.Button();
            this.textBoxInfo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxUser = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.timerRead = new System.Windows.Forms.Timer(this.components);
            this.buttonTftpServer = new System.Windows.Forms.Button();
            this.buttonTelnetDownload = new System.Windows.Forms.Button();
            this.textBoxTelnet = new System.Windows.Forms.TextBox();
            this.timerReadNet = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQR)).BeginInit();
            this.SuspendLayout();
            // 
            // propertyGridNet
            // 
            resources.ApplyResources(this.propertyGridNet, "propertyGridNet");
            this.propertyGridNet.Name = "propertyGridNet";
            this.propertyGridNet.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGridNet.ToolbarVisible = false;
            // 
            // propertyGridP2P
            // 
            resources.ApplyResources(this.propertyGridP2P, "propertyGridP2P");
            this.propertyGridP2P.Name = "propertyGridP2P";
            this.propertyGridP2P.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGridP2P.ToolbarVisible = false;
            // 
            // buttonP2P
            // 
            resources.ApplyResources(this.buttonP2P, "buttonP2P");
            this.buttonP2P.ImageKey = Properties.Resources.IPConfigFinish;
            this.buttonP2P.Name = "buttonP2P";
            this.buttonP2P.UseVisualStyleBackColor = true;
            this.buttonP2P.Click += new System.EventHandler(this.buttonP2P_Click);
            // 
            // buttonNet
            // 
            resources.ApplyResources(this.buttonNet, "buttonNet");
            this.buttonNet.ImageKey = Properties.Resources.IPConfigFinish;
            this.buttonNet.Name = "buttonNet";
            this.buttonNet.UseVisualStyleBackColor = true;
            this.buttonNet.Click += new System.EventHandler(this.buttonNet_Click);
            // 
            // timerModify
            // 
            this.timerModify.Interval = 1000;
            this.timerModify.Tick += new System.EventHandler(this.timerModify_Tick);
            // 
            // buttonReadP2P
            // 
            resources.ApplyResources(this.buttonReadP2P, "buttonReadP2P");
            this.buttonReadP2P.ImageKey = Properties.Resources.IPConfigFinish;
            this.buttonReadP2P.Name = "buttonReadP2P";
            this.buttonReadP2P.UseVisualStyleBackColor = true;
            this.buttonReadP2P.Click += new System.EventHandler(this.buttonReadP2P_Click);
            // 
            // buttonReadNet
            // 
            resources.ApplyResources(this.buttonReadNet, "buttonReadNet");
            this.buttonReadNet.ImageKey = Properties.Resources.IPConfigFinish;
            this.buttonReadNet.Name = "buttonReadNet";
            this.buttonReadNet.UseVisualStyleBackColor = true;
            this.buttonReadNet.Click += new System.EventHandler(this.buttonReadNet_Click);
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // buttonWriteName
            // 
            resources.ApplyResources(this.buttonWriteName, "buttonWriteName");
            this.buttonWriteName.ImageKey = Properties.Resources.IPConfigFinish;
            this.buttonWriteName.Name = "buttonWriteName";
            this.buttonWriteName.UseVisualStyleBackColor = true;
            this.buttonWriteName.Click += new System.EventHandler(this.buttonWriteName_Click);
            // 
            // buttonTime
            // 
            resources.ApplyResources(this.buttonTime, "buttonTime");
            this.buttonTime.ImageKey = Properties.Resources.IPConfigFinish;
            this.buttonTime.Name = "buttonTime";
            this.buttonTime.UseVisualStyleBackColor = true;
            this.buttonTime.Click += new System.EventHandler(this.buttonTime_Click);
            // 
            // buttonQR
            // 
            resources.ApplyResources(this.buttonQR, "buttonQR");
            this.buttonQR.ImageKey = Properties.Resources.IPConfigFinish;
            this.buttonQR.Name = "buttonQR";
            this.buttonQR.UseVisualStyleBackColor = true;
            this.buttonQR.Click += new System.EventHandler(this.buttonQR_Click);
            // 
            // timerWrite
            // 
            this.timerWrite.Interval = 1000;
            this.timerWrite.Tick += new System.EventHandler(this.timerWrite_Tick);
            // 
            // textBoxQR
            // 
            resources.ApplyResources(this.textBoxQR, "textBoxQR");
            this.textBoxQR.Name = "textBoxQR";
            // 
            // pictureBoxQR
            // 
            resources.ApplyResources(this.pictureBoxQR, "pictureBoxQR");
            this.pictureBoxQR.Name = "pictureBoxQR";
            this.pictureBoxQR.TabStop = false;
            // 
            // checkBoxAJT
            // 
            resources.ApplyResources(this.checkBoxAJT, "checkBoxAJT");
            this.checkBoxAJT.ImageKey = Properties.Resources.IPConfigFinish;
            this.checkBoxAJT.Name = "checkBoxAJT";
            this.checkBoxAJT.UseVisualStyleBackColor = true;
            // 
            // propertyGridBoard
            // 
            resources.ApplyResources(this.propertyGridBoard, "propertyGridBoard");
            this.propertyGridBoard.Name = "propertyGridBoard";
            this.propertyGridBoard.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.propertyGridBoard.ToolbarVisible = false;
            // 
            // buttonWriteBoard
            // 
            resources.ApplyResources(this.buttonWriteBoard, "buttonWriteBoard");
            this.buttonWriteBoard.ImageKey = Properties.Resources.IPConfigFinish;
            this.buttonWriteBoard.Name = "buttonWriteBoard";
            this.buttonWriteBoard.UseVisualStyleBackColor = true;
            this.buttonWriteBoard.Click += new System.EventHandler(this.buttonWriteBoard_Click);
            // 
            // buttonReadBoard
            // 
            resources.ApplyResources(this.buttonReadBoard, "buttonReadBoard");
            this.buttonReadBoard.ImageKey = Properties.Resources.IPConfigFinish;
            this.buttonReadBoard.Name = "buttonReadBoard";
            this.buttonReadBoard.UseVisualStyleBackColor = true;
            this.buttonReadBoard.Click += new System.EventHandler(this.buttonReadBoard_Click);
            // 
            // textBoxInfo
            // 
            resources.ApplyResources(this.textBoxInfo, "textBoxInfo");
            this.textBoxInfo.Name = "textBoxInfo";
            this.textBoxInfo.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ImageKey = Properties.Resources.IPConfigFinish;
            this.label1.Name = "label1";
            // 
            // textBoxUser
            // 
            resources.ApplyResources(this.textBoxUser, "textBoxUser");
            this.textBoxUser.Name = "textBoxUser";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ImageKey = Properties.Resources.IPConfigFinish;
            this.label2.Name = "label2";
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            // 
            // timerRead
            // 
            this.timerRead.Interval = 1000;
            this.timerRead.Tick += new System.EventHandler(this.timerRead_Tick);
            // 
            // buttonTftpServer
            // 
            resources.ApplyResources(this.buttonTftpServer, "buttonTftpServer");
            this.buttonTftpServer.ImageKey = Properties.Resources.IPConfigFinish;
            this.buttonTftpServer.Name = "buttonTftpServer";
            this.buttonTftpServer.UseVisualStyleBackColor = true;
            this.buttonTftpServer.Click += new System.EventHandler(this.buttonTftpServer_Click);
            // 
            // buttonTelnetDownload
            // 
            resources.ApplyResources(this.buttonTelnetDownload, "buttonTelnetDownload");
            this.buttonTelnetDownload.ImageKey = Properties.Resources.IPConfigFinish;
            this.buttonTelnetDownload.Name = "buttonTelnetDownload";
            this.buttonTelnetDownload.UseVisualStyleBackColor = true;
            this.buttonTelnetDownload.Click += new System.EventHandler(this.buttonTelnetDownload_Click);
            // 
            // textBoxTelnet
            // 
            resources.ApplyResources(this.textBoxTelnet, "textBoxTelnet");
            this.textBoxTelnet.Name = "textBoxTelnet";
            // 
            // timerReadNet
            // 
            this.timerReadNet.Interval = 1000;
            this.timerReadNet.Tick += new System.EventHandler(this.timerReadNet_Tick);
            // 
            // ParamView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxTelnet);
            this.Controls.Add(this.buttonTelnetDownload);
            this.Controls.Add(this.buttonTftpServer);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.textBoxUser);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxInfo);
            this.Controls.Add(this.checkBoxAJT);
            this.Controls.Add(this.pictureBoxQR);
            this.Controls.Add(this.buttonQR);
            this.Controls.Add(this.buttonTime);
            this.Controls.Add(this.buttonWriteName);
            this.Controls.Add(this.textBoxQR);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.buttonReadBoard);
            this.Controls.Add(this.buttonReadNet);
            this.Controls.Add(this.buttonReadP2P);
            this.Controls.Add(this.buttonWriteBoard);
            this.Controls.Add(this.buttonNet);
            this.Controls.Add(this.buttonP2P);
            this.Controls.Add(this.propertyGridP2P);
            this.Controls.Add(this.propertyGridBoard);
            this.Controls.Add(this.propertyGridNet);
            this.Name = "ParamView";
            this.Load += new System.EventHandler(this.ParamView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxQR)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PropertyGrid propertyGridNet;
        private System.Windows.Forms.PropertyGrid propertyGridP2P;
        private System.Windows.Forms.Button buttonP2P;
        private System.Windows.Forms.Button buttonNet;
        private System.Windows.Forms.Timer timerModify;
        private System.Windows.Forms.Button buttonReadP2P;
        private System.Windows.Forms.Button buttonReadNet;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Button buttonWriteName;
        private System.Windows.Forms.Button buttonTime;
        private System.Windows.Forms.Button buttonQR;
        private System.Windows.Forms.Timer timerWrite;
        private System.Windows.Forms.TextBox textBoxQR;
        private System.Windows.Forms.PictureBox pictureBoxQR;
        private System.Windows.Forms.CheckBox checkBoxAJT;
        private System.Windows.Forms.PropertyGrid propertyGridBoard;
        private System.Windows.Forms.Button buttonWriteBoard;
        private System.Windows.Forms.Button buttonReadBoard;
        private System.Windows.Forms.TextBox textBoxInfo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxUser;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Timer timerRead;
        private System.Windows.Forms.Button buttonTftpServer;
        private System.Windows.Forms.Button buttonTelnetDownload;
        private System.Windows.Forms.TextBox textBoxTelnet;
        private System.Windows.Forms.Timer timerReadNet;
    }
}
