using System.Drawing;
using ZALNERO.DPOAE.Data.DPTestData;

namespace ZALNERO.DPOAE.DPMainUI
{
    /// <summary>
    /// A stored session shown as an overlay: its place in the session list and its colour.
    /// </summary>
    public class PrintSession
    {
        public Session session;
        public int index;
        public Color color;

        public PrintSession(Session session, int index, Color color)
        {
            this.session = session;
            this.index = index;
            this.color = color;
        }
    }
}
