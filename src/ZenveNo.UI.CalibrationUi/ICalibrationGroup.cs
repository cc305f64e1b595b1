using System.Collections.Generic;

namespace ZenveNo.UI.CalibrationUi
{
    /// <summary>
    /// A group of calibration pages, shown under one caption (the group's ToString).
    /// </summary>
    public interface ICalibrationGroup
    {
        /// <summary>
        /// The pages in display order; a null entry gets no button.
        /// </summary>
        IEnumerable<ICalibrationControl> Controls { get; }
    }
}
