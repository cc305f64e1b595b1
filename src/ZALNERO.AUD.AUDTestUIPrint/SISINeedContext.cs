/*
 * Declares three enumerations, each starting with Undefined, for symbol kind, table type and
 * display mode.
 */
using System.Windows.Forms;

namespace ZALNERO.AUD.AUDTestUIPrint
{
    public enum Symbols { Undefined, Tone, Speech }
    public enum TableType {Undefined, WR, SRT, WR_US, SRT_US }
    public enum SISImode { Undefined, Graph, Table, WRcurve }
}
