/*
 * Converts a view's layout to XML and back. IViewToXml writes a View element holding references to
 * the view's tests, the row heights, the column widths and, for each control in the panel, its
 * test type, cell, spans and own settings. XmlToIView reads that same structure back, using the
 * three factories to create the view, its tests and its items. The element names written by one
 * method are the names the other looks up, so the two must be changed together.
 */
using System;
using System.Linq;
using System.Xml;
using DisplayWizard.Interfaces;
using System.Windows.Forms;
using ZenveNo.XmlTools;
using System.Globalization;

namespace DisplayWizard
{
    public static class IViewXmlConverter
    {
        /// <summary>
        /// Saves IView to xml.
        /// </summary>
        /// <param name="view">IView to save</param>
        /// <param name="parent">XmlElement parent of this view</param>
        public static void IViewToXml(IView view, XmlElement parent)
        {
            // XmlToIView only accepts an element named "View", so this name must match the check
            // there.
            XmlElement element = XmlHelper.AddElement(parent, "View");
            // save refrence to assosiated tests!
            XmlElement assotest = XmlHelper.AddElement(element, "AssosiatedTests");
            // Each test writes its own reference here; XmlToIView hands each child back to the
            // test factory in the same order.
            foreach (ITest test in view.AssosiatedTest())
            {
                test.RefrenceToXml(assotest);
            }

            XmlElement row = XmlHelper.AddElement(element, "RowStyle");
            foreach (RowStyle s in view.Panel.RowStyles)
            {
                // Invariant culture keeps the decimal point fixed, so a height of 33.5 is not
                // written as "33,5" on other locales and the invariant parse on load still reads
                // it.
                XmlHelper.AddElement(row, "Row", s.Height.ToString(CultureInfo.InvariantCulture));
            }

            XmlElement col = XmlHelper.AddElement(element, "ColumnStyle");
            foreach (ColumnStyle s in view.Panel.ColumnStyles)
            {
                XmlHelper.AddElement(col, "Column", s.Width.ToString(CultureInfo.InvariantCulture));
            }

            // The foreach casts every panel control to IItem, so a control that does not implement
            // it throws InvalidCastException here.
            foreach (IItem item in view.Panel.Controls)
            {
                // saving of item
                XmlElement itemXml = XmlHelper.AddElement(element, "Item");
                // The enum name is stored; XmlToIView turns it back with Enum.Parse on its type
                // argument T.
                XmlHelper.AddElement(itemXml, "TestType", item.TestType.ToString());
                XmlHelper.AddElement(itemXml, "RowPosition", view.Panel.GetCellPosition(item.Control).Row.ToString());
                XmlHelper.AddElement(itemXml, "ColumnPosition", view.Panel.GetCellPosition(item.Control).Column.ToString());

                XmlHelper.AddElement(itemXml, "RowSpan", view.Panel.GetRowSpan(item.Control).ToString());
                XmlHelper.AddElement(itemXml, "ColumnSpan", view.Panel.GetColumnSpan(item.Control).ToString());
                

                // The item adds its own settings inside the same Item element; SettingsFromXml
                // later receives that whole element.
                item.SettingsToXml(itemXml);
            }
        }


        /// <summary>
        /// Rebuilds IView from XmlElement.
        /// </summary>
        /// <param name="element">Element to rebuild IView</param>
        /// <param name="viewFactory">IViewFactory to use for construction of IView.</param>
        /// <returns>IView rebuilded from xml element.</returns>
        public static IView XmlToIView<T>(XmlElement element, IViewFactory viewFactory, IControlFactory controlFactory, ITestFactory testFactory)
        {
            IView view = viewFactory.CreateView();

            // The view is already created before this check, so a bad element still costs one
            // factory call before the exception.
            if (element == null || element.Name != "View")
                throw new ArgumentException("element does not represent a valid IView.");

            if (view == null || view.Panel == null || view.Panel == null)
                throw new ArgumentException("view is not initialized corectly.");
            
            {   // getting AssosiatedTests
                XmlElement testRefs = XmlHelper.SelectSingleNode(element, "AssosiatedTests");
                // Every child is cast to XmlElement, so the AssosiatedTests node must contain only
                // elements.
                foreach (XmlElement cildRef in testRefs.ChildNodes)
                {
                    ITest test = testFactory.GetTestFromXml(cildRef);
                    // The link is set on both sides: the view lists the test and the test points
                    // back to the view.
                    view.AssosiatedWith(test);
                    test.AssosiatedView = view;
                }
            }

            // getting the Row styles
            XmlElement rowXml = XmlHelper.SelectSingleNode(element, "RowStyle");
            int rowCount=0;
            foreach (XmlElement s in rowXml.ChildNodes)
            {
                // Every row comes back as a Percent style, whatever size type it had when saved.
                RowStyle style = new RowStyle(SizeType.Percent, (float)Convert.ToDouble(s.InnerText, CultureInfo.InvariantCulture));
                view.Panel.RowStyles.Add(style);
                rowCount++;
            }
            // RowCount follows the number of Row entries read, e.g. three entries give RowCount 3.
            view.Panel.RowCount = rowCount;

            // getting the Column styles
            XmlElement colXml = XmlHelper.SelectSingleNode(element, "ColumnStyle");
            int colCount = 0;
            // Enumerating the element itself walks its child nodes, just as ChildNodes does for
            // rows.
            foreach (XmlElement s in colXml)
            {
                ColumnStyle style = new ColumnStyle(SizeType.Percent, (float)Convert.ToDouble(s.InnerText, CultureInfo.InvariantCulture));
                view.Panel.ColumnStyles.Add(style);
                colCount++;
            }
            view.Panel.ColumnCount = colCount;


            // getting items
            foreach (XmlElement itemXml in XmlHelper.SelectNodes(element, "Item"))
            {
                // T must be the enum type whose names were saved; an unknown name makes Enum.Parse
                // throw ArgumentException.
                IItem item = controlFactory.CreateItem(
                    (Enum)Enum.Parse(typeof(T), XmlHelper.SelectSingleNode(itemXml, "TestType").InnerText));

                item.SettingsFromXml(itemXml); // getting settings of item

                int row = Convert.ToInt32(XmlHelper.SelectSingleNode(itemXml, "RowPosition").InnerText);
                int column = Convert.ToInt32(XmlHelper.SelectSingleNode(itemXml, "ColumnPosition").InnerText);

                // Add takes column before row, the reverse of the order the two values are read.
                view.Panel.Controls.Add(item.Control, column, row);
                // Spans can only be set once the control is in the panel, so they follow the Add
                // call.
                view.Panel.SetRowSpan(item.Control, Convert.ToInt32(XmlHelper.SelectSingleNode(itemXml, "RowSpan").InnerText));
                view.Panel.SetColumnSpan(item.Control, Convert.ToInt32(XmlHelper.SelectSingleNode(itemXml, "ColumnSpan").InnerText));
            }

            return view;
        }
    }
}
