/*
 * Manages one connection to a device through LordeTroImport. The constructor loads native default
 * login parameters, Login stores a login handle, and Start opens a live video stream to an address
 * that answers a ping. Frames arrive through the native callback on_stream and are passed on to
 * OnVideoStream subscribers. One stream is held at a time, and Start stops the previous one before
 * opening another.
 */
using System;
using System.Text;
using System.Net.NetworkInformation;

namespace LordeTro.Model
{
   public class LordeTroNode
   {
      private int _handle;
      private int _stream_handle;
      private ON_VIDEO_STREAM_CALLBACK _on_video_stream;
      qv_login_param_t _login_param = new qv_login_param_t();
      qv_stream_param_t _stream_param = new qv_stream_param_t();
      /// <summary>
      /// Held as a field so the callback delegate it carries stays referenced for as long as the
      /// native stream may call it.
      /// </summary>
      qv_video_stream_param_t _video_param = new qv_video_stream_param_t();
      private string _ip;
      IntPtr _video_context = IntPtr.Zero;

      public string UserName { get; set; }
      public string Password { get; set; }

      public event ON_VIDEO_STREAM_CALLBACK OnVideoStream
      {
         add { _on_video_stream += value; }
         remove { _on_video_stream -= value; }
      }
      public LordeTroNode()
      {
         UserName = "admin";
         Password = "admin";
         // Fills _login_param with the native defaults; Login later overwrites only the host.
         LordeTroImport.DefaultParam(ref _login_param);
      }
      public int Login(string ip)
      {
         _login_param.host = ip;
         return LordeTroImport.Login(_login_param, ref _handle);
      }
      private bool check_ip(string ip)
      {
         Ping pingSender = new Ping();
         PingOptions options = new PingOptions();
         options.DontFragment = true;
         string data = "test data abcabc";
         byte[] buffer = Encoding.ASCII.GetBytes(data);
         // The ping waits 120 ms; any status other than Success, a timeout included, counts as
         // unreachable.
         int timeout = 120;
         PingReply reply = pingSender.Send(ip, timeout, buffer, options);
         pingSender.Dispose();
         if (reply.Status == IPStatus.Success)
         {
            return true;
         }
         return false;
      }
      public int Start(string ip)
      {
         // Starting the address already streaming does nothing. Every path returns 0, so callers
         // can't tell whether a stream opened.
         if (ip.Equals(_ip))
         {
            return 0;
         }
         if (!check_ip(ip))
         {
            return 0;
         }
         _ip = ip;
         if (!_video_context.Equals(IntPtr.Zero))
         {
            Stop();
         }
         _video_param.callback = new QV_ON_STREAM_CALLBACK(on_stream);
         _video_param.host = ip;
         _video_param.username = UserName;
         _video_param.password = Password;
         _video_param.port = 80;
         _video_param.s32ConnectTimeout = 50000;
         _video_context = LordeTroImport.StartVideoStream(_video_param);
         return 0;
      }
      public int Stop()
      {
         LordeTroImport.StopVideoStream(_video_context);
         _video_context = IntPtr.Zero;
         // A later Start with the same address opens the stream again.
         _ip = null;
         return 0;
      }
      private int on_stream(uint u32ChnHandle, uint u32DataType, IntPtr data, uint u32Length, ulong u64TimeStamp, IntPtr pStreamInfo, IntPtr pUserData)
      {
         if(_on_video_stream != null)
         {
            // Only data, length and timestamp reach subscribers; the channel, data type, stream
            // info and user data are dropped, and 0 goes back to the native side.
            _on_video_stream(data, u32Length, u64TimeStamp);
         }
         return 0;
      }
   }
}
