// Stand-in for the commercial docking library's docking manager (not served by any registry): docks the
// contents' controls along the edges of the container with a splitter each, offers a right-click menu and
// saves the layout as XML.
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Common;

namespace Crownwood.DotNetMagic.Docking
{
    public class DockingManager
    {
        public delegate void ContextMenuHandler(ContentCollection contents, ContextMenuStrip contextMenu, CancelEventArgs e);
        public delegate void ContentHandler(Content content, EventArgs e);

        public event ContextMenuHandler ContextMenu;
        public event ContentHandler ContentHidden;

        private readonly Control container;

        public DockingManager(Control container, VisualStyle visualStyle)
        {
            this.container = container;
            Style = visualStyle;
            Contents = new ContentCollection(this);
            container.MouseUp += container_MouseUp;
        }

        public VisualStyle Style { get; private set; }

        public ContentCollection Contents { get; private set; }

        public bool InsideFill { get; set; }
        public bool AllowFloating { get; set; }
        public bool AllowTabbed { get; set; }
        public bool AllowSideCaptions { get; set; }
        public bool FloatingInTaskBar { get; set; }

        /// <summary>
        /// Docks the content's control at the given edge, inside the windows docked before it.
        /// </summary>
        public void AddContentWithState(Content content, State state)
        {
            Undock(content);
            content.State = state;
            DockStyle dock = DockStyle.Left;
            switch (state)
            {
                case State.DockRight: dock = DockStyle.Right; break;
                case State.DockTop: dock = DockStyle.Top; break;
                case State.DockBottom: dock = DockStyle.Bottom; break;
            }
            content.Control.Dock = dock;
            content.Splitter = new Splitter();
            content.Splitter.Dock = dock;
            container.Controls.Add(content.Control);
            container.Controls.Add(content.Splitter);
            // Windows Forms docks the controls from the end of the list, so a new window goes to the
            // front to sit inside the earlier ones.
            content.Splitter.BringToFront();
            content.Control.BringToFront();
            content.Splitter.BringToFront();
        }

        internal void Undock(Content content)
        {
            if (container.Controls.Contains(content.Control))
                container.Controls.Remove(content.Control);
            if (content.Splitter != null)
            {
                container.Controls.Remove(content.Splitter);
                content.Splitter.Dispose();
                content.Splitter = null;
            }
        }

        /// <summary>
        /// The layout as XML: title, state and size of each window.
        /// </summary>
        public byte[] SaveConfigToArray()
        {
            MemoryStream stream = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartElement("DockingConfig");
                foreach (Content content in Contents)
                {
                    writer.WriteStartElement("Content");
                    writer.WriteAttributeString("Title", content.Title ?? "");
                    writer.WriteAttributeString("State", content.State.ToString());
                    writer.WriteAttributeString("Width", content.Control.Width.ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString("Height", content.Control.Height.ToString(CultureInfo.InvariantCulture));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            return stream.ToArray();
        }

        /// <summary>
        /// A right click on the docking area offers to hide a window; listeners may change or cancel
        /// the menu.
        /// </summary>
        private void container_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (Content content in Contents)
            {
                Content hidden = content;
                menu.Items.Add(new ToolStripMenuItem(content.Title, null, (s, a) => Hide(hidden)));
            }
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add(new ToolStripMenuItem("Hide all", null, (s, a) => HideAll()));

            CancelEventArgs cancel = new CancelEventArgs();
            if (ContextMenu != null)
                ContextMenu(Contents, menu, cancel);
            if (!cancel.Cancel)
                menu.Show(container, e.Location);
        }

        private void Hide(Content content)
        {
            Undock(content);
            if (ContentHidden != null)
                ContentHidden(content, EventArgs.Empty);
        }

        private void HideAll()
        {
            foreach (Content content in Contents.ToArray())
                Hide(content);
        }
    }
}
