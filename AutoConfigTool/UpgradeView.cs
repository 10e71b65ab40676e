/*
 * Lets the user pick an upgrade file and a set of devices, pushes the file to every listed device
 * and follows each one through download, reboot and rediscovery. Rows live in _dataTable, which
 * feeds the grid, and _records maps each device ID to its row so that progress callbacks and timer
 * ticks can find it. Rows come either all at once from DeviceInfoModel or one at a time from
 * selection events. UpgradeSession progress moves an ID into _states when its download finishes,
 * and timerCheck then counts down and polls the device until it is seen again, optionally
 * restoring its network settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Tellazo.Common;
using LordeTro.Model;
using System.Diagnostics;
using System.IO;

namespace AutoConfigTool
{
    public partial class UpgradeView : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Grid data source. buttonAll_Click fills it with a full copy of the device table, while
        /// addSelection creates an empty clone with the same columns; both add an int "state"
        /// column.
        /// </summary>
        private DataTable _dataTable;
        private DeviceSelectionModel _selection;

        [Browsable(false)]
        public DeviceSelectionModel Selection
        {
            set
            {
                this._selection = value;
                // Each assignment adds one more handler, and this class never removes one.
                this._selection.SelectSection += new DeviceSelectionModel.SelectSectionHandler(this._selection_SelectSection);
            }
        }

        private void _selection_SelectSection(DeviceSelectionModel section)
        {
            // Selection events only add rows while checkBoxSelect is ticked, so devices chosen
            // with it unticked are ignored.
            if (this.checkBoxSelect.Checked)
            {
                this.addSelection();
            }
        }

        // ID: DataRow
        Dictionary<string, DataRow> _records = new Dictionary<string, DataRow>();

        CodePlex.JPMikkers.TFTP.TFTPServer _tftpServer;

        // ID:state
        struct upgrade_state
        {
            public int state;  // 0:下载中 1:下载完毕 2：等待设备重启
            public int wait_second;  // 剩余还需要等待的设备重启时间
        }
        Dictionary<string, upgrade_state> _states = new Dictionary<string, upgrade_state>();

        public UpgradeView()
        {
            InitializeComponent();
        }

        private void UpgradeView_Load(object sender, EventArgs e)
        {
            this.dataGridView.SetGridViewAttribute();
            this.setGridColumns(dataGridView);

            // Ticks every 10 seconds for the life of the view, and does nothing while _states is
            // empty.
            timerCheck.Enabled = true;
        }

        void setGridColumns(DataGridView view)
        {
            // Each row gives the column field name, its header text, its width in pixels and an
            // empty fourth value.
            string[,] item_array = new string[,]
            {
                {"SN", Properties.Resources.SN, "60", ""},
                {"aszIP", Properties.Resources.IP, "100", ""},
                {"aszDevID", Properties.Resources.DEVID, "220", ""},
                {"aszSwVersion", Properties.Resources.SoftVersion, "200", ""},
                {"Status", Properties.Resources.Status, "220", ""},
            };

            view.Columns.Clear();
            view.SetGridViewColumns(item_array);
        }

        private void buttonAll_Click(object sender, EventArgs e)
        {
            // Rebuilds the list from every known device. If two rows share an aszDevID, the later
            // one wins in _records, so only it gets upgraded and tracked.
            _records.Clear();
            DataTable table = DeviceInfoModel.Instance.Data;
            this._dataTable = table.Copy();
            this._dataTable.Columns.Add("state", typeof(int));
            foreach (DataRow record in this._dataTable.Rows)
            {
                record["Status"] = "";
                string id = record["aszDevID"].ToString();
                this._records[id] = record;
            }
            this.dataGridView.DataSource = this._dataTable;
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            if (this._dataTable != null)
            {
                this._dataTable.Rows.Clear();
            }
            this._records.Clear();
            this._states.Clear();
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            if (this.openUpgradeFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.textBoxFile.Text = this.openUpgradeFileDialog.FileName;
            }
        }

        private void buttonUpgrade_Click(object sender, EventArgs e)
        {
            if (this.textBoxFile.Text == string.Empty)
            {
                MessageBox.Show(Properties.Resources.SelectUpgradeFile);
                return;
            }

            // An empty path and a missing file get the same prompt.
            if (!File.Exists(this.textBoxFile.Text))
            {
                MessageBox.Show(Properties.Resources.SelectUpgradeFile);
                return;
            }

            // Every row in _records gets its own session with its ID set, so progress can be
            // routed back to that row. Nothing happens if the list is empty.
            foreach (var kv in this._records)
            {
                UpgradeSession upgrade = new UpgradeSession();
                upgrade.ID = kv.Key;
                upgrade.Progress += new OnProgress(upgrade_Progress);
                string ip = kv.Value["aszIP"].ToString();
                upgrade.Upgrade(ip, this.textBoxFile.Text);
            }
        }

        void upgrade_Progress(string id, int total, int step)
        {
            // Invoke runs the update on the UI thread, so this handler may be called from any
            // thread.
            base.Invoke(new MethodInvoker(() =>
                {
                    if (this._records.ContainsKey(id))
                    {
                        var record = this._records[id];
                        // A total of zero is treated as failure. It also returns before the
                        // percentage below, which would divide by zero.
                        if (total == 0)
                        {
                            record["Status"] = "升级失败！";
                            MessageEvent.Error(this, "升级失败，请检查设备网络连接是否正常，请将设备端口设为 80 ！");
                            return;
                        }
                        // The cast to long keeps step * 100 from overflowing int on files over
                        // about 21 MB. Example: step 512000 and total 1024000 give
                        // "50%(500K/1000K)".
                        record["Status"] = string.Format("下载数据…{0}%({1}K/{2}K)", (long)step * 100 / total, step / 1024, total / 1024);
                        if (total == step)
                        {
                            record["Status"] = "数据下载完毕，等待设备自动重启";
                            upgrade_state status = new upgrade_state();
                            status.state = 1;
                            // The countdown starts at 180 seconds and the timer lowers it by 10
                            // each tick.
                            status.wait_second = 180;
                            this._states[id] = status;
                        }
                    }
                }));
        }

        private void timerCheck_Tick(object sender, EventArgs e)
        {
            // The keys are copied first because the loop can remove entries from _states.
            string[] keys = this._states.Keys.ToArray();
            foreach (var key in keys)
            {
                upgrade_state state = this._states[key];
                DataRow data = this._records[key];

                // 显示剩余秒数，直到过 120 秒后开始 find
                data["Status"] = string.Format("等待设备重启剩余约 {0} 秒", state.wait_second);
                // The value shown is the one from before this tick. Starting at 180, the tick
                // showing 130 leaves 120, so polling starts on the seventh tick, about 60 seconds
                // after the download ends. The countdown keeps falling after that until the device
                // is found.
                state.wait_second -= 10;
                this._states[key] = state;

                if (state.wait_second <= 120)
                {
                    // 遍历所有升级过的设备，直到超过 120 秒后开始 find
                    device_info_t device = DeviceInfoModel.Instance.Info(key);
                    // Once the device has been found more than 5 times, the row is finished. Entries
                    // also leave _states when their row is cleared or removed.
                    if (device.find_count > 5)
                    {
                        if (this.checkBoxRestoreIP.Checked)
                        {
                            string ip = data["aszIP"].ToString();
                            string mac = data["aszMAC"].ToString();
                            string mask = data["aszMASK"].ToString();
                            string gateway = data["aszGTW"].ToString();
                            // The command is built from the address, mask, gateway and MAC stored
                            // in the row before the upgrade. It is handed to QVSearchImport.Modify
                            // for this device ID.
                            string cmd = string.Format("netconf set -devname eth0 -ipaddr {0} -netmask {1} -gateway {2} -hwaddr {3}", ip, mask, gateway, mac);
                            QVSearchImport.Modify(key, cmd);
                            // Deletes all ARP cache entries; the null-conditional covers a Start
                            // call that returns no process.
                            Process.Start("arp.exe", "-d *")?.Dispose();
                            MessageEvent.Message(this, string.Format("恢复网络参数,ID:{0},cmd:{1}", key, cmd));
                        }
                        data["Status"] = "升级完毕！";
                        this._states.Remove(key);
                    }
                }
            }
        }

        private void checkBoxSelect_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxSelect.Checked)
            {
                // Adds the device that is already selected when the box is ticked, not only later
                // selections.
                this.addSelection();
            }
        }

        private void addSelection()
        {
            if (this._selection == null)
            {
                return;
            }
            if (this._selection.ID == null)
            {
                return;
            }

            if (this._dataTable == null)
            {
                DataTable table = DeviceInfoModel.Instance.Data;
                // Clone copies only the column layout, so the first selected device starts an
                // empty list.
                this._dataTable = table.Clone();
                this._dataTable.Columns.Add("state", typeof(int));
                this.dataGridView.DataSource = this._dataTable;
            }

            // A device already in the list is not added twice.
            if (this._records.ContainsKey(this._selection.ID))
            {
                return;
            }

            DataRow dbRow = DeviceInfoModel.Instance.DeviceRow(this._selection.ID);
            DataRow upgradeRow = this._dataTable.NewRow();
            foreach (DataColumn column in this._dataTable.Columns)
            {
                // Columns missing from the device row, such as "state", throw and are skipped, so
                // they keep their defaults until the lines below set them.
                try
                {
                    upgradeRow[column.ColumnName] = dbRow[column.ColumnName];
                }
                catch (Exception)
                {
                }
            }
            upgradeRow["state"] = 0;
            upgradeRow["Status"] = "";
            this._dataTable.Rows.Add(upgradeRow);
            this._records[this._selection.ID] = upgradeRow;
        }

        private void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            if (this.checkBoxRemove.Checked)
            {
                // Uses the grid row index directly as the table row index. The ID is taken from
                // that row and then dropped from both dictionaries, so its later progress
                // callbacks and timer ticks find no entry and do nothing.
                DataRow upgradeRow = this._dataTable.Rows[e.RowIndex];
                this._records.Remove(upgradeRow["aszDevID"].ToString());
                this._states.Remove(upgradeRow["aszDevID"].ToString());
                this._dataTable.Rows.RemoveAt(e.RowIndex);
            }
        }
    }
}
