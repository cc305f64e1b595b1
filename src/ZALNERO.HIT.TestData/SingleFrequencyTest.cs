/*
 * Holds a single-frequency test result, adding gain, maximum response, a curve marker position and
 * average max/min point lists to the TestData base. It reads its frequency and input level from a
 * TestSetupSingleFrequency setup. For printing and tool tips, it reports the fundamental and the
 * 2nd to 5th harmonics by looking up the measured curve at multiples of the test frequency.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using ZALNERO.HIT.HITCommon;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.HIT.SettingsData;
using ZALNERO.HIT.HITCommon.Properties;
using ZenveNo.XmlTools;

namespace ZALNERO.HIT.TestData
{
    public class SingleFrequencyTest : TestData
    {
        #region pivate
        
        private double gain;
        private XYPoint maxResponse;
        private int outPut;

        #endregion

        /// Constructor
        public SingleFrequencyTest(TestSetup setup, EarSide side, int inputLevel, BatterySimulatorType battery, bool readOnly)
            : base(setup, side, inputLevel, battery, readOnly)
        {
        }

        public int OutputLevel
        {
            set { outPut = value; }
        }

        
        public XYPoint CurveMarkerPosition
        {
            get { return curveMarkerPos; }
            set { curveMarkerPos = value; }
        }
 
        private IList<XYPoint> listAverageMax = new List<XYPoint>();
        private IList<XYPoint> listAverageMin = new List<XYPoint>();
        public XYPoint MaxResponse
        {
            get { return maxResponse; }
            set { maxResponse = value; }
        }

        public double GainLevel
        {
            get { return gain; }
            set { gain = value; }
        }

        public IList<XYPoint> AverageMaxData
        {
            get { return listAverageMax; }
            set { listAverageMax = value; }
        }

        public IList<XYPoint> AverageMinData
        {
            get { return listAverageMin; }
            set { listAverageMin = value; }
        }

        /// <summary>
        /// Access to frequency ...
        /// </summary>
        public int Frequency
        {
            // The value lives on the setup object, so setting it changes that setup rather than
            // this test. A setup of another type throws InvalidCastException.
            get { return ((TestSetupSingleFrequency)testSetup).Frequency; }
            set { ((TestSetupSingleFrequency)testSetup).Frequency = value; }
        }
        
        /// <summary>
        /// Until it is set, both coordinates hold double.MinValue.
        /// </summary>
        private XYPoint curveMarkerPos = new XYPoint(double.MinValue, double.MinValue);

        public override void GetCurveInformation(HITPrintTable printInfo, List<string> labels, List<string> values)
        {
            string s;
            // Without a dB SPL or mA/m output, the input level is omitted and only the Tmfs text
            // is shown.
            if (Settings.SignalOutput == SignalOutputTypes.dBSPL)
            {
                s = InputLevel + " " + Resource.textDB;
            }
            else if (Settings.SignalOutput == SignalOutputTypes.mAm)
            {
                s = InputLevel + " " + Resource.textMilliAmperePrMeter;
            }
            else
            {
                s = Resource.textTmfs;
            }

            if (Compare(printInfo, HITPrintTable.InputLevel))
            {
                labels.Add(Resource.textInputLevel);
                values.Add(s);
            }

            if (Compare(printInfo, HITPrintTable.Frequency))
            {
                labels.Add(Resource.textFrequency);
                values.Add(((TestSetupSingleFrequency)testSetup).Frequency + " " + Resource.textHz);
            }

            if (Compare(printInfo, HITPrintTable.Fundamental))
            {
                // i runs from 1 to 5. The first row is the fundamental and the next four are
                // labelled 2. to 5. harmonic, each with the level CalculateHarmonics finds.
                for (int i = 1; i < 6; i++)
                {
                    if (i == 1)
                    {
                        labels.Add(Resource.textFundamental);
                    }
                    else
                    {
                        labels.Add(i + ". " + Resource.textHarmonic);
                    }
                    values.Add(CalculateHarmonics(i) + " " + Resource.textDB);
                }
            }


            // The base rows are added after this test's own rows.
            base.GetCurveInformation(printInfo, labels, values);
        }

        /// <summary>
        /// Re-read the settings. Input level is also reread.
        /// </summary>
        public override void ReReadSettings(TestSetup testSetup)
        {
            base.ReReadSettings(testSetup);

            // The input level lives on the single-frequency setup, so it is copied after the base
            // reread.
            InputLevel = ((TestSetupSingleFrequency)testSetup).InputLevel;
        }

        /// <summary>
        /// Searches consecutive measured points for a pair that brackets harmonic × frequency
        /// (previous X below it, current X at or above it) and returns the larger Y of the two with
        /// one decimal. The last such pair wins, and "-" means none was found. Example: at 1000 Hz
        /// with harmonic 2, the points (1900, -40) and (2050, -35) give "-35.0".
        /// </summary>
        private string CalculateHarmonics(int harmonic)
        {
            int frequency = ((TestSetupSingleFrequency)testSetup).Frequency;
            string value = "-";
            double db = 0;
            if (MeasurementData.Count > 0)
            {
                // Starting with the first point makes the first comparison a point against itself,
                // which never matches.
                XYPoint previousPoint = MeasurementData[0];
                foreach (XYPoint point in MeasurementData)
                {
                    if (harmonic * frequency <= point.X && harmonic * frequency > previousPoint.X)
                    {
                        db = Math.Max(point.Y, previousPoint.Y);
                        value = db.ToString("F1");
                    }
                    previousPoint = point;
                }
            }

            return value;
        }


        /// <summary>
        /// Used by the graph component to show info in a tool tip, when one move the pointer over a curve.
        /// </summary>
        public string CurveHandleStringForCurve
        {
            get
            {
                // When a print order is set, the tool tip shows only that number.
                if (printOrder != -1)
                {
                    return printOrder.ToString();
                }

                // The output line is the fundamental's level from CalculateHarmonics(1), or "-"
                // when no measured pair brackets the frequency.
                string handle = Resource.textFrequency + " " + ((TestSetupSingleFrequency)testSetup).Frequency.ToString() + " " + Resource.textHz + "\n" +
                                Resource.textInput + ": " + InputLevel.ToString() + " " + Resource.textDB + "\n" +
                                Resource.textOutput + ": " + CalculateHarmonics(1) + " " + Resource.textDB;

                return handle;
            }
        }

        /// <summary>
        /// Used by the graph components to show info in a tool tip, when one move the pointer over a ticker.
        /// </summary>
        public override string CurveHandleString
        {
            get
            {
                if (printOrder != -1)
                {
                    return printOrder.ToString();
                }

                return Resource.textFrequency + " " + ((TestSetupSingleFrequency)testSetup).Frequency.ToString() + " " + Resource.textHz;
            }
        }
    }
}
