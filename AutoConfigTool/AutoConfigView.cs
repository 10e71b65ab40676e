/*
 * A docking-panel view that configures a batch of devices in stages: firmware upgrade,
 * image-parameter restore, then system and network parameters read from an imported spreadsheet.
 * buttonBaseParam_Click loads the spreadsheet, and buttonAll_Click copies the device table from
 * DeviceInfoModel and pairs each device with the next unused spreadsheet row. buttonUpgrade_Click
 * checks the chosen files, builds one auto_config_state per device and starts a one-second timer.
 * On every tick, autoDeal advances each device's step machine, and getNextStep picks the next
 * stage from the check boxes. Upgrade and restore sessions report progress through callbacks that
 * move the sub-step forward on the UI thread; once every state is finished, the spreadsheet is
 * saved back with its ConfigTime stamps.
 */
using Tellazo.Common;
using Tellazo.Dialog;
using Tellazo.Office;
using AutoConfigTool.Properties;
using LordeTro.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace AutoConfigTool
{
	public class AutoConfigView : DockContent
	{
		/// <summary>
		/// Sub-steps of the AutoID stage. Like the other step enums, the value is kept as an int in
		/// auto_config_state.detail_step and cast back in the matching handler.
		/// </summary>
		private enum AutoIDStep
		{
			SetID = 0,
			RestartDev = 1,
			WaitRestart = 2
		}
		/// <summary>
		/// Stages in the order getNextStep moves through them; a device is dropped from _states
		/// once it reaches Finish.
		/// </summary>
		private enum AutoStep
		{
			Idle = 0,
			AutoID = 1,
			Upgrade = 2,
			SetImageParam = 3,
			SetSysParam = 4,
			Finish = 5
		}
		/// <summary>
		/// DownImageParam has no case in imageParamStep; restore_Progress moves detail_step from it
		/// to DownParamFinish when the download completes.
		/// </summary>
		private enum ImageParamStep
		{
			SetIP = 0,
			SetImageParam = 1,
			DownImageParam = 2,
			DownParamFinish = 3,
			WaitRestart = 4
		}
		/// <summary>
		/// Most Wait* values are one-tick pauses; only WaitRestart polls for the device.
		/// </summary>
		private enum SysParamStep
		{
			SetIP = 0,
			WaitSetIP = 1,
			SetBaseParam = 2,
			WaitSetBaseParam = 3,
			SetTime = 4,
			Restart = 5,
			WaitRestart = 6,
			SetNetParam = 7,
			WaitSetNetParam = 8,
			Finish = 9
		}
		/// <summary>
		/// DownData has no case in upgradeStep; upgrade_Progress advances it to DownFinish when the
		/// transfer completes.
		/// </summary>
		private enum UpgradeStep
		{
			SetIP = 0,
			Upgrade = 1,
			DownData = 2,
			DownFinish = 3,
			WaitRestart = 4
		}
		/// <summary>
		/// A value type, so every handler works on a copy that must be written back into _states,
		/// as autoDeal and the progress callbacks do.
		/// </summary>
		private struct auto_config_state
		{
			public AutoStep step;
			public int detail_step;
			/// <summary>
			/// use_second counts ticks inside a sub-step, wait_second is the restart countdown
			/// shown in Status, and delay_second is the number of ticks to skip before the next
			/// handler call.
			/// </summary>
			public int use_second;
			public int wait_second;
			public int delay_second;
			/// <summary>
			/// Last octet of the temporary address handed to setAutoIP; buttonUpgrade_Click assigns
			/// 101, 102 and so on in record order.
			/// </summary>
			public int temp_ip;
			/// <summary>
			/// Random 32-character hex GUID used by autoIDStep as a temporary device ID.
			/// </summary>
			public string id;
		}
		/// <summary>
		/// Keyed by the device's current ID (aszDevID); an empty dictionary is what tells autoDeal
		/// the batch is done.
		/// </summary>
		private Dictionary<string, auto_config_state> _states;
		private DataTable _dataTable;
		private DataTable _dataParam;
		private Dictionary<string, DataRow> _records;
		/// <summary>
		/// Device ID to the spreadsheet row assigned to it; sysParamStep treats a missing key as
		/// nothing to configure.
		/// </summary>
		private Dictionary<string, DataRow> _params;
		/// <summary>
		/// Index of the next spreadsheet row buttonAll_Click will examine.
		/// </summary>
		private int _paramRowIndex;
		private Random _random;
		private string[,] SysParamColumns;
		private IContainer components;
		private Button buttonAll;
		private Button buttonUpgrade;
		private Button buttonSelect;
		private TextBox textBoxFile;
		private CheckBox checkBoxUpgrade;
		private Timer timerAuto;
		private OpenFileDialog openUpgradeFileDialog;
		private CheckBox checkBoxParam;
		private CheckBox checkBoxRestore;
		private TextBox textBoxImageParam;
		private Button buttonRestore;
		private OpenFileDialog openParamFileDialog;
		private Button buttonBaseParam;
		private TextBox textBoxSysParam;
		private OpenFileDialog openBaseParamFileDialog;
		private SplitContainer splitContainer1;
		private DataGridView gridSysParam;
		private DataGridView gridDevice;
		private Label label1;
		private ComboBox comboBoxIP0;
		public AutoConfigView()
		{
			this._states = new Dictionary<string, auto_config_state>();
			this._records = new Dictionary<string, DataRow>();
			this._params = new Dictionary<string, DataRow>();
			// Each row is name, header text, width, and a fourth field left empty; this set is
			// handed to ExcelImportDialog to describe the spreadsheet.
			string[,] columnsDefine = new string[8, 4];
			columnsDefine[0, 0] = "SN";
			columnsDefine[0, 1] = Resources.SN;
			columnsDefine[0, 2] = "60";
			columnsDefine[0, 3] = "";
			columnsDefine[1, 0] = "DevID";
			columnsDefine[1, 1] = Resources.DEVID;
			columnsDefine[1, 2] = "120";
			columnsDefine[1, 3] = "";
			columnsDefine[2, 0] = "IP";
			columnsDefine[2, 1] = Resources.IP;
			columnsDefine[2, 2] = "60";
			columnsDefine[2, 3] = "";
			columnsDefine[3, 0] = "Mask";
			columnsDefine[3, 1] = Resources.MASK;
			columnsDefine[3, 2] = "60";
			columnsDefine[3, 3] = "";
			columnsDefine[4, 0] = "Gate";
			columnsDefine[4, 1] = Resources.Gateway;
			columnsDefine[4, 2] = "100";
			columnsDefine[4, 3] = "";
			columnsDefine[5, 0] = "MAC";
			columnsDefine[5, 1] = Resources.MAC;
			columnsDefine[5, 2] = "100";
			columnsDefine[5, 3] = "";
			columnsDefine[6, 0] = "P2PParam";
			columnsDefine[6, 1] = Resources.P2PParam;
			columnsDefine[6, 2] = "100";
			columnsDefine[6, 3] = "";
			columnsDefine[7, 0] = "ConfigTime";
			columnsDefine[7, 1] = Resources.ConfigTime;
			columnsDefine[7, 2] = "120";
			columnsDefine[7, 3] = "";
			this.SysParamColumns = columnsDefine;
			this.InitializeComponent();
		}
		private void AutoConfigView_Load(object sender, EventArgs e)
		{
			gridSysParam.SetGridViewAttribute();
			this.setSysParamGridColumns(this.gridSysParam);
			gridSysParam.Visible = false;
			gridDevice.SetGridViewAttribute();
			this.setGridColumns(this.gridDevice);
			// The combo box has two items, and the selected index itself is passed as the first
			// argument of the AutoIPFormat string in setAutoIP.
			this.comboBoxIP0.SelectedIndex = 1;
			// Hides the parameter grid panel until a spreadsheet is imported.
			splitContainer1.SplitterDistance = 0;
			long ticks = DateTime.Now.Ticks;
			// Uses the high 32 bits of Ticks as the seed; one unit there is 2^32 ticks of 100 ns,
			// about 7 minutes, so views opened within that span get the same sequence.
			this._random = new Random((int)(ticks >> 32));
		}
		/// <summary>
		/// Column names bind to _dataTable: the asz columns, SN and Status come with the model
		/// copy, while DevID, IP, MAC and P2PParam are added in buttonAll_Click.
		/// </summary>
		private void setGridColumns(DataGridView view)
		{
			string[,] columnsDefine = new string[9, 4];
			columnsDefine[0, 0] = "SN";
			columnsDefine[0, 1] = Resources.SN;
			columnsDefine[0, 2] = "60";
			columnsDefine[0, 3] = "";
			columnsDefine[1, 0] = "Status";
			columnsDefine[1, 1] = Resources.Status;
			columnsDefine[1, 2] = "220";
			columnsDefine[1, 3] = "";
			columnsDefine[2, 0] = "aszIP";
			columnsDefine[2, 1] = Resources.CurrentIP;
			columnsDefine[2, 2] = "100";
			columnsDefine[2, 3] = "";
			columnsDefine[3, 0] = "aszDevID";
			columnsDefine[3, 1] = Resources.CurrentID;
			columnsDefine[3, 2] = "220";
			columnsDefine[3, 3] = "";
			columnsDefine[4, 0] = "aszSwVersion";
			columnsDefine[4, 1] = Resources.SoftVersion;
			columnsDefine[4, 2] = "200";
			columnsDefine[4, 3] = "";
			columnsDefine[5, 0] = "DevID";
			columnsDefine[5, 1] = Resources.DEVID;
			columnsDefine[5, 2] = "220";
			columnsDefine[5, 3] = "";
			columnsDefine[6, 0] = "IP";
			columnsDefine[6, 1] = Resources.IP;
			columnsDefine[6, 2] = "100";
			columnsDefine[6, 3] = "";
			columnsDefine[7, 0] = "MAC";
			columnsDefine[7, 1] = Resources.MAC;
			columnsDefine[7, 2] = "120";
			columnsDefine[7, 3] = "";
			columnsDefine[8, 0] = "P2PParam";
			columnsDefine[8, 1] = Resources.P2PParam;
			columnsDefine[8, 2] = "500";
			columnsDefine[8, 3] = "";
			view.Columns.Clear();
			view.SetGridViewColumns(columnsDefine);
		}
		private void setSysParamGridColumns(DataGridView view)
		{
			string[,] columnsDefine = new string[8, 4];
			columnsDefine[0, 0] = "SN";
			columnsDefine[0, 1] = Resources.SN;
			columnsDefine[0, 2] = "60";
			columnsDefine[0, 3] = "";
			columnsDefine[1, 0] = "DevID";
			columnsDefine[1, 1] = Resources.DEVID;
			columnsDefine[1, 2] = "220";
			columnsDefine[1, 3] = "";
			columnsDefine[2, 0] = "IP";
			columnsDefine[2, 1] = Resources.IP;
			columnsDefine[2, 2] = "100";
			columnsDefine[2, 3] = "";
			columnsDefine[3, 0] = "Mask";
			columnsDefine[3, 1] = Resources.MASK;
			columnsDefine[3, 2] = "100";
			columnsDefine[3, 3] = "";
			columnsDefine[4, 0] = "Gate";
			columnsDefine[4, 1] = Resources.Gateway;
			columnsDefine[4, 2] = "100";
			columnsDefine[4, 3] = "";
			columnsDefine[5, 0] = "MAC";
			columnsDefine[5, 1] = Resources.MAC;
			columnsDefine[5, 2] = "120";
			columnsDefine[5, 3] = "";
			columnsDefine[6, 0] = "P2PParam";
			columnsDefine[6, 1] = Resources.P2PParam;
			columnsDefine[6, 2] = "500";
			columnsDefine[6, 3] = "";
			columnsDefine[7, 0] = "ConfigTime";
			columnsDefine[7, 1] = Resources.ConfigTime;
			columnsDefine[7, 2] = "120";
			columnsDefine[7, 3] = "";
			view.Columns.Clear();
			view.SetGridViewColumns(columnsDefine);
		}
		/// <summary>
		/// Builds the working batch; it must run before buttonUpgrade_Click, which walks _records.
		/// </summary>
		private void buttonAll_Click(object sender, EventArgs e)
		{
			this._records.Clear();
			this._params.Clear();
			this.splitContainer1.SplitterDistance = 200;
			if (this.checkBoxParam.Checked)
			{
				// The starting spreadsheet row is the one selected in the grid, so a selection is
				// required when parameters are enabled.
				this._paramRowIndex = this.gridSysParam.SelectedRows[0].Index;
			}
			// Works on a copy, so Status and parameter edits stay out of the model's own table.
			this._dataTable = DeviceInfoModel.Instance.Data.Copy();
			this._dataTable.Columns.Add("DevID");
			this._dataTable.Columns.Add("IP");
			this._dataTable.Columns.Add("Mask");
			this._dataTable.Columns.Add("Gate");
			this._dataTable.Columns.Add("MAC");
			this._dataTable.Columns.Add("P2PParam");
			for (int i = 0; i < this._dataTable.Rows.Count; i++)
			{
				DataRow dataRow = this._dataTable.Rows[i];
				dataRow["Status"] = "";
				string key = dataRow["aszDevID"].ToString();
				// Two rows with the same aszDevID share one entry, and the later row wins.
				this._records[key] = dataRow;
				if (this.checkBoxParam.Checked)
				{
					// Scans forward from _paramRowIndex, skipping rows that already have a
					// ConfigTime, and leaves the index just past the row taken. For example, if
					// rows 0–1 are stamped and the scan starts at 0, the first device takes row 2
					// and the next scan starts at 3. When rows run out, the device gets no _params
					// entry.
					while (this._paramRowIndex < this._dataParam.Rows.Count)
					{
						DataRow paramRow = this._dataParam.Rows[this._paramRowIndex++];
						string value = paramRow["ConfigTime"].ToString();
						if (value == string.Empty)
						{
							dataRow["DevID"] = paramRow["DevID"];
							dataRow["IP"] = paramRow["IP"];
							dataRow["Mask"] = paramRow["Mask"];
							dataRow["Gate"] = paramRow["Gate"];
							dataRow["MAC"] = paramRow["MAC"];
							dataRow["P2PParam"] = paramRow["P2pParam"];
							this._params[key] = paramRow;
							break;
						}
					}
				}
			}
			this.gridDevice.DataSource = this._dataTable;
		}
		/// <summary>
		/// Moves to the first enabled stage after the current one, in the order Upgrade,
		/// SetImageParam, SetSysParam, Finish. For example, with only restore and parameters
		/// checked: Idle → SetImageParam → SetSysParam → Finish. The check boxes are read at the
		/// moment of the call, so changing them mid-run changes the stages that are still ahead.
		/// </summary>
		private void getNextStep(ref auto_config_state state)
		{
			if (state.step == AutoStep.Idle)
			{
				if (this.checkBoxUpgrade.Checked)
				{
					state.step = AutoStep.Upgrade;
				}
				else
				{
					if (this.checkBoxRestore.Checked)
					{
						state.step = AutoStep.SetImageParam;
					}
					else
					{
						if (this.checkBoxParam.Checked)
						{
							state.step = AutoStep.SetSysParam;
						}
						else
						{
							state.step = AutoStep.Finish;
						}
					}
				}
			}
			else
			{
				if (state.step == AutoStep.Upgrade)
				{
					if (this.checkBoxRestore.Checked)
					{
						state.step = AutoStep.SetImageParam;
					}
					else
					{
						if (this.checkBoxParam.Checked)
						{
							state.step = AutoStep.SetSysParam;
						}
						else
						{
							state.step = AutoStep.Finish;
						}
					}
				}
				else
				{
					if (state.step == AutoStep.SetImageParam)
					{
						if (this.checkBoxParam.Checked)
						{
							state.step = AutoStep.SetSysParam;
						}
						else
						{
							state.step = AutoStep.Finish;
						}
					}
					else
					{
						if (state.step == AutoStep.SetSysParam)
						{
							state.step = AutoStep.Finish;
						}
					}
				}
			}
			// Each new stage starts at sub-step 0; callers return right after this so the old
			// sub-step is not written back over it.
			state.detail_step = 0;
		}
		private void buttonUpgrade_Click(object sender, EventArgs e)
		{
			if (this.checkBoxUpgrade.Checked)
			{
				if (this.textBoxFile.Text == string.Empty)
				{
					MessageBox.Show(Resources.SelectUpgradeFile);
					return;
				}
				if (!File.Exists(this.textBoxFile.Text))
				{
					MessageBox.Show(Resources.SelectUpgradeFile);
					return;
				}
			}
			if (this.checkBoxRestore.Checked && (this.textBoxImageParam.Text == string.Empty || !File.Exists(this.textBoxImageParam.Text)))
			{
				MessageBox.Show(Resources.SelectImageConfig);
				return;
			}
			if (this.checkBoxParam.Checked && (this.textBoxSysParam.Text == string.Empty || !File.Exists(this.textBoxSysParam.Text)))
			{
				MessageBox.Show(Resources.SelectParamConfig);
				return;
			}
			// Discards any earlier run; each device restarts from Idle.
			this._states.Clear();
			int tempIP = 101;
			foreach (KeyValuePair<string, DataRow> record in this._records)
			{
				auto_config_state state = default(auto_config_state);
				state.step = AutoStep.Idle;
				state.temp_ip = tempIP++;
				state.delay_second = 0;
				state.id = Guid.NewGuid().ToString("N");
				// Moves straight from Idle to the first chosen stage; with nothing checked this is
				// Finish, and autoDeal removes the device on its first tick.
				this.getNextStep(ref state);
				this._states[record.Key] = state;
			}
			this.timerAuto.Enabled = true;
		}
		/// <summary>
		/// Gives a device a temporary address on eth0. The MAC ends in ip0 and a random 0–249 value
		/// in hex; for example, ip0 101 becomes "65". Returns 1, leaving the row untouched, when
		/// Modify reports 1, and 0 otherwise.
		/// </summary>
		private int setAutoIP(string id, int ip0)
		{
			DataRow dataRow = this._records[id];
			string ip = string.Format(Settings.Default.AutoIPFormat, this.comboBoxIP0.SelectedIndex, ip0);
			string mac = string.Format("00:C0:A8:00:{0:X2}:{1:X2}", ip0, this._random.Next(250));
			string cmd = string.Format("netconf set -devname eth0 -ipaddr {0} -netmask 255.255.255.0 -gateway 192.168.1.1 -hwaddr {1}", ip, mac);
			if (QVSearchImport.Modify(id, cmd) == 1)
			{
				return 1;
			}
			try
			{
				// Clears the PC's ARP cache so the reused address is resolved again against the
				// new MAC; a failure to start arp.exe is ignored.
				System.Diagnostics.Process.Start("arp.exe", "-d *");
			}
			catch (Exception)
			{
			}
			dataRow["aszIP"] = ip;
			dataRow["Status"] = Resources.SetAutoIP;
			return 0;
		}
		/// <summary>
		/// Sends the file to the device's current aszIP; progress and completion come back through
		/// upgrade_Progress keyed by the same ID.
		/// </summary>
		private void upgrade(string id)
		{
			DataRow dataRow = this._records[id];
			UpgradeSession upgradeSession = new UpgradeSession();
			upgradeSession.ID = id;
			upgradeSession.Progress += new OnProgress(this.upgrade_Progress);
			string ip = dataRow["aszIP"].ToString();
			upgradeSession.Upgrade(ip, this.textBoxFile.Text);
			dataRow["Status"] = Resources.BeginUpgrade;
		}
		private void upgrade_Progress(string id, int total, int step)
		{
			// The body runs through Invoke on the UI thread, where the timer also edits the rows
			// and _states, so the two cannot interleave.
			base.Invoke(new MethodInvoker(delegate
			{
				if (this._records.ContainsKey(id))
				{
					DataRow dataRow = this._records[id];
					try
					{
						// Percentage and KB; for example, step 1024000 of total 2048000 shows 50,
						// 1000 and 2000. A zero total throws on the division, and the catch skips
						// the text.
						dataRow["Status"] = string.Format(Resources.DownUpgradeData, step * 100 / total, step / 1024, total / 1024);
					}
					catch (Exception)
					{
					}
					if (total == step)
					{
						dataRow["Status"] = Resources.DownloadFinish;
						auto_config_state state = this._states[id];
						// A zero total is reported as an upgrade failure, and the stage is set
						// back to Idle.
						if (total == 0)
						{
							dataRow["Status"] = Resources.UpgradeFailure;
							state.step = AutoStep.Idle;
						}
						state.detail_step++;
						state.use_second = 0;
						// 180 s countdown: checkRestart does not look for the device until it has
						// fallen to 60, which is 120 ticks of WaitRestart.
						state.wait_second = 180;
						this._states[id] = state;
					}
				}
			}));
		}
		/// <summary>
		/// Shows the countdown, clamped at 0. It returns true only when the countdown is at most 60
		/// and DeviceInfoModel has seen the ID more than twice; after reaching 0 it keeps polling
		/// every tick.
		/// </summary>
		private bool checkRestart(string id, int wait_second, DataRow row)
		{
			if (wait_second < 0)
			{
				wait_second = 0;
			}
			row["Status"] = string.Format(Resources.WaitRestart, wait_second);
			if (wait_second > 60)
			{
				return false;
			}
			if (DeviceInfoModel.Instance.Info(id).find_count > 2)
			{
				row["Status"] = Resources.UpgradeFinish;
				return true;
			}
			return false;
		}
		/// <summary>
		/// The restore counterpart of upgrade, reporting through restore_Progress.
		/// </summary>
		private void setImageParam(string id)
		{
			DataRow dataRow = this._records[id];
			RestoreSession restoreSession = new RestoreSession();
			restoreSession.ID = id;
			restoreSession.Progress += new OnProgress(this.restore_Progress);
			string ip = dataRow["aszIP"].ToString();
			restoreSession.Restore(ip, this.textBoxImageParam.Text);
			dataRow["Status"] = Resources.StartConfigImage;
		}
		private void restore_Progress(string id, int total, int step)
		{
			base.Invoke(new MethodInvoker(delegate
			{
				if (this._records.ContainsKey(id))
				{
					DataRow dataRow = this._records[id];
					try
					{
						dataRow["Status"] = string.Format(Resources.DownloadImageParam, step * 100 / total, step / 1024, total / 1024);
					}
					catch (Exception)
					{
					}
					if (total == step)
					{
						dataRow["Status"] = Resources.DownloadFinish;
						auto_config_state state = this._states[id];
						state.detail_step++;
						state.use_second = 0;
						// 50 is already under 60, so checkRestart starts polling on the first
						// WaitRestart tick.
						state.wait_second = 50;
						this._states[id] = state;
					}
				}
			}));
		}
		/// <summary>
		/// Writes the target ID and P2P parameters to the device still reachable under its current
		/// ID; returns 1 when the ID is unknown or Modify reports 1.
		/// </summary>
		private int setSysParam(string id)
		{
			if (!this._records.Keys.Contains(id))
			{
				return 1;
			}
			DataRow dataRow = this._records[id];
			string devID = dataRow["DevID"].ToString();
			// Forces the ID to exactly 32 characters; for example, "ABC" becomes "ABC" followed by
			// 29 underscores. The padded value is stored back in the row, and later steps look the
			// device up under it.
			if (devID.Length > 32)
			{
				devID = devID.Substring(0, 32);
			}
			else
			{
				devID = devID.PadRight(32, '_');
			}
			dataRow["DevID"] = devID;
			string p2pParam = dataRow["P2PParam"].ToString();
			// Doubled braces produce literal braces, so the command reads devid{<32-char ID>}
			// followed by the P2P text.
			string cmd = string.Format("paraconf set -param devid{{{0}}}{1}", devID, p2pParam);
			if (QVSearchImport.Modify(id, cmd) == 1)
			{
				return 1;
			}
			MessageEvent.Message(this, string.Format(Resources.SetParamIDCmd, id, cmd));
			dataRow["Status"] = Resources.SetBaseParam;
			dataRow = this._params[id];
			// Stamping ConfigTime marks the spreadsheet row as used, both for later
			// buttonAll_Click scans and in the file autoDeal saves.
			dataRow["ConfigTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			return 0;
		}
		/// <summary>
		/// Sends the final address to the device under its new ID, because the restart before this
		/// has already applied the ID written by setSysParam.
		/// </summary>
		private int setNetParam(string id, string newID)
		{
			if (!this._records.Keys.Contains(id))
			{
				return 0;
			}
			DataRow dataRow = this._records[id];
			string ip = dataRow["IP"].ToString();
			string mac = dataRow["MAC"].ToString();
			string mask = dataRow["Mask"].ToString();
			string gate = dataRow["Gate"].ToString();
			string cmd = string.Format("netconf set -devname eth0 -ipaddr {0} -netmask {1} -gateway {2} -hwaddr {3} -dhcp off -dnsstat 0", ip, mask, gate, mac);
			if (QVSearchImport.Modify(newID, cmd) == 1)
			{
				return 1;
			}
			try
			{
				System.Diagnostics.Process.Start("arp.exe", "-d *");
			}
			catch (Exception)
			{
			}
			MessageEvent.Message(this, string.Format(Resources.SetNetParamIDCmd, newID, cmd));
			dataRow["Status"] = Resources.SetNetParam;
			// From here on, the row's current address is the final IP rather than the temporary
			// one.
			dataRow["aszIP"] = ip;
			return 0;
		}
		/// <summary>
		/// Each call runs one sub-step; step += 1 moves to the next enum value, and the value is
		/// stored back in detail_step at the end.
		/// </summary>
		private void autoIDStep(string id, ref auto_config_state s, DataRow row)
		{
			AutoIDStep step = (AutoIDStep)s.detail_step;
			switch (step)
			{
			case AutoIDStep.SetID:
			{
				string cmd = string.Format("paraconf set -param devid{{{0}}}", s.id);
				// SetID is retried on every tick until Modify returns 0.
				if (QVSearchImport.Modify(id, cmd) == 0)
				{
					row["Status"] = Resources.SetRandomID;
					step += 1;
				}
				break;
			}
			case AutoIDStep.RestartDev:
			{
				string ip = row["IP"].ToString();
				row["Status"] = Resources.RestartDevice;
				this.restartDev(ip);
				s.use_second = 0;
				s.wait_second = 40;
				step += 1;
				break;
			}
			case AutoIDStep.WaitRestart:
				// The first 10 ticks after the restart are skipped, and only the 11th tick starts
				// calling checkRestart under the temporary ID.
				if (s.use_second++ >= 10)
				{
					if (this.checkRestart(s.id, s.wait_second, row))
					{
						this.getNextStep(ref s);
						// Returning here keeps the 0 that getNextStep put in detail_step from
						// being overwritten by step.
						return;
					}
					s.wait_second--;
				}
				break;
			}
			s.detail_step = (int)step;
		}
		/// <summary>
		/// SetIP ignores setAutoIP's result, and the 4-tick delay gives the device time before the
		/// upgrade is sent to the new address.
		/// </summary>
		private void upgradeStep(string id, ref auto_config_state s, DataRow row)
		{
			UpgradeStep step = (UpgradeStep)s.detail_step;
			switch (step)
			{
			case UpgradeStep.SetIP:
				this.setAutoIP(id, s.temp_ip);
				s.delay_second = 4;
				step += 1;
				break;
			case UpgradeStep.Upgrade:
				this.upgrade(id);
				step += 1;
				break;
			case UpgradeStep.DownFinish:
				// progress reset use_second to 0, so this passes on the sixth tick (values 0–4
				// fail, 5 succeeds).
				if (s.use_second++ >= 5)
				{
					step += 1;
				}
				break;
			case UpgradeStep.WaitRestart:
				// Same early return as in autoIDStep, keeping the reset sub-step.
				if (this.checkRestart(id, s.wait_second, row))
				{
					MessageEvent.Message(this, string.Format(Resources.UpgradeFinishID, id));
					this.getNextStep(ref s);
					return;
				}
				s.wait_second--;
				break;
			}
			s.detail_step = (int)step;
		}
		/// <summary>
		/// Same sequence as upgradeStep, using the restore session and its 50 s countdown.
		/// </summary>
		private void imageParamStep(string id, ref auto_config_state s, DataRow row)
		{
			ImageParamStep step = (ImageParamStep)s.detail_step;
			switch (step)
			{
			case ImageParamStep.SetIP:
				this.setAutoIP(id, s.temp_ip);
				s.delay_second = 4;
				step += 1;
				break;
			case ImageParamStep.SetImageParam:
				this.setImageParam(id);
				step += 1;
				break;
			case ImageParamStep.DownParamFinish:
				if (s.use_second++ >= 5)
				{
					step += 1;
				}
				break;
			case ImageParamStep.WaitRestart:
				if (this.checkRestart(id, s.wait_second, row))
				{
					row["Status"] = Resources.ImageConfigFinish;
					this.getNextStep(ref s);
					return;
				}
				s.wait_second--;
				break;
			}
			s.detail_step = (int)step;
		}
		/// <summary>
		/// A GET to the device's reboot CGI with a 1 s timeout. It runs on the timer tick and can
		/// hold the UI for that long, and any exception is ignored, so a failed request looks the
		/// same as one that was sent.
		/// </summary>
		private void restartDev(string ip)
		{
			string url = string.Format("http://{0}/web/cgi-bin/hi3510/reboot.cgi", ip);
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
			httpWebRequest.Method = "GET";
			httpWebRequest.Timeout = 1000;
			try
			{
				httpWebRequest.GetResponse().Close();
			}
			catch (Exception)
			{
			}
		}
		private void sysParamStep(string id, ref auto_config_state s, DataRow row)
		{
			// A device left without a spreadsheet row, once the rows ran out, gets no system
			// parameters: its stage ends here.
			if (!this._params.ContainsKey(id))
			{
				this.getNextStep(ref s);
				return;
			}
			SysParamStep step = (SysParamStep)s.detail_step;
			switch (step)
			{
			case SysParamStep.SetIP:
				// Unlike the other stages, SetIP is retried on every tick until setAutoIP returns
				// 0.
				if (this.setAutoIP(id, s.temp_ip) == 0)
				{
					s.delay_second = 4;
					step += 1;
				}
				break;
			case SysParamStep.WaitSetIP:
				step += 1;
				break;
			case SysParamStep.SetBaseParam:
				if (this.setSysParam(id) == 0)
				{
					step += 1;
				}
				break;
			case SysParamStep.WaitSetBaseParam:
				step += 1;
				break;
			case SysParamStep.SetTime:
			{
				// aszIP is still the temporary address set in SetIP.
				string ip = row["aszIP"].ToString();
				IPCWebModel.SetTime(ip);
				row["Status"] = Resources.Synchronizationtime;
				step += 1;
				break;
			}
			case SysParamStep.Restart:
			{
				string ip = row["aszIP"].ToString();
				row["Status"] = Resources.RestartDevice;
				this.restartDev(ip);
				s.use_second = 0;
				// 40 is under 60, so polling starts as soon as the 10-tick grace below has passed.
				s.wait_second = 40;
				step += 1;
				break;
			}
			case SysParamStep.WaitRestart:
				if (s.use_second++ >= 10)
				{
					string newID = row["DevID"].ToString();
					// Either the new or the old ID being found again ends the wait, once.
					if (this.checkRestart(newID, s.wait_second, row) || this.checkRestart(id, s.wait_second, row))
					{
						step += 1;
					}
					s.wait_second--;
				}
				break;
			case SysParamStep.SetNetParam:
			{
				string newID = row["DevID"].ToString();
				// The result is not checked; the step always advances.
				this.setNetParam(id, newID);
				step += 1;
				break;
			}
			case SysParamStep.WaitSetNetParam:
				step += 1;
				break;
			case SysParamStep.Finish:
				row["Status"] = Resources.ParamConfigFinish;
				this.getNextStep(ref s);
				return;
			}
			s.detail_step = (int)step;
		}
		/// <summary>
		/// Called once a second. A device whose delay_second is positive loses one unit and waits;
		/// otherwise its current stage handler runs a single sub-step.
		/// </summary>
		private void autoDeal()
		{
			// Reached on the tick after the last device is removed. This stops the timer, writes
			// the parameter grid, ConfigTime stamps included, back to the imported file, and
			// highlights the next free row.
			if (this._states.Count == 0)
			{
				this.timerAuto.Enabled = false;
				if (this.checkBoxParam.Checked)
				{
					Excel excel = new Excel();
					excel.AddSheet(Resources.SystemParam, this.gridSysParam);
					excel.Save(this.textBoxSysParam.Text);
				}
				this._records.Clear();
				this._dataTable.Clear();
				MessageEvent.Message(this, Resources.AllDeviceConfigFinish);
				this.selectParamRow();
			}
			// Iterates over a snapshot of the keys, because the loop assigns to and removes from
			// _states, which would break a live enumeration of the dictionary.
			string[] ids = this._states.Keys.ToArray();
			for (int i = 0; i < ids.Length; i++)
			{
				string id = ids[i];
				auto_config_state state = this._states[id];
				if (state.delay_second > 0)
				{
					state.delay_second--;
					this._states[id] = state;
				}
				else
				{
					DataRow dataRow = this._records[id];
					switch (state.step)
					{
					case AutoStep.AutoID:
						this.autoIDStep(id, ref state, dataRow);
						break;
					case AutoStep.Upgrade:
						this.upgradeStep(id, ref state, dataRow);
						break;
					case AutoStep.SetImageParam:
						this.imageParamStep(id, ref state, dataRow);
						break;
					case AutoStep.SetSysParam:
						this.sysParamStep(id, ref state, dataRow);
						break;
					}
					// Writes the modified copy of the struct back into the dictionary.
					this._states[id] = state;
					// A stage that ends with getNextStep returning Finish gets its device removed
					// in the same tick.
					if (state.step == AutoStep.Finish)
					{
						dataRow["Status"] = Resources.ConfigFinish;
						this._states.Remove(id);
					}
				}
			}
		}
		/// <summary>
		/// Any exception is reported through MessageEvent; the timer keeps ticking unless autoDeal
		/// disabled it first.
		/// </summary>
		private void timerAuto_Tick(object sender, EventArgs e)
		{
			try
			{
				this.autoDeal();
			}
			catch (Exception ex)
			{
				MessageEvent.Error(this, ex.Message);
			}
		}
		/// <summary>
		/// Choosing a file also ticks the matching stage.
		/// </summary>
		private void buttonSelect_Click(object sender, EventArgs e)
		{
			if (this.openUpgradeFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.textBoxFile.Text = this.openUpgradeFileDialog.FileName;
				this.checkBoxUpgrade.Checked = true;
			}
		}
		private void buttonRestore_Click(object sender, EventArgs e)
		{
			if (this.openParamFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.textBoxImageParam.Text = this.openParamFileDialog.FileName;
				this.checkBoxRestore.Checked = true;
			}
		}
		private void buttonBaseParam_Click(object sender, EventArgs e)
		{
			ExcelImportDialog excelImportDialog = new ExcelImportDialog();
			excelImportDialog.AddColumn(this.SysParamColumns);
			if (excelImportDialog.ShowDialog() == DialogResult.OK)
			{
				// Widens the parameter panel to two-thirds of the width; for example, 900 px gives
				// 600.
				this.splitContainer1.SplitterDistance = this.splitContainer1.Width * 2 / 3;
				this.gridSysParam.Visible = true;
				this._dataParam = excelImportDialog.Data;
				this.gridSysParam.DataSource = this._dataParam;
				this.checkBoxParam.Checked = true;
				this.selectParamRow();
				this.textBoxSysParam.Text = excelImportDialog.FileName;
			}
		}
		/// <summary>
		/// Walks rows in order, painting stamped rows dark green up to the first row without a
		/// ConfigTime. That row is selected and becomes _paramRowIndex; if every row is stamped,
		/// the index keeps its old value. Grid rows are addressed by table position.
		/// </summary>
		private void selectParamRow()
		{
			if (this._dataParam == null)
			{
				return;
			}
			for (int i = 0; i < this._dataParam.Rows.Count; i++)
			{
				DataRow dataRow = this._dataParam.Rows[i];
				if (dataRow["ConfigTime"].ToString() == string.Empty)
				{
					this.gridSysParam.Rows[i].Selected = true;
					this._paramRowIndex = i;
					break;
				}
				for (int j = 0; j < this.gridSysParam.ColumnCount; j++)
				{
					this.gridSysParam.Rows[i].Cells[j].Style.BackColor = Color.DarkGreen;
				}
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds the controls; the 1000 ms timer interval is what makes every tick counter in
		/// auto_config_state count in seconds.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AutoConfigView));
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			this.splitContainer1 = new SplitContainer();
			this.gridSysParam = new DataGridView();
			this.gridDevice = new DataGridView();
			this.buttonAll = new Button();
			this.buttonUpgrade = new Button();
			this.buttonSelect = new Button();
			this.textBoxFile = new TextBox();
			this.checkBoxUpgrade = new CheckBox();
			this.timerAuto = new Timer(this.components);
			this.openUpgradeFileDialog = new OpenFileDialog();
			this.checkBoxParam = new CheckBox();
			this.checkBoxRestore = new CheckBox();
			this.textBoxImageParam = new TextBox();
			this.buttonRestore = new Button();
			this.openParamFileDialog = new OpenFileDialog();
			this.buttonBaseParam = new Button();
			this.textBoxSysParam = new TextBox();
			this.openBaseParamFileDialog = new OpenFileDialog();
			this.label1 = new Label();
			this.comboBoxIP0 = new ComboBox();
			((ISupportInitialize)this.splitContainer1).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((ISupportInitialize)this.gridSysParam).BeginInit();
			((ISupportInitialize)this.gridDevice).BeginInit();
			base.SuspendLayout();
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
			this.splitContainer1.Panel1.Controls.Add(this.gridSysParam);
			resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
			this.splitContainer1.Panel2.Controls.Add(this.gridDevice);
			resources.ApplyResources(this.gridSysParam, "gridSysParam");
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = SystemColors.Control;
			dataGridViewCellStyle1.Font = new Font("宋体", 9f);
			dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
			this.gridSysParam.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.gridSysParam.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridSysParam.Name = "gridSysParam";
			this.gridSysParam.RowTemplate.Height = 23;
			resources.ApplyResources(this.gridDevice, "gridDevice");
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle2.BackColor = SystemColors.Control;
			dataGridViewCellStyle2.Font = new Font("宋体", 9f);
			dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
			this.gridDevice.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.gridDevice.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridDevice.Name = "gridDevice";
			this.gridDevice.RowTemplate.Height = 23;
			resources.ApplyResources(this.buttonAll, "buttonAll");
			this.buttonAll.ImageKey = Resources.IPConfigFinish;
			this.buttonAll.Name = "buttonAll";
			this.buttonAll.UseVisualStyleBackColor = true;
			this.buttonAll.Click += new EventHandler(this.buttonAll_Click);
			resources.ApplyResources(this.buttonUpgrade, "buttonUpgrade");
			this.buttonUpgrade.ImageKey = Resources.IPConfigFinish;
			this.buttonUpgrade.Name = "buttonUpgrade";
			this.buttonUpgrade.UseVisualStyleBackColor = true;
			this.buttonUpgrade.Click += new EventHandler(this.buttonUpgrade_Click);
			resources.ApplyResources(this.buttonSelect, "buttonSelect");
			this.buttonSelect.ImageKey = Resources.IPConfigFinish;
			this.buttonSelect.Name = "buttonSelect";
			this.buttonSelect.UseVisualStyleBackColor = true;
			this.buttonSelect.Click += new EventHandler(this.buttonSelect_Click);
			resources.ApplyResources(this.textBoxFile, "textBoxFile");
			this.textBoxFile.Name = "textBoxFile";
			resources.ApplyResources(this.checkBoxUpgrade, "checkBoxUpgrade");
			this.checkBoxUpgrade.ImageKey = Resources.IPConfigFinish;
			this.checkBoxUpgrade.Name = "checkBoxUpgrade";
			this.checkBoxUpgrade.UseVisualStyleBackColor = true;
			this.timerAuto.Interval = 1000;
			this.timerAuto.Tick += new EventHandler(this.timerAuto_Tick);
			resources.ApplyResources(this.openUpgradeFileDialog, "openUpgradeFileDialog");
			this.openUpgradeFileDialog.Title = Resources.IPConfigFinish;
			resources.ApplyResources(this.checkBoxParam, "checkBoxParam");
			this.checkBoxParam.ImageKey = Resources.IPConfigFinish;
			this.checkBoxParam.Name = "checkBoxParam";
			this.checkBoxParam.UseVisualStyleBackColor = true;
			resources.ApplyResources(this.checkBoxRestore, "checkBoxRestore");
			this.checkBoxRestore.ImageKey = Resources.IPConfigFinish;
			this.checkBoxRestore.Name = "checkBoxRestore";
			this.checkBoxRestore.UseVisualStyleBackColor = true;
			resources.ApplyResources(this.textBoxImageParam, "textBoxImageParam");
			this.textBoxImageParam.Name = "textBoxImageParam";
			resources.ApplyResources(this.buttonRestore, "buttonRestore");
			this.buttonRestore.ImageKey = Resources.IPConfigFinish;
			this.buttonRestore.Name = "buttonRestore";
			this.buttonRestore.UseVisualStyleBackColor = true;
			this.buttonRestore.Click += new EventHandler(this.buttonRestore_Click);
			resources.ApplyResources(this.openParamFileDialog, "openParamFileDialog");
			this.openParamFileDialog.Title = Resources.IPConfigFinish;
			resources.ApplyResources(this.buttonBaseParam, "buttonBaseParam");
			this.buttonBaseParam.ImageKey = Resources.IPConfigFinish;
			this.buttonBaseParam.Name = "buttonBaseParam";
			this.buttonBaseParam.UseVisualStyleBackColor = true;
			this.buttonBaseParam.Click += new EventHandler(this.buttonBaseParam_Click);
			resources.ApplyResources(this.textBoxSysParam, "textBoxSysParam");
			this.textBoxSysParam.Name = "textBoxSysParam";
			this.textBoxSysParam.ReadOnly = true;
			resources.ApplyResources(this.openBaseParamFileDialog, "openBaseParamFileDialog");
			this.openBaseParamFileDialog.Title = Resources.IPConfigFinish;
			resources.ApplyResources(this.label1, "label1");
			this.label1.ImageKey = Resources.IPConfigFinish;
			this.label1.Name = "label1";
			resources.ApplyResources(this.comboBoxIP0, "comboBoxIP0");
			this.comboBoxIP0.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxIP0.FormattingEnabled = true;
			this.comboBoxIP0.Items.AddRange(new object[]
			{
				resources.GetString("comboBoxIP0.Items"),
				resources.GetString("comboBoxIP0.Items1")
			});
			this.comboBoxIP0.Name = "comboBoxIP0";
			resources.ApplyResources(this, "$this");
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.comboBoxIP0);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.splitContainer1);
			base.Controls.Add(this.buttonBaseParam);
			base.Controls.Add(this.textBoxSysParam);
			base.Controls.Add(this.checkBoxParam);
			base.Controls.Add(this.checkBoxRestore);
			base.Controls.Add(this.checkBoxUpgrade);
			base.Controls.Add(this.buttonRestore);
			base.Controls.Add(this.buttonSelect);
			base.Controls.Add(this.textBoxImageParam);
			base.Controls.Add(this.textBoxFile);
			base.Controls.Add(this.buttonUpgrade);
			base.Controls.Add(this.buttonAll);
			base.Name = "AutoConfigView";
			base.Load += new EventHandler(this.AutoConfigView_Load);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((ISupportInitialize)this.splitContainer1).EndInit();
			this.splitContainer1.ResumeLayout(false);
			((ISupportInitialize)this.gridSysParam).EndInit();
			((ISupportInitialize)this.gridDevice).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
