using System.Drawing;

namespace ZALNERO.Titan.SuiteControls
{
    /// <summary>
    /// One session of a session list: its text, whether it is ticked (shown as an overlay), can be
    /// ticked, and is selected. Tag holds the session's position in the list.
    /// </summary>
    public class SessionListItem
    {
        public SessionListItem(string text)
        {
            Text = text;
            Enable = true;
            ForeColor = Color.Black;
        }

        public string Text { get; set; }

        public bool Checked { get; set; }

        /// <summary>
        /// Whether the item can be ticked.
        /// </summary>
        public bool Enable { get; set; }

        public bool Selected { get; set; }

        public Color ForeColor { get; set; }

        public object Tag { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
