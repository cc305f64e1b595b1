/*
 * Connects the Titan device's buttons to events and keeps the device's three function-key labels
 * in step with the F1–F3 text settings. Connect registers a receiver for KeyPressed events, which
 * reads a button code and raises either the matching F-key event with its current label or the ear
 * event with left or right. Each text setter stores its value and resends all three labels with
 * SetFKeyText when the hardware is connected. DisConnect sends three zero bytes with the same
 * command.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Impedance {
	using System;
	using System.IO;
	using ZenveNo.GeneralHardware;
	using ZenveNo.GeneralHardware.Impedance;
    using ZenveNo.StandardCommunication;

    internal class TitanButtons : ITitanButtons {

        /// <summary>
        /// Sends the labels held at construction, the enums' default values, to the device at once
        /// if it is connected.
        /// </summary>
        public TitanButtons(TitanHardware hardware) {
            this.hardware = hardware;
            UpdateText();
		}

        public event TitanButtonEarSidePushedDelegate TitanButtonEarChanged;
        public event TitanF1ButtonPushedDelegate TitanF1ButtonPushed;
        public event TitanF2ButtonPushedDelegate TitanF2ButtonPushed;
        public event TitanF3ButtonPushedDelegate TitanF3ButtonPushed;

		public void Connect() {
            hardware.Communication.SetEventReceiver((ushort)Events.KeyPressed, Event_ShoulderBoxButtonPushed);
		}

        /// <summary>
        /// Reads one UInt16 button code. 64, 1 and 4 raise F1, F2 and F3 with the label last set,
        /// 16 and 32 raise the ear event with Left and Right, and any other code is ignored. An
        /// event with no subscribers is skipped.
        /// </summary>
        private void Event_ShoulderBoxButtonPushed(ushort command, Parameters parameters, Stream data, int dataLength) {
			ushort whichButton = parameters.ReadUInt16();
			if((whichButton == 64) && (TitanF1ButtonPushed != null)) {
				TitanF1ButtonPushed(f1Text);
			}
			if((whichButton == 1) && (TitanF2ButtonPushed != null)) {
				TitanF2ButtonPushed(f2Text);
			}
			if((whichButton == 4) && (TitanF3ButtonPushed != null)) {
				TitanF3ButtonPushed(f3Text);
			}
			if((whichButton == 16) && (TitanButtonEarChanged != null)) {
				TitanButtonEarChanged(Ear.Left);
			}			
			if((whichButton == 32) && (TitanButtonEarChanged != null)) {
				TitanButtonEarChanged(Ear.Right);
			}
		}

		public void DisConnect() {
			Parameters parameters = new Parameters();
			parameters.Write((byte)0);
			parameters.Write((byte)0);
			parameters.Write((byte)0);
            if(hardware.Connected) {
                TitanHardware.SendCommand(hardware.Communication, Command.SetFKeyText, ref parameters);
            }
		}

		/// <summary>
		/// Writes the labels as one byte each in F1, F2, F3 order. A TimeoutException from the send
		/// is swallowed, so the constructor and the setters do not throw when the device does not
		/// answer in time.
		/// </summary>
		private void UpdateText() {
			Parameters parameters = new Parameters();
            parameters.Write((byte)f1Text);
            parameters.Write((byte)f2Text);
            parameters.Write((byte)f3Text);
			try {
                if(hardware.Connected) {
                    TitanHardware.SendCommand(hardware.Communication, Command.SetFKeyText, ref parameters);
                }
			} catch(TimeoutException) {}
		}

        public TitanF1Text F1Text {
            set {
                f1Text = value;
                UpdateText();
            }
        }

        public TitanF2Text F2Text {
            set {
                f2Text = value;
                UpdateText();
            }
        }

        public TitanF3Text F3Text {
            set {
                f3Text = value;
                UpdateText();
            }
        }

        private TitanHardware hardware;
        private TitanF1Text f1Text;
        private TitanF2Text f2Text;
        private TitanF3Text f3Text;
    }
}
