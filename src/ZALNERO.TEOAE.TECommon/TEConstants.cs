using System;
using System.Drawing;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// Module-wide paths, file names, limits and sentinels. The writable values are static, so a
    /// change made anywhere is seen by the whole process.
    /// </summary>
    public static class TEConstants
    {
        /// <summary>
        /// A setting that is switched off (duration, minimum total OAE, wave reproducibility).
        /// </summary>
        public const int OFF = -32000;

        /// <summary>
        /// A measured value the device did not compute, in its tenths.
        /// </summary>
        public const int INVALID = -32768;

        /// <summary>
        /// Bands a handheld unit takes per test.
        /// </summary>
        public const int HHUBandLimit = 12;

        /// <summary>
        /// Largest overlap in octaves a new band may have with the bands already set.
        /// </summary>
        public const double MaxBandOverlap = 0.25;

        /// <summary>
        /// Earliest start of the recording and reproducibility windows (ms).
        /// </summary>
        public const double MinRecordingWindow = 2.5;

        /// <summary>
        /// Narrowest recording window (ms).
        /// </summary>
        public const double MinRecordingWindowRange = 2.0;

        /// <summary>
        /// Shortest test time (s) and fewest sweeps a protocol may set.
        /// </summary>
        public const int MinMeasurementSeconds = 4;
        public const int MinMeasurementSweeps = 40;

        /// <summary>
        /// Test time (s) and sweeps a test starts with in the settings.
        /// </summary>
        public const int DefaultProtocolTime = 60;
        public const int DefaultProtocolSweeps = 400;

        /// <summary>
        /// Stimulus level (dB peSPL) at or below which the probe check cannot run.
        /// </summary>
        public const int MinLevelWithProbeCheck = 70;

        /// <summary>
        /// Lowest level (dB) of the band bars; they show 60 dB from here.
        /// </summary>
        public const int MinTEGraphLevel = -30;

        /// <summary>
        /// Number format of a band's centre frequency in kHz.
        /// </summary>
        public const string bandSummaryDecimals = "0.0#";

        /// <summary>
        /// Colours of the two response buffers A and B.
        /// </summary>
        public static readonly Color ResponseColorA = Color.FromArgb(0, 153, 0);
        public static readonly Color ResponseColorB = Color.FromArgb(255, 128, 0);

        public const string sessionPreName = "TEOAE ";
        public const string sessionExtension = "teprotocol";
        public const string TEUserName = "TEOAEUserSettings.xml";
        public const string TEFactoryName = "TEOAEFactorySettings.xml";
        public const string ReportTemplate = "ReportTemplate.xml";
        public const string SettingScheme = "TEOAESettings.xsd";

        /// <summary>
        /// Set on screening devices; protocols then load with the screening display.
        /// </summary>
        public static bool IsScreener { get; set; }

        /// <summary>
        /// The suite's settings folder, ending with a separator.
        /// </summary>
        public static string SuiteDataPath { get; set; }

        /// <summary>
        /// The module's settings folder under the suite's, or "" while no suite folder is set (data
        /// that goes only into the database).
        /// </summary>
        public static string ModuleDataPath
        {
            get
            {
                if (string.IsNullOrEmpty(SuiteDataPath))
                    return "";
                return SuiteDataPath + "TEOAE\\";
            }
        }

        /// <summary>
        /// The shared folder of user guide pictures.
        /// </summary>
        public static string ImagePath
        {
            get
            {
                string pathBase = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Evrovex\\";
                return pathBase + "Common\\Images\\";
            }
        }

        /// <summary>
        /// Centre of a band: the geometric mean of its edges, e.g. 1000 and 4000 give 2000.
        /// </summary>
        public static double GetCenter(int start, int end)
        {
            return Math.Sqrt((double)start * end);
        }

        public static string StimuliTypeString(StimulusType type)
        {
            switch (type)
            {
                case StimulusType.NewClickNonLinear:
                case StimulusType.OldClickNonLinear:
                    return "Non-linear click";
                case StimulusType.NewClickLinear:
                case StimulusType.OldClickLinear:
                    return "Linear click";
                default:
                    return "---";
            }
        }
    }
}
