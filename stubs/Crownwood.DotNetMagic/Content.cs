// Stand-in for the commercial docking library's docked window (not served by any registry): the control and its docking state.
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Docking
{
    public class Content
    {
        internal Content(Control control)
        {
            Control = control;
            Title = control.Text;
        }

        public Control Control { get; private set; }

        public string Title { get; set; }

        internal State State { get; set; }

        /// <summary>
        /// The splitter that resizes the docked control; null while the content is not docked.
        /// </summary>
        internal Splitter Splitter { get; set; }
    }
}
