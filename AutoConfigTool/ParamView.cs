/*
 * Docked panel that reads and writes camera parameters through three property grids, each bound to
 * a parameter object that handlers read from and parsers write back into. IPC devices are driven
 * by text commands through QVSearchImport.Modify. Their replies arrive later, so timerModify polls
 * ModifyCode once a second, and _cmd chooses which parser receives ModifyResult. NVR P2P settings
 * go through LordeTroImport, using the user and password typed into the text boxes. After a P2P or
 * network write, a one-shot timer triggers a re-read about a second later, so the grid shows what
 * the device now holds. Other buttons set a name, time or volumes over HTTP, render a QR code to a
 * PNG, and start a TFTP server and a telnet fetch. Selection must be assigned before the device
 * buttons are used.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using LordeTro.Model;
using System.IO;
using LordeTro.Control;
using LordeTro;
using AutoConfigTool.Properties;
using CodePlex.JPMikkers.TFTP;
using System.Net;
using VELRIDEX.Common;
using Tellazo.Common;

namespace AutoConfigTool
{
    /// <summary>
    /// 摄像机参数修改
    /// </summary>
    public partial class ParamView : DockContent
    {
        #region 成员
         /// <summary>
        /// 选择逻辑
        /// </summary>
        DeviceSelectionModel _selection;
        /// <summary>
        /// 设置逻辑
        /// </summary>
        public DeviceSelectionModel Selection
        {
            set
            {
                _selection = value;
                // Subscribes to the model's selection event. Assigning a model again adds another
                // subscription.
                _selection.SelectSection += new DeviceSelectionModel.SelectSectionHandler(_selection_SelectSection);
            }
        }
        /// <summary>
        /// 需要获取的配置指令
        /// </summary>
        int _cmd = 0;
        /// <summary>
        /// A selection change starts no request. Parameters are loaded only by the read buttons and
        /// the re-read timers.
        /// </summary>
        void _selection_SelectSection(DeviceSelectionModel section)
        {
            if (this.Visible == false)
            {
                return;
            }
        }
        /// <summary>
        /// 网络参数
        /// </summary>
        Common.Model.NetParam _netParam = new Common.Model.NetParam();
        /// <summary>
        /// P2P参数
        /// </summary>
        P2PParam _p2pParam = new P2PParam();

        
        /// <summary>
        /// Bound to propertyGridBoard on load. The board read button fills it and the board write
        /// button sends it.
        /// </summary>
        BoardParam _boardParam = new BoardParam();

        /// <summary>
        /// Created with the panel. Its root and endpoint are set only when the TFTP button is
        /// clicked.
        /// </summary>
        TFTPServer _tftpServer = new TFTPServer();

        #endregion
        #region 初始化
        public ParamView()
        {
            InitializeComponent();
        }
        private void ParamView_Load(object sender, EventArgs e)
        {
            _p2pParam.P2P = Resources.NOP2P;
            // These are the defaults shown before any device is read. A network read replaces
            // them.
            _netParam.ip = "192.168.0.136";
            _netParam.gateway = "192.168.0.1";
            _netParam.mask = "255.255.255.0";

            
            // The grids edit these objects in place. Button handlers therefore send whatever the
            // user typed, and parsers change the fields and then call Refresh to show the new
            // values.
            propertyGridNet.SelectedObject = _netParam;
            propertyGridP2P.SelectedObject = _p2pParam;

            propertyGridBoard.SelectedObject = _boardParam;
        }
        #endregion
        #region IPC配置
        /// <summary>
        /// 发送读取参数
        /// </summary>
        private void readParam()
        {
            // Sends the list command and starts polling but leaves _cmd as it is. timerModify then
            // hands the reply to whichever parser the last read button chose.
            if (_selection.IsIPC)
            {
                string cmd = string.Format("paraconf list ");
                QVSearchImport.Modify(_selection.ID, cmd);
                timerModify.Enabled = true;
            }
        }
        /// <summary>
        /// 设置P2P参数
        /// </summary>
        private void buttonP2P_Click(object sender, EventArgs e)
        {
            // Computed once and used by both the IPC and the NVR command.
            string tran = _p2pParam.GetTranName();
            //IPC配置
            if (_selection.IsIPC)
            {
                // Doubled braces are literal braces in string.Format, so each value is wrapped in
                // them. For example, ID ABC becomes P2P_ID{ABC}.
                string cmd = string.Format(
                                            "paraconf set -param P2P_TRAN{{{0}}}P2P_ID{{{1}}}P2P_PWD{{{2}}}P2P_SERVER{{{3}}}P2P_EXTINFO{{{4}}}EXT_PARAM1{{{5}}}DEVICE_VENDOR{{{6}}}"
                                            , tran
                                            , _p2pParam.ID
                                            , _p2pParam.Password
                                            , _p2pParam.Server
                                            , _p2pParam.ExtInfo
                                            , _p2pParam.ExtParam1
                                            , _p2pParam.DeviceVendor);
                // The reply is not awaited. The re-read started by timerRead shows the result.
                QVSearchImport.Modify(_selection.ID, cmd);
                MessageEvent.Message(this, Resources.WriteIPCParam + cmd);
            }
            //NVR配置
            if (_selection.IsNVR)
            {
                // The NVR form uses key=value pairs joined by ';', the layout parse_nvr_p2p_param
                // reads back. ExtParam1 travels under JYHID and Password under PWD.
                string cmd = string.Format("TRAN={0};ID={1};EXT={2};Vendor={3};JYHID={4};PWD={5}"
                    , tran, _p2pParam.ID, _p2pParam.ExtInfo, _p2pParam.DeviceVendor, _p2pParam.ExtParam1, _p2pParam.Password);
                
                // Logs in with the user and password text boxes on fixed port 8200.
                LordeTroImport.SetP2PConfig(new qv_login_param_t { username = textBoxUser.Text, password = textBoxPassword.Text, port = 8200, host = _selection.Host }, cmd);
                MessageEvent.Message(this, Resources.WriteNVRExtParam + cmd);
            }

            // One-shot re-read. timerRead_Tick disables itself and calls the P2P read handler
            // after about 1000 ms.
            timerRead.Enabled = true;
        }
        private void buttonNet_Click(object sender, EventArgs e)
        {
            string dhcp = "off";
            // GetIPType value 1 sends DHCP on. Any other value sends off.
            if (_netParam.GetIPType() == 1)//DHCP
            {
                dhcp = "on";
            }
            // All fields go in one command, so any field the user did not change is written with
            // whatever the grid currently holds.
            string cmd = string.Format("netconf set -devname eth0 -ipaddr {0} -netmask {1} -gateway {2} -dhcp {3} -dnsstat {4} -fdnsip {5} -sdnsip {6} -hwaddr {7}"
                , _netParam.ip, _netParam.mask, _netParam.gateway, dhcp, _netParam.GetDNSType(), _netParam.fdns, _netParam.sdns, _netParam.mac);
            MessageEvent.Message(this, Resources.ConfigNetParam + cmd);
            QVSearchImport.Modify(_selection.ID, cmd);

            // Same one-shot pattern: timerReadNet re-reads the network settings about a second
            // later.
            timerReadNet.Enabled = true;
        }

        /// <summary>
        /// Runs every 1000 ms while enabled. Code 0 means a reply is ready and code 1 means
        /// failure; either stops the timer. Any other code keeps the timer running so it asks again
        /// on the next tick.
        /// </summary>
        private void timerModify_Tick(object sender, EventArgs e)
        {
            int code = QVSearchImport.ModifyCode();
            if (code == 0)
            {
                var result = QVSearchImport.ModifyResult();
                timerModify.Enabled = false;
                // _cmd 1 sends the reply to the P2P parser and _cmd 2 to the network parser. Other
                // values stop the timer without parsing.
                if (_cmd == 1)
                {
                    parse_p2p_param(result);
                }
                if (_cmd == 2)
                {
                    parse_net_param(result);
                }
            }
            if (code == 1)
            {
                timerModify.Enabled = false;
                MessageEvent.Message(this, Resources.ModifyFail);
            }
        }
        private void buttonReadP2P_Click(object sender, EventArgs e)
        {
            if (_selection.IsIPC)
            {
                // _cmd is set before the command is sent so that the poll routes this reply to the
                // P2P parser.
                _cmd = 1;
                string cmd = string.Format("paraconf list ");
                QVSearchImport.Modify(_selection.ID, cmd);
                timerModify.Enabled = true;
            }
            if (_selection.IsNVR)
            {
                // The NVR path is synchronous: the reply is logged and parsed at once, without the
                // timer.
                var p2p = LordeTroImport.GetP2PConfig(new qv_login_param_t { username = textBoxUser.Text, password = textBoxPassword.Text, port = 8200, host = _selection.Host });
                MessageEvent.Message(this, Resources.ReadNVRP2P + p2p);
                parse_nvr_p2p_param(p2p);
            }
        }
        /// <summary>
        /// 解析P2P配置参数
        /// </summary>
        /// <param name="result"></param>
        void parse_p2p_param(string result)
        {
            // Only lines with exactly one '=' are used. Keys are compared untrimmed, and a line
            // ending in '\r' (CRLF replies) has that '\r' dropped.
            string[] lines = result.Split('\n');

            foreach (var line in lines)
            {
                string[] items = line.TrimEnd('\r').Split('=');
                if (items.Count() != 2)
                {
                    continue;
                }
                // The vendor changes only when P2PVendor knows the transport name. An unknown name
                // leaves the previous vendor in place.
                if (items[0] == "P2P_TRAN")
                {
                    var p2p = P2PVendor.ByTranName(items[1]);
                    if (p2p != null)
                    {
                        _p2pParam.SetVendorName(p2p.name);
                    }
                }
                if (items[0] == "P2P_SERVER")
                {
                    _p2pParam.Server = items[1];
                }
                if (items[0] == "P2P_ID")
                {
                    _p2pParam.SetId(items[1]);
                }
                if (items[0] == "P2P_PWD")
                {
                    _p2pParam.Password = items[1];
                }
                if (items[0] == "P2P_EXTINFO")
                {
                    _p2pParam.ExtInfo = items[1];
                }
                if (items[0] == "EXT_PARAM1")
                {
                    _p2pParam.ExtParam1 = items[1];
                }
                if (items[0] == "DEVICE_VENDOR")
                {
                    _p2pParam.DeviceVendor = items[1];
                }
            }

            MessageEvent.Message(this, Resources.ReadIPCP2P + result);
            propertyGridP2P.Refresh();
        }
        //解析NVR P2P参数
        private void parse_nvr_p2p_param(string param)
        {
            // Splits on ';' and skips items without exactly one '=', such as an empty trailing
            // item. Unlike the IPC parser it trims nothing and accepts a SERVER key that the write
            // path never sends.
            string[] items = param.Split(';');

            foreach (var item in items)
            {
                string[] values = item.Split('=');
                if (values.Count() != 2)
                {
                    continue;
                }
                if (values[0] == "TRAN")
                {
                    var p2p = P2PVendor.ByTranName(values[1]);
                    if (p2p != null)
                    {
                        _p2pParam.SetVendorName(p2p.name);
                    }
                }
                if (values[0] == "SERVER")
                {
                    _p2pParam.Server = values[1];
                }
                if (values[0] == "ID")
                {
                    _p2pParam.SetId(values[1]);
                }
                if (values[0] == "PWD")
                {
                    _p2pParam.Password = values[1];
                }
                if (values[0] == "EXT")
                {
                    _p2pParam.ExtInfo = values[1];
                }
                if (values[0] == "Vendor")
                {
                    _p2pParam.DeviceVendor = values[1];
                }
                if (values[0] == "JYHID")
                {
                    _p2pParam.ExtParam1 = values[1];
                }

            }

            propertyGridP2P.Refresh();
        }

        private void buttonReadNet_Click(object sender, EventArgs e)
        {
            // The network read applies only to IPC. For other devices the button sends nothing.
            if (_selection.IsIPC)
            {
                _cmd = 2;
                string cmd = string.Format("netconf list ");
                QVSearchImport.Modify(_selection.ID, cmd);
                timerModify.Enabled = true;
            }
        }
        void parse_net_param(string result)
        {
            // Reads assignment-style lines. For example, var ip="x";\r gives the key var ip and
            // the value x after removing \r, ';', spaces and quotes in that order.
            string[] lines = result.Split('\n');

            foreach (var line in lines)
            {
                // A value that itself contains '=' splits into more than two parts, so the count
                // check skips it.
                string[] items = line.Split('=');
                if (items.Count() != 2)
                {
                    continue;
                }

                string key = items[0].Trim('\r').Trim();
                string rawValue = items[1].Trim('\r');
                string value = rawValue.Trim(';').Trim().Trim('\"');

                if (key == "var ip")
                {
                    _netParam.ip = value;
                }
                if (key == "var netmask")
                {
                    _netParam.mask = value;
                }
                if (key == "var gateway")
                {
                    _netParam.gateway = value;
                }
                if (key == "var dhcpflag")
                {
                    // Only the exact text off turns DHCP off. Anything else, including an empty
                    // value, sets type 1.
                    if (value == "off")//off
                    {
                        _netParam.SetIPType(0);
                    }
                    else//on
                    {
                        _netParam.SetIPType(1);
                    }
                }
                if (key == "var dnsstat")
                {
                    // Likewise, only the exact text 0 selects DNS type 0. Every other value
                    // selects 1.
                    if (value == "0")
                    {
                        _netParam.SetDNSType(0);
                    }
                    else
                    {
                        _netParam.SetDNSType(1);
                    }
                }
                if (key == "var fdnsip")
                {
                    _netParam.fdns = value;
                }
                if (key == "var sdnsip")
                {
                    _netParam.sdns = value;
                }
                if (key == "var macaddress")
                {
                    _netParam.mac = value;
                }
            }

            MessageEvent.Message(this, Resources.ReadNetParam + result);
            propertyGridNet.Refresh();
        }

        private void buttonWriteName_Click(object sender, EventArgs e)
        {
            // The name is URL-escaped so spaces or '&' cannot break the query. For example, "Cam
            // 1" is sent as Cam%201.
            string cmd = string.Format("http://{0}/web/cgi-bin/hi3510/param.cgi?cmd=setservername&-ipcname={1}", _selection.Host, Uri.EscapeDataString(textBoxName.Text));
            var request = WebRequest.Create(cmd) as HttpWebRequest;
            request.Method = "GET";
            // The timeout is in milliseconds, so the UI thread waits about one second at most for
            // this request.
            request.Timeout = 1000;
            try
            {
                // The response is closed unread. Any exception, including a timeout, is shown as
                // an error message.
                request.GetResponse().Close();
            }
            catch (Exception ex)
            {
                MessageEvent.Error(this, ex.Message);
            }

        }

        private void buttonTime_Click(object sender, EventArgs e)
        {
            IPCWebModel.SetTime(_selection.Host);
        }
        #endregion

        /// <summary>
        /// 生产二维码图片
        /// </summary>
        /// <param name="id"></param>
        void genQR(string id)
        {
            // Encodes the ID inside a fixed p2p link at the highest error-correction level and
            // writes it to png\id.png. Unlike GenQRCode, it neither creates the folder nor
            // displays the image.
            var qrEncoder = new Gma.QrCodeNet.Encoding.QrEncoder(Gma.QrCodeNet.Encoding.ErrorCorrectionLevel.H);
            var qrCode = new Gma.QrCodeNet.Encoding.QrCode();
            string str = string.Format("p2p://dev/?u={0}&p=123456", id);
            bool result = qrEncoder.TryEncode(str, out qrCode);

            var renderer = new Gma.QrCodeNet.Encoding.Windows.Render.GraphicsRenderer(new Gma.QrCodeNet.Encoding.Windows.Render.FixedModuleSize(30, Gma.QrCodeNet.Encoding.Windows.Render.QuietZoneModules.Four));

            var matrix = qrCode.Matrix;

            string path = string.Format("png\\{0}.png", id);
            using (FileStream stream = new FileStream(path, FileMode.Create))
                renderer.WriteToStream(matrix, System.Drawing.Imaging.ImageFormat.Png, stream, new System.Drawing.Point(600, 600));
        }
        /// <summary>
        /// 生产二维码
        /// </summary>
        /// <param name="id"></param>
        private void GenQRCode(string id)
        {
            // An empty or unset ID returns early here.
            if (string.IsNullOrEmpty(id))
            {
                return;
            }
            var qrEncoder = new Gma.QrCodeNet.Encoding.QrEncoder(Gma.QrCodeNet.Encoding.ErrorCorrectionLevel.H);
            var qrCode = new Gma.QrCodeNet.Encoding.QrCode();
            string str = id;
            // Only the scc_tran transport wraps the ID in the p2p link; other transports encode
            // the bare ID. The check reads the grid's transport even when the ID came from
            // textBoxQR.
            if (_p2pParam.GetTranName() == "scc_tran")
            {
                str = string.Format("p2p://dev/?u={0}&p=123456", id);
            }
            bool result = qrEncoder.TryEncode(str, out qrCode);

            // Each QR module is drawn 30 pixels wide, with a quiet zone four modules wide.
            var renderer = new Gma.QrCodeNet.Encoding.Windows.Render.GraphicsRenderer(new Gma.QrCodeNet.Encoding.Windows.Render.FixedModuleSize(30, Gma.QrCodeNet.Encoding.Windows.Render.QuietZoneModules.Four));
            var matrix = qrCode.Matrix;

            // CreateDirectory does nothing when png already exists. A PNG for the same ID is
            // overwritten.
            Directory.CreateDirectory("png");
            string path = string.Format("png\\{0}.png", id);
            using (FileStream stream = new FileStream(path, FileMode.Create))
                renderer.WriteToStream(matrix, System.Drawing.Imaging.ImageFormat.Png, stream, new System.Drawing.Point(600, 600));

            Image old = pictureBoxQR.Image;
            // Copying into a new Bitmap lets the using block close the file, because
            // Image.FromFile keeps the file locked until disposed. Without the copy, the next
            // render of the same ID could not overwrite it.
            using (Image image = Image.FromFile(path))
                pictureBoxQR.Image = new Bitmap(image);
            // The image it replaces is released.
            if (old != null) old.Dispose();
        }
        





        private void buttonQR_Click(object sender, EventArgs e)
        {
           
            // Text in textBoxQR takes precedence over the P2P ID in the grid.
            if (string.IsNullOrWhiteSpace(textBoxQR.Text))
            {
                GenQRCode(_p2pParam.ID);                
            }
            else
            {
                GenQRCode(textBoxQR.Text);
            }

            
        }

        private void timerWrite_Tick(object sender, EventArgs e)
        {
            // Only disables itself. Nothing in this panel starts it.
            timerWrite.Enabled = false;
        }
        #region 单板测试
        void parseBoardResponse(string strResponse)
        {
            string[] lines = strResponse.Split('\n');

            foreach (var line in lines)
            {
                string[] items = line.Split('=');
                if (items.Count() != 2)
                {
                    continue;
                }

                string key = items[0].Trim('\r').Trim();
                string rawValue = items[1].Trim('\r');
                string value = rawValue.Trim(';').Trim().Trim('\"');
            }
        }


        
        private void buttonReadBoard_Click(object sender, EventArgs e)
        {
            

            // Each volume is fetched by a separate call to the host, and the grid is refreshed
            // once both are stored.
            _boardParam.AudioInVolume = IPCWebModel.GetAudioInVolume(_selection.Host);
            _boardParam.AudioOutVolume = IPCWebModel.GetAudioOutVolume(_selection.Host);

            propertyGridBoard.Refresh();
            

        }





        private void buttonWriteBoard_Click(object sender, EventArgs e)
        {
            // Only the write button passes the text-box credentials to IPCWebModel. The read
            // button uses whatever IPCWebModel already holds.
            IPCWebModel.SetUserName(textBoxUser.Text);
            IPCWebModel.SetPassword(textBoxPassword.Text);

            IPCWebModel.SetAudioInVolume(_selection.Host, _boardParam.AudioInVolume);
            IPCWebModel.SetAudioOutVolume(_selection.Host, _boardParam.AudioOutVolume);
        }
        #endregion

        private void timerRead_Tick(object sender, EventArgs e)
        {
            // Disables itself first so the re-read runs only once. It passes null event arguments,
            // which the read handler does not use.
            timerRead.Enabled = false;
            buttonReadP2P_Click(this, null);
        }

        
        private void buttonTftpServer_Click(object sender, EventArgs e)
        {
            // Serves files from D: on TFTP port 69 at the configured address. IPAddress.Parse
            // throws if the setting is not a valid IP.
            _tftpServer.RootPath = "D:";
            _tftpServer.EndPoint = new IPEndPoint(IPAddress.Parse(Settings.Default.TftpAddress), 69);
            _tftpServer.Start();
        }

        private void buttonTelnetDownload_Click(object sender, EventArgs e)
        {
            // Each reply is sent only after its prompt arrives. The tftp fetch is given a wait of
            // 10 instead of 3, and its output is shown in textBoxTelnet.
            QVTelnet telnet = new QVTelnet(Settings.Default.TelnetAddress);
            // The replies to the login and password prompts are not used. The fetch asks for 1.png
            // from the same configured address the TFTP button binds to.
            var result = telnet.recvDataWaitWord("login:", 3);
            telnet.sendData("root");

            result = telnet.recvDataWaitWord("password:", 3);
            telnet.sendData("<root-password>");

            result = telnet.recvDataWaitWord("#", 3);
            telnet.sendData("tftp -g -r 1.png " + Settings.Default.TftpAddress);
            result = telnet.recvDataWaitWord("#", 10);
            textBoxTelnet.Text = result;
        }

        private void timerReadNet_Tick(object sender, EventArgs e)
        {
            // Same one-shot pattern as timerRead_Tick, for the network re-read that
            // buttonNet_Click schedules.
            timerReadNet.Enabled = false;
            buttonReadNet_Click(this, null);
        }

    }
}
