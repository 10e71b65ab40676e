/*
 * Talks to a device over telnet on port 23, connecting in the constructor. recvDataWaitWord polls
 * the stream, declines every option the far side asks for or offers, drops the command bytes and
 * collects the rest as text. sendData writes one line ended with CR LF.
 */
using System;
using System.Net.Sockets;
using System.Text;

namespace VELRIDEX.Common
{
   public delegate void OnMessage(string msg);

   /// <summary>
   /// A plain telnet client on port 23: option requests are refused, text is read until a word
   /// arrives.
   /// </summary>
   public class QVTelnet
   {
      private const byte IAC = 255, WILL = 251, WONT = 252, DO = 253, DONT = 254;
      private TcpClient _client;
      private NetworkStream _stream;

      public QVTelnet(string ip)
      {
         _client = new TcpClient(ip, 23);
         _stream = _client.GetStream();
      }

      /// <summary>
      /// Returns what arrived until the text holds word, or until seconds have passed.
      /// </summary>
      public string recvDataWaitWord(string word, int seconds)
      {
         StringBuilder text = new StringBuilder();
         DateTime end = DateTime.Now.AddSeconds(seconds);
         byte[] buffer = new byte[1024];
         // The whole text so far is searched on each pass, so the word is found even when it spans
         // two reads.
         while (text.ToString().IndexOf(word) < 0 && DateTime.Now < end)
         {
            if (!_stream.DataAvailable)
            {
               System.Threading.Thread.Sleep(20);
               continue;
            }
            int count = _stream.Read(buffer, 0, buffer.Length);
            // A read of 0 bytes means the far side closed, and what arrived so far is returned.
            if (count == 0)
            {
               break;
            }
            for (int i = 0; i < count; i++)
            {
               if (buffer[i] == IAC && i + 1 < count)
               {
                  byte cmd = buffer[i + 1];
                  if ((cmd == DO || cmd == WILL) && i + 2 < count)
                  {
                     // DO becomes WONT and WILL becomes DONT for the same option; for example, FF
                     // FD 01 is answered with FF FC 01.
                     byte[] answer = { IAC, cmd == DO ? WONT : DONT, buffer[i + 2] };
                     _stream.Write(answer, 0, answer.Length);
                  }
                  // Three-byte option commands skip two more bytes, other commands skip one.
                  i += (cmd >= WILL && cmd <= DONT) ? 2 : 1;
                  continue;
               }
               // Each byte becomes the char with the same code.
               text.Append((char)buffer[i]);
            }
         }
         return text.ToString();
      }

      public void sendData(string data)
      {
         byte[] bytes = Encoding.ASCII.GetBytes(data + "\r\n");
         _stream.Write(bytes, 0, bytes.Length);
      }
   }
}
