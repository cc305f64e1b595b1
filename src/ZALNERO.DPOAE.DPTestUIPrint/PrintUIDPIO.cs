/*
 * Fixes the input/output chart, the DPIO test type and its display name for the shared graph
 * element. The parameterless constructor serves the palette without data, and the other one loads
 * sessions; drawing, ear choice and settings come from PrintUITestGraph.
 */
using System.Collections.Generic;
using ZenveNo.DatabaseInterface;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPTestUIPrint.Properties;
using ZALNERO.DPOAE.UI.DPTestUI;

namespace ZALNERO.DPOAE.DPTestUIPrint
{
    /// <summary>
    /// The DP input/output function of one ear.
    /// </summary>
    public class PrintUIDPIO : PrintUITestGraph
    {
        public PrintUIDPIO()
            : base(new TestUIIO(), TestType.DPIO, Resources.DPIO)
        {
        }

        public PrintUIDPIO(IEnumerable<ISession> sessions)
            : base(new TestUIIO(), TestType.DPIO, Resources.DPIO, sessions)
        {
        }
    }
}
