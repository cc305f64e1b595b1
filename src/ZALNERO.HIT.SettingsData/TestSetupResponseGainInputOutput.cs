/*
 * Combines a response-curve setup, a gain setup and an input-output setup under one test of type
 * ResponseGainInputOutput. ActiveTestType decides which inner setup receives and reports
 * Continuous, StimulusType and SoundFileName, while SignalOutput always goes to the response
 * setup. LoadSettings and GetSettingsAsXml nest the response and input-output setups as two Test
 * children of the type element, each with its own TestName and Settings/TypeSettings block. The
 * top-level coupler is copied into these two setups on save and on clone.
 */
using System.Xml;

using ZenveNo.XmlTools;
using ZALNERO.HIT.HITCommon;


namespace ZALNERO.HIT.SettingsData
{
    public class TestSetupResponseGainInputOutput : TestSetup
    {
        #region setup fields

        private TestSetupCommon testsetupGain;
        private TestSetupInputOutput testsetupInputoutput;
        private TestSetupCommon testsetupResponse;
        
        /// <summary>
        /// Used by the routing properties as a bit mask against InputOutput and InputOutputGain.
        /// </summary>
        private HITTestTypes activeTestType = HITTestTypes.ResponseCurve;
        /// <summary>
        /// Saved as its integer value; LoadSettings restores it only when that element is present,
        /// otherwise this default stays.
        /// </summary>
        private ResponseGainInputOutputCurveState curveState = ResponseGainInputOutputCurveState.RESPONSE_AND_INPUT_OUTPUT;

        #endregion


        #region contructors

        /// <summary>
        /// All inner setups are built as MANUFACTURING, and the top-level test starts with AutoRun
        /// off and the fixed print template of this test type.
        /// </summary>
        public TestSetupResponseGainInputOutput()
            : base(HITTestTypes.ResponseGainInputOutput, ProtocolType.MANUFACTURING)
        {
            testsetupResponse = new TestSetupCommon(HITTestTypes.ResponseCurve, ProtocolType.MANUFACTURING);
            testsetupGain = new TestSetupCommon(HITTestTypes.FullOnGain, ProtocolType.MANUFACTURING);
            testsetupInputoutput = new TestSetupInputOutput(HITTestTypes.InputOutput, ProtocolType.MANUFACTURING);
            AutoRun = false;
            printTemplateID = "c7c98c66-658a-4022-a7fb-99b7bc5bdeb4";

        }

        #endregion

        #region properties
        /// <summary>
        /// Specifies in which way spl data is saved:
        /// no plot, response, input output, response and input output
        /// </summary>
        public ResponseGainInputOutputCurveState CurvePrintState
        {
            get { return curveState; }
            set { curveState = value; }
        }

        public HITTestTypes ActiveTestType
        {
            get { return activeTestType; }
            set { activeTestType = value; }
        }

        public override bool Continuous
        {
            set
            {
                // If ActiveTestType shares any bit with InputOutput or InputOutputGain the
                // input-output setup is used, otherwise the response setup; StimulusType and
                // SoundFileName follow the same rule, so ActiveTestType must be set before these
                // values are read or written.
                if ((ActiveTestType & HITTestTypes.InputOutput) > 0 || (ActiveTestType & HITTestTypes.InputOutputGain) > 0 )
                {
                    testsetupInputoutput.Continuous = value;
                }
                else
                {
                    testsetupResponse.Continuous = value;
                }
            }
            get
            {
                if ((ActiveTestType & HITTestTypes.InputOutput) > 0 || (ActiveTestType & HITTestTypes.InputOutputGain) > 0)
                {
                    return testsetupInputoutput.Continuous;
                }
                else
                {
                    return testsetupResponse.Continuous;
                } 
            }
        }

        public override StimulusType StimulusType
        {
            set
            {
                if ((ActiveTestType & HITTestTypes.InputOutput) > 0 || (ActiveTestType & HITTestTypes.InputOutputGain) > 0)
                {
                    testsetupInputoutput.StimulusType = value;
                }
                else
                {
                    testsetupResponse.StimulusType = value;
                }
            }
            get
            {
                if ((ActiveTestType & HITTestTypes.InputOutput) > 0 || (ActiveTestType & HITTestTypes.InputOutputGain) > 0)
                {
                    return testsetupInputoutput.StimulusType;
                }
                else
                {
                    return testsetupResponse.StimulusType;
                }
            }
        }

        public override string SoundFileName
        {
            set
            {
                if ((ActiveTestType & HITTestTypes.InputOutput) > 0 || (ActiveTestType & HITTestTypes.InputOutputGain) > 0)
                {
                    testsetupInputoutput.SoundFileName = value;
                }
                else
                {
                    testsetupResponse.SoundFileName = value;
                }
            }
            get
            {
                if ((ActiveTestType & HITTestTypes.InputOutput) > 0 || (ActiveTestType & HITTestTypes.InputOutputGain) > 0)
                {
                    return testsetupInputoutput.SoundFileName;
                }
                else
                {
                    return testsetupResponse.SoundFileName;
                }
            }
        }


        public TestSetupCommon ResponseSetup
        {
            get { return testsetupResponse; }
            set { testsetupResponse = value; }
        }

        public TestSetupCommon GainSetup
        {
            get { return testsetupGain; }
            set { testsetupGain= value; }
        }

        public TestSetupInputOutput InputOutputSetup
        {
            get { return testsetupInputoutput; }
            set { testsetupInputoutput = value; }
        }

        public override bool AllowCombinedScreenMode
        {
            get { return false; } // no combien screen for io-plots
        }

        #endregion

        #region methods

        public override void LoadSettings(XmlElement parent)
        {
            // Any failure is swallowed by the catch below, so parts read before it keep their new
            // values and the rest keep their previous ones.
            try
            {
                // Base settings come from the type element itself before the nested setups are
                // read.
                base.LoadSettings(parent);
                //get test name node
                XmlNode testNameNode = parent.SelectSingleNode(@"../../../ns:TestName", XmlHelper.NsManager);

                TestName = testNameNode.InnerText;
                
                //nodes must match with those in this.GetSettingsAsXml when
                // loading from file
                if (XmlHelper.SelectSingleNode(parent, "ResponseGainInputOutputCurveState") != null)
                {
                    // The value is cast from an integer, so any number is accepted, even one
                    // outside the enum's named values.
                    curveState = (ResponseGainInputOutputCurveState)int.Parse(XmlHelper.SelectSingleNode(parent, 
                        "ResponseGainInputOutputCurveState").InnerText);
                }
                // These paths match the two nested Test elements written by GetSettingsAsXml; each
                // inner setup then reads its own TestName three levels above its type element,
                // inside its own Test element.
                XmlElement referenceResponse = XmlHelper.SelectSingleNode(parent, "Test/Settings/TypeSettings/ResponseCurve");
                testsetupResponse.LoadSettings(referenceResponse);

                XmlElement referenceInputOutput = XmlHelper.SelectSingleNode(parent, "Test/Settings/TypeSettings/InputOutput");
                testsetupInputoutput.LoadSettings(referenceInputOutput);
            }
            catch
            {
                // not all folders contain valid setup files...
            }
        }

        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag)
        {
            //copy coupler setting because they are set for the top-level test
            testsetupResponse.Coupler = Coupler;
            testsetupInputoutput.Coupler = Coupler;

            // Written whatever includeNameTag is; LoadSettings reads it back from three levels
            // above the type element.
            XmlHelper.AddElement(parent, "TestName", TestName);

            // nodes must match with those in this.LoadSettings when loading from file

            XmlElement settings = XmlHelper.AddElement(parent, "Settings");
            XmlElement typeSettings = XmlHelper.AddElement(settings, "TypeSettings");

            XmlElement responseGainInput = XmlHelper.AddElement(typeSettings, TestType.ToString());
            
                responseGainInput = base.GetSettingsAsXml(responseGainInput, includeNameTag);
            

            // test state flag
            XmlHelper.AddElement(responseGainInput, "ResponseGainInputOutputCurveState", ((int)curveState).ToString());

            // response curve
            XmlElement responseCurve = XmlHelper.AddElement(responseGainInput, "Test");

                // Passing true makes the inner setup write its own TestName, which its
                // LoadSettings needs; on load the two Test children are told apart by their type
                // element name, not by position.
                responseCurve = testsetupResponse.GetSettingsAsXml(responseCurve, true);
            
            // input output curve
            XmlElement inputOutput = XmlHelper.AddElement(responseGainInput, "Test");
                inputOutput = testsetupInputoutput.GetSettingsAsXml(inputOutput, true);
            
            return parent;

        }
        #endregion

        #region overrides

        public override object Clone()
        {
            // MemberwiseClone shares the inner setups with the original, so the input-output and
            // response setups are replaced by clones and given the copy's coupler to match the top
            // level.
            TestSetupResponseGainInputOutput setup = MemberwiseClone() as TestSetupResponseGainInputOutput;

            setup.InputOutputSetup = (TestSetupInputOutput)this.InputOutputSetup.Clone();
            setup.InputOutputSetup.Coupler = setup.Coupler;
            setup.ResponseSetup = (TestSetupCommon)this.ResponseSetup.Clone();
            setup.ResponseSetup.Coupler = setup.Coupler;
            return setup;
        }

        /// <summary>
        /// Override SingleFrequencyStartLevel for Save Listener.
        /// </summary>
        public override int SingleFrequencyStartLevel
        {
            get
            {
                // Fixed at 70 whatever the inner setups hold.
                return 70;
            }
        }

        /// <summary>
        /// Signal Output (Chirp, Burst, Noise)
        /// </summary>
        public override SignalOutputTypes SignalOutput
        {
            get
            {
                // Always the response setup's value, whatever ActiveTestType is.
                return testsetupResponse.SignalOutput;
            }
            set
            {
                testsetupResponse.SignalOutput = value;
            }
        }

        #endregion
    }
}
