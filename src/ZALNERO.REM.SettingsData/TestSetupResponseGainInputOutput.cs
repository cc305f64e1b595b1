/*
 * Combines three measurement setups, Response, Gain and InputOutput, behind one test setup, with
 * ActiveTestType choosing which one the shared properties reach. Continuous, RecordingMethod,
 * StimulusType and SoundFileName go to the InputOutput setup when it is active and to the Response
 * setup otherwise, while the colour setters copy into all three. The XML form keeps chart and
 * curve options on the combined type element and nests the Response and InputOutput setups inside
 * it as Test elements, which LoadSettings finds again by path. Clone gives the copy its own
 * Response and InputOutput setups.
 */
using ZenveNo.XmlTools;
using REMCommon;
using System;
using System.Xml;

namespace ZALNERO.REM.SettingsData
{
    public class TestSetupResponseGainInputOutput : TestSetup
    {
        private TestSetupCommon testsetupGain;
        private TestSetupInputOutput testsetupInputoutput;
        private TestSetupCommon testsetupResponse;
        /// <summary>
        /// This starts on the Response setup, so the routed properties below reach it until
        /// ActiveTestType is changed.
        /// </summary>
        private REMTestType activeTestType = REMTestType.REAR;
        /// <summary>
        /// A flags value in which each shown curve is one bit; this default turns on both the
        /// response and the input-output SPL curves. It is saved as its integer value and cast back
        /// on load.
        /// </summary>
        private ResponseGainInputOutputCurveState curveState = ResponseGainInputOutputCurveState.ShowResponseSPL | ResponseGainInputOutputCurveState.ShowInputOutSPL;
     
        public TestSetupResponseGainInputOutput()
            : base(REMTestType.ResponseGainInputOutput)
        {
            testsetupResponse = new TestSetupCommon(REMTestType.REAR);
            testsetupGain = new TestSetupCommon(REMTestType.REAG);
            testsetupInputoutput = new TestSetupInputOutput(REMTestType.InputOutput);
        }

        public ResponseGainInputOutputCurveState CurvePrintState { get { return curveState; } set { curveState = value; } }
        public REMTestType ActiveTestType { get { return activeTestType; } set { activeTestType = value; } }
        /// <summary>
        /// Any active type other than InputOutput, Gain included, reads and writes the Response
        /// setup.
        /// </summary>
        public override bool Continuous
        {
            get
            {
                if (activeTestType == REMTestType.InputOutput)
                {
                    return testsetupInputoutput.Continuous;
                }
                return testsetupResponse.Continuous;
            }
            set
            {
                if (activeTestType == REMTestType.InputOutput)
                {
                    testsetupInputoutput.Continuous = value;
                }
                else
                {
                    testsetupResponse.Continuous = value;
                }
            }
        }
        /// <summary>
        /// This is routed like Continuous: it reaches the InputOutput setup when that type is
        /// active and the Response setup otherwise.
        /// </summary>
        public override RecordingMethod RecordingMethod
        {
            get
            {
                if (activeTestType == REMTestType.InputOutput)
                {
                    return testsetupInputoutput.RecordingMethod;
                }
                return testsetupResponse.RecordingMethod;
            }
            set
            {
                if (activeTestType == REMTestType.InputOutput)
                {
                    testsetupInputoutput.RecordingMethod = value;
                }
                else
                {
                    testsetupResponse.RecordingMethod = value;
                }
            }
        }
        public override StimulusType StimulusType
        {
            get
            {
                if (activeTestType == REMTestType.InputOutput)
                {
                    return testsetupInputoutput.StimulusType;
                }
                return testsetupResponse.StimulusType;
            }
            set
            {
                if (activeTestType == REMTestType.InputOutput)
                {
                    testsetupInputoutput.StimulusType = value;
                }
                else
                {
                    testsetupResponse.StimulusType = value;
                }
            }
        }
      
        public override string SoundFileName
        {
            get
            {
                if (activeTestType == REMTestType.InputOutput)
                {
                    return testsetupInputoutput.SoundFileName;
                }
                return testsetupResponse.SoundFileName;
            }
            set
            {
                if (activeTestType == REMTestType.InputOutput)
                {
                    testsetupInputoutput.SoundFileName = value;
                }
                else
                {
                    testsetupResponse.SoundFileName = value;
                }
            }
        }

        public override int ColorLeft
        {
            get
            {
                return colorLeft;
            }
            set
            {
                // The value is kept here and pushed into each child setup. Reads come only from
                // this field, so a colour set directly on a child is not seen here.
                colorLeft = value;
                testsetupInputoutput.ColorLeft = value;
                testsetupGain.ColorLeft = value;
                testsetupResponse.ColorLeft = value;
            }
        }
        public override int ColorRight
        {
            get
            {
                return colorRight;
            }
            set
            {
                colorRight = value;
                testsetupInputoutput.ColorRight = value;
                testsetupGain.ColorRight = value;
                testsetupResponse.ColorRight = value;
            }
        }

        /// <summary>
        /// Replacing a child setup swaps the object the routed properties use; colours already set
        /// on this object are not copied into the new one.
        /// </summary>
        public TestSetupCommon ResponseSetup
        {
            get
            {
                return testsetupResponse;
            }
            set
            {
                testsetupResponse = value;
            }
        }

        public TestSetupCommon GainSetup
        {
            get
            {
                return testsetupGain;
            }
            set
            {
                testsetupGain = value;
            }
        }

        public TestSetupInputOutput InputOutputSetup
        {
            get
            {
                return testsetupInputoutput;
            }
            set
            {
                testsetupInputoutput = value;
            }
        }

        public override bool AllowCombinedScreenMode
        {
            get
            {
                return false;
            }
        }

        public override void LoadSettings(XmlElement parent, bool isImport)
        {
            try
            {
                // parent is the combined type element. Three levels up, past TypeSettings and
                // Settings, is the element to which GetSettingsAsXml gave TestName.
                XmlNode result = parent.SelectSingleNode("../../../ns:TestName", XmlHelper.NsManager);
                TestName = result.InnerText;

                // Each top-level option is read only when present, so an element without it leaves
                // the current value in place, for example the default curve state.
                if (XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity") != null)
                {
                    this.MinimumChartIntensity = int.Parse(XmlHelper.SelectSingleNode(parent, "MinimumChartIntensity").InnerText);
                }
                if (XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity") != null)
                {
                    this.MaximumChartIntensity = int.Parse(XmlHelper.SelectSingleNode(parent, "MaximumChartIntensity").InnerText);
                }

                if (XmlHelper.SelectSingleNode(parent, "ViewAsGain") != null)
                {
                    this.viewAsGain = bool.Parse(XmlHelper.SelectSingleNode(parent, "ViewAsGain").InnerText);
                }

                if (XmlHelper.SelectSingleNode(parent, "ResponseGainInputOutputCurveState") != null)
                {
                    // The text is parsed as an integer and cast to the flags type, so a value such
                    // as 3 restores two bits at once; it must be stored as a number, as
                    // GetSettingsAsXml writes it.
                    curveState = (ResponseGainInputOutputCurveState)Int32.Parse(XmlHelper.SelectSingleNode(parent, "ResponseGainInputOutputCurveState").InnerText);
                }
                
                // Each child is found by its type element name, REAR or InputOutput, under the
                // Test element that GetSettingsAsXml nests for it. The child then loads itself
                // from there, climbing back to the TestName inside that Test.
                XmlElement elementResponse = XmlHelper.SelectSingleNode(parent, "Test/Settings/TypeSettings/REAR");
                testsetupResponse.LoadSettings(elementResponse, isImport);
               
                XmlElement elementInputoutput = XmlHelper.SelectSingleNode(parent, "Test/Settings/TypeSettings/InputOutput");
                testsetupInputoutput.LoadSettings(elementInputoutput, isImport);
            }
            catch
            {
            }
        }

        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag, bool isExport)
        {
            // TestName is written whatever includeNameTag says, and LoadSettings always looks it
            // up.
            XmlHelper.AddElement(parent, "TestName", TestName);

            XmlElement tagSettings = XmlHelper.AddElement(parent, "Settings");
            XmlElement tagTypeSettings = XmlHelper.AddElement(tagSettings, "TypeSettings");
            XmlElement tagType = XmlHelper.AddElement(tagTypeSettings, this.TestType.ToString());

            // These type-level values are written as fixed text rather than from the properties;
            // the routed values are saved by the child setups nested below.
            XmlHelper.AddElement(tagType, "ColorRight", "0");
            XmlHelper.AddElement(tagType, "ColorLeft", "0");
            XmlHelper.AddElement(tagType, "Continuos", "false");
            XmlHelper.AddElement(tagType, "Preconditioning", "0");
            XmlHelper.AddElement(tagType, "StimulusType", "Chirp");
            XmlHelper.AddElement(tagType, "SweepDelay", "0");
            XmlHelper.AddElement(tagType, "SmoothingIndex", "0");
            XmlHelper.AddElement(tagType, "MinimumChartIntensity", MinimumChartIntensity.ToString());
            XmlHelper.AddElement(tagType, "MaximumChartIntensity", MaximumChartIntensity.ToString());
            // The curve state is saved as the integer of its flag bits, the form LoadSettings
            // parses.
            XmlHelper.AddElement(tagType, "ResponseGainInputOutputCurveState", ((int)curveState).ToString());
            
            XmlHelper.AddElement(tagType, "ViewAsGain", viewAsGain.ToString().ToLower());

            // Each child gets its own Test element and is asked to include its name tag. That puts
            // a TestName inside the Test element, where the child's own LoadSettings finds it.
            XmlElement tagSetting = XmlHelper.AddElement(tagType, "Test");
            tagSetting = testsetupResponse.GetSettingsAsXml(tagSetting, true, isExport);

            tagSetting = XmlHelper.AddElement(tagType, "Test");
            tagSetting = testsetupInputoutput.GetSettingsAsXml(tagSetting, true, isExport);
            return parent;
        }

        public override object Clone()
        {
            // MemberwiseClone copies every field, including the references to the child setups.
            // The next two lines replace the Response and InputOutput references with clones;
            // without them, changing those children through the copy would change the original as
            // well.
            TestSetupResponseGainInputOutput clone = this.MemberwiseClone() as TestSetupResponseGainInputOutput;
            
            clone.InputOutputSetup = (TestSetupInputOutput)this.InputOutputSetup.Clone();
            clone.ResponseSetup = (TestSetupCommon)this.ResponseSetup.Clone();

            return clone as object;
        }

        public int SingleFrequencyStartLevel
        {
            get { return 70; }
        }

    }
}
