using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Titan.Suite.Impedance.ImpCommon
{
    /// <summary>
    /// Fixed names and values shared by the impedance module.
    /// </summary>
    public static class ImpConstants
    {
        /// <summary>
        /// Prefix of a session name; the rest of the name is the protocol name.
        /// </summary>
        public const string sessionPreName = "Edit session : ";

        /// <summary>
        /// Name of the suite, set by the main control from the configuration; used in message
        /// titles and in the research data files.
        /// </summary>
        public static string SuiteName = "";

        // Names of the display controls. A control of a view is stored and found again by this name.
        public const string TympControlName = "TympControl";
        public const string ReflexControlName = "ReflexControl";
        public const string ReflexDecayControlName = "ReflexDecayControl";
        public const string ReflexLatencyControlName = "ReflexLatencyControl";
        public const string ETF1ControlName = "ETF1Control";
        public const string ETF2ControlName = "ETF2Control";
        public const string ETF3ControlName = "ETF3Control";
        public const string SweptProbeToneControlName = "SweptProbeControl";
        public const string CommentControlName = "CommentControl";
        public const string EntertainmentControlName = "EntertainmentControl";
        public const string WideBandAbsorbanceControlName = "WideBandAbsorbanceControl";
        public const string WideBandTympanometryControlName = "WideBandTympanometryControl";
        public const string WideBandTymp3DControlName = "WideBandTymp3DGraphControl";
        public const string WideBandTympTripleTympControlName = "WideBandTympTripleTympControl";
        public const string WideBandTympDualAbsorbanceControlName = "WideBandTympDualAbsorbanceControl";
        public const string WideBandGeneralTympControlName = "WideBandGenerelTympControl";

        /// <summary>
        /// Curve colours of the two ears: blue for the left, red for the right.
        /// </summary>
        public static readonly Color BlueGraphColor = Color.FromArgb(0, 0, 255);
        public static readonly Color ReadGraphColor = Color.FromArgb(255, 0, 0);

        /// <summary>
        /// Shows a message box titled with the suite name.
        /// </summary>
        public static DialogResult IMPMessageBox(IWin32Window owner, string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ZenveNo.UI.MessageBox.Show(owner, message, SuiteName + " - IMP", buttons, icon);
        }
    }
}
