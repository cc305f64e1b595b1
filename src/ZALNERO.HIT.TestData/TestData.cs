/*
 * Holds one measured curve of a hearing-instrument test: the settings it ran with, display
 * options, and the list of X/Y points. A derived class builds it from a TestSetup, and the
 * constructor works on a clone of that setup. AddPoint fills in points, but only when the object
 * is not read-only. SaveData writes the settings and then one XYData element per point into a
 * given XML element. LoadData reads the same element names back, so the writer and the reader must
 * be kept in step. Clone gives a copy whose point list is separate from the original's.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.Logic;
using ZenveNo.XmlTools;

using ZALNERO.HIT.SettingsData;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.HITCommon.Properties;
using ZenveNo.Logic.Tools;


namespace ZALNERO.HIT.TestData {
    public abstract class TestData : ICloneable {
        private int        curveColor;
        private int        inputLevel;

        private bool       combinedScreen;
        private BatterySimulatorType batterySimulator = default(BatterySimulatorType);

        protected EarSide  earSide;
        protected bool     colorAsOverlay       = false;
        protected int      printOrder           = -1;
        protected int      smoothingIndex;

        /// <summary>
        /// Default spacing stored with each curve; it is written out by SaveData and replaced by
        /// LoadData.
        /// </summary>
        private double     fftStep              = 43;

        protected bool     usingCoupler         = false;
        protected bool     testIsFinished       = false;

        /// <summary>
        /// Printed on one line by the print helpers, which replace each newline with a space.
        /// </summary>
        protected string   curveComment         = "";

        protected CouplerType couplerType       = CouplerType.Coupler_Undef;
        protected StimulusType stimulusType     = StimulusType.undefined;

        protected TestSetup                 testSetup;

        /// <summary>
        /// When true, AddPoint and the CouplerType setter throw InvalidOperationException, and the
        /// constructor skips SetColor.
        /// </summary>
        protected bool                      readOnly         = true;
        /// <summary>
        /// Points are kept in the order they were added or read; SaveData writes them in this
        /// order.
        /// </summary>
        protected IList<XYPoint>      listMeasurementData = new List<XYPoint>();
        private bool                        hideLine         = false;
        private bool                        hideGainCurve    = false;
        private bool                        hideReference    = false;
        private XYPoint                     labelCoordinates;

        protected int frequency;

        /// <summary>
        /// earSide and testSetup are assigned before SetColor runs because SetColor reads both. A
        /// read-only test never calls SetColor, so curveColor keeps its default until LoadData or
        /// the CurveColor setter supplies one.
        /// </summary>
        protected TestData(TestSetup setup, EarSide side, int inputLevel, BatterySimulatorType battery, bool readOnly) {
            // Working on the object returned by Clone means the ColorRight/ColorLeft written by
            // SetColor go into this test's own setup.
            testSetup = (TestSetup)setup.Clone();

            stimulusType = testSetup.StimulusType;


            this.readOnly = readOnly;
            earSide = side;

            if (!readOnly) {
                SetColor();
            }

            this.inputLevel = inputLevel;
            this.batterySimulator = battery;
            listMeasurementData = new List<XYPoint>();

            smoothingIndex = testSetup.SmoothingIndex;
            couplerType = testSetup.Coupler;
        }

        /// <summary>
        /// With Autocolor on, it takes the next colour from the shared provider and records it in
        /// the setup for this ear. With Autocolor off, it uses the colour already stored in the
        /// setup for that ear. Any side other than Right, including the combined default, is
        /// handled as the left ear.
        /// </summary>
        public void SetColor() {
            GeneralSettings settings = GeneralSettings.Instance;
            AutocolorProvider provider = AutocolorProvider.Instance;

            if (settings.Autocolor) {
                if (earSide == EarSide.Right) {
                    curveColor = provider.GetNextColor(true);
                    testSetup.ColorRight = curveColor;
                } else {
                    curveColor = provider.GetNextColor(false);
                    testSetup.ColorLeft = curveColor;
                }
            }
            else {
                if (earSide == EarSide.Right)
                    curveColor = testSetup.ColorRight;

                else
                    curveColor = testSetup.ColorLeft;
            }
        }

        public bool ColorAsOverlay {
            get {
                return colorAsOverlay;
            }
            set {
                colorAsOverlay = value;
            }
        }



        public EarSide EarSide {
            get {
                return earSide;
            }
            set {
                earSide = value;
            }
        }

        public BatterySimulatorType BatteryType {
            get {
                return batterySimulator;
            }
            set {
                batterySimulator = value;
            }
        }


        public int PrintOrder {
            get {
                return printOrder;
            }
            set {
                printOrder = value;
            }
        }

        public int InputLevel {
            get {
                return inputLevel;
            }
            set {
                inputLevel = value;

            }
        }

        public double FFTStep {
            get {
                return fftStep;
            }
            set {
                this.fftStep = value;
            }
        }

        public int CurveColor {
            get {
                return curveColor;
            }
            set {
                curveColor = value;

            }
        }

        public bool UsingCoupler {
            get {
                return usingCoupler;
            }
            set {
                usingCoupler = value;

            }
        }


        /// <summary>
        /// Writing this while readOnly is true throws. LoadData sets the couplerType field
        /// directly, so a read-only test can still load its coupler.
        /// </summary>
        public CouplerType CouplerType {
            get {
                return couplerType;
            }
            set {
                if (!readOnly) {
                    couplerType = value;
                }

                else {
                    throw new InvalidOperationException("Read only test cannot set Coupler type");
                }

            }
        }

        public TestSetup Settings {
            get {
                return testSetup;
            }
            set {
                testSetup = value;
            }
        }

        public string CurveComment {
            get {
                return curveComment;
            }
            set {
                curveComment = value;
            }
        }

        public IList<XYPoint> MeasurementData {
            set {
                listMeasurementData = value;
            }

            get {
                return listMeasurementData;
            }
        }

        public bool ReadOnly {
            get {
                return this.readOnly;
            }
            set {
                this.readOnly = value;
            }
        }



        public bool CombinedScreen {
            set {
                combinedScreen = value;
            }
        }

        public bool TestIsFinished {
            get {
                return testIsFinished;
            }
            set {
                testIsFinished = value;
            }
        }

        public bool HideCurve {
            get {
                return hideLine;
            }
            set {
                hideLine = value;
            }
        }

        public bool HideGainCurve {
            get {
                return hideGainCurve;
            }
            set {
                hideGainCurve = value;
            }
        }

        public XYPoint LabelCoordinates {
            get {
                return labelCoordinates;
            }
            set {
                labelCoordinates = value;
            }
        }

        #region Interface implementation

        public virtual void AddPoint(XYPoint point) {
            if (readOnly) {
                throw new InvalidOperationException("Only the actual session can change protocol setup.");
            } else {
                listMeasurementData.Add(point);
            }
        }

        /// <summary>
        /// Reads the children that AddDataSettings writes. EarSide, Battery/BatteryType,
        /// InputLevel, FFTStep, CurveColor, CouplerType and CurveComment are read with no null
        /// check. Frequency, HideCurve, HideGainCurve and each LabelCoordinates axis are read only
        /// if they are present, and otherwise keep their current values.
        /// </summary>
        public virtual void LoadData(XmlElement measuredDataElement, RecordingMethod recordingMethod) {
            EarSide = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(measuredDataElement, "EarSide").InnerText);

            // A Custom battery takes its text, impedance and voltage from the XML. Any other type
            // is replaced by the matching entry from BatterySimulatorList.
            BatterySimulatorType bst = new BatterySimulatorType();
            bst.Type = (BatterySimulatorTypes)Enum.Parse(typeof(BatterySimulatorTypes), XmlHelper.SelectSingleNode(measuredDataElement, "Battery/BatteryType").InnerText);
            if (bst.Type == BatterySimulatorTypes.Custom) {
                bst.Text = XmlHelper.SelectSingleNode(measuredDataElement, "Battery/BatteryText").InnerText;
                bst.Impedance = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "Battery/BatteryImpedance").InnerText);
                bst.Voltage = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "Battery/BatteryVoltage").InnerText);
                BatteryType = bst;
            } else { 
                BatterySimulatorList bsl = new BatterySimulatorList();
                BatteryType = bsl.GetBattery(bst.Type);
            }

            InputLevel = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "InputLevel").InnerText);
            
            // The current stimulusType name is passed to ReadValue as its default value. The
            // resulting string must be a valid StimulusType name, or Enum.Parse throws.
            string stimulusString = XmlHelper.ReadValue(
                measuredDataElement,
                "StimulusType", 
                stimulusType.ToString());
            stimulusType = (StimulusType)Enum.Parse(typeof(StimulusType), stimulusString);

            if (XmlHelper.SelectSingleNode(measuredDataElement, "Frequency") != null) {
                frequency = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "Frequency").InnerText);
            }

            FFTStep = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "FFTStep").InnerText);
            CurveColor = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "CurveColor").InnerText);

            string couplerString = XmlHelper.SelectSingleNode (
                measuredDataElement, "CouplerType").InnerText;

            // Assigned to the field rather than the property so that the read-only guard on the
            // CouplerType setter does not throw while loading.
            couplerType = (CouplerType)Enum.Parse (
                typeof(CouplerType),
                couplerString);

            CurveComment = XmlHelper.SelectSingleNode(measuredDataElement, "CurveComment").InnerText;
            if (XmlHelper.SelectSingleNode(measuredDataElement, "HideCurve") != null) {
                HideCurve = bool.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "HideCurve").InnerText);
            }
            if (XmlHelper.SelectSingleNode(measuredDataElement, "HideGainCurve") != null) {
                HideGainCurve = bool.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "HideGainCurve").InnerText);
            }
            if (XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/X") != null) {
                labelCoordinates.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/X").InnerText);
            }
            if (XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/Y") != null) {
                labelCoordinates.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/Y").InnerText);
            }

            // ReadDataCurve appends to the current list without clearing it, so points already
            // held stay in front of the loaded ones.
            XmlNodeList xyDatalist = XmlHelper.SelectNodes(measuredDataElement, "XYData");

            ReadDataCurve(xyDatalist, MeasurementData);
        }

        /// <summary>
        /// Saves test data.
        /// </summary>
        /// <param name="root">Element to append the data to.</param>
        /// <returns>Data element structure contained in <paramref name="root"/>.</returns>
        public virtual XmlElement SaveData(XmlElement root) {
            // The settings elements and the XYData elements are added directly under root rather
            // than under a new child, which is the layout LoadData expects.
            AddDataSettings(root);
            WriteDataCurve(root, MeasurementData);

            return root;
        }
        public virtual void ClearMeasurementData() {
            listMeasurementData.Clear();
        }

        /// <summary>
        /// Uses the passed setup object as it is, without cloning it as the constructor does. The
        /// battery becomes the first configured simulator, or the general default when none is
        /// configured. The input level becomes the first entry of a TestSetupCommon, or 0 for any
        /// other setup or an empty list. The stimulusType, couplerType and smoothingIndex fields
        /// keep their earlier values.
        /// </summary>
        public virtual void ReReadSettings(TestSetup testSetup) {
            this.testSetup = testSetup;

            if (testSetup.BatterySimulator.Count == 0) {
                batterySimulator = GeneralSettings.Instance.DefaultBattery;
            } else {
                batterySimulator = (BatterySimulatorType)testSetup.BatterySimulator[0];
            }

            TestSetupCommon testSetupCommon = testSetup as TestSetupCommon;
            if ((testSetupCommon != null) && (testSetupCommon.InputLevel.Count > 0)) {
                inputLevel = (int)testSetupCommon.InputLevel[0];
            } else {
                inputLevel = 0;
            }
        }


        /// <summary>
        /// Builds three lines: the test name, the input level, and a comment header followed by the
        /// comment itself.
        /// </summary>
        public virtual string CurveDescription {
            get {
                string headline = Resource.textTestName + ": " + Settings.TestName;
                string il;
                if (Settings.SignalOutput == SignalOutputTypes.dBSPL) {
                    il = Resource.textInputLevel + ": " + InputLevel + " " + Resource.textDB;
                } else if (Settings.SignalOutput == SignalOutputTypes.mAm) {
                    // In this mode InputLevel holds tenths, so a stored 125 shows as "12.5" in the
                    // current culture's number format.
                    double currentValue = InputLevel / 10.0;
                    il = Resource.textInputLevel + ": " + currentValue.ToString("F1") + " " + Resource.textMilliAmperePrMeter;
                } else {
                    il = Resource.textTmfs;
                }

                string comment = Resource.textCurveComment + ": \n" + CurveComment;

                return headline + "\n" +
                       il + "\n" +
                       comment;
            }
        }

        /// <summary>
        /// Casting -1 sets every bit, so Compare matches every flag and all optional rows are
        /// added.
        /// </summary>
        public virtual void GetCurveInformation(List<string> labels, List<string> values) {
            GetCurveInformation((HITPrintTable)(-1), labels, values);
        }

        /// <summary>
        /// Each optional row is added only when its flag is set in printInfo. The smoothing index
        /// row is always added last and is read from the current testSetup.
        /// </summary>
        public virtual void GetCurveInformation(HITPrintTable printInfo, List<string> labels, List<string> values) {
            if (Compare(printInfo, HITPrintTable.StimulusType)) {
                labels.Add(Resource.textStimulus);
                values.Add(StimulusTypeDictionary.GetStimulusTypeText(stimulusType));
            }

            if (Compare(printInfo, HITPrintTable.CouplerType)) {
                labels.Add(Resource.textCouplerType);
                EnumWrapper<CouplerType>.SetResourceManager(Resource.ResourceManager);
                values.Add((new EnumWrapper<CouplerType>(couplerType)).ToString());
            }

            if (Compare(printInfo, HITPrintTable.Battery)) {
                labels.Add(Resource.textBattery);
                values.Add(batterySimulator.Text);
            }

            labels.Add(Resource.textSmoothingIndex);
            values.Add(testSetup.SmoothingIndex.ToString());
        }

        /// <summary>
        /// The curve-type value is prefixed with printOrder; for example, printOrder 2 on the left
        /// ear gives "2 - " plus the left-ear text, " - " and the test name. Rows come in this
        /// order: curve type, then the rows from GetCurveInformation, then the comment.
        /// </summary>
        public virtual void GetCurveInformationForPrint(HITPrintTable printInfo, out List<string> labels, out List<string> values) {
            List<string> retLabels = new List<string>();
            List<string> retValues = new List<string>();

            string side;
            switch (earSide) {
                case EarSide.Left:
                    side = this.printOrder + " - " + Resource.textLeft;
                    break;
                case EarSide.Right:
                    side = this.printOrder + " - " + Resource.textRight;
                    break;
                default:
                    side = this.printOrder + " - " + Resource.textLeftRight;
                    break;
            }

            if (Compare(printInfo, HITPrintTable.CurveType)) {
                retLabels.Add(Resource.textCurveType);
                retValues.Add(side + " - " + Settings.TestName);
            }

            this.GetCurveInformation(printInfo, retLabels, retValues);

            // The out parameters refer to the same lists, so the comment row added below still
            // reaches the caller as the last entry.
            labels = retLabels;
            values = retValues;

            if (Compare(printInfo,  HITPrintTable.CurveComment)) {
                retLabels.Add(Resource.textCurveComment);
                string cComment = curveComment.Replace("\n", " ");
                retValues.Add(cComment);
            }
        }

        /// <summary>
        /// Same as GetCurveInformationForPrint, except that the side text has no printOrder prefix.
        /// </summary>
        public virtual void GetCurveInformationForPrintInDualScreen(HITPrintTable printInfo, out List<string> labels, out List<string> values) {
            List<string> retLabels = new List<string>();
            List<string> retValues = new List<string>();

            string side;
            switch (earSide) {
                case EarSide.Left:
                    side = Resource.textLeft;
                    break;
                case EarSide.Right:
                    side = Resource.textRight;
                    break;
                default:
                    side = Resource.textLeftRight;
                    break;
            }

            if (Compare(printInfo, HITPrintTable.CurveType)) {
                retLabels.Add(Resource.textCurveType);
                retValues.Add(side + " - " + Settings.TestName);
            }

            this.GetCurveInformation(printInfo, retLabels, retValues);

            labels = retLabels;
            values = retValues;

            if (Compare(printInfo, HITPrintTable.CurveComment)) {
                retLabels.Add(Resource.textCurveComment);
                string cComment = curveComment.Replace("\n", " ");
                retValues.Add(cComment);
            }
        }

        /// <summary>
        /// Returns true when every bit of value is also set in enumerable. For example, enumerable
        /// 6 with value 4 gives 6 &amp; 4 = 4, which is true, and with value 1 gives 0, which is
        /// false. A value of 0 always matches.
        /// </summary>
        public static bool Compare(Enum enumerable, Enum value) {
            int otherValue = Convert.ToInt32(enumerable);
            int thisValue = Convert.ToInt32(value);
            return (otherValue & thisValue) == thisValue;
        }

        /// <summary>
        /// A set printOrder (anything other than the initial -1) takes precedence. Otherwise the
        /// label shows the input level in the setup's output unit, with mA/m values shown as
        /// tenths, so 125 becomes "12.5".
        /// </summary>
        public virtual string CurveHandleString {
            get {
                if (printOrder != -1) {
                    return printOrder.ToString();
                }
                string inputLevelText;
                if (Settings.SignalOutput == SignalOutputTypes.dBSPL) {
                    inputLevelText = inputLevel + " " + Resource.textDB;
                } else if (Settings.SignalOutput == SignalOutputTypes.mAm) {
                    double value = inputLevel / 10.0;
                    inputLevelText = value.ToString("F1") + " " + Resource.textMilliAmperePrMeter;
                } else {
                    inputLevelText = Resource.textTmfs;
                }

                return inputLevelText;
            }
        }

        #endregion


        #region ICloneable Members


        /// <summary>
        /// MemberwiseClone copies every field as it is, so reference-typed members such as the
        /// setup are shared with the original. The point list is then rebuilt so that adding or
        /// clearing points on one object does not affect the other.
        /// </summary>
        public virtual object Clone() {
            TestData clone = this.MemberwiseClone() as TestData;

            XYPoint[] data = new XYPoint[listMeasurementData.Count];
            listMeasurementData.CopyTo(data, 0);

            if (clone != null) {
                clone.listMeasurementData = new List<XYPoint>();
                for (int i = 0; i < data.Length; i++) {
                    clone.listMeasurementData.Add(data[i]);
                }
            }

            return clone;
        }

        #endregion
        /// <summary>
        /// Writes the elements that LoadData reads. The custom battery fields are written only for
        /// Custom batteries, and BatteryType is always written after them. Frequency and
        /// LabelCoordinates are always written, even when they were never set.
        /// </summary>
        protected void AddDataSettings(XmlElement root) {
            XmlHelper.AddElement(root, "EarSide", EarSide.ToString());
            XmlElement batterySimulator = XmlHelper.AddElement(root, "Battery");
            if (BatteryType.Type == BatterySimulatorTypes.Custom) {
                XmlHelper.AddElement(batterySimulator, "BatteryText", BatteryType.Text);
                XmlHelper.AddElement(batterySimulator, "BatteryImpedance", XmlConvert.ToString(BatteryType.Impedance));
                XmlHelper.AddElement(batterySimulator, "BatteryVoltage", XmlConvert.ToString(BatteryType.Voltage));
            }
            XmlHelper.AddElement(batterySimulator, "BatteryType", BatteryType.Type.ToString());

            XmlHelper.AddElement(root, "InputLevel", InputLevel.ToString());
            XmlHelper.AddElement(root, "StimulusType", stimulusType.ToString());

            XmlHelper.AddElement(root, "Frequency", frequency.ToString());

            XmlHelper.AddElement(root, "FFTStep", XmlConvert.ToString(FFTStep));


            XmlHelper.AddElement(root, "CurveColor", XmlConvert.ToString(CurveColor));

            XmlHelper.AddElement (root, "CouplerType", CouplerType.ToString ());

            XmlHelper.AddElement(root, "CurveComment", CurveComment);

            // Lower-casing turns "True" into "true"; bool.Parse in LoadData accepts either form.
            XmlHelper.AddElement(root, "HideCurve", HideCurve.ToString().ToLower());
            XmlHelper.AddElement(root, "HideGainCurve", HideGainCurve.ToString().ToLower());
            XmlElement labelCoordinatesElement = XmlHelper.AddElement(root, "LabelCoordinates");
            XmlHelper.AddElement(labelCoordinatesElement, "X", XmlConvert.ToString(labelCoordinates.X));
            XmlHelper.AddElement(labelCoordinatesElement, "Y", XmlConvert.ToString(labelCoordinates.Y));
        }
        /// <summary>
        /// Each node must have X and Y children holding XmlConvert-format doubles, or the parse
        /// throws.
        /// </summary>
        protected void ReadDataCurve(XmlNodeList xyDataNodeList, IList<XYPoint> target) {
            XYPoint point;

            foreach (XmlElement node in xyDataNodeList) {
                point = new XYPoint();
                point.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(node, "X").InnerText);
                point.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(node, "Y").InnerText);

                target.Add(point);
            }
        }
        /// <summary>
        /// Writes one XYData element holding X and Y for each point, in enumeration order. Empty
        /// data writes nothing.
        /// </summary>
        protected static void WriteDataCurve(XmlElement root, IEnumerable<XYPoint> data) {
            foreach (var point in data) {
                XmlElement dat = XmlHelper.AddElement(root, "XYData");
                XmlHelper.AddElement(dat, "X", XmlConvert.ToString(point.X));
                XmlHelper.AddElement(dat, "Y", XmlConvert.ToString(point.Y));
            }
        }
    }
}
