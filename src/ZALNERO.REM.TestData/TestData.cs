/*
 * Models one recorded hearing-test curve as an abstract base class. It holds the measured X/Y
 * points together with display and recording attributes: ear side, colour, coupler, stimulus,
 * smoothing and FM mode. The constructor takes a private copy of the test setup, and the
 * SmoothingIndex, SetColor and Settings members read and update that copy. LoadData restores the
 * state from an XML element and SaveData writes it back, with virtual hooks that let derived tests
 * add calculated data. The print, curve-information and tooltip methods turn the same fields into
 * parallel label and value lists or into text. A bitmask check through Compare decides which print
 * rows appear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZenveNo.Logic.Tools;
using ZenveNo.MathTools;
using ZALNERO.REM.SettingsData;
using REMCommon;
using ZenveNo.HitRemCommon.PercentileAnalysis;

namespace ZALNERO.REM.TestData
{
    /// <summary>
    /// Te test data class, should be base for all tests.
    /// </summary>
    public abstract class TestData : ICloneable
    {
        #region Member variables

        /// <summary> 
        /// Whether the test is shown in a combined screen
        /// </summary>
        protected bool combinedScreen;
        /// <summary>
        /// The curve's color
        /// </summary>
        protected int curveColor;

        /// <summary>
        /// The measurement comment
        /// </summary>
        protected string curveComment = "";

        /// <summary>
        /// The curve's ear side, if it's left or right for instance.
        /// </summary>
        protected EarSide earSide;

        /// <summary>
        /// The FFT correction level
        /// </summary>
        protected double fftCorrectionLevel;

        /// <summary>
        /// The FFT step
        /// </summary>
        protected double fftStep = 43;

        /// <summary>
        /// The measurement input level.
        /// </summary>
        protected int inputLevel;

        /// <summary>
        /// Axis coordinates for the text label
        /// </summary>
        protected XYPoint labelCoordinates;

        /// <summary>
        /// A list with the measurement data.
        /// </summary>
        protected IList<XYPoint> listMeasurementData = new List<XYPoint>();

        /// <summary>
        /// The Hits measurement type.
        /// </summary>
        protected RecordedMethod recordedMethod;

        /// <summary>
        /// The smoothing index
        /// </summary>
        protected int smoothingIndex;

        /// <summary>
        /// Defines if the curve is to be recorded with coupler or real ear mode.
        /// </summary>
        protected bool usingCoupler;
        /// <summary>
        /// The id.
        /// </summary>
        protected Guid guid;

        /// <summary>
        /// The stimulus type.
        /// </summary>
        protected StimulusType stimulusType = REMCommon.StimulusType.UNDEF;
        /// <summary>
        /// The coupler type
        /// </summary>
        protected CouplerType couplerType = CouplerType.Coupler_RealEar;
        /// <summary>
        /// Color the measured data as the overlay target curve,
        /// when true, use the color of the overlay target, 
        /// when false, use the color of the actual measurement.
        /// </summary>
        protected bool colorAsOverlay;

        /// <summary>
        /// Starts as true but is always overwritten by the constructor argument. When true,
        /// AddPoint and the CouplerType setter throw, and the constructor skips SetColor.
        /// </summary>
        protected bool readOnly = true;
        /// <summary>
        /// Crest factor i dB
        /// </summary>
        protected double crestFactor = -1;
        /// <summary>
        /// Stored as is; LoadData reads it from the "ShowGainCurve" element and SaveData writes it
        /// back as lower-case "true" or "false".
        /// </summary>
        protected bool showCurveAsGain;

        /// <summary>
        /// Holds the constructor's clone of the caller's setup, so SetColor and the SmoothingIndex
        /// setter change this copy and not the caller's object; the Settings setter can replace it
        /// with a shared reference.
        /// </summary>
        protected TestSetup testSetup;
        protected bool oldGainTest;
        /// <summary>
        /// Drives every input-level text: when Enabled() is true, the print, curve-information,
        /// handle and tooltip methods show fmMode.AsText() in place of the numeric level.
        /// </summary>
        protected FMMode fmMode;
        #endregion

        /// <summary>
        /// Steps run in a fixed order. The setup is cloned first, because SetColor and
        /// SmoothingIndex write into the clone. The side goes through the EarSide property, so Both
        /// or Undefined throws before any colour is chosen. SetColor then reads that side, and only
        /// for writable tests. Stimulus type and smoothing index come from the setup, and every
        /// instance gets a fresh Guid.
        /// </summary>
        protected TestData(TestSetup setup, EarSide side, int inputLevel, bool readOnly)
        {
            testSetup = (TestSetup)setup.Clone();
            // Must precede SetColor below, which picks the right-ear or left-ear colour from
            // earSide.
            EarSide = side;
            this.inputLevel = inputLevel;
            this.readOnly = readOnly;

            if (!readOnly)
                SetColor();
            listMeasurementData = new List<XYPoint>();
            stimulusType = setup.StimulusType;
            smoothingIndex = testSetup.SmoothingIndex;
            guid = Guid.NewGuid();
        }

        public abstract MeasurementGroup TestGroup();

        public FMMode FMMode
        {
            get { return fmMode; }
            set { fmMode = value; }
        }

        /// <summary>
        /// The setter writes both the field and testSetup.SmoothingIndex, so the two stay equal.
        /// This matters because the print table reads the field, while SaveData and
        /// GetCurveInformation read the setup value.
        /// </summary>
        public virtual int SmoothingIndex
        {
            get { return smoothingIndex; }
            set
            {
                smoothingIndex = value;
                testSetup.SmoothingIndex = value;
            }
        }

        /// <summary>
        /// Set to a new Guid in the constructor; Clone copies it by MemberwiseClone, so a clone
        /// carries the same id as its source unless this setter changes it.
        /// </summary>
        public Guid GUID
        {
            get { return guid; }
            set { guid = value; }
        }
        public virtual bool HideCurve { get; set; }
        public bool ShowCurveAsGain
        {
            get { return showCurveAsGain; }
            set { showCurveAsGain = value; }
        }
        public bool ColorAsOverlay
        {
            get { return colorAsOverlay; }
            set { colorAsOverlay = value; }
        }

        #region Properties

        /// <summary>
        /// Gets or sets the measured corrected FFT level in dB SPL.
        /// </summary>
        public double FFTCorrectionLevel
        {
            get { return fftCorrectionLevel; }
            set { fftCorrectionLevel = value; }
        }

        /// <summary>
        /// Gets or sets the type of the stimuli used at the measurement.
        /// eg, ssn, pinknoise, verbal coding, swedish weak verbal coding etc.
        /// </summary>
        public StimulusType StimulusType
        {
            get { return stimulusType; }
            set { stimulusType = value; }
        }

        /// <summary>
        /// In meassurement with 3 seconds averaging, we have 1+2/3 Hz.
        /// In a measurement with 1 second averaging, we have 1 Hz step.
        /// In a FFT measurement using 256 points and no averaging we have 44 Hz.
        /// This value is primarely in avverraging recordings, since the user doesn't
        /// see the original values, only converted axis values. AUt the square REUR
        /// curves can be seen when downloading the XML data. 
        /// </summary>
        public double FFTStep
        {
            get { return fftStep; }
            set { fftStep = value; }
        }

        /// <summary>
        /// Gets the Hits measurement type.
        /// </summary>
        public RecordedMethod CurveRecordedMethod
        {
            get { return recordedMethod; }
            set { recordedMethod = value; }
        }

        /// <summary>
        /// Gets or sets the ear side symbol, 
        /// eg. if the curve is for the left or right ear.
        /// </summary>
        public EarSide EarSide
        {
            get { return earSide; }
            set
            {
                // These two checks make every constructed test carry a single ear; the constructor
                // goes through this setter, so an invalid side aborts construction.
                if (value == EarSide.Both)
                    throw new NotSupportedException("The eaide cannot be both for a test.");
                if (value == EarSide.Undefined)
                    throw new NotSupportedException("The eaide cannot be undefined for a test");
                earSide = value;
            }
        }

        /// <summary>
        /// Gets or sets the curve's color.
        /// </summary>
        public virtual int CurveColor
        {
            get { return curveColor; }
            set
            {
                curveColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the input level.
        /// </summary>
        public int InputLevel
        {
            get { return inputLevel; }
            set { inputLevel = value; }
        }

        public bool UsingCoupler
        {
            get { return usingCoupler; }
            set { usingCoupler = value; }
        }

        /// <summary>
        /// Only the setter is gated by readOnly; LoadData assigns the couplerType field directly,
        /// so stored coupler types can still be restored into read-only tests.
        /// </summary>
        public CouplerType CouplerType
        {
            get { return couplerType; }
            set
            {
                if (!readOnly)
                    couplerType = value;
                else
                    throw new InvalidOperationException("Read only test cannot set Coupler type");
            }
        }

        public TestSetup Settings
        {
            get { return testSetup; }
            // Stores the given reference as is, unlike the constructor, which clones; later
            // changes made through SetColor or SmoothingIndex then reach the caller's object.
            set { testSetup = value; }
        }

        public string CurveComment
        {
            get { return curveComment; }
            set { curveComment = value; }
        }

        /// <summary>
        /// Returns the collection with all measurement points.
        /// </summary>
        public IList<XYPoint> MeasurementData
        {
            get
            {
                return listMeasurementData;
            }
            // Replaces the list reference itself, so the caller and this test then share one list
            // and later Add calls reach both.
            set { listMeasurementData = value; }
        }

        /// <summary>
        /// Gets or sets if the testData is read only or not.
        /// </summary>
        public bool ReadOnly
        {
            get { return readOnly; }
            // Read at call time by AddPoint and the CouplerType setter, so turning this off after
            // construction allows later edits but does not run SetColor.
            set { readOnly = value; }
        }

        /// <summary>
        /// Gets or sets if the test is combinedScreen
        /// </summary>
        public bool CombinedScreen
        {
            // Write-only; nothing in this class reads combinedScreen back.
            set { combinedScreen = value; }
        }

        public XYPoint LabelCoordinates
        {
            get { return labelCoordinates; }
            set { labelCoordinates = value; }
        }

        public double CrestFactor
        {
            get { return crestFactor; }
            set { crestFactor = value; }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Adds a measurement point to the curve.
        /// </summary>
        /// <param name="point"></param>
        public virtual void AddPoint(XYPoint point)
        {
            // Checked before the add, so a read-only test leaves its point list unchanged and
            // throws.
            if (readOnly)
                throw new InvalidOperationException("Only the actual session can change protocol setup.");
            listMeasurementData.Add(point);
        }

        /// <summary>
        /// In this base class the overload only enforces the read-only rule; keeping the reference
        /// and measurement pair is left to overriding classes.
        /// </summary>
        public virtual void AddPoint(XYPoint reference, XYPoint measurement)
        {
            if (readOnly)
                throw new InvalidOperationException("Only the actual session can change protocol setup.");
        }

        /// <summary>
        /// Same as the pair overload: the base body only throws for read-only tests and stores
        /// nothing.
        /// </summary>
        public virtual void AddPoint(double frequency, double reference, double measurement)
        {
            if (readOnly)
                throw new InvalidOperationException("Only the actual session can change protocol setup.");
        }

        /// <summary>
        /// Loading sets the fields in a fixed order and finishes with the derived-class hook for
        /// calculated data. InputLevel and EarSide are written by SaveData but not read here, so
        /// they keep the values the constructor set.
        /// </summary>
        public virtual void LoadData(XmlElement measuredDataElement, RecordingMethod recordingMethod)
        {
            // If no CurveColor node exists, the colour falls back to the setup's per-ear colour. A
            // right ear takes ColorRight, and any other side takes ColorLeft.
            if (XmlHelper.SelectSingleNode(measuredDataElement, "CurveColor") != null)
                CurveColor = int.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "CurveColor").InnerText);
            else
            {
                if (earSide == EarSide.Left)
                    CurveColor = Settings.ColorLeft;
                else if (earSide == EarSide.Right)
                    CurveColor = Settings.ColorRight;
                else
                    CurveColor = Settings.ColorLeft;
            }
            // UsingCoupler, CurveComment, RecordedMethod, FFTStep and FFTCorrectionLevel are read
            // without a presence check, unlike the optional nodes guarded with a null test below.
            UsingCoupler = bool.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "UsingCoupler").InnerText);
            if (XmlHelper.SelectSingleNode(measuredDataElement, "CouplerType") != null)
            {
                string str = XmlHelper.SelectSingleNode(measuredDataElement, "CouplerType").InnerText;
                // Enum.Parse throws ArgumentException for a name the CouplerType enum does not
                // define; the field is set directly to bypass the read-only check in the property
                // setter.
                couplerType = (CouplerType)Enum.Parse(typeof(CouplerType), str);
            }
            CurveComment = XmlHelper.SelectSingleNode(measuredDataElement, "CurveComment").InnerText;
            CurveRecordedMethod = (RecordedMethod)Enum.Parse(typeof(RecordedMethod), XmlHelper.SelectSingleNode(measuredDataElement, "RecordedMethod").InnerText);

            // When the StimulusType node is missing, the current value, taken from the setup in
            // the constructor, is used as the default text, so parsing yields the same value back.
            string stimuliType = XmlHelper.ReadValue(measuredDataElement, "StimulusType", stimulusType.ToString());
            stimulusType = (StimulusType)Enum.Parse(typeof(StimulusType), stimuliType);
            FFTStep = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "FFTStep").InnerText);
            fftCorrectionLevel = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "FFTCorrectionLevel").InnerText);

            if (XmlHelper.SelectSingleNode(measuredDataElement, "HideCurve") != null)
            {
                HideCurve = bool.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "HideCurve").InnerText);
            }
            if (XmlHelper.SelectSingleNode(measuredDataElement, "ShowGainCurve") != null)
            {
                ShowCurveAsGain = XmlConvert.ToBoolean(XmlHelper.ReadValue(measuredDataElement, "ShowGainCurve", "true"));
            }
            if (XmlHelper.SelectSingleNode(measuredDataElement, "SmoothingIndex") != null)
            {
                // Goes through the SmoothingIndex property, so the setup's smoothing index is
                // updated as well.
                SmoothingIndex = Int32.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "SmoothingIndex").InnerText);
            }
            if (XmlHelper.SelectSingleNode(measuredDataElement, "CrestFactor") != null)
            {
                // Read with the invariant format that SaveData writes. Older files written with the
                // current culture fall back to a current-culture read.
                string crestText = XmlHelper.SelectSingleNode(measuredDataElement, "CrestFactor").InnerText;
                // CrestFactor keeps its -1 default when the node is absent; the print table shows
                // an empty value for -1.
                double crest;
                if (!double.TryParse(crestText, NumberStyles.Float, CultureInfo.InvariantCulture, out crest))
                    crest = double.Parse(crestText);
                CrestFactor = crest;
            }
            // Parsed only when the node exists; otherwise fmMode keeps its current value.
            String fmModeText;
            if (XmlHelper.SelectSingleNode(measuredDataElement, "FMMode") != null)
            {
                fmModeText = XmlHelper.ReadValue(measuredDataElement, "FMMode", fmMode.ToString());
                FMMode = (FMMode) Enum.Parse(typeof (FMMode), fmModeText);
            }
            // Each label coordinate is optional on its own, so a missing X or Y leaves that axis
            // at its earlier value.
            if (XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/X") != null)
            {
                labelCoordinates.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/X").InnerText);
            }
            if (XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/Y") != null)
            {
                labelCoordinates.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(measuredDataElement, "LabelCoordinates/Y").InnerText);
            }
            // Each XYData child becomes one point, appended after whatever MeasurementData already
            // holds; loading the same element twice doubles the list.
            XmlNodeList nList = XmlHelper.SelectNodes(measuredDataElement, "XYData");
            foreach (XmlElement element in nList)
            {
                XYPoint point = new XYPoint();
                point.X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(element, "X").InnerText);
                point.Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(element, "Y").InnerText);
                MeasurementData.Add(point);
            }

            // Runs last, after the base fields and points are in place, so derived loaders can use
            // them.
            LoadAllCalculatedData(measuredDataElement);
        }

        /// <summary>
        /// Passes each "Calculated" child element, in document order, to the virtual
        /// LoadCalculatedData; with no such children nothing is called.
        /// </summary>
        protected void LoadAllCalculatedData(XmlElement measuredDataElement)
        {
            XmlNodeList nList = XmlHelper.SelectNodes(measuredDataElement, "Calculated");
            foreach (XmlElement element in nList)
            {
                LoadCalculatedData(element);
            }
        }

        /// <summary>
        /// The base implementation ignores the element; derived tests override it to read their own
        /// calculated values.
        /// </summary>
        protected virtual void LoadCalculatedData(XmlElement calculatedDataElement)
        { }

        /// <summary>
        /// Appends the curve's fields and then one XYData element per point to the given root. The
        /// same root is returned, so calls can be chained. Numbers go through XmlConvert and are
        /// written in invariant form, and booleans are lower-cased so LoadData can parse them back.
        /// </summary>
        public virtual XmlElement SaveData(XmlElement root)
        {
            XmlHelper.AddElement(root, "XYDataOrigin", "MeasurementData");
            XmlHelper.AddElement(root, "InputLevel", InputLevel.ToString());
            XmlHelper.AddElement(root, "CurveColor", CurveColor.ToString());
            XmlHelper.AddElement(root, "StimulusType", stimulusType.ToString());
            XmlHelper.AddElement(root, "EarSide", EarSide.ToString());
            XmlHelper.AddElement(root, "UsingCoupler", UsingCoupler.ToString().ToLower());
            XmlHelper.AddElement(root, "CouplerType", CouplerType.ToString());
            XmlHelper.AddElement(root, "CurveComment", CurveComment);
            XmlHelper.AddElement(root, "RecordedMethod", CurveRecordedMethod.ToString());
            XmlHelper.AddElement(root, "FFTStep", XmlConvert.ToString(FFTStep));
            XmlHelper.AddElement(root, "FFTCorrectionLevel", XmlConvert.ToString(FFTCorrectionLevel));
            XmlHelper.AddElement(root, "HideCurve", HideCurve.ToString().ToLower());
            XmlHelper.AddElement(root, "ShowGainCurve", ShowCurveAsGain.ToString().ToLower());
            // Written from the setup copy rather than the field; the SmoothingIndex setter keeps
            // both equal.
            XmlHelper.AddElement(root, "SmoothingIndex", testSetup.SmoothingIndex.ToString().ToLower());
            // An unmeasured crest factor is saved as -1, and LoadData restores that sentinel as it
            // is.
            XmlHelper.AddElement(root, "CrestFactor", XmlConvert.ToString(CrestFactor));
            XmlHelper.AddElement(root, "FMMode", fmMode.ToString());
            XmlElement newElement = XmlHelper.AddElement(root, "LabelCoordinates");
            XmlHelper.AddElement(newElement, "X", XmlConvert.ToString(labelCoordinates.X));
            XmlHelper.AddElement(newElement, "Y", XmlConvert.ToString(labelCoordinates.Y));

            // Points are written in list order, and LoadData appends them in the same order, so a
            // save and load round trip keeps the sequence.
            foreach (XYPoint point in MeasurementData)
            {
                XmlElement element = XmlHelper.AddElement(root, "XYData");
                XmlHelper.AddElement(element, "X", XmlConvert.ToString(point.X));
                XmlHelper.AddElement(element, "Y", XmlConvert.ToString(point.Y));
            }
            return root;
        }

        /// <summary>
        /// Loads a standard curve.
        /// REURTest and RECDTest are overriding this function.
        /// </summary>
        /// <param name="standardCurve"></param>
        public virtual void LoadStandardCurve(StandardCurve standardCurve)
        {
            throw new InvalidOperationException("Only RECD and REUR can load standard curves.");
        }

        /// <summary>
        /// Loads a standard curve.
        /// REURTest and RECDTest are overriding this function.
        /// </summary>
        /// <param name="standardCurve"></param>
        public virtual void LoadStandardCurve(StandardCurve standardCurve, IList<XYPoint> curve)
        {
            throw new InvalidOperationException("Only RECD and REUR can load standard curves.");
        }

        public virtual void ClearMeasurementData()
        {
            // Empties the existing list instance, so a list shared through the MeasurementData
            // setter is emptied for every holder.
            listMeasurementData.Clear();
            return;
        }


        /// <summary>
        /// Returns the manualy editable points.
        /// REURTest and RECDTest are overriding this function.
        /// </summary>
        /// <param name="intensities"></param>
        /// <returns></returns>
        public virtual IList<XYPoint> GetEditData(int[] intensities)
        {
            throw new Exception("Not implemented yet - look for inspiration in REURTest");
        }

        /// <summary>
        /// Sets the manualy editable points.
        /// REURTest and RECDTest are overriding this function.
        /// </summary>
        /// <param name="list"></param>
        public virtual void SetManualData(IList<XYPoint> list)
        {
            throw new Exception("Not implemented yet - look for inspiration in REURTest");
        }

        public virtual void GetCurveInformationForPrintInDualScreen(out List<string> labels, out List<string> values)
        {
            // Uses a fixed bitmask cast to REMPrintTable as the default set of rows for
            // dual-screen printing.
            GetCurveInformationForPrint((REMPrintTable)1534, out labels, out values);
        }

        public virtual void GetCurveInformationForPrintInDualScreen(REMPrintTable printInfo, out List<string> labels, out List<string> values)
        {
            GetCurveInformationForPrint(printInfo, out labels, out values);
        }

        /// <summary>
        /// Passes null compression-ratio data, so the compression-ratio row, if its flag is set,
        /// shows an empty value.
        /// </summary>
        public virtual void GetCurveInformationForPrint(REMPrintTable printInfo, out List<string> labels, out List<string> values)
        {
            GetCurveInformationForPrint(printInfo, out labels, out values, null);
        }

        /// <summary>
        /// Builds two parallel lists where index i of labels matches index i of values. The
        /// ear-side row always comes first. Each flag in printInfo then adds exactly one label and
        /// one value, in the order checked below. An unknown side shows the combined L/R text as
        /// its value.
        /// </summary>
        public virtual void GetCurveInformationForPrint(
            REMPrintTable printInfo,
            out List<string> labels, 
            out List<string> values,
            PercentileAnalysisDataDynamicCompressionRatio dataDynamicCompressionRatio)
        {
            List<string> labels1 = new List<string>();
            List<string> values1 = new List<string>();

            labels1.Add(Properties.Resources.textL_R);
            switch (EarSide)
            {
                case EarSide.Left:
                    values1.Add(Properties.Resources.textLeftAcronym);
                    break;
                case EarSide.Right:
                    values1.Add(Properties.Resources.textRightAcronym);
                    break;
                default:
                    values1.Add(Properties.Resources.textL_R);
                    break;
            }
            if (Compare(printInfo, REMPrintTable.Name))
            {
                labels1.Add(REMCommon.Properties.Resource.textCurveType);
                values1.Add(Settings.TestName);
            }
            if (Compare(printInfo, REMPrintTable.SmoothingIndex))
            {
                labels1.Add(REMCommon.Properties.Resource.textSmoothingIndex);
                values1.Add(smoothingIndex.ToString());
            }
            if (Compare(printInfo, REMPrintTable.RecordedMethod))
            {
                // Recorded method
                labels1.Add(REMCommon.Properties.Resource.textRecordedMethod);
                string str = REMUtility.RecordingMethodsToString(testSetup.RecordingMethod);
                // FFT recording prints the method text alone; any other method is framed as a
                // sweep in octaves, for example "Sweep" + " " + method + " " + the octave
                // abbreviation.
                if (testSetup.RecordingMethod == RecordingMethod.FFT)
                    values1.Add(str);
                else
                    values1.Add(REMCommon.Properties.Resource.textSweep + " " + str + " " + REMCommon.Properties.Resource.textOctaveShort);
            }
            if (Compare(printInfo, REMPrintTable.InputLevel))
            {
                labels1.Add(REMCommon.Properties.Resource.textInputLevel);
                if (fmMode.Enabled())
                    values1.Add(fmMode.AsText());
                else
                    values1.Add(InputLevel + " " + REMCommon.Properties.Resource.textDB);
            }
            if (Compare(printInfo, REMPrintTable.StimulusType))
            {
                labels1.Add(REMCommon.Properties.Resource.textStimulus);
                values1.Add(StimulusTypeDictionary.GetStimulusTypeText(stimulusType));
            }
            if (Compare(printInfo, REMPrintTable.Frequency))
            {
                labels1.Add(REMCommon.Properties.Resource.textFrequency);
                values1.Add("");
            }
            if (Compare(printInfo, REMPrintTable.MeasuredIn))
            {
                labels1.Add(REMCommon.Properties.Resource.textMeasuredIn);
                if (couplerType == CouplerType.Coupler_RealEar)
                    values1.Add(REMCommon.Properties.Resource.CouplerType_Coupler_RealEar);
                else
                    values1.Add(REMCommon.Properties.Resource.textCoupler);
            }
            if (Compare(printInfo, REMPrintTable.CouplerType))
            {
                labels1.Add(REMCommon.Properties.Resource.textCouplerType);
                EnumWrapper<CouplerType>.SetResourceManager(REMCommon.Properties.Resource.ResourceManager);
                values1.Add(new EnumWrapper<CouplerType>(couplerType).ToString());
            }
            if (Compare(printInfo, REMPrintTable.CrestFactor))
            {
                labels1.Add(REMCommon.Properties.Resource.textCrestFactor);
                // A value appears only for FFT-type stimuli with a measured crest factor,
                // formatted to two decimals, so 12.345 prints as "12.35"; otherwise the row keeps
                // its label with an empty value.
                if (REMUtility.RecordingType(stimulusType) == RecordingType.FFT && crestFactor != -1)
                {
                    values1.Add(crestFactor.ToString("0.00"));
                }
                else
                {
                    values1.Add("");
                }
            }
            
            if (Compare(printInfo, REMPrintTable.DynamicCompressionRatioPercentiles))
            {
                // Passing alwaysShow as true forces both a label and a value, an empty one when
                // the data is null or hidden, so the two lists stay aligned.
                GetCurveInformationDynamicCompressionRatioForPrint(
                    labels1,
                    values1,
                    dataDynamicCompressionRatio,
                    true);
            }

            if (Compare(printInfo, REMPrintTable.Comments))
            {
                labels1.Add(REMCommon.Properties.Resource.textCurveComment);
                // Newlines become spaces so the comment fits a single table cell.
                string test = curveComment.Replace("\n", " ");
                values1.Add(test);
            }
            labels = labels1;
            values = values1;
        }

        /// <summary>
        /// Keeps labels and values aligned in every case. With alwaysShow false, both are added
        /// only when the data exists and Show is true. With alwaysShow true, the label is always
        /// added, and the value is the percentile range or an empty string.
        /// </summary>
        internal void GetCurveInformationDynamicCompressionRatioForPrint(
            List<string> labels, 
            List<string> values, 
            PercentileAnalysisDataDynamicCompressionRatio dataDynamicCompressionRatio,
            bool alwaysShow)
        {

            if (alwaysShow || (dataDynamicCompressionRatio != null && dataDynamicCompressionRatio.Show))
            {
                labels.Add(REMCommon.Properties.Resource.textDynamicCompressionRatioPercentiles);
            }

            // Draw the additional values
            if (dataDynamicCompressionRatio != null && dataDynamicCompressionRatio.Show)
            {
                
                string lowerPrecentile = dataDynamicCompressionRatio.LowerPercentileAsString;
                string higherPrecentile = dataDynamicCompressionRatio.UpperPercentileAsString;

                // Formats the range, so lower "10" and upper "90" become "10% - 90%".
                values.Add(lowerPrecentile + "% - " + higherPrecentile + "%");
            }
            else
            {
                if (alwaysShow)
                {
                    values.Add("");
                }
            }
            
        }

        /// <summary>
        /// Returns if a value is available in a bitmask.
        /// </summary>
        /// <param name="enumerable"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool Compare(Enum enumerable, Enum value)
        {
            // Convert.ToInt32 takes the enum's underlying value. A flag counts as present when
            // every bit of value is set in the mask. For example, mask 6 (binary 110) with value 2
            // (binary 010) gives 6 & 2 = 2, which is true. A value of 0 always returns true.
            int enumAsInt = Convert.ToInt32(enumerable);
            int valueAsInt = Convert.ToInt32(value);
            return (enumAsInt & valueAsInt) == valueAsInt;
        }

        /// <summary>
        /// Follows the same label and value alignment rules as
        /// GetCurveInformationDynamicCompressionRatioForPrint, but the visibility flag and
        /// percentile strings come from the settings object instead of analysis data.
        /// </summary>
        public void GetCurveInformationDynamicCompressionRatio(
            List<string> labels,
            List<string> values,
            PercentileAnalysisSettings percentileAnalysisSettings,
            bool alwaysShow)
        {

            if (alwaysShow || (percentileAnalysisSettings != null && percentileAnalysisSettings.ShowDynamicCompressionRatio))
            {
                labels.Add(REMCommon.Properties.Resource.textDynamicCompressionRatioPercentiles);
            }

            // Draw the additional values
            if (percentileAnalysisSettings != null && percentileAnalysisSettings.ShowDynamicCompressionRatio)
            {
                string lowerPrecentile = percentileAnalysisSettings.DynamicCompressionRatioLowerPercentileAsString;
                string higherPrecentile = percentileAnalysisSettings.DynamicCompressionRatioUpperPercentileAsString;

                values.Add(lowerPrecentile + "% - " + higherPrecentile + "%");
            }
            else
            {
                if (alwaysShow)
                {
                    values.Add("");
                }
            }
           
        }

        /// <summary>
        /// Appends label and value pairs to the caller's lists without clearing them first, so
        /// existing entries stay in front. Rows come in a fixed order: recorded method, input
        /// level, stimulus, measured-in, an optional coupler row, curve type and smoothing index.
        /// </summary>
        public virtual void GetCurveInformation(List<String> labels, List<String> values)
        {
            // recorded method            
            string str = REMUtility.RecordingMethodsToString(testSetup.RecordingMethod);
            labels.Add(REMCommon.Properties.Resource.textRecordedMethod);
            // The branch follows the stimulus's recording type, not the recording method. An
            // FFT-type stimulus with a non-FFT method prints the FFT label followed by the method
            // and octave text.
            if (REMUtility.RecordingType(testSetup.StimulusType) == RecordingType.FFT)
            {
                if (testSetup.RecordingMethod == RecordingMethod.FFT)
                    values.Add(REMCommon.Properties.Resource.textFFT);
                else
                    values.Add(
                        REMCommon.Properties.Resource.textFFT + " " + str + " " +
                        REMCommon.Properties.Resource.textOctaveShort);
            }
            else
                values.Add(
                    REMCommon.Properties.Resource.textSweep + " " + str + " " +
                    REMCommon.Properties.Resource.textOctaveShort);
            // input level
            labels.Add(REMCommon.Properties.Resource.textInputLevel);
            if (fmMode.Enabled())
                values.Add(fmMode.AsText());
            else
                values.Add(InputLevel + " " + REMCommon.Properties.Resource.textDBSPL);
            // stimulus
            labels.Add(REMCommon.Properties.Resource.textStimulus);
            values.Add(StimulusTypeDictionary.GetStimulusTypeText(StimulusType));

            // measured in
            labels.Add(REMCommon.Properties.Resource.textMeasuredIn);
            if (couplerType == CouplerType.Coupler_RealEar)
                values.Add(REMCommon.Properties.Resource.CouplerType_Coupler_RealEar);
            else
                values.Add(REMCommon.Properties.Resource.textCoupler);

            // The coupler-name row is added only for non-real-ear couplers, so the number of rows
            // varies with the coupler type.
            if (couplerType != CouplerType.Coupler_RealEar)
            {
                labels.Add(REMCommon.Properties.Resource.textCoupler);
                // The resource manager is set just before wrapping, so the enum text comes out
                // localised.
                EnumWrapper<CouplerType>.SetResourceManager(REMCommon.Properties.Resource.ResourceManager);
                values.Add(new EnumWrapper<CouplerType>(couplerType).ToString());
            }

            // measured as
            labels.Add(REMCommon.Properties.Resource.textCurveType);
            values.Add(REMUtility.CurveRecordedMethodToString(recordedMethod));
            labels.Add(REMCommon.Properties.Resource.textSmoothingIndex);
            values.Add(testSetup.SmoothingIndex.ToString());
        }

        /// <summary>
        /// Gives the short curve label: the FM text when FM is enabled, otherwise the level and dB
        /// unit, for example 65 becomes "65 " + dB text.
        /// </summary>
        public virtual string GetCurveHandleString()
        {
            if (fmMode.Enabled())
            {
                return fmMode.AsText();
            }
            else
            {
                return inputLevel + " " + REMCommon.Properties.Resource.textDB;
            }
        }

        /// <summary>
        /// The short form gives test name, input level and comment. The extended form gives
        /// recorded method, input level, stimulus, measured-in and comment, with no test name.
        /// Lines are joined with "\n", and the comment always comes last after its own line break.
        /// </summary>
        public virtual string GetCurveInformationForToolTip(bool extended)
        {
            string info;

            if (!extended)
            {
                string testName = REMCommon.Properties.Resource.textTestName + ": " + Settings.TestName;
                // This local shadows the inputLevel field; the number comes from the InputLevel
                // property, and FM mode replaces the whole line below.
                string inputLevel = REMCommon.Properties.Resource.textInputLevel + ": " + this.InputLevel + 
                                    " " + REMCommon.Properties.Resource.textDB;
                if (fmMode.Enabled())
                {
                    inputLevel = REMCommon.Properties.Resource.textInputLevel + ": " + fmMode.AsText();
                }
                string comment = REMCommon.Properties.Resource.textCurveComment + ": \n" + this.CurveComment;

                info = testName + "\n" + inputLevel + "\n" + comment;
            }
            else
            {
                string recordingMethod1 = REMUtility.RecordingMethodsToString(this.Settings.RecordingMethod);
                string test4 = REMCommon.Properties.Resource.textRecordedMethod;
                if (testSetup.RecordingMethod != RecordingMethod.FFT)
                    test4 = test4 + ": " + REMCommon.Properties.Resource.textSweep + " " + recordingMethod1 + " " + REMCommon.Properties.Resource.textOctaveShort;
                else
                    test4 = test4 + ": " + recordingMethod1;
                string inputLevel = REMCommon.Properties.Resource.textInputLevel + ": " + InputLevel + " " + REMCommon.Properties.Resource.textDB;
                if (fmMode.Enabled())
                {
                    inputLevel = REMCommon.Properties.Resource.textInputLevel + ": " + fmMode.AsText();
                }
                string stimulus = REMCommon.Properties.Resource.textStimulus + ": " + StimulusTypeDictionary.GetStimulusTypeText(this.StimulusType);
                string measuredIn = REMCommon.Properties.Resource.textMeasuredIn;
                if (this.CouplerType == CouplerType.Coupler_RealEar)
                    measuredIn = measuredIn + ": " + REMCommon.Properties.Resource.CouplerType_Coupler_RealEar;
                else
                    measuredIn = measuredIn + ": " + REMCommon.Properties.Resource.textCoupler;
                string test5 = REMCommon.Properties.Resource.textCurveComment + ": \n" + this.CurveComment;

                info = test4 + "\n" + inputLevel + "\n" + stimulus + "\n" + measuredIn + "\n" + test5;
            }
            return info;
        }

        /// <summary>
        /// Picks curveColor for the current ear side, treating every side other than Right as left.
        /// With auto colour on, it takes the provider's next colour and also writes it into the
        /// setup copy's per-ear colour. With auto colour off, it reads the setup's colour for that
        /// ear.
        /// </summary>
        public void SetColor()
        {
            GeneralSettings generalSettings = GeneralSettings.Instance;
            ZALNERO.HIT.TestData.AutocolorProvider autocolorProv = ZALNERO.HIT.TestData.AutocolorProvider.Instance;

            if (generalSettings.AutoColor)
            {
                if (earSide == EarSide.Right)
                {
                    // Each call advances the provider, so constructing two writable tests gives
                    // them successive colours.
                    curveColor = autocolorProv.GetNextColor(true);
                    testSetup.ColorRight = curveColor;
                }
                else
                {
                    curveColor = autocolorProv.GetNextColor(false);
                    testSetup.ColorLeft = curveColor;
                }

            }
            else
            {
                if (earSide == EarSide.Right)
                {
                    curveColor = testSetup.ColorRight;
                }
                else
                {
                    curveColor = testSetup.ColorLeft;
                }
            }
        }

        /// <summary>
        /// Clone method for member copy.
        /// The data point list requires extra work for copying all individual values.
        /// </summary>
        /// <returns>A cloned TestData object.</returns>
        public virtual object Clone()
        {
            // MemberwiseClone copies field values, so reference fields such as testSetup and
            // labelCoordinates are shared by both objects when they are class instances. Only the
            // point list is rebuilt below.
            TestData testData = this.MemberwiseClone() as TestData;

            // The points are copied into a new list, so adding or removing points on the clone
            // does not change this object's list.
            XYPoint[] dataPoints = new XYPoint[listMeasurementData.Count];
            listMeasurementData.CopyTo(dataPoints, 0);
            testData.listMeasurementData = new List<XYPoint>();
            for (int i = 0; i < dataPoints.Length; i++)
            {
                testData.listMeasurementData.Add(dataPoints[i]);
            }

            return testData;
        }

        /// <summary>
        /// Null implementation. Derived classes need to save additional 
        /// calculated data if any.
        /// </summary>
        /// <param name="measuredDataElement"></param>
        public virtual void SaveCalculatedData(XmlElement measuredDataElement)
        {
            return;
        }
        #endregion

        #region Interpolations

        /// <summary>
        /// Builds an interpolation over the source points and samples it at each requested
        /// intensity. The X is the intensity and the Y is the interpolated value truncated to an
        /// integer. For example, 57.8 becomes 57 and -3.6 becomes -3. With three or fewer source
        /// points, the result is an empty list.
        /// </summary>
        protected IList<XYPoint> Interpolate(IList<XYPoint> fromlist, int[] intensities)
        {
            IList<XYPoint> list = new List<XYPoint>();
            if (fromlist.Count > 3)
            {
                double[] fromX = new double[fromlist.Count];
                double[] fromY = new double[fromlist.Count];

                // create needed arrays for the interpolation
                int count = 0;
                // Copies the points into separate X and Y arrays in list order; count always
                // equals i here.
                for (int i = 0; i < fromlist.Count; i++)
                {
                    fromX[count] = fromlist[i].X;
                    fromY[count] = fromlist[i].Y;
                    count++;
                }
                Interpolation interpolation = new Interpolation(fromX, fromY, 3);
                // One output point per intensity, in the order given; duplicates in intensities
                // produce duplicate points.
                foreach (int i in intensities)
                {
                    XYPoint pp = new XYPoint(i, (int)interpolation[i]);
                    list.Add(pp);
                }
            }
            return list;
        }
        #endregion
    }
}
