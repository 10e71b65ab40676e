namespace AutoConfigTool
{
    partial class DeviceListView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceListView));
            this.deviceList = new LordeTro.Control.DeviceList();
            this.SuspendLayout();
            // 
            // deviceList
            // 
            resources.ApplyResources(this.deviceList, "deviceList");
            this.deviceList.Name = "deviceList";
            // 
            // DeviceListView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.deviceList);
            this.Name = "DeviceListView";
            this.Load += new System.EventHandler(this.DeviceListView_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private LordeTro.Control.DeviceList deviceList;
    }
}
