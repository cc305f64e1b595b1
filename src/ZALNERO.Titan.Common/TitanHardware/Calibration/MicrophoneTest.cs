/*
 * Drives a microphone check that routes an input channel to an output through the SetInputToOutput
 * command. Settings are cached in fields. While the test is running, changing channel, damping,
 * gain, extended range or the -20 dB flag re-sends Start with the full set. CmBit is separate and
 * sends SetCMSwitch immediately.
 */
using ZenveNo.GeneralHardware.Impedance.Calibration;
using ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration {
    internal class MicrophoneTest : IMicrophoneTest {
        private bool isRunning;
        private int channel;
        private int inputGain;
        private int dampning;
        private int extendedRange;
        private int minus20dbInputGain;
        private IHardware hardware;

        public MicrophoneTest(IHardware hardware) {
            this.hardware = hardware;
        }

        public int Channel
	    {
	        get { return channel; }
	        set { 
                // An equal value is ignored, so no command is sent for it; the other setters
                // behave the same way.
                if (channel != value) {
                    channel = value; 
                    if (isRunning) {
                        Start();
                    }
                }
            }
	    }

        public int OutputDampning {
            get { return dampning; }
            set {
                if (dampning != value) {
                    dampning = value;
                    if (isRunning) {
                        Start();
                    }
                }
            }
        }

        public int InputGain {
            get { return inputGain; }
            set {
                if (inputGain != value) {
                    inputGain = value;
                    if (isRunning) {
                        Start();
                    }
                }
            }
        }

        public void Start() {
            Parameters parameters = new Parameters();
            // The first short, 1, turns the routing on. It is followed by channel, damping, gain,
            // extended range and the -20 dB flag, in that order.
            parameters.Write((short)1);
            parameters.Write((short)channel);
             parameters.Write((short)dampning);
            parameters.Write((short)inputGain);
            parameters.Write((short)extendedRange);
            parameters.Write((short)minus20dbInputGain);
            hardware.Communication.SendCommand((ushort)Command.SetInputToOutput, ref parameters);
            isRunning = true;
        }

        public void Stop() {
            Parameters parameters = new Parameters();
            // 0 turns the routing off. Only the first four values are sent; extended range and the
            // -20 dB flag are left out.
            parameters.Write((short)0);
            parameters.Write((short)channel);
            parameters.Write((short)dampning);
            parameters.Write((short)inputGain);
            hardware.Communication.SendCommand((ushort)Command.SetInputToOutput, ref parameters);
            isRunning = false;
        }

        public bool IsRunning() {
            return isRunning;
        }


        /// <summary>
        /// Write-only. The value goes to the device at once, whether or not the test is running,
        /// and is not stored.
        /// </summary>
        public int CmBit {
		    set { 
                Parameters parameters = new Parameters();
                parameters.Write((short)value);
                hardware.Communication.SendCommand((ushort)Command.SetCMSwitch, ref parameters);
            }
	    }

        public int ExtendedRang {
            get { return extendedRange; }
            set {
                if (extendedRange != value) {
                    extendedRange = value;
                    if (isRunning) {
                        Start();
                    }
                }
            }
        }


        /// <summary>
        /// The stored value is inverted: setting 1 stores 0, and any other value stores 1. The
        /// getter returns the stored form, so after setting 1 it reads 0.
        /// </summary>
        public int Minus20dbInputGain {
            get { return minus20dbInputGain; }
            set {
                int storedValue;
                if (value == 1) {
                    storedValue = 0;
                } else {
                    storedValue = 1;
                }
                if (minus20dbInputGain != storedValue) {
                    minus20dbInputGain = storedValue;
                    if (isRunning) {
                        Start();
                    }
                }
            }
        }

    }
}
