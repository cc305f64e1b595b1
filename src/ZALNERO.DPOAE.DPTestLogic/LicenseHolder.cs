/*
 * Holds one process-wide set of feature licence flags for the DPOAE test logic and answers whether
 * a test or test type may run. The flags start from built-in defaults. InitLicenseManager can
 * replace them with values read from connected hardware, and InitSimulationLicense with a fixed
 * simulation set. Both raise LicenseChangeEvent afterwards so subscribers can re-read the flags.
 * HasLicense and HasLicenseToFrequency only read the current flags together with a test's
 * settings.
 */
using System;
using System.Linq;
using System.Windows;
using ZenveNo.GeneralHardware;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZenveNo.License;
using ZenveNo.License.Enumerators;

namespace ZALNERO.DPOAE.DPTestLogic
{
	public class LicenseHolder
	{
		#region Singleton

		/// <summary>
		/// Created lazily by Instance; the constructor is private, so this is the only route to an
		/// object.
		/// </summary>
		private static LicenseHolder licenseHolder;

		#endregion

		#region Events

		/// <summary>
		/// Raised with no arguments after every initialisation call, whether or not hardware
		/// licences were actually read.
		/// </summary>
		public event LicenseChangeDelegate LicenseChangeEvent;

		#endregion

		#region Public properties

		public bool HasLicenseToPcControlled { get; private set; }
		public bool HasLicenseToViewTemplateData { get; private set; }
		public bool HasLicenseToEditTemplateData { get; private set; }
		public bool HasLicenseToImportTemplateData { get; private set; }
		public bool HasLicenseToExportTemplateData { get; private set; }
		public bool HasLicenseToViewProbeCheckData { get; private set; }
		public bool HasLicenseToViewResponse { get; private set; }
		public bool HasLicenseToEditPeakPressure { get; private set; }
		public bool HasLicenseToDpGramTest { get; private set; }
		public bool HasLicenseToDpIoTest { get; private set; }
		public bool HasLicenseToProbeCheck { get; private set; }
		public bool HasLicenseToAddTestPoint { get; private set; }
		public bool HasLicenseTo3DGraph { get; private set; }
		public bool HasLicenseToHighFrequencyRange { get; private set; }
		public bool HasLicenseToMaxNumberOfTestPoints { get; private set; }
		public bool HasLicenseToNormData { get; private set; }
		/// <summary>
		/// Because the backing field is static and InitLicenses never touches it, once set it stays
		/// true even when a later call falls back to defaults.
		/// </summary>
		public bool IsReady
		{
			get
			{
				return ready;
			}
		}

		#endregion

		#region Construction

		private LicenseHolder()
		{
			InitLicenses();
		}

		/// <summary>
		/// Creates the instance on first call and returns that same instance on every later call.
		/// </summary>
		public static LicenseHolder Instance()
		{
			return licenseHolder ?? (licenseHolder = new LicenseHolder());
		}

		#endregion

		#region event methods

		/// <summary>
		/// Extracts the license information from the hardware and stores them internally.
		/// </summary>
		/// <param name="hardware">The hardware from which the license information are extracted.</param>
		public void InitLicenseManager(IGeneralHardware hardware)
		{
			// Resets to defaults first so flags from a previously connected device do not survive
			// when the new device is null, lacks a licence interface, or is not connected.
			InitLicenses();

			if (hardware != null)
			{
				ILicense license = hardware.GetInterface<ILicense>();
                // The flags below are overwritten only when a licence interface exists and the
                // connection type is not None; otherwise the defaults remain and ready keeps its
                // previous value.
                if (license != null && hardware.ConnectionType != ConnectionType.None)
				{
					// extract all licenses from the hardware
					HasLicenseToDpGramTest = license.IsLicensedGeneral(GeneralTypes.DPOaeProduct, GeneralTypes.DPGram);
					HasLicenseToDpIoTest = license.IsLicensedGeneral(GeneralTypes.DPOaeProduct, GeneralTypes.DPIo);
					HasLicenseToProbeCheck = license.IsLicensedGeneral(GeneralTypes.DPOaeProduct, GeneralTypes.ProbeCheck);
					HasLicenseToViewTemplateData = license.IsLicensedGeneral(GeneralTypes.DPOaeProduct, GeneralTypes.ViewTemplateData);
					HasLicenseToEditTemplateData = license.IsLicensedGeneral(GeneralTypes.DPOaeProduct, GeneralTypes.EditTemplateData);
					HasLicenseToExportTemplateData = license.IsLicensedGeneral(GeneralTypes.DPOaeProduct, GeneralTypes.ExportTemplateData);
					HasLicenseToImportTemplateData = license.IsLicensedGeneral(GeneralTypes.DPOaeProduct, GeneralTypes.ImportTemplateData);
					HasLicenseToAddTestPoint = license.IsLicensedGeneral(GeneralTypes.DPOaeProduct, GeneralTypes.DefineTestPoints);
					HasLicenseToViewProbeCheckData = license.IsLicensedGeneral(GeneralTypes.DPOaeProduct,
					                                                           GeneralTypes.ViewProbeCheckData);
					HasLicenseToViewResponse = license.IsLicensedGeneral(GeneralTypes.DPOaeProduct, GeneralTypes.ViewResponse);
					HasLicenseToEditPeakPressure = license.IsLicensedGeneral(GeneralTypes.DPOaeProduct, GeneralTypes.EditPP);
					HasLicenseTo3DGraph = license.IsLicensedGeneral(GeneralTypes.DPOaeProduct, GeneralTypes.View3DGraph);
                    HasLicenseToHighFrequencyRange = license.IsLicensedGeneral(GeneralTypes.DPOaeProduct, GeneralTypes.HighFrequencyRange);
                    // This licence lifts the limit of six frequencies or levels that
                    // HasLicenseToFrequency checks.
                    HasLicenseToMaxNumberOfTestPoints = license.IsLicensedGeneral(GeneralTypes.DPOaeProduct, GeneralTypes.TestPoints20);
                    HasLicenseToPcControlled = license.IsLicensedGeneral(GeneralTypes.DPOaeProduct, GeneralTypes.PCControlled);


                    ready = true;
				}
			}

			// Raised on every path, including when no licences could be read.
			InvokeLicenseChanged();
		}

		/// <summary>
		/// Grants every feature except adding test points and marks the holder ready; it assigns
		/// each flag that the hardware read sets, so no earlier state survives.
		/// </summary>
		public void InitSimulationLicense()
		{
			HasLicenseToDpGramTest = true;
			HasLicenseToDpIoTest = true;
			HasLicenseToProbeCheck = true;
			HasLicenseToViewTemplateData = true;
			HasLicenseToEditTemplateData = true;
			HasLicenseToExportTemplateData = true;
			HasLicenseToImportTemplateData = true;
			HasLicenseToAddTestPoint = false;
			HasLicenseToViewProbeCheckData = true;
			HasLicenseToViewResponse = true;
			HasLicenseToEditPeakPressure = true;
			HasLicenseTo3DGraph = true;
            HasLicenseToMaxNumberOfTestPoints = true;
            HasLicenseToHighFrequencyRange = true;
            HasLicenseToPcControlled = true;
            ready = true;

			InvokeLicenseChanged();
		}

		/// <summary>
		/// Does nothing when no handler is attached; handlers run synchronously on the caller's
		/// thread.
		/// </summary>
		public void InvokeLicenseChanged()
		{
			if (LicenseChangeEvent != null)
			{
				LicenseChangeEvent();
			}
		}

		#endregion

		/// <summary>
		/// Only these three test types have a licence flag; any other type is reported as
		/// unlicensed.
		/// </summary>
		public bool HasLicense(TestType testType)
		{
			switch (testType)
			{
				case TestType.DPGram:
					return HasLicenseToDpGramTest;
				case TestType.DPIO:
					return HasLicenseToDpIoTest;
				case TestType.ProbeCheck:
					return HasLicenseToProbeCheck;
				default:
					return false;
			}
		}

		/**
		 * @brief Check if the user has all necessary licenses for this test.
		 * 
		 * return:
		 *   1:  no license for high frequencies 
		 *   2:  no license for max number of test points
		 *   3:  no license for both 
		 */
		public int HasLicenseToFrequency(Test test)
		{
			// Bit flags summed together, with 0 meaning fully licensed; other test types always
			// give 0. For example, a DPGram with eight frequencies, one of them above 6000, and
			// neither licence gives 1 + 2 = 3.
			int Flags = 0;
            // The comparison is strict, so a frequency of exactly 6000 needs no high-range
            // licence.
            if (test.TestType == TestType.DPGram 
                && !HasLicenseToHighFrequencyRange
                && test.GetTestSettings().CommonSettings.Frequencies.Find(f => f.Value > 6000) != null)
            {
                Flags += 1;
            }
            if (test.TestType == TestType.DPGram
                && !HasLicenseToMaxNumberOfTestPoints
                && test.GetTestSettings().CommonSettings.Frequencies.Count > 6)
            {
                Flags += 2;
            }

            // DPIO has a single frequency, and its point count is the number of levels rather than
            // frequencies.
            if (test.TestType == TestType.DPIO
                && !HasLicenseToHighFrequencyRange
                && test.GetTestSettings().CommonSettings.Frequency.Value > 6000)
            {
                Flags += 1;
            }
            if (test.TestType == TestType.DPIO
                && !HasLicenseToMaxNumberOfTestPoints
                && test.GetTestSettings().CommonSettings.Levels.Count > 6)
            {
                Flags += 2;
            }

			return Flags;
		}

		/// <summary>
		/// Refuses a DPIO or DPGram test whose type licence is missing, then any test with a
		/// nonzero frequency result, then, if requested, a peak-pressure test without that licence;
		/// ProbeCheck tests are not checked against their type flag here.
		/// </summary>
		public bool HasLicense(Test test, bool includePressure)
		{
			// check test type
			if (test.TestType == TestType.DPIO && !HasLicenseToDpIoTest)
			{
				return false;
			}

			if (test.TestType == TestType.DPGram && !HasLicenseToDpGramTest)
			{
				return false;
			}

			// check all necessary licenses for this test
			if (HasLicenseToFrequency(test) > 0)
				return false;

			if (includePressure
                && test.TestSettings.CommonSettings.DpPressureType == EarPressureType.Peak
			    && !HasLicenseToEditPeakPressure)
			{
				return false;
			}

			return true;
		}

		#region Methods

		/// <summary>
		/// Initializes all licenses so that the program can run without any license.
		/// </summary>
		private void InitLicenses()
		{
			// Without a licence, the core tests, template viewing, probe-check data, responses, PC
			// control, the high range and more than six points may run, while editing, import,
			// export, peak pressure, the 3D graph and adding test points stay off.
			HasLicenseToDpGramTest = true;
			HasLicenseToDpIoTest = true;
			HasLicenseToProbeCheck = true;
			HasLicenseToViewTemplateData = true;
			HasLicenseToEditTemplateData = false;
			HasLicenseToExportTemplateData = false;
			HasLicenseToImportTemplateData = false;
			HasLicenseToAddTestPoint = false;
			HasLicenseToViewProbeCheckData = true;
			HasLicenseToViewResponse = true;
			HasLicenseToEditPeakPressure = false;
			HasLicenseTo3DGraph = false;
			HasLicenseToPcControlled = true;
            HasLicenseToHighFrequencyRange = true;
            HasLicenseToMaxNumberOfTestPoints = true;
		}

		#endregion

        private static bool ready = false;
    }
}
