namespace AutoConfigTool
{
    partial class UpgradeView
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpgradeView));
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxFile = new System.Windows.Forms.TextBox();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.buttonAll = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.checkBoxSelect = new System.Windows.Forms.CheckBox();
            this.checkBoxRemove = new System.Windows.Forms.CheckBox();
            this.openUpgradeFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.buttonUpgrade = new System.Windows.Forms.Button();
            this.timerCheck = new System.Windows.Forms.Timer(this.components);
            this.checkBoxRestoreIP = new System.Windows.Forms.CheckBox();
            this.groupBoxIP = new System.Windows.Forms.GroupBox();
            this.radioButtonIPDym = new System.Windows.Forms.RadioButton();
            this.radioButtonIPRestore = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.groupBoxIP.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBoxFile
            // 
            resources.ApplyResources(this.textBoxFile, "textBoxFile");
            this.textBoxFile.Name = "textBoxFile";
            // 
            // buttonSelect
            // 
            resources.ApplyResources(this.buttonSelect, "buttonSelect");
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // dataGridView
            // 
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowTemplate.Height = 23;
            this.dataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellContentClick);
            // 
            // buttonAll
            // 
            resources.ApplyResources(this.buttonAll, "buttonAll");
            this.buttonAll.Name = "buttonAll";
            this.buttonAll.UseVisualStyleBackColor = true;
            this.buttonAll.Click += new System.EventHandler(this.buttonAll_Click);
            // 
            // buttonClear
            // 
            resources.ApplyResources(this.buttonClear, "buttonClear");
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // checkBoxSelect
            // 
            resources.ApplyResources(this.checkBoxSelect, "checkBoxSelect");
            this.checkBoxSelect.Name = "checkBoxSelect";
            this.checkBoxSelect.UseVisualStyleBackColor = true;
            this.checkBoxSelect.CheckedChanged += new System.EventHandler(this.checkBoxSelect_CheckedChanged);
            // 
            // checkBoxRemove
            // 
            resources.ApplyResources(this.checkBoxRemove, "checkBoxRemove");
            this.checkBoxRemove.Name = "checkBoxRemove";
            this.checkBoxRemove.UseVisualStyleBackColor = true;
            // 
            // openUpgradeFileDialog
            // 
            resources.ApplyResources(this.openUpgradeFileDialog, "openUpgradeFileDialog");
            // 
            // buttonUpgrade
            // 
            resources.ApplyResources(this.buttonUpgrade, "buttonUpgrade");
            this.buttonUpgrade.Name = "buttonUpgrade";
            this.buttonUpgrade.UseVisualStyleBackColor = true;
            this.buttonUpgrade.Click += new System.EventHandler(this.buttonUpgrade_Click);
            // 
            // timerCheck
            // 
            this.timerCheck.Interval = 10000;
            this.timerCheck.Tick += new System.EventHandler(this.timerCheck_Tick);
            // 
            // checkBoxRestoreIP
            // 
            resources.ApplyResources(this.checkBoxRestoreIP, "checkBoxRestoreIP");
            this.checkBoxRestoreIP.Name = "checkBoxRestoreIP";
            this.checkBoxRestoreIP.UseVisualStyleBackColor = true;
            // 
            // groupBoxIP
            // 
            this.groupBoxIP.Controls.Add(this.radioButtonIPDym);
            this.groupBoxIP.Controls.Add(this.radioButtonIPRestore);
            resources.ApplyResources(this.groupBoxIP, "groupBoxIP");
            this.groupBoxIP.Name = "groupBoxIP";
            this.groupBoxIP.TabStop = false;
            // 
            // radioButtonIPDym
            // 
            resources.ApplyResources(this.radioButtonIPDym, "radioButtonIPDym");
            this.radioButtonIPDym.Name = "radioButtonIPDym";
            this.radioButtonIPDym.TabStop = true;
            this.radioButtonIPDym.UseVisualStyleBackColor = true;
            // 
            // radioButtonIPRestore
            // 
            resources.ApplyResources(this.radioButtonIPRestore, "radioButtonIPRestore");
            this.radioButtonIPRestore.Name = "radioButtonIPRestore";
            this.radioButtonIPRestore.TabStop = true;
            this.radioButtonIPRestore.UseVisualStyleBackColor = true;
            // 
            // UpgradeView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxIP);
            this.Controls.Add(this.checkBoxRestoreIP);
            this.Controls.Add(this.buttonUpgrade);
            this.Controls.Add(this.checkBoxRemove);
            this.Controls.Add(this.checkBoxSelect);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonAll);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.buttonSelect);
            this.Controls.Add(this.textBoxFile);
            this.Controls.Add(this.label1);
            this.Name = "UpgradeView";
            this.Load += new System.EventHandler(this.UpgradeView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.groupBoxIP.ResumeLayout(false);
            this.groupBoxIP.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxFile;
        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.Button buttonAll;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.CheckBox checkBoxSelect;
        private System.Windows.Forms.CheckBox checkBoxRemove;
        private System.Windows.Forms.OpenFileDialog openUpgradeFileDialog;
        private System.Windows.Forms.Button buttonUpgrade;
        private System.Windows.Forms.Timer timerCheck;
        private System.Windows.Forms.CheckBox checkBoxRestoreIP;
        private System.Windows.Forms.GroupBox groupBoxIP;
        private System.Windows.Forms.RadioButton radioButtonIPDym;
        private System.Windows.Forms.RadioButton radioButtonIPRestore;
    }
}
