using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LordeTro.Model
{
   /// <summary>
   /// One device as the search SDK reports it. Its public fields become the device list's
   /// columns.
   /// </summary>
   [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
   public struct qv_device_t
   {
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string aszDevID;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string aszIP;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string aszDevMDL;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string aszMAC;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string aszMASK;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string aszGTW;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string aszSwVersion;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string aszDevName;
   }

   [StructLayout(LayoutKind.Sequential)]
   public struct device_info_t
   {
      public qv_device_t info;
      /// <summary>
      /// 1 when the last search found the device.
      /// </summary>
      public int status;
      /// <summary>
      /// Searches that found the device since it was first listed.
      /// </summary>
      public int find_count;

      public string StatusStr()
      {
         return status == 1 ? "在线" : "离线";
      }
   }

   /// <summary>
   /// The device-search SDK: searches the LAN, lists what answered, and sends configuration
   /// commands to a device by its ID.
   /// </summary>
   public static class QVSearchImport
   {
      [DllImport("qv_search.dll", EntryPoint = "qv_search_start", CallingConvention = CallingConvention.Cdecl)]
      public static extern int Start();
      [DllImport("qv_search.dll", EntryPoint = "qv_search_clear", CallingConvention = CallingConvention.Cdecl)]
      public static extern void Clear();
      [DllImport("qv_search.dll", EntryPoint = "qv_search_count", CallingConvention = CallingConvention.Cdecl)]
      public static extern int Count();
      [DllImport("qv_search.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern int qv_search_info(int index, out device_info_t info);
      /// <summary>
      /// 0 when the command was sent, 1 when it failed (unknown ID).
      /// </summary>
      [DllImport("qv_search.dll", EntryPoint = "qv_search_modify", CallingConvention = CallingConvention.Cdecl)]
      public static extern int Modify(string id, string cmd);
      /// <summary>
      /// 0 when the reply to the last Modify is ready, 1 when it failed, anything else while it
      /// is pending.
      /// </summary>
      [DllImport("qv_search.dll", EntryPoint = "qv_search_modify_code", CallingConvention = CallingConvention.Cdecl)]
      public static extern int ModifyCode();
      [DllImport("qv_search.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern int qv_search_modify_result(StringBuilder buffer, int size);

      public static device_info_t Info(int index)
      {
         device_info_t info;
         qv_search_info(index, out info);
         return info;
      }

      public static string ModifyResult()
      {
         StringBuilder buffer = new StringBuilder(8192);
         qv_search_modify_result(buffer, buffer.Capacity);
         return buffer.ToString();
      }
   }
}
