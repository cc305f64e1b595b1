using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;
using ZenveNo.UI;

namespace DisplayWizard
{
    //A class to store a docking control and the string used to create it
    public class UserControlClass
    {
        IDockingControl userControl;
        string menuName;
        public IDockingControl UserControl { get { return userControl; } set { userControl = value; } }
        public string MenuName { get { return menuName; } set { menuName = value; } }
        public UserControlClass(IDockingControl control, string name)
        {
            userControl = control;
            menuName = name;
        }
        /// <summary>
        /// Throws if no control was given, since it reads the stored control's runtime type.
        /// </summary>
        public Type GetTypeOf() { return userControl.GetType(); }
    }

    //A class to store panels exported to an output file
    public class PanelExport
    {
        public ZenveNo.UI.TableLayoutPanel panel = new ZenveNo.UI.TableLayoutPanel();
        public List<int> associatedDisplays = new List<int>();
        public DisplayType Type = DisplayType.SingleDisplay;
        public byte[] dockingInfo;
        public List<Size> sizeList = new List<Size>();
        //This method copies the object, cloning the sub controls of the panel
        public PanelExport Copy()
        {
            PanelExport ret = new PanelExport();
            // The copy shares this list and the docking byte array with the original, so changes
            // to either show in both.
            ret.associatedDisplays = this.associatedDisplays;
            ret.dockingInfo = this.dockingInfo;
            ret.Type = this.Type;
            ret.panel.BackColor = this.panel.BackColor;
            ret.panel.Bounds = this.panel.Bounds;
            ret.panel.ClientSize = this.panel.ClientSize;
            ret.panel.Dock = this.panel.Dock;
            ret.panel.ForeColor = this.panel.ForeColor;
            ret.panel.Location = this.panel.Location;
            ret.panel.ColumnCount = this.panel.ColumnCount;
            ret.panel.RowCount = this.panel.RowCount;
            // A style object can belong to only one panel's collection, so each column and row
            // style is rebuilt from its size type and value rather than shared.
            foreach (ColumnStyle s in this.panel.ColumnStyles)
                ret.panel.ColumnStyles.Add(new ColumnStyle(s.SizeType, s.Width));
            foreach (RowStyle s in this.panel.RowStyles)
                ret.panel.RowStyles.Add(new RowStyle(s.SizeType, s.Height));

            //The set up properties of the panel are copied, but we still need to add in the sub controls
            TableLayoutControlCollection controls = this.panel.Controls;
            // Every control in the panel must implement IDockingControl, or this cast throws
            // InvalidCastException.
            foreach (IDockingControl dockingControl in controls)
            {
                // The clone is placed at the source's cell, with the same spans, so the copied
                // grid matches the original.
                TableLayoutPanelCellPosition pos = this.panel.GetCellPosition((Control)dockingControl);
                Control newControl = (Control)dockingControl.Clone();
                ret.panel.Controls.Add(newControl, pos.Column, pos.Row);
                ret.panel.SetColumnSpan(newControl, this.panel.GetColumnSpan((Control)dockingControl));
                ret.panel.SetRowSpan(newControl, this.panel.GetRowSpan((Control)dockingControl));
            }
            return ret;
        }
    }

    //Temporary strucure for storing data gathered on the ref des mapping page, used for preview generation
    public class DockingData
    {
        public int Height;
        public int Width;
        public int XPos;
        public int YPos;
        /// <summary>
        /// Not set by the constructor; stays null until assigned.
        /// </summary>
        public System.Windows.Forms.UserControl control;
        public DockingData(int height, int width, int xPos, int yPos)
        {
            Height = height;
            Width = width;
            XPos = xPos;
            YPos = yPos;
        }
    }

    //a simple class used to store in memory the selected automated tests
    //and their test type
    public class TestEntry
    {
        public string testName;
        public DWTestType testType;
    }

}
