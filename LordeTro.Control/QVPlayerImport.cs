/*
 * Exposes a native video player library's StdCall exports to managed code, identifying each player
 * by an int handle. Initialize yields that handle, which every other call then takes. The two
 * managed wrappers pass their values through unmanaged heap buffers that are freed after each
 * native call.
 */
using System;
using System.Runtime.InteropServices;

namespace LordeTro.Control
{
    class QVPlayerImport
    {
        [DllImport("QVPlayer.dll", EntryPoint = "QV_PLAYER_Initialize", CallingConvention = CallingConvention.StdCall)]
        static private extern int initialize(IntPtr ptr);

        /// <summary>
        /// Allocates a 4-byte unmanaged slot for the native side to write the handle into, copies
        /// it into the ref argument, frees the slot and returns the native result unchanged.
        /// </summary>
        static public int Initialize(ref int handle)
        {
            IntPtr ptr = Marshal.AllocHGlobal(4);

            int ret = initialize(ptr);
            // The handle is read whatever ret reports, so callers should check ret before using
            // it.
            handle = Marshal.ReadInt32(ptr);
            Marshal.FreeHGlobal(ptr);
            return ret;
        }

        [DllImport("QVPlayer.dll", EntryPoint = "QV_PLAYER_Uninitialize", CallingConvention = CallingConvention.StdCall)]
        public static extern int Uninitialize(int handle);

        [DllImport("QVPlayer.dll", EntryPoint = "QV_PLAYER_SetDrawWnd", CallingConvention = CallingConvention.StdCall)]
        public static extern int SetDrawWnd(int handle, int wnd);

        [DllImport("QVPlayer.dll", EntryPoint = "QV_PLAYER_Play", CallingConvention = CallingConvention.StdCall)]
        public static extern int Play(int handle, int wnd);

        [DllImport("QVPlayer.dll", EntryPoint = "QV_PLAYER_InputVideoData", CallingConvention = CallingConvention.StdCall)]
        public static extern int PutData(int handle, IntPtr buf, uint length, ulong ts);

        [DllImport("QVPlayer.dll", EntryPoint = "QV_PLAYER_SetMediaAttr", CallingConvention = CallingConvention.StdCall)]
        static extern int setMediaAttr(int handle, int type, IntPtr attr);

        /// <summary>
        /// The pointer passed to the native call is only valid until that call returns, since the
        /// block is freed immediately afterwards.
        /// </summary>
        public static int SetMediaAttr(int handle, int type, PLAYER_ATTR_VIDEO_STREAM_S attr)
        {
            int size = Marshal.SizeOf(attr);

            IntPtr ptr = Marshal.AllocHGlobal(size);

            // Passing false skips destroying old contents, because the freshly allocated block
            // holds no earlier structure.
            Marshal.StructureToPtr(attr, ptr, false);

            int ret = setMediaAttr(handle, type, ptr);
            
            Marshal.FreeHGlobal(ptr);

            return ret;
        }
    }
}
