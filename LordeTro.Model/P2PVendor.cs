/*
 * Loads the P2P vendor list from P2P.xml on first use and caches it statically, with an empty
 * entry under Resources.NOP2P added first. ByVendorName also loads the chosen vendor's ID file
 * into the shared IDs dictionary, reloading only when the vendor name changes. The two converters
 * feed these lists to a property editor: vendor names as the only allowed choices, and IDs as
 * suggestions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.ComponentModel;

namespace LordeTro.Model
{
   public class P2PVendor
   {
      /// <summary>
      /// Holds the IDs of the vendor last chosen through ByVendorName; the same instance is cleared
      /// and refilled, so any held reference sees each reload.
      /// </summary>
      private static Dictionary<string, string> _p2p_id = new Dictionary<string, string>();
      private static string _vendor;
      public string name { get; set; }
      public string tran_name { get; set; }
      public string id_file { get; set; }
      public string server { get; set; }

      static private Dictionary<string, P2PVendor> _vendors;
      public static Dictionary<string, P2PVendor> Vendors
      {
         get
         {
            loadP2PVendor();
            return _vendors;
         }
      }
      private static void loadP2PVendor()
      {
         if (_vendors != null)
         {
            return;
         }
         // The list is kept only once the whole file has been read, so a failed read is tried
         // again on the next call.
         var vendors = new Dictionary<string, P2PVendor>();
         vendors[Resources.NOP2P] = new P2PVendor();
         XmlDocument doc = new XmlDocument();
         doc.XmlResolver = null;
         // Read from the current working directory. Each child element needs name, execute and
         // id_file attributes or a NullReferenceException stops the load; server is optional.
         doc.Load("P2P.xml");
         XmlNode root = doc.DocumentElement;
         foreach (XmlNode node in root.ChildNodes)
         {
            P2PVendor vendor = new P2PVendor();
            vendor.name = node.Attributes["name"].Value;
            vendor.tran_name = node.Attributes["execute"].Value;
            vendor.id_file = node.Attributes["id_file"].Value;
            if (node.Attributes["server"] != null)
            {
               vendor.server = node.Attributes["server"].Value;
            }
            // A later element with the same name replaces an earlier one, the NOP2P entry
            // included.
            vendors[vendor.name] = vendor;
         }
         _vendors = vendors;
      }
      public static string NoP2P()
      {
         return Resources.NOP2P;
      }

      public static P2PVendor ByVendorName(string vendor)
      {
         loadP2PVendor();
         // _vendor is recorded before the lookup, so an unknown name throws KeyNotFoundException
         // here and again on the next call. For the NOP2P entry, id_file is null, File.Exists
         // returns false and IDs ends up empty.
         if (!vendor.Equals(_vendor))
         {
            _vendor = vendor;
            loadID(_vendors[vendor].id_file);
         }
         return _vendors[vendor];
      }
      public static P2PVendor ByTranName(string name)
      {
         loadP2PVendor();
         foreach (P2PVendor p in _vendors.Values)
         {
            if (p.tran_name == name)
            {
               return p;
            }
         }
         // A name matching no vendor gets the NOP2P entry.
         return _vendors[Resources.NOP2P];
      }
      public static Dictionary<string, string> IDs
      {
         get
         {
            return _p2p_id;
         }
      }
      private static void loadID(string fileName)
      {
         _p2p_id.Clear();
         if (!File.Exists(fileName))
         {
            return;
         }
         StreamReader reader = new StreamReader(fileName);

         // Each line is key,value: fields after the second are ignored, a line without a comma
         // gets an empty value, and a repeated key keeps its last value.
         while (!reader.EndOfStream)
         {
            string str = reader.ReadLine();
            string[] subs = str.Split(',');
            string key = subs[0];
            string value = "";
            if (subs.Count() > 1)
            {
               value = subs[1];
            }
            _p2p_id[key] = value;
         }
         reader.Close();
      }
   }
   public class P2PVendorConverter : System.ComponentModel.StringConverter
   {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      {
         return true;
      }

      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
         return true;
      }

      public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
         return new TypeConverter.StandardValuesCollection(P2PVendor.Vendors.Keys.ToArray());
      }
   }
   public class P2PIDConverter : System.ComponentModel.StringConverter
   {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      {
         return true;
      }

      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
         // Not exclusive, so a value typed outside the list is accepted; the list stays empty
         // until ByVendorName has loaded an ID file.
         return false;
      }

      public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
         return new TypeConverter.StandardValuesCollection(P2PVendor.IDs.Keys.ToArray());
      }
   }
}
