/*
 * Sends HTTP GET commands to a camera's CGI interface to set its clock, network settings and audio
 * volumes, and to read the volumes back. The user name and password sit in static fields shared by
 * every call, so SetUserName and SetPassword must run before the audio methods. Each request has a
 * one-second timeout. The setters close the response and swallow any error, so they report
 * nothing, while the getters go through WebResponse and return 0 when the request fails.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using Tellazo.Common;

namespace LordeTro.Model
{
   public class IPCWebModel
   {
      static string _userName;
      static string _password;
      public static void SetUserName(string name)
      {
         _userName = name;
      }
      public static void SetPassword(string pwd)
      {
         // The password is sent as UTF-8 Base64 with '=', '+' and '/' percent-encoded so they
         // survive in the query string; trailing '=' padding, for example, becomes %3D.
         byte[] bytes = System.Text.Encoding.UTF8.GetBytes(pwd);
         _password = System.Convert.ToBase64String(bytes);
         _password = _password.Replace("=", "%3D").Replace("+", "%2B").Replace("/", "%2F");
      }
      public static void SetTime(string ip)
      {
         // The device receives this machine's local time, with dots between every field.
         string t = DateTime.Now.ToString("yyyy.MM.dd.HH.mm.ss");

         string url = string.Format("http://{0}/web/cgi-bin/hi3510/param.cgi?cmd=setservertime&-time={1}", ip, t);
         HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
         request.Method = "GET";
         request.Timeout = 1000;
         try
         {
            request.GetResponse().Close();
         }
         catch (Exception)
         {
         }
      }
      public static void SetNetInfo(string ip, LordeTroInfo info)
      {
         //http://192.168.16.110/web/cgi-bin/hi3510/param.cgi?cmd=setnetinfo&-ipaddr=192.168.16.111&-netmask=255.255.255.0&-gateway=192.168.16.1&-dhcp=1&-dnsstat=0&-fdnsip=192.168.16.101&-sdnsip=192.168.16.102
         string url = "http://{0}/web/cgi-bin/hi3510/param.cgi?cmd=setnetinfo&-ipaddr={1}&-netmask={2}&-gateway={3}&-dhcp={4}&-dnsstat={5}&-fdnsip={6}&-sdnsip={7}";
          // Values are inserted without escaping, in the order the template's placeholders expect.
          url = string.Format(url, ip, info.ip, info.mask, info.gateway, info.dhcp, info.dnsstat, info.fdns, info.sdns);
          MessageEvent.Message(null, "WebRequest:" + url);
          HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
         request.Method = "GET";
         request.Timeout = 1000;
         try
         {
            request.GetResponse().Close();
         }
         catch (Exception)
         {
         }
      }
      public static void SetAudioInVolume(string ip, int volume)
      {
         //http://192.168.72.110/web/cgi-bin/hi3510/setaudioin.cgi?&-volume=3&-checkname=admin&-checkpasswd=YWRtaW4%3D
         string url = "http://{0}/web/cgi-bin/hi3510/setaudioin.cgi?&-volume={1}&-checkname={2}&-checkpasswd={3}";
         // The logged URL masks the password as *** while the request itself carries the real
         // value.
         string logUrl = string.Format(url, ip, volume, _userName, "***");
         url = string.Format(url, ip, volume, _userName, _password);
         MessageEvent.Message(null,"WebRequest:" + logUrl);
         HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
         request.Method = "GET";
         request.Timeout = 1000;
         try
         {
            request.GetResponse().Close();
         }
         catch (Exception)
         {
         }
      }
      public static void SetAudioOutVolume(string ip, int volume)
      {
         string url = "http://{0}/web/cgi-bin/hi3510/setaudioout.cgi?&-volume={1}&-checkname={2}&-checkpasswd={3}";
         string logUrl = string.Format(url, ip, volume, _userName, "***");
         url = string.Format(url, ip, volume, _userName, _password);
         MessageEvent.Message(null,"WebRequest:" + logUrl);
         HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
         request.Method = "GET";
         request.Timeout = 1000;
         try
         {
            request.GetResponse().Close();
         }
         catch (Exception)
         {
         }
      }

      /// <summary>
      /// Returns the whole response body, or an empty string on any failure, which callers treat as
      /// no answer.
      /// </summary>
      private static string WebResponse(string url)
      {
         MessageEvent.Message(null, "WebRequest:" + url);
         HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
         request.Method = "GET";
         request.Timeout = 1000;
         try
         {
            HttpWebResponse respond;
            StreamReader myReader = null;
            string content = "";
            respond = (HttpWebResponse)request.GetResponse();
            myReader = new StreamReader(respond.GetResponseStream());
            content = myReader.ReadToEnd();
            respond.Close();
            MessageEvent.Message(null, "WebResponse:" + content);
            return content;
         }
         catch (Exception)
         {
         }
         return string.Empty;
      }

      public static int GetAudioInVolume(string ip)
      {
         string url = string.Format("http://{0}/web/cgi-bin/hi3510/getaudioin.cgi?", ip);
         string str = IPCWebModel.WebResponse(url);
         // An empty body, whether from failure or not, yields 0, the same result as a real volume
         // of 0.
         if (str == string.Empty)
         {
            return 0;
         }
         // Expects a body such as var volume="3"; so splitting on '=' must give exactly two parts,
         // and a body with any further '=' returns 0.
         string[] subs = str.Split('=');
         if (subs.Count() == 2)
         {
            string key = subs[0].Trim('\r').Trim();
            // Trim order matters: from "3";\r\n the newline, carriage return and semicolon come
            // off in turn, then the quotes, leaving 3.
            string value = subs[1].Trim('\n').Trim('\r').Trim(';').Trim();
            value = value.Trim('"');
            if (key == "var volume")
            {
               // A value that isn't an integer throws FormatException to the caller, since this
               // parse is outside any try.
               return int.Parse(value);
            }
         }
         return 0;
      }
      public static int GetAudioOutVolume(string ip)
      {
         string url = string.Format("http://{0}/web/cgi-bin/hi3510/getaudioout.cgi?", ip);
         string str = IPCWebModel.WebResponse(url);
         if (str == string.Empty)
         {
            return 0;
         }
         string[] subs = str.Split('=');
         if (subs.Count() == 2)
         {
            string key = subs[0].Trim('\r').Trim();
            string value = subs[1].Trim('\n').Trim('\r').Trim(';').Trim();
            value = value.Trim('"');
            // Same parsing and the same key as GetAudioInVolume; only the CGI path differs.
            if (key == "var volume")
            {
               return int.Parse(value);
            }
         }
         return 0;
      }
   }
}
