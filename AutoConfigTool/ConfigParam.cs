/*
 * Holds one device's settings as properties for a property grid. Assigning P2P looks up the
 * vendor, copies its server and resets Password. Assigning ID overwrites Password when
 * P2PVendor.IDs has that key, so whichever of the two is set last decides the password.
 * GetTranName reads the vendor cached by the P2P setter.
 */
using LordeTro.Model;
using System.ComponentModel;

namespace AutoConfigTool
{
    public class ConfigParam : GlobalizedObject
    {
        /// <summary>
        /// Returning true from GetStandardValuesExclusive makes the grid offer only these two IP
        /// mode strings in a drop-down, not free text.
        /// </summary>
        public class IPModeConverter : StringConverter
        {

            public override bool GetStandardValuesSupported(
            ITypeDescriptorContext context)
            {
                return true;
            }

            public override bool GetStandardValuesExclusive(
            ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(
            ITypeDescriptorContext context)
            {
                string[] ipModes = new string[]{"固定","递增"};

                return new StandardValuesCollection(ipModes);
            }
        }

        #region 参数
        private string _vendor = "DEMOVENDOR";
        public string vendor { get { return _vendor; } set { _vendor = value; } }

        private int _start_sn = 1;
        public int start_sn { get { return _start_sn; } set { _start_sn = value; } }

        private int _sn_length = 6;
        public int SNLength { get { return _sn_length; } set { _sn_length = value; } }


        private string _ip_begin = "192.168.0.136";
        public string IPBegin { get { return _ip_begin; } set { _ip_begin = value; } }

        private string _ip_end = "192.168.0.136";
        public string IPEnd { get { return _ip_end; } set { _ip_end = value; } }
       
        private string _mask = "255.255.255.0";
        /// <summary>
        /// DefaultValue matches the field initializer, so the grid treats this value as unchanged
        /// and can reset to it; the IP range fields have no such attribute.
        /// </summary>
        [DefaultValue("255.255.255.0")]
        public string Mask { get { return _mask; } set { _mask = value; } }

        private string _gateway = "192.168.0.1";
        [DefaultValue("192.168.0.1")]
        public string GateWay { get { return _gateway; } set { _gateway = value; } }

        private string _mac = "00:19:21:68:02:41";
        public string MAC { get { return _mac; } set { _mac = value; } }

        private P2PVendor _p2p_vendor;
        private string _vendor_name = Properties.Resources.NOP2P;
        [TypeConverter(typeof(P2PVendorConverter))]
        public string P2P
        {
            get { return _vendor_name; }
            set
            {
                _vendor_name = value;
                // The vendor is cached here so GetTranName can later read its tran_name without
                // another lookup.
                _p2p_vendor = P2PVendor.ByVendorName(value);
                Server = _p2p_vendor.server;
                // Every vendor change resets Password, discarding one taken from an earlier ID
                // assignment; setting ID after P2P keeps the ID's password.
                Password = "888888";
            }
        }

        private string _p2p_id;
        [TypeConverter(typeof(P2PIDConverter))]
        public string ID
        {
            get { return _p2p_id; }
            set
            {
                _p2p_id = value;
                // The null check runs first so ContainsKey never sees a null key; an ID not in the
                // table leaves Password as it was.
                if (value != null && P2PVendor.IDs.ContainsKey(_p2p_id) )
                {
                    Password = P2PVendor.IDs[_p2p_id];
                }
            }
        }

        public string Password { get; set; }

        public string Server { get; set; }

        public string ExtInfo { get; set; }

        public string GetTranName()
        {
            // With no vendor chosen yet it returns an empty string.
            if (_p2p_vendor != null)
            {
                return _p2p_vendor.tran_name;
            }
            return "";
        }
        #endregion
    }

}
