/*
 * Drives three document views of the tool from start to finish: the parameter generator, the
 * firmware upgrade list and the one-key configuration run. Each test gets a view through App and
 * sets its private models and controls through Lab. It then calls the view's event handlers
 * directly, with no clicks, and checks the resulting rows, statuses and recorded messages. The
 * state and next helpers build the view's nested step record by reflection, so the step chooser
 * and the per-tick driver can start from any chosen stage. IDs such as T-IPC-3 and T-IPC-4 are
 * ones that DeviceInfoModel's search returns rows for.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LordeTro.Model;
using Tellazo.Office;
using Xunit;

namespace AutoConfigTool.Tests
{
    public class BatchTests
    {
        [Fact]
        public void ParamGenView_generates_rows_from_its_settings_and_keeps_them_in_param_xml()
        {
            ParamGenView view = App.Show(App.Main.ParamGenView);
            // The generator reads its settings from the view's _param object, so every field must
            // be set before buttonGen_Click runs.
            ConfigParam param = Lab.Get<ConfigParam>(view, "_param");
            param.vendor = "ACME";
            param.start_sn = 7;
            param.SNLength = 3;
            param.IPBegin = "127.0.2.1";
            param.IPEnd = "127.0.2.2";
            // The MAC ends in 02:FF, so the second row's address has to carry into the next byte:
            // 02:FF plus one gives 03:00, which the MAC assertion below checks.
            param.MAC = "00:19:21:68:02:FF";
            param.P2P = "SCC";
            // The batch starts at P2P ID SCC0000019, so the second row gets SCC0000020 and takes
            // that ID's password from the vendor's ID file.
            param.ID = "SCC0000019";
            Lab.Get<TextBox>(view, "textBoxCount").Text = "3";
            Lab.Call(view, "buttonGen_Click", null, EventArgs.Empty);

            IList rows = Lab.Get<IList>(view, "_params");
            // cell reads a property by name through reflection, because the rows are only reached
            // here as IList entries. Calling ToString makes every assertion a text comparison.
            Func<int, string, string> cell = (i, name) => rows[i].GetType().GetProperty(name).GetValue(rows[i]).ToString();
            string date = DateTime.Now.ToString("yyyyMMdd");
            // Each DevID is the vendor, then today's yyyyMMdd, then the serial padded to SNLength.
            // With start_sn 7 and length 3, the three rows end in 007, 008 and 009.
            Assert.Equal(new[] { "ACME" + date + "007", "ACME" + date + "008", "ACME" + date + "009" }, Enumerable.Range(0, 3).Select(i => cell(i, "DevID")));
            // The range holds only two addresses, so the third row wraps back to IPBegin.
            Assert.Equal(new[] { "127.0.2.1", "127.0.2.2", "127.0.2.1" }, Enumerable.Range(0, 3).Select(i => cell(i, "IP")));
            Assert.Equal("00:19:21:68:03:00", cell(1, "MAC"));
            // P2PParam packs the transport name, ID, password, server and extra info, each in
            // braces. The transport name and server come from the SCC vendor entry, and the
            // password comes from the ID file.
            Assert.Equal("P2P_TRAN{scc_tran}P2P_ID{SCC0000020}P2P_PWD{pw20}P2P_SERVER{p2p.example.com}P2P_EXTINFO{}", cell(1, "P2PParam"));
            // The ID file ends after SCC0000020.
            Assert.Equal("P2P_TRAN{}", cell(2, "P2PParam"));

            // Another count regenerates the grid; a count that is not a number changes nothing.
            DataGridView grid = Lab.Get<DataGridView>(view, "dataGridView");
            // The grid is expected to hold 5 rows, not 3 + 5, so each generation replaces the list
            // instead of adding to it.
            Lab.Get<TextBox>(view, "textBoxCount").Text = "5";
            Lab.Call(view, "buttonGen_Click", null, EventArgs.Empty);
            Assert.Equal(5, grid.Rows.Count);
            // An empty count is not a number, so the grid keeps its five rows.
            Lab.Get<TextBox>(view, "textBoxCount").Text = "";
            Lab.Call(view, "buttonGen_Click", null, EventArgs.Empty);
            Assert.Equal(5, grid.Rows.Count);

            // A new view that runs only its Load handler must get back the vendor, IPEnd and P2P
            // set above, which shows that generation saved them.
            ParamGenView again = new ParamGenView();
            Lab.Call(again, "ParamGenView_Load", null, EventArgs.Empty);
            ConfigParam restored = Lab.Get<ConfigParam>(again, "_param");
            Assert.Equal("ACME", restored.vendor);
            Assert.Equal("127.0.2.2", restored.IPEnd);
            Assert.Equal("SCC", restored.P2P);
        }

        [Fact]
        public void UpgradeView_uploads_to_the_listed_devices_and_marks_them_done_once_found_again()
        {
            UpgradeView view = App.Show(App.Main.UpgradeView);
            // Search once and refresh the model so the view has devices to work with. buttonAll
            // followed by buttonClear must leave the table empty, so only the device chosen next
            // remains, as Assert.Single checks.
            DeviceInfoModel.Instance.StartSearch();
            DeviceInfoModel.Instance.Update();
            Lab.Call(view, "buttonAll_Click", null, EventArgs.Empty);
            Lab.Call(view, "buttonClear_Click", null, EventArgs.Empty);
            DeviceSelectionModel selection = Lab.Get<DeviceSelectionModel>(view, "_selection");
            selection.ID = "T-IPC-3";
            selection.Host = "127.0.0.33";
            // Checking checkBoxSelect is what puts the selection's ID and host into _dataTable as
            // its single row.
            Lab.Get<CheckBox>(view, "checkBoxSelect").Checked = true;
            DataTable table = Lab.Get<DataTable>(view, "_dataTable");
            Assert.Single(table.Rows);

            string file = Path.Combine(Lab.Folder, "upgrade.bin");
            // A zero-filled 100 KiB file is enough to upload, because its content is never
            // checked.
            File.WriteAllBytes(file, new byte[100 * 1024]);
            Lab.Get<TextBox>(view, "textBoxFile").Text = file;
            Lab.Call(view, "buttonUpgrade_Click", null, EventArgs.Empty);
            // The upload finishes off the test thread, so Pump waits for the status saying the
            // data is downloaded and the device is waiting to restart.
            Assert.True(Lab.Pump(() => table.Rows[0]["Status"].ToString() == "数据下载完毕，等待设备自动重启"));

            // Six ticks with no new search leave the countdown at about 130 seconds.
            for (int i = 0; i < 6; i++) Lab.Call(view, "timerCheck_Tick", null, EventArgs.Empty);
            Assert.Equal("等待设备重启剩余约 130 秒", table.Rows[0]["Status"]);
            // Six more searches raise the device's find count. On the next tick the view takes
            // this as the device being found again and marks the upgrade finished.
            for (int i = 0; i < 6; i++) DeviceInfoModel.Instance.StartSearch();
            DeviceInfoModel.Instance.Update();
            Lab.Call(view, "timerCheck_Tick", null, EventArgs.Empty);
            Assert.Equal("升级完毕！", table.Rows[0]["Status"]);

            // Clearing the list while a device waits for its restart ends that wait.
            Lab.Call(view, "buttonUpgrade_Click", null, EventArgs.Empty);
            // A second upload puts the same row back into the waiting state before the list is
            // cleared.
            Assert.True(Lab.Pump(() => table.Rows[0]["Status"].ToString() == "数据下载完毕，等待设备自动重启"));
            Lab.Call(view, "buttonClear_Click", null, EventArgs.Empty);
            // This tick runs with no row left for the waiting device and must complete without
            // throwing.
            Lab.Call(view, "timerCheck_Tick", null, EventArgs.Empty);
        }

        /// <summary>
        /// state builds an instance of the view's private nested auto_config_state by reflection.
        /// It sets the named AutoStep, the given detail_step and temp_ip 101, and the later log
        /// checks expect the device at 127.0.1.101.
        /// </summary>
        static object state(AutoConfigView view, string step, int detail = 0)
        {
            Type type = typeof(AutoConfigView).GetNestedType("auto_config_state", System.Reflection.BindingFlags.NonPublic);
            object s = Activator.CreateInstance(type);
            type.GetField("step").SetValue(s, Enum.Parse(typeof(AutoConfigView).GetNestedType("AutoStep", System.Reflection.BindingFlags.NonPublic), step));
            type.GetField("detail_step").SetValue(s, detail);
            type.GetField("temp_ip").SetValue(s, 101);
            return s;
        }

        /// <summary>
        /// next sets the three stage check boxes and passes getNextStep a state at the given step
        /// with detail_step 3. It then reads the step back from the same object. Every move must
        /// reset detail_step to 0, whichever stage is chosen.
        /// </summary>
        static string next(AutoConfigView view, string from, bool upgrade, bool image, bool param)
        {
            Lab.Get<CheckBox>(view, "checkBoxUpgrade").Checked = upgrade;
            Lab.Get<CheckBox>(view, "checkBoxRestore").Checked = image;
            Lab.Get<CheckBox>(view, "checkBoxParam").Checked = param;
            object[] args = { state(view, from, 3) };
            typeof(AutoConfigView).GetMethod("getNextStep", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(view, args);
            Assert.Equal(0, args[0].GetType().GetField("detail_step").GetValue(args[0]));
            return args[0].GetType().GetField("step").GetValue(args[0]).ToString();
        }

        [Fact]
        public void AutoConfigView_runs_the_checked_stages_in_order()
        {
            AutoConfigView view = App.Show(App.Main.AutoConfigView);
            // The stages run Upgrade, SetImageParam, SetSysParam in that order, and the chooser
            // picks the next checked stage after the current one, or Finish when none is left. For
            // example, from Upgrade with only upgrade and param checked the result is SetSysParam,
            // and from Idle with nothing checked it is Finish.
            Assert.Equal("Upgrade", next(view, "Idle", true, true, true));
            Assert.Equal("SetImageParam", next(view, "Idle", false, true, true));
            Assert.Equal("SetSysParam", next(view, "Upgrade", true, false, true));
            Assert.Equal("Finish", next(view, "SetImageParam", false, true, false));
            Assert.Equal("Finish", next(view, "SetSysParam", true, true, true));
            Assert.Equal("Finish", next(view, "Idle", false, false, false));
        }

        [Fact]
        public void AutoConfigView_walks_a_device_through_the_system_parameters_and_saves_the_sheet()
        {
            AutoConfigView view = App.Show(App.Main.AutoConfigView);
            // Writes a one-row sheet whose headers are the ones the import dialog maps to the
            // view's SysParamColumns. The last column starts blank and must be filled in by the
            // run.
            string sheet = Path.Combine(Lab.Folder, "params.xlsx");
            Excel excel = new Excel();
            excel.AddSheet("参数");
            excel.SetHeaders(new[] { "SN:", "DEVID:", "IP:", "Mask:", "GateWay:", "Mac: ", "P2P参数", "对时完毕!" });
            excel.SetValues(new[] { "1", "NEWID01", "127.0.3.7", "255.255.255.0", "127.0.3.1", "00:19:21:68:03:07", "P2P_TRAN{scc_tran}", "" });
            excel.Save(sheet);
            // The sheet is loaded through the same import dialog the view uses, so the table gets
            // the column names DevID, IP, Mask, Gate, MAC and P2PParam that the steps below read.
            var dialog = new Tellazo.Dialog.ExcelImportDialog();
            dialog.AddColumn(Lab.Get<string[,]>(view, "SysParamColumns"));
            dialog.Show();
            dialog.FileName = sheet;
            dialog.AcceptButton.PerformClick();
            DataTable param = dialog.Data;
            Lab.Get<DataGridView>(view, "gridSysParam").DataSource = param;
            Lab.Set(view, "_dataParam", param);
            Lab.Get<TextBox>(view, "textBoxSysParam").Text = sheet;
            Lab.Get<CheckBox>(view, "checkBoxParam").Checked = true;

            // One device, T-IPC-4, with the sheet's first row, and T-IPC-3, left without a row.
            DeviceInfoModel.Instance.StartSearch();
            DeviceInfoModel.Instance.Update();
            // Clone copies only the columns of the model's table. Six parameter columns are added,
            // and each device row holds the search row's values followed by six empty slots, so
            // the item arrays line up.
            DataTable devices = DeviceInfoModel.Instance.Data.Clone();
            foreach (string c in new[] { "DevID", "IP", "Mask", "Gate", "MAC", "P2PParam" }) devices.Columns.Add(c);
            DataRow device = devices.Rows.Add();
            device.ItemArray = DeviceInfoModel.Instance.DeviceRow("T-IPC-4").ItemArray.Concat(new object[6]).ToArray();
            foreach (var c in new[] { "DevID", "IP", "Mask", "Gate", "MAC" }) device[c] = param.Rows[0][c];
            device["P2PParam"] = param.Rows[0]["P2PParam"];
            // _records and _params are keyed by device ID. T-IPC-3 gets a record but no parameter
            // row, so the run must send nothing for it.
            Lab.Get<System.Collections.Generic.Dictionary<string, DataRow>>(view, "_records")["T-IPC-4"] = device;
            Lab.Get<System.Collections.Generic.Dictionary<string, DataRow>>(view, "_params")["T-IPC-4"] = param.Rows[0];
            DataRow left = devices.Rows.Add();
            left.ItemArray = DeviceInfoModel.Instance.DeviceRow("T-IPC-3").ItemArray.Concat(new object[6]).ToArray();
            Lab.Get<System.Collections.Generic.Dictionary<string, DataRow>>(view, "_records")["T-IPC-3"] = left;
            Lab.Set(view, "_dataTable", devices);
            IDictionary states = Lab.Get<IDictionary>(view, "_states");
            // Both devices start at SetSysParam with detail 0, which skips the upgrade and image
            // stages.
            states["T-IPC-4"] = state(view, "SetSysParam");
            states["T-IPC-3"] = state(view, "SetSysParam");

            // Only messages recorded after this count are checked.
            int before = Lab.Messages.Count;
            // Each tick searches again so both devices stay found, then runs autoDeal once. The
            // loop stops when every state has been removed, or after 80 ticks.
            for (int tick = 0; tick < 80 && states.Count > 0; tick++)
            {
                DeviceInfoModel.Instance.StartSearch();
                DeviceInfoModel.Instance.Update();
                Lab.Call(view, "autoDeal");
            }
            Assert.Empty(states);
            string[] messages = Lab.Messages.Skip(before).ToArray();
            // Exactly one network-parameter message is sent, and the next check proves it is not
            // for T-IPC-3.
            Assert.Single(messages, m => m.StartsWith("SET_NET_PARAM_DEV_ID"));
            Assert.DoesNotContain(messages, m => m.Contains("T-IPC-3"));
            Assert.Contains("127.0.1.101 HTTP GET /web/cgi-bin/hi3510/param.cgi?cmd=setservertime", Lab.Log);
            Assert.Contains("127.0.1.101 HTTP GET /web/cgi-bin/hi3510/reboot.cgi", Lab.Log);

            // The new ID, padded to 32 characters with underscores, is the key for the search SDK
            // lookup. Its network config must now show the sheet's IP.
            string id = "NEWID01".PadRight(32, '_');
            Assert.Equal(0, QVSearchImport.Modify(id, "netconf list"));
            Assert.Contains("var ip=\"127.0.3.7\";", QVSearchImport.ModifyResult());

            // One more autoDeal, with no device states left, saves the sheet. Column 7, blank on
            // input, must now hold a value.
            Lab.Call(view, "autoDeal");
            Excel saved = new Excel();
            saved.FileName = sheet;
            DataTable back = saved.Read(saved.SheetNames.First());
            Assert.NotEqual("", back.Rows[0][7].ToString());
        }
    }
}
