/*
 * Uploads a file to a camera. A subclass calls Post with an address and a CGI name, and Post
 * starts a background thread that sends the file as a multipart form POST and raises Progress as
 * it goes. Subscribers are called on that worker thread with the session's ID, so UI handlers must
 * marshal to their own thread.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace LordeTro.Model
{
   /// <summary>
   /// total 0 reports a failure; step == total reports the end.
   /// </summary>
   public delegate void OnProgress(string id, int total, int step);

   /// <summary>
   /// Sends a file to a camera's CGI on port 80 on a background thread, reporting progress.
   /// </summary>
   public abstract class FileSession
   {
      private OnProgress _progress;
      public string ID { get; set; }
      public event OnProgress Progress { add { _progress += value; } remove { _progress -= value; } }

      protected void Post(string ip, string cgi, string fileName)
      {
         Thread thread = new Thread(() => send(string.Format("http://{0}/web/cgi-bin/hi3510/{1}", ip, cgi), fileName));
         // A background thread does not keep the program running after the main window closes.
         thread.IsBackground = true;
         thread.Start();
      }

      private void send(string url, string fileName)
      {
         try
         {
            byte[] data = File.ReadAllBytes(fileName);
            // The current tick count in hex, behind four dashes, separates the parts.
            string boundary = "----" + DateTime.Now.Ticks.ToString("x");
            byte[] head = Encoding.ASCII.GetBytes(string.Format(
               "--{0}\r\nContent-Disposition: form-data; name=\"file\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n",
               boundary, Path.GetFileName(fileName)));
            byte[] tail = Encoding.ASCII.GetBytes(string.Format("\r\n--{0}--\r\n", boundary));
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.Timeout = 30000;
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            // Set in advance, so it has to be the exact sum of the header part, the file and the
            // closing boundary.
            request.ContentLength = head.Length + data.Length + tail.Length;
            using (Stream stream = request.GetRequestStream())
            {
               stream.Write(head, 0, head.Length);
               for (int sent = 0; sent < data.Length; )
               {
                  // Data goes in 64 KiB chunks, with progress after each chunk but the last. A
                  // 150000-byte file reports 65536 and 131072 here, then 150000 once the reply has
                  // been read.
                  int size = Math.Min(64 * 1024, data.Length - sent);
                  stream.Write(data, sent, size);
                  sent += size;
                  if (sent < data.Length)
                  {
                     report(data.Length, sent);
                  }
               }
               stream.Write(tail, 0, tail.Length);
            }
            using (WebResponse response = request.GetResponse())
            {
               // The reply is read through but not used; getting it without an exception is what
               // counts.
               new StreamReader(response.GetResponseStream()).ReadToEnd();
            }
            report(data.Length, data.Length);
         }
         catch (Exception)
         {
            // Any failure, from reading the file to the 30-second timeout or an HTTP error status,
            // ends with total 0.
            report(0, 0);
         }
      }

      private void report(int total, int step)
      {
         if (_progress != null)
         {
            _progress(ID, total, step);
         }
      }
   }

   /// <summary>
   /// Firmware upgrade.
   /// </summary>
   public class UpgradeSession : FileSession
   {
      public void Upgrade(string ip, string fileName)
      {
         Post(ip, "upgrade.cgi", fileName);
      }
   }

   /// <summary>
   /// Restores an image-parameter file.
   /// </summary>
   public class RestoreSession : FileSession
   {
      public void Restore(string ip, string fileName)
      {
         Post(ip, "restore.cgi", fileName);
      }
   }
}
