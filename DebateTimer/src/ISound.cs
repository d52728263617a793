/*
 * Contracts for alarm feedback (vibration, ringing, keeping screen awake) and key-click sound.
 */
namespace DebateTimer
{
   public interface IAlarmFeedback
   {
      void BuzzDevice(int myMilliseonds);
      void RingDevice(eTimerNotificationType myType);
      void KeepScreenOn();
   }


   public interface ISound
   {
      void Init(object myContext);
      void KeyClick();
   }

}
