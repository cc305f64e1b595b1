/*
 * Resolves hardware features for callers by the interface type they ask for. GetInterface hands
 * back helpers created once in the constructor: known setup and status types are matched directly,
 * and other types go to a per-module factory chosen by the type's namespace prefix.
 * CreateMeasurement works the same way for measurements but builds a new calibration or test
 * object on every call. All helpers receive this instance and reach the communication link and
 * calibration manager through it. RunningMeasurement guards the single measurement slot with a
 * lock, so a new measurement cannot be installed while the old one still reports Running.
 */
using System;

using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.ABRIS;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.HardwareCalibration;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using ZenveNo.GeneralHardware.OAE;
using ZALNERO.Titan.Common.TitanHardware.Calibration;
using ZALNERO.Titan.Common.TitanHardware.ABRIS;
using ZALNERO.Titan.Common.TitanHardware.Auxiliary;
using ZALNERO.Titan.Common.TitanHardware.Impedance;
using ZALNERO.Titan.Common.TitanHardware.Oae;
using ZenveNo.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware.TEOAE;
using ZenveNo.License;

namespace ZALNERO.Titan.Common.TitanHardware
{
    internal abstract class GenericHardware : IHardware
	{
		protected IStandardCommunication comm;
		protected IMeasurement runningMeasurement;

        protected CalibrationManager calibrationManager;
		protected LedControl ledControl;
		protected SaveDisplay saveDisplay;
        protected License license;
		private readonly ISerialNumber serialNumber;
		private IMeasurementFactory abrisFactory;
		private IMeasurementFactory impedanceFactory;
        private IMeasurementFactory oaeFactory;
        private IMeasurementFactory teoaeFactory;
	
        /// <summary>
        /// Each helper receives this object while the base constructor is still running, before any
        /// derived-class constructor body runs. Their constructors therefore should not depend on
        /// state that a subclass sets up.
        /// </summary>
        public GenericHardware()
		{
			abrisFactory = new ZALNERO.Titan.Common.TitanHardware.ABRIS.MeasurementFactory(this);
			impedanceFactory = new ZALNERO.Titan.Common.TitanHardware.Impedance.MeasurementFactory(this);
            oaeFactory = new ZALNERO.Titan.Common.TitanHardware.Oae.MeasurementFactory(this);
            teoaeFactory = new ZALNERO.Titan.Common.TitanHardware.TEOAE.MeasurementFactory(this);
            
            calibrationManager = new CalibrationManager(this);
			ledControl = new LedControl(this);
			saveDisplay = new ZALNERO.Titan.Common.TitanHardware.Calibration.SaveDisplay(this);
            license = new License();
            serialNumber = new SerialNumber(this);
		}

		/// <summary>
		/// Exact type matches are tested before the namespace-prefix branches, and the order
		/// matters. IAbrisSetup and IDpoaeSetup live under the ABRIS and OAE namespaces and would
		/// otherwise be handed to a module factory. A type that matches nothing yields default(T),
		/// which is null for interfaces.
		/// </summary>
		public virtual T GetInterface<T>()
		{
			Type tT = typeof(T);
			if (tT == typeof(ICalibrationManager))
			{
				return (T)(object)calibrationManager;
			}
			else if (tT == typeof(ILedControl))
			{
				return (T)(object)ledControl;
			}
            else if (tT == typeof(ZenveNo.GeneralHardware.Common.Calibration.ICalibrationSetup))
			{
				return (T)(object)calibrationManager.CalibrationSetup;
			}
            else if (tT == typeof(IImpedanceSetup))
			{
				return (T)(object)calibrationManager.CalibrationSetup.ImpedanceSetup;
			}
            else if (tT == typeof(ZenveNo.GeneralHardware.ABRIS.Calibration.IAbrisSetup))
            {
                return (T)(object)calibrationManager.CalibrationSetup.AbrisSetup;
            }
            else if (tT == typeof(ZenveNo.GeneralHardware.OAE.Calibration.IDpoaeSetup))
            {
                return (T)(object)calibrationManager.CalibrationSetup.DpoaeSetup;
            }
			else if (tT == typeof(IProbeShoulderBoxStatus))
			{
				// This is the same object as the ICalibrationSetup result, seen through its probe
				// and shoulder-box status interface.
				return (T)(object)calibrationManager.CalibrationSetup;
			}
			else if (tT == typeof(ISaveDisplay))
			{
                return (T)(object)saveDisplay;
			}
            else if (tT == typeof(ZenveNo.License.ILicense)) 
            {
                return (T)(object)license;
            }
            else if (typeof(T) == typeof(ISerialNumber))
            {
                return (T)(object)serialNumber;
            }
			else if (tT.FullName.StartsWith("ZenveNo.GeneralHardware.ABRIS"))
			{
                if (abrisFactory != null)
                {
                    return abrisFactory.GetInterface<T>();
                }
			}
			else if (tT.FullName.StartsWith("ZenveNo.GeneralHardware.Impedance"))
			{
                if (impedanceFactory != null)
                {
                    return impedanceFactory.GetInterface<T>();
                }
			}
            else if (tT.FullName.StartsWith("ZenveNo.GeneralHardware.OAE"))
            {
                if (oaeFactory != null)
                {
                    return oaeFactory.GetInterface<T>();
                }
            }

			return default(T);
		}

		/// <summary>
		/// Calibration and test interfaces get a new instance on every call rather than a shared
		/// one. Other types go to a factory picked by namespace, and unknown types return
		/// default(T).
		/// </summary>
		public virtual T CreateMeasurement<T>()
		{
			Type tT = typeof(T);
            if (tT == typeof(IOutputCalibration))
            {
                return (T)(object)new OutputCalibration(this);
            }
            else if (tT == typeof(IPressureCalibration))
            {
                return (T)(object)new PressureCalibration(this);
            }
            else if (tT == typeof(IVolumeCalibration))
            {
                return (T)(object)new VolumeCalibration(this);
            }
            else if (tT == typeof(IVolumeTest))
            {
                return (T)(object)new VolumeTest(this);
            }
            else if (tT == typeof(IPressureTest))
            {
                return (T)(object)new PressureTest(this);
            }
            
            IMeasurementFactory factory = GetFactory(tT.FullName);
            if (factory != null)
            {
                return factory.CreateMeasurement<T>();
            }

			return default(T);
		}

		#region IHardware Members

		public IStandardCommunication Communication
		{
			get
			{
				return comm;
			}
			set
			{
				comm = value;
			}
		}

		/// <summary>
		/// Reports false instead of throwing while no communication link has been assigned.
		/// </summary>
		public bool Connected
		{
			get
			{
				if (comm == null)
					return false;
				return comm.Connected;
			}
		}

		/// <summary>
		/// Only a measurement that still reports Running is exposed; once it stops, the getter
		/// returns null even though the field still holds it.
		/// </summary>
		public IMeasurement RunningMeasurement
		{
			get
			{
				lock (this)
				{
					if (runningMeasurement != null && runningMeasurement.Running)
					{
						return runningMeasurement;
					}
					return null;
				}
			}

			set
			{
				lock (this)
				{
					// Replacing or clearing the slot is refused with MeasurementRunningException
					// while the current measurement is running, but a finished one can be
					// overwritten. The lock keeps this check and the assignment atomic with
					// respect to the getter.
					if (runningMeasurement != null && runningMeasurement.Running) { throw new MeasurementRunningException(); }
					runningMeasurement = value;
				}
			}
		}

		public IProbeShoulderBoxStatus ProbeShoulderBoxStatus
		{
			get
			{
				return calibrationManager.CalibrationSetup;
			}
		}

        /// <summary>
        /// Get actual Calibration Setup to preform some checks like missing calibration
        /// </summary>
        public CalibrationSetup CalibrationSetup
        {
            get { return calibrationManager.CalibrationSetup; }
        }
        #endregion

        /// <summary>
        /// Maps a full type name to a module factory by namespace prefix. It returns null when
        /// nothing matches, so CreateMeasurement falls back to default(T).
        /// </summary>
        private IMeasurementFactory GetFactory(string typeName)
        {
            if (typeName.StartsWith("ZenveNo.GeneralHardware.ABRIS"))
            {
                return abrisFactory;
            }
            else if (typeName.StartsWith("ZenveNo.GeneralHardware.Impedance"))
            {
                return impedanceFactory;
            }
            if (typeName.StartsWith("ZenveNo.GeneralHardware.TEOAE"))
            {
                return teoaeFactory;
            }
            else if (typeName.StartsWith("ZenveNo.GeneralHardware.OAE"))
            {
                return oaeFactory;
            }

            return null;
        }
    }
}
