/*
 * Draws a speech-intelligibility audiogram into a print page: level in dB on the X axis, percent
 * on a left Y axis and on an inverted right Y axis. PopulateTestData gathers every speech test of
 * the given sessions into TestDataListX, flagging those of the most recent session for colour. A
 * print first builds the shading, a 50 % line and the phone and free-field norm curves, then one
 * SpeechUILogic per test, then renders the chart. The norm curves must exist before the
 * SpeechUILogic objects are made, because each test's norm SRT is read from them. PrintType and
 * PrintSettings act as setting commands that rebuild the element's state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZenveNo.IaGraph;
using ZenveNo.GeneralSuiteAndModuleInterface;
using System.Windows.Forms;
using ZenveNo.AudiogramSuiteAndModuleInterface;
using ZenveNo.DatabaseInterface;
using ZALNERO.AUD.AUDData;
using ZALNERO.AUD.SettingsData;
using ZALNERO.AUD.TestUI;
using ZALNERO.AUD.AUDTestUIPrint.Properties;
using ZenveNo.PrintWizard;


using AUDRes = ZALNERO.AUD.AUDCommon.Resource;

namespace ZALNERO.AUD.AUDTestUIPrint
{
    /// <summary>
    /// Explains how to print Speech tests.
    /// </summary>
    public class PrintUISpeech : PrintElementBase, IPrintable
    {
        /// <summary>
        /// Normal coordinates for speech curves
        /// </summary>
        CoordinateSystem coordinateSystemSpeech1;

        /// <summary>
        /// Inverted coordinates for speech curves
        /// </summary>
        CoordinateSystem coordinateSystemSpeech2;

        /// <summary>
        /// Shades background between speech curves white
        /// </summary>
        FilledCurve curveShading;

        /// <summary>
        /// Light grey horizontal line at 50 % across the full X range; the norm SRT values are read
        /// where the norm curves cross this level.
        /// </summary>
        LineCurve middleCurve;

        /// <summary>
        /// Curve over shaded white part, but turned off in design mode
        /// </summary>
        LineCurve multiNormCurvePhone;
        /// <summary>
        /// Single-syllable norm curve shared by AC and IP tests; its 50 % crossing becomes
        /// NormSingleSRTValue of those tests.
        /// </summary>
        LineCurve singleNormCurvePhone;

        /// <summary>
        /// Designates the single syllabic word lists curve as phonetically balanced
        /// </summary>
        TextMarker singleSyllabicMarkerPhone;
        /// <summary>
        /// Designates the multisyllabic word lists curve as phonetically balanced
        /// </summary>
        TextMarker multiSyllabicMarkerPhone;

        /// <summary>
        /// Multi-syllable free-field norm curve, drawn only when a free-field test is present.
        /// </summary>
        LineCurve multiNormCurveFF;
        /// <summary>
        /// Single-syllable free-field norm curve, drawn only when a free-field test is present.
        /// </summary>
        LineCurve singleNormCurveFF;

        /// <summary>
        /// Description text at the first point of the free-field single-syllable curve, shown only
        /// when ShowNormcurveDescriptions is on.
        /// </summary>
        TextMarker singleSyllabicMarkerFF;
        /// <summary>
        /// Description text at the first point of the free-field multi-syllable curve, shown only
        /// when ShowNormcurveDescriptions is on.
        /// </summary>
        TextMarker multiSyllabicMarkerFF;

        /// <summary>
        /// Names of the page element types; the PrintType setter matches a chosen type's Name
        /// against these to decide which setting to change.
        /// </summary>
        const string border = "Border";
        const string defaultType = "default";
        const string printElementName = "Speech Graph";
        const string rotateText = "Rotate";
        const string headerText = "Header";
        const string showHideNrmDescriptions = "Show or Hide norm curve descriptions"; 

        /// <summary>
        /// Rebuilt on every normal print by PopulateTestUI; both PopulateNormCurves methods write
        /// the norm SRT values into its entries.
        /// </summary>
        List <SpeechUILogic> speechUILogicList = new List<SpeechUILogic>();
        System.ComponentModel.IContainer components;
        /// <summary>
        /// Created in InitializeComponent; it holds every coordinate system, curve and marker this
        /// element draws.
        /// </summary>
        private Chart chart;

        /// <summary>
        /// Constructor for PrintUISpeech
        /// </summary>
        public PrintUISpeech()
        {
            // The chart must exist before anything below or in InitializeCoordinates touches it.
            InitializeComponent();

            PrintName = printElementName;
            PrintDisplayName = Resources.Speech;
            // The first entry is the plain speech graph; the other four are commands handled by
            // the PrintType setter.
            SetPrintTypes = new PageElementTypeCollection(new PageElementType[]
            {
                new PageElementType(defaultType, Resources.Speech, true),
                new PageElementType(border, Resources.ToggleBorder, false),
                new PageElementType(rotateText, Resources.Rotate, false),
                new PageElementType(headerText, Resources.Header, false),
                new PageElementType(showHideNrmDescriptions, Resources.showHideNormcurveDescription, false)
            });
            // Set through base because the overridden setter never stores a value, and "default"
            // matches none of its cases.
            base.PrintType = GetPrintTypes[0];
            // GetFrequencies reads its HighFrequency and EHF flags from this value.
            ElementSettings.TestTypes = AUDCommon.Enums.AUDTestType.SpeechIntelligibility;
        }

        /// <summary>
        /// Loads the given sessions through the base class, then builds the axes so the element can
        /// be printed without any settings being assigned first.
        /// </summary>
        public PrintUISpeech(IEnumerable<ISession> currentSessions)
            : this()
        {
            PopulateSessions(currentSessions);
            InitializeCoordinates(); 
        }

        /// <summary>
        /// The getter passes the base value through unchanged.
        /// </summary>
        public override string PrintSettings
        {
            get
            {
                return base.PrintSettings;
            }
            set
            {
                // Data is reloaded through GetData only when the settings text really changes, but
                // the test list and the axes are rebuilt on every assignment, even when the same
                // value is set again.
                if (value != base.PrintSettings)
                {
                    base.PrintSettings = value;
                    GetData();
                }
                PopulateTestData((IEnumerable<Session>)SessionDataList);
                InitializeCoordinates();
            }
        }

        /// <summary>
        /// The setter never stores the value; each type acts as a one-shot command that changes
        /// ElementSettings and then calls SetData.
        /// </summary>
        public override PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }
            set
            {
                // A null type and any name outside the four cases, such as "default", leave the
                // settings unchanged.
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case border:
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;
                        case rotateText:
                            // Steps through 0, 90, 180 and 270, then back to 0; a value of 270
                            // becomes 360 here and is reset.
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                            {
                                ElementSettings.Rotation = 0;
                            }
                            SetData();
                            break;
                        case headerText:
                            // Opens a modal dialog seeded with the current header; the header is
                            // stored only when the user confirms with OK.
                            UI.SpeechHeader hdr = new UI.SpeechHeader();
                            hdr.Header = ElementSettings.Header;
                            if (hdr.ShowDialog() == DialogResult.OK)
                            {
                                ElementSettings.Header = hdr.Header;
                                SetData();
                            }
                            break;

                        case showHideNrmDescriptions:
                            ElementSettings.ShowNormcurveDescriptions = !ElementSettings.ShowNormcurveDescriptions;
                            SetData();

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Called from a thread other than the control's, it re-enters itself on the UI thread
        /// through the blocking Invoke, so all chart work runs on that thread.
        /// </summary>
        public void Print(System.Drawing.Graphics content, IControl controlRef, bool designMode)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new PrintDelegate(this.Print), new object[] { content, controlRef, designMode });
            }
            else
            {
                content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                // The float print bounds are cut to whole pixels. Rotate takes the rectangle by
                // ref and may change it to the rotated drawing area.
                Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
                ZenveNo.UI.Shapes.Rotate(content, ref rect, ElementSettings.Rotation);
                if (designMode)
                {
                    // Design mode draws only the frame, the shading and the norm curves, without
                    // any test curves.
                    PrintForDesigMode(content, rect);
                }
                else
                {
                    Print(content, rect);
                }
                // The border is drawn last so it lies on top of the chart.
                if (ElementSettings.Border)
                {
                    DrawBorder(content, rect);
                }
            }
        }

        /// <summary>
        /// Maps three corners of the first coordinate system to screen points and draws its top and
        /// right edges as 1-pixel black lines over the rendered chart. It does nothing when the
        /// graphics or the chart is null.
        /// </summary>
        private void RepairGraphBorders(Graphics content, Rectangle rect)
        {
            if (content == null || chart == null || chart.CoordinateSystems[0] == null)
            {
                return;
            }
            CoordinateSystem cs = chart.CoordinateSystems[0];

            // Top-left is (X min, Y max), top-right is (X max, Y max) and bottom-right is (X max,
            // Y min), all in that system's data units.
            Point topLeft = cs.ToScreen(new XYPoint(cs.XAxis.Min, cs.YAxis.Max));
            Point TopRight = cs.ToScreen(new XYPoint(cs.XAxis.Max, cs.YAxis.Max));
            Point bottomRight = cs.ToScreen(new XYPoint(cs.XAxis.Max, cs.YAxis.Min));

            content.DrawLine(new Pen(Brushes.Black, 1f), topLeft, TopRight);
            content.DrawLine(new Pen(Brushes.Black, 1f), TopRight, bottomRight); 
        }

        /// <summary>
        /// Returns true at the first test whose conduction matches and false for an empty list. The
        /// norm-curve methods use it to skip curve types that no test uses.
        /// </summary>
        bool DoesDataInclude(ConductionTypes conductor)
        {
            foreach (var item in TestDataListX)
            {
                if (((SpeechData)item.Key).Conduction == conductor)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the type of frequency list input. Can be used to return the HFA or Speech lists,
        /// Line lists, label lists, or graduation list.
        /// </summary>
        /// <param name="listType"></param>
        /// <param name="setup"></param>
        /// <param name="frequencylist"></param>
        /// <param name="max"></param>
        /// <param name="min"></param>
        /// <returns></returns>
        public bool GetFrequencies(AUDCommon.Enums.Frequencies listType, Protocol setup, ref double[] frequencylist, ref double max, ref double min)
        {
            Protocol s;

            // With no protocol, a new default Protocol supplies the tone settings.
            if (setup == null)
                s = new Protocol();
            else
                s = setup;

            //
            // Can't preset these variables because the jump (left arrow in low freq region)
            // makes that impractical
            //
            bool hide = s.ToneSettings.HideUnselectedFrequencies;
            List<int> freqList = s.ToneSettings.ToneAudiometriHLMCL;

            List<double> frequencylistL = new List<double>();
            // The test-type flags choose between the high-frequency list (8000 Hz and up), the
            // extended list and the standard list that ends at 8000 Hz.
            bool highFreqLine = Convert.ToBoolean(ElementSettings.TestTypes & AUDCommon.Enums.AUDTestType.HighFrequency);
            bool ext_Hfa = Convert.ToBoolean(ElementSettings.TestTypes & AUDCommon.Enums.AUDTestType.EHF);
            //
            // Don't empty it here. Can be used by left and right.
            //

            if (hide || listType == AUDCommon.Enums.Frequencies.ValidTestFrequencies)
            {
                // Copies the configured frequencies. For example, with neither flag set and {250,
                // 500, 1000, 2000, 4000, 8000, 10000}, the loop stops at 10000, 1000 is appended,
                // and the sorted result is {250, 500, 1000, 1000, 2000, 4000, 8000}, giving min
                // 250 and max 8000.
                foreach (int f in freqList)
                {
                    if (highFreqLine)
                    {
                        // In the high-frequency case, values below 8000 are dropped one by one
                        // rather than stopping the loop.
                        if (f >= 8000)
                        {
                            frequencylistL.Add(f);
                        }
                    }
                    else
                    {
                        if (ext_Hfa)
                        {
                            frequencylistL.Add(f);
                        }
                        else
                        {
                            // Ends the copy at the first value above 8000, so any frequency listed
                            // after it is skipped even if it is lower.
                            if (f > 8000) break;
                            frequencylistL.Add(f);
                        }
                    }
                }

                /* DUE TO TECHNICAL LIMITATIONS THE JUMP LINES COULD NOT BE DRAWN 
                 * IN THE LEFT DIRECTION (THERE BEEN LINES IN THE INTERNAL CHART OBJECT WHERE           
                 * THEY WAS GOING TO BEEN DRAWN * HIDDEN BUT STILL WAS THERE).
                 *****************************************************/
                /* HFA dB HL (up to 12500 Hz)
                 */
                if (!highFreqLine)
                    frequencylistL.Add(1000);
                else
                    frequencylistL.Add(12500);
                //
                // Let's sort it, actually the freqList is sorted
                // but there may be doubles.
                //
                frequencylistL.Sort();
            }

                /* The 8TH-order Freq list. Nine frequencies.
                */
            else if (highFreqLine)
            {
                // Fixed high-frequency list of nine values from 8000 to 20000 Hz.
                frequencylistL.Add(8000);
                frequencylistL.Add(9000);
                frequencylistL.Add(10000);
                frequencylistL.Add(11200);
                frequencylistL.Add(12500);
                frequencylistL.Add(14000);
                frequencylistL.Add(16000);
                frequencylistL.Add(18000);
                frequencylistL.Add(20000);
            }

                /* The 11-th 'order Freq list. Label frequencies.
                */
            else
            {
                // Fixed standard list of eleven values from 125 to 8000 Hz, extended with eight
                // more, up to 20000 Hz, when the EHF flag is set.
                frequencylistL.Add(125);
                frequencylistL.Add(250);
                frequencylistL.Add(500);
                frequencylistL.Add(750);
                frequencylistL.Add(1000);
                frequencylistL.Add(1500);
                frequencylistL.Add(2000);
                frequencylistL.Add(3000);
                frequencylistL.Add(4000);
                frequencylistL.Add(6000);
                frequencylistL.Add(8000);
                if (ext_Hfa)
                {
                    frequencylistL.Add(9000);
                    frequencylistL.Add(10000);
                    frequencylistL.Add(11200);
                    frequencylistL.Add(12500);
                    frequencylistL.Add(14000);
                    frequencylistL.Add(16000);
                    frequencylistL.Add(18000);
                    frequencylistL.Add(20000);
                }
            }

            // The list is sorted or built in ascending order, so its first and last items are the
            // minimum and maximum. With an empty list, false is returned and the ref arguments
            // keep their values.
            if (frequencylistL.Count > 0)
            {
                min = frequencylistL[0];
                max = frequencylistL[frequencylistL.Count - 1];
                frequencylist = frequencylistL.ToArray();

                return true;
            }
            else return false;
        }

        /// <summary>
        /// Turns a frequency in Hz into a kHz label, written without a leading zero below 1 kHz;
        /// for example 500 gives ".5" and 11200 gives "11.2".
        /// </summary>
        protected static string GetFrequencyLabel(double frequency)
        {
            // The cast truncates, so 11200.7 still matches 11200, but a value such as 11199.9
            // becomes 11199 and matches nothing.
            switch ((int)frequency)
            {
                case 125:
                    return ".125";
                case 250:
                    return ".25";
                case 500:
                    return ".5";
                case 750:
                    return ".75";
                case 1000:
                    return "1";
                case 1500:
                    return "1.5";
                case 2000:
                    return "2";
                case 3000:
                    return "3";
                case 4000:
                    return "4";
                case 6000:
                    return "6";
                case 8000:
                    return "8";
                case 9000:
                    return "9 ";
                case 10000:
                    return "10";
                case 11200:
                    return "11.2";
                case 12500:
                    return "12.5";
                case 14000:
                    return "14";
                case 16000:
                    return "16";
                case 18000:
                    return "18";
                case 20000:
                    return "20";
                // Any frequency outside the list gets an empty label.
                default:
                    return "";


            }
        }


        private void PopulateTestUI()
        {
            // Creates one SpeechUILogic per speech test on the first coordinate system, with
            // colour only for tests from the latest session. This must run after the norm curves
            // exist, or both SRT values stay double.MinValue. The logic of an earlier print is
            // cleared first.
            foreach (var item in speechUILogicList)
                item.ClearAll();
            speechUILogicList.Clear();
            foreach (var item in TestDataListX)
            {
                SpeechData speech = (SpeechData)item.Key;
                bool inColor = item.Value;
                // double.MinValue marks "no 50 % crossing found"; it stays when the conduction is
                // not AC, IP or FF or when the norm curve is missing.
                double ph = double.MinValue; double mu = double.MinValue;
                // Without a protocol, SRT values are not shown on the speech audiogram.
                bool showSRTOnSpeechAg = audProtocol != null ? audProtocol.SpeechSettings.ShowSRTonSpeechAudiogram : false;
                GetSRTValue(ref ph, ref mu, speech);

                // Every test is drawn on the normal coordinate system, whatever its conduction.
                SpeechUILogic speechLogic = new SpeechUILogic(speech, coordinateSystemSpeech1, chart, showSRTOnSpeechAg, inColor);
                speechLogic.NormSingleSRTValue = ph;
                speechLogic.NormMultiSRTValue = mu;
                speechUILogicList.Add(speechLogic);
            }
        }


        private void GetSRTValue(ref double ph, ref double mu, TestData d)
        {
            // AC and IP (phones and insert phones) share the phone norm curves, and FF uses the
            // free-field ones.
            // For any other conduction, or when a curve is missing, the value passed in is left
            // unchanged.
            if (((SpeechData)d).Conduction == ConductionTypes.AC ||
                ((SpeechData)d).Conduction == ConductionTypes.IP)
            {
                if (singleNormCurvePhone != null)
                {
                    ph = NormSRTValue(singleNormCurvePhone.DataList);
                }
                if (multiNormCurvePhone != null)
                {
                    mu = NormSRTValue(multiNormCurvePhone.DataList);
                }
            }
            else
                if (((SpeechData)d).Conduction == ConductionTypes.FF)
                {
                    if (singleNormCurveFF != null)
                    {
                        ph = NormSRTValue(singleNormCurveFF.DataList);
                    }
                    if (multiNormCurveFF != null)

                    {
                        mu = NormSRTValue(multiNormCurveFF.DataList);
                    }
                }
        }

        /// <summary>
        /// Each SpeechUILogic redraws its curves from its test data; Print calls this after
        /// resizing the control to the print rectangle.
        /// </summary>
        private void UpdateCurves()
        {
            foreach (var item in speechUILogicList)
            {
                item.OnDataChanged();
            }
        }

        /// <summary>
        /// Returns the X value at the first segment whose ends lie on opposite sides of Y = 50 or
        /// touch it, using Interpolation.Linear. For points (20, 30) and (40, 70), 50 lies halfway
        /// between the Y values, so a linear map gives X = 30.
        /// </summary>
        static double NormSRTValue(IList<XYPoint> data)
        {
            double result = double.MinValue;
            // A null list or fewer than two points has no segment, so the result stays
            // double.MinValue.
            if (data != null && data.Count > 1)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    // Stops at the last point, because each step also reads the point after it.
                    if (i + 1 == data.Count) break;

                    // Rising and falling segments are handled alike; a point exactly at 50
                    // satisfies the first test.
                    if (data[i].Y <= 50 && data[i + 1].Y >= 50)
                    {
                        result = Interpolation.Linear(50, data[i].Y, data[i + 1].Y, data[i].X, data[i + 1].X);
                        break;
                    }
                    else
                        if (data[i].Y >= 50 && data[i + 1].Y <= 50)
                        {
                            result = Interpolation.Linear(50, data[i].Y, data[i + 1].Y, data[i].X, data[i + 1].X);
                            break;
                        }
                }
            }
            return result;
        }


        /// <summary>
        /// Builds two coordinate systems on the same X range: the first has percent rising upward
        /// on the left, and the second has percent running downward on the right.
        /// </summary>
        protected void InitializeCoordinates()
        {
            // The chart draws the axes of every coordinate system it holds, so the ones of an
            // earlier call are cleared before the two new ones are made.
            chart.ClearAll();
            // -10 to 120
            coordinateSystemSpeech1 = chart.NewCoordinateSystem();
            coordinateSystemSpeech1.LockAxesAspectRatio(1.0, 2.0);
            coordinateSystemSpeech1.XAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;
            coordinateSystemSpeech1.YAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;

            #region XAxis

            Axis xaxis = coordinateSystemSpeech1.XAxis;

            // The axis runs 1 dB past the outer labels at -10 and 120, so the end labels and grid
            // lines do not sit on the frame.
            xaxis.Min = -11;
            xaxis.Max = 121;
            xaxis.SetUnits(AUDRes.textdB, 1);
            xaxis.Logarithmic = false;
            xaxis.LabelFormat = "0";
            xaxis.OrderIndex = -1;

            xaxis.AddCustomLabel(-10.0, "-10", 1);
            xaxis.AddCustomLabel(0, "0", 1);
            xaxis.AddCustomLabel(10, "10", 1);
            xaxis.AddCustomLabel(20, "20", 1);
            xaxis.AddCustomLabel(30, "30", 1);
            xaxis.AddCustomLabel(40, "40", 1);
            xaxis.AddCustomLabel(50, "50", 1);
            xaxis.AddCustomLabel(60, "60", 1);
            xaxis.AddCustomLabel(70, "70", 1);
            xaxis.AddCustomLabel(80, "80", 1);
            xaxis.AddCustomLabel(90, "90", 1);
            xaxis.AddCustomLabel(100, "100", 1);
            xaxis.AddCustomLabel(110, "110", 1);
            xaxis.AddCustomLabel(120, "120", 1);
            xaxis.AddGridLines(LineStyle.None, Color.DarkGray, -10.0, -5.0, 0, 5.0, 10.0, 15.0, 20.0, 25.0, 30.0, 35.0, 40.0, 45.0, 50.0, 55.0, 60.0, 65.0, 70.0, 75.0, 80.0, 85.0, 90.0, 95.0, 100.0, 105.0, 110.0, 115, 120.0);
            #endregion

            #region YAxis

            Axis yaxis = coordinateSystemSpeech1.YAxis;

            yaxis.LabelFormat = "0";
            yaxis.SetUnits(AUDRes.textPercent_SR, 1);
            // Y runs 2 % past 0 and 100 on each side, for the same reason as the X margin; the
            // grid line at 102 marks the top edge.
            yaxis.Min = -2;
            yaxis.Max = 102;
            yaxis.Logarithmic = false;
            yaxis.AxisPlacement = Placement.Left;

            yaxis.AddCustomLabel(0, "0", 1);
            yaxis.AddCustomLabel(10, "10", 1);
            yaxis.AddCustomLabel(20, "20", 1);
            yaxis.AddCustomLabel(30, "30", 1);
            yaxis.AddCustomLabel(40, "40", 1);
            yaxis.AddCustomLabel(50, "50", 1);
            yaxis.AddCustomLabel(60, "60", 1);
            yaxis.AddCustomLabel(70, "70", 1);
            yaxis.AddCustomLabel(80, "80", 1);
            yaxis.AddCustomLabel(90, "90", 1);
            yaxis.AddCustomLabel(100, "100", 1);
            yaxis.AddGridLines(LineStyle.None, Color.DarkGray, 0, 10.0, 20.0, 30.0, 40.0, 50.0, 60.0, 70.0, 80.0, 90.0, 100.0, 102.0);
            #endregion

            #region Duplicate coordinates


            // The second system repeats the X range without labels or units and has its own
            // right-hand percent scale.
            coordinateSystemSpeech2 = chart.NewCoordinateSystem();
            coordinateSystemSpeech2.LockAxesAspectRatio(1.0, 2.0);
            coordinateSystemSpeech2.XAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;
            coordinateSystemSpeech2.YAxis.UnitTextPosition = UnitTextPlacement.InsideCoordinate;

            Axis xaxis1 = coordinateSystemSpeech2.XAxis;
            xaxis1.Min = -11;
            xaxis1.Max = 121;
            xaxis1.Logarithmic = false;
            xaxis1.LabelFormat = "0";
            xaxis1.OrderIndex = -2;


            Axis yaxis1 = coordinateSystemSpeech2.YAxis;
            yaxis1.LabelFormat = "0";
            yaxis1.SetUnits(AUDRes.textPercent_SD, 1);
            // Min above Max inverts this axis, so 0 is at the top and 100 at the bottom on the
            // right-hand side.
            yaxis1.Min = 102;
            yaxis1.Max = -2;
            yaxis1.Logarithmic = false;
            yaxis1.AxisPlacement = Placement.Right;
            yaxis1.OrderIndex = -2;


            yaxis1.AddCustomLabel(0, "0", 1);
            yaxis1.AddCustomLabel(10, "10", 1);
            yaxis1.AddCustomLabel(20, "20", 1);
            yaxis1.AddCustomLabel(30, "30", 1);
            yaxis1.AddCustomLabel(40, "40", 1);
            yaxis1.AddCustomLabel(50, "50", 1);
            yaxis1.AddCustomLabel(60, "60", 1);
            yaxis1.AddCustomLabel(70, "70", 1);
            yaxis1.AddCustomLabel(80, "80", 1);
            yaxis1.AddCustomLabel(90, "90", 1);
            yaxis1.AddCustomLabel(100, "100", 1);
            yaxis1.AddGridLines(LineStyle.None, Color.DarkGray, 0, 10.0, 20.0, 30.0, 40.0, 50.0, 60.0, 70.0, 80.0, 90.0, 100.0, 102.0);
            #endregion
        }

        /// <summary>
        /// Must not be done in Current session. 
        /// In addition, only populate these 4 for Speech data
        /// </summary>
        protected void InitializeGraph()
        {
            #region Title
            // An empty header falls back to a title joined from two resource strings with " - ".
            if (ElementSettings != null 
                && ElementSettings.Header != string.Empty)
            {
                chart.TitleText = ElementSettings.Header;
            }
            else
            {
                chart.TitleText = Resources.RightFF1 + " - " + Resources.LeftFF2;
            }
            #endregion

            #region Curve shading

            // The old curve is removed before a new one is made, so repeated calls do not stack
            // shading layers on the chart.
            if (curveShading != null)
            {
                chart.RemoveCurve(curveShading);
            }
            curveShading = chart.NewCurve<FilledCurve>();
            if (coordinateSystemSpeech1 != null)
            {
                curveShading.CoordinateSystem = coordinateSystemSpeech1;
            }
            else
            {
                // Falls back to the second system only when the first has not been built.
                curveShading.CoordinateSystem = coordinateSystemSpeech2; ;
            }
            curveShading.Color = Color.White;
            curveShading.Color2 = Color.White;
            // Added with an order value of -15, below the 10 used for the 50 % line.
            chart.AddCurve(-15, curveShading);

            #endregion

            #region Middle curve
            if (middleCurve != null)
            {
                chart.RemoveCurve(middleCurve);
            }
            middleCurve = chart.NewCurve<LineCurve>();
            if (coordinateSystemSpeech1 != null)
            {
                middleCurve.CoordinateSystem = coordinateSystemSpeech1;
            }
            else
            {
                middleCurve.CoordinateSystem = coordinateSystemSpeech2; ;
            }
            middleCurve.Color = Color.LightGray;
            middleCurve.LineWidth = 3f;

            // The line spans the axis limits from -11 to 121 at Y = 50.
            middleCurve.DataList.Add(new XYPoint(middleCurve.CoordinateSystem.XAxis.Min, 50));
            middleCurve.DataList.Add(new XYPoint(middleCurve.CoordinateSystem.XAxis.Max, 50));

            chart.AddCurve(10, middleCurve);

            #endregion

            // These two steps read TestDataListX, so the test list must be filled before a graph
            // is built with norm curves.
            PopulatePhoneNormCurves();

            PopulateFFNormCurves();
        }

        /// <summary>
        /// Rebuilds the AC/IP norm curves and their descriptions and pushes their SRT values into
        /// every current SpeechUILogic. The old curves are removed even when no phone test remains.
        /// </summary>
        private void PopulatePhoneNormCurves()
        {
            if (multiNormCurvePhone != null)
            {
                chart.RemoveCurve(multiNormCurvePhone);
            }
            if (singleNormCurvePhone != null)
            {
                chart.RemoveCurve(singleNormCurvePhone);
            }
            // If speech does not include any phone curves, no need to draw the standard curves. 
            if (DoesDataInclude(ConductionTypes.AC) == false &&
                DoesDataInclude(ConductionTypes.IP) == false)
            {
                return;
            }


            // Without a protocol, both curves are added empty and no SRT value is written.
            multiNormCurvePhone = chart.NewCurve<LineCurve>();
            if (coordinateSystemSpeech1 != null)
            {
                multiNormCurvePhone.CoordinateSystem = coordinateSystemSpeech1;
            }
            else
            {
                multiNormCurvePhone.CoordinateSystem = coordinateSystemSpeech2; ;
            }
            multiNormCurvePhone.Color = Color.Gray;
            chart.AddCurve(multiNormCurvePhone);

            singleNormCurvePhone = chart.NewCurve<LineCurve>();
            if (coordinateSystemSpeech1 != null)
            {
                singleNormCurvePhone.CoordinateSystem = coordinateSystemSpeech1;
            }
            else
            {
                singleNormCurvePhone.CoordinateSystem = coordinateSystemSpeech2; ;
            }
            singleNormCurvePhone.Color = Color.Gray;
            chart.AddCurve(singleNormCurvePhone);

            if (audProtocol != null)
            {
                // The curves are taken off the chart while their data lists are replaced, then
                // added back. The free-field markers are removed here too; PopulateFFNormCurves
                // adds them back only when a free-field test exists and descriptions are on.
                chart.RemoveCurve(singleNormCurvePhone);
                chart.RemoveCurve(multiNormCurvePhone);
                chart.RemoveMarker(singleSyllabicMarkerPhone);
                chart.RemoveMarker(multiSyllabicMarkerPhone);
                chart.RemoveMarker(singleSyllabicMarkerFF);
                chart.RemoveMarker(multiSyllabicMarkerFF);

                multiNormCurvePhone.DataList = audProtocol.SpeechSettings.GetNormValues(AUDCommon.Enums.NormType.Phone,
                             AUDCommon.Enums.WaveSpeechSyllabicTypes.Multi);

                singleNormCurvePhone.DataList = audProtocol.SpeechSettings.GetNormValues(AUDCommon.Enums.NormType.Phone,
                          AUDCommon.Enums.WaveSpeechSyllabicTypes.Single);


                chart.AddCurve(singleNormCurvePhone);
                chart.AddCurve(multiNormCurvePhone);

                multiNormCurvePhone.DataChanged();
                singleNormCurvePhone.DataChanged();

                double ph = NormSRTValue(singleNormCurvePhone.DataList);
                double mu = NormSRTValue(multiNormCurvePhone.DataList);
                // Written into every test, free-field ones included; PopulateFFNormCurves then
                // overwrites the free-field tests.
                foreach (var item in speechUILogicList)
                {
                    item.NormSingleSRTValue = ph;
                    item.NormMultiSRTValue = mu;
                }
                //descriptions for phonetically balanced word lists 
                if (ElementSettings.ShowNormcurveDescriptions && singleNormCurvePhone.DataList.Count > 0)
                {
                    if (singleSyllabicMarkerPhone == null)
                    {
                        singleSyllabicMarkerPhone = chart.NewTextMarker(false, false, ContentAlignment.TopLeft);
                    }
                    singleSyllabicMarkerPhone.CoordinateSystem = coordinateSystemSpeech1;
                    // The description is placed at the last point of the single-syllable curve
                    // with its top-left corner there.
                    singleSyllabicMarkerPhone.Position = (singleNormCurvePhone.DataList[singleNormCurvePhone.DataList.Count - 1]);
                    singleSyllabicMarkerPhone.Text = AUDRes.textSingleSyllabicPhone;
                    singleSyllabicMarkerPhone.TextColor = Color.Black;
                    singleSyllabicMarkerPhone.TextBoxStyle = TextBoxStyle.NoBox;

                    chart.AddMarker(singleSyllabicMarkerPhone);
                }
                else
                {
                    if (singleSyllabicMarkerPhone != null)
                    {
                        chart.RemoveMarker(singleSyllabicMarkerPhone);
                    }
                }

                if (ElementSettings.ShowNormcurveDescriptions && multiNormCurvePhone.DataList.Count > 0)
                {
                    // Measures the label in pixels, then converts that size to data units by
                    // mapping (0, 0) and (width, height) through the first coordinate system. For
                    // example, if 80 pixels span 12 dB, the marker starts 12 dB left of the
                    // curve's last point, so the text ends near that point.
                    Size textsize = TextRenderer.MeasureText(AUDRes.textMultiSyllabicPhone, new Font("SansSerif", 11, FontStyle.Regular));
                    XYPoint cs1 = chart.CoordinateSystems[0].FromScreen(new Point(0, 0));
                    XYPoint cs2 = chart.CoordinateSystems[0].FromScreen(new Point(textsize.Width, textsize.Height));
                    Size textXYSize = new Size((int)(cs2.X - cs1.X), (int)(cs2.Y - cs1.Y));
                    if (multiSyllabicMarkerPhone == null)
                    {
                        multiSyllabicMarkerPhone = chart.NewTextMarker(false, false, ContentAlignment.TopLeft);
                    }
                    multiSyllabicMarkerPhone.CoordinateSystem = coordinateSystemSpeech1;
                    // Only the width is used; the cast to int drops the fractional dB.
                    multiSyllabicMarkerPhone.Position = new XYPoint(multiNormCurvePhone.DataList[multiNormCurvePhone.DataList.Count - 1].X - textXYSize.Width, multiNormCurvePhone.DataList[multiNormCurvePhone.DataList.Count - 1].Y);
                    multiSyllabicMarkerPhone.Text = AUDRes.textMultiSyllabicPhone;
                    multiSyllabicMarkerPhone.TextColor = Color.Black;
                    multiSyllabicMarkerPhone.TextBoxStyle = TextBoxStyle.NoBox;
                    chart.AddMarker(multiSyllabicMarkerPhone);
                }
                else
                {
                    if (multiSyllabicMarkerPhone != null)
                    {
                        chart.RemoveMarker(multiSyllabicMarkerPhone);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as PopulatePhoneNormCurves for free-field data, except that the SRT values go
        /// only to free-field tests and the descriptions are placed at the curves' first points.
        /// </summary>
        private void PopulateFFNormCurves()
        {
            if (multiNormCurveFF != null)
            {
                chart.RemoveCurve(multiNormCurveFF);
            }
            if (singleNormCurveFF != null)
            {
                chart.RemoveCurve(singleNormCurveFF);
            }
            // The old curves are removed even when no free-field test remains.
            if (DoesDataInclude(ConductionTypes.FF) == false)
            {
                return;
            }

            multiNormCurveFF = chart.NewCurve<LineCurve>();
            if (coordinateSystemSpeech1 != null)
            {
                multiNormCurveFF.CoordinateSystem = coordinateSystemSpeech1;
            }
            else
            {
                multiNormCurveFF.CoordinateSystem = coordinateSystemSpeech2;
            }
            multiNormCurveFF.Color = Color.Gray;
            chart.AddCurve(multiNormCurveFF);



            singleNormCurveFF = chart.NewCurve<LineCurve>();
            if (coordinateSystemSpeech1 != null)
            {
                singleNormCurveFF.CoordinateSystem = coordinateSystemSpeech1;
            }
            else
            {
                singleNormCurveFF.CoordinateSystem = coordinateSystemSpeech2;
            }
            singleNormCurveFF.Color = Color.Gray;
            chart.AddCurve(singleNormCurveFF);

            // Without a protocol, both curves stay empty and no SRT value is written.
            if (audProtocol != null)
            {
                chart.RemoveCurve(singleNormCurveFF);
                chart.RemoveCurve(multiNormCurveFF);

                multiNormCurveFF.DataList = audProtocol.SpeechSettings.GetNormValues(AUDCommon.Enums.NormType.FF,
                     AUDCommon.Enums.WaveSpeechSyllabicTypes.Multi);

                singleNormCurveFF.DataList = audProtocol.SpeechSettings.GetNormValues(AUDCommon.Enums.NormType.FF,
                          AUDCommon.Enums.WaveSpeechSyllabicTypes.Single);


                chart.AddCurve(singleNormCurveFF);
                chart.AddCurve(multiNormCurveFF);

                multiNormCurveFF.DataChanged();
                singleNormCurveFF.DataChanged();

                double ph = NormSRTValue(singleNormCurveFF.DataList);
                double mu = NormSRTValue(multiNormCurveFF.DataList);

                // Only free-field tests take the free-field norm, as in GetSRTValue.
                foreach (var item in speechUILogicList)
                {
                    if (((SpeechData)item.Data).Conduction != ConductionTypes.FF)
                    {
                        continue;
                    }
                    item.NormSingleSRTValue = ph;
                    item.NormMultiSRTValue = mu;
                }

                // Writes the current description setting to the trace listeners.
                System.Diagnostics.Trace.WriteLine("Show = " + ElementSettings.ShowNormcurveDescriptions);

                //descriptions for free field speech audiogram
                if (ElementSettings.ShowNormcurveDescriptions && singleNormCurveFF.DataList.Count > 0)
                {
                    // The label size is converted from pixels to data units as for the phone
                    // multi-syllable marker; the marker is then moved right by that width and
                    // aligned bottom-right.
                    Size textsize = TextRenderer.MeasureText(AUDRes.textSingleSyllabicFF, new Font("SansSerif", 11, FontStyle.Regular));
                    XYPoint cs1 = chart.CoordinateSystems[0].FromScreen(new Point(0, 0));
                    XYPoint cs2 = chart.CoordinateSystems[0].FromScreen(new Point(textsize.Width, textsize.Height));
                    Size textXYSize = new Size((int)(cs2.X - cs1.X), (int)(cs2.Y - cs1.Y));
                    if (singleSyllabicMarkerFF == null)
                    {
                        singleSyllabicMarkerFF = chart.NewTextMarker(false, false, ContentAlignment.TopLeft);
                    }
                    singleSyllabicMarkerFF.CoordinateSystem = coordinateSystemSpeech1;
                    singleSyllabicMarkerFF.Position = new XYPoint(singleNormCurveFF.DataList[0].X + textXYSize.Width, singleNormCurveFF.DataList[0].Y);
                    singleSyllabicMarkerFF.Text = AUDRes.textSingleSyllabicFF;
                    singleSyllabicMarkerFF.TextColor = Color.Black;
                    singleSyllabicMarkerFF.TextBoxStyle = TextBoxStyle.NoBox;
                    singleSyllabicMarkerFF.TextAlignment = ContentAlignment.BottomRight;

                    chart.AddMarker(singleSyllabicMarkerFF);
                }
                else
                {
                    if (singleSyllabicMarkerFF != null)
                    {
                        chart.RemoveMarker(singleSyllabicMarkerFF);
                    }
                }

                if (ElementSettings.ShowNormcurveDescriptions && multiNormCurveFF.DataList.Count > 0)
                {

                    if (multiSyllabicMarkerFF == null)
                    {
                        multiSyllabicMarkerFF = chart.NewTextMarker(false, false, ContentAlignment.TopLeft);
                    }
                    multiSyllabicMarkerFF.CoordinateSystem = coordinateSystemSpeech1;
                    // Placed at the first point of the free-field multi-syllable curve with
                    // bottom-right alignment and no offset.
                    multiSyllabicMarkerFF.Position = (multiNormCurveFF.DataList[0]);
                    multiSyllabicMarkerFF.Text = AUDRes.textMultiSyllabicFF;
                    multiSyllabicMarkerFF.TextColor = Color.Black;
                    multiSyllabicMarkerFF.TextBoxStyle = TextBoxStyle.NoBox;
                    multiSyllabicMarkerFF.TextAlignment = ContentAlignment.BottomRight;

                    chart.AddMarker(multiSyllabicMarkerFF);
                }
                else
                {
                    if (multiSyllabicMarkerFF != null)
                    {
                        chart.RemoveMarker(multiSyllabicMarkerFF);
                    }
                }
            }

        }

        /// <summary>
        /// The order matters: the graph and norm curves come first, then the test logic reads its
        /// SRT values from them, the control takes the print size before the curves are redrawn,
        /// and the top and right edges are drawn over the rendered image.
        /// </summary>
        protected void Print(Graphics content, Rectangle rect)
        {
            // On this first pass, the norm SRT values go to the SpeechUILogic list left from any
            // earlier print, because PopulateTestUI has not run yet.
            InitializeGraph();
            PopulateTestUI();
            // The control is sized to the print rectangle before the curves redraw, so their
            // layout matches the page area.
            this.Size = new Size(rect.Width, rect.Height);
            UpdateCurves();

            // This second pass fills the norm curves again and writes their SRT values into every
            // SpeechUILogic created above; the free-field values then replace the phone ones in
            // the free-field tests.
            PopulatePhoneNormCurves();
            PopulateFFNormCurves();


            chart.RenderForPrint(content, rect);

            chart.RenderForPrint(content, rect);

            // Drawn after rendering so the top and right edges lie on top of the chart.
            RepairGraphBorders(content, rect);


        }

        /// <summary>
        /// Same frame, shading and norm curves as a normal print, but without PopulateTestUI and
        /// UpdateCurves, so no test curves appear.
        /// </summary>
        private void PrintForDesigMode(Graphics content, Rectangle rect)
        {
            InitializeGraph();
            this.Size = new Size(rect.Width, rect.Height);

            PopulatePhoneNormCurves();
            PopulateFFNormCurves();

            chart.RenderForPrint(content, rect);

            RepairGraphBorders(content, rect);


        }

        /// <summary>
        /// A null argument returns before the list is cleared, so the previous test list stays in
        /// place.
        /// </summary>
        protected void PopulateTestData(IEnumerable<Session> session)
        {
            if (session == null)
            {
                return;
            }
            TestDataListX.Clear();

            Session latest = GetMostRecent(session);

            foreach (Session item in session)
            {
                // Only tests from the session that GetMostRecent picks are drawn in colour; all
                // others get false.
                bool inColor = (latest == item);
                PopulateTestData(item, inColor);
            }
        }

        /// <summary>
        /// Adds every speech test of one session with the same colour flag.
        /// </summary>
        private void PopulateTestData(Session s, bool inColor)
        {
            foreach (var item in s.TestDataSet.SpeechDataSet)
            {
                TestDataListX.Add(item, inColor);
            }
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUISpeech));
            this.chart = new ZenveNo.IaGraph.Chart();
            this.SuspendLayout();
            // 
            // chart
            // 
            this.chart.BackColor = System.Drawing.Color.White;
            this.chart.CurvesInFront = false;
            resources.ApplyResources(this.chart, "chart");
            this.chart.LockMarkerToMouse = null;
            this.chart.Name = "chart";
            this.chart.ShowCoordinateSystems = true;
            this.chart.TitleText = "Chart title";
            this.chart.TitleTextFont = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold);
            this.chart.TitleTextColor = System.Drawing.Color.Black;
            this.Controls.Add(this.chart);
            this.Name = "PrintUISpeech";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

    }
}
