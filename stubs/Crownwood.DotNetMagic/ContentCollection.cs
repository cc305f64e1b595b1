// Stand-in for the commercial docking library's list of docked windows (not served by any registry).
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Crownwood.DotNetMagic.Docking
{
    public class ContentCollection : IEnumerable
    {
        private readonly List<Content> contents = new List<Content>();
        private readonly DockingManager manager;

        internal ContentCollection(DockingManager manager)
        {
            this.manager = manager;
        }

        public int Count
        {
            get { return contents.Count; }
        }

        public Content this[int index]
        {
            get { return contents[index]; }
        }

        /// <summary>
        /// A new content for the control; it is shown once it is docked.
        /// </summary>
        public Content Add(Control control)
        {
            Content content = new Content(control);
            contents.Add(content);
            return content;
        }

        /// <summary>
        /// Takes the content's control out of the docking area.
        /// </summary>
        public void Remove(Content content)
        {
            if (contents.Remove(content))
                manager.Undock(content);
        }

        public void Clear()
        {
            foreach (Content content in ToArray())
                Remove(content);
        }

        internal Content[] ToArray()
        {
            return contents.ToArray();
        }

        public IEnumerator GetEnumerator()
        {
            return contents.GetEnumerator();
        }
    }
}
