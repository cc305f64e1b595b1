/*
 * Draws percentile-analysis results onto one or more charts: a filled curve for the percentile
 * lists and, when dynamic compression ratios are enabled, a box curve and per-frequency ratio
 * labels. LoadData copies or smooths the selected data source into the shared lists, optionally
 * converting them with ConversionSPLtoHL. Update snapshots those lists and pushes the copy to
 * every attached chart, marshalling onto a chart's UI thread when InvokeRequired. Attach must run
 * before a chart receives updates, and Dettach removes everything stored for that chart.
 * Data-changed and ratio events from the data objects call Update or edit the labels directly.
 */
namespace ZenveNo.HitRemCommon.PercentileAnalysis.UI
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    using ZenveNo.GeneralSuiteAndModuleInterface;
    using ZenveNo.IaGraph;

    using REMCommon;

    public class PercentileAnalysisOverlay
    {
        /// <summary>
        /// Selects which data set of the PercentileAnalysisData is shown; Undefined is the default
        /// value and the initial value of the view field.
        /// </summary>
        public enum ViewType
        {
            Undefined,
            Reference,
            Measurement,
            Gain
        }

        /// <summary>
        /// Added to a percentile Y value to place a ratio label above the curve; a point at Y 62.3
        /// puts its label at 67.3.
        /// </summary>
        private const int yOffsetDynamicCompressionRatio = 5;

        /// <summary>
        /// Guards the lists array contents, which LoadData, ClearCurve and Update reach from event
        /// threads as well as UI threads.
        /// </summary>
        private readonly object listsLock = new object();

        /// <summary>
        /// Each attached chart maps to exactly one filled curve; Dettach treats this dictionary as
        /// the record of which charts are attached.
        /// </summary>
        private readonly Dictionary<Chart, FilledCurveExtended> dictionaryChartCurve = 
            new Dictionary<Chart, FilledCurveExtended>();
        /// <summary>
        /// Keeps the manager a curve was registered with in Attach; Dettach drops the entry.
        /// </summary>
        private readonly Dictionary<FilledCurveExtended, FilledCurveExtendedManager> dictionaryCurveCurveManager =
            new Dictionary<FilledCurveExtended, FilledCurveExtendedManager>();
        /// <summary>
        /// One box curve per chart, created in Attach only when ShowDynamicCompressionRatio is set;
        /// Update fills it with the band rectangles.
        /// </summary>
        private readonly Dictionary<Chart, BoxCurve> dictionaryChartBoxCurve = 
            new Dictionary<Chart, BoxCurve>();
        /// <summary>
        /// Updated in Update and cleaned up in Dettach; entries hold the upper percentile list.
        /// </summary>
        private readonly Dictionary<Chart, PointsCurve> dictionaryChartPointsCurveTop =
            new Dictionary<Chart, PointsCurve>();
        /// <summary>
        /// Counterpart of the top dictionary, holding the lower percentile list.
        /// </summary>
        private readonly Dictionary<Chart, PointsCurve> dictionaryChartPointsCurveBottom =
            new Dictionary<Chart, PointsCurve>();
        /// <summary>
        /// Not readonly because PercentileAnalysisDataDynamicCompressionRatiosInitialized swaps in
        /// a rebuilt dictionary instead of editing this one while iterating it.
        /// </summary>
        private Dictionary<Chart, TextMarker[]> dictionaryChartTextMarkers = new Dictionary<Chart, TextMarker[]>();

        private readonly PercentileAnalysisData percentileAnalysisData;
        /// <summary>
        /// Points at the Reference, Measurement or Gain data of percentileAnalysisData; set only by
        /// the View setter.
        /// </summary>
        private PercentileAnalysisDataSingle percentileAnalysisDataSingle;

        /// <summary>
        /// Fixes the decimal separator to a dot for the ratio labels, whatever the machine culture.
        /// </summary>
        private readonly CultureInfo cultureInfo = new CultureInfo("en-us");
        /// <summary>
        /// Looked up with a point's X value to give the left edge of that point's box; the X value
        /// must be a key or the lookup throws.
        /// </summary>
        private readonly Dictionary<double, double> oneThirdOctaveLowerLimits = VisibleSpeechConstants.DictionaryOneThirdOctaveLowerLimits;
        /// <summary>
        /// Looked up with the same X value to give the right edge of the box.
        /// </summary>
        private readonly Dictionary<double, double> oneThirdOctaveUpperLimits = VisibleSpeechConstants.DictionaryOneThirdOctaveUpperLimits;

        /// <summary>
        /// One list per configured percentile, sized once in the constructor; LoadData refills
        /// these lists in place.
        /// </summary>
        private readonly List<XYPoint>[] lists;
        private bool showAsHL;
        private ViewType view;
        private bool setupForPrint;

        private readonly Color dynamicCompressionRatioColor = Color.FromArgb(20, 20, 20);

        /// <summary>
        /// The lists are created before View is assigned because the View setter calls Update,
        /// which runs LoadData into them.
        /// </summary>
        public PercentileAnalysisOverlay(PercentileAnalysisData percentileAnalysisData, ViewType view)
        {
            this.percentileAnalysisData = percentileAnalysisData;

            lock (listsLock)
            {
                lists = new List<XYPoint>[percentileAnalysisData.PercentileAnalysisSettings.Percentiles.Count];
                for (int i = 0; i < lists.Length; i++)
                {
                    lists[i] = new List<XYPoint>();
                }
            }

            // Assigning View picks percentileAnalysisDataSingle, which the subscription below
            // needs; the subscription stays on this source even if View changes later.
            View = view;

            percentileAnalysisDataSingle.PercentileAnalysisDataChanged += PercentileAnalysisDataPercentileAnalysisDataChanged;
            
            // Ratio changes are only followed in the Measurement view, the only view that creates
            // text markers in Attach.
            if (percentileAnalysisData.PercentileAnalysisSettings.ShowDynamicCompressionRatio &&
                view == ViewType.Measurement)
            {
                percentileAnalysisData.DataDynamicCompressionRatio.DynamicCompressionRatioChangedEvent +=
                    PercentileAnalysisDataDynamicCompressionRatioChanged;
            }
        }

        private void PercentileAnalysisDataPercentileAnalysisDataChanged()
        {
            Update();
        }

        /// <summary>
        /// Posts a label change to every chart with BeginInvoke, without checking InvokeRequired;
        /// index must be inside each chart's marker array.
        /// </summary>
        private void PercentileAnalysisDataDynamicCompressionRatioChanged(int index, double ratio)
        {
            foreach (KeyValuePair<Chart, TextMarker[]> kvp in dictionaryChartTextMarkers)
            {
                // Copied into a local so each posted delegate captures its own pair.
                KeyValuePair<Chart, TextMarker[]> pair = kvp;
                kvp.Key.BeginInvoke(
                    (MethodInvoker)(() =>
                    {
                        pair.Value[index].Text = GetRatioAsString(ratio);
                    }));
            }
        }

        /// <summary>
        /// Runs once ratios are known: keeps the first AvailableFrequencies.Length markers of each
        /// chart, places them at their frequency at Y 100 with the ratio text, and removes surplus
        /// markers, such as placeholders created in Attach when no frequencies were known yet. Each
        /// chart's marker array must be at least as long as AvailableFrequencies. The final Update
        /// then moves the labels to their curve heights and unhides them.
        /// </summary>
        private void PercentileAnalysisDataDynamicCompressionRatiosInitialized()
        {
            double[] availableFrequencies = percentileAnalysisData.AvailableFrequencies;
            
            Dictionary<Chart, TextMarker[]> dictionaryChartTextMarkersNew = new Dictionary<Chart, TextMarker[]>();
            foreach (KeyValuePair<Chart, TextMarker[]> kvp in dictionaryChartTextMarkers)
            {
                TextMarker[] textMarker = new TextMarker[availableFrequencies.Length];
                for (int i = 0; i < availableFrequencies.Length; i++)
                {
                    textMarker[i] = kvp.Value[i];

                    // Captured per iteration so a delayed delegate reads its own index, not the
                    // last loop value.
                    int iLocal = i;
                    if (kvp.Key.InvokeRequired)
                    {
                        kvp.Key.BeginInvoke(
                            (MethodInvoker)(() =>
                            {
                                textMarker[iLocal].Position = new XYPoint(availableFrequencies[iLocal], 100.0);
                                textMarker[iLocal].Text =
                                    GetRatioAsString(
                                        percentileAnalysisData.DataDynamicCompressionRatio.DynamicCompressionRatios[
                                            iLocal]);
                            }));
                    }
                    else
                    {
                        textMarker[iLocal].Position = new XYPoint(availableFrequencies[iLocal], 100.0);
                        textMarker[iLocal].Text =
                            GetRatioAsString(
                                percentileAnalysisData.DataDynamicCompressionRatio.DynamicCompressionRatios[iLocal]);
                    }
                }

                // Markers past the frequency count are taken off the chart and left out of the new
                // array.
                for (int i = availableFrequencies.Length; i < kvp.Value.Length; i++)
                {
                    TextMarker surplusMarker = kvp.Value[i];
                    Chart surplusChart = kvp.Key;
                    if (surplusChart.InvokeRequired)
                    {
                        surplusChart.BeginInvoke(
                            (MethodInvoker)(() =>
                            {
                                surplusChart.RemoveMarker(surplusMarker);
                            }));
                    }
                    else
                    {
                        surplusChart.RemoveMarker(surplusMarker);
                    }
                }
                dictionaryChartTextMarkersNew.Add(kvp.Key, textMarker);
            }
            // Replaced after the loop, since adding to or removing from a dictionary during
            // foreach throws.
            dictionaryChartTextMarkers = dictionaryChartTextMarkersNew;
            Update();
        }

        public bool ShowAsHL
        {
            get
            {
                return showAsHL;
            }
            set
            {
                // Skips a reload when the value does not change.
                if (showAsHL == value)
                {
                    return;
                }
                showAsHL = value;
                // Reloads so the lists are converted or reverted; ConversionSPLtoHL should be set
                // before this becomes true.
                Update();
            }
        }

        /// <summary>
        /// Passed to HITREMTools.ConvertSPLtoHL for every list when ShowAsHL is true.
        /// </summary>
        public double[] ConversionSPLtoHL { get; set; }

        public ViewType View
        {
            get
            {
                return view;
            }
            set
            {
                // Returning early keeps the data source and avoids an Update when the view is
                // unchanged.
                if (view == value)
                {
                    return;
                }
                view = value;
                switch (view)
                {
                    case ViewType.Reference:
                        percentileAnalysisDataSingle = percentileAnalysisData.DataReference;
                        break;
                    case ViewType.Measurement:
                        percentileAnalysisDataSingle = percentileAnalysisData.DataMeasurement;
                        break;
                    case ViewType.Gain:
                        percentileAnalysisDataSingle = percentileAnalysisData.DataGain;
                        break;
                    default:
                        // Undefined reaches this branch and throws, so only the three data views
                        // can be selected.
                        throw new ArgumentOutOfRangeException("value");
                }
                Update();
            }
        }

        public bool SetupForPrint
        {
            get
            {
                return setupForPrint;
            }
            // Only read by Attach to pick a 5 point or 7 point label font, so a change affects
            // charts attached afterwards; no Update is triggered.
            set
            {
                if (setupForPrint == value)
                {
                    return;
                }
                setupForPrint = value;
            }
        }

        /// <summary>
        /// A null chart or coordinate system makes this a silent no-op; attaching the same chart
        /// twice throws from Dictionary.Add.
        /// </summary>
        public void Attach(Chart chart, CoordinateSystem coordinateSystem, FilledCurveExtendedManager filledCurveExtendedManager)
        {
            if (chart == null || coordinateSystem == null)
            {
                return;
            }

            FilledCurveExtended priorityCurve = chart.NewCurve<FilledCurveExtended>();
            // Loads current data first so the curve is initialised with filled lists.
            LoadData();
            priorityCurve.Initialize(percentileAnalysisData.PercentileAnalysisSettings.Percentiles.Count, coordinateSystem, lists);
            // The filled curve is hidden when the data asks for it, or in the Gain view when peaks
            // and valleys are shown.
            priorityCurve.Hidden = percentileAnalysisData.HideCurve ||
                                   (percentileAnalysisData.PercentileAnalysisSettings.ShowPeaksAndValleys && View == ViewType.Gain);
            
            priorityCurve.Color = Color.FromArgb(percentileAnalysisData.CurveColor);
            chart.AddCurve(priorityCurve);
            filledCurveExtendedManager.AddCurve(priorityCurve);
            dictionaryChartCurve.Add(chart, priorityCurve);
            dictionaryCurveCurveManager.Add(priorityCurve, filledCurveExtendedManager);

            if (percentileAnalysisData.PercentileAnalysisSettings.ShowDynamicCompressionRatio)
            {
                if (View == ViewType.Measurement)
                {
                    double[] availableFrequencies = percentileAnalysisData.AvailableFrequencies;
                    // With no frequencies yet, placeholder markers are made for every
                    // one-third-octave frequency at X 0, and the handler is subscribed so they are
                    // placed once ratios arrive.
                    if (availableFrequencies.Length == 0)
                    {
                        availableFrequencies = new double[VisibleSpeechConstants.OneThirdOctaveFrequencies.Length];
                        percentileAnalysisData.DataDynamicCompressionRatio.DynamicCompressionRatiosInitializedEvent +=
                            PercentileAnalysisDataDynamicCompressionRatiosInitialized;
                    }

                    TextMarker[] listTextMarker = new TextMarker[availableFrequencies.Length];
                    for (int i = 0; i < availableFrequencies.Length; i++)
                    {
                        TextMarker textMarker = chart.NewTextMarker(false, false, ContentAlignment.MiddleCenter);
                        textMarker.CoordinateSystem = coordinateSystem;
                        if (setupForPrint)
                        {
                            textMarker.Font = new Font("Tahoma", 5.0f, FontStyle.Regular);
                        }
                        else
                        {
                            textMarker.Font = new Font("Tahoma", 7.0f, FontStyle.Regular);
                        }
                        textMarker.TextColor = dynamicCompressionRatioColor;
                        // Labels stay hidden until the ratios are initialised; Update later sets
                        // Hidden from HideCurve alone.
                        textMarker.Hidden = percentileAnalysisData.HideCurve ||
                                            !percentileAnalysisData.DataDynamicCompressionRatio.DynamicCompressionRatiosInitialized;

                        textMarker.TextBoxStyle = TextBoxStyle.NoBox;
                        // X is the band frequency; Y 100 is a start value that Update replaces
                        // with the curve height plus the offset.
                        textMarker.Position = new XYPoint(availableFrequencies[i], 100.00);
                        textMarker.Text = "";
                        chart.AddMarker(textMarker);
                        listTextMarker[i] = textMarker;
                    }
                    dictionaryChartTextMarkers.Add(chart, listTextMarker);
                }

                // The box curve is added for every view, unlike the labels, which exist only in
                // Measurement.
                BoxCurve boxCurve = chart.NewCurve<BoxCurve>();
                boxCurve.CoordinateSystem = coordinateSystem;
                boxCurve.Color = dynamicCompressionRatioColor;
                boxCurve.Hidden = percentileAnalysisData.HideCurve ||
                                  !percentileAnalysisData.DataDynamicCompressionRatio.DynamicCompressionRatiosInitialized;
                boxCurve.LineWidth = 0.7f;
                chart.AddCurve(boxCurve);

                dictionaryChartBoxCurve.Add(chart, boxCurve);
                // If ratios were already computed before this chart attached, the labels are
                // filled now because the event will not fire again.
                if (percentileAnalysisData.DataDynamicCompressionRatio.DynamicCompressionRatiosInitialized)
                {
                    PercentileAnalysisDataDynamicCompressionRatiosInitialized();
                }
            }
        }

        /// <summary>
        /// Removes every curve and marker stored for the chart; charts never passed to Attach are
        /// ignored.
        /// </summary>
        public void Dettach(Chart chart)
        {
            if (chart == null || !dictionaryChartCurve.ContainsKey(chart))
            {
                return;
            }
            FilledCurveExtended priorityCurve = dictionaryChartCurve[chart];
            chart.RemoveCurve(priorityCurve);
            dictionaryChartCurve.Remove(chart);
            dictionaryCurveCurveManager.Remove(priorityCurve);

            if (dictionaryChartTextMarkers.ContainsKey(chart))
            {
                TextMarker[] textMarker = dictionaryChartTextMarkers[chart];
                foreach (TextMarker t in textMarker)
                {
                    chart.RemoveMarker(t);
                }
                dictionaryChartTextMarkers.Remove(chart);
            }

            if (dictionaryChartBoxCurve.ContainsKey(chart))
            {
                chart.RemoveCurve(dictionaryChartBoxCurve[chart]);
                dictionaryChartBoxCurve.Remove(chart);
            }

            if (dictionaryChartPointsCurveTop.ContainsKey(chart))
            {
                chart.RemoveCurve(dictionaryChartPointsCurveTop[chart]);
                dictionaryChartPointsCurveTop.Remove(chart);
            }

            if (dictionaryChartPointsCurveBottom.ContainsKey(chart))
            {
                chart.RemoveCurve(dictionaryChartPointsCurveBottom[chart]);
                dictionaryChartPointsCurveBottom.Remove(chart);
            }
        }

        /// <summary>
        /// Empties every percentile list under the lock and hands the arrays back to each filled
        /// curve.
        /// </summary>
        public void ClearCurve()
        {
            lock (listsLock)
            {
                foreach (List<XYPoint> l in lists)
                {
                    l.Clear();
                }

                foreach (FilledCurveExtended priorityCurve in dictionaryChartCurve.Values)
                {
                    priorityCurve.LineCurveData = lists;
                }
            }
        }

        /// <summary>
        /// Reloads data, then copies it under the lock so delegates posted with BeginInvoke run on
        /// a snapshot that later LoadData calls do not change. The same snapshot array goes to
        /// every chart.
        /// </summary>
        private void Update()
        {
            LoadData();

            List<XYPoint>[] newdata;
            lock (listsLock)
            {
                newdata = new List<XYPoint>[lists.Length];
                for (int i = 0; i < lists.Length; i++)
                {
                    newdata[i] = new List<XYPoint>();
                    if (lists[i] != null)
                    {
                        newdata[i].AddRange(lists[i]);
                    }
                }
            }

            foreach (KeyValuePair<Chart, FilledCurveExtended> kvp in dictionaryChartCurve)
            {
                KeyValuePair<Chart, FilledCurveExtended> pair1 = kvp;
                // Work on a chart is posted to its UI thread when the caller is on another thread,
                // otherwise done directly; the same pattern repeats below.
                if (kvp.Key.InvokeRequired)
                {
                    kvp.Key.BeginInvoke(
                        (MethodInvoker)(() =>
                        {
                            pair1.Value.LineCurveData = newdata;
                            pair1.Value.Hidden = percentileAnalysisData.HideCurve ||
                                                 (percentileAnalysisData.PercentileAnalysisSettings.
                                                      ShowPeaksAndValleys && View == ViewType.Gain);
                            pair1.Value.Color = Color.FromArgb(percentileAnalysisData.CurveColor);
                            pair1.Key.UpdateUi();
                        }));
                }
                else
                {
                    pair1.Value.LineCurveData = newdata;
                    pair1.Value.Hidden = percentileAnalysisData.HideCurve ||
                                         (percentileAnalysisData.PercentileAnalysisSettings.ShowPeaksAndValleys &&
                                          View == ViewType.Gain);
                    pair1.Value.Color = Color.FromArgb(percentileAnalysisData.CurveColor);
                    pair1.Key.UpdateUi();
                }
            }

            if (percentileAnalysisData.PercentileAnalysisSettings.ShowDynamicCompressionRatio &&
                percentileAnalysisData.DataDynamicCompressionRatio.DynamicCompressionRatiosInitialized)
            {
                // Ratio labels follow the last percentile list; label j takes the Y of point j of
                // that list.
                int index = newdata.Length - 1;

                foreach (KeyValuePair<Chart, TextMarker[]> kvp in dictionaryChartTextMarkers)
                {
                    int j = 0;

                    foreach (TextMarker textMarker in kvp.Value)
                    {
                        TextMarker marker = textMarker;
                        int localJ = j;
                        if (kvp.Key.InvokeRequired)
                        {
                            kvp.Key.BeginInvoke(
                                (MethodInvoker)(() =>
                                {
                                    marker.Hidden = percentileAnalysisData.HideCurve;
                                    marker.TextColor = dynamicCompressionRatioColor;
                                    // Labels beyond the number of points keep their old position.
                                    if (newdata[index].Count > localJ)
                                    {
                                        marker.Position = new XYPoint(marker.Position.X,
                                            newdata[index][localJ].Y + yOffsetDynamicCompressionRatio);
                                    }
                                }));
                        }
                        else
                        {
                            marker.Hidden = percentileAnalysisData.HideCurve;
                            marker.TextColor = dynamicCompressionRatioColor;
                            if (newdata[index].Count > localJ)
                            {
                                marker.Position = new XYPoint(marker.Position.X,
                                    newdata[index][localJ].Y + yOffsetDynamicCompressionRatio);
                            }
                        }
                        j++;
                    }

                    Chart chartToRefresh = kvp.Key;
                    if (chartToRefresh.InvokeRequired)
                    {
                        chartToRefresh.BeginInvoke(
                            (MethodInvoker)(() =>
                            {
                                chartToRefresh.UpdateUi();
                            }));
                    }
                    else
                    {
                        chartToRefresh.UpdateUi();
                    }
                }

                int indexBottom = percentileAnalysisData.DataDynamicCompressionRatio.LowerPercentileIndex;
                int indexTop = percentileAnalysisData.DataDynamicCompressionRatio.UpperPercentileIndex;

                List<XYPoint> listBottom = new List<XYPoint>();
                List<XYPoint> listTop = new List<XYPoint>();
                // Starts at 1 because each step also reads point i - 1; the count comes from list
                // 0, so the lower and upper lists need at least that many points.
                for (int i = 1; i < newdata[0].Count; i++)
                {
                    double bottom = oneThirdOctaveLowerLimits[newdata[indexBottom][i].X];
                    double top = oneThirdOctaveUpperLimits[newdata[indexBottom][i].X];

                    double yBottom = REMUtility.Interpolate(newdata[indexBottom][i], newdata[indexBottom][i - 1], newdata[indexBottom][i].X);
                    // Both edges are evaluated at the lower list's X, so the upper list must share
                    // X values at each index.
                    double yTop = REMUtility.Interpolate(newdata[indexTop][i], newdata[indexTop][i - 1], newdata[indexBottom][i].X);

                    // Each box spans the band edges of that point's frequency, from the lower
                    // percentile level to the upper one.
                    XYPoint xyBottom = new XYPoint(bottom, yBottom);
                    XYPoint xyTop = new XYPoint(top, yTop);

                    listBottom.Add(xyBottom);
                    listTop.Add(xyTop);
                }

                foreach (KeyValuePair<Chart, BoxCurve> kvp in dictionaryChartBoxCurve)
                {
                    KeyValuePair<Chart, BoxCurve> pair1 = kvp;
                    if (kvp.Key.InvokeRequired)
                    {
                        kvp.Key.BeginInvoke(
                            (MethodInvoker)(() =>
                            {
                                pair1.Value.Hidden = percentileAnalysisData.HideCurve;
                                pair1.Value.Color = dynamicCompressionRatioColor;
                                pair1.Value.DataList = listBottom;
                                pair1.Value.DataList2 = listTop;
                            }));
                    }
                    else
                    {
                        pair1.Value.Hidden = percentileAnalysisData.HideCurve;
                        pair1.Value.Color = dynamicCompressionRatioColor;
                        pair1.Value.DataList = listBottom;
                        pair1.Value.DataList2 = listTop;
                    }
                }

                foreach (KeyValuePair<Chart, PointsCurve> kvp in dictionaryChartPointsCurveTop)
                {
                    KeyValuePair<Chart, PointsCurve> pair1 = kvp;
                    if (kvp.Key.InvokeRequired)
                    {
                        kvp.Key.BeginInvoke(
                            (MethodInvoker)(() =>
                            {
                                pair1.Value.Hidden = percentileAnalysisData.HideCurve;
                                pair1.Value.Color = Color.FromArgb(percentileAnalysisData.CurveColor);
                                pair1.Value.DataList = newdata[indexTop];
                            }));
                    }
                    else
                    {
                        pair1.Value.Hidden = percentileAnalysisData.HideCurve;
                        pair1.Value.Color = Color.FromArgb(percentileAnalysisData.CurveColor);
                        pair1.Value.DataList = newdata[indexTop];
                    }
                }

                foreach (KeyValuePair<Chart, PointsCurve> kvp in dictionaryChartPointsCurveBottom)
                {
                    KeyValuePair<Chart, PointsCurve> pair1 = kvp;
                    if (kvp.Key.InvokeRequired)
                    {
                        kvp.Key.BeginInvoke(
                            (MethodInvoker)(() =>
                            {
                                pair1.Value.Hidden = percentileAnalysisData.HideCurve;
                                pair1.Value.Color = Color.FromArgb(percentileAnalysisData.CurveColor);
                                pair1.Value.DataList = newdata[indexBottom];
                            }));
                    }
                    else
                    {
                        pair1.Value.Hidden = percentileAnalysisData.HideCurve;
                        pair1.Value.Color = Color.FromArgb(percentileAnalysisData.CurveColor);
                        pair1.Value.DataList = newdata[indexBottom];
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds each percentile list from the current source: raw copy when
        /// UseOnThirdOctaveAndOtherTimeWindow is set, otherwise smoothed with SmoothingIndex. The
        /// source may not have more lists than the percentile count from construction.
        /// </summary>
        private void LoadData()
        {
            lock (listsLock)
            {
                IList<XYPoint>[] originalData = percentileAnalysisDataSingle.PercentileAnalysisList;
                for (int i = 0; i < percentileAnalysisDataSingle.PercentileAnalysisList.Length; i++)
                {
                    if (percentileAnalysisDataSingle.PercentileAnalysisSettings.UseOnThirdOctaveAndOtherTimeWindow)
                    {
                        lists[i].Clear();
                        lists[i].AddRange(originalData[i]);
                    }
                    else
                    {
                        // SmoothData writes into lists[i] through the ref parameter.
                        HITREMTools.SmoothData(percentileAnalysisDataSingle.SmoothingIndex, originalData[i], ref lists[i]);
                    }
                    if (ShowAsHL)
                    {
                        // The converted list is copied back into the existing list so objects
                        // already handed to curves keep the same instance.
                        List<XYPoint> newList = HITREMTools.ConvertSPLtoHL(lists[i], ConversionSPLtoHL);
                        lists[i].Clear();
                        lists[i].AddRange(newList);
                    }
                }
            }
        }

        /// <summary>
        /// Rounds then formats to two decimals; 1.236 gives "1.24", and Math.Round rounds exact
        /// midpoints to the even digit.
        /// </summary>
        private string GetRatioAsString(double ratio)
        {
            return Math.Round(ratio, 2).ToString("0.00", cultureInfo);
        }

        /// <summary>
        /// Static, so one array is shared by every instance; the values rise from 63 to 20000.
        /// </summary>
        static readonly double[] freqtable =
        {
            63.00, 64.00, 65.00, 66.00, 67.00, 68.00, 69.00,
            70.00, 71.00, 72.00, 73.00, 74.00, 75.00, 76.00,
            77.00, 78.00, 80.00, 81.00, 82.00, 83.00, 84.00,
            85.00, 87.00, 88.00, 89.00, 90.00, 92.00, 93.00,
            94.00, 95.00, 97.00, 98.00, 100.00, 101.00, 103.00,
            104.00, 106.00, 107.00, 109.00, 110.00, 112.00, 113.00,
            115.00, 117.00, 119.00, 120.00, 122.00, 123.00, 125.00,
            127.00, 130.00, 131.00, 133.00, 135.00, 137.00, 139.00,
            141.00, 143.00, 145.00, 147.00, 150.00, 152.00, 154.00,
            157.00, 160.00, 161.00, 163.00, 165.00, 168.00, 170.00,
            173.00, 175.00, 178.00, 180.00, 183.00, 185.00, 188.00,
            191.00, 194.00, 197.00, 200.00, 202.00, 205.00, 208.00,
            211.00, 214.00, 218.00, 221.00, 224.00, 227.00, 230.00,
            233.00, 237.00, 240.00, 244.00, 247.00, 250.00, 254.00,
            259.00, 262.00, 266.00, 270.00, 274.00, 278.00, 282.00,
            286.00, 290.00, 294.00, 299.00, 303.00, 307.00, 311.00,
            315.00, 320.00, 325.00, 330.00, 335.00, 340.00, 345.00,
            350.00, 355.00, 360.00, 365.00, 370.00, 376.00, 381.00,
            387.00, 393.00, 400.00, 405.00, 410.00, 416.00, 422.00,
            428.00, 434.00, 440.00, 447.00, 453.00, 460.00, 466.00,
            473.00, 480.00, 487.00, 493.00, 500.00, 510.00, 520.00,
            525.00, 530.00, 540.00, 550.00, 555.00, 560.00, 570.00,
            580.00, 590.00, 600.00, 605.00, 610.00, 620.00, 630.00,
            640.00, 650.00, 660.00, 670.00, 680.00, 690.00, 700.00,
            710.00, 720.00, 730.00, 740.00, 750.00, 760.00, 770.00,
            785.00, 800.00, 810.00, 820.00, 830.00, 840.00, 855.00,
            870.00, 880.00, 890.00, 905.00, 920.00, 930.00, 940.00,
            955.00, 970.00, 985.00, 1000.00, 1015.00, 1030.00, 1045.00,
            1060.00, 1075.00, 1090.00, 1105.00, 1120.00, 1135.00, 1150.00,
            1170.00, 1190.00, 1205.00, 1220.00, 1235.00, 1250.00, 1275.00,
            1300.00, 1315.00, 1330.00, 1350.00, 1370.00, 1390.00, 1410.00,
            1430.00, 1450.00, 1475.00, 1500.00, 1520.00, 1540.00, 1570.00,
            1600.00, 1615.00, 1630.00, 1655.00, 1680.00, 1705.00, 1730.00,
            1755.00, 1780.00, 1805.00, 1830.00, 1855.00, 1880.00, 1910.00,
            1940.00, 1970.00, 2000.00, 2025.00, 2050.00, 2080.00, 2110.00,
            2145.00, 2180.00, 2210.00, 2240.00, 2270.00, 2300.00, 2335.00,
            2370.00, 2405.00, 2440.00, 2470.00, 2500.00, 2545.00, 2590.00,
            2625.00, 2660.00, 2700.00, 2740.00, 2780.00, 2820.00, 2860.00,
            2900.00, 2950.00, 3000.00, 3035.00, 3070.00, 3110.00, 3150.00,
            3200.00, 3250.00, 3300.00, 3350.00, 3400.00, 3450.00, 3500.00,
            3550.00, 3600.00, 3650.00, 3705.00, 3760.00, 3815.00, 3870.00,
            3934.00, 4000.00, 4050.00, 4100.00, 4160.00, 4220.00, 4280.00,
            4340.00, 4405.00, 4470.00, 4535.00, 4600.00, 4665.00, 4730.00,
            4799.00, 4870.00, 4935.00, 5000.00, 5099.00, 5200.00, 5250.00,
            5300.00, 5399.00, 5500.00, 5550.00, 5600.00, 5699.00, 5800.00,
            5899.00, 6000.00, 6050.00, 6100.00, 6199.00, 6300.00, 6399.00,
            6500.00, 6599.00, 6700.00, 6799.00, 6900.00, 6999.00, 7100.00,
            7199.00, 7300.00, 7399.00, 7500.00, 7599.00, 7700.00, 7849.00,
            8000.00, 8099.00, 8200.00, 8299.00, 8400.00, 8549.00, 8700.00,
            8849.00, 9000.00, 9099.00, 9200.00, 9299.00, 9400.00, 9549.00,
            9700.00, 9849.00, 10000.00, 10149.00, 10300.00, 10449.00, 10600.00,
            10749.00, 10900.00, 11049.00, 11200.00, 11349.00, 11500.00, 11698.00,
            11900.00, 12049.00, 12200.00, 12349.00, 12500.00, 12748.00, 13000.00,
            13149.00, 13300.00, 13499.00, 13700.00, 13849.00, 14000.00, 14248.00,
            14500.00, 14748.00, 15000.00, 15199.00, 15400.00, 15697.00, 16000.00,
            16149.00, 16300.00, 16548.00, 16800.00, 17048.00, 17300.00, 17647.00,
            18000.00, 18149.00, 18300.00, 18548.00, 18800.00, 19098.00, 19400.00,
            19698.00, 20000.00
        };
    }
}
