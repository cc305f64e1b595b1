/*
 * Builds a docking host: a DockingManager placed in the content panel of a ToolStripContainer
 * inside a tab page, with floating, tabbing and side captions turned off. GetElements reports each
 * docked control's size and screen position, and GetDockingInfo returns the manager's saved layout
 * bytes. GetDisplaySize measures the usable area by docking temporary panels and clears every
 * content afterwards. Hidden contents are removed from the manager, and the public flags decide
 * whether its context menu is shown and whether it is rewritten.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Docking;

using Crownwood.DotNetMagic.Common;
using DisplayWizard.Interfaces;

namespace DisplayWizard
{
    public class DockingClass
    {
        public int count;
        public DockingManager dockingManager;
        public ImageList imageList = new ImageList();
        public int ignoreClose;
        public bool allowContextMenu;
        public bool customContextMenu;
        public Control tabControl;
        public ToolStripContainer toolStripContainer;

        public DockingClass()
        {
            toolStripContainer = new ToolStripContainer();
            toolStripContainer.Dock = DockStyle.Fill;

            tabControl = new ZenveNo.UI.TabPage();
            // The page shows the module's screen as the suite window does, in the system text
            // colour, not in the white of the wizard's dark body.
            tabControl.ForeColor = SystemColors.ControlText;
            tabControl.Controls.Add(toolStripContainer);

            // The manager docks into the container's content panel, so the tool strip panels stay
            // outside the docking area.
            dockingManager = new DockingManager(toolStripContainer.ContentPanel,VisualStyle.IDE);

            dockingManager.InsideFill = false;
            dockingManager.AllowFloating = false;
            dockingManager.AllowTabbed = false;
            dockingManager.AllowSideCaptions = false;
            dockingManager.FloatingInTaskBar = true;
            dockingManager.ContextMenu +=new DockingManager.ContextMenuHandler(OnContextMenu);
            dockingManager.ContentHidden +=new DockingManager.ContentHandler(dockingManager_ContentHidden);

        }
        public List<DockingData> GetElements()
        {
            List<DockingData> sizes = new List<DockingData>();
            for (int i = 0; i < dockingManager.Contents.Count; i++)
            {
                // Positions are screen coordinates of each control's top-left corner; DockingData
                // receives height, width, x, y in that order.
                Point p = dockingManager.Contents[i].Control.PointToScreen(new Point(0, 0));
                DockingData des = new DockingData(dockingManager.Contents[i].Control.Bounds.Height, dockingManager.Contents[i].Control.Bounds.Width, p.X, p.Y);
                // Each docked control must be a UserControl, or this cast throws.
                des.control = (UserControl)dockingManager.Contents[i].Control;
                sizes.Add(des);
            }
            return sizes;
        }
        public byte[] GetDockingInfo()
        {
            byte[] info = dockingManager.SaveConfigToArray();
            return info;
        }

        /// <summary>
        /// Measures the usable area by docking a throwaway panel and reading its size. A panel
        /// docked left spans the full height, so only its height is used. A panel docked bottom
        /// spans the full width, so only its width is used.
        /// </summary>
        public Size GetDisplaySize()
        {

            // Contents[0] is read as the probe, so this expects no other content to be present;
            // Clear afterwards removes every content either way.
            Content dockContent1 = dockingManager.Contents.Add(new Panel()); 
            dockingManager.AddContentWithState(dockContent1, State.DockLeft);
            Size value = new Size();
            value.Height = dockingManager.Contents[0].Control.Bounds.Height;
            dockingManager.Contents.Clear();
            
            Content dockContent2 = dockingManager.Contents.Add(new Panel());
            dockingManager.AddContentWithState(dockContent2, State.DockBottom);
            value.Width = dockingManager.Contents[0].Control.Bounds.Width;
            dockingManager.Contents.Clear();
            
            return value;
            
        }
        
        private void dockingManager_ContentHidden(Content hiddenContent, EventArgs cea)
        {
            // The break is needed, as removing from the collection and then continuing the foreach
            // would fail on the next step.
            foreach(Content cd in dockingManager.Contents)
                if(cd.Equals(hiddenContent))
                {
                    dockingManager.Contents.Remove(cd);
                    break;
                }
        }

        private void OnContextMenu(ContentCollection ccl, ContextMenuStrip cms, System.ComponentModel.CancelEventArgs cea)
        {
            // With the flag off the menu is cancelled; otherwise, in custom mode, the last two
            // entries are removed, "Add item" and a separator go on top, and two entries are
            // appended. The menu must hold at least two items, or RemoveAt throws.
            if (!allowContextMenu)
                cea.Cancel = true;
            else if (customContextMenu)
            {
                cms.Items.RemoveAt(cms.Items.Count - 1);
                cms.Items.RemoveAt(cms.Items.Count - 1);
                cms.Items.Insert(0, new ToolStripMenuItem("Add item"));
                cms.Items.Insert(1, new ToolStripSeparator());
                cms.Items.Add(new ToolStripMenuItem("Custom 2"));
                cms.Items.Add(new ToolStripMenuItem("Custom 3"));
            }
        }

    }
}
