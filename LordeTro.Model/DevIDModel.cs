/*
 * Generates sequential device ID strings. Setting Vendor fixes a vendor prefix of at most 20
 * characters, takes today's date as yyyyMMdd and restarts the counter. Each NextID call then
 * appends the next zero-padded serial number. Set SN and SNLength before calling NextID; if Vendor
 * is never set, the null vendor and date format as empty text.
 */
using System;

namespace LordeTro.Model
{
   public class DevIDModel
   {
      private int _sn = 1;
      private int _sn_length = 6;
      private string _vendor;
      private string _strDate;
      private int _index;
      public int SN
      {
         get { return _sn; }
         set { _sn = value; }
      }
      public int SNLength
      {
         get { return _sn_length; }
         set { _sn_length = value; }
      }
      public string Vendor
      {
         get { return _vendor; }
         set 
         {
            if( value.Length > 20)
            {
               _vendor = value.Substring(0,20);
            }
            else
            {
               _vendor = value;
            }
            _index = 0;
            // The date is taken once here, not per ID, so IDs keep this date until Vendor is set
            // again.
            _strDate = DateTime.Now.ToString("yyyyMMdd");
         }
      }
      public string NextID()
      {
         // The increment happens after the read, so the first ID after Vendor is set uses SN
         // itself: SN 1 with SNLength 6 gives 000001, then 000002.
         int sn = _sn + _index++;
         string str = string.Format("{0}{1}{2}",
              _vendor, _strDate, sn.ToString().PadLeft(_sn_length, '0'));
         // A 20-character vendor plus 8 date digits plus 6 serial digits is 34 characters, so the
         // last two serial digits are cut off here; PadLeft never shortens a longer number.
         if(str.Length > 32)
         {
            str = str.Substring(0, 32);
         }
         return str;
      }
      private string makeID(string str)
      {
         string strID = str.Substring(0, 28);
         Int32[] val = new Int32[4];
         int vall = 0;
         for (int i = 0; i < 28; i++)
         {
            vall += str[i];
         }
         vall = vall % 10;
         for (int i = 0; i < 4; i++)
         {
            val[i] = str[i] + str[4 + i] + str[8 + i] + str[12 + i]
               + str[16 + i] + str[20 + i] + str[24 + i] + vall;
            int v1 = val[i];
            v1 = v1 % 26 + 65;
            char ch = (char)v1;
            strID = strID + ch;
         }
         return strID;
      }
   }
}
