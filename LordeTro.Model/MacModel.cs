/*
 * Produces successive MAC addresses from a starting value: assigning Mac parses six hex byte
 * pairs, and NextVal returns the current address, then adds one to it.
 */
using System;

namespace LordeTro.Model
{
   public class MacModel
   {
      private byte _b0;
      private byte _b1;
      private byte _b2;
      private byte _b3;
      private byte _b4;
      private byte _b5;
      public string Mac
      {
         set
         {
            // Pairs are read at offsets 0, 3, 6, 9, 12 and 15, so the text needs at least 17
            // characters and any single separator character works; a non-hex pair throws
            // FormatException.
            _b0 = Convert.ToByte(value.Substring(0, 2), 16);
            _b1 = Convert.ToByte(value.Substring(3, 2), 16);
            _b2 = Convert.ToByte(value.Substring(6, 2), 16);
            _b3 = Convert.ToByte(value.Substring(9, 2), 16);
            _b4 = Convert.ToByte(value.Substring(12, 2), 16);
            _b5 = Convert.ToByte(value.Substring(15, 2), 16);
         }
      }
      public string NextVal()
      {
         // Output is uppercase two-digit hex joined by colons, whatever separator the input used.
         string str = string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}",
            _b0,_b1,_b2,_b3,_b4,_b5);
         // The increment carries from the last byte leftward: a value ending in 44:FF is returned,
         // and the next call gives one ending in 45:00.
         if (_b5 == 0xff)
         {
            if (_b4 == 0xff)
            {
               if (_b3 == 0xff)
               {
                  if (_b2 == 0xff)
                  {
                     if (_b1 == 0xff)
                     {
                        if (_b0 == 0xff)
                        {
                           _b0 = 0;
                        }
                        _b1 = 0;
                     }
                     else
                     {
                        _b1 += 1;
                     }
                     _b2 = 0;
                  }
                  else
                  {
                     _b2 += 1;
                  }
                  _b3 = 0;
               }
               else
               {
                  _b3 += 1;
               }
               _b4 = 0;
            }
            else
            {
               _b4 += 1;
            }
            _b5 = 0;
         }
         else
         {
            _b5 += 1;
         }
         return str;
      }
   }
}
