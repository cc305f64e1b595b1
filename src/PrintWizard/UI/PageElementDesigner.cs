/*
 * Gives page elements their design-time behaviour. It pauses an unlocked element while the left
 * button is held, keeps locked elements from being moved or resized, and draws a lock icon on
 * them. It also refuses to nest one element in another and builds a context menu from the
 * element's print types, whose items switch the element's PrintType.
 */
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ZenveNo.PrintWizard.Data;
using ZenveNo.PrintWizard.Properties;

namespace ZenveNo.PrintWizard.UI
{
    public class PageElementDesigner : ControlDesigner
    {
        #region Windows.API

        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;
        private const int WM_MOUSEMOVE = 0x0200;

        #endregion
        #region context menu
        private ContextMenuStrip contextMenu;
        /// <summary>
        /// Looks up the print type by the clicked item's Name, which CreateContextMenu sets from
        /// the type's Name, and marks the element dirty only when its PrintSettings text changed.
        /// </summary>
        private void toolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (Component is PageElement)
            {
                IPrintable element = (Component as PageElement).Element;
                string oldPrintSettings = element.PrintSettings;
                element.PrintType = element.GetPrintTypes[(sender as ToolStripItem).Name];
                if (oldPrintSettings != element.PrintSettings) (Component as PageElement).IsDirty = true;
                (Component as PageElement).Invalidate(true);
            }
        }
        #endregion

        /// <summary>
        /// Stop editing while mouse is down
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Locked elements skip this switch; every message still reaches the base designer.
            if (!(Component as PageElement).Locked)
                switch (m.Msg)
                {
                    case WM_LBUTTONDOWN:
                        (Component as PageElement).Suspend = true;
                        (Component as PageElement).Invalidate();
                        break;
                    case WM_LBUTTONUP:
                        (Component as PageElement).Suspend = false;
                        (Component as PageElement).Invalidate();
                        break;
                    // During a move, Suspend is true only while WParam is exactly 1, and the
                    // element repaints on each move.
                    case WM_MOUSEMOVE:
                        (Component as PageElement).Suspend = (m.WParam == new System.IntPtr(1));
                        (Component as PageElement).Invalidate();
                        break;
                    default:
                        break;
                }
            base.WndProc(ref m);
        }

        /// <summary>
        /// An element cannot be placed inside another element; any other parent is accepted.
        /// </summary>
        public override bool CanBeParentedTo(IDesigner parent)
        {
            return parent.Component is PageElement ? false : true;
        }

        public override SelectionRules SelectionRules
        {
            get
            {
                SelectionRules rules = base.SelectionRules;

                // Locked replaces the base rules entirely, so a locked element cannot be moved or
                // resized.
                if (Component is PageElement && (Component as PageElement).Locked)
                    rules = SelectionRules.Locked;

                return rules;
            }
        }

        protected override void OnPaintAdornments(PaintEventArgs pe)
        {
            base.OnPaintAdornments(pe);
            if (Component is PageElement && ((PageElement)Component).Locked)
                PaintLock(pe.Graphics);
        }

        /// <summary>
        /// The menu is rebuilt on every request and attached to the element as its
        /// ContextMenuStrip.
        /// </summary>
        protected override void OnContextMenu(int x, int y)
        {
            base.OnContextMenu(x, y);
            CreateContextMenu();
            if (this.contextMenu != null)
                this.contextMenu.Show(x, y);
        }

        private void PaintLock(Graphics g)
        {
            int xStart = Resources.Lock_24x24.Width;
            int yStart = Resources.Lock_24x24.Height;

            // Centres the icon: on a 100 × 50 control with a 24 × 24 icon it is drawn at (38, 13).
            int xOffset = ((Control.Width/2 - xStart/2));
            int yOffset = ((Control.Height/2 - yStart/2));
            g.DrawImageUnscaled(Resources.Lock_24x24, xOffset, yOffset);
        }

        private void CreateContextMenu()
        {
            if (Component is PageElement)
            {
                IPrintable element = (Component as PageElement).Element;
                if (element != null)
                {
                    this.contextMenu = new ContextMenuStrip();
                    ToolStripItem item;
                    // Default print types get no menu item.
                    foreach (PageElementType type in element.GetPrintTypes)
                        if (!type.IsDefault)
                        {
                            item = this.contextMenu.Items.Add(type.DisplayName);
                            item.Click += new System.EventHandler(this.toolStripMenuItem_Click);
                            item.Image = type.Image;
                            item.Name = type.Name;
                        }
                    (Component as PageElement).ContextMenuStrip = this.contextMenu;
                }
            }
        }
    }
}
