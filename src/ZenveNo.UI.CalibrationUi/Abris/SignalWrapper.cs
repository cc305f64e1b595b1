/*
 * Pairs a signal type with a frequency for display in a combo box; ToString uses the localized
 * text of the signal type as a format string and fills its placeholder with the frequency.
 */
using ZenveNo.GeneralHardware.ABRIS;
using ZenveNo.Logic.Tools;
using ZenveNo.UI.CalibrationUi.Properties;


namespace ZenveNo.UI.CalibrationUi.Abris
{
   internal class SignalWrapper
   {
      /// <summary>
      /// Points the enum text lookup at this assembly's resources once, before any instance formats
      /// itself.
      /// </summary>
      static SignalWrapper()
      {
         EnumWrapper<SignalType>.SetResourceManager(Resources.ResourceManager);
      }

      public SignalWrapper(SignalType signal, int frequency)
      {
         this.signal = signal;
         this.frequency = frequency;
      }

      public SignalType Signal { get { return signal; } }
      public int Frequency {get { return frequency; } }

      public override string ToString()
      {
         return string.Format(EnumWrapper<SignalType>.ToString(signal), frequency);
      }

      private readonly SignalType signal;
      private readonly int frequency;
   }
}
