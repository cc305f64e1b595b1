/*
 * Draws classification bands onto a chart. For each entry in the setup's setupData it places a
 * bold white name label and a filled band bounded by the entry's Min and Max. Attatch creates
 * these chart objects and records them in two lists, so Deattach can remove the same objects
 * later. The Show setter drives both: switching on calls Attatch, switching off calls Deattach,
 * and an assignment that repeats the current state does nothing.
 */
using System.Collections.Generic;
using System.Linq;
using ZALNERO.AUD.SettingsData;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using System.Drawing;

namespace ZALNERO.AUD.AUDUIControls
{
    internal class ClassificationChartOverlay : IOverlay
    {
        private readonly ClassificationSetup classificationOverlayData;
        /// <summary>
        /// Curves created by Attatch, kept so that Deattach removes exactly those objects from
        /// currentChart.
        /// </summary>
        private readonly List<FilledCurve> classificationsShadings = new List<FilledCurve>();
        /// <summary>
        /// Labels created by Attatch, kept for removal in the same way as the curves.
        /// </summary>
        private readonly List<TextMarker> classificationMarkers = new List<TextMarker>();
        private readonly CoordinateSystem coordinateSystem;
        private readonly Chart currentChart;
        /// <summary>
        /// Tracks whether the overlay is on; only the Show setter changes it.
        /// </summary>
        private bool isShowen;

        public ClassificationChartOverlay(Chart chart, ClassificationSetup classificationSetupData, CoordinateSystem coordinateSystem)
        {
            this.coordinateSystem = coordinateSystem;
            classificationOverlayData = classificationSetupData;
            currentChart = chart;
        }

        #region IOverlay Members

        public void Attatch()
        {
            // A null setup, or one with no entries, adds nothing to the chart.
            if (classificationOverlayData != null && classificationOverlayData.setupData.Count > 0)
            {
                foreach (ClassificationSetupItem item in classificationOverlayData.setupData)
                {
                    TextMarker textMarker = currentChart.NewTextMarker(false, false, ContentAlignment.TopLeft);
                    textMarker.CoordinateSystem = this.coordinateSystem;
                    // The label sits at x 135, just right of the band's left edge at 125, and 2
                    // units above the lower bound; for example, Min 40 places it at y 42.
                    textMarker.Position = new XYPoint(135, item.Min + 2);
                    textMarker.TextBoxStyle = TextBoxStyle.NoBox;
                    textMarker.Font = new Font("Tahoma", 13, FontStyle.Bold);
                    textMarker.TextColor = Color.White;
                    textMarker.Text = item.Name;
                    classificationMarkers.Add(textMarker);
                    currentChart.AddMarker(textMarker);

                    FilledCurve curve = currentChart.NewCurve<FilledCurve>();
                    curve.CoordinateSystem = this.coordinateSystem;
                    // DataList gets an upper edge at Max and DataList2 a lower edge at Min, each
                    // running from x 125 to 8000; for example, Min 40 and Max 60 give edges at y
                    // 40 and y 60.
                    curve.DataList.Add(new XYPoint(125, item.Max));
                    curve.DataList.Add(new XYPoint(8000, item.Max));
                    curve.DataList2.Add(new XYPoint(125, item.Min));
                    curve.DataList2.Add(new XYPoint(8000, item.Min));
                    // Both colors come from the same stored ARGB value, so the band has one color.
                    curve.Color = Color.FromArgb(item.Color);
                    curve.Color2 = Color.FromArgb(item.Color);
                    classificationsShadings.Add(curve);
                    currentChart.AddCurve(-4, curve);
                }
            }
        }

        public void Deattach()
        {
            // Removes only the markers and curves that Attatch recorded.
            foreach (TextMarker textMarker in classificationMarkers)
            {
                currentChart.RemoveMarker(textMarker);
            }
            foreach (FilledCurve curve in classificationsShadings)
            {
                currentChart.RemoveCurve(curve);
            }
        }

        public bool Show
        {
            get
            {
                return isShowen;
            }
            set
            {
                // An assignment equal to the current state returns early, so Attatch does not run
                // twice for one switch-on.
                if (value == isShowen)
                {
                    return;
                }
                isShowen = value;
                if (isShowen)
                {
                    Attatch();
                }
                else
                {
                    Deattach();
                }
            }
        }

        #endregion
    }
}
