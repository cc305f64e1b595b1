using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpCommon
{
    /// <summary>
    /// Takes the maximum stimulus levels of the connected probe and contralateral earphone from the
    /// device and stores them as the limits of the reflex stimuli.
    /// </summary>
    public static class HWMaximalConvert
    {
        /// <summary>
        /// Set when the device reports new maxima (a probe or shoulder box was connected); the main
        /// control then reads them again.
        /// </summary>
        public static bool NewHWMaximalAvailable { get; set; }

        /// <summary>
        /// Reads the maxima of both outputs. Without a reader or a connected device the default
        /// limits stay.
        /// </summary>
        public static void InitHWMaximaler(IMaximalReader maximalReader, ConnectionType connectionType)
        {
            if (maximalReader == null || connectionType == ConnectionType.None)
                return;

            ReadMaximal(maximalReader, OutputType.Probe, Output.Ipsi);
            ReadMaximal(maximalReader, OutputType.ShoulderBox, Output.Contra);
        }

        private static void ReadMaximal(IMaximalReader maximalReader, OutputType outputType, Output output)
        {
            foreach (IMaximalInfo info in maximalReader.GetMaximal(outputType))
            {
                if (info.SignalType == SignalType.PureTone)
                {
                    switch (info.Frequency)
                    {
                        case 500: StimulusDictionary.SetMaxLevel(output, Stimulus.Hz500, info.MaxLevel); break;
                        case 1000: StimulusDictionary.SetMaxLevel(output, Stimulus.Hz1000, info.MaxLevel); break;
                        case 2000: StimulusDictionary.SetMaxLevel(output, Stimulus.Hz2000, info.MaxLevel); break;
                        case 4000: StimulusDictionary.SetMaxLevel(output, Stimulus.Hz4000, info.MaxLevel); break;
                    }
                }
                else if (info.SignalType == SignalType.WBRediNoise)
                {
                    StimulusDictionary.SetMaxLevel(output, Stimulus.BroadBandNoise, info.MaxLevel);
                }
            }
        }
    }
}
