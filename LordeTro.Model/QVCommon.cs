/*
 * Reports whether an address answers one ICMP echo within 120 ms, sent with fragmentation
 * disabled; any other reply status, timeout included, gives false. LordeTroNode.check_ip runs the
 * same probe.
 */
using System.Text;
using System.Net.NetworkInformation;

namespace LordeTro.Model
{
   public class QVCommon
   {
      public static bool IPExists(string ip)
      {
         Ping pingSender = new Ping();
         PingOptions options = new PingOptions();

         // Use the default Ttl value which is 128,
         // but change the fragmentation behavior.
         options.DontFragment = true;

         string data = "test data abcabc";
         byte[] buffer = Encoding.ASCII.GetBytes(data);
         int timeout = 120;
         PingReply reply = pingSender.Send(ip, timeout, buffer, options);
         if (reply.Status == IPStatus.Success)
         {
            return true;
         }
         return false;
      }
   }
}
