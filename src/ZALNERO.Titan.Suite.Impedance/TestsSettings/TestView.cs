using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.ImpUIControlSetting;
using TableLayoutPanel = ZenveNo.UI.TableLayoutPanel;

namespace ZALNERO.Titan.Suite.Impedance.TestsSettings
{
    /// <summary>
    /// The screen layout of a test (or of the combined view of a protocol): a grid panel holding
    /// display controls. In saved settings each control is stored by its name, place and settings;
    /// a loaded view holds UIControlSettings placeholders that the main control replaces by the
    /// real controls. An empty view gets the default controls of its test.
    /// </summary>
    public class TestView
    {
        private TableLayoutPanel panel = new TableLayoutPanel();

        /// <summary>
        /// Indexes of the tests that share this view.
        /// </summary>
        public List<int> associatedTests = new List<int>();

        /// <summary>
        /// True for the combined view of a protocol.
        /// </summary>
        public bool isCombined;

        /// <summary>
        /// Layout of the docking windows, as the display wizard stores it.
        /// </summary>
        public byte[] DockingInfo { get; set; }

        public TableLayoutPanel Panel
        {
            get { return panel; }
            set { panel = value; }
        }

        public int GetNumberOfControlls()
        {
            return panel.Controls.Count;
        }

        /// <summary>
        /// Removes the controls from the panel; the controls themselves are disposed by their
        /// observers.
        /// </summary>
        public void CleanUp()
        {
            panel.Controls.Clear();
        }

        /// <summary>
        /// A copy with its own panel holding placeholders for the controls of this view.
        /// </summary>
        public TestView Clone()
        {
            XmlDocument doc = XmlHelper.CreateDocument("Clone");
            SaveToXML(doc.DocumentElement);
            TestView view = new TestView();
            view.LoadFromXML(XmlHelper.SelectSingleNode(doc.DocumentElement, "View"));
            return view;
        }

        public void SaveToXML(XmlElement parent)
        {
            XmlElement element = XmlHelper.AddElement(parent, "View");
            XmlHelper.AddElement(element, "IsCombined", XmlConvert.ToString(isCombined));
            if (DockingInfo != null)
                XmlHelper.AddElement(element, "DockingInfo", Convert.ToBase64String(DockingInfo));

            XmlElement tests = XmlHelper.AddElement(element, "AssociatedTests");
            foreach (int test in associatedTests)
                XmlHelper.AddElement(tests, "Test", test.ToString(CultureInfo.InvariantCulture));

            XmlElement rows = XmlHelper.AddElement(element, "RowStyle");
            foreach (RowStyle s in panel.RowStyles)
                XmlHelper.AddElement(rows, "Row", s.Height.ToString(CultureInfo.InvariantCulture));

            XmlElement columns = XmlHelper.AddElement(element, "ColumnStyle");
            foreach (ColumnStyle s in panel.ColumnStyles)
                XmlHelper.AddElement(columns, "Column", s.Width.ToString(CultureInfo.InvariantCulture));

            foreach (Control control in panel.Controls)
            {
                ControlSettings settings = null;
                if (control is ControlTransferInterface)
                    settings = ((ControlTransferInterface)control).GetControlSettings();
                else if (control is UIControlSettings)
                    settings = ((UIControlSettings)control).xmlControl as ControlSettings;

                TableLayoutPanelCellPosition position = panel.GetCellPosition(control);
                XmlElement item = XmlHelper.AddElement(element, "Control");
                XmlHelper.AddElement(item, "Name", control.Name);
                XmlHelper.AddElement(item, "RowPosition", position.Row.ToString(CultureInfo.InvariantCulture));
                XmlHelper.AddElement(item, "ColumnPosition", position.Column.ToString(CultureInfo.InvariantCulture));
                XmlHelper.AddElement(item, "RowSpan", panel.GetRowSpan(control).ToString(CultureInfo.InvariantCulture));
                XmlHelper.AddElement(item, "ColumnSpan", panel.GetColumnSpan(control).ToString(CultureInfo.InvariantCulture));
                if (settings != null)
                {
                    StringWriter writer = new StringWriter(CultureInfo.InvariantCulture);
                    new XmlSerializer(typeof(ControlSettings)).Serialize(writer, settings);
                    XmlHelper.AddElement(item, "ControlSettings", writer.ToString());
                }
            }
        }

        /// <summary>
        /// Fills this view from a View element: the grid and one placeholder per stored control.
        /// </summary>
        public void LoadFromXML(XmlElement element)
        {
            panel.Controls.Clear();
            panel.RowStyles.Clear();
            panel.ColumnStyles.Clear();
            associatedTests.Clear();
            if (element == null)
                return;

            isCombined = XmlHelper.ReadValue(element, "IsCombined", false);
            string docking = XmlHelper.ReadValue(element, "DockingInfo", "");
            DockingInfo = docking != "" ? Convert.FromBase64String(docking) : null;

            foreach (XmlElement test in XmlHelper.SelectNodes(element, "AssociatedTests/Test"))
                associatedTests.Add(XmlConvert.ToInt32(test.InnerText));

            foreach (XmlElement row in XmlHelper.SelectNodes(element, "RowStyle/Row"))
                panel.RowStyles.Add(new RowStyle(SizeType.Percent, (float)XmlConvert.ToDouble(row.InnerText)));
            panel.RowCount = panel.RowStyles.Count;

            foreach (XmlElement column in XmlHelper.SelectNodes(element, "ColumnStyle/Column"))
                panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, (float)XmlConvert.ToDouble(column.InnerText)));
            panel.ColumnCount = panel.ColumnStyles.Count;

            foreach (XmlElement item in XmlHelper.SelectNodes(element, "Control"))
            {
                UIControlSettings placeholder = new UIControlSettings();
                placeholder.Name = XmlHelper.ReadValue(item, "Name", "");
                string settings = XmlHelper.ReadValue(item, "ControlSettings", "");
                if (settings != "")
                    placeholder.xmlControl = new XmlSerializer(typeof(ControlSettings)).Deserialize(new StringReader(settings));

                panel.Controls.Add(placeholder, XmlHelper.ReadValue(item, "ColumnPosition", 0), XmlHelper.ReadValue(item, "RowPosition", 0));
                panel.SetRowSpan(placeholder, XmlHelper.ReadValue(item, "RowSpan", 1));
                panel.SetColumnSpan(placeholder, XmlHelper.ReadValue(item, "ColumnSpan", 1));
            }
        }
    }
}
