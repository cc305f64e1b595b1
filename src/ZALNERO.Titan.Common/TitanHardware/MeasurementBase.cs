using System;
using System.IO;

namespace ZALNERO.Titan.Common.TitanHardware
{
	/// <summary>
	/// Derive from this class to implement the functionality of a measurement mode.
	/// </summary>
	internal abstract class MeasurementBase : ZenveNo.GeneralHardware.IMeasurement, ZALNERO.Titan.Common.TitanHardware.Sync.ISyncMeasurement
	{
		#region Constants

		/// <summary>
		/// If bytes with this value are found in data from the hardware, this means
		/// that there is no data to interpret at this point.
		/// </summary>
		internal const short NoData = 32700;

		#endregion Constants

		#region Instance variables

		protected IHardware hardware;

		protected volatile bool running;

		/// <summary>
		/// If multiple measurements are to be synchronized to occur on the same trigger,
		/// then this field is set to true.
		/// </summary>
		protected bool syncMode;

		#endregion Instance variables

		#region Construction

		protected MeasurementBase(IHardware hardware)
		{
			this.hardware = hardware;
			running = false;
			syncMode = false;
		}

		#endregion Construction

		#region IMeasurement Members

		public bool Running
		{
			get
			{
				lock (this)
				{
					return this.running;
				}
			}
		}

		public void Start()
		{
			// The measurement registers itself before the connection check, so a throw below
			// leaves it running and registered until Stop is called.
			lock (this)
			{
				if (!running)
				{
					hardware.RunningMeasurement = this;
					running = true;
				}
			}

			if (hardware.Communication == null || !hardware.Communication.Connected)
				throw new ZenveNo.GeneralHardware.HardwareNotConnectedException();

			Start(hardware.Communication, false);
		}

		public void Stop()
		{
			Stop(hardware.Communication);
			running = false;
			// Only clears the registration if no other measurement has replaced this one in the
			// meantime.
			if (hardware.RunningMeasurement == this)
				hardware.RunningMeasurement = null;
		}

		public abstract int MeasurementId
		{
			get;
		}

		public event ZenveNo.GeneralHardware.EndMeasurementDelegate EndMeasurement;

		public abstract bool GetFeatureSupported(string name);

		public abstract System.Type GetInterfaceType { get;}

		protected abstract void Start(ZenveNo.StandardCommunication.IStandardCommunication comm, bool commandLogMode);

		#endregion IMeasurement Members

		#region IHardwareSetup Members

		public void GetHardwareSetup(ZenveNo.StandardCommunication.IStandardCommunication comm)
		{
			// Runs the start sequence in command-log mode, without the running flag or the
			// connection check of the public Start.
			Start(comm, true);
		}

		#endregion

		#region Virtual Members

		protected virtual void Stop(ZenveNo.StandardCommunication.IStandardCommunication comm)
		{
			if (comm.Connected)
			{
				ZenveNo.StandardCommunication.Parameters parameters = new ZenveNo.StandardCommunication.Parameters();
				parameters.Write((ushort)ControlCommand.Stop);
				TitanHardware.SendCommand(comm, Command.SetControlMeasurement, ref parameters);
			}
		}

		protected abstract void ProcessHardwareMeasurement(System.IO.BinaryReader reader, byte version);

		#endregion Virtual Members

		#region ISyncMeasurement

		/// <summary>
		/// Set the pump to zero absolute.
		/// </summary>
		protected void PumpToZero(ZenveNo.StandardCommunication.IStandardCommunication comm)
		{
			if (comm.Connected)
			{
				ZenveNo.StandardCommunication.Parameters parameters = new ZenveNo.StandardCommunication.Parameters();
                // The pressure value goes at offset 4 of the parameter block.
                parameters.Position = 4;
				parameters.Write((short)0);
				TitanHardware.SendCommand(comm, Command.SetTympPressureManual, ref parameters);
			}
		}

		#endregion

		#region Methods used by subclasses

		/// <summary>
		/// Called by derived classes after a measurement has completed.
		/// </summary>
		protected void MeasurementEnded(Enum errorCode)
		{
			running = false;
			if (hardware.RunningMeasurement == this)
				hardware.RunningMeasurement = null;

			if (EndMeasurement != null)
				EndMeasurement((int)(object)errorCode);
		}

		#endregion

		#region Process Measurement Method

		public virtual void ProcessHardwareData(System.IO.BinaryReader reader)
		{
			long startStreamPosition = reader.BaseStream.Position;
			// An empty remainder is normal at the end of the data and produces no call to the
			// derived class.
			if (startStreamPosition == reader.BaseStream.Length)
				//End of stream -> end of the file
				return;

			// The length counts from the start of the record, including this 2-byte field, the
			// version byte, the reason byte and the 4-byte number, so a record with no payload has
			// length 8.
			ushort length = reader.ReadUInt16();

			// Get the version
			byte version = reader.ReadByte();
			// Versions 0 to 3 are accepted; the derived class gets the version so it can parse
			// each layout.
			if (version > 3)
				throw new NotSupportedException(string.Format("The version ({0}) of the data format on the hardware is not supported by this version ({1}) of the PC software.", version, 3));

			byte responseReason = reader.ReadByte();

			// Clears bits 12 to 15 of the record's 32-bit number before use, e.g. 0x0000F123
			// becomes 0x00000123; all other bits are kept.
			int measNumber = (int)reader.ReadUInt32() & ~0x0F000;

			int measurementMode = MeasurementId;
			ProcessHardwareMeasurement(reader, version);

			long endStreamPosition = reader.BaseStream.Position;
			// The checks after the derived read keep the stream aligned on record boundaries:
			// over-reading fails the whole stream, and under-reading skips the rest, so the next
			// call starts at the next record.
			if (endStreamPosition > startStreamPosition + length)
				//The member read too many bytes from the stream
				throw new FormatException("Invalid data format.");
			else if (endStreamPosition < startStreamPosition + length)
				//The member forgot to read the complete response, advance to the end
				reader.BaseStream.Position = startStreamPosition + length;
		}

		#endregion Process Measurement Method
	}
}
