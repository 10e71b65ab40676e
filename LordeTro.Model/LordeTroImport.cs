/*
 * Wraps the native qv_net.dll library for login, stream start and stop, and P2P configuration.
 * Each wrapper copies its managed struct into AllocHGlobal memory and passes pointers to the cdecl
 * export. Where results are needed, it reads them back, then frees the memory before returning, so
 * the native side cannot use these pointers after the call.
 */
using System;
using System.Runtime.InteropServices;

namespace LordeTro.Model
{
   public class LordeTroImport
   {
      [DllImport("qv_net.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern Int32 qv_net_default_param(IntPtr ptr);
      [DllImport("qv_net.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern Int32 qv_net_login(IntPtr ptr, IntPtr handle);
      [DllImport("qv_net.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern Int32 qv_net_start_stream(IntPtr ptr, IntPtr handle);

      [DllImport("qv_net.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern IntPtr qv_net_start_video_stream(IntPtr ptr);
      [DllImport("qv_net.dll", EntryPoint = "qv_net_stop_video_stream", CallingConvention = CallingConvention.Cdecl)]
      public static extern Int32 StopVideoStream(IntPtr ptr);

      [DllImport("qv_net.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern Int32 qv_net_set_config(IntPtr ptr, int cmd, IntPtr data, int size);
      [DllImport("qv_net.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern Int32 qv_net_get_config(IntPtr ptr, int cmd, IntPtr data, int size);

      public static int DefaultParam(ref qv_login_param_t param)
      {
         // The struct is sent and then read back from the same buffer, so param returns holding
         // whatever defaults the native call wrote.
         Int32 len = Marshal.SizeOf(param);
         IntPtr ptrParam = Marshal.AllocHGlobal(len);
         Marshal.StructureToPtr(param, ptrParam, false);
         int ret = qv_net_default_param(ptrParam);
         param = (qv_login_param_t)Marshal.PtrToStructure(ptrParam, typeof(qv_login_param_t));
         Marshal.FreeHGlobal(ptrParam);
         return ret;
      }
      public static int Login(qv_login_param_t param, ref int handle)
      {
         Int32 len = Marshal.SizeOf(param);
         IntPtr ptrParam = Marshal.AllocHGlobal(len);
         Marshal.StructureToPtr(param, ptrParam, false);
         // Four bytes receive the native 32-bit handle, which is copied into handle before the
         // buffer is freed.
         IntPtr ptrHandle = Marshal.AllocHGlobal(4);
         int ret = qv_net_login(ptrParam, ptrHandle);
         handle = Marshal.ReadInt32(ptrHandle);
         Marshal.FreeHGlobal(ptrParam);
         Marshal.FreeHGlobal(ptrHandle);
         return ret;
      }
      public static int StartStream(qv_stream_param_t param, ref int handle)
      {
         Int32 len = Marshal.SizeOf(param);
         IntPtr ptrParam = Marshal.AllocHGlobal(len);
         Marshal.StructureToPtr(param, ptrParam, false);
         IntPtr ptrHandle = Marshal.AllocHGlobal(4);
         int ret = qv_net_start_stream(ptrParam, ptrHandle);
         handle = Marshal.ReadInt32(ptrHandle);
         Marshal.FreeHGlobal(ptrParam);
         Marshal.FreeHGlobal(ptrHandle);
         return ret;
      }
      /// <summary>
      /// Unlike Login and StartStream, this returns the native context pointer itself; pass it to
      /// StopVideoStream to end the stream.
      /// </summary>
      public static IntPtr StartVideoStream(qv_video_stream_param_t param)
      {
         Int32 len = Marshal.SizeOf(param);
         IntPtr ptrParam = Marshal.AllocHGlobal(len);
         Marshal.StructureToPtr(param, ptrParam, false);
         // The callback delegate inside param is marshalled as a function pointer; LordeTroNode
         // keeps the struct in a field, so the delegate stays reachable while the stream runs.
         IntPtr ptrHandle = qv_net_start_video_stream(ptrParam);
         Marshal.FreeHGlobal(ptrParam);
         return ptrHandle;
      }

      public static int SetP2PConfig(qv_login_param_t login, String param)
      {
         p2p_config_t p2p = new p2p_config_t();
         Int32 size = Marshal.SizeOf(p2p);
         // The struct carries its own length, and the same value is passed as the size argument.
         p2p.size = size;
         p2p.param = param;
         p2p.bSaveFlash = 1;
         IntPtr ptrP2P = Marshal.AllocHGlobal(size);
         Marshal.StructureToPtr(p2p, ptrP2P, false);

         size = Marshal.SizeOf(login);
         IntPtr ptrLogin = Marshal.AllocHGlobal(size);
         Marshal.StructureToPtr(login, ptrLogin, false);
         // The native return code is passed back unchanged.
         int ret = qv_net_set_config(ptrLogin, 306, ptrP2P, p2p.size);
         Marshal.FreeHGlobal(ptrLogin);
         Marshal.FreeHGlobal(ptrP2P);
         return ret;
      }
      public static String GetP2PConfig(qv_login_param_t login)
      {
         p2p_config_t p2p = new p2p_config_t();
         Int32 size = Marshal.SizeOf(p2p);
         p2p.size = size;
         IntPtr ptrP2P = Marshal.AllocHGlobal(size);
         Marshal.StructureToPtr(p2p, ptrP2P, false);

         size = Marshal.SizeOf(login);
         IntPtr ptrLogin = Marshal.AllocHGlobal(size);
         Marshal.StructureToPtr(login, ptrLogin, false);
         // The return code is ignored, so the string read back from the buffer is returned whether
         // or not the call succeeded.
         qv_net_get_config(ptrLogin, 0x10000132, ptrP2P, p2p.size);
         p2p = (p2p_config_t)Marshal.PtrToStructure(ptrP2P, typeof(p2p_config_t));
         string str = p2p.param;
         Marshal.FreeHGlobal(ptrLogin);
         Marshal.FreeHGlobal(ptrP2P);
         return str;
      }
   }
}
