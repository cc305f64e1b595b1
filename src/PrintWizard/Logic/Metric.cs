/*
 * Defines two measurement units as an enumeration, with Inches as the default value zero and
 * Millimeters as one.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace ZenveNo.PrintWizard.Logic
{
    //--------------------------------------------------------------------------
    // Some types
    //--------------------------------------------------------------------------
    public enum Metric
    {
        Inches,
        Millimeters,
    }
}
