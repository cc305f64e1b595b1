/*
 * Draws the points of a Weber curve as bitmap markers on an AUDChart, limited to the coordinate
 * system's X range. OnDataChanged, which also runs when CurrentCoordinateSystem is set, removes
 * the markers this class added, rebuilds them from data.Curve and then refreshes the chart.
 * ClearAll only removes them. The bitmapMarkers list records which markers this class owns, so
 * removal leaves other markers on the shared chart alone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.AUD.AUDData;


using ZenveNo.IaGraph;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.AUD.AUDData.ThresholdInformation;
using ZenveNo.SymbolEditor.Data;
using System.Drawing.Drawing2D;

namespace ZALNERO.AUD.TestUI
{
    internal class WeberUILogic
    {
        #region Fileds

        protected bool asColored;

        private WeberData data;
        private AUDChart chart;
        private CoordinateSystem coordinateSystem;
        List<BitmapMarker> bitmapMarkers = new List<BitmapMarker>();

        SymbolManager symbolManager = SymbolManager.Instance;

        #endregion

        #region Constructors

        public WeberUILogic(WeberData weberData, CoordinateSystem coord, AUDChart c, bool AsColored)
        {
            data = weberData;
            coordinateSystem = coord;            
            chart = c;
            asColored = AsColored;
        }

        #endregion

        public bool AsColored { get { return asColored; } }
        
        #region Properties

        internal TestData Data
        {
            get { return data; }
        }

        public AUDChart CurrentChart
        {
            get { return chart; }
            // Replacing the chart does not redraw; markers added earlier stay where they were
            // added.
            set { chart = value; }
        }

        public CoordinateSystem CurrentCoordinateSystem
        {
            get { return coordinateSystem; }
            // A null system makes OnDataChanged return early, so the old markers stay on the
            // chart.
            set
            {
                coordinateSystem = value;
                OnDataChanged();
            }
        }
        #endregion

        #region Reset

        /// <summary>
        /// Removes only the markers this class added, then empties the list so the next load starts
        /// from none.
        /// </summary>
        private void RemoveAllMarkes()
        {
            foreach (Marker m in bitmapMarkers)
            {
                chart.RemoveMarker(m);
            }
            bitmapMarkers.Clear();
        }

        #endregion

        #region Load

        private void LoadMarkers()
        {
            foreach(WeberPoint wp in data.Curve)
            {
                // Break rather than continue relies on the curve being ordered by rising
                // frequency: with a maximum of 8000 and points 500, 4000, 10000, 2000, the loop
                // stops at 10000 and 2000 is never drawn.
                if (wp.Frequency > coordinateSystem.XAxis.Max)
                    break;
                    if (wp.Frequency < coordinateSystem.XAxis.Min)
                        continue;

                    IASymbol s = symbolManager.GetSymbol(new ThresholdInformation(data, wp));
                                          
                    // The same symbol is drawn at size 15, either in its own colours or in black.
                    Bitmap b = (AsColored) ? s.GetBitmap(15) : s.GetBitmap(15, Color.Black);

                    BitmapMarker m = chart.NewBitmapMarker(b, false, false, ContentAlignment.MiddleCenter);
                    // Every point sits at y = -10.0, so all markers lie on one horizontal line at
                    // their frequencies.
                    m.Position = new XYPoint(Convert.ToDouble(wp.Frequency), -10.0);
                    m.Bitmap = new Bitmap(b);

                    m.CoordinateSystem = coordinateSystem;
                    m.TransParentColor = Color.White;

                    bitmapMarkers.Add(m);
                    chart.AddMarker(m);
               }
         }

        #endregion

        internal void ClearAll()
        {
            RemoveAllMarkes();
        }

        internal void OnDataChanged()
        {
            // Without a coordinate system nothing is removed, reloaded or refreshed.
            if (coordinateSystem == null)
                return;

            RemoveAllMarkes();
            LoadMarkers();
            
            chart.UpdateUi();
        }
    }
}
