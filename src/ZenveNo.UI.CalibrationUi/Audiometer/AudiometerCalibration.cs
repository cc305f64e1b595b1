/*
 * Groups five audiometer calibration controls into one calibration group. The controls are built
 * once in the constructor, and Controls yields those same instances in a fixed order on every
 * enumeration. The high-frequency outputs passed in go only to the transducer calibration.
 */
using System.Collections.Generic;
using ZenveNo.GeneralHardware.Audiometer;

namespace ZenveNo.UI.CalibrationUi.Audiometer
{
    /// <summary>Calibration module for Audiometer</summary>
    public class AudiometerCalibration : ICalibrationGroup
    {
        public AudiometerCalibration(params OutputTransducer[] highFrequencyOutputs)
        {
            standardSetup = new StandardSetup();
            transducerSetup = new TransducerSetup();
            freeFieldSetup = new FreeFieldSetup();
            customMax = new CustomMax(false);
            transducerCalibration = new TransducerCalibration(false, highFrequencyOutputs);
        }


        #region ICalibrationGroup Members

        /// <summary>Required, for use with ICalibrationControl interface</summary>
        public IEnumerable<ICalibrationControl> Controls
        {
            // The order here is the order a consumer of ICalibrationGroup receives the controls
            // in.
            get
            {
                yield return standardSetup;
                yield return transducerSetup;
                yield return freeFieldSetup;
                yield return customMax;
                yield return transducerCalibration;
            }
        }

        #endregion

        StandardSetup standardSetup;
        TransducerSetup transducerSetup;
        FreeFieldSetup freeFieldSetup;
        CustomMax customMax;
        TransducerCalibration transducerCalibration;

        public override string ToString()
        {
            // Short label for the group.
            return "AUD";
        }
    }
}
