/*
 * Describes the settings of a swept probe-tone measurement on the Titan hardware: test pressure,
 * frequency range, measuring time, sweep type and resolution. Starting the measurement and
 * processing hardware data both throw NotSupportedException. The object holds and range-checks
 * settings, and reports which features the measurement supports.
 */
using System;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using System.IO;

namespace ZALNERO.Titan.Common.TitanHardware
{
	class SweptProbeToneMeasurement : MeasurementBase, ISweptProbeToneMeasurement
	{
		#region Member Variables

		private const double baseImpedance = 2.0;		// Base impedance
		private const double maxDeviation = 0.1;			// Max changing by percentage at each data

		private Random random;
		private double testPressure;
		/// <summary>
		/// Default sweep is 200 to 1000, with a measuring time of 10, a linear resolution of 5 and
		/// an octave resolution of 12.
		/// </summary>
		private int startFrequency = 200;
		private int stopFrequency = 1000;
		private int measureTime = 10;
		private SweepType sweepType;
		private int linearResolution = 5;
		private int octaveResolution = 12;

		#endregion

		#region Constructor

		public SweptProbeToneMeasurement(TitanHardware hardware)
			: base(hardware)
		{
			random = new Random((int)DateTime.Now.ToBinary());
		}

		#endregion

		#region IMeasurement member

		public override int MeasurementId
		{
			get { return (int)ZenveNo.GeneralHardware.Hardware.Measurements.SweptProbeTone; }
		}

		public override Type GetInterfaceType
		{
			get { return typeof(ISweptProbeToneMeasurement); }
		}

		/// <summary>
		/// Only StartPressure, EndPressure and SweepSpeed are reported as supported. Frequency and
		/// any unknown name give false.
		/// </summary>
		public override bool GetFeatureSupported(string name)
		{
			switch (name)
			{
				case "StartPressure": return true;
				case "EndPressure": return true;
				case "SweepSpeed": return true;
				case "Frequency": return false;
			}
			return false;
		}
		#endregion

		#region MeasurementBase overrides

		protected override void Start(ZenveNo.StandardCommunication.IStandardCommunication comm, bool commandLogMode)
		{
			throw new NotSupportedException();
		}

		protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version)
		{
			throw new NotSupportedException("ProcessHardwareData is not supported for this measurement type.");
		}

		#endregion


		#region ISweptProbeToneMeasurement Members

		/// <summary>
		/// Accepts -600 to 300 inclusive.
		/// </summary>
		public double Pressure
		{
			get { return testPressure; }
			set 
			{
				if (value < -600) throw new ArgumentOutOfRangeException();
				if (value > 300)  throw new ArgumentOutOfRangeException();
				testPressure = value;
			}
		}

		/// <summary>
		/// Both frequency setters accept 125 to 8000 inclusive and check each end on its own. A
		/// start frequency above the stop frequency is not rejected.
		/// </summary>
		public int StartFrequency
		{
			get { return startFrequency; }
			set 
			{
				if (value < 125) throw new ArgumentOutOfRangeException();
				if (value > 8000)  throw new ArgumentOutOfRangeException();
				startFrequency = value;
			}
		}

		public int StopFrequency
		{
			get { return stopFrequency; }
			set 
			{
				if (value < 125) throw new ArgumentOutOfRangeException();
				if (value > 8000)  throw new ArgumentOutOfRangeException();
				stopFrequency = value;
			}
		}

		/// <summary>
		/// MeasuringTime and both resolution setters store any value without a range check.
		/// </summary>
		public int MeasuringTime
		{
			get { return measureTime; }
			set { measureTime = value; }
		}

		public ZenveNo.GeneralHardware.Impedance.SweepType SweepType
		{
			get { return sweepType; }
			set { sweepType = value; }
		}

		public int LinearResolution
		{
			get { return linearResolution; }
			set { linearResolution = value; }
		}

		public int OctaveResolution
		{
			get { return octaveResolution; }
			set { octaveResolution = value; }
		}

		public event NewSweptProbeToneMeasurementDelegate NewMeasurement;

		public event SweptProbeToneResultDelegate SweptProbeToneResult;

		#endregion
	}
}
