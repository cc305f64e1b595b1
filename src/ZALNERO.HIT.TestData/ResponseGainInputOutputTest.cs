/*
 * Groups a gain-curve test, a response-curve test and an input/output test, all created from one
 * combined setup with the same ear side, battery and read-only flag; the properties expose each
 * test and allow it to be replaced.
 */
using System.Xml.Serialization;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;

using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.SettingsData;

namespace ZALNERO.HIT.TestData
{
    public class ResponseGainInputOutputTest
    {
        // Fields
        private GainCurveTest gainCurveTest;
        private ResponseCurveTest responseCurveTest;
        private InputOutputTest inputOutputTest;

        // Constructors
        public ResponseGainInputOutputTest(TestSetup setup, EarSide side, int inputlevel, BatterySimulatorType battery, bool readOnly)
        {
            // The gain-curve test gets the whole setup, while the other two get its ResponseSetup
            // and InputOutputSetup parts, so setup must be a TestSetupResponseGainInputOutput or
            // the casts throw. The input/output test takes no input level and draws its frequency,
            // resolution and sweep speed from its sub-setup.
            gainCurveTest = new GainCurveTest(setup, side, inputlevel, battery, readOnly);

            responseCurveTest = new ResponseCurveTest(((TestSetupResponseGainInputOutput)setup).ResponseSetup, side, inputlevel, battery, readOnly);

            inputOutputTest = new InputOutputTest(((TestSetupResponseGainInputOutput)setup).InputOutputSetup, side, battery, ((TestSetupResponseGainInputOutput)setup).InputOutputSetup.StimulusFrequency, ((TestSetupResponseGainInputOutput)setup).InputOutputSetup.StimulusResolution, ((TestSetupResponseGainInputOutput)setup).InputOutputSetup.SweepSpeed, readOnly);
        }

        // Properties
        public GainCurveTest GainCurve
        {
            get { return gainCurveTest; }
            set { gainCurveTest = value; }
        }

        public ResponseCurveTest ResponseCurve
        {
            get { return responseCurveTest; }
            set { responseCurveTest = value; }
        }

        public InputOutputTest InputOutput
        {
            get { return inputOutputTest; }
            set { inputOutputTest = value; }
        }
    }
}
