/*
 * Shows message boxes whose caption joins the suite name from a shared, settable configuration
 * with an " - IMP" suffix.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using ZenveNo.UI;
using Configuration;

namespace ImpConfig
{
public static class ImpConfig
{
    public static IConfiguration Configuration { get; set; }

    public static DialogResult IMPMessageBox(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
        // Configuration must be assigned before this call, because the caption reads its
        // SuiteName.
        return ZenveNo.UI.MessageBox.Show(message, Configuration.SuiteName + " - IMP", buttons, icon);
    }
}
}
