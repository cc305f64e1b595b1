using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using ZenveNo.Logic.Tools;

namespace ZenveNo.Services.Logging
{
    /// <summary>
    /// The program's crash handling: an exception that nothing else catches is written as a crash
    /// report (the program and its version, the time, the exception) to the trace and shown in the
    /// crash view the program provides; then the program ends, unless it asked to go on.
    /// </summary>
    public sealed class CrashManager
    {
        private static readonly CrashManager instance = new CrashManager();

        private string suiteAndSoftwareVersion;
        private bool continueAfterCrash;
        private bool initialized;

        private CrashManager()
        {
        }

        public static CrashManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Creates the window (a WPF window) that shows a crash report; it is only created when a
        /// crash happens.
        /// </summary>
        public Func<object> NewReportCrashView { get; set; }

        /// <summary>
        /// Catches the exceptions of the user interface thread and of every other thread from now
        /// on; the reports name the given program and version.
        /// </summary>
        public void InitializeErrorHandling(string suiteAndSoftwareVersion, bool continueAfterCrash)
        {
            this.suiteAndSoftwareVersion = suiteAndSoftwareVersion;
            this.continueAfterCrash = continueAfterCrash;
            if (initialized)
                return;
            initialized = true;
            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ReportCrash(e.Exception);
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ReportCrash(e.ExceptionObject as Exception);
        }

        private void ReportCrash(Exception exception)
        {
            string report = suiteAndSoftwareVersion + Environment.NewLine + DateTime.Now + Environment.NewLine +
                (exception == null ? "" : ErrorLogger.GetError(exception));
            Trace.WriteLine("Crash report: " + report);
            try
            {
                if (NewReportCrashView != null)
                    ShowReport(report);
            }
            catch (System.IO.FileNotFoundException)
            {
                // Where WPF is missing (under Mono) the report stays in the trace.
            }
            finally
            {
                if (!continueAfterCrash)
                    Environment.Exit(1);
            }
        }

        /// <summary>
        /// Kept apart, so that the WPF window types are only loaded when a report is shown.
        /// </summary>
        private void ShowReport(string report)
        {
            System.Windows.Window view = (System.Windows.Window)NewReportCrashView();
            view.Title = suiteAndSoftwareVersion;
            view.Content = report;
            view.ShowDialog();
        }
    }
}
