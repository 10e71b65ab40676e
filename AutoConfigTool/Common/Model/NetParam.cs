using System.ComponentModel;
using LordeTro.Model;

namespace AutoConfigTool.Common.Model
{
    /// <summary>
    /// A camera's network settings as shown in the parameter grid.
    /// </summary>
    public class NetParam
    {
        private int _ipType;
        private int _dnsType;

        public string ip { get; set; }
        public string mask { get; set; }
        public string gateway { get; set; }
        public string fdns { get; set; }
        public string sdns { get; set; }
        public string mac { get; set; }

        /// <summary>
        /// The IP type as IPModeConverter shows it: 静态IP (0) or 动态IP (1).
        /// </summary>
        [TypeConverter(typeof(IPModeConverter))]
        public string IPMode
        {
            get { return (string)_ipModes[_ipType]; }
            set { _ipType = value == (string)_ipModes[1] ? 1 : 0; }
        }

        private static readonly TypeConverter.StandardValuesCollection _ipModes = new IPModeConverter().GetStandardValues(null);

        /// <summary>
        /// Manual DNS servers (1) instead of DNS from DHCP (0).
        /// </summary>
        public bool ManualDNS
        {
            get { return _dnsType == 1; }
            set { _dnsType = value ? 1 : 0; }
        }

        public void SetIPType(int type) { _ipType = type; }
        public int GetIPType() { return _ipType; }
        public void SetDNSType(int type) { _dnsType = type; }
        public int GetDNSType() { return _dnsType; }
    }
}
