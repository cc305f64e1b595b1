using System;

namespace ZenveNo.PelviLio
{
    /// <summary>
    /// The update stages a change asks the chart for; an axis change cascades into a model
    /// rebuild and a model rebuild into a data refresh.
    /// </summary>
    [Flags]
    public enum UpdateType
    {
        None = 0,
        AxisSetup = 1,
        AxisLabels = 2,
        DataSetup = 4,
        Data = 8,
        All = AxisSetup | AxisLabels | DataSetup | Data
    }

    /// <summary>
    /// Asks the chart to run the given update stages.
    /// </summary>
    internal delegate void TriggerUpdateDelegate(UpdateType updateType);
}
