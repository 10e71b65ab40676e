/*
 * A WinForms user control that lists devices found by DeviceInfoModel in a grid and sends HTTP or
 * search-tool commands to them. Start builds the columns and begins a search; timerUpdate then
 * polls the model every 2 seconds until Update returns a positive count, binds the table, and
 * hands over to timerSearch, which starts a new search after its interval, so the two timers
 * alternate. Batch actions (set time, restart all, IP assignment) run as one-shot timer chains:
 * each tick disables its timer, handles the row at its index field, and re-enables the timer until
 * the index reaches the row count. Unified IP assignment runs in two phases sharing _setIPIndex:
 * timerAutoIP gives each selected row an address through setAutoIP, then timerSetIP sends _netInfo
 * to each selected row.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Tellazo.Common;
using LordeTro.Model;

namespace LordeTro.Control
{
    public partial class DeviceList : UserControl
    {
        /// <summary>
        /// Countdown decremented on each successful bind in timerUpdate_Tick; starting at 1 makes
        /// the first bind reset it to 300 and rewind _serverInfoIndex. timerServerInfo_Tick sets it
        /// to 30 after a pass.
        /// </summary>
        private int _getServerInfoDelay = 1;
        /// <summary>
        /// Table last taken from DeviceInfoModel.Instance.Data, bound as the grid's DataSource in
        /// timerUpdate_Tick.
        /// </summary>
        private DataTable _data;

        /// <summary>
        /// Row cursors for the one-row-per-tick passes, one per timer; each holds the next row to
        /// handle and goes back to 0 when a pass ends or a menu item starts a new one.
        /// </summary>
        private int _serverInfoIndex;
        private int _setTimeIndex;
        private int _restartIndex;
        /// <summary>
        /// Shared by timerAutoIP and timerSetIP and used to index SelectedRows, not Rows;
        /// timerAutoIP resets it to 0 before starting timerSetIP.
        /// </summary>
        private int _setIPIndex;
        /// <summary>
        /// Next host number tried by setAutoIP; post-incremented for each candidate and reset to
        /// 100 when the unified IP dialog is confirmed.
        /// </summary>
        private int _autoIP = 100;
        private int _tempIP;
        /// <summary>
        /// Network settings taken from the unified IP dialog and sent by timerSetIP to every
        /// selected row; null until that dialog is confirmed.
        /// </summary>
        private LordeTroInfo _netInfo = null;
        private Thread _getInfoThread;
        private string _ip = "192.168.0.136";

        /// <summary>
        /// Receives the selected row's ID, model and IP in dataGridView_SelectionChanged, so it
        /// must be assigned through Selection before rows with an IP are selected.
        /// </summary>
        private DeviceSelectionModel _selection;

        /// <summary>
        /// Address format of the unified IP assignment: {0} the chosen octet, {1} the host part.
        /// </summary>
        public string AutoIPFormat { get; set; } = "192.168.{0}.{1}";

        /// <summary>
        /// Write-only: the control fills the supplied model and never hands it back.
        /// </summary>
        public DeviceSelectionModel Selection
        {
            set { _selection = value; }
        }

        public DeviceList()
        {
            InitializeComponent();
        }

        private void DeviceList_Load(object sender, EventArgs e)
        {
            // Indices follow the designer's item order; 3 is the "--" item and 8 and 9 are the
            // hidden IP items, which keep their designer texts.
            contextMenuDev.Items[0].Text = Resources.OpenIE;
            contextMenuDev.Items[1].Text = Resources.ReStart;
            contextMenuDev.Items[2].Text = Resources.Restore;
            contextMenuDev.Items[4].Text = Resources.GetInfo;
            contextMenuDev.Items[5].Text = Resources.SelectAll;
            contextMenuDev.Items[6].Text = Resources.Timing;
            contextMenuDev.Items[7].Text = Resources.AllRestart;
            contextMenuDev.Items[10].Text = Resources.UnifiedIP;
        }

		/// <summary>
		/// 开始列表刷新
		/// </summary>
        public void Start()
        {
            ControlExtend.SetGridViewAttribute(dataGridView);
            dataGridView.MultiSelect = true;
            
            // Columns must exist before the SortMode loop below indexes them by position.
            setGridColumns(dataGridView);

            // By setGridColumns order these are the model, IP, software version and device name
            // columns.
            int[] noSortCols = {2, 3, 8, 9};
            foreach(int i in noSortCols)
            {
                dataGridView.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            // Replaces the designer's 10000 ms, so a new search starts 5 seconds after each
            // successful bind.
            timerSearch.Interval = 5000;
            timerUpdate.Interval = 2000;

            DeviceInfoModel.Instance.StartSearch();
            timerUpdate.Enabled = true;
        }

		/// <summary>
		/// 重新搜索设备信息
		/// </summary>
		public void StartSearch()
		{
			DeviceInfoModel.Instance.StartSearch();
            timerUpdate.Enabled = true;
		}

		/// <summary>
		/// 清除搜索功能
		/// </summary>
		public void ClearSearch()
		{
			DeviceInfoModel.Instance.Clear();
			dataGridView.Rows.Clear();
		}

		/// <summary>
		/// 设置设备列表显示栏目
		/// </summary>
		/// <param name="view"></param>
        private void setGridColumns(DataGridView view)
        {
            // Each row gives the column name, which is also the DataTable column and cell key used
            // throughout this class, then the header text and two further settings as strings for
            // ControlExtend.SetGridViewColumns. StartTime, TotalHour and HardVersion are filled by
            // parseServerInfo.
            string[,] cols = {
                    { "SN", Resources.SN, "60", "" }, 
                    { "Status", Resources.Status, "40", "" },
                    { "aszDevMDL", Resources.Model, "80", "" },
                    { "aszIP", Resources.IP, "100", "" },
                    { "aszDevID", Resources.DEVID, "220","" },
                    { "aszMAC", Resources.MAC, "120","" },
                    { "aszMASK", Resources.MASK, "100","" },
                    { "aszGTW", Resources.Gateway, "100", "" },
                    { "aszSwVersion", Resources.SoftVersion, "200", "" },
                    { "aszDevName", Resources.DevName, "120","" },
                    { "StartTime", Resources.StartTime, "120","" },
                    { "TotalHour", Resources.TotalHours, "60","" },
                    { "HardVersion", Resources.HardVersion, "120","" },
                };

            view.Columns.Clear();
            ControlExtend.SetGridViewColumns(view, cols);
        }

        /// <summary>
        /// Disables itself first so only one search runs per interval, then lets timerUpdate poll
        /// for the results.
        /// </summary>
        private void timerSearch_Tick(object sender, EventArgs e)
        {
            timerSearch.Enabled = false;
            DeviceInfoModel.Instance.StartSearch();
            timerUpdate.Enabled = true;
        }

        private void timerUpdate_Tick(object sender, EventArgs e)
        {
            // Until Update reports rows the grid is not rebound and polling continues every 2
            // seconds.
            if (DeviceInfoModel.Instance.Update() > 0)
            {
                _data = DeviceInfoModel.Instance.Data;
                dataGridView.DataSource = _data;

                timerUpdate.Enabled = false;
                timerSearch.Enabled = true;

                _getServerInfoDelay--;
                if (_getServerInfoDelay <= 0)
                {
                    _getServerInfoDelay = 300;
                    _serverInfoIndex = 0;
                }
            }
        }

        /// <summary>
        /// Copies values cell by cell by column name, so every grid column name must also exist in
        /// the DataTable.
        /// </summary>
        private void showDeviceList()
        {
            _data = DeviceInfoModel.Instance.Data;

            dataGridView.Rows.Clear();
            dataGridView.Rows.Add(_data.Rows.Count);

            int count = _data.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                for (int j = 0; j < dataGridView.ColumnCount; j++)
                {
                    string colName = dataGridView.Columns[j].Name;
                    dataGridView.Rows[i].Cells[colName].Value = _data.Rows[i][colName];
                }
            }
        }

		/// <summary>
		/// 列表选择项目改变
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void dataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Only the first entry of SelectedRows is read; a row without an IP value leaves the
            // selection model unchanged.
            if (dataGridView.SelectedRows.Count == 0) return;
            DataGridViewRow row = dataGridView.SelectedRows[0];
            if (row.Cells["aszIP"].Value != null)
            {
                string ip = row.Cells["aszIP"].Value.ToString();
				
                _selection.ID = row.Cells["aszDevID"].Value.ToString();
                _selection.DeviceType = row.Cells["aszDevMDL"].Value.ToString();
                _selection.Host = ip;
            } 
        }

        private void dataGridView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dataGridView.SelectedRows.Count == 0) return;
            DataGridViewRow row = dataGridView.SelectedRows[0];
            String strIP = row.Cells["aszIP"].Value.ToString();
            System.Net.IPAddress address;
            // Nothing is opened unless the cell text parses as an IP address.
            if (!System.Net.IPAddress.TryParse(strIP, out address)) return;
            String str = string.Format("http://{0}", strIP);
            System.Diagnostics.Process.Start("IEXPLORE.EXE", str);
        }

        private void 打开IEToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView.SelectedRows.Count == 0) return;
            DataGridViewRow row = dataGridView.SelectedRows[0];
            String strIP = row.Cells["aszIP"].Value.ToString();
            System.Net.IPAddress address;
            if (!System.Net.IPAddress.TryParse(strIP, out address)) return;
            String str = string.Format("http://{0}", strIP);
            System.Diagnostics.Process.Start("IEXPLORE.EXE", str);
        }

        private void 重启设备ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Fire-and-forget reboot request: the 1-second timeout and the empty catch mean the
            // user gets no feedback on success or failure.
            if (dataGridView.SelectedRows.Count == 0) return;
            DataGridViewRow row = dataGridView.SelectedRows[0];
            String strIP = row.Cells["aszIP"].Value.ToString();
            String url = string.Format("http://{0}/web/cgi-bin/hi3510/reboot.cgi", strIP);

            System.Net.HttpWebRequest webReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            webReq.Method = "GET";
            webReq.Timeout = 1000;

            try
            {
                webReq.GetResponse().Close();
            }
            catch (Exception)
            {
            }
        }

        private void 恢复出厂设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same request pattern as the reboot item, aimed at the factory-reset endpoint.
            if (dataGridView.SelectedRows.Count == 0) return;
            DataGridViewRow row = dataGridView.SelectedRows[0];
            String strIP = row.Cells["aszIP"].Value.ToString();
            String url = string.Format("http://{0}/web/cgi-bin/hi3510/sysreset.cgi", strIP);

            System.Net.HttpWebRequest webReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            webReq.Method = "GET";
            webReq.Timeout = 1000;

            try
            {
                webReq.GetResponse().Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Expects lines shaped like var name="value"; and keeps only lines with exactly one '='.
        /// For var hardVersion="V1";\r the name becomes "var hardVersion" and the value V1 after
        /// stripping \r, ';', spaces and quotes.
        /// </summary>
        private void parseServerInfo(string response, DataGridViewRow row)
        {
            string[] lines = response.Split('\n');
            foreach (string line in lines)
            {
                string[] fields = line.Split('=');
                if (fields.Count() == 2)
                {
                    string name = fields[0].Trim('\r').Trim();
                    string value = fields[1].Trim('\r');
                    value = value.Trim(';').Trim();
                    value = value.Trim('"');

                    if (name == "var startdate")
                    {
                        row.Cells["StartTime"].Value = value;
                        DateTime start;
                        // If the start date parses, uptime is shown in hours with one decimal, for
                        // example a start 90 minutes ago gives "1.5"; otherwise only the raw text
                        // is shown.
                        if (DateTime.TryParse(value, out start))
                        {
                            TimeSpan uptime = DateTime.Now - start;
                            row.Cells["TotalHour"].Value = uptime.TotalHours.ToString("f1");
                        }
                    }
                    if (name == "var hardVersion")
                    {
                        row.Cells["HardVersion"].Value = value;
                    }                    
                }
            }
        }

		/// <summary>
		/// 获取设备信息
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
        private string getServerInfo(int index)
        {
            // Called from the worker in GetInfoThread and from timerServerInfo_Tick on the UI
            // thread, where Invoke runs the delegate directly.
            string type = null, strIP = null, state = null;
            // The row is read on the UI thread, where the timers rebind the grid; a row that is
            // gone by then is not queried.
            this.Invoke(new MethodInvoker(() =>
            {
                if (index >= dataGridView.Rows.Count) return;
                DataGridViewRow row = dataGridView.Rows[index];
                type = row.Cells["aszDevMDL"].Value.ToString();
                strIP = row.Cells["aszIP"].Value.ToString();
                state = row.Cells["Status"].Value.ToString();
            }));
            // Also catches the vanished-row case, since type then stays null; only QV_IPC rows are
            // queried, and other rows get an empty string.
            if (type != "QV_IPC")
            {
                return string.Empty;
            }

            String url = string.Format("http://{0}/cgi-bin/hi3510/param.cgi?cmd=getserverinfo", strIP);

            System.Net.HttpWebRequest webReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            webReq.Method = "GET";
            // Each unreachable device can hold the calling thread for about this long, so a pass
            // over many devices can take minutes.
            webReq.Timeout = 5000;

            try
            {
                System.Net.HttpWebResponse webResp;
                System.IO.StreamReader reader = null;
                String res = "";
                webResp = (System.Net.HttpWebResponse) webReq.GetResponse();
                reader = new System.IO.StreamReader(webResp.GetResponseStream());
                res = reader.ReadToEnd();
                webResp.Close();
                return res;
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }

		/// <summary>
		/// 获取设备信息 该功能设备信息中暂时不使用 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void timerServerInfo_Tick(object sender, EventArgs e)
        {
            // Queries one row per tick; after the last row the timer stops, the cursor rewinds and
            // _getServerInfoDelay becomes 30.
            if (dataGridView.Rows.Count == 0) return;

            getServerInfo(_serverInfoIndex);      
            _serverInfoIndex++;
            if (_serverInfoIndex == dataGridView.Rows.Count)
            {
                timerServerInfo.Enabled = false;
                _serverInfoIndex = 0;
                _getServerInfoDelay = 30;
            }
        }

        private void GetInfoThread()
        {
            // Runs off the UI thread; rows are queried in order and only non-empty replies are
            // parsed, on the UI thread through Invoke.
            for (int i = 0; i < dataGridView.Rows.Count; i++)
            {
                MethodInvoker mInvoker = null;
                string str = getServerInfo(i);
                if (str != string.Empty)
                {
                    if (mInvoker == null)
                        mInvoker = delegate
                        {
                            // Invoke blocks until the delegate has run on the UI thread, so the
                            // captured loop variable i still names this row when the cells are
                            // written, unless the list has shrunk meanwhile.
                            if (i >= dataGridView.Rows.Count) return;
                            DataGridViewRow row = dataGridView.Rows[i];
                            this.parseServerInfo(str, row);
                        };
                    this.Invoke(mInvoker);
                }
            }
        }
		/// <summary>
		/// 获取设备详细信息
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void 获取信息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _serverInfoIndex = 0;
            // Each click starts another thread; the field keeps only the latest one.
            _getInfoThread = new Thread(GetInfoThread);
            _getInfoThread.Start();
        }

		/// <summary>
		/// 对列表中的设备进行时间同步  一次一个
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void timerSetTime_Tick(object sender, EventArgs e)
        {
            // Disabling first keeps the timer from ticking again while SetTime runs or the message
            // box pumps messages. The designer sets no interval, so the WinForms default of 100 ms
            // applies; with 3 rows, ticks handle rows 0, 1 and 2, then the message shows and the
            // cursor resets.
            timerSetTime.Enabled = false;
            if (dataGridView.Rows.Count == 0) return;

            DataGridViewRow row = dataGridView.Rows[_setTimeIndex];
            String state = row.Cells["Status"].Value.ToString();
            String strIP = row.Cells["aszIP"].Value.ToString();

            IPCWebModel.SetTime(strIP);

            _setTimeIndex++;
            if (_setTimeIndex == dataGridView.Rows.Count)
            {
                MessageBox.Show(Resources.AllTimingFinish);
                timerSetTime.Enabled = false;
                _setTimeIndex = 0;
            }
            else
            {
                timerSetTime.Enabled = true;
            }
        }

        private void 全部重启ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Restarts every listed row, whatever its model or status.
            _restartIndex = 0;
            timerRestart.Enabled = true;
        }

		/// <summary>
		/// 全部校时，只对显示的设备进行，没有对设置进行批量校时
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void 全部校时ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _setTimeIndex = 0;
            timerSetTime.Enabled = true;
        }

        private void timerRestart_Tick(object sender, EventArgs e)
        {
            // Same one-shot chain as timerSetTime_Tick, sending the reboot request to each row in
            // turn.
            timerRestart.Enabled = false;
            if (dataGridView.Rows.Count == 0) return;

            DataGridViewRow row = dataGridView.Rows[_restartIndex];
            String state = row.Cells["Status"].Value.ToString();
            String strIP = row.Cells["aszIP"].Value.ToString();
            String url = string.Format("http://{0}/web/cgi-bin/hi3510/reboot.cgi", strIP);

            System.Net.HttpWebRequest webReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            webReq.Method = "GET";
            webReq.Timeout = 1000;

            try
            {
                webReq.GetResponse().Close();
            }
            catch (Exception)
            {
            }

            _restartIndex++;
            if (_restartIndex == dataGridView.Rows.Count)
            {
                MessageBox.Show(Resources.AllRestartFinish);
                timerRestart.Enabled = false;
                _restartIndex = 0;
            }
            else
            {
                timerRestart.Enabled = true;
            }
        }

        private void 自动配置IPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Hidden item: sends the current _netInfo to each selected row without first assigning
            // addresses.
            _setIPIndex = 0;
            timerSetIP.Enabled = true;
        }

        private void timerSetIP_Tick(object sender, EventArgs e)
        {
            timerSetIP.Enabled = false;
            if (dataGridView.SelectedRows.Count == 0) return;

            // The first tick waits for whatever interval was last set, 10000 ms after timerAutoIP
            // or the 100 ms default otherwise; later ticks are 1 second apart.
            DataGridViewRow row = dataGridView.SelectedRows[_setIPIndex];
            String state = row.Cells["Status"].Value.ToString();
            String strIP = row.Cells["aszIP"].Value.ToString();

            IPCWebModel.SetNetInfo(strIP, _netInfo);

            _setIPIndex++;
            if (_setIPIndex == dataGridView.SelectedRows.Count)
            {
                MessageBox.Show(Resources.AllIPConfigFinish);
                timerSetIP.Enabled = false;
                _setIPIndex = 0;
            }
            else
            {
                timerSetIP.Interval = 1000;
                timerSetIP.Enabled = true;
            }
        }

        private void 自动分配IPToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private bool setAutoIP(DataGridViewRow row)
        {
            // Tries host numbers upward and skips those QVCommon.IPExists reports. With _tempIP 1
            // and _autoIP 100, if .100 exists then .101 is tried and _autoIP ends at 102, one past
            // the number used.
            string fmtIP = AutoIPFormat;
            string hostIP = string.Format(fmtIP, _tempIP, _autoIP++);
            while (QVCommon.IPExists(hostIP))
            {
                hostIP = string.Format(fmtIP, _tempIP, _autoIP++);
                // The last host tried is 250: after .250 is found taken, _autoIP reaches 252 and
                // the pass stops with a message, returning false.
                if (_autoIP > 250)
                {
                    MessageEvent.Message(this, Resources.NetworkEnvironment);
                    return false;
                }
            }

            string gw = string.Format(fmtIP, _tempIP, _tempIP);
            string mac = row.Cells["aszMAC"].Value.ToString();
            string cmd = string.Format("netconf set -devname eth0 -ipaddr {0} -netmask 255.255.255.0 -gateway {1} -hwaddr {2}", hostIP, gw, mac);

            string id = row.Cells["aszDevID"].Value.ToString();

            QVSearchImport.Modify(id, cmd);
            MessageEvent.Message(this, string.Format("QVSearch Modify id:{0} cmd:{1}", id, cmd));
            return true;
        }

        private void IPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormSetIP dlg = new FormSetIP();
            // On OK both cursors reset and phase one, timerAutoIP, starts one second later;
            // cancelling changes nothing.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                _netInfo = dlg.ipControl.NetInfo;
                _tempIP = dlg.comboBoxIP.SelectedIndex;
                _setIPIndex = 0;
                _autoIP = 100;

                timerAutoIP.Interval = 1000;
                timerAutoIP.Enabled = true;
            }
        }

        private void 全部选中ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Leaves only QV_IPC rows selected, so the SelectedRows passes of the IP timers cover
            // just those devices.
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                if (row.Cells["aszDevMDL"].Value.ToString().Equals("QV_IPC"))
                {
                    row.Selected = true;
                }
                else
                {
                    row.Selected = false;
                }
            }
        }

        private void timerAutoIP_Tick(object sender, EventArgs e)
        {
            timerAutoIP.Enabled = false;
            if (dataGridView.SelectedRows.Count == 0) return;

            // A failed assignment ends the chain without re-enabling the timer and leaves
            // _setIPIndex at the failed row.
            if (!setAutoIP(dataGridView.SelectedRows[_setIPIndex])) return;
            _setIPIndex++;

            if (_setIPIndex == dataGridView.SelectedRows.Count)
            {
                // After the last selected row, phase two waits 10 seconds before sending _netInfo
                // through timerSetIP.
                _setIPIndex = 0;
                timerSetIP.Interval = 10000;
                timerSetIP.Enabled = true;
            }
            else
            {
                timerAutoIP.Interval = 1000;
                timerAutoIP.Enabled = true;
            }
        }
    }
}
