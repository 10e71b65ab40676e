/*
 * Declares the types passed to and from the native SDKs, plus the network settings object that
 * IPControl fills. The structs use sequential layout so their fields follow the native order. Each
 * ByValTStr string becomes a fixed inline char buffer of SizeConst bytes and is cut to fit.
 */
using System;
using System.Runtime.InteropServices;

namespace LordeTro.Model
{
   /// <summary>
   /// Stream data from the NVR SDK, called on the SDK's own thread.
   /// </summary>
   [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
   public delegate int QV_ON_STREAM_CALLBACK(uint u32ChnHandle, uint u32DataType, IntPtr data, uint u32Length, ulong u64TimeStamp, IntPtr pStreamInfo, IntPtr pUserData);

   public delegate void ON_VIDEO_STREAM_CALLBACK(IntPtr data, uint length, ulong timestamp);

   [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
   public struct qv_login_param_t
   {
      /// <summary>
      /// 64 bytes inline for the host and 32 each for user name and password, then the port as a
      /// 32-bit int.
      /// </summary>
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string host;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string username;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string password;
      public int port;
   }

   [StructLayout(LayoutKind.Sequential)]
   public struct qv_stream_param_t
   {
      public int channel;
      public int stream_type;
   }

   [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
   public struct qv_video_stream_param_t
   {
      /// <summary>
      /// Marshalled as a native function pointer; the delegate must stay referenced in managed code
      /// for as long as the SDK may call it.
      /// </summary>
      public QV_ON_STREAM_CALLBACK callback;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string host;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string username;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string password;
      public int port;
      public int s32ConnectTimeout;
   }

   [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
   public struct p2p_config_t
   {
      public int size;
      [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)] public string param;
      public int bSaveFlash;
   }

   /// <summary>
   /// Network settings sent to a camera through its web interface.
   /// </summary>
   public class LordeTroInfo
   {
      public string ip { get; set; }
      public string mask { get; set; }
      public string gateway { get; set; }
      /// <summary>
      /// 1 for DHCP, 0 for a static address.
      /// </summary>
      public int dhcp { get; set; }
      /// <summary>
      /// 1 when IPControl's manual DNS box is checked, 0 otherwise.
      /// </summary>
      public int dnsstat { get; set; }
      public string fdns { get; set; }
      public string sdns { get; set; }
   }

   internal static class Resources
   {
      internal const string NOP2P = "请选择P2P参数配置文件!";
   }
}
