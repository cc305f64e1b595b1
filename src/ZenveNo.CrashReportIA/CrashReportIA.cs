/*
 * Installs crash reporting once, by giving the shared CrashManager a factory that builds
 * CrashReportWindowIA views and then starting its error handling with the given version string.
 */
using ZenveNo.Services.Logging;

namespace ZenveNo.CrashReportIA {
	///This component is NOT MT-safe
	public class CrashReportIA {
		private bool enabled = false;
		public void EnableCrashReport (string suiteAndSoftwareVersion)
		{
			// Only the first call does setup; later calls, even with a different version, change
			// nothing.
			if (!enabled) {
				DoEnableCrashReport (suiteAndSoftwareVersion);
			}
			this.enabled = true;
		}
		
		
		private static void DoEnableCrashReport (string suiteAndSoftwareVersion)
		{
			CrashManager.Instance.NewReportCrashView = () => new CrashReportWindowIA ();
			CrashManager.Instance.InitializeErrorHandling (suiteAndSoftwareVersion, false);
		}
	}
}
