/*
 * Numeric codes for events sent from the DSP board to the PC, grouped by measurement family:
 * general events at 0x10xx; Tymp, reflex, ETF, probe and common events at 0x14xx; DPOAE, wideband,
 * ABRIS and TEOAE events at 0x16xx and 0x17xx; and further codes at 0x2001 and in the 0x9xxx
 * range. The value, not the name, identifies an event, so renumbering an entry changes which event
 * it names. Casting any integer to Events succeeds whether or not that value is listed here.
 */
namespace ZALNERO.Titan.Common.TitanHardware {
    /// <summary>
    /// Events send from the DSP board the the PC
    /// </summary>
    internal enum Events
    {
        /// <summary>
        /// Entries are not in numeric order across the enum, so a new value has to be checked
        /// against the whole list; a repeated value compiles without error.
        /// </summary>
        KeyPressed                              = 0x1000,
        FormateringFinished                     = 0x1002,
		LowBattery                              = 0x1003,

        // Titan specific events
        ProbeStatus                     = 0x1400,

	    // Tymp2
        TympEarCanalVolumeData                  = 0x1401,
        TympPressureCompliance                  = 0x1402,
        TympStaticComplianceTppGradient         = 0x1403,
        ReversedTympDone                        = 0x1404,
        // Reflex
	    ReflexStart                             = 0x1405,
        ReflexData                              = 0x1406, 
        SubReflexDone                           = 0x1407,
        ReflexDone                              = 0x1408,
        ReflexDecay                             = 0x1409,
        ReflexLatency                           = 0x140A,
        /// <summary>
        /// ReflexPressureData sits with the reflex entries, but its value, 0x1417, falls between
        /// the probe codes 0x1416 and 0x1418 rather than in the reflex run 0x1405 to 0x140A.
        /// </summary>
        ReflexPressureData                      = 0x1417,
        // Etf
        EtfNonPerforatedEarcanalVolume          = 0x140B,
	    EtfNonPerforatedPressureComplianceData  = 0x140C,
        EtfNonPerforatedTPP                     = 0x140D,
        EtfPerforatedData                       = 0x140E,
        EtfPatulousData                         = 0x140F,
        EtfSweptProbeToneData                   = 0x1410,
        EtfPerforatedDone                       = 0x1411,
        EtfPatulousDone                         = 0x1412,
        // Probe
        TympReversed                            = 0x1416, 
        TympPressureData                        = 0x1418,
        // Common
        CalibrationDataSaved                    = 0x14C0,
        PumpTestPressure                        = 0x14C1,
        VolumeData                              = 0x14C2,
        PatientResponse                         = 0x14C4,
        MicrophoneGainDpoae                     = 0x14C5,
        ElectrodeImpCalib                       = 0x14C6,
        MicrophoneGainClickMonitor              = 0x14C7,
        MicrophoneOffsetTeoae                   = 0x14C8,
        // Shoulder box component events
        ProbeShoulderBoxStatus                  = 0x14F0,
        ShoulderBoxPushButton                   = 0x14F1,
        DspStatusMode                           = 0x14F2,
        // OaeOld
        ReceivePreDefinedMessage                = 0x2001,
        ReceiveMultipleEvents                   = 0x9100,
                
        // TEOAE
        TEOAEProbeStatus                = 0x1400,   // Low Bandwidth     
        TEOAERunningStatus              = 0x1701,   // Low Bandwidth     
        TEOAEBandStatus                 = 0x1702,   // Low Bandwidth     
        TEOAETestEnded                  = 0x1703,   // Low Bandwidth     
        TEOAEBulkData                   = 0x96C0,                         

        // ABRIS
        ABRISElectrodeImpOK                 = 0x1680,   // Low Bandwidth
        ABRISStart                          = 0x1681,   // Low Bandwidth
        ABRISTimeAndLevel                   = 0x1682,   // Low Bandwidth
        ABRISTestDone                       = 0x1683,   // Low Bandwidth
        ABRISElectrodesFallOFF              = 0x1684,   // Low Bandwidth
        ABRISRawEEGBulk                     = 0x9680,   // Low Bandwidth
        /// <summary>
        /// ABRISFormat is zero, which is also default(Events), so an uninitialised Events field or
        /// a cast from 0 reads as ABRISFormat.
        /// </summary>
        ABRISFormat                         = 0x0000,   // Low Bandwidth
        ABRISDebug1                         = 0x1690,   // Low Bandwidth
        ABRISDebug2                         = 0x1691,   // Low Bandwidth

        // DPOAE     
        ProbeCheck                          = 0x1600,
        DPGramStart                         = 0x1601,
        DPGramResults                       = 0x1602,
        DPGramDone                          = 0x1603,
        DPIOStart                           = 0x1604,
        DPIOResults                         = 0x1605,
        DPIODone                            = 0x1606,
        DPPressure                          = 0x1607,
        DPAGCDone                           = 0x1608,
        SetDPGramTestPoint                  = 0x1609,
        SetDPIOTestPoint                    = 0x160A,
        NoiseLevel                          = 0x160B,
        /// <summary>
        /// Several 0x96xx codes share their low twelve bits with the first code of a 0x16xx family
        /// block: ProbeCheckBulk 0x9600 with ProbeCheck 0x1600, ABRISRawEEGBulk 0x9680 with
        /// ABRISElectrodeImpOK 0x1680, and WideBandCalibrationData 0x9640 with
        /// WideBandTympanometryTestDone 0x1640.
        /// </summary>
        ProbeCheckBulk                      = 0x9600,
        CompressedDPGramSpectrum            = 0x9601,
        CompressedDPIOSpectrum              = 0x9602,

        // Wideband Tympanometry
        WideBandTympanometryTestDone        = 0x1640,
        WideBandReflexDone                  = 0x1641,
        WideBandTympValues                  = 0x1642,
        WideBandResonanceFreqTympValues     = 0x1643,
        WideBandAbsorbancePressure          = 0x1647,  
        /// <summary>
        /// The wideband data codes 0x9140 to 0x914B are consecutive, so the next free value after
        /// this run is 0x914C.
        /// </summary>
        WideBandAbsorbance                  = 0x9140,
        WideBandAbsorbanceStop              = 0x9141,

        WideBandTympanometryTmpData         = 0x9142,   // Tmp data for Tymp graph.
        WideBandTympanometryData            = 0x9143,   // Request for tymp data
        WideBandTympanometryDataPackage     = 0x9144,   // Tymp data package response for WideBandTympanometryData request

        WideBandReflexWaveAcquisition       = 0x9145,   // Wideband reflex

        WideBandReflexTimeDomainData        = 0x9146,     // Wideband reflex Transient Time Domain
        WideBandReflexAbsFrequencyDomain    = 0x9147,     // Wideband reflex Transient Freq Domain

        WideBandAbsorbanceAdmittanceData    = 0x9148,     // Wideband admittance data
        WideBandAbsorbanceRawClickData      = 0x9149,     // Wideband raw Click data
        WideBandAbsorbanceResearchCalibData = 0x914A,     // Wideband research calibration data
        WideBand3DTRawClickBulkData         = 0x914B,     // Wideband 3DT raw Click data
        WideBandCalibrationData             = 0x9640      // Wideband calibration data

    }
}
