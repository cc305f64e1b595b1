using System.Collections.Generic;

namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// Reads the highest levels of the connected outputs.
    /// </summary>
    public interface IMaximalReader
    {
        IEnumerable<IMaximalInfo> GetMaximal(OutputType outputType);

        event NewMaximalsAvailebelDelegate NewMaximalsAvailebel;
    }
}
