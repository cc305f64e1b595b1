/*
 * Fixes the DP-gram chart, its test type and its display name for the shared graph element. The
 * parameterless constructor serves the palette without data, and the other one loads sessions;
 * drawing, ear choice and settings come from PrintUITestGraph.
 */
using System.Collections.Generic;
using ZenveNo.DatabaseInterface;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPTestUIPrint.Properties;
using ZALNERO.DPOAE.UI.DPTestUI;

namespace ZALNERO.DPOAE.DPTestUIPrint
{
    /// <summary>
    /// The DP-gram of one ear.
    /// </summary>
    public class PrintUIDPGram : PrintUITestGraph
    {
        public PrintUIDPGram()
            : base(new TestUIGram(), TestType.DPGram, Resources.DPGram)
        {
        }

        public PrintUIDPGram(IEnumerable<ISession> sessions)
            : base(new TestUIGram(), TestType.DPGram, Resources.DPGram, sessions)
        {
        }
    }
}
