/*
 * Abstract base for everything the chart can plot: a curve takes axis settings, rebuilds its model
 * for a chart, refreshes its data, exposes a visual and a visibility flag, and raises
 * `TriggerUpdate` to ask for an update.
 */
using System.Windows.Media.Media3D;

namespace ZenveNo.PelviLio
{
    public abstract class Curve
    {
        internal abstract void UpdateAxisSetting(Axis xAxis, Axis yAxis, Axis zAxis);
        internal abstract void UpdateModel(Chart3D chart);
        internal abstract void UpdateData();

        internal abstract event TriggerUpdateDelegate TriggerUpdate;

        internal abstract ModelVisual3D CreateModelVisual3D { get; }
        public abstract bool Visible { get; set; }
    }
}
