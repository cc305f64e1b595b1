/*
 * Groups the response, insertion-gain, input-output and, when requested, gain tests built from a
 * single combined setup for one ear and input level. The combined setup supplies a separate
 * sub-setup to each test. Each property exposes one of the tests and can replace it.
 */
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.REM.SettingsData;

namespace ZALNERO.REM.TestData
{
    public class ResponseGainInputOutputTest
    {
        private REAGTest gainCurveTest;
        private REARTest responseCurveTest;
        private InputOutputTest inputOutputTest;
        private REIGTest reigTest;
        /// <summary>
        /// Setup must be a TestSetupResponseGainInputOutput, or the casts throw
        /// InvalidCastException. The REIG test is given a clone of the response setup made for the
        /// REIG type, not the response setup itself.
        /// </summary>
        public ResponseGainInputOutputTest(TestSetup Setup, EarSide Side,
            int InputLevel, int Frequency, int Resolution, int SweepSpeed, bool ReadOnly)
        {
            gainCurveTest = new REAGTest(((TestSetupResponseGainInputOutput)Setup).GainSetup, Side, InputLevel,
                ReadOnly);
            responseCurveTest = new REARTest(((TestSetupResponseGainInputOutput)Setup).ResponseSetup, Side, InputLevel,
                ReadOnly);
            inputOutputTest = new InputOutputTest(((TestSetupResponseGainInputOutput)Setup).InputOutputSetup,
                Side, Frequency, Resolution, SweepSpeed, ReadOnly);
            reigTest = new REIGTest(
                (TestSetupCommon)((TestSetup)(((TestSetupResponseGainInputOutput)Setup).ResponseSetup)).Clone(REMCommon.REMTestType.REIG),
                Side, InputLevel, ReadOnly);
        }

        /// <summary>
        /// Unlike the other constructor, this one builds no gain test, so GainCurve stays null. The
        /// input-output frequency, resolution and sweep speed come from the input-output setup
        /// instead of from arguments.
        /// </summary>
        public ResponseGainInputOutputTest(TestSetup Setup, EarSide Side, int InputLevel,
            bool ReadOnly)
        {
            TestSetupCommon responseSetup = ((TestSetupResponseGainInputOutput)Setup).ResponseSetup;
            responseCurveTest = new REARTest(responseSetup, Side, InputLevel, ReadOnly);
            reigTest = new REIGTest((TestSetupCommon)((TestSetup)responseSetup).Clone(REMCommon.REMTestType.REIG),
                Side, InputLevel, ReadOnly);
            TestSetupInputOutput inputOutputSetup = ((TestSetupResponseGainInputOutput)Setup).InputOutputSetup;
            inputOutputTest = new InputOutputTest(inputOutputSetup, Side,
                inputOutputSetup.StimulusFrequencey, inputOutputSetup.StimulusResolution, inputOutputSetup.SweepSpeed, ReadOnly);
        }

        public REIGTest InsertionGainCurve
        {
            get
            {
                return reigTest;
            }
            set
            {
                reigTest = value;
            }
        }
        public REAGTest GainCurve
        {
            get
            {
                return gainCurveTest;
            }
            set
            {
                gainCurveTest = value;
            }
        }
        public REARTest ResponseCurve
        {
            get
            {
                return responseCurveTest;
            }
            set
            {
                responseCurveTest = value;
            }
        }
        public InputOutputTest InputOutput
        {
            get
            {
                return inputOutputTest;
            }
            set
            {
                inputOutputTest = value;
            }
        }
    }
}
