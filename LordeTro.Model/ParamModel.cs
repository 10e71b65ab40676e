/*
 * Declares an internal class that has no members.
 */
namespace LordeTro.Model
{
   class ParamModel
   {
   }
}
