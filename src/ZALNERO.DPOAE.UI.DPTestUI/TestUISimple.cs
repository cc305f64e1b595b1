/*
 * Draws a DP-gram test as a bar chart with one bar per test frequency, placed in evenly spaced
 * slots on an X axis labelled in kHz. Live results arrive through TestDataReady and stored records
 * through SetData, and both pass each test line to AddLine. AddLine updates the sorted point list,
 * the pass marker and the matching bar. SetTest or SetData must first load the settings and fill
 * dpPoints, because AddLine looks up the frequency and its slot there. The bars, text markers and
 * shading overlays are created together on the first line, and Clear removes them all before a
 * record is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.Data;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    public class TestUISimple : TestUI
    {
        /// <summary>
        /// One filled bar per frequency, in frequency order, so bar k-1 belongs to X slot k.
        /// </summary>
        private List<FilledCurve> dpBars;
        /// <summary>
        /// Two translucent shading curves per bar, stored in pairs, so bar k (1-based) owns entries
        /// 2k-2 and 2k-1.
        /// </summary>
        private List<FilledCurve> overlays;
        /// <summary>
        /// Bars sit in slots one unit apart, so a width of 0.9 leaves a 0.1 gap between neighbours.
        /// </summary>
        const float barwidth = 0.9f;
        private TestSettings settings;
        /// <summary>
        /// Set only when a record is loaded for printing, and read by DrawStatusLabel.
        /// </summary>
        private TestStatus status;
        /// <summary>
        /// One point per frequency, sorted by frequency in Hz. The position of a point in this list
        /// gives the bar slot, and Y holds the normalized level.
        /// </summary>
        protected readonly List<XYPoint> dpPoints = new List<XYPoint>();
        protected BitmapMarker marker;
        /// <summary>
        /// Pass markers keyed by the 1-based bar slot, so a repeated line for the same frequency
        /// reuses its marker.
        /// </summary>
        protected readonly Dictionary<int, BitmapMarker> passMarkes = new Dictionary<int, BitmapMarker>();
        /// <summary>
        /// Keyed by the 0-based frequency index, unlike passMarkes.
        /// </summary>
        protected readonly Dictionary<int, TextMarker> textMarkers = new Dictionary<int, TextMarker>();

        public TestUISimple()
        {
            overlays = new List<FilledCurve>();

            InitializeAxis();
        }

        protected override void TestDataReady(TestData testData)
        {
            // Ignores results for the other ear, calibration runs, rejected data, probe checks,
            // non-DP-gram tests and an empty first data set. Only DataSet[0] is drawn.
            if (testData.DataSet[0] == null || testData.EarSide != EarSide || testData.Calibrating || testData.Rejected || testData is ProbeCheckData || testData.Settings.CommonSettings.TestType != TestType.DPGram)
                return;

            DPTestLine dpLine = (DPTestLine)testData.DataSet[0];
            AddLine(dpLine);
        }

        public override void SetData(TestRecord testRecord)
        {
            if (testRecord == null || !testRecord.HasData(EarSide) || testRecord.Settings.TestType != TestType.DPGram) return;

            foreach (RecordedData recordedData in testRecord.Data)
            {
                if (recordedData.Measured.Earside == EarSide)
                {
                    // Each recorded entry for this ear clears the chart first, so only the last
                    // matching entry stays on screen.
                    Clear();
                    settings = new TestSettings(recordedData.Settings, testRecord.TestName);

                    if (RenderForPrint)
                    {
                        // Printing also captures the pass/refer status and rebuilds both axes,
                        // because a print control has no SetTest call to set the axes up.
                        status = (TestStatus)recordedData.Measured.TestStatus;

                        InitializeAxis();
                        InitializeAxisX(settings.CommonSettings.Frequencies);
                    }

                    foreach (Frequency frequency in settings.CommonSettings.Frequencies)
                    {
                        dpPoints.Add(new XYPoint(frequency.Value, 0));
                    }

                    // Sorting by frequency makes the list position match the left-to-right slot
                    // order that InitializeAxisX uses for its labels.
                    dpPoints.Sort(delegate(XYPoint x, XYPoint y) { return (x.X.CompareTo(y.X)); });

                    foreach (DPTestLine dpLine in recordedData.Measured.TestLines)
                    {
                        AddLine(dpLine);
                    }
                }
            }
        }

        private void AddLine(DPTestLine dpLine)
        {
            // Dividing by 100 maps the indicator onto the 0 to 1.1 Y axis. A value of 100 reaches
            // 1.0, just below the top, which leaves room for the markers drawn at Y = 1.
            double normalizedDP = dpLine.SimpleViewProgressIndicator / 100;
            Frequency fr = settings.CommonSettings.Frequencies.Find(f => f.Guid == dpLine.FrequencyGuid);
            // Lines whose frequency is not in the current settings are dropped.
            if (fr == null) return;
            XYPoint newPoint = new XYPoint(fr.Value, normalizedDP);

            XYPoint oldPoint = dpPoints.Find(p => p.X == fr.Value);
            // The 0-based list position becomes the 1-based chart slot used by the marker and bar
            // calls below.
            int index = dpPoints.IndexOf(oldPoint);
            dpPoints[index] = newPoint;
            AddPasses(index + 1, dpLine.DPFound, dpLine.ResidualNoiseReached);

            // The bars are created lazily on the first line, once the settings and frequency count
            // are known.
            if (Curves.Count == 0) AddCurves();

            UpdateCurrentCurve(index + 1, newPoint, dpLine.DPFound, dpLine.ResidualNoiseReached);
        }

        protected override void OnResize(EventArgs e)
        {
            if (Test == null || Test.GetTestSettings() == null || dpBars == null)
            {
                base.OnResize(e);
                return;
            }

            base.OnResize(e);
        }

        public void Print(Graphics g, Rectangle rect)
        {
            // The chart is drawn at this control's location shifted by the print rectangle. It is
            // then moved 20 px left and 80 px down, and its height shrinks by 106 px (3 px per
            // side, then 50 px per side) while its width shrinks by 6 px.
            Point pos = Location;
            pos.Offset(rect.Location);

            Rectangle rctTmp = rect;
            rctTmp.Inflate(-3, -3);

            pos.Offset(-20, 80);
            rctTmp.Inflate(0, -50);

            Chart.RenderForPrint(g, new Rectangle(pos, rctTmp.Size));

            // The status image is placed against the unshrunk print rectangle, above the chart.
            DrawStatusLabel(g, rect);
        }

        public virtual void AddPasses(int index, bool dpFound, bool residualNoiseReached)
        {
            BitmapMarker passMarker;

            if (passMarkes.ContainsKey(index))
            {
                passMarker = passMarkes[index];
            }
            else
            {
                passMarker = Chart.NewBitmapMarker(Properties.Resources.Blank_10x10, false, false, ContentAlignment.BottomCenter);
                passMarker.CoordinateSystem = CoordinateSystem;
                Chart.AddMarker(passMarker);
                passMarkes.Add(index, passMarker);
            }

            // Every marker sits on the top line (Y = 1) above its slot, and it is reset to the
            // blank image first so an earlier check disappears when DP is no longer found.
            passMarker.Position = new XYPoint(index, 1);
            passMarker.Bitmap = Properties.Resources.Blank_10x10;

            // A green check means DP found is a configured stop condition. A white check means DP
            // was found but the test would not stop on it.
            if (dpFound && DpSettingsDefaultValues.ShowDPCheckmarks)
            {
                if ((settings.CommonSettings.StopCondition & StopCondition.DPFound) != 0)
                {
                    passMarker.Bitmap = Properties.Resources.Check_Green_15x15;
                }
                else
                {
                    passMarker.Bitmap = Properties.Resources.Check_White_15x15;
                }
            }
        }

        public virtual void UpdateCurrentCurve(int index, XYPoint point, bool dpFound, bool residualNoiseReached)
        {
            double y0 = CoordinateSystem.YAxis.Min;
            // index is 1-based, so this is the bar created for the same frequency position.
            FilledCurve curve = dpBars[index - 1];

            curve.DataList.Clear();
            // The bar is the band between the top edge (DataList, at the measured level) and the
            // bottom edge (DataList2, at the Y minimum). For slot 3 the bar spans X from 2.55 to
            // 3.45.
            curve.DataList = new List<XYPoint>
                     {
                         new XYPoint(index - (barwidth / 2f), point.Y),
                         new XYPoint(index + (barwidth / 2f), point.Y),
                     };
            curve.DataList2 = new List<XYPoint>
                     {
                         new XYPoint(index - (barwidth / 2f), y0),
                         new XYPoint(index + (barwidth / 2f), y0),
                     };

            // Colour priority: the ear colour by default, grey when residual noise was reached and
            // that is a stop condition, and green when DP was found under a DP-found stop
            // condition. Green wins if both apply.
            curve.Color = GetCurveColor(EarSide);
            if (residualNoiseReached && (settings.CommonSettings.StopCondition & StopCondition.ResidualNoise) != 0)
            {
                curve.Color = Color.LightSlateGray;
            }
            if (dpFound && (settings.CommonSettings.StopCondition & StopCondition.DPFound) != 0)
            {
                curve.Color = Color.LimeGreen;
            }
            curve.Color2 = Color.FromArgb(254, curve.Color);

            if (!RenderForPrint)
            {
                // The overlay pair for this bar is resized to the new height. Left half: left edge
                // to centre. Right half: centre to right edge. For index 2 these are overlays[2]
                // and overlays[3]. Printing skips this because SetBarForeground creates no
                // overlays then.
                double where = ((curve.DataList[1].X - curve.DataList[0].X) / 2) + curve.DataList[0].X;
                double y1 = curve.DataList[0].Y;
                double bottom = curve.CoordinateSystem.YAxis.Min;
                double right = (barwidth / 2) + where;
                double left = -(barwidth / 2) + where;
                XYPoint[] p1 = { new XYPoint(left, bottom), new XYPoint(left, y1) };
                XYPoint[] p2 = { new XYPoint(where, bottom), new XYPoint(where, y1) };
                XYPoint[] p3 = { new XYPoint(right, y1), new XYPoint(right, bottom) };
                XYPoint[] p4 = { new XYPoint(where, y1), new XYPoint(where, bottom) };

                overlays[(index - 1) * 2].DataList = p1;
                overlays[(index - 1) * 2].DataList2 = p2;

                overlays[(index) * 2 - 1].DataList = p3;
                overlays[(index) * 2 - 1].DataList2 = p4;
            }
            Chart.UpdateUi();
        }

        public virtual void AddCurves()
        {
            // One bar per configured frequency, all starting flat at the Y minimum. DataList and
            // DataList2 share one list until UpdateCurrentCurve gives each its own.
            dpBars = new List<FilledCurve>(settings.CommonSettings.Frequencies.Count);

            double y0 = CoordinateSystem.YAxis.Min;

            for (int i = 0; i < settings.CommonSettings.Frequencies.Count; i++)
            {
                var curve = Chart.NewCurve<FilledCurve>();
                curve.CoordinateSystem = CoordinateSystem;
                curve.Color = curve.Color2 = GetCurveColor(EarSide);
                curve.DataList = curve.DataList2 = new List<XYPoint>
                                             {
                                                 new XYPoint(i - (barwidth / 2), y0), 
                                                 new XYPoint(i + (barwidth / 2), y0),
                                             };
                dpBars.Add(curve);
                Chart.AddCurve(curve);
                Curves.Add(curve);

                var tm = Chart.NewTextMarker(false, false, ContentAlignment.BottomCenter);
                tm.CoordinateSystem = CoordinateSystem;
                // Text markers sit at slot i+1 and Y = 1, the same place as the pass markers, and
                // start with no text.
                tm.Position = new XYPoint(i + 1, 1);
                tm.TextAlignment = ContentAlignment.BottomCenter;
                tm.TextColor = GetCurveColor(EarSide);
                tm.Text = string.Empty;
                tm.Font = new Font("Tahoma", 11f, GraphicsUnit.Pixel);
                tm.TextBoxStyle = TextBoxStyle.NoBox;
                Chart.AddMarker(tm);
                textMarkers.Add(i, tm);
                // Adds this bar's two shading overlays right after the bar, which keeps overlays
                // in the pairwise order UpdateCurrentCurve indexes by.
                SetBarForeground(curve);
            }

            Chart.UpdateUi();
        }

        public override void SetTest(IDpTest testLogic)
        {
            // Other test types are ignored completely, so no test is attached and no settings are
            // loaded.
            if (testLogic.TestType == TestType.DPGram)
            {
                base.SetTest(testLogic);
                settings = Test.GetTestSettings();

                foreach (Frequency frequency in testLogic.GetTestSettings().CommonSettings.Frequencies)
                {
                    dpPoints.Add(new XYPoint(frequency.Value, 0));
                }

                dpPoints.Sort(delegate (XYPoint x, XYPoint y) {
                    return x.X.CompareTo(y.X);
                });

                // The X axis is rebuilt with one slot per frequency of the attached test.
                InitializeAxisX(testLogic.GetTestSettings().CommonSettings.Frequencies);
            }
        }

        public override void Clear()
        {
            if (passMarkes != null)
            {
                foreach (var marker in passMarkes)
                {
                    Chart.RemoveMarker(marker.Value);
                }
                passMarkes.Clear();
            }

            if (textMarkers != null)
            {
                foreach (var marker in textMarkers.Values)
                {
                    Chart.RemoveMarker(marker);
                }
                textMarkers.Clear();
            }

            if (dpBars != null)
            {
                foreach (FilledCurve dpBar in dpBars)
                {
                    Chart.RemoveCurve(dpBar);
                }
                dpBars.Clear();
            }

            // overlays is created in the constructor and is never null, so it needs no check here.
            foreach (FilledCurve overlay in overlays)
            {
                Chart.RemoveCurve(overlay);
            }
            overlays.Clear();

            if (dpPoints != null)
            {
                dpPoints.Clear();
            }

            if (marker != null)
            {
                // The marker is removed from the chart but the field keeps its reference.
                Chart.RemoveMarker(marker);
            }

            base.Clear();
        }

        public void SetBarForeground(FilledCurve curve)
        {
            // Nothing is added when printing or when the bar has no points. This keeps the
            // overlays list empty, which UpdateCurrentCurve relies on when it skips overlays
            // during printing.
            if (curve.DataList.Count == 0 || RenderForPrint) return;

            // The centre is the midpoint of the bar's top edge. For a bar centred at 2 the halves
            // span 1.55 to 2 and 2 to 2.45.
            double where = ((curve.DataList[1].X - curve.DataList[0].X) / 2) + curve.DataList[0].X;
            double y1 = curve.DataList[0].Y;
            double bottom = curve.CoordinateSystem.YAxis.Min;
            double right = (barwidth / 2) + where;
            double left = -(barwidth / 2) + where;
            XYPoint[] p1 = { new XYPoint(left, bottom), new XYPoint(left, y1) };
            XYPoint[] p2 = { new XYPoint(where, bottom), new XYPoint(where, y1) };
            XYPoint[] p3 = { new XYPoint(right, y1), new XYPoint(right, bottom) };
            XYPoint[] p4 = { new XYPoint(where, y1), new XYPoint(where, bottom) };

            var overlay1 = Chart.NewCurve<FilledCurve>();
            var overlay2 = Chart.NewCurve<FilledCurve>();

            overlay1.CoordinateSystem = overlay2.CoordinateSystem = CoordinateSystem;
            overlay1.DataList = p1;
            overlay1.DataList2 = p2;
            // Alpha 60 keeps both halves translucent so the bar colour shows through the shading.
            overlay1.Color = Color.FromArgb(60, Color.Black);
            overlay1.Color2 = Color.FromArgb(60, Color.White);

            overlay2.DataList = p3;
            overlay2.DataList2 = p4;
            overlay2.Color = Color.FromArgb(60, Color.Black);
            overlay2.Color2 = Color.FromArgb(60, Color.White);

            overlays.Add(overlay1);
            overlays.Add(overlay2);

            Chart.AddCurve(overlay1);
            Chart.AddCurve(overlay2);
        }

        private void InitializeAxisX(ICollection<Frequency> frequencies)
        {
            // With no frequencies, the placeholder axis from InitializeAxis is kept.
            if (frequencies.Count == 0) return;

            CoordinateSystem.XAxis.ClearLabels();
            CoordinateSystem.XAxis.ClearGridLines();
            CoordinateSystem.XAxis.LabelFormat = "0";
            CoordinateSystem.XAxis.SetUnits(Properties.Resources.kHz, 1);
            CoordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;
            CoordinateSystem.XAxis.Min = 0;
            // Slots run from 1 to Count, with an empty unit at each end. For example, 6
            // frequencies give an axis from 0 to 7.
            CoordinateSystem.XAxis.Max = frequencies.Count + 1;
            CoordinateSystem.XAxis.Logarithmic = false;

            int i = 0;
            // At most about eight labels are shown. With 20 frequencies skip is 2, so labels
            // appear at slots 1, 3, 5 … 19.
            int skip = frequencies.Count / 8;
            if (skip < 1)
                skip = 1;

            foreach (Frequency frequency in frequencies)
            {
                // i is tested before it is incremented, so the label lands on the 1-based slot of
                // this frequency.
                if (i++ % skip == 0 || i == 1)
                {
                    // Hz are shown as kHz rounded to two decimals, so 1500 becomes "1.5".
                    CoordinateSystem.XAxis.AddCustomLabel(i, Math.Round(frequency.Value / 1000f, 2).ToString());
                }
            }

            CoordinateSystem.XAxis.SetAutoGrid(0, frequencies.Count, frequencies.Count, LineStyle.None);

            InitializeBackground();
        }

        private void InitializeAxis()
        {
            CoordinateSystem.XAxis.ClearLabels();
            CoordinateSystem.XAxis.ClearGridLines();
            CoordinateSystem.XAxis.LabelFormat = "0";
            CoordinateSystem.XAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;
            CoordinateSystem.XAxis.SetUnits(Properties.Resources.Hz, 1);
            // A placeholder frequency range in Hz, kept until InitializeAxisX switches the axis to
            // slots.
            CoordinateSystem.XAxis.Min = 500;
            CoordinateSystem.XAxis.Max = 8000;
            CoordinateSystem.XAxis.Logarithmic = false;

            CoordinateSystem.YAxis.ClearLabels();
            CoordinateSystem.YAxis.ClearGridLines();
            CoordinateSystem.YAxis.LabelFormat = "0";
            CoordinateSystem.YAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;
            CoordinateSystem.YAxis.Min = 0;
            // The top at 1.1 leaves headroom above a full-height bar at 1.0 for the markers at Y =
            // 1.
            CoordinateSystem.YAxis.Max = 1.1;
            CoordinateSystem.YAxis.Logarithmic = false;

            CoordinateSystem.YAxis.SetAutoGrid(0, 1.1, 10, LineStyle.None);
        }

        void DrawStatusLabel(Graphics g, Rectangle offSetRect)
        {
            // Nothing is drawn unless pass/refer evaluation is enabled in the loaded settings.
            if (g == null || settings == null || !settings.CommonSettings.EnablePassRefer) return;

            Image statusImage = null;
            Point pos;
            if (status != TestStatus.None)
            {
                // The flags are checked in order, so Interrupted overrides Referred and Referred
                // overrides Passed. A status with none of these flags draws nothing.
                if ((status & TestStatus.Passed) != 0)
                    statusImage = StatusBitmap.Pass();
                if ((status & TestStatus.Referred) != 0)
                    statusImage = StatusBitmap.Refer();
                if ((status & TestStatus.Interrupted) != 0)
                    statusImage = StatusBitmap.Incomplete();
                if (statusImage == null) return;

                // The image is centred on this control's width, 2 px below the top of the print
                // rectangle.
                pos = new Point(ClientRectangle.Width / 2 - statusImage.Width / 2, 2);
                pos.Offset(offSetRect.Location);
                g.DrawImage(statusImage, new RectangleF(pos.X, pos.Y, statusImage.Width, statusImage.Height));
            }
            else
            {
                // With no status, a white 69×29 box is painted near the right edge.
                pos = new Point(offSetRect.Right - 69, 5);
                pos.Offset(offSetRect.Location);
                g.FillRectangle(new SolidBrush(Color.White), new RectangleF(pos.X, pos.Y, 69, 29));
            }
        }
    }
}
