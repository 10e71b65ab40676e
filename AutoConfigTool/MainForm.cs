/*
 * Builds the main window from a menu, a docking panel and a read-only log box, then creates five
 * views that are docked once the form loads. Three of the views share one DeviceSelectionModel.
 * The log shows every message raised through MessageEvent, from any thread, with a time stamp.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using LordeTro.Model;
using Tellazo.Common;
using AutoConfigTool.Properties;

namespace AutoConfigTool
{
    /// <summary>
    /// 主窗口: the device list docked left, the configuration views as documents, and a log of
    /// every MessageEvent at the bottom.
    /// </summary>
    public class MainForm : Form
    {
        private DockPanel dockPanel;
        private MenuStrip menuStrip;
        private TextBox textBoxLog;
        /// <summary>
        /// Given to the device list, ParamView and UpgradeView in the constructor; ParamGenView and
        /// AutoConfigView do not get it.
        /// </summary>
        private DeviceSelectionModel _selection = new DeviceSelectionModel();

        public DeviceListView DeviceListView { get; private set; }
        public ParamView ParamView { get; private set; }
        public UpgradeView UpgradeView { get; private set; }
        public ParamGenView ParamGenView { get; private set; }
        public AutoConfigView AutoConfigView { get; private set; }

        public MainForm()
        {
            InitializeComponent();
            // The handler sits on a static event, so OnFormClosed removes it again; otherwise the
            // event would keep referring to this closed form.
            MessageEvent.Received += MessageEvent_Received;
            DeviceListView = new DeviceListView();
            ParamView = new ParamView();
            UpgradeView = new UpgradeView();
            ParamGenView = new ParamGenView();
            AutoConfigView = new AutoConfigView();
            DeviceListView.Selection = _selection;
            ParamView.Selection = _selection;
            UpgradeView.Selection = _selection;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            DeviceListView.Show(dockPanel, DockState.DockLeft);
            ParamView.Show(dockPanel, DockState.Document);
            UpgradeView.Show(dockPanel, DockState.Document);
            ParamGenView.Show(dockPanel, DockState.Document);
            AutoConfigView.Show(dockPanel, DockState.Document);
            // ParamView is shown before other documents, so it is activated to bring it to the
            // front.
            ParamView.Activate();
        }

        private void MessageEvent_Received(object sender, int type, string msg)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                // Messages can arrive on worker threads; BeginInvoke posts the same call to the UI
                // thread without blocking the sender.
                BeginInvoke(new MessageEventHandler(MessageEvent_Received), sender, type, msg);
                return;
            }
            // For example, type 1 with msg "x" at 14:03:09 gives "14:03:09 [错误] x"; other types
            // get no tag.
            string line = string.Format("{0:HH:mm:ss} {1}{2}", DateTime.Now, type == 1 ? "[错误] " : "", msg);
            // The multiline TextBox breaks lines only on CR LF, so each bare \n in a message
            // becomes Environment.NewLine.
            textBoxLog.AppendText(line.Replace("\n", Environment.NewLine) + Environment.NewLine);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            MessageEvent.Received -= MessageEvent_Received;
            base.OnFormClosed(e);
        }

        private void InitializeComponent()
        {
            this.dockPanel = new DockPanel();
            this.menuStrip = new MenuStrip();
            this.textBoxLog = new TextBox();
            ToolStripMenuItem device = new ToolStripMenuItem("设备");
            device.DropDownItems.Add("搜索设备", null, (s, e) => DeviceListView.StartSearch());
            device.DropDownItems.Add("清除搜索", null, (s, e) => DeviceListView.ClearSearch());
            this.menuStrip.Items.Add(device);
            this.dockPanel.Dock = DockStyle.Fill;
            this.dockPanel.Theme = new PlainTheme();
            this.dockPanel.DocumentStyle = DocumentStyle.DockingWindow;
            this.dockPanel.AllowEndUserDocking = false;
            this.dockPanel.DockLeftPortion = 0.35;
            this.textBoxLog.Dock = DockStyle.Bottom;
            this.textBoxLog.Multiline = true;
            this.textBoxLog.ReadOnly = true;
            this.textBoxLog.ScrollBars = ScrollBars.Vertical;
            this.textBoxLog.Height = 120;
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.textBoxLog);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.ClientSize = new Size(1280, 800);
            this.Text = Resources.Title;
            this.Load += new EventHandler(this.MainForm_Load);
        }
    }
}
