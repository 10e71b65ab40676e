/*
 * Holds peer-to-peer connection settings for property-grid editing: assigning P2P looks up the
 * vendor and fills Server, and assigning ID fills Password from P2PVendor.IDs when that ID is
 * listed. SetVendorName and SetId store values without these lookups. A static loader fills a
 * shared dictionary from an "id,password" file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ComponentModel;
using LordeTro;
using LordeTro.Forms;
using LordeTro.Model;

namespace AutoConfigTool
{
    public class P2PParam : GlobalizedObject
    {
        private string _vendor_name;
        private P2PVendor _vendor = null;

        [TypeConverter(typeof(P2PVendorConverter))]
        public string P2P
        {
            get { return _vendor_name; }
            set 
            {
                _vendor_name = value;
                // GetTranName reads the vendor cached here, so P2P must have been assigned first;
                // SetVendorName alone does not change it.
                _vendor = P2PVendor.ByVendorName(value);
                Server = _vendor.server;
            }
        }

        public void SetVendorName(string name) 
        {
            _vendor_name = name;
        }

        private string _id;
        [TypeConverter(typeof(P2PIDConverter))]
        public string ID
        {
            get {
                if(_id != null)
                {
                    // The getter trims on each read, so the lookup below uses the trimmed value: "
                    // abc " matches key "abc".
                    _id = _id.Trim();
                }
                return _id; }
            set { 
                _id = value;
                if (P2PVendor.IDs.ContainsKey(ID))
                {
                    Password = P2PVendor.IDs[ID];
                }
            }
        }

        /// <summary>
        /// Stores the ID without filling Password.
        /// </summary>
        public void SetId(string id) 
        {
            _id = id;
        }
        
        public string GetTranName()
        {
            return _vendor.tran_name;
        }

        [GlobalizedCategory("Required")]
        public string Password
        {
            get;
            set;
        }

        [GlobalizedCategory("Required")]
        public string Server
        {
            get;
            set;
        }

        [GlobalizedCategory("Required")]
        public string ExtInfo
        {
            get;
            set;
        }

        public string DeviceVendor
        {
            get;
            set;
        }

        public string ExtParam1
        {
            get;
            set;
        }

        public static Dictionary<string, string> _p2p_id = new Dictionary<string, string>();

        private static void loadID(string fileName)
        {
            // Cleared first, so a missing file leaves the dictionary empty.
            _p2p_id.Clear();
            if (File.Exists(fileName))
            {
                StreamReader sr = new StreamReader(fileName);
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    // The first field is the ID and the second the password; "cam1" with no comma
                    // gets "". A later line with the same ID overwrites the earlier one.
                    string[] list = line.Split(',');

                    string id = list[0];
                    string password = "";
                    if (list.Count() > 1)
                    {
                        password = list[1]; //pwd
                    }
                    _p2p_id[id] = password;
                }
                sr.Close();
            }
        }
    }
}
