/*
 * Reflection-based conversions between objects, string-keyed dictionaries and DataTables, plus
 * property-by-property copying between objects. Every member is read through the static type
 * argument T, not the runtime type of the instance, so members added only by a derived class are
 * left out. The dictionary forms act as a loose record format: objects are flattened into
 * dictionaries, dictionaries can be given extra keys in place, and then either rebuilt into
 * objects or turned into DataTable rows. No state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Data;

namespace Tellazo.Common
{
    /// <summary>
    /// Converter, from types to types
    /// </summary>
    public class Convert
    {
        /// <summary>
        /// Reads public instance properties first, then public fields, into one dictionary keyed by
        /// member name.
        /// </summary>
        public static Dictionary<string, object> ToDictionary<T>(T record)
        {
            Dictionary<string, object> row = new Dictionary<string, object>();
            Type type = typeof(T);
            foreach (var propInfo in type.GetProperties())
            {
                row[propInfo.Name] = propInfo.GetValue(record, null);
            }

            foreach (var fieldInfo in type.GetFields())
            {
                row[fieldInfo.Name] = fieldInfo.GetValue(record);
            }

            return row;
        }

        /// <summary>
        /// Unlike the single-record overload, only properties are read here; public fields are
        /// skipped.
        /// </summary>
        public static List<Dictionary<string, object>> ToDictionary<T>(IEnumerable<T> list)
        {
            List<Dictionary<string, object>> expando = new List<Dictionary<string, object>>();
            if (list.Count() == 0)
                return expando;

            foreach (var record in list)
            {
                Dictionary<string, object> row = new Dictionary<string, object>();
                Type type = typeof(T);
                foreach (var propInfo in type.GetProperties())
                {
                    row[propInfo.Name] = propInfo.GetValue(record, null);
                }
                expando.Add(row);
            }

            return expando;
        }

        /// <summary>
        /// T needs a public parameterless constructor. Only keys matching a writable property name
        /// are used; other keys are ignored, and properties with no key keep their defaults.
        /// </summary>
        public static List<T> ToObject<T>(IEnumerable<Dictionary<string, object>> list) 
        {
            List<T> entity = new List<T>();
            if (list.Count() == 0)
                return entity;

            foreach (var item in list)
            {
                Type type = typeof(T);
                T obj = (T)Activator.CreateInstance(type);
                foreach (var propInfo in type.GetProperties())
                {
                    if (propInfo.CanWrite && item.ContainsKey(propInfo.Name))
                    {
                        // SetValue throws if the stored value's type is not assignable to the
                        // property type, for example a long stored for an int property.
                        propInfo.SetValue(obj, item[propInfo.Name], null);
                    }
                }

                entity.Add(obj);
            }

            return entity;
        }

        /// <summary>
        /// Same rule as the list overload, applied to one dictionary.
        /// </summary>
        public static T ToObject<T>(Dictionary<string, object> dic)
        {
            Type type = typeof(T);
            T obj = (T)Activator.CreateInstance(type);
            foreach (var propInfo in type.GetProperties())
            {
                if (propInfo.CanWrite && dic.ContainsKey(propInfo.Name))
                {
                    propInfo.SetValue(obj, dic[propInfo.Name], null);
                }
            }

            return obj;
        }

        /// <summary>
        /// Changes each dictionary in place and replaces any existing key; every item gets the same
        /// val instance.
        /// </summary>
        public static void AddField(string fieldName, object val, IEnumerable<Dictionary<string, object>> list) 
        {
            foreach (var item in list)
            {
                item[fieldName] = val;
            }
        }

        /// <summary>
        /// Each pair is written into every dictionary, replacing keys that already exist.
        /// </summary>
        public static void AddFields(Dictionary<string, object> pair, IEnumerable<Dictionary<string, object>> list) 
        { 
            foreach (var item in list)
            {
                foreach (var pa in pair) 
                {
                    item[pa.Key] = pa.Value;
                }
            }
        }

        /// <summary>
        /// The schema comes from the first dictionary only.
        /// </summary>
        public static DataTable ToDataTable(IEnumerable<Dictionary<string, object>> list)
        {
            DataTable dt = new DataTable();
            if (list.Count() == 0)
                return dt;

            // Keys that appear only in later dictionaries get no column and are dropped.
            Dictionary<string, object> fields = list.ElementAt(0);
            foreach (var pa in fields)
            {
                var data = pa.Value;
                // A column is typed from the first value's runtime type; a null first value gives
                // a string column. For example, first item {Id=1, Name=null} gives an Int32 Id
                // column and a string Name column.
                if (data != null)
                {
                    dt.Columns.Add(pa.Key, data.GetType());
                }
                else
                {
                    dt.Columns.Add(pa.Key);
                }
            }

            foreach (var item in list)
            {
                var dr = dt.NewRow();
                foreach (var pa in item)
                {
                    if (fields.Keys.Contains(pa.Key))
                    {
                        // A later value of another type must be convertible to the column type,
                        // otherwise the row assignment throws.
                        dr[pa.Key] = pa.Value ?? DBNull.Value;
                    }
                }
                dt.Rows.Add(dr);
            }

            return dt;
        }

        /// <summary>
        /// The column types come from the first record's property values, using the same null rule
        /// as the dictionary overload.
        /// </summary>
        public static DataTable ToDataTable<T>(IEnumerable<T> list) 
        {
            DataTable dt = new DataTable();
            if (list.Count() == 0)
                return dt;

            T record = list.ElementAt(0);
            Type type = typeof(T);
            foreach (var propInfo in type.GetProperties())
            {
                var data = propInfo.GetValue(record, null);
                if (data != null)
                {
                    dt.Columns.Add(propInfo.Name, data.GetType());
                }
                else
                {                    
                    dt.Columns.Add(propInfo.Name);
                }
            }

            foreach (var item in list)
            {
                var dr = dt.NewRow();
                foreach (var propInfo in type.GetProperties()) 
                {
                    // A null value is stored as DBNull, which a DataRow takes in any column.
                    dr[propInfo.Name] = propInfo.GetValue(item, null) ?? DBNull.Value;
                }

                dt.Rows.Add(dr);
            }

            return dt;
        }

        /// <summary>
        /// Properties are matched by name from T to P; P needs a public parameterless constructor.
        /// Values are assigned as they are, so reference-type values end up shared between obj and
        /// the result.
        /// </summary>
        public static P Assign<T, P>(T obj) 
        {
            // 从T到P
             Type tType = typeof(T);
             Type pType = typeof(P);
             var result = Activator.CreateInstance(typeof(P));
             foreach (var propInfo in tType.GetProperties())
             {
                var value = propInfo.GetValue(obj, null);
                var dstPropInfo = pType.GetProperty(propInfo.Name);
                if (dstPropInfo != null && dstPropInfo.CanWrite)
                {
                    dstPropInfo.SetValue(result, value, null);
                }
             }

             return (P)result;
        }

        /// <summary>
        /// Writes every writable property of src onto the existing dst, and dst must not be null.
        /// </summary>
        public static void Assign<T>(T src, T dst) { 
            // 从Src到Dst
            Type tType = typeof(T);
            foreach (var propInfo in tType.GetProperties()) 
            {
                if (propInfo.CanWrite)
                {
                    var value = propInfo.GetValue(src, null);
                    propInfo.SetValue(dst, value, null);
                }
            }
        }
    }
}
