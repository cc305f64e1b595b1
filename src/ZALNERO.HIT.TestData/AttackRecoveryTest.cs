/*
 * Holds one attack/recovery time measurement. It keeps the output level curve over time (the
 * inherited MeasurementData), an optional input reference curve, a gain curve, and the low and
 * high stimulus levels from the attack/recovery setup. Points arrive through the AddPoint
 * overloads, or LoadData rebuilds the curves from XML. In both cases CalculateTimes derives the
 * attack and recovery times by comparing samples against the settled levels of the pre-stimulus
 * window and the end of the high-stimulus window. GetCurveInformation and the description and
 * handle properties turn levels and times into report text. SaveData writes all three curves back
 * out. Every setup access casts testSetup to TestSetupAttactRecoveryTime, so a setup of another
 * type makes those casts throw InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.SettingsData;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using Properties = ZALNERO.HIT.HITCommon.Properties;

namespace ZALNERO.HIT.TestData
{
    /// <summary>
    /// Test containing measurements for the Attac and Recovery Time-Test
    /// </summary>
    public class AttackRecoveryTest : TestData
    {
        #region Private Memmber Props

        /// <summary>
        /// Results of CalculateTimes, in the units of the X axis. Both are set to NaN when there
        /// are fewer than two samples, and GetCurveInformation then prints them as "-".
        /// </summary>
        private double attackTime;
        private double recoveryTime;
        /// <summary>
        /// Largest absolute deviation from a settled level that the attack and recovery searches
        /// still accept as settled. CalculateTimes lowers both to 2 for IEC805_Ed_2 without
        /// increase/decrease, and the lowered values then stay in these fields for later calls.
        /// </summary>
        private double maxAttackRipple = 3;
        private double maxRecoveryRipple = 4;
        /// <summary>
        /// Label position of the gain curve. LoadData and SaveData exchange it with the inherited
        /// LabelCoordinates, so its meaning depends on which of the two ran last.
        /// </summary>
        private ZenveNo.GeneralSuiteAndModuleInterface.XYPoint labelCoordinatesGain;
        private ZenveNo.GeneralSuiteAndModuleInterface.XYPoint labelCoordinatesReference;
        /// <summary>
        /// Stimulus levels copied from the setup and replaced by LoadData when the XML has them.
        /// AddPoint(point) reads the levels from the setup again instead of using these fields.
        /// </summary>
        private int lowIntensity;
        private int highIntensity;
        int[] inputlevels = new int[2];

        /// <summary>
        /// Curves matched to MeasurementData by index. The reference curve holds input points, and
        /// the gain curve holds output minus input or output minus the stimulus level.
        /// </summary>
        List<ZenveNo.GeneralSuiteAndModuleInterface.XYPoint> gainMeasurements = new List<XYPoint>();
        List<ZenveNo.GeneralSuiteAndModuleInterface.XYPoint> referenceMeasurements = new List<XYPoint>();

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="setup">Test setup.</param>
        /// <param name="side">Test ear side.</param>
        /// <param name="readOnly">Session read only flag.</param>
        public AttackRecoveryTest(
            ZALNERO.HIT.SettingsData.TestSetup setup,
            ZenveNo.GeneralSuiteAndModuleInterface.EarSide side,
            ZALNERO.HIT.HITCommon.BatterySimulatorType battery,
            bool readOnly)
            : base(setup, side, 0, battery, readOnly)
        {
            // The base receives input level 0. The frequency and both stimulus levels are read
            // from the attack/recovery setup instead.
            this.frequency = ((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)setup).Frequency;
            this.highIntensity = ((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)setup).AttackRecoveryLevelHigh;
            this.lowIntensity = ((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)setup).AttackRecoveryLevelLow;
        }

        #endregion

        #region Properties

        public ZenveNo.GeneralSuiteAndModuleInterface.XYPoint LabelCoordinatesGain
        {
          get
          {
            return this.labelCoordinatesGain;
          }
          set
          {
            this.labelCoordinatesGain = value;
          }
        }

        public ZenveNo.GeneralSuiteAndModuleInterface.XYPoint LabelCoordinatesReference
        {
          get
          {
            return this.labelCoordinatesReference;
          }
          set
          {
            this.labelCoordinatesReference = value;
          }
        }

        /// <summary>
        /// Get attack time.
        /// </summary>
        public double AttackTime
        {
            get
            {
                return this.attackTime;
            }
            set
            {
                this.attackTime = value;
            }
        }

        /// <summary>
        /// Get recovery time.
        /// </summary>
        public double RecoveryTime
        {
            get
            {
                return this.recoveryTime;
            }
            set
            {
                this.recoveryTime = value;
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so anything a caller adds becomes part of the
        /// test's data.
        /// </summary>
        public List<ZenveNo.GeneralSuiteAndModuleInterface.XYPoint> GainMeasurements
        {
            get
            {
                return gainMeasurements;
            }
        }

        public List<ZenveNo.GeneralSuiteAndModuleInterface.XYPoint> ReferenceMeasurements
        {
            get
            {
                return referenceMeasurements;
            }
        }
        
        #endregion

        #region Misc functions

        /// <summary>
        /// Calculates attack and recovery times from the measured data
        /// </summary>
        public void CalculateTimes()
        {
            double delta;
            double AttackRms = 0;
            double RecoveryRms = 0;
            double squaredSum;
            int i;
            int numAttackPoints;
            int numRecoveryPoints;
            
            int timeScale = ((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)(testSetup)).TimeScale;
            int preStimulusTime = ((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)(testSetup)).PreStimulus;

            // Only this protocol and mode tighten the ripple limits. Because the fields are not
            // reset, the tightened values remain for the rest of the instance's life.
            if((testSetup.ProtocolType == ProtocolType.IEC805_Ed_2) && ((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)testSetup).IecIncreaseDecrease == false)
            {
                maxAttackRipple = 2;
                maxRecoveryRipple = 2;
            }
            // Two samples are the minimum needed to derive the sample spacing delta. With zero or
            // one sample both times become NaN.
            if (MeasurementData.Count > 1)
            {
                // Treats the samples as evenly spaced. Example: with delta 1, PreStimulus 100 and
                // TimeScale 1000, preCnt is 100 and half is 500. Convert.ToInt32 rounds to the
                // nearest integer, with halves to even. If the first two X values are equal, delta
                // is 0, the division gives infinity, and Convert.ToInt32 throws OverflowException.
                delta = MeasurementData[1].X - MeasurementData[0].X;
                int preCnt = Convert.ToInt32(preStimulusTime / delta);
                //Resolution of this data is milliseconds
                int half = Convert.ToInt32(timeScale/delta / 2);
                // With no more samples than the pre-stimulus window, the times keep their previous
                // values.
                if (MeasurementData.Count <= preCnt)
                {
                    return;
                }

                // AttackRms is the root mean square of Y over indices 1 to preCnt-1 (index 0 is
                // skipped), divided by preCnt-1. That is 99 samples in the example. It is the
                // low-level baseline the recovery search compares against. A preCnt of 1 gives
                // 0/0, which is NaN.
                squaredSum = 0;
                for (i = 1; i < preCnt; i++)
                {
                    if(MeasurementData.Count > i)
                        squaredSum = squaredSum + MeasurementData[i].Y * MeasurementData[i].Y;
                }
                AttackRms = Math.Sqrt(squaredSum / (preCnt - 1));


                // RecoveryRms is the root mean square over the preCnt samples just before half
                // (indices 400 to 499 in the example), the settled high level used by the attack
                // search. Indices past the end of the data are skipped but still counted in the
                // divisor.
                squaredSum = 0;
                for (i = half - preCnt ; i < half; i++)
                    if (MeasurementData.Count > i)
                        squaredSum = squaredSum + MeasurementData[i].Y * MeasurementData[i].Y;

                RecoveryRms = Math.Sqrt(squaredSum / preCnt);

                //Search for proper attack start
                for (i = half; i > preCnt; i--)
                {
                    if (MeasurementData.Count > i && Math.Abs(RecoveryRms - MeasurementData[i].Y) > maxAttackRipple)
                        break;
                }
                // The search walks back from half and stops at the latest sample that differs from
                // RecoveryRms by more than maxAttackRipple. If no sample does, i ends at preCnt,
                // which is below Count, so the index is always valid. Example: a last outlier at
                // index 130 with X 130 gives 130 - 100 = 30.
                attackTime = (MeasurementData[i].X - ((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)testSetup).PreStimulus);

                //Search for proper recovery start
                for (i = MeasurementData.Count - 1; i >= (half + preCnt); i--)
                {
                    // Walks back from the last sample toward half+preCnt and stops at the latest
                    // sample that differs from the low-level AttackRms by more than
                    // maxRecoveryRipple. If none does, i ends at half+preCnt-1.
                    if (Math.Abs(AttackRms - MeasurementData[i].Y) > maxRecoveryRipple )
                        break;
                }
                // Recovery time is taken from the index times delta, not from X. Half the time
                // scale uses integer division. Example: i 620, delta 1, TimeScale 1000,
                // PreStimulus 100 gives 620 - 500 - 100 = 20.
                recoveryTime = (i * delta) - (timeScale / 2) - preStimulusTime;
            }
            else
            {
                attackTime = Double.NaN;
                recoveryTime = Double.NaN;
            }

        }

        /// <summary>
        /// Calculates the gain curve from the output and reference measurements
        /// </summary>
        private void CalculateGain()
        {
            // Rebuilds the gain curve from scratch. Nothing is added when either curve is empty.
            // Otherwise referenceMeasurements needs at least as many points as MeasurementData,
            // since both are read at the same index. Example: output 90 and input 60 give 30.
            gainMeasurements.Clear();
            if (MeasurementData.Count > 0 && ReferenceMeasurements.Count > 0)
            {
                for (int i = 0; i < MeasurementData.Count; i++)
                {
                    gainMeasurements.Add(new XYPoint(MeasurementData[i].X, MeasurementData[i].Y - referenceMeasurements[i].Y));
                }
            }
        }

        #endregion

        #region Load And Save

        /// <summary>
        /// Reads test data from xml data and send it to the curve window.
        /// </summary>
        /// <param name="measuredDataElement">Xml element.</param>
        /// <param name="recordingMethod">Recording type manual or automatic.</param>
        public override void LoadData(XmlElement measuredDataElement, RecordingMethod recordingMethod)
        {
            // The base data loads first. CalculateTimes runs at the end on whatever
            // MeasurementData holds by then.
            base.LoadData(measuredDataElement, recordingMethod);

            // Both levels are optional and keep their setup values when absent. Int32.Parse throws
            // FormatException on text that is not an integer.
            if (XmlHelper.SelectSingleNode(measuredDataElement, "LowIntensity") != null)
            {
                lowIntensity = Int32.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "LowIntensity").InnerText);
            }
            if (XmlHelper.SelectSingleNode(measuredDataElement, "HighIntensity") != null)
            {
                highIntensity = Int32.Parse(XmlHelper.SelectSingleNode(measuredDataElement, "HighIntensity").InnerText);
            }
            if (XmlHelper.SelectSingleNode(measuredDataElement, "OutputMeasurement") != null)
            {
                //Load Rms curve
                this.MeasurementData.Clear();

                // The output curve's label coordinates go into LabelCoordinates, and the value
                // LabelCoordinates held before moves to LabelCoordinatesGain. SaveData exchanges
                // them again, so OutputMeasurement/LabelCoordinates round-trips unchanged.
                XmlElement tempXmlElement = XmlHelper.SelectSingleNode(measuredDataElement, "OutputMeasurement/LabelCoordinates");

                XYPoint labelCoords = new XYPoint();
                labelCoords.X = double.Parse(XmlHelper.SelectSingleNode(tempXmlElement, "X").InnerText);
                labelCoords.Y = double.Parse(XmlHelper.SelectSingleNode(tempXmlElement, "Y").InnerText);
                this.LabelCoordinatesGain = this.LabelCoordinates;
                this.LabelCoordinates = labelCoords;

                XmlNodeList measurements = XmlHelper.SelectNodes(measuredDataElement, "OutputMeasurement/XYData");
                this.ReadDataCurve(measurements, this.MeasurementData);

                // The reference block is read whenever OutputMeasurement exists. Unlike the gain
                // block, it is not checked for null.
                tempXmlElement = XmlHelper.SelectSingleNode(measuredDataElement, "ReferenceMeasurements/LabelCoordinates");
                
                labelCoords = new XYPoint();
                labelCoords.X = double.Parse(XmlHelper.SelectSingleNode(tempXmlElement, "X").InnerText);
                labelCoords.Y = double.Parse(XmlHelper.SelectSingleNode(tempXmlElement, "Y").InnerText);
                this.LabelCoordinatesReference = labelCoords;

                measurements = XmlHelper.SelectNodes(measuredDataElement, "ReferenceMeasurements/XYData");
                this.ReadDataCurve(measurements, this.referenceMeasurements);


                //Load Gain curve
                tempXmlElement = XmlHelper.SelectSingleNode(measuredDataElement, "GainMeasurements/LabelCoordinates");
        
                // The gain block is optional, and when it is absent the gain curve is not read
                // here. Its coordinates are stored in LabelCoordinatesReference, the same property
                // SaveData writes under both ReferenceMeasurements and GainMeasurements.
                if (tempXmlElement != null)
                {

                    labelCoords = new XYPoint();
                    labelCoords.X = double.Parse(XmlHelper.SelectSingleNode(tempXmlElement, "X").InnerText);
                    labelCoords.Y = double.Parse(XmlHelper.SelectSingleNode(tempXmlElement, "Y").InnerText);
                    this.LabelCoordinatesReference = labelCoords;
                    
                    measurements = XmlHelper.SelectNodes(measuredDataElement, "GainMeasurements/XYData");
                    this.ReadDataCurve(measurements, gainMeasurements);
                }
            }
            CalculateTimes();
        }

        /// <summary>
        /// Output data to stream.
        /// </summary>
        /// <param name="root">A valid XmlElement where to append data</param>
        public override XmlElement SaveData(XmlElement root)
        {

            // Takes a copy of LabelCoordinates before overwriting it. After the call the two
            // properties stay exchanged, so a second SaveData swaps them back.
            ZenveNo.GeneralSuiteAndModuleInterface.XYPoint LabelCoordinatesTemp = new XYPoint(LabelCoordinates.X, LabelCoordinates.Y);
            LabelCoordinates = this.LabelCoordinatesGain;
            LabelCoordinatesGain = LabelCoordinatesTemp;

            this.AddDataSettings(root);

            // Written as plain integers, which LoadData reads back with Int32.Parse.
            XmlHelper.AddElement(root, "LowIntensity", lowIntensity.ToString());
            XmlHelper.AddElement(root, "HighIntensity", highIntensity.ToString());

            // Writes the three sibling elements LoadData looks for: OutputMeasurement,
            // ReferenceMeasurements and GainMeasurements, each holding LabelCoordinates followed
            // by the curve data.
            XmlElement outputMeasurement = XmlHelper.AddElement(root, "OutputMeasurement");
            XmlElement labelCoordinates = XmlHelper.AddElement(outputMeasurement, "LabelCoordinates");
            XmlHelper.AddElement(labelCoordinates, "X", LabelCoordinatesGain.X.ToString());
            XmlHelper.AddElement(labelCoordinates, "Y", LabelCoordinatesGain.Y.ToString());
            TestData.WriteDataCurve(outputMeasurement, this.MeasurementData);

            XmlElement referenceMeasurementsElement = XmlHelper.AddElement(root, "ReferenceMeasurements");
            labelCoordinates = XmlHelper.AddElement(referenceMeasurementsElement, "LabelCoordinates");
            XmlHelper.AddElement(labelCoordinates, "X", labelCoordinatesReference.X.ToString());
            XmlHelper.AddElement(labelCoordinates, "Y", labelCoordinatesReference.Y.ToString());
            TestData.WriteDataCurve(referenceMeasurementsElement, this.referenceMeasurements);

            XmlElement gainMeasurementsElement = XmlHelper.AddElement(root, "GainMeasurements");
            labelCoordinates = XmlHelper.AddElement(gainMeasurementsElement, "LabelCoordinates");
            // The gain element carries the reference label coordinates, matching how LoadData
            // stores the gain coordinates.
            XmlHelper.AddElement(labelCoordinates, "X", labelCoordinatesReference.X.ToString());
            XmlHelper.AddElement(labelCoordinates, "Y", labelCoordinatesReference.Y.ToString());
            TestData.WriteDataCurve(gainMeasurementsElement, this.gainMeasurements);

            return root;
        }

        #endregion

        /// <summary>
        /// Get the data this test session as string values
        /// </summary>
        /// <param name="printInfo">HitPrintTable enum flags</param>
        /// <param name="labels">Labels of above</param>
        /// <param name="values">Values of above</param>
        public override void GetCurveInformation(ZALNERO.HIT.HITCommon.HITPrintTable printInfo, List<string> labels, List<string> values)
        {
            // Recomputes the times so the printed values match the current data. Entries are
            // appended in a fixed order, followed by the base class's entries.
            CalculateTimes();

            if (Compare(printInfo, HITPrintTable.LowStimulus))
            {
                labels.Add(Properties.Resource.textLowStimulusLevel);
                values.Add(lowIntensity + " " + Properties.Resource.textDBSPL);
            }
            if (Compare(printInfo, HITPrintTable.HighStimulus))
            {
                labels.Add(Properties.Resource.textHighStimulusLevel);
                values.Add(highIntensity + " " + Properties.Resource.textDBSPL);
            }
            if (Compare(printInfo, HITPrintTable.Frequency))
            {
                labels.Add(Properties.Resource.textFrequency);
                values.Add(this.frequency + " " + Properties.Resource.textHz);
            }
            if (Compare(printInfo, HITPrintTable.AttackTime))
            {
                labels.Add(Properties.Resource.textAttackTime);
                // NaN, from fewer than two samples, is printed as "-" followed by the unit.
                if (Double.IsNaN(attackTime))
                {
                    values.Add("- " + Properties.Resource.textMilliSecond);
                }
                else
                {
                    values.Add(attackTime + " " + Properties.Resource.textMilliSecond);
                }
            }
            if (Compare(printInfo, HITPrintTable.RecoveryTime))
            {
                labels.Add(Properties.Resource.textRecoveryTime);
                if (Double.IsNaN(recoveryTime))
                {
                    values.Add("- " + Properties.Resource.textMilliSecond);
                }
                else
                {
                    values.Add(recoveryTime + " " + Properties.Resource.textMilliSecond);
                }
            }
            base.GetCurveInformation(printInfo, labels, values);
        }

        #region Overriden Properties

        /// <summary>
        /// Gets test curve description.
        /// </summary>
        public override string CurveDescription
        {
            get
            {
                // Uses the stored attackTime without recalculating it. The four parts are joined
                // with "\n".
                string sTestName = Properties.Resource.textTestName + ": " + Settings.TestName;
                string sFreq = Properties.Resource.textFrequency + ": " + ((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)testSetup).Frequency.ToString() + " " + Properties.Resource.textHz;
                string sAttackTime = Properties.Resource.textAttackTime + ": " + attackTime.ToString() + " " + Properties.Resource.textMilliSecond;
                string sCurveComment = Properties.Resource.textCurveComment + ": \n" + CurveComment;
                return sTestName + "\n" + sFreq + "\n" + sAttackTime + "\n" + sCurveComment;
            }
        }
        
        /// <summary>
        /// Handle string for graph annotation
        /// </summary>
        public override string CurveHandleString
        {
            get
            {
                // A printOrder of -1 means no print number. Otherwise only the number is shown.
                // Example without a number, with levels 50 and 80: marker text followed by "-50/80
                // " and the dB unit.
                if (this.printOrder != -1)
                    return printOrder.ToString();

                return Properties.Resource.textCurveMarkerOutput + "-" +
                          ((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)testSetup).AttackRecoveryLevelLow.ToString() + "/" +
                          ((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)testSetup).AttackRecoveryLevelHigh.ToString() + " " + Properties.Resource.textDB;
            }            
        }

        public string CurveHandleStringGain
        {
            get
            {
                // With print number 3 this gives "3-" followed by the gain marker text.
                if (this.printOrder != -1)
                    return printOrder.ToString() + "-" + Properties.Resource.textCurveMarkerGain;

                return Properties.Resource.textCurveMarkerGain + "-" +
                          ((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)testSetup).AttackRecoveryLevelLow.ToString() + "/" +
                          ((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)testSetup).AttackRecoveryLevelHigh.ToString() + " " + Properties.Resource.textDB;
            }
        }

        public string CurveHandleStringReference
        {
            get
            {
                // Same pattern as the gain handle, using the input marker text.
                if (this.printOrder != -1)
                    return printOrder.ToString() + "-" + Properties.Resource.textCurveMarkerInput;

                return Properties.Resource.textCurveMarkerInput + "-" +
                          ((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)testSetup).AttackRecoveryLevelLow.ToString() + "/" +
                          ((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)testSetup).AttackRecoveryLevelHigh.ToString() + " " + Properties.Resource.textDB;
            }
        }
        #endregion
        #region Adding Data
        /// <summary>
        /// Adds data to the test
        /// </summary>
        /// <param name="point">A measured point</param>
        public override void AddPoint(ZenveNo.GeneralSuiteAndModuleInterface.XYPoint point)
        {
          // The gain point subtracts the stimulus level active at that time. Example with
          // PreStimulus 100 and TimeScale 1000: X 50 uses the low level, X 300 and X 600 use the
          // high level, and X 601 uses the low level again. The high window is therefore
          // (PreStimulus, PreStimulus + TimeScale/2], with integer halving.
          base.AddPoint(point);
          double tempLowLevel = ((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)testSetup).AttackRecoveryLevelLow;
          double tempHighLevel = ((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)testSetup).AttackRecoveryLevelHigh;

          if (point.X <= ((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)testSetup).PreStimulus)
          {
            gainMeasurements.Add(new XYPoint(point.X, point.Y - tempLowLevel));
          }
          else if (point.X > (((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)testSetup).TimeScale / 2) + ((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)testSetup).PreStimulus)
          {
            gainMeasurements.Add(new XYPoint(point.X, point.Y - tempLowLevel));
          }
          else
          {
            gainMeasurements.Add(new XYPoint(point.X, point.Y - tempHighLevel));
          }
        }

        /// <summary>
        /// Adds data to the test
        /// </summary>
        /// <param name="pointOutput">A measured output point</param>
        /// <param name="pointInput">A measured input point</param>
        public void AddPoint(ZenveNo.GeneralSuiteAndModuleInterface.XYPoint pointOutput, ZenveNo.GeneralSuiteAndModuleInterface.XYPoint pointInput)
        {
            // Adds the output point first and then checks the read-only flag.
            base.AddPoint(pointOutput);

            if (this.readOnly) 
            {
              throw new InvalidOperationException("Only the actual session can change protocol setup."); 
            }

            // Each of the two lists grows only when its setup flag is on, so either can end up
            // shorter than MeasurementData, which CalculateGain reads at the same indices.
            if (((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)testSetup).ShowReferenceCurve)
            {
                referenceMeasurements.Add(pointInput);
            }
            if (((ZALNERO.HIT.SettingsData.TestSetupAttactRecoveryTime)testSetup).ShowGainCurve)
            {
              
              gainMeasurements.Add(new XYPoint(pointOutput.X, pointOutput.Y - pointInput.Y));
            }
        }
        
        #endregion
    }
}
