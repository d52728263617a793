/*
 * Holds a number and its label, which is the number followed by a suffix: 5 with "min" gives "5
 * min".
 */
namespace DebateTimer
{
   public class PickerItem
   {
      public string Name { get; private set; }
      public int Value { get; private set; }

      public PickerItem(int iIndex, string mySuffix)
      {
         Value = iIndex;
         Name = string.Format("{0} {1}", iIndex, mySuffix);
      }
   }
}
