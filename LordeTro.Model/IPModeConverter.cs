/*
 * Supplies two IP-mode strings, static and dynamic, as the only values a property editor may offer
 * for a string property using this converter.
 */
using System.ComponentModel;

namespace LordeTro.Model
{
   public class IPModeConverter : System.ComponentModel.StringConverter
   {
      public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
      {
         return true;
      }

      public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
      {
         return true;
      }

      public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
      {
         string[] ary = new string[2];
         ary[0] = "静态IP";
         ary[1] = "动态IP";
         return new TypeConverter.StandardValuesCollection(ary);
      }
   }
}
