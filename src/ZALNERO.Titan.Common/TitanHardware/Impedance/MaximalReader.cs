/*
 * Reads the maximum output levels the device reports for the probe and the shoulder box, and
 * tracks whether each one is connected. The constructor takes the initial connection state from a
 * ProbeStatusMonitor and subscribes to its probe and shoulder box status events. The two handlers
 * keep the disconnected flags current and raise NewMaximalsAvailebel when a device comes back, so
 * listeners can read the levels again. GetMaximal is an iterator: it sends GetMaxLevel requests
 * only while the result is enumerated, each enumeration queries the device again, and it yields
 * nothing for a disconnected device.
 */
using System.Collections.Generic;
using ZALNERO.Titan.Common.TitanHardware;
using ZenveNo.StandardCommunication;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware.Auxiliary;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    class MaximalReader : IMaximalReader
    {
        public MaximalReader(TitanHardware hardware, ProbeStatusMonitor probeStatusMonitor)
        {
            this.hardware = hardware;
            // These subscriptions are never removed, so this reader receives status events for as
            // long as the monitor raises them.
            probeStatusMonitor.ProbeStatusEvent += ProbeStatusChanged;
            probeStatusMonitor.ShoulderBoxStatusEvent += OnShoulderBoxStatusEvent;
            // Flags start from the monitor's current state, so a device that is already connected
            // counts as available before any status event arrives.
            probeDisconnected = !probeStatusMonitor.ProbeConnected;
            shoulderBoxDisconnected = !probeStatusMonitor.ShoulderBoxConnected;
        }

        private void OnShoulderBoxStatusEvent(ShoulderBoxStatus shoulderBoxStatus)
        {
            // The latest status is stored first, so this event and later probe notifications pass
            // the newest value.
            this.shoulderBoxStatus = shoulderBoxStatus;

            // An Undefined status is never Disconnected, so this branch always clears the flag and
            // raises NewMaximalsAvailebel.
            if(shoulderBoxStatus == ShoulderBoxStatus.Undefined)
            {
                if (shoulderBoxStatus != ShoulderBoxStatus.Disconnected)
                {
                    shoulderBoxDisconnected = false;
                    if (NewMaximalsAvailebel != null)
                        NewMaximalsAvailebel(this.shoulderBoxStatus);
                }
                else
                    shoulderBoxDisconnected = shoulderBoxStatus == ShoulderBoxStatus.Disconnected;
            }
            else
            {
                // For other statuses the event fires only on a change from disconnected to any
                // other status; while connected, the flag just follows whether the new status is
                // Disconnected.
                if (shoulderBoxDisconnected)
                {
                    if (shoulderBoxStatus != ShoulderBoxStatus.Disconnected)
                    {
                        shoulderBoxDisconnected = false;
                        if (NewMaximalsAvailebel != null)
                            NewMaximalsAvailebel(shoulderBoxStatus);
                    }
                }
                else
                    shoulderBoxDisconnected = shoulderBoxStatus == ShoulderBoxStatus.Disconnected;
            }
        }

        /// <summary>
        /// Same pattern for the probe: NotConnected sets the flag, and the first other status after
        /// it clears the flag and raises NewMaximalsAvailebel with the last stored shoulder box
        /// status.
        /// </summary>
        private void ProbeStatusChanged(ZenveNo.GeneralHardware.Auxiliary.ProbeStatus probeStatus)
        {
            if (probeDisconnected == true)
            {
                if (probeStatus != ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.NotConnected)
                {
                    probeDisconnected = false;
                    if (NewMaximalsAvailebel!= null)
                        NewMaximalsAvailebel(this.shoulderBoxStatus);
                }
            }
            else
            {
                if (probeStatus == ZenveNo.GeneralHardware.Auxiliary.ProbeStatus.NotConnected)
                    probeDisconnected = true;
            }
        }

        /// <summary>
        /// Get the maximum output levels for every frequency and stimulus.
        /// We only use it for "ProbeCh1Ipsi" and "ContraPhone1Default" output types.
        /// </summary>
        public IEnumerable<IMaximalInfo> GetMaximal(OutputType outputType)
        {
            // One Parameters object carries each request and then its reply, which is read back
            // from the same object after SendCommand.
            Parameters parameters = new Parameters();

            // Output types other than Probe and ShoulderBox match no case, and the sequence is
            // empty.
            switch (outputType)
            {
                case OutputType.Probe:
                    if (!probeDisconnected)
                    {
                        // Probe tones
                        parameters.Write((short)MaximalOutputType.ProbeCh1Ipsi);
                        parameters.Write((short)MaximalStimulusType.PureTone);
                        // Reply words are read strictly in order; the skipped words are read only
                        // to keep the following reads aligned.
                        hardware.SendCommand(Command.GetMaxLevel, ref parameters, false);
                        parameters.ReadUInt16(); // Always zero
                        parameters.ReadUInt16(); // Always zero 
                        // Levels arrive in tenths and are divided as integers, so a raw 1057
                        // yields 105 and the tenths are dropped.
                        yield return new MaximalInfo(SignalType.PureTone, 500, parameters.ReadUInt16() / 10);
                        parameters.ReadUInt16(); // Always zero
                        yield return new MaximalInfo(SignalType.PureTone, 1000, parameters.ReadUInt16() / 10);
                        parameters.ReadUInt16(); // Always zero
                        yield return new MaximalInfo(SignalType.PureTone, 2000, parameters.ReadUInt16() / 10);
                        // Note that there is a difference between the 2000Hz and higher
                        yield return new MaximalInfo(SignalType.PureTone, 3000, parameters.ReadUInt16() / 10);
                        yield return new MaximalInfo(SignalType.PureTone, 4000, parameters.ReadUInt16() / 10);

                        // Probe nb noise
                        parameters.Clear();
                        // The buffer was cleared just above, so this request starts from empty
                        // instead of following the previous reply.
                        parameters.Write((short)MaximalOutputType.ProbeCh1Ipsi);
                        parameters.Write((short)MaximalStimulusType.NbNoise);
                        hardware.SendCommand(Command.GetMaxLevel, ref parameters, false);
                        parameters.ReadUInt16(); // Always zero
                        parameters.ReadUInt16(); // Always zero 
                        yield return new MaximalInfo(SignalType.NoiseBand, 500, parameters.ReadUInt16() / 10);
                        parameters.ReadUInt16(); // Always zero
                        yield return new MaximalInfo(SignalType.NoiseBand, 1000, parameters.ReadUInt16() / 10);
                        parameters.ReadUInt16(); // Always zero
                        yield return new MaximalInfo(SignalType.NoiseBand, 2000, parameters.ReadUInt16() / 10);
                        // Note that there is a difference between the 2000Hz and higher
                        yield return new MaximalInfo(SignalType.NoiseBand, 3000, parameters.ReadUInt16() / 10);
                        yield return new MaximalInfo(SignalType.NoiseBand, 4000, parameters.ReadUInt16() / 10);

                        // Probe WBS
                        parameters.Clear();
                        parameters.Write((short)MaximalOutputType.ProbeCh1Ipsi);
                        parameters.Write((short)MaximalStimulusType.OtherNoiseStim);
                        // This reply holds three consecutive levels, read in the order WBSpeech,
                        // WBRediNoise and WBFmSweep, each given frequency 0.
                        hardware.SendCommand(Command.GetMaxLevel, ref parameters, false);
                        yield return new MaximalInfo(SignalType.WBSpeech, 0, parameters.ReadUInt16() / 10);

                        // Probe WBR
                        yield return new MaximalInfo(SignalType.WBRediNoise, 0, parameters.ReadUInt16() / 10);
                        yield return new MaximalInfo(SignalType.WBFmSweep, 0, parameters.ReadUInt16() / 10);
                    }
                    break;
                case OutputType.ShoulderBox:
                    // The shoulder box reply layout differs from the probe's: one leading word is
                    // skipped, 250 and 500 Hz come back to back, and frequencies run up to 8000
                    // Hz.
                    if (!shoulderBoxDisconnected)
                    {
                        // Contra tones
                        parameters.Write((short)MaximalOutputType.ContraPhone1Default);
                        parameters.Write((short)MaximalStimulusType.PureTone);
                        hardware.SendCommand(Command.GetMaxLevel, ref parameters, false);
                        parameters.ReadUInt16(); // Always zero
                        yield return new MaximalInfo(SignalType.PureTone, 250, parameters.ReadUInt16() / 10);
                        yield return new MaximalInfo(SignalType.PureTone, 500, parameters.ReadUInt16() / 10);
                        parameters.ReadUInt16(); // Always zero
                        yield return new MaximalInfo(SignalType.PureTone, 1000, parameters.ReadUInt16() / 10);
                        parameters.ReadUInt16(); // Always zero
                        yield return new MaximalInfo(SignalType.PureTone, 2000, parameters.ReadUInt16() / 10);
                        // Note that there is a difference between the 2000Hz and higher
                        yield return new MaximalInfo(SignalType.PureTone, 3000, parameters.ReadUInt16() / 10);
                        yield return new MaximalInfo(SignalType.PureTone, 4000, parameters.ReadUInt16() / 10);
                        yield return new MaximalInfo(SignalType.PureTone, 6000, parameters.ReadUInt16() / 10);
                        yield return new MaximalInfo(SignalType.PureTone, 8000, parameters.ReadUInt16() / 10);

                        // Contra nb noise
                        parameters.Clear();
                        parameters.Write((short)MaximalOutputType.ContraPhone1Default);
                        parameters.Write((short)MaximalStimulusType.NbNoise);
                        hardware.SendCommand(Command.GetMaxLevel, ref parameters, false);
                        parameters.ReadUInt16(); // Always zero
                        yield return new MaximalInfo(SignalType.NoiseBand, 250, parameters.ReadUInt16() / 10);
                        yield return new MaximalInfo(SignalType.NoiseBand, 500, parameters.ReadUInt16() / 10);
                        parameters.ReadUInt16(); // Always zero
                        yield return new MaximalInfo(SignalType.NoiseBand, 1000, parameters.ReadUInt16() / 10);
                        parameters.ReadUInt16(); // Always zero
                        yield return new MaximalInfo(SignalType.NoiseBand, 2000, parameters.ReadUInt16() / 10);
                        // Note that there is a difference between the 2000Hz and higher
                        yield return new MaximalInfo(SignalType.NoiseBand, 3000, parameters.ReadUInt16() / 10);
                        yield return new MaximalInfo(SignalType.NoiseBand, 4000, parameters.ReadUInt16() / 10);
                        yield return new MaximalInfo(SignalType.NoiseBand, 6000, parameters.ReadUInt16() / 10);
                        yield return new MaximalInfo(SignalType.NoiseBand, 8000, parameters.ReadUInt16() / 10);

                        // Contra WBS
                        parameters.Clear();
                        parameters.Write((short)MaximalOutputType.ContraPhone1Default);
                        parameters.Write((short)MaximalStimulusType.OtherNoiseStim);
                        hardware.SendCommand(Command.GetMaxLevel, ref parameters, false);
                        yield return new MaximalInfo(SignalType.WBSpeech, 0, parameters.ReadUInt16() / 10);

                        // Contra WBR
                        yield return new MaximalInfo(SignalType.WBRediNoise, 0, parameters.ReadUInt16() / 10);
                        yield return new MaximalInfo(SignalType.WBFmSweep, 0, parameters.ReadUInt16() / 10);
                    }
                    break;
            }
        }


        public event NewMaximalsAvailebelDelegate NewMaximalsAvailebel;

        /// <summary>
        /// Single-bit codes written as the first request word to select the output.
        /// </summary>
        enum MaximalOutputType : int
        {
            ProbeCh1Ipsi = 0x0001,
            ContraPhone1Default = 0x0004,
            ContraPhone2 = 0x0008,
            StereoHeadsetCh1Left = 0x0010,
            StereoHeadsetCh2Right = 0x0020
        }

        /// <summary>
        /// Single-bit codes written as the second request word to select the stimulus family.
        /// </summary>
        enum MaximalStimulusType : int
        {
            PureTone = 0x0001,
            NbNoise = 0x0002,
            OtherNoiseStim = 0x0004,
            Wbr = 0x0008,
            SoundFile = 0x0010,
            ExtraStim1 = 0x0020,
            ExtraStim2 = 0x0040
        }

        private readonly TitanHardware hardware;
        private bool probeDisconnected;
        private bool shoulderBoxDisconnected;

        /// <summary>
        /// Starts as Undefined, so a probe reconnect before any shoulder box event passes Undefined
        /// to listeners.
        /// </summary>
        private ShoulderBoxStatus shoulderBoxStatus = ShoulderBoxStatus.Undefined;
    }
}
