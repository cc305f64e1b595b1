using System.Windows;

namespace ZenveNo.CrashReportIA {
	///<summary>
	/// Interaction logic for CrashReportWindowIA.xaml
	///</summary>
	
	///This view is not MT-safe.
	public partial class CrashReportWindowIA : Window {
		#region Constructor

		/// <summary>
		/// Each call of the crash view factory creates a new window.
		/// </summary>
		public CrashReportWindowIA ()
		{
			InitializeComponent ();
		}

		#endregion

	}
	
}
