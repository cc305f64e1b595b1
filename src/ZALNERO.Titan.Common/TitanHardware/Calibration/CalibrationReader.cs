/*
 * Builds a binary .cal calibration file in two steps: LoadSettings fills the caller's config,
 * tube, air and output structures (passed by ref) from fixed values plus
 * WbtCalibrationSettings.xml in the common application-data folder, and WriteCalibrationFile then
 * writes those structures field by field through a BinaryWriter. The two methods share the earTip
 * field: LoadSettings stores the ear-tip manufacturer and maximum small-diameter tip size in it
 * and WriteCalibrationFile writes them, so LoadSettings has to run first on the same instance.
 * WriteCalibrationFile and DummyWrite share the wFile writer, which is opened, filled in a fixed
 * byte order and closed within one call.
 */
#region Using Directives

using System;
using System.Xml;
using System.IO;
using ZenveNo.XmlTools;


#endregion
namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
	/// <summary>
	/// CalibrationReader 
	/// The CalibrationReader class is used for all file access of the butterfly calibration file.
	/// It creates a .cal file with all necessary calibration data.
	/// </summary>
	public class CalibrationReader
	{
		/// <summary>
		/// Private member variables.
		/// </summary>
		private BinaryReader rFile;
		/// <summary>
		/// Shared between WriteCalibrationFile and DummyWrite; it holds an open writer only while
		/// one WriteCalibrationFile call is running, so DummyWrite may only be called from inside
		/// that call after the file is opened.
		/// </summary>
		private BinaryWriter wFile;

		/// <summary>
		/// Reloaded from disk by each LoadSettings call; every section below is looked up from its
		/// root element.
		/// </summary>
		private XmlDocument localSettingsXml = new XmlDocument();
		
		/// <summary>
		/// Carries the manufacturer and maximum small-diameter tip size from LoadSettings to
		/// WriteCalibrationFile, which also fills the name, number and diameter tables before
		/// writing them.
		/// </summary>
		private EarTip earTip;

		/// <summary>
		/// Directory of the local settings.
		/// </summary>
		private string localSettingsDirectory;


        /// <summary>
        /// CalibrationReader contructor.  Takes no input parameteres.
        /// </summary>
        public CalibrationReader()
        {
            // Captures the working directory once at construction; later changes to
            // Environment.CurrentDirectory are not reflected here, and the settings file is loaded
            // from the common application-data folder instead.
            localSettingsDirectory = Environment.CurrentDirectory;
        }

        /// <summary>
        /// Load settings from xml file
        /// </summary>
        /// <param name="useLargeDiameter"></param>
        /// <param name="config"></param>
        /// <param name="tubeData"></param>
        /// <param name="airVec"></param>
        /// <param name="output"></param>
        public void LoadSettings(bool useLargeDiameter, ref CalibrationConfig config, ref TubeData tubeData, ref AirVec airVec, ref CalibrationOutput output)
        {
            //
            //  NOTE!!!!!!
            //
            //  *  You MUST add any new variables to the end of the .cal file!!!!
            //  *  Update all matching of calibration files in tCalibratorCommunication!!!!
            //


            // Titan
            #region Titan
            config.SiteId = "Titan Calib";

            config.OperatorId = "WBT";

            config.ProbeId = "No. 0";

            config.ProbeFilename = "a.a";

            // Always replaced below by the large- or small-diameter DigitalFilter setting, so this
            // value never reaches the file.
            config.FilterFile = "b.b";

            // session summary
            config.StartTime = 4096;

            // These session constants are not read from the XML and pass unchanged to
            // WriteCalibrationFile.
            config.ActualLongTubeSPL = 71.5;
            config.ActualShortTubeSPL = 79.6;
            config.Ampmult1 = 0.28;
            config.DoAR = 1;
            config.FixedW2 = 0.95;
            config.StoppingCondition = 4;
            // Replaced later in LoadSettings by the swCalib value read from the CalibrationTubes
            // section.
            config.swCalib = 1;
            config.swDiameter = 3;
            config.swWeights = 1;
            config.swLinearSmoother = 2;
            #endregion

            // Configuration
            string fileLocation = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\Evrovex\Titan Suite";

            #region Configuration
            // If loading fails the exception is wrapped with the file name and rethrown; by then
            // config already holds the fixed values above, because it is passed by ref, while
            // every XML-derived field keeps what the caller passed in.
            try
            {
                localSettingsXml.Load(fileLocation + @"\WbtCalibrationSettings.xml");
            }
            catch (Exception e)
            {
                throw new Exception("Error when trying to load WbtCalibrationSettings.xml", e);
            }

            // Each section is selected once and its child values read by name; the generic type
            // argument of ReadValue selects the result type of each setting.
            XmlElement xmlElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "Configuration");
            config.DataDirectory = XmlHelper.ReadValue<string>(xmlElement, "DataDirectory", "");
            config.Temperature = XmlHelper.ReadValue<double>(xmlElement, "Temperature", 22);
            config.Tolerence = XmlHelper.ReadValue<double>(xmlElement, "ftol", 0.0000000001);
            config.SampleRate = XmlHelper.ReadValue<int>(xmlElement, "SampleRate", 22050);
            config.AdMaxVolts = XmlHelper.ReadValue<double>(xmlElement, "ADMaxVolts", 9.9);
            config.AdMaxBinary = XmlHelper.ReadValue<int>(xmlElement, "ADMaxBinary", 8000000);
            config.DaMaxVolts = XmlHelper.ReadValue<double>(xmlElement, "DAMaxVolts", 5);
            config.DaMaxBinary = XmlHelper.ReadValue<int>(xmlElement, "DAMaxBinary", 8000000);
            // The driver type is read from an element named MME; WriteCalibrationFile writes only
            // its first four characters.
            config.DriverType = XmlHelper.ReadValue<string>(xmlElement, "MME", "");
            #endregion


            #region ConfigurationLargeDiameter
            // BufferSize, BufferSizeEval, BufferNumber, analysis frequencies and FilterFile are
            // assigned here and replaced by the small-diameter section unless useLargeDiameter
            // is set.
            xmlElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "ConfigurationLargeDiameter");
            config.BufferSize = XmlHelper.ReadValue<int>(xmlElement, "LargeBufferSize", 2048);
            config.BufferSizeEval = XmlHelper.ReadValue<int>(xmlElement, "LargeEvalBufferSize", 1024);
            config.BufferNumber = XmlHelper.ReadValue<int>(xmlElement, "LargeBufferNumber", 16);
            config.AnalysisFreqLow = XmlHelper.ReadValue<int>(xmlElement, "LargeAnalysisFrequencyLow", 226);
            config.AnalysisFreqHi = XmlHelper.ReadValue<int>(xmlElement, "LargeAnalysisFrequencyHigh", 226);
            config.LargeStimFile1Name = XmlHelper.ReadValue<string>(xmlElement, "LargeChannel1StimulusFile", "");
            config.LargeStimFile2Name = XmlHelper.ReadValue<string>(xmlElement, "LargeChannel2StimulusFile", "");
            config.FilterFile = XmlHelper.ReadValue<string>(xmlElement, "LargeDigitalFilter", "");
            #endregion

            #region ConfigurationSmallDiameter

            // Runs after the large-diameter block; its shared fields replace the large-diameter
            // ones only when useLargeDiameter is false.
            xmlElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "ConfigurationSmallDiameter");
            if (!useLargeDiameter)
            {
                config.BufferSize = XmlHelper.ReadValue<int>(xmlElement, "SmallBufferSize", 2048);
                config.BufferSizeEval = XmlHelper.ReadValue<int>(xmlElement, "SmallEvalBufferSize", 1024);
                config.BufferNumber = XmlHelper.ReadValue<int>(xmlElement, "SmallBufferNumber", 16);
                config.AnalysisFreqLow = XmlHelper.ReadValue<int>(xmlElement, "SmallAnalysisFrequencyLow", 226);
                config.AnalysisFreqHi = XmlHelper.ReadValue<int>(xmlElement, "SmallAnalysisFrequencyHigh", 226);
            }
            // Both small-diameter stimulus file names are read whatever useLargeDiameter is, so
            // the file always carries both the small and the large stimulus name pairs.
            config.SmallStimFile1Name = XmlHelper.ReadValue<string>(xmlElement, "SmallChannel1StimulusFile", "");
            config.SmallStimFile2Name = XmlHelper.ReadValue<string>(xmlElement, "SmallChannel2StimulusFile", "");
            if (!useLargeDiameter)
            {
                config.FilterFile = XmlHelper.ReadValue<string>(xmlElement, "SmallDigitalFilter", "");
            }
            
            // The analysis index range comes from the small-diameter section in both modes.
            config.ixloLow = XmlHelper.ReadValue<int>(xmlElement, "SmallAnalysisIndexLow", 21);
            config.ixloHi = XmlHelper.ReadValue<int>(xmlElement, "SmallAnalysisIndexHigh", 743);
            #endregion

            #region ProbeEartip
            xmlElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "ProbeEartip");
            earTip.manufacturer = XmlHelper.ReadValue<string>(xmlElement, "EartipManufacturer", "Evrovex");
            earTip.MaxSmallDiamSize = XmlHelper.ReadValue<int>(xmlElement, "MaximumSmallDiamTipSize", 1);
            #endregion

            #region DataAcquisition
            xmlElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "DataAcquisition");
            config.CircShift = XmlHelper.ReadValue<int>(xmlElement, "CircularShift", 0);
            #endregion

            #region CalibrationTubes
            xmlElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "CalibrationTubes");
            config.FracOctLog = XmlHelper.ReadValue<int>(xmlElement, "FractionalOctaveLog", 24);

            // Titan
            config.swCalib = XmlHelper.ReadValue<int>(xmlElement, "swCalib", 1);
            #endregion

            #region MicrophoneGain
            xmlElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "MicrophoneGain");
            config.MicrophoneSensitivity = XmlHelper.ReadValue<double>(xmlElement, "Sensitivity", 153);

            // NumberOfSamples sizes three parallel arrays holding frequency, gain and phase per
            // GainData element. With NumberOfSamples 3 and two GainData elements the last slot of
            // each stays 0; with more GainData elements than NumberOfSamples the loop indexes past
            // the end and throws IndexOutOfRangeException.
            int noOfSamples = XmlHelper.ReadValue<int>(xmlElement, "NumberOfSamples", 0);
            config.MicrophoneCalibration1 = new double[noOfSamples];
            config.MicrophoneCalibration2 = new double[noOfSamples];
            config.MicrophoneCalibration3 = new double[noOfSamples];

            int index = 0;
            XmlNodeList gainNodes = XmlHelper.SelectNodes(xmlElement, "GainData");
            // The explicit element type in foreach casts each node, so a node that is not an
            // XmlElement throws InvalidCastException.
            foreach (XmlElement subElement in gainNodes)
            {
                config.MicrophoneCalibration1[index] = XmlHelper.ReadValue<double>(subElement, "Frequency", 0);
                config.MicrophoneCalibration2[index] = XmlHelper.ReadValue<double>(subElement, "Gain", 0);
                config.MicrophoneCalibration3[index] = XmlHelper.ReadValue<double>(subElement, "Phase", 0);
                index++;
            }
            #endregion

            // section tubeData 
            #region SmallDiameterData
            xmlElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "SmallDiameterData");

            // Tube geometry for both diameters goes into tubeData unconditionally;
            // useLargeDiameter only affects the configuration section above.
            tubeData.SmallTubeDiameter = XmlHelper.ReadValue<double>(xmlElement, "SmallDiameterTubeDiameter", .5);
            tubeData.SmallLongTubeLength = XmlHelper.ReadValue<double>(xmlElement, "SmallDiameterLongTubeLength", 1.0);
            tubeData.SmallShortTubeLength = XmlHelper.ReadValue<double>(xmlElement, "SmallDiameterShortTubeLength", 1.0);
            tubeData.SmallShortTubeLength = XmlHelper.ReadValue<double>(xmlElement, "SmallDiameterShortTubeLength", 1.0);
            tubeData.SmallStartAmp = XmlHelper.ReadValue<double>(xmlElement, "SmallDiameterStartAmplitude", .35);
            tubeData.SmallEndIncident = XmlHelper.ReadValue<double>(xmlElement, "SmallDiameterEndIncident", 0.8);
            // Log-filter lengths go into config, while the linear Hamming and median filter
            // lengths go into tubeData.
            config.nm1logSmall = XmlHelper.ReadValue<int>(xmlElement, "SmallDiameterLogMedianFilterLength1", 7);
            config.nm2logSmall = XmlHelper.ReadValue<int>(xmlElement, "SmallDiameterLogMedianFilterLength2", 7);
            config.nhlogSmall = XmlHelper.ReadValue<int>(xmlElement, "SmallDiameterLogHammingFilterLength", 7);
            tubeData.nhSmall = XmlHelper.ReadValue<int>(xmlElement, "SmallDiameterHammingFilterLength", 14);
            tubeData.nm1Small = XmlHelper.ReadValue<int>(xmlElement, "SmallDiameterMedianFilterLength1", 14);
            tubeData.nm2Small = XmlHelper.ReadValue<int>(xmlElement, "SmallDiameterMedianFilterLength2", 14);
            #endregion

            #region LargeDiameterData
            xmlElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "LargeDiameterData");
            tubeData.LargeTubeDiameter = XmlHelper.ReadValue<double>(xmlElement, "LargeDiameterTubeDiameter", .5);
            tubeData.LargeLongTubeLength = XmlHelper.ReadValue<double>(xmlElement, "LargeDiameterLongTubLength", 1.000);
            tubeData.LargeShortTubeLength = XmlHelper.ReadValue<double>(xmlElement, "LargeDiameterShortTubeLength", 1.000);
            tubeData.LargeStartAmp = XmlHelper.ReadValue<double>(xmlElement, "LargeDiameterStartAmplitude", 0.35);
            tubeData.LargeEndIncident = XmlHelper.ReadValue<double>(xmlElement, "LargeDiameterEndIncident", 0.8);
            tubeData.EndAmp = XmlHelper.ReadValue<double>(xmlElement, "LargeDiameterEndAmplitude", 0.05);
            config.nm1logLarge = XmlHelper.ReadValue<int>(xmlElement, "LargeDiameterLogMedianFilterLength1", 7);
            config.nm2logLarge = XmlHelper.ReadValue<int>(xmlElement, "LargeDiameterLogMedianFilterLength2", 7);
            config.nhlogLarge = XmlHelper.ReadValue<int>(xmlElement, "LargeDiameterLogHammingFilterLength", 7);
            tubeData.nhLarge = XmlHelper.ReadValue<int>(xmlElement, "LargeDiameterHammingFilterLength", 14);
            tubeData.nm1Large = XmlHelper.ReadValue<int>(xmlElement, "LargeDiameterMedianFilterLength1", 14);
            tubeData.nm2Large = XmlHelper.ReadValue<int>(xmlElement, "LargeDiameterMedianFilterLength2", 14);
            #endregion

            #region Chi
            xmlElement = XmlHelper.SelectSingleNode(localSettingsXml.DocumentElement, "Chi");
            config.LargeInitialChi = XmlHelper.ReadValue<double>(xmlElement, "LargeDiameterChi", 1.06);
            config.SmallInitialChi = XmlHelper.ReadValue<double>(xmlElement, "SmallDiameterChi", 1.03);
            #endregion			

            // Chi and c are reset to 1 on every load, overwriting any earlier values in the
            // caller's structures.
            tubeData.Chi = 1;

            airVec.c = 1;

            // WriteCalibrationFile replaces this array with a 2048-element one before writing, so
            // this one-element array does not reach the file.
            output.PhaseVelocity = new double[1];
        }

        /// <summary>
        /// WriteCalibrationFile  Writes the entire .cal file.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="config"></param>
        /// <param name="tubeData"></param>
        /// <param name="airVec"></param>
        /// <param name="output"></param>
        public void WriteCalibrationFile(string fileName, CalibrationConfig config, TubeData tubeData, AirVec airVec, CalibrationOutput output)
        {
            int i;
            int j;

            // bEmpty is the leading byte before most text fields and the padding value; bTrue is
            // the leading byte before each ear-tip name and the value stored for set flags.
            byte bEmpty = 0;
            byte bTrue = 1;


            // The ear-tip tables, SPL arrays, phase-velocity arrays and microphone arrays are
            // replaced with new arrays here, so the file receives the zeros of a fresh array or
            // the values filled in further down, not what the caller supplied.
            earTip.names = new string[20];
            earTip.number = new int[20];
            earTip.ManuDiam = new double[20];
            earTip.TableDiam = new double[20];
            // These lengths cap the result-vector loops: output.r0.Length may be at most 2048, and
            // half of it at most 1024 for PhaseVelocity_dec, otherwise the writes below throw
            // IndexOutOfRangeException partway through the file.
            output.PhaseVelocity = new double[2048];
            output.shortTubeSPLsig = new double[2048];
            output.shortTubeSPLn = new double[2048];
            output.longTubeSPLn = new double[2048];
            output.longTubeSPLsig = new double[2048];
            output.PhaseVelocity_dec = new double[1024];

            // 128 zero doubles each, written back to back as 3 × 128 × 8 = 3072 bytes.
            config.MicFreqArray = new double[128];
            config.MicSenseArray = new double[128];
            config.MicPhaseArray = new double[128];

            // Fixed tube identifiers, written below as 10-character fields.
            tubeData.LongTubeId = "Long";
            tubeData.ShortTubeId = "Short";


            // Open file for output
            wFile = new BinaryWriter(File.Open(fileName, FileMode.Create));

            // USER READABLE SECTION
            // section CalibrationSerialMediator
            // section HardwareInitialization

            DummyWrite(4);			// char		FileIdentifier[4];
            // The file is created or truncated by FileMode.Create. FileIdentifier and Version are
            // zero bytes; everything after is BinaryWriter's little-endian output (8 bytes per
            // double, 4 per int, 1 per byte) in a fixed sequence that readers locate purely by
            // offset, so adding, removing or resizing any field shifts everything that follows.
            DummyWrite(4);			// char		Version[4];
            // BufferSize and BufferSizeEval here reflect the large- or small-diameter choice made
            // in LoadSettings.
            wFile.Write(config.AdMaxVolts);		// double	ADMaxVolts;
            wFile.Write(config.DaMaxVolts);		// double	DAMaxVolts;
            wFile.Write(config.AdMaxBinary);		// int		ADMaxBinary;
            wFile.Write(config.DaMaxBinary);		// int		DAMaxBinary;
            wFile.Write(config.SampleRate);		// int		SampleRate;
            wFile.Write(config.BufferSize);		// int		BufferSize;
            wFile.Write(config.BufferSizeEval);	// int		BufferSizeEval;

            // section ProbeData

            wFile.Write(bEmpty);
            // Text fields follow one pattern: a leading byte, then a fixed number of character
            // slots, each either one character cast to byte or a zero pad. For SiteId "Titan
            // Calib" (11 characters) that is 1 + 11 + 9 = 21 bytes; longer strings are cut at the
            // slot count.
            int k;
            for (k = 0; k < 20; k++)
            {		// char		ProbeInfo[20]; // char		SiteId[20];
                if (k < config.SiteId.Length)
                {
                    // The cast keeps only the low 8 bits of each UTF-16 character, so characters
                    // above 255 are not preserved.
                    wFile.Write((byte)config.SiteId[k]);
                }
                else
                {
                    wFile.Write(bEmpty);
                }
            }
            wFile.Write(bEmpty);
            for (k = 0; k < 20; k++)
            {		// char		OperatorId[20];
                if (k < config.OperatorId.Length)
                {
                    wFile.Write((byte)config.OperatorId[k]);
                }
                else
                {
                    wFile.Write(bEmpty);
                }
            }
            wFile.Write(bEmpty);
            for (k = 0; k < 20; k++)
            {		// char		ProbeId[20];
                if (k < config.ProbeId.Length)
                {
                    wFile.Write((byte)config.ProbeId[k]);
                }
                else
                {
                    wFile.Write(bEmpty);
                }
            }

            // SwitchSetting is reserved as five zero bytes.
            DummyWrite(5);			// char		SwitchSetting[5];

            // section DataAcquisition

            wFile.Write(config.StartTime);		// int		StartTime;

            // FilterFile holds the large or small DigitalFilter value chosen in LoadSettings,
            // truncated to 20 characters.
            wFile.Write(bEmpty);
            for (k = 0; k < 20; k++)
            {
                if (k < config.FilterFile.Length)
                {
                    wFile.Write((byte)config.FilterFile[k]);
                }
                else
                {
                    wFile.Write(bEmpty);
                }
            }

            // DummyWrite counts bytes, so these reserved blocks are 21 and 6 zero bytes.
            DummyWrite(21);			// double	GainCoefficient[21];
            DummyWrite(6);			// double
            for (i = 0; i < 128; i++)
            {
                wFile.Write(config.MicFreqArray[i]);
            }		// double	MicFreqArray[128];
            for (i = 0; i < 128; i++)
            {
                wFile.Write(config.MicSenseArray[i]);
            }		// double	MicSenseArray[128];
            for (i = 0; i < 128; i++)
            {
                wFile.Write(config.MicPhaseArray[i]);
            }		// double	MicPhaseArray[128];
            wFile.Write(bEmpty);
            for (k = 0; k < 20; k++)
            {		// char		SmallStimFile1Name[20];
                if (k < config.SmallStimFile1Name.Length)
                {
                    wFile.Write((byte)config.SmallStimFile1Name[k]);
                }
                else
                {
                    wFile.Write(bEmpty);
                }
            }
            wFile.Write(bEmpty);
            for (k = 0; k < 20; k++)
            {		// char		SmallStimFile2Name[20];
                if (k < config.SmallStimFile2Name.Length)
                {
                    wFile.Write((byte)config.SmallStimFile2Name[k]);
                }
                else
                {
                    wFile.Write(bEmpty);
                }
            }
            wFile.Write(bEmpty);
            for (k = 0; k < 20; k++)
            {		// char		LargeStimFile1Name[20];
                if (k < config.LargeStimFile1Name.Length)
                {
                    wFile.Write((byte)config.LargeStimFile1Name[k]);
                }
                else
                {
                    wFile.Write(bEmpty);
                }
            }
            wFile.Write(bEmpty);
            for (k = 0; k < 20; k++)
            {		// char		LargeStimFile2Name[20];
                if (k < config.LargeStimFile2Name.Length)
                {
                    wFile.Write((byte)config.LargeStimFile2Name[k]);
                }
                else
                {
                    wFile.Write(bEmpty);
                }
            }
            wFile.Write(bEmpty);
            for (k = 0; k < 20; k++)
            {		// char		ProbeFilename[20];
                if (k < config.ProbeFilename.Length)
                {
                    wFile.Write((byte)config.ProbeFilename[k]);
                }
                else
                {
                    wFile.Write(bEmpty);
                }
            }

            DummyWrite(7);			// char		Header2[7];
            wFile.Write(config.InitialChi);		// double	InitialChi;
            // 504 zero bytes reserved.
            DummyWrite(504);		// double	Buffer[504];

            // section DataAcquisition
            wFile.Write(config.BufferNumber);		// int		BufferNumber;
            wFile.Write(config.CircShift);		// int		CircShift;

            wFile.Write(config.Temperature);		// double	Temperature;
            wFile.Write(config.StoppingCondition);		// int		StopCondition;
            // Thresholds are scaled by 1000 and truncated toward zero before being stored as int,
            // e.g. 0.0257 becomes 25 and -0.0019 becomes -1.
            wFile.Write((int)(config.TCARThreshold * 1000)); // int		BaselineThreshold;
            wFile.Write((int)(config.EARThreshold * 1000));  // int		SampleThreshold;
            DummyWrite(21);			// char		UserFields[21];
            DummyWrite(7);			// char		Header3[7];
            wFile.Write(bEmpty);
            // A 10-character field: "Long" produces a zero byte, four characters and six pad
            // bytes, 11 bytes in all; "Short" below follows the same layout.
            for (k = 0; k < 10; k++)
            {		// char		LongTubeId[10];
                if (k < tubeData.LongTubeId.Length)
                {
                    wFile.Write((byte)tubeData.LongTubeId[k]);
                }
                else
                {
                    wFile.Write(bEmpty);
                }
            }
            wFile.Write(bEmpty);
            for (k = 0; k < 10; k++)
            { 	// char		ShortTubeId[10];
                if (k < tubeData.ShortTubeId.Length)
                {
                    wFile.Write((byte)tubeData.ShortTubeId[k]);
                }
                else
                {
                    wFile.Write(bEmpty);
                }
            }
            DummyWrite(2);			// char		Header4[2];
            wFile.Write(tubeData.LongTubeLength);	// double	LongTubeLength;
            wFile.Write(tubeData.ShortTubeLength);// double	ShortTubeLength;
            wFile.Write(tubeData.TubeDiam);	// double	TubeDiam;
            wFile.Write(tubeData.StartAmp);		// double	StartAmp;
            wFile.Write(tubeData.EndIncident);	// double	EndIncident;
            wFile.Write(tubeData.ThresholdEndSample);// int		ThresholdEndSample;
            DummyWrite(4);			// char		Header5[4];
            wFile.Write(tubeData.EndAmp);		// double	EndAmp;
            wFile.Write(tubeData.Mult1);		// double	Mult1;
            wFile.Write(tubeData.Mult2);		// double	Mult2;
            wFile.Write(tubeData.Mult3);		// double	Mult3;
            wFile.Write(tubeData.nm1);			// int		nm1;
            wFile.Write(tubeData.nm2);			// int		nm2;
            wFile.Write(tubeData.nh);			// int		nh;
            DummyWrite(4);			// char		Header6[4];
            wFile.Write(tubeData.SPLDesired);		// double	SPLDesired;
            wFile.Write(tubeData.Chi);			// double	Chi;
            // chiSW is stored as a single byte, 1 for any nonzero value and 0 otherwise.
            if (tubeData.chiSW == 0)
            {
                wFile.Write(bEmpty);	// int		chiSW;
            }
            else
            {
                wFile.Write(bTrue);		// int		chiSW;
            }
            DummyWrite(7);			// char		Header7[7];
            wFile.Write(tubeData.ChiMin);		// double	ChiMin;
            wFile.Write(tubeData.ChiMax);		// double	ChiMax;
            wFile.Write(tubeData.ErrRefl);		// double	ErrRefl;
            // DoAR is narrowed to one byte; LoadSettings sets it to 1.
            wFile.Write((byte)config.DoAR);			// int	DoAR;
            DummyWrite(7);			// char		Header8[7];

            // Leading byte of the 20-character manufacturer field read from the ProbeEartip
            // section.
            wFile.Write(bEmpty);
            // section ProbeEartip
            for (k = 0; k < 20; k++)
            {		// char		SelectedManufacturer[20];
                if (k < earTip.manufacturer.Length)
                {
                    wFile.Write((byte)earTip.manufacturer[k]);
                }
                else
                {
                    wFile.Write(bEmpty);
                }
            }
            DummyWrite(3);			// char		Header9[3];
            wFile.Write(earTip.MaxSmallDiamSize);	// int		MaximumSmallDiamTipSize;
            // Each of the 20 name entries is written as bTrue followed by 20 characters; every
            // entry is first set to the same 20-character string, so each slot is filled without
            // padding and the table takes 20 × 21 = 420 bytes.
            for (k = 0; k < 20; k++)
            {			// char		names[20][20];
                wFile.Write(bTrue);
                earTip.names[k] = "abcd1234abcd1234abcd";
                for (i = 0; i < 20; i++)
                {
                    if (i < earTip.names[k].Length)
                    {
                        wFile.Write((byte)earTip.names[k][i]);
                    }
                    else
                    {
                        wFile.Write(bEmpty);
                    }
                }
            }
            for (k = 0; k < 20; k++)
            {
                // Numbers run 20 to 39 and both diameter tables 0.0 to 19.0, filled into the fresh
                // arrays as they are written.
                earTip.number[k] = k + 20;
                wFile.Write(earTip.number[k]);
            }		// int		number[20];
            for (k = 0; k < 20; k++)
            {
                earTip.ManuDiam[k] = k;
                wFile.Write(earTip.ManuDiam[k]);
            }		// double	ManuDiam[20];
            for (k = 0; k < 20; k++)
            {
                earTip.TableDiam[k] = k;
                wFile.Write(earTip.TableDiam[k]);
            }		// double	TableDiam[20];
            wFile.Write(earTip.SelectedEartip);	// int		SelectedEartip;
            // UseLargeDiam is one byte here and is then copied into config after being written.
            if (earTip.UseLargeDiam)
            {
                wFile.Write(bTrue);		// int		UseLargeDiam;
            }
            else
            {
                wFile.Write(bEmpty);	// int		UseLargeDiam;
            }
            config.UseLargeDiam = earTip.UseLargeDiam;
            DummyWrite(3);			// char		Header10[3];

            // section CalibrationResults
            wFile.Write(config.TotalBuffersAcquired);// int		TotalBuffersAcquired;
            wFile.Write(config.ValidBuffers);	// int		ValidBuffers;
            // TimeCompleted and Version take as many bytes as the BinaryWriter overload for their
            // declared types writes.
            wFile.Write(config.TimeCompleted);
            wFile.Write(config.Version);
            wFile.Write(config.ixloLow);		// int		ixloLow;
            wFile.Write(config.ixloHi);		// int		ixloHi;
            wFile.Write(config.Ampmult1);		//	double	Ampmult1;
            wFile.Write(config.Ampmult2);		// double	Ampmult2;
            wFile.Write(config.ActualLongTubeSPL);	// double	ActualLongTubeSPL;
            wFile.Write(config.swDiameter);		// int		swDiameter;
            wFile.Write(config.swWeights);		// int		swWeights;
            wFile.Write(config.swCalib);		// int		swCalib;
            wFile.Write(config.swThreshold);		// double	swCalibration;
            wFile.Write(config.AnalysisFreqLow);	// int		AnalysisFreqLow;
            wFile.Write(config.AnalysisFreqHi);	// int		AnalysisFreqHi;
            wFile.Write(config.ixloLowDec);		// int		ixloLowDec;
            wFile.Write(config.ixloHiDec);		// int		ixloHiDec;
            wFile.Write(config.FinalLen1);		// int		FinalLen1;
            wFile.Write(config.FinalLen2);		// int		FinalLen2;
            wFile.Write(config.FinalChi);		// double	FinalChi;
            wFile.Write(config.FinalErrorRMS);	// double	ErrorRMS;
            wFile.Write(config.iterations);
            DummyWrite(4);
            wFile.Write(config.FixedW2);
            wFile.Write(config.dllversion);
            // 336 zero bytes reserved before the second hardware-initialization section.
            DummyWrite(336);

            // section HardwareInitialization

            DummyWrite(4);
            wFile.Write(config.OutputChannels);
            wFile.Write(config.InputChannels);
            wFile.Write(bEmpty);
            // DriverType gets four slots after its leading byte.
            for (k = 0; k < 4; k++)
            {		// char		DriverType[4];
                if (k < config.DriverType.Length)
                {
                    // Here the char overload of BinaryWriter is used, which encodes each character
                    // with the writer's encoding (UTF-8 by default): ASCII characters take one
                    // byte each, others take more and lengthen the field.
                    wFile.Write(config.DriverType[k]);
                }
                else
                {
                    wFile.Write(bEmpty);
                }
            }

            DummyWrite(21);			// char		UserFields2[21];
            DummyWrite(2);			// char		Header11[2]

            // ActualShortTubeSPL, the log filter lengths and swLinearSmoother come from
            // LoadSettings, either fixed values or the diameter data sections.
            wFile.Write(config.ActualShortTubeSPL);	// double	ActualShortTubeSPL;
            wFile.Write(config.nm1logLarge);		// int		nm1logLarge;
            wFile.Write(config.nm2logLarge);		// int		nm2logLarge;
            wFile.Write(config.nhlogLarge);		// int		nhlogLarge;
            wFile.Write(config.nm1logSmall);		// int		nm1logSmall;
            wFile.Write(config.nm2logSmall);		// int		nm2logSmall;
            wFile.Write(config.nhlogSmall);		// int		nhlogSmall;
            wFile.Write(config.swLinearSmoother);	// int		swLinearSmoother;

            wFile.Write(config.FracOctLog);		// int		FractionalOctaveLog;
            wFile.Write(config.NumberOfTests);	// int		NumberOfTests;
            wFile.Write(config.BestTest);		// int		BestTest;


            // section AirVector
            wFile.Write(airVec.c);			// double	c;
            // Air vector: c is written just before this, followed by rho, eta, nu and gamma1 as
            // doubles.
            wFile.Write(airVec.rho);			// double	rho;
            wFile.Write(airVec.eta);			// double	eta;
            wFile.Write(airVec.nu);			// double	nu;
            wFile.Write(airVec.gamma1);		// double	gamma;

            // section ResultVectors
            wFile.Write(config.nd2);			// int		length;
            // len from output.r0 drives every result-vector loop, so q0_f, zcTube, both waveforms
            // and the SPL and phase arrays must each hold at least len entries; each complex entry
            // takes 16 bytes, real then imaginary.
            int len = output.r0.Length;
            wFile.Write(len);
            for (i = 0; i < len; i++)
            {
                wFile.Write(output.r0[i].real);
                wFile.Write(output.r0[i].imaginary);
            }
            for (i = 0; i < len; i++)
            {
                wFile.Write(output.q0_f[i].real);
                wFile.Write(output.q0_f[i].imaginary);
            }
            for (i = 0; i < len; i++)
            {
                wFile.Write(output.zcTube[i].real);
                wFile.Write(output.zcTube[i].imaginary);
            }
            for (i = 0; i < len; i++)
            {
                wFile.Write(output.PhaseVelocity[i]);
            }
            for (i = 0; i < len; i++)
            {
                wFile.Write(output.waveformTube1[i]);
            }
            for (i = 0; i < len; i++)
            {
                wFile.Write(output.waveformTube2[i]);
            }
            for (i = 0; i < len; i++)
            {
                wFile.Write(output.shortTubeSPLsig[i]);
            }
            for (i = 0; i < len; i++)
            {
                wFile.Write(output.shortTubeSPLn[i]);
            }
            for (i = 0; i < len; i++)
            {
                wFile.Write(output.longTubeSPLsig[i]);
            }
            for (i = 0; i < len; i++)
            {
                wFile.Write(output.longTubeSPLn[i]);
            }
            // Decimated vectors use len / 2 with integer division, e.g. len 2048 gives 1024
            // entries and len 2047 gives 1023.
            for (i = 0; i < (len / 2); i++)
            {
                wFile.Write(output.r0_dec[i].real);
                wFile.Write(output.r0_dec[i].imaginary);
            }
            for (i = 0; i < (len / 2); i++)
            {
                wFile.Write(output.q0_f_dec[i].real);
                wFile.Write(output.q0_f_dec[i].imaginary);
            }
            for (i = 0; i < (len / 2); i++)
            {
                wFile.Write(output.zcTube_dec[i].real);
                wFile.Write(output.zcTube_dec[i].imaginary);
            }
            for (i = 0; i < (len / 2); i++)
            {
                wFile.Write(output.PhaseVelocity_dec[i]);
            }

            // Closing flushes the buffered data and releases the file; if any write above throws,
            // this line is not reached.
            wFile.Close();
        }

        /// <summary>
        /// WriteFile
        /// Writes to the file.
        /// </summary>
        /// <param name="bytes"></param>
        private void DummyWrite(int bytes)
        {
            // Writes the given number of zero bytes through wFile; the argument is a byte count,
            // not an element count of the field named in the caller's comment.
            byte b = 0;
            int i;
            for (i = 0; i < bytes; i++)
            {
                wFile.Write(b);
            }
        }

        /// <summary>
        /// Reads from file.
        /// </summary>
        /// <param name="bytes"></param>
        private void DummyRead(int bytes)
        {
            // Reads and discards the given number of bytes from rFile, which must be open;
            // ReadByte throws EndOfStreamException if the stream ends first.
            int i;
            for (i = 0; i < bytes; i++)
            {
                rFile.ReadByte();
            }
        }
	}
}
