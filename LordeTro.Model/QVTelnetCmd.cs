/*
 * Runs a queued list of shell commands on a device over telnet, on a background thread. Add queues
 * commands and Execute starts the thread. The thread logs in as root, sends each command in order
 * and waits for the # prompt. It reports each reply through Message, then clears the queue and
 * raises Finish with an empty string.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using VELRIDEX.Common;

namespace LordeTro.Model
{
   public class QVTelnetCmd
   {
      private List<string> _listCmd = new List<string>();
      private Thread _thread;
      private OnMessage _finish;
      private OnMessage _message;

      public string IP { get; set; }
      public event OnMessage Message { add { _message += value; } remove { _message -= value; } }
      public event OnMessage Finish { add { _finish += value; } remove { _finish -= value; } }
      public void Add(string cmd)
      {
         _listCmd.Add(cmd);
      }
      public void Execute()
      {
         // Message and Finish handlers run on this new thread, not on the caller's.
         _thread = new Thread(beginExecute);
         _thread.Start();
      }
      private void beginExecute()
      {
         try
         {
            doExecute();
         }
         catch(Exception ex)
         {
            // A failure is reported through Message only: Finish is not raised and the queue is
            // not cleared, so a later Execute sends every queued command again.
            if (_message != null)
            {
               _message(string.Format("TELNET命令出错！{0}", ex.Message));
            }
         }
      }
      private void doExecute()
      {
         QVTelnet client = new QVTelnet(IP);
         string recv = client.recvDataWaitWord("login:", 3);
         client.sendData("root");
         recv = client.recvDataWaitWord("password:", 3);
         client.sendData("<telnet-password>");
         recv = client.recvDataWaitWord("#", 5);
         // If the shell reports an incorrect login, the login is repeated with an empty password.
         if (recv.IndexOf("incorrect") >= 0)
         {//用户登录出错
            client.sendData("");
            recv = client.recvDataWaitWord("login:", 3);
            client.sendData("root");
            recv = client.recvDataWaitWord("password:", 3);
            client.sendData("");
         }

         foreach (string str in _listCmd)
         {
            client.sendData(str);
            recv = client.recvDataWaitWord("#", 3);
            if (_message != null)
            {
               _message(string.Format("TELNET响应:{0}",recv));
            }
         }
         _listCmd.Clear();
         if (_finish != null)
         {
            _finish("");
         }
      }
   }
}
