namespace ZALNERO.Titan.Common.TitanHardware.Properties
{
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    [System.Runtime.CompilerServices.CompilerGenerated]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("ZALNERO.Titan.Common.TitanHardware.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string BT__PID_0003
        {
            get { return ResourceManager.GetString("BT__PID_0003", resourceCulture); }
        }

        internal static string CalibrationNorms
        {
            get { return ResourceManager.GetString("CalibrationNorms", resourceCulture); }
        }

        internal static string ErrorInfo_BadCalibData
        {
            get { return ResourceManager.GetString("ErrorInfo_BadCalibData", resourceCulture); }
        }

        internal static string ErrorInfo_CALFirmware
        {
            get { return ResourceManager.GetString("ErrorInfo_CALFirmware", resourceCulture); }
        }

        internal static string ErrorInfo_ElectrodeFallOff
        {
            get { return ResourceManager.GetString("ErrorInfo_ElectrodeFallOff", resourceCulture); }
        }

        internal static string ErrorInfo_ETFNonPerforatedTest
        {
            get { return ResourceManager.GetString("ErrorInfo_ETFNonPerforatedTest", resourceCulture); }
        }

        internal static string ErrorInfo_ETFPatoulousTest
        {
            get { return ResourceManager.GetString("ErrorInfo_ETFPatoulousTest", resourceCulture); }
        }

        internal static string ErrorInfo_ETFPerforatedTest
        {
            get { return ResourceManager.GetString("ErrorInfo_ETFPerforatedTest", resourceCulture); }
        }

        internal static string ErrorInfo_IMPFirmware
        {
            get { return ResourceManager.GetString("ErrorInfo_IMPFirmware", resourceCulture); }
        }

        internal static string ErrorInfo_LevelOutOfRange
        {
            get { return ResourceManager.GetString("ErrorInfo_LevelOutOfRange", resourceCulture); }
        }

        internal static string ErrorInfo_ManualTympTest
        {
            get { return ResourceManager.GetString("ErrorInfo_ManualTympTest", resourceCulture); }
        }

        internal static string ErrorInfo_NoAdditionalInfo
        {
            get { return ResourceManager.GetString("ErrorInfo_NoAdditionalInfo", resourceCulture); }
        }

        internal static string ErrorInfo_OAEFirmware
        {
            get { return ResourceManager.GetString("ErrorInfo_OAEFirmware", resourceCulture); }
        }

        internal static string ErrorInfo_PressureOutOfRange
        {
            get { return ResourceManager.GetString("ErrorInfo_PressureOutOfRange", resourceCulture); }
        }

        internal static string ErrorInfo_ProbeNotConnected
        {
            get { return ResourceManager.GetString("ErrorInfo_ProbeNotConnected", resourceCulture); }
        }

        internal static string ErrorInfo_ReflexDecayTest
        {
            get { return ResourceManager.GetString("ErrorInfo_ReflexDecayTest", resourceCulture); }
        }

        internal static string ErrorInfo_ReflexLatencyTest
        {
            get { return ResourceManager.GetString("ErrorInfo_ReflexLatencyTest", resourceCulture); }
        }

        internal static string ErrorInfo_ReflexTest
        {
            get { return ResourceManager.GetString("ErrorInfo_ReflexTest", resourceCulture); }
        }

        internal static string ErrorInfo_ReversedTympTest
        {
            get { return ResourceManager.GetString("ErrorInfo_ReversedTympTest", resourceCulture); }
        }

        internal static string ErrorInfo_ShoulderBoxNotConnected
        {
            get { return ResourceManager.GetString("ErrorInfo_ShoulderBoxNotConnected", resourceCulture); }
        }

        internal static string ErrorInfo_SweptProbeToneTest
        {
            get { return ResourceManager.GetString("ErrorInfo_SweptProbeToneTest", resourceCulture); }
        }

        internal static string ErrorInfo_TymponometricTest
        {
            get { return ResourceManager.GetString("ErrorInfo_TymponometricTest", resourceCulture); }
        }

        internal static string ErrorInfo_UnableToReadProbeFlash
        {
            get { return ResourceManager.GetString("ErrorInfo_UnableToReadProbeFlash", resourceCulture); }
        }

        internal static string ErrorInfo_UnableToReadShoulderBoxFlash
        {
            get { return ResourceManager.GetString("ErrorInfo_UnableToReadShoulderBoxFlash", resourceCulture); }
        }

        internal static string ErrorInfo_UnableToSamplePressure
        {
            get { return ResourceManager.GetString("ErrorInfo_UnableToSamplePressure", resourceCulture); }
        }

        internal static string ErrorInfo_WBRFirmware
        {
            get { return ResourceManager.GetString("ErrorInfo_WBRFirmware", resourceCulture); }
        }

        internal static string ErrorType_ABRShoulderBoxConnect
        {
            get { return ResourceManager.GetString("ErrorType_ABRShoulderBoxConnect", resourceCulture); }
        }

        internal static string ErrorType_BusyTesting
        {
            get { return ResourceManager.GetString("ErrorType_BusyTesting", resourceCulture); }
        }

        internal static string ErrorType_ErrorInCalibrationData
        {
            get { return ResourceManager.GetString("ErrorType_ErrorInCalibrationData", resourceCulture); }
        }

        internal static string ErrorType_HWFaultConfig
        {
            get { return ResourceManager.GetString("ErrorType_HWFaultConfig", resourceCulture); }
        }

        internal static string ErrorType_NotCorrectFirmwareLoaded
        {
            get { return ResourceManager.GetString("ErrorType_NotCorrectFirmwareLoaded", resourceCulture); }
        }

        internal static string ErrorType_ParameterOutOfRange
        {
            get { return ResourceManager.GetString("ErrorType_ParameterOutOfRange", resourceCulture); }
        }

        internal static string ErrorType_TWICommunicationError
        {
            get { return ResourceManager.GetString("ErrorType_TWICommunicationError", resourceCulture); }
        }

        internal static string ErrorType_UnknownCommandID
        {
            get { return ResourceManager.GetString("ErrorType_UnknownCommandID", resourceCulture); }
        }

        internal static string ErrorType_UnspecifiedError
        {
            get { return ResourceManager.GetString("ErrorType_UnspecifiedError", resourceCulture); }
        }

        internal static string ErrroInfo_CalibrationMode
        {
            get { return ResourceManager.GetString("ErrroInfo_CalibrationMode", resourceCulture); }
        }

        internal static string OutputTransducerSetup
        {
            get { return ResourceManager.GetString("OutputTransducerSetup", resourceCulture); }
        }

        internal static string Standards
        {
            get { return ResourceManager.GetString("Standards", resourceCulture); }
        }

        internal static string String_ABRISCalibrationMissing
        {
            get { return ResourceManager.GetString("String_ABRISCalibrationMissing", resourceCulture); }
        }

        internal static string String_ConnectPreAmp
        {
            get { return ResourceManager.GetString("String_ConnectPreAmp", resourceCulture); }
        }

        internal static string String_ConnectTransducer
        {
            get { return ResourceManager.GetString("String_ConnectTransducer", resourceCulture); }
        }

        internal static string String_StartFail
        {
            get { return ResourceManager.GetString("String_StartFail", resourceCulture); }
        }

        internal static string TitanSettings
        {
            get { return ResourceManager.GetString("TitanSettings", resourceCulture); }
        }

        internal static string USB__PID_0003
        {
            get { return ResourceManager.GetString("USB__PID_0003", resourceCulture); }
        }

        internal static string USB__PID_100E
        {
            get { return ResourceManager.GetString("USB__PID_100E", resourceCulture); }
        }
    }
}
