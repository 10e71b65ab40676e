/*
 * Keeps a singleton table of devices reported by QVSearchImport. Update copies each current search
 * result into a DataTable, one row per device ID: existing rows are updated in place, and new ones
 * are numbered in SN order. The table's columns come from the first new device's fields, so the
 * table is built at that point rather than up front. Clear resets the counter and row index, so
 * the next Update rebuilds the table; Info and DeviceRow look up results by device ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Tellazo.Common;

namespace LordeTro.Model
{
   public class DeviceInfoModel
   {
      DataTable _data;
      int _count;
      /// <summary>
      /// Maps each device ID to its row, so a repeated search result updates that row instead of
      /// adding a duplicate.
      /// </summary>
      Dictionary<string, DataRow> _records = new Dictionary<string, DataRow>();
      Dictionary<string, device_info_t> _infos = new Dictionary<string, device_info_t>();
      #region
      private DeviceInfoModel()
      {
      }
      public static DeviceInfoModel Instance
      {
         get
         {
            return Singleton<DeviceInfoModel>.Instance;
         }
      }
      #endregion
      public void StartSearch()
      {
         QVSearchImport.Start();
      }
      public void Clear()
      {
         _count = 0;
         _records.Clear();
         QVSearchImport.Clear();
      }
      private void createTable(Dictionary<string, object> dic)
      {
         _data = new DataTable();
         // These three columns hold empty strings, so they become string columns; dic is the first
         // device's dictionary, so that row also gets them set to empty.
         dic["StartTime"] = "";
         dic["HardVersion"] = "";
         dic["TotalHour"] = "";

         object val;
         foreach (KeyValuePair<string, object> m in dic)
         {
            val = m.Value;
            if (val != null)
            {
               // Column type is taken from the first device's value, and a later value that can't
               // be converted to it makes the row assignment throw; a null value gives a string
               // column.
               _data.Columns.Add(m.Key, val.GetType());
            }
            else
            {
               _data.Columns.Add(m.Key);
            }
         }
      }
      public int Update()
      {
         int count = QVSearchImport.Count();
         // A negative count is treated as failure and returns 0; otherwise 1 is returned, even
         // when no device was found.
         if (count < 0)
         {
            return 0;
         }
         for (int i = 0; i < count; i++)
         {
            device_info_t info = QVSearchImport.Info(i);
            Dictionary<string, object> dic = Tellazo.Common.Convert.ToDictionary(info.info);
            dic["Status"] = info.StatusStr();
            DataRow row;
            bool add_new = false;
            string id = info.info.aszDevID;
            _infos[id] = info;
            if (_records.ContainsKey(id))
            {
               row = _records[id];
            }
            else
            {
               _count += 1;
               dic["SN"] = _count.ToString();
               // The first new device after construction or Clear creates the table, replacing any
               // earlier one.
               if (_count == 1)
               {
                  createTable(dic);
               }
               row = _data.NewRow();
               add_new = true;
            }
            foreach (KeyValuePair<string, object> m in dic)
            {
               row[m.Key] = m.Value;
            }
            if (add_new)
            {
               _data.Rows.Add(row);
               _records[info.info.aszDevID] = row;
            }
         }
         return 1;
      }
      public DataTable Data
      {
         get
         {
            return _data;
         }
      }
      public DataRow DeviceRow(string id)
      {
          // Throws KeyNotFoundException for an ID that Update has not yet seen.
          return _records[id];
      }
      public device_info_t Info(string id)
      {
          if (_infos.ContainsKey(id))
          {
              return _infos[id];
          }
          // An unknown ID gets a default-constructed device_info_t rather than an exception.
          return new device_info_t();
      }
   }
}
