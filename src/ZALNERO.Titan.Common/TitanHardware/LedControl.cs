using System;
using System.Drawing;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware.Auxiliary;

namespace ZALNERO.Titan.Common.TitanHardware
{
	/// <summary>
	/// Exposes one LED group and one single diode; all colour and flash settings go to the device
	/// as a single SetProbeLed command.
	/// </summary>
	internal class LedControl : ILedControl
	{
		private readonly IHardware hardware;
		private readonly ILedGroup dratelioLedGroup;

		public LedControl(IHardware hardware)
		{
			this.hardware = hardware;
			this.dratelioLedGroup = new DratelioLedGroup(hardware);
		}

		public int GroupCount
		{
			get
			{
				return 1;
			}
		}

		public System.Collections.Generic.IEnumerable<int> SingleDiodeIndexes
		{
			get
			{
				yield return 0;
			}

		}

		/// <summary>
		/// Only index 0 is backed by a group; any other index returns null rather than throwing.
		/// </summary>
		public ILedGroup this[int index]
		{
			get
			{
				switch (index)
				{
					case 0:
						return this.dratelioLedGroup;
					default:
						return null;
				}
			}
		}

		public int SingleDiodeCount
		{
			get
			{
				return 1;
			}
		}

		public void SetSingleDiode(int index, bool value)
		{
			throw new NotSupportedException();
		}

		public void SetSingleDiode(int index, LedState value)
		{
			// Colour code 0 names no colour, so the diode keeps its current colour.
			this.SetSingleColoredDiode(index, value, 0);
		}

		public void SetSingleColoredDiode(int index, LedState value, int colorCode)
		{
			DiodeColor color = GetHardwareColor(value, colorCode);
			// Any state other than Flashing, including Off, is sent as non-flashing.
			DiodeState flashingState = value == LedState.Flashing ? DiodeState.Flashing : DiodeState.NonFlasing;

			// This command can be run before talking to the device, which leads to
			// an exception in the communication interface. The command is ignored
			// if we are not able to communicate with the device.
			Parameters par = new Parameters();
			// The device reads the flashing state first and the colour second, both as 16-bit
			// values.
			par.Write((short)flashingState);
			par.Write((short)color);
			try
			{
				this.hardware.Communication.SendCommand((ushort)Command.SetProbeLed, ref par);
			}
			catch (DeviceNotFoundException)
			{
			}
		}

		public short Intensity
		{
			get
			{
				throw new NotSupportedException("The method or operation is not implemented.");
			}
			set
			{
				throw new NotSupportedException("The method or operation is not implemented.");
			}
		}

		public short FlashRate
		{
			get
			{
				throw new NotSupportedException("The method or operation is not implemented.");
			}
			set
			{
				throw new NotSupportedException("The method or operation is not implemented.");
			}
		}

		public void Clear()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// These ARGB values are the only colours GetHardwareColor accepts; code 0 names none.
		/// </summary>
		public System.Collections.Generic.IEnumerable<int> SupportedColors
		{
			get
			{
				yield return Color.Black.ToArgb();
				yield return Color.Green.ToArgb();
				yield return Color.Orange.ToArgb();
				yield return Color.Yellow.ToArgb();
				yield return Color.Blue.ToArgb();
				yield return Color.Cyan.ToArgb();
				yield return Color.Violet.ToArgb();
				yield return Color.White.ToArgb();
			}
		}

		private static DiodeColor GetHardwareColor(LedState value, int colorCode)
		{
			// Off wins over any colour code, so switching off never depends on the colour passed.
			if (value == LedState.Off || colorCode == Color.Black.ToArgb())
			{
				return DiodeColor.Off;
			}
			if (colorCode == 0)
			{
				return DiodeColor.CurrentColor;
			}
			if (colorCode == Color.Green.ToArgb())
			{
				return DiodeColor.Green;
			}
			if (colorCode == Color.Blue.ToArgb())
			{
				return DiodeColor.Blue;
			}
			if (colorCode == Color.Orange.ToArgb())
			{
				return DiodeColor.Orange;
			}
			if (colorCode == Color.Cyan.ToArgb())
			{
				return DiodeColor.Cyan;
			}
			if (colorCode == Color.Violet.ToArgb())
			{
				return DiodeColor.Violet;
			}
			if (colorCode == Color.White.ToArgb())
			{
				return DiodeColor.White;
			}
			if (colorCode == Color.Yellow.ToArgb())
			{
				return DiodeColor.Yellow;
			}

			// Any other colour code outside SupportedColors ends here.
			throw new NotSupportedException();
		}
	}
}
