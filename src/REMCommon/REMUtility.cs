using ZenveNo.GeneralSuiteAndModuleInterface;

namespace REMCommon
{
    /// <summary>
    /// Helpers shared by the REM and HIT/REM analyses.
    /// </summary>
    public static class REMUtility
    {
        /// <summary>
        /// The value at x on the straight line through p1 and p2. Example: (1000, 60) and
        /// (2000, 70) give 65 at 1500.
        /// </summary>
        public static double Interpolate(XYPoint p1, XYPoint p2, double x)
        {
            return p1.Y + (p2.Y - p1.Y) * (x - p1.X) / (p2.X - p1.X);
        }

        /// <summary>
        /// Tones are swept through the band (Sweep); noises, speech, chirps and sound files are
        /// analysed as a spectrum (FFT).
        /// </summary>
        public static RecordingType RecordingType(StimulusType stimulusType)
        {
            if (stimulusType == StimulusType.PureTone || stimulusType == StimulusType.WarbleTone)
            {
                return REMCommon.RecordingType.Sweep;
            }
            return REMCommon.RecordingType.FFT;
        }

        /// <summary>
        /// The analysis as printed in front of "oct": "FFT", "1/3", "1/6", "1/12" or "1/24".
        /// </summary>
        public static string RecordingMethodsToString(RecordingMethod recordingMethod)
        {
            switch (recordingMethod)
            {
                case RecordingMethod.Octave_1_3:
                    return "1/3";
                case RecordingMethod.Octave_1_6:
                    return "1/6";
                case RecordingMethod.Octave_1_12:
                    return "1/12";
                case RecordingMethod.Octave_1_24:
                    return "1/24";
                default:
                    return Properties.Resource.textFFT;
            }
        }

        /// <summary>
        /// How a curve was obtained, in the texts of CurveCreatedMethod.
        /// </summary>
        public static string CurveRecordedMethodToString(RecordedMethod recordedMethod)
        {
            switch (recordedMethod)
            {
                case RecordedMethod.Measured:
                    return CurveCreatedMethod.Measured;
                case RecordedMethod.TransferedFromOppositeEar:
                    return CurveCreatedMethod.TransferedFromOppositeEar;
                case RecordedMethod.TransferedFromHistoricSession:
                    return CurveCreatedMethod.TransferedFromHistoricSession;
                case RecordedMethod.Predicted:
                    return CurveCreatedMethod.Predicted;
                case RecordedMethod.Edited:
                case RecordedMethod.ManualyEntered:
                    return CurveCreatedMethod.ManualyEntered;
                case RecordedMethod.SimulatedHardware:
                    return Properties.Resource.textSimulated;
                case RecordedMethod.Calculated:
                    return CurveCreatedMethod.Calculated;
                default:
                    return Properties.Resource.textUnknown;
            }
        }
    }
}
