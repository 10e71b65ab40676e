/*
 * Checks the main window and its views through their controls. This covers the docked device list
 * and its menu actions, the parameter view's P2P, network, board, name, time, QR, TFTP and telnet
 * actions, and the resource-based property labels. Device list tests wait with deviceGrid until
 * the search has shown T-NVR-1, and row finds a grid row by its aszDevID cell. Parameter view
 * tests set the view's selection and parameter models, call its button and timer handlers, and
 * then read back the models or Lab.Log.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using LordeTro.Control;
using LordeTro.Model;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace AutoConfigTool.Tests
{
    public class ViewTests
    {
        /// <summary>
        /// The result of Pump is ignored, so a grid that never fills only shows up later as a
        /// failed row lookup.
        /// </summary>
        static DataGridView deviceGrid()
        {
            DeviceList list = Lab.Get<DeviceList>(App.Main.DeviceListView, "deviceList");
            DataGridView grid = Lab.Get<DataGridView>(list, "dataGridView");
            Lab.Pump(() => grid.Rows.Cast<DataGridViewRow>().Any(r => "T-NVR-1".Equals(r.Cells["aszDevID"].Value)));
            return grid;
        }

        static DataGridViewRow row(DataGridView grid, string id)
        {
            // First throws when no row has the given ID.
            return grid.Rows.Cast<DataGridViewRow>().First(r => id.Equals(r.Cells["aszDevID"].Value));
        }

        [Fact]
        public void Main_window_opens_with_the_device_list_and_four_documents()
        {
            MainForm main = App.Main;
            Assert.Equal("标定工具", main.Text);
            DockPanel panel = main.Controls.OfType<DockPanel>().Single();
            Assert.Equal(DockState.DockLeft, main.DeviceListView.DockState);
            Assert.Equal(new[] { "参数配置", "固件升级", "参数生成", "一键配置" }, panel.Documents.Select(d => ((Form)d).Text));
            TextBox log = main.Controls.OfType<TextBox>().Single();
            // An error event must reach the log text box with the [错误] prefix within 2 seconds.
            Tellazo.Common.MessageEvent.Error(this, "log line");
            Lab.Pump(() => log.Text.Contains("[错误] log line"), 2000);
            Assert.Contains("[错误] log line", log.Text);
        }

        [Fact]
        public void Device_list_fills_from_the_search_with_an_IP_column_and_selects_all_IPC()
        {
            DataGridView grid = deviceGrid();
            Assert.Equal("IP地址", grid.Columns["aszIP"].HeaderText);
            Assert.Equal("127.0.0.41", row(grid, "T-NVR-1").Cells["aszIP"].Value);

            DeviceList list = Lab.Get<DeviceList>(App.Main.DeviceListView, "deviceList");
            // Select-all selects the IPC rows and leaves the NVR row unselected.
            Lab.Call(list, "全部选中ToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.True(row(grid, "T-IPC-1").Selected);
            Assert.False(row(grid, "T-NVR-1").Selected);

            // The menu's clear and search empty the bound list and fill it again.
            App.Main.DeviceListView.ClearSearch();
            // ClearSearch empties the grid at once, with no pumping needed.
            Assert.Equal(0, grid.Rows.Count);
            App.Main.DeviceListView.StartSearch();
            Assert.Equal("127.0.0.41", row(deviceGrid(), "T-NVR-1").Cells["aszIP"].Value);
        }

        [Fact]
        public void Device_list_menu_reboots_and_resets_the_selected_device()
        {
            DataGridView grid = deviceGrid();
            DeviceList list = Lab.Get<DeviceList>(App.Main.DeviceListView, "deviceList");
            grid.ClearSelection();
            row(grid, "T-IPC-2").Selected = true;
            // Both menu actions must go to the selected row's IP, and ParamView's selection must
            // then hold that same host.
            Lab.Call(list, "重启设备ToolStripMenuItem_Click", null, EventArgs.Empty);
            Lab.Call(list, "恢复出厂设置ToolStripMenuItem_Click", null, EventArgs.Empty);
            string ip = row(grid, "T-IPC-2").Cells["aszIP"].Value.ToString();
            Assert.Contains(ip + " HTTP GET /web/cgi-bin/hi3510/reboot.cgi", Lab.Log);
            Assert.Contains(ip + " HTTP GET /web/cgi-bin/hi3510/sysreset.cgi", Lab.Log);
            Assert.Equal(ip, Lab.Get<DeviceSelectionModel>(App.Main.ParamView, "_selection").Host);
        }

        [Fact]
        public void Device_list_info_parses_start_time_hours_and_hardware_version()
        {
            DataGridView grid = deviceGrid();
            DeviceList list = Lab.Get<DeviceList>(App.Main.DeviceListView, "deviceList");
            DataGridViewRow ipc = row(grid, "T-IPC-1");
            // The start time is 36.5 hours ago in the format the parser reads, so TotalHour must
            // come out as 36.5. The line var a=b=c, with two equals signs, must not break the
            // parse.
            string start = DateTime.Now.AddHours(-36.5).ToString("yyyy-MM-dd HH:mm:ss");
            Lab.Call(list, "parseServerInfo", "var startdate=\"" + start + "\";\r\nvar hardVersion=\"V9\";\r\nvar a=b=c;", ipc);
            Assert.Equal(start, ipc.Cells["StartTime"].Value);
            Assert.Equal("36.5", ipc.Cells["TotalHour"].Value);
            Assert.Equal("V9", ipc.Cells["HardVersion"].Value);

            // The menu item asks every camera for its server info.
            Lab.Call(list, "获取信息ToolStripMenuItem_Click", null, EventArgs.Empty);
            // The menu result arrives later, so Pump waits for T-IPC-3's hardware version to
            // appear.
            Lab.Pump(() => "V1.0".Equals(row(grid, "T-IPC-3").Cells["HardVersion"].Value));
            Assert.Equal("V1.0", row(grid, "T-IPC-3").Cells["HardVersion"].Value);
        }

        [Fact]
        public void ParamView_writes_and_reads_back_IPC_P2P_and_network_through_the_search_SDK()
        {
            ParamView view = App.Show(App.Main.ParamView);
            DeviceSelectionModel selection = Lab.Get<DeviceSelectionModel>(view, "_selection");
            selection.ID = "T-IPC-1";
            selection.DeviceType = "QV_IPC";
            selection.Host = "127.0.0.31";
            P2PParam p2p = Lab.Get<P2PParam>(view, "_p2pParam");
            p2p.P2P = "SCC";
            p2p.ID = "SCC0000003";
            p2p.ExtInfo = "ext";
            Lab.Call(view, "buttonP2P_Click", null, EventArgs.Empty);
            // The ID and password are cleared, so the values checked below can only come from the
            // device.
            p2p.SetId("");
            p2p.Password = "";
            Lab.Call(view, "buttonReadP2P_Click", null, EventArgs.Empty);
            // The read results are only checked after timerModify_Tick has run.
            Lab.Call(view, "timerModify_Tick", null, EventArgs.Empty);
            Assert.Equal("SCC0000003", p2p.ID);
            Assert.Equal("pw03", p2p.Password);
            Assert.Equal("p2p.example.com", p2p.Server);
            Assert.Equal("ext", p2p.ExtInfo);
            // A reply with CRLF line ends gives the same values.
            Lab.Call(view, "parse_p2p_param", "P2P_PWD=pw07\r\nP2P_SERVER=p2p.example.com\r\n");
            Assert.Equal("pw07", p2p.Password);
            Assert.Equal("p2p.example.com", p2p.Server);

            var net = Lab.Get<AutoConfigTool.Common.Model.NetParam>(view, "_netParam");
            net.ip = "127.0.0.35";
            net.mac = "00:11:22:33:44:55";
            net.SetIPType(1);
            Lab.Call(view, "buttonNet_Click", null, EventArgs.Empty);
            // Clearing ip and mac and setting type 0 makes the read-back meaningful. Type 1 reads
            // back as the dynamic-IP mode text.
            net.ip = net.mac = "";
            net.SetIPType(0);
            Lab.Call(view, "buttonReadNet_Click", null, EventArgs.Empty);
            Lab.Call(view, "timerModify_Tick", null, EventArgs.Empty);
            Assert.Equal("127.0.0.35", net.ip);
            Assert.Equal("00:11:22:33:44:55", net.mac);
            Assert.Equal(1, net.GetIPType());
            Assert.Equal("动态IP", net.IPMode);

            // A device the search no longer knows ends in ModifyFail.
            selection.ID = "gone";
            Lab.Call(view, "buttonReadNet_Click", null, EventArgs.Empty);
            Lab.Call(view, "timerModify_Tick", null, EventArgs.Empty);
            // The last message recorded must be the modify-failed text.
            Assert.Equal("修改失败!", Lab.Messages.Last());
        }

        [Fact]
        public void ParamView_writes_and_reads_back_NVR_P2P_through_the_NVR_SDK()
        {
            ParamView view = App.Show(App.Main.ParamView);
            DeviceSelectionModel selection = Lab.Get<DeviceSelectionModel>(view, "_selection");
            selection.ID = "T-NVR-1";
            selection.DeviceType = "QV_NVR";
            selection.Host = "127.0.0.41";
            P2PParam p2p = Lab.Get<P2PParam>(view, "_p2pParam");
            p2p.P2P = "SCC";
            p2p.ID = "SCC0000004";
            p2p.DeviceVendor = "vendor";
            p2p.ExtParam1 = "jyh";
            Lab.Call(view, "buttonP2P_Click", null, EventArgs.Empty);
            p2p.SetId("");
            // No timer tick runs before these assertions, unlike the IPC path.
            p2p.DeviceVendor = p2p.ExtParam1 = p2p.Password = "";
            Lab.Call(view, "buttonReadP2P_Click", null, EventArgs.Empty);
            Assert.Equal("SCC0000004", p2p.ID);
            Assert.Equal("pw04", p2p.Password);
            Assert.Equal("vendor", p2p.DeviceVendor);
            Assert.Equal("jyh", p2p.ExtParam1);
        }

        [Fact]
        public void ParamView_QR_code_carries_the_p2p_address_of_the_ID()
        {
            ParamView view = App.Show(App.Main.ParamView);
            Lab.Get<P2PParam>(view, "_p2pParam").P2P = "SCC";
            // The ID's code must produce an image in pictureBoxQR and a png named after the ID
            // under png\.
            Lab.Call(view, "GenQRCode", "SCC0000009");
            Assert.NotNull(Lab.Get<PictureBox>(view, "pictureBoxQR").Image);
            // With no P2P ID set, no code is made.
            Lab.Call(view, "GenQRCode", (string)null);

            // The saved png must match QRCoder's matrix for the p2p address with password 123456
            // at error level H. Each module's center pixel, at x*30+15, counts as dark when its
            // red value is below 128, and must be dark exactly where the matrix is set.
            using (Bitmap png = new Bitmap("png\\SCC0000009.png"))
            using (var data = new QRCoder.QRCodeGenerator().CreateQrCode("p2p://dev/?u=SCC0000009&p=123456", QRCoder.QRCodeGenerator.ECCLevel.H))
            {
                // 30 pixels a module with 4 quiet modules on each side, as QRCoder's own matrix.
                Assert.Equal(data.ModuleMatrix.Count * 30, png.Width);
                for (int y = 0; y < data.ModuleMatrix.Count; y++)
                    for (int x = 0; x < data.ModuleMatrix.Count; x++)
                        Assert.Equal(data.ModuleMatrix[y][x], png.GetPixel(x * 30 + 15, y * 30 + 15).R < 128);
            }
        }

        [Fact]
        public void ParamView_writes_and_reads_the_audio_volumes()
        {
            ParamView view = App.Show(App.Main.ParamView);
            Lab.Get<DeviceSelectionModel>(view, "_selection").Host = "127.0.0.36";
            BoardParam board = Lab.Get<BoardParam>(view, "_boardParam");
            board.AudioInVolume = 5;
            board.AudioOutVolume = 9;
            Lab.Call(view, "buttonWriteBoard_Click", null, EventArgs.Empty);
            // Read twice: a read that leaves its response open holds one of the two
            // connections a camera gets, so the second read's volume-out request times out.
            for (int read = 0; read < 2; read++)
            {
                // Both volumes are zeroed before each read, so each pass proves the read itself
                // set them.
                board.AudioInVolume = board.AudioOutVolume = 0;
                Lab.Call(view, "buttonReadBoard_Click", null, EventArgs.Empty);
                Assert.Equal(5, board.AudioInVolume);
                Assert.Equal(9, board.AudioOutVolume);
            }
        }

        [Fact]
        public void ParamView_writes_the_name_and_then_the_time_to_the_same_camera()
        {
            ParamView view = App.Show(App.Main.ParamView);
            Lab.Get<DeviceSelectionModel>(view, "_selection").Host = "127.0.0.38";
            Lab.Get<TextBox>(view, "textBoxName").Text = "Gate 1&2";
            // The name is written twice and then the time, all to one camera. The name is
            // URL-encoded, so the space becomes %20 and & becomes %26.
            Lab.Call(view, "buttonWriteName_Click", null, EventArgs.Empty);
            Lab.Call(view, "buttonWriteName_Click", null, EventArgs.Empty);
            Lab.Call(view, "buttonTime_Click", null, EventArgs.Empty);
            Assert.Contains("127.0.0.38 HTTP GET /web/cgi-bin/hi3510/param.cgi?cmd=setservername&-ipcname=Gate%201%262", Lab.Log);
            Assert.Contains("127.0.0.38 HTTP GET /web/cgi-bin/hi3510/param.cgi?cmd=setservertime&-time=", Lab.Log);
        }

        /// <summary>
        /// tftpGet is a minimal TFTP read client. It sends a read request (opcode 1) with the name
        /// and octet mode, acknowledges each data block with opcode 4 and that block number, and
        /// stops at a block shorter than 512 bytes. 1300 bytes therefore arrive as 512 + 512 + 276.
        /// An error packet (opcode 5) returns null with its code.
        /// </summary>
        static byte[] tftpGet(IPEndPoint server, string name, out int errorCode)
        {
            using (UdpClient client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                client.Client.ReceiveTimeout = 3000;
                byte[] request = new byte[] { 0, 1 }.Concat(System.Text.Encoding.ASCII.GetBytes(name + "\0octet\0")).ToArray();
                client.Send(request, request.Length, server);
                MemoryStream data = new MemoryStream();
                errorCode = -1;
                while (true)
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] packet = client.Receive(ref from);
                    // Only the low byte of the error code is read.
                    if (packet[1] == 5) { errorCode = packet[3]; return null; }
                    data.Write(packet, 4, packet.Length - 4);
                    // The acknowledgement goes to the endpoint the packet came from, which can be
                    // a different port from 69.
                    client.Send(new byte[] { 0, 4, packet[2], packet[3] }, 4, from);
                    if (packet.Length < 4 + 512) return data.ToArray();
                }
            }
        }

        [Fact]
        public void ParamView_serves_D_over_TFTP_and_has_the_camera_fetch_1_png_over_telnet()
        {
            // The program's TFTP root is "D:", a folder of the working folder here.
            Directory.CreateDirectory(Path.Combine(Lab.Folder, "D:"));
            byte[] content = Enumerable.Range(0, 1300).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(Path.Combine(Lab.Folder, "D:", "1.png"), content);
            ParamView view = App.Show(App.Main.ParamView);
            Lab.Call(view, "buttonTftpServer_Click", null, EventArgs.Empty);
            IPEndPoint server = new IPEndPoint(IPAddress.Parse("127.0.0.152"), 69);
            int error;
            Assert.Equal(content, tftpGet(server, "1.png", out error));
            Assert.Null(tftpGet(server, "none.png", out error));
            // Error code 1 is TFTP's file-not-found.
            Assert.Equal(1, error);

            Lab.Call(view, "buttonTelnetDownload_Click", null, EventArgs.Empty);
            // The camera at .151 is told over telnet to fetch 1.png from .152, and the command
            // also shows in the telnet text box.
            Assert.Contains("127.0.0.151 TELNET tftp -g -r 1.png 127.0.0.152", Lab.Log);
            Assert.Contains("tftp -g -r 1.png 127.0.0.152", Lab.Get<TextBox>(view, "textBoxTelnet").Text);
        }

        /// <summary>
        /// Labelled uses the resource attributes. A key found in the resources gives the display
        /// name and description, while an unknown key or no attribute leaves the plain property
        /// name.
        /// </summary>
        [AutoConfigTool.GlobalizedObject("AutoConfigTool.Properties.Resources")]
        public class Labelled : GlobalizedObject
        {
            [AutoConfigTool.GlobalizedProperty("CurrentIP", Description = "SetNetParam")]
            public string Address { get; set; }
            [AutoConfigTool.GlobalizedProperty("NoSuchKey")]
            public string Other { get; set; }
            public string Plain { get; set; }
        }

        [Fact]
        public void GlobalizedObject_names_properties_from_resources_and_keeps_plain_names_otherwise()
        {
            var properties = System.ComponentModel.TypeDescriptor.GetProperties(new Labelled());
            Assert.Equal("当前IP:", properties["Address"].DisplayName);
            Assert.Equal("配置网络参数", properties["Address"].Description);
            Assert.Equal("Other", properties["Other"].DisplayName);
            Assert.Equal("Plain", properties["Plain"].DisplayName);
        }
    }
}
