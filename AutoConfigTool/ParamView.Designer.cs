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
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.checkBoxAJT = new System.Windows.Forms.CheckBox();
            this.propertyGridBoard = new System.Windows.Forms.PropertyGrid();
            this.buttonWriteBorad = new System.Windows.Forms.Button();
            this.buttonReadBoard = new System.Windows.Forms.Button();
            this.textBoxInfo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxUser = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.timerRead = new System.Windows.Forms.Timer(this.components);
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.timerReadNet = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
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
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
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
            // buttonWriteBorad
            // 
            resources.ApplyResources(this.buttonWriteBorad, "buttonWriteBorad");
            this.buttonWriteBorad.ImageKey = Properties.Resources.IPConfigFinish;
            this.buttonWriteBorad.Name = "buttonWriteBorad";
            this.buttonWriteBorad.UseVisualStyleBackColor = true;
            this.buttonWriteBorad.Click += new System.EventHandler(this.buttonWriteBorad_Click);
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
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.ImageKey = Properties.Resources.IPConfigFinish;
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.ImageKey = Properties.Resources.IPConfigFinish;
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // textBox2
            // 
            resources.ApplyResources(this.textBox2, "textBox2");
            this.textBox2.Name = "textBox2";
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
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.textBoxUser);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxInfo);
            this.Controls.Add(this.checkBoxAJT);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.buttonQR);
            this.Controls.Add(this.buttonTime);
            this.Controls.Add(this.buttonWriteName);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.buttonReadBoard);
            this.Controls.Add(this.buttonReadNet);
            this.Controls.Add(this.buttonReadP2P);
            this.Controls.Add(this.buttonWriteBorad);
            this.Controls.Add(this.buttonNet);
            this.Controls.Add(this.buttonP2P);
            this.Controls.Add(this.propertyGridP2P);
            this.Controls.Add(this.propertyGridBoard);
            this.Controls.Add(this.propertyGridNet);
            this.Name = "ParamView";
            this.Load += new System.EventHandler(this.ParamView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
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
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.CheckBox checkBoxAJT;
        private System.Windows.Forms.PropertyGrid propertyGridBoard;
        private System.Windows.Forms.Button buttonWriteBorad;
        private System.Windows.Forms.Button buttonReadBoard;
        private System.Windows.Forms.TextBox textBoxInfo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxUser;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Timer timerRead;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Timer timerReadNet;
    }
}
