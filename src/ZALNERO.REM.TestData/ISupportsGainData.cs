/*
 * Declares a gain curve with a label position, plus a parameterless delegate type for data
 * changes.
 */
using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.REM.TestData
{
    public interface ISupportsGainData
    {
        IList<XYPoint> GainData { get; set; }
        XYPoint LabelGainCoordinates { get; set; }
    }

    public delegate void DataChangedDelegate();
}
