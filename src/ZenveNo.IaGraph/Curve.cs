/*
 * Base for chart curves: holds the point list, the curve type fixed at construction, and the
 * colour and coordinate-system settings. Each setter marks uiChanged so the next CheckUpdateUi
 * rebuilds the curve. Replacing the whole list also asks the parent chart to update at once.
 */
using System.Collections.Generic;
using System.Drawing;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZenveNo.IaGraph
{
    public abstract class Curve : GuiElement
    {
        internal IList<XYPoint> dataList;
        internal CurveType curveType;

        internal Curve(Chart parent, CurveType curveType)
            : base(parent)
        {
            this.curveType = curveType;
        }

        #region Public properties.

        public virtual CoordinateSystem CoordinateSystem
        {
            get { return coordinateSystem; }
            set { coordinateSystem= value; }
        }

        // List of points.
        public IList<XYPoint> DataList
        {
            get
            {
                // Created lazily with room for 256 points; each get marks the curve changed, since
                // the caller may edit the list it receives.
                lock (this)
                    if (dataList == null)
                        dataList = new List<XYPoint>(256);

                uiChanged = true;

                return dataList;
            }
            set
            {
                lock (this)
                {
                    dataList = value;
                    DataChanged();
                }
            }
        }

        public void DataChanged()
        {
            // Call this after editing the list in place so the chart redraws; the flag alone waits
            // for the next update pass.
            uiChanged = true;
            // Ask to update graphics.
            parent.UpdateUi();
        }

        // We can choose as an interpolation spline, straight lines of constant values steps.
        public CurveType CurveType
        {
            get
            {
                return curveType;
            }
        }

        // Parent of the curve.
        public Chart Parent
        {
            get { return parent; }
        }

        public virtual Color Color
        {
            get { return color; }
            set
            {
                color = value;
                uiChanged = true;
            }
        }
        #endregion Public properties.

        /// <summary>
        /// Empty by default; curves that own markers override it to detach them from the parent.
        /// </summary>
        internal virtual void RemoveCurveMarkers()
        {
        }

        protected override void DoDispose()
        {
            base.DoDispose();
            // Dropped after the base call, which disposes the tracked objects and clears parent.
            dataList = null;
        }
    }
}
