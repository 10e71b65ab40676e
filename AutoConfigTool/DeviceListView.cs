/*
 * Docks a device list and forwards selection and search calls to it unchanged. On load it hands
 * the list the configured address format before starting it, so the format is in place when the
 * list begins.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using LordeTro.Model;

namespace AutoConfigTool
{
    /// <summary>
    /// 设备列表
    /// </summary>
    public partial class DeviceListView : DockContent
    {
        public DeviceListView()
        {
            InitializeComponent();
        }
        private void DeviceListView_Load(object sender, EventArgs e)
        {
            deviceList.AutoIPFormat = AutoConfigTool.Properties.Settings.Default.AutoIPFormat;
            deviceList.Start();
        }
        /// <summary>
        /// 设备选择
        /// </summary>
        public DeviceSelectionModel Selection
        {
            // Write-only: each assignment is forwarded to the inner device list.
            set
            {
                deviceList.Selection = value;
            }
        }
        /// <summary>
        /// 搜索设备
        /// </summary>
        public void StartSearch()
        {
            deviceList.StartSearch();
        }
        /// <summary>
        /// 清除搜索
        /// </summary>
        public void ClearSearch()
        {
            deviceList.ClearSearch();
        }
    }
}
