/*
 * Holds a battery current drain measurement and derives from it a reference current and an
 * estimated battery life. CalculateReferenceCurrent picks the current from the measured points
 * according to the reference-frequency type in the settings. It then divides a capacity chosen by
 * the first battery simulator's type by that current. GetCurveInformation recomputes both before
 * turning them into report labels and values, so the printed numbers follow the current
 * measurement data.
 */
using System;
using System.Collections.Generic;
using ZALNERO.HIT.SettingsData;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.HIT.HITCommon;
using Properties = ZALNERO.HIT.HITCommon.Properties;

namespace ZALNERO.HIT.TestData
{
    /// <summary>
    /// Test containing measurements for Battery Current Drain test
    /// </summary>
    public class BatteryCurrentDrainTest : TestData
    {
        #region Private Memmber Props

        /// <summary>
        /// The reference current is NaN when no matching point is found. The estimated battery life
        /// is -1 when the battery type has no capacity here.
        /// </summary>
        double referenceCurrent;
        double estBatteryLife;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="setup">Test setup.</param>
        /// <param name="side">Test ear side.</param>
        /// <param name="inputLevel">Input level dbSPL.</param>
        public BatteryCurrentDrainTest(ZALNERO.HIT.SettingsData.TestSetup setup, ZenveNo.GeneralSuiteAndModuleInterface.EarSide side, int inputLevel, BatterySimulatorType battery, bool readOnly)
            : base(setup, side, inputLevel, battery, readOnly)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets reference current.
        /// </summary>
        public double Current
        {
            get
            {
                return referenceCurrent;
            }
            set
            {
                // CalculateReferenceCurrent runs first, which also refreshes the estimated battery
                // life from the measurements. The assigned value is then stored, and the getter
                // returns it until the next recalculation.
                CalculateReferenceCurrent();
                referenceCurrent = value;
            }
        }

        /// <summary>
        /// Gets or sets estimated battery life.
        /// </summary>
        public double EsitmatedBatteryLife
        {
            get
            {
                return estBatteryLife;
            }
            set
            {
                estBatteryLife = value;
            }
        }

        #endregion

        #region Misc Methods
        
        public void CalculateReferenceCurrent()
        {
            // Starts as NaN so that every path that finds no matching point leaves NaN behind.
            // With no data the method returns before touching the estimated battery life.
            referenceCurrent = Double.NaN;
            if (MeasurementData.Count <= 0)
            {
                return;  //no data valailable
            }

            // The first configured reference frequency is used. When the stimulus is not
            // frequency-based, the first sample's X, truncated to int, is used instead.
            int tempFreq = ((ZALNERO.HIT.SettingsData.TestSetupCommon)Settings).ReferenceFrequencies.Frequency[0];
            if (HITUtility.RecordingType(testSetup.StimulusType) != RecordingType.Frequency)
                tempFreq = (int)MeasurementData[0].X;
            if (((ZALNERO.HIT.SettingsData.TestSetupCommon)Settings).ReferenceFrequencies.RefType == ReferenceFrequencyType.ReferenceFrequency)
            {
                // If several points share that X, the last one wins.
                foreach (XYPoint xypoint in MeasurementData)
                {
                    if (xypoint.X == tempFreq)
                    {
                        referenceCurrent = xypoint.Y;
                    }
                }
            }
            else if ((((ZALNERO.HIT.SettingsData.TestSetupCommon)Settings).ReferenceFrequencies.RefType == ReferenceFrequencyType.HfaFrequency) ||
                      (((ZALNERO.HIT.SettingsData.TestSetupCommon)Settings).ReferenceFrequencies.RefType == ReferenceFrequencyType.SpaFrequencies))
            {
                double tempSPA = 0;
                int tempCnt = 0;
                // The average is taken only when exactly three points fall on configured
                // frequencies. Example: currents 1.0, 1.2 and 1.4 average to 1.2. Any other count
                // leaves NaN.
                if (HITUtility.RecordingType(testSetup.StimulusType) == RecordingType.Frequency)
                {
                    foreach (XYPoint xypoint in MeasurementData)
                    {
                        if (((ZALNERO.HIT.SettingsData.TestSetupCommon)Settings).ReferenceFrequencies.Frequency.Contains((int)xypoint.X))
                        {
                            tempSPA += xypoint.Y;
                            tempCnt++;
                        }
                    }
                    if (tempCnt == 3)
                    {
                        tempSPA = tempSPA / 3.0;
                        referenceCurrent = tempSPA;
                    }
                }
                else
                {
                    // Without frequency recording, the point at the first sample's X is used, and
                    // this always matches at least the first sample.
                    foreach (XYPoint xypoint in MeasurementData)
                    {
                        if (xypoint.X == tempFreq)
                        {
                            referenceCurrent = xypoint.Y;
                        }
                    }
                }
            }

            // Only the first battery simulator entry decides the capacity. Unlisted types keep -1.
            double batCapacity = -1.0;
            if (((ZALNERO.HIT.HITCommon.BatterySimulatorType)Settings.BatterySimulator[0]).Type == BatterySimulatorTypes.ZincAir10)
            {
                batCapacity = 70.0;
            }
            else if (((ZALNERO.HIT.HITCommon.BatterySimulatorType)Settings.BatterySimulator[0]).Type == BatterySimulatorTypes.ZincAir5)
            {
                batCapacity = 30.0;
            }
            else if (((ZALNERO.HIT.HITCommon.BatterySimulatorType)Settings.BatterySimulator[0]).Type == BatterySimulatorTypes.ZincAir13)
            {
                batCapacity = 240.0;
            }
            else if (((ZALNERO.HIT.HITCommon.BatterySimulatorType)Settings.BatterySimulator[0]).Type == BatterySimulatorTypes.ZincAir312)
            {
                batCapacity = 130.0;
            }
            else if (((ZALNERO.HIT.HITCommon.BatterySimulatorType)Settings.BatterySimulator[0]).Type == BatterySimulatorTypes.ZincAir675)
            {
                batCapacity = 560.0;
            }
            // Example: a ZincAir13 capacity of 240 with a current of 1.2 gives 200. A NaN current
            // gives NaN, and a zero current gives infinity.
            if (batCapacity > 0.0)
            {
                estBatteryLife = batCapacity / referenceCurrent;
            }
            else
            {
                estBatteryLife = -1.0;
            }
        }

        /// <summary>
        /// Get the data this test session as string values
        /// </summary>
        /// <param name="printInfo">Flags for output data</param>
        /// <param name="labels">Labels of above</param>
        /// <param name="values">Values of above</param>
        public override void GetCurveInformation(ZALNERO.HIT.HITCommon.HITPrintTable printInfo, List<string> labels, List<string> values)
        {
            // Recomputed before printing, and again after the loop below, so the printed current
            // matches the current that estBatteryLife is based on.
            CalculateReferenceCurrent();
            // Labels and values are appended in pairs, in a fixed order, before the base class's
            // entries.
            if (Compare(printInfo, HITPrintTable.InputLevel))
            {
                labels.Add(Properties.Resource.textInputLevel);
                values.Add(this.InputLevel.ToString() + " " + Properties.Resource.textDB);
            }
            foreach (XYPoint xypoint in MeasurementData)
            {
                if (xypoint.X == 1000)
                {
                    this.referenceCurrent = xypoint.Y;
                }
            }
            CalculateReferenceCurrent();
            if (Compare(printInfo, HITPrintTable.RefCurrent))
            {
                // A reference entry adds two labels and then two values: the frequency list and
                // the current.
                if (((ZALNERO.HIT.SettingsData.TestSetupCommon)Settings).ReferenceFrequencies.RefType != ReferenceFrequencyType.NoReference)
                {
                    if (((ZALNERO.HIT.SettingsData.TestSetupCommon)testSetup).ReferenceFrequencies.RefType == ReferenceFrequencyType.HfaFrequency)
                    {
                        labels.Add(Properties.Resource.textHfaFrequency);
                        labels.Add(Properties.Resource.textHfaLevel);
                    }
                    else if (((ZALNERO.HIT.SettingsData.TestSetupCommon)testSetup).ReferenceFrequencies.RefType == ReferenceFrequencyType.ReferenceFrequency)
                    {
                        labels.Add(Properties.Resource.textReferenceFrequency);
                        labels.Add(Properties.Resource.textReferenceCurrent);
                    }
                    else
                    {
                        labels.Add(Properties.Resource.textSpaFrequency);
                        labels.Add(Properties.Resource.textReferenceCurrent);
                    }


                    // The frequencies are joined with ", ", for example "1000, 1600, 2500",
                    // followed by the Hz unit.
                    string tempValue = ((ZALNERO.HIT.SettingsData.TestSetupCommon)testSetup).ReferenceFrequencies.Frequency[0].ToString();
                    if (((ZALNERO.HIT.SettingsData.TestSetupCommon)testSetup).ReferenceFrequencies.Frequency.Count > 1)
                    {
                        for (int i = 1; i < ((ZALNERO.HIT.SettingsData.TestSetupCommon)testSetup).ReferenceFrequencies.Frequency.Count; i++)
                        {
                            tempValue = tempValue + ", ";
                            tempValue = tempValue + ((ZALNERO.HIT.SettingsData.TestSetupCommon)testSetup).ReferenceFrequencies.Frequency[i].ToString();
                        }
                    }
                    values.Add(tempValue + " " + Properties.Resource.textHz);
                    // A NaN current prints as "-". Otherwise it is formatted with one decimal
                    // place, for example "1.2".
                    if (Double.IsNaN(this.referenceCurrent))
                    {
                        values.Add("- " + Properties.Resource.textMilliAmpere);
                    }
                    else
                    {
                        values.Add(referenceCurrent.ToString("F1") + " " + Properties.Resource.textMilliAmpere);
                    }
                }
            }
            if (Compare(printInfo, HITPrintTable.RefCurrent))
            {
                // The -1 used for unknown types, and NaN, both fail this test, so the battery-life
                // line is left out for them.
                if (this.estBatteryLife >= 0.0)
                {
                    labels.Add(Properties.Resource.textEstimatedBatteryLife);
                    values.Add(this.estBatteryLife.ToString("F1") + " " + Properties.Resource.textHours);
                }
            }
            base.GetCurveInformation(printInfo, labels, values);
        }
        #endregion
    }
}
