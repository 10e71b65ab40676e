/*
 * Holds two forms. FormSetIP is a fixed dialog whose OK and Cancel buttons set its DialogResult,
 * and IPControl supplies the five text boxes and two check boxes that FormSetIP embeds. After the
 * dialog closes, a caller reads the chosen third octet from the public comboBoxIP and the typed
 * settings from ipControl.NetInfo.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LordeTro.Forms;
using LordeTro.Model;

namespace LordeTro
{
    /// <summary>
    /// Unified IP assignment: the third octet of the new addresses (comboBoxIP, item N is N) and
    /// the network settings sent to every device afterwards (ipControl).
    /// </summary>
    public class FormSetIP : Form
    {
        public IPControl ipControl;
        public ComboBox comboBoxIP;
        private Label labelIP;
        private Button buttonOK;
        private Button buttonCancel;

        public FormSetIP()
        {
            InitializeComponent();
            // Items 0 to 254 are added as text, so the item at index N shows N.
            for (int i = 0; i < 255; i++)
            {
                comboBoxIP.Items.Add(i.ToString());
            }
            // The default third octet is 1.
            comboBoxIP.SelectedIndex = 1;
        }

        private void InitializeComponent()
        {
            this.labelIP = new Label();
            this.comboBoxIP = new ComboBox();
            this.ipControl = new IPControl();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelIP.Location = new Point(12, 15);
            this.labelIP.Size = new Size(90, 20);
            this.labelIP.Text = "IP网段(第三段)";
            this.comboBoxIP.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxIP.Location = new Point(108, 12);
            this.comboBoxIP.Name = "comboBoxIP";
            this.comboBoxIP.Size = new Size(80, 20);
            this.ipControl.Location = new Point(12, 42);
            this.ipControl.Name = "ipControl";
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(108, 236);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.Text = "确定";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(189, 236);
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Text = "取消";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(280, 270);
            this.Controls.Add(this.labelIP);
            this.Controls.Add(this.comboBoxIP);
            this.Controls.Add(this.ipControl);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "统一分配IP";
            this.ResumeLayout(false);
        }
    }
}

namespace LordeTro.Forms
{
    /// <summary>
    /// Inputs for a device's network settings.
    /// </summary>
    public class IPControl : UserControl
    {
        /// <summary>
        /// In order: IP, mask, gateway, primary DNS and secondary DNS; NetInfo reads them by these
        /// indexes.
        /// </summary>
        private TextBox[] _boxes = new TextBox[5];
        private CheckBox _dhcp = new CheckBox();
        private CheckBox _dns = new CheckBox();

        public IPControl()
        {
            string[] names = { "IP地址", "子网掩码", "网关", "首选DNS", "备用DNS" };
            string[] values = { "192.168.1.100", "255.255.255.0", "192.168.1.1", "", "" };
            for (int i = 0; i < names.Length; i++)
            {
                Controls.Add(new Label { Text = names[i], Location = new Point(0, 3 + i * 28), Size = new Size(90, 20) });
                // Rows are 28 pixels apart, with labels 3 pixels lower to line up with the boxes;
                // the fifth row sits at y 112.
                _boxes[i] = new TextBox { Text = values[i], Location = new Point(96, i * 28), Size = new Size(150, 21) };
                Controls.Add(_boxes[i]);
            }
            _dhcp.Text = "动态IP(DHCP)";
            _dhcp.Location = new Point(0, 142);
            _dhcp.Size = new Size(120, 20);
            _dns.Text = "手动DNS";
            _dns.Location = new Point(126, 142);
            _dns.Size = new Size(120, 20);
            Controls.Add(_dhcp);
            Controls.Add(_dns);
            Size = new Size(250, 170);
        }

        public LordeTroInfo NetInfo
        {
            get
            {
                // Builds a new LordeTroInfo on each read from the current texts, passed on as
                // typed, and maps each checked box to 1 and each unchecked box to 0.
                return new LordeTroInfo
                {
                    ip = _boxes[0].Text,
                    mask = _boxes[1].Text,
                    gateway = _boxes[2].Text,
                    fdns = _boxes[3].Text,
                    sdns = _boxes[4].Text,
                    dhcp = _dhcp.Checked ? 1 : 0,
                    dnsstat = _dns.Checked ? 1 : 0
                };
            }
        }
    }
}
