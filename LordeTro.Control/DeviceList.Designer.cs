namespace LordeTro.Control
{
    partial class DeviceList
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.contextMenuDev = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.打开IEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.重启设备ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.恢复出厂设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.获取信息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全部选中ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全部校时ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全部重启ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.自动配置IPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.自动分配IPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.IPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerSearch = new System.Windows.Forms.Timer(this.components);
            this.timerUpdate = new System.Windows.Forms.Timer(this.components);
            this.timerServerInfo = new System.Windows.Forms.Timer(this.components);
            this.timerSetTime = new System.Windows.Forms.Timer(this.components);
            this.timerRestart = new System.Windows.Forms.Timer(this.components);
            this.timerSetIP = new System.Windows.Forms.Timer(this.components);
            this.timerAutoIP = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.contextMenuDev.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.ContextMenuStrip = this.contextMenuDev;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowTemplate.Height = 23;
            this.dataGridView.Size = new System.Drawing.Size(710, 552);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellContentDoubleClick);
            this.dataGridView.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
            // 
            // contextMenuDev
            // 
            this.contextMenuDev.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.打开IEToolStripMenuItem,
            this.重启设备ToolStripMenuItem,
            this.恢复出厂设置ToolStripMenuItem,
            this.toolStripMenuItem2,
            this.获取信息ToolStripMenuItem,
            this.全部选中ToolStripMenuItem,
            this.全部校时ToolStripMenuItem,
            this.全部重启ToolStripMenuItem,
            this.自动配置IPToolStripMenuItem,
            this.自动分配IPToolStripMenuItem,
            this.IPToolStripMenuItem});
            this.contextMenuDev.Name = "contextMenuDev";
            this.contextMenuDev.Size = new System.Drawing.Size(179, 246);
            // 
            // 打开IEToolStripMenuItem
            // 
            this.打开IEToolStripMenuItem.Name = "打开IEToolStripMenuItem";
            this.打开IEToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.打开IEToolStripMenuItem.Text = "打开IE";
            this.打开IEToolStripMenuItem.Click += new System.EventHandler(this.打开IEToolStripMenuItem_Click);
            // 
            // 重启设备ToolStripMenuItem
            // 
            this.重启设备ToolStripMenuItem.Name = "重启设备ToolStripMenuItem";
            this.重启设备ToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.重启设备ToolStripMenuItem.Text = "重启设备";
            this.重启设备ToolStripMenuItem.Click += new System.EventHandler(this.重启设备ToolStripMenuItem_Click);
            // 
            // 恢复出厂设置ToolStripMenuItem
            // 
            this.恢复出厂设置ToolStripMenuItem.Name = "恢复出厂设置ToolStripMenuItem";
            this.恢复出厂设置ToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.恢复出厂设置ToolStripMenuItem.Text = "恢复出厂设置";
            this.恢复出厂设置ToolStripMenuItem.Click += new System.EventHandler(this.恢复出厂设置ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(178, 22);
            this.toolStripMenuItem2.Text = "--";
            // 
            // 获取信息ToolStripMenuItem
            // 
            this.获取信息ToolStripMenuItem.Name = "获取信息ToolStripMenuItem";
            this.获取信息ToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.获取信息ToolStripMenuItem.Text = "重新获取信息";
            this.获取信息ToolStripMenuItem.Click += new System.EventHandler(this.获取信息ToolStripMenuItem_Click);
            // 
            // 全部选中ToolStripMenuItem
            // 
            this.全部选中ToolStripMenuItem.Name = "全部选中ToolStripMenuItem";
            this.全部选中ToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.全部选中ToolStripMenuItem.Text = "选择全部IPC";
            this.全部选中ToolStripMenuItem.Click += new System.EventHandler(this.全部选中ToolStripMenuItem_Click);
            // 
            // 全部校时ToolStripMenuItem
            // 
            this.全部校时ToolStripMenuItem.Name = "全部校时ToolStripMenuItem";
            this.全部校时ToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.全部校时ToolStripMenuItem.Text = "全部校时";
            this.全部校时ToolStripMenuItem.Click += new System.EventHandler(this.全部校时ToolStripMenuItem_Click);
            // 
            // 全部重启ToolStripMenuItem
            // 
            this.全部重启ToolStripMenuItem.Name = "全部重启ToolStripMenuItem";
            this.全部重启ToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.全部重启ToolStripMenuItem.Text = "全部重启";
            this.全部重启ToolStripMenuItem.Click += new System.EventHandler(this.全部重启ToolStripMenuItem_Click);
            // 
            // 自动配置IPToolStripMenuItem
            // 
            this.自动配置IPToolStripMenuItem.Name = "自动配置IPToolStripMenuItem";
            this.自动配置IPToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.自动配置IPToolStripMenuItem.Text = "自动配置IP(动态IP)";
            this.自动配置IPToolStripMenuItem.Visible = false;
            this.自动配置IPToolStripMenuItem.Click += new System.EventHandler(this.自动配置IPToolStripMenuItem_Click);
            // 
            // 自动分配IPToolStripMenuItem
            // 
            this.自动分配IPToolStripMenuItem.Name = "自动分配IPToolStripMenuItem";
            this.自动分配IPToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.自动分配IPToolStripMenuItem.Text = "自动分配IP";
            this.自动分配IPToolStripMenuItem.Visible = false;
            this.自动分配IPToolStripMenuItem.Click += new System.EventHandler(this.自动分配IPToolStripMenuItem_Click);
            // 
            // IPToolStripMenuItem
            // 
            this.IPToolStripMenuItem.Name = "IPToolStripMenuItem";
            this.IPToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.IPToolStripMenuItem.Text = "统一分配IP";
            this.IPToolStripMenuItem.Click += new System.EventHandler(this.IPToolStripMenuItem_Click);
            // 
            // timerSearch
            // 
            this.timerSearch.Interval = 10000;
            this.timerSearch.Tick += new System.EventHandler(this.timerSearch_Tick);
            // 
            // timerUpdate
            // 
            this.timerUpdate.Interval = 2000;
            this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
            // 
            // timerServerInfo
            // 
            this.timerServerInfo.Tick += new System.EventHandler(this.timerServerInfo_Tick);
            // 
            // timerSetTime
            // 
            this.timerSetTime.Tick += new System.EventHandler(this.timerSetTime_Tick);
            // 
            // timerRestart
            // 
            this.timerRestart.Tick += new System.EventHandler(this.timerRestart_Tick);
            // 
            // timerSetIP
            // 
            this.timerSetIP.Tick += new System.EventHandler(this.timerSetIP_Tick);
            // 
            // timerAutoIP
            // 
            this.timerAutoIP.Interval = 1000;
            this.timerAutoIP.Tick += new System.EventHandler(this.timerAutoIP_Tick);
            // 
            // DeviceList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView);
            this.Name = "DeviceList";
            this.Size = new System.Drawing.Size(710, 552);
            this.Load += new System.EventHandler(this.DeviceList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.contextMenuDev.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.Timer timerSearch;
        private System.Windows.Forms.Timer timerUpdate;
        private System.Windows.Forms.ContextMenuStrip contextMenuDev;
        private System.Windows.Forms.ToolStripMenuItem 打开IEToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 重启设备ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 恢复出厂设置ToolStripMenuItem;
        private System.Windows.Forms.Timer timerServerInfo;
        private System.Windows.Forms.ToolStripMenuItem 获取信息ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 全部校时ToolStripMenuItem;
        private System.Windows.Forms.Timer timerSetTime;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem 全部重启ToolStripMenuItem;
        private System.Windows.Forms.Timer timerRestart;
        private System.Windows.Forms.ToolStripMenuItem 自动配置IPToolStripMenuItem;
        private System.Windows.Forms.Timer timerSetIP;
        private System.Windows.Forms.ToolStripMenuItem 自动分配IPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem IPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 全部选中ToolStripMenuItem;
        private System.Windows.Forms.Timer timerAutoIP;
    }
}
