/*
 * Hands out IPv4 addresses from a range one at a time. SetBegin and SetEnd store the bounds as
 * 32-bit numbers, with SetBegin also resetting the position. NextVal returns the current address,
 * then steps it, wrapping back to the begin value after the end.
 */
using System;
using System.Net;

namespace LordeTro.Model
{
   public class IPModel
   {
      private uint _begin_val;
      private uint _end_val;
      private uint _val;
      private uint get_value(string value)
      {
         IPAddress ip;
         if (IPAddress.TryParse(value, out ip))
         {
            byte[] bytes = ip.GetAddressBytes();
            uint ret = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
               ret <<= 8;
               ret += (uint)(bytes[i] & 0xff);
            }
            return ret;
         }
         // Text that doesn't parse falls back to a fixed address constant instead of failing.
         return 0xC0A80064;
      }
      public void SetBegin(string value)
      {
         _begin_val = get_value(value);
         _val = _begin_val;
      }
      public void SetEnd(string value)
      {
         _end_val = get_value(value);
      }
      public string NextVal()
      {
         byte[] bytes = new Byte[4];
         bytes[0] = (byte)((_val & 0xff000000) >> 24);
         bytes[1] = (byte)((_val & 0x00ff0000) >> 16);
         bytes[2] = (byte)((_val & 0x0000ff00) >> 8);
         bytes[3] = (byte)((_val & 0x000000ff));
         string ret = string.Format("{0}.{1}.{2}.{3}",
            bytes[0], bytes[1], bytes[2], bytes[3]);
         _val += 1;
         // The integer carries for free: a last octet of 255 steps to 0 with the third octet plus
         // one. If end is below begin, every call returns the begin address.
         if (_val > _end_val)
         {
            _val = _begin_val;
         }
         return ret;
      }
   }
}
