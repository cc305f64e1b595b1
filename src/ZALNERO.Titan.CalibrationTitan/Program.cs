/*
 * Entry point: sets WinForms rendering defaults, reads service mode from the command line, runs
 * the main form until it closes, then calls AutoDispose.Cleanup.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using System.Windows.Forms;
using ZenveNo.Logic.Tools;

namespace ZALNERO.Titan.CalibrationTitan
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Set before the form is constructed, since its constructor reads the flag.
            MainForm.ServiceMode = IsServiceMode();

            Application.Run(new MainForm());

            AutoDispose.Cleanup();
        }

        private static bool IsServiceMode()
        {
            var args = Environment.GetCommandLineArgs();
            foreach (var arg in args)
            {
                // Case-insensitive after trimming '/' and '-' from both ends, so "/service",
                // "--SERVICE" and "-Service-" all match; the executable path at index 0 is checked
                // too.
                if (arg.ToLowerInvariant().Trim(new[] { '/', '-' }) == "service")
                    return true;
            }
            return false;
        }
    }
}
