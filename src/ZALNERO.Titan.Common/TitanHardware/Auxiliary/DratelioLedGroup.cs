namespace ZALNERO.Titan.Common.TitanHardware.Auxiliary {
   using ZenveNo.GeneralHardware;
   using ZenveNo.GeneralHardware.Auxiliary;
   using ZenveNo.StandardCommunication;

   /// <summary>Represents a group of LEDs.</summary>
   internal class DratelioLedGroup : ILedGroup {
      private enum LedState
      {
         Off,
         On
      }

      private IHardware hardware;

      /// <summary>Initializes a new instance of the DratelioLedGroup class.</summary>
      /// <param name="hardware">Interface to the titan TitanHardware.</param>
      public DratelioLedGroup( IHardware hardware ) {
         this.hardware = hardware;
      } // DratelioLedGroup()

      /// <summary>Gets the number of LEDs.</summary>
      public int DiodeCount {
         // The number of LEDs is fixed at three, matching bits 0 to 2 of BitPattern.
         get { return 3; }
      } // DiodeCount

      /// <summary>Set the bit-value
      /// Bit1 corresponds to the first LED, the next to "Go" and the last to "Ready".</summary>
      public int BitPattern {
         set {
            // Each LED gets its own command, even when its state does not change. Bits above 4 are
            // ignored.
            if ((value & 1) == 1) SetDiode(LedState.On, 1); else SetDiode(LedState.Off, 1);

            if ((value & 2) == 2) SetDiode(LedState.On, 2); else SetDiode(LedState.Off, 2);

            if ((value & 4) == 4) SetDiode(LedState.On, 3); else SetDiode(LedState.Off, 3);
         }
      } // BitPattern

      /// <summary>Sets the status of one diode.</summary>
      /// <param name="ledState">New status.</param>
      /// <param name="ledNumber">Diode which shall be changed.</param>
      private void SetDiode(LedState ledState, int ledNumber) {
         Parameters p = new Parameters();
         // The wire value relies on the enum order, with Off as 0 and On as 1. LED numbers are
         // 1-based.
         p.Write((short)ledState);
         p.Write((short)ledNumber);
         hardware.Communication.SendCommand((ushort)Command.SetPga2500Led, ref p);
      } // SetDiode
   } // class DratelioLedGroup
} // namespace ZALNERO.Titan.Common.TitanHardware.Auxiliary
