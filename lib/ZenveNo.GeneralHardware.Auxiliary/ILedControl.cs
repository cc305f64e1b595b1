using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The device's LEDs: groups of diodes and single diodes.
    /// </summary>
    public interface ILedControl
    {
        ILedGroup this[int index] { get; }

        IEnumerable<int> SingleDiodeIndexes { get; }

        void SetSingleDiode(int index, LedState value);

        void SetSingleColoredDiode(int index, LedState value, int colorCode);

        IEnumerable<int> SupportedColors { get; }

        short Intensity { get; set; }

        /// <summary>
        /// Switches every diode off.
        /// </summary>
        void Clear();
    }
}
