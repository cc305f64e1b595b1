/*
 * Provides the shared machinery of the wide band print elements. A subclass passes its name, title
 * and extra menu entries to the constructor, fills testDataList through PopulateSessions, and
 * implements Draw. Print marshals to the UI thread and rotates the bounds, then draws either a
 * placeholder title or the subclass's content, and adds the border last. The menu setter changes
 * ElementSettings and calls SetData, or hands entries it does not know to OnPrintType. The static
 * chart helpers create an absorbance chart, add line curves to it and render it into the print
 * rectangle.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.IaGraph;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// The common part of the wide band print elements: the menu (ear side, index, border,
    /// rotation), reading the wide band tests of the printed IMP sessions, and drawing the
    /// element's charts into the print bounds. An element picks the test by ElementSettings.Index
    /// (1 for the first test of its type) and the ear by ElementSettings.EarSide.
    /// </summary>
    public abstract class PrintUIWideBandBase : PrintElementBase, IPrintable
    {
        /// <summary>
        /// PrintType's setter switches on these names, so each one must match the name given to its
        /// PageElementType in the constructor.
        /// </summary>
        protected const string defaultType = "default";
        protected const string border = "Border";
        protected const string rotateText = "Rotate";
        protected const string selectEarSide = "SelectEarSide";
        protected const string selectIndex = "SelectIndex";

        /// <summary>
        /// Tests are kept in session order and then in test order within each session, so this
        /// order fixes which test Index 1, 2 and so on refer to.
        /// </summary>
        protected readonly List<TestData> testDataList = new List<TestData>();

        protected PrintUIWideBandBase(string printElementName, string displayName, params PageElementType[] extraTypes)
        {
            PrintName = printElementName;
            PrintDisplayName = displayName;
            // Default must stay first because base.PrintType is set to entry 0 below, and a
            // subclass's extra entries sit between the index selector and the border and rotate
            // entries.
            List<PageElementType> types = new List<PageElementType>
            {
                new PageElementType(defaultType, displayName, true),
                new PageElementType(selectEarSide, Properties.Resources.SelectEarSide, false),
                new PageElementType(selectIndex, Properties.Resources.SelectIndex, false)
            };
            types.AddRange(extraTypes);
            types.Add(new PageElementType(border, Properties.Resources.ToggleBorder, false));
            types.Add(new PageElementType(rotateText, Properties.Resources.Rotate, false));
            SetPrintTypes = new PageElementTypeCollection(types.ToArray());
            base.PrintType = GetPrintTypes[0];
        }

        /// <summary>
        /// Reads the tests of the given type from the IMP sessions.
        /// </summary>
        protected void PopulateSessions(IEnumerable<ISession> sessions, TestType type)
        {
            // A null sequence leaves the list empty, so SelectedTestData returns null.
            if (sessions == null)
                return;
            foreach (ISession session in sessions)
            {
                if (session.Module != ModuleId.IMP)
                    continue;
                foreach (ITest test in session.Tests)
                {
                    XmlDocument document = new XmlDocument();
                    document.XmlResolver = null;
                    // The stream is rewound so reading starts at its beginning whatever its
                    // current position is, and nothing here catches a parse error, so malformed
                    // XML throws to the caller.
                    test.Data.Position = 0;
                    document.LoadXml(new StreamReader(test.Data).ReadToEnd());
                    if (TestData.ReadTestType(document.DocumentElement) != type)
                        continue;
                    // Each call appends, so calling this twice would list the same tests twice.
                    TestData testData = TestDataManager.CreateTestData(type);
                    testData.LoadFromXML(document.DocumentElement);
                    testDataList.Add(testData);
                }
            }
        }

        /// <summary>
        /// The test chosen by ElementSettings.Index, or null when there is none.
        /// </summary>
        protected TestData SelectedTestData
        {
            get
            {
                // An Index below 1 is treated as 1. For example, Index 0 with two tests gives the
                // first test, and Index 3 with two tests gives null.
                int index = ElementSettings.Index < 1 ? 1 : ElementSettings.Index;
                return index <= testDataList.Count ? testDataList[index - 1] : null;
            }
        }

        /// <summary>
        /// The wide band tympanometry run of the chosen ear: the selected one, else the last; null
        /// when the test has none.
        /// </summary>
        protected WideBandTympTestDataMatrix SelectedTympRun
        {
            get
            {
                // The result is also null when the chosen test is not a
                // WideBandTympanometryTestData.
                WideBandTympanometryTestData data = SelectedTestData as WideBandTympanometryTestData;
                if (data == null)
                    return null;
                WideBandTympTestDataMatrix shown = null;
                foreach (WideBandTympTestDataMatrix matrix in data.GetWideBandTestDataLine(ElementSettings.EarSide))
                {
                    // Shown is replaced until it holds a selected run, so the first selected run
                    // wins, and with none selected the last run stays. For runs A, B (selected), C
                    // (selected) this gives A, then B, and B is kept. An empty sequence gives
                    // null.
                    if (shown == null || !shown.IsSelected())
                        shown = matrix;
                }
                return shown;
            }
        }

        protected Color EarColor
        {
            // Any ear side other than Left draws in red.
            get { return ElementSettings.EarSide == EarSide.Left ? Color.Blue : Color.Red; }
        }

        /// <summary>
        /// Handles the menu entries of a subclass; false for entries it does not know.
        /// </summary>
        protected virtual bool OnPrintType(string name)
        {
            // The PrintType setter ignores the returned flag, so returning false only leaves the
            // element unchanged.
            return false;
        }

        #region IPrintable

        /// <summary>
        /// Declared new, so this setter runs when called through IPrintable or this type, while a
        /// call through a PrintElementBase reference reaches the base property instead.
        /// </summary>
        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            set
            {
                if (value == null)
                    return;
                switch (value.Name)
                {
                    case defaultType:
                        break;
                    case selectEarSide:
                        DisplayEarSideSelector();
                        break;
                    case selectIndex:
                        DisplayIndexSelector();
                        break;
                    case border:
                        ElementSettings.Border = !ElementSettings.Border;
                        SetData();
                        break;
                    case rotateText:
                        // Cycles through 0, 90, 180 and 270. From 270 the sum is 360, which wraps
                        // to 0.
                        ElementSettings.Rotation += 90;
                        if (ElementSettings.Rotation >= 360)
                            ElementSettings.Rotation = 0;
                        SetData();
                        break;
                    default:
                        // Any name not listed above, such as one of the subclass's extra entries,
                        // goes to OnPrintType.
                        OnPrintType(value.Name);
                        break;
                }
            }
        }

        public new void Print(Graphics content, IControl controlRef, bool designMode)
        {
            // Invoke blocks until the call has run on the control's thread, and the return keeps
            // this call from drawing a second time.
            if (InvokeRequired)
            {
                Invoke(new PrintDelegate(Print), new object[] { content, controlRef, designMode });
                return;
            }
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;

            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);
            // The control takes the size rect has after Shapes.Rotate.
            Size = rect.Size;

            // The placeholder is drawn only in design mode, so when printing, Draw runs even
            // without a test and must cope with a null SelectedTestData.
            if (designMode && SelectedTestData == null)
                Shapes.DrawText(content, rect, PrintDisplayName, Fonts.Normal, HorizontalAlignment.Center, Color.Black, HotkeyPrefix.None);
            else
                Draw(content, rect);

            // The border is drawn after the content, so it lies over the chart.
            if (ElementSettings.Border)
                DrawBorder(content, rect);
        }

        #endregion

        /// <summary>
        /// Draws the element's content into rect.
        /// </summary>
        protected abstract void Draw(Graphics content, Rectangle rect);

        #region Charts

        /// <summary>
        /// A chart with an absorbance (0 to 100 %) over frequency (226 Hz to 8 kHz) coordinate
        /// system; curves are added with AddCurve.
        /// </summary>
        protected static Chart NewAbsorbanceChart(string title, out CoordinateSystem coordinateSystem)
        {
            Chart chart = new Chart();
            chart.TitleText = title;
            // The coordinate system is returned through out so the caller can attach its curves to
            // it.
            coordinateSystem = chart.NewCoordinateSystem();
            Axis yAxis = coordinateSystem.YAxis;
            yAxis.ClearLabels();
            yAxis.ClearGridLines();
            // Values are plotted as fractions from 0 to 1 and labelled as percent, so 0.5 shows as
            // "50%".
            yAxis.Min = 0;
            yAxis.Max = 1;
            yAxis.SetUnits(Properties.Resources.Abs, 1);
            yAxis.AddCustomLabel(0.0, "0%");
            yAxis.AddCustomLabel(0.5, "50%");
            yAxis.AddCustomLabel(1.0, "100%");
            yAxis.SetAutoGrid(4, LineStyle.Dotted, 1);
            Axis xAxis = coordinateSystem.XAxis;
            xAxis.ClearLabels();
            xAxis.ClearGridLines();
            // The logarithmic frequency axis runs in Hz but is labelled in kHz, so 250 Hz shows as
            // ".25" and 8000 Hz as "8", and the grid lines fall on the same six frequencies.
            xAxis.Min = 226;
            xAxis.Max = 8000;
            xAxis.Logarithmic = true;
            xAxis.SetUnits(Properties.Resources.kHz, 1);
            xAxis.AddCustomLabel(250, ".25");
            xAxis.AddCustomLabel(500, ".5");
            xAxis.AddCustomLabel(1000, "1");
            xAxis.AddCustomLabel(2000, "2");
            xAxis.AddCustomLabel(4000, "4");
            xAxis.AddCustomLabel(8000, "8");
            xAxis.AddGridLines(LineStyle.Dotted, new double[] { 250, 500, 1000, 2000, 4000, 8000 });
            return chart;
        }

        /// <summary>
        /// The points of values over the matching x values (as many as both lists hold).
        /// </summary>
        protected static List<XYPoint> Points(List<double> x, List<double> y)
        {
            List<XYPoint> points = new List<XYPoint>();
            // Entries past the end of the shorter list are dropped, so 5 x values and 3 y values
            // give 3 points.
            int count = System.Math.Min(x.Count, y.Count);
            for (int i = 0; i < count; i++)
                points.Add(new XYPoint(x[i], y[i]));
            return points;
        }

        protected static LineCurve AddLine(Chart chart, CoordinateSystem coordinateSystem, IEnumerable<XYPoint> points, Color color)
        {
            LineCurve curve = chart.NewCurve<LineCurve>();
            curve.CoordinateSystem = coordinateSystem;
            curve.Color = color;
            // Width 2 is the default, and the curve is returned so a caller can change it, as the
            // examples element does with width 1.
            curve.LineWidth = 2;
            foreach (XYPoint point in points)
                curve.DataList.Add(point);
            chart.AddCurve(curve);
            return curve;
        }

        /// <summary>
        /// Lays the chart out in rect and draws it.
        /// </summary>
        protected static void Render(Chart chart, Graphics content, Rectangle rect)
        {
            // The size is set before UpdateUi and RenderForPrint, so both work with the target
            // rectangle's size.
            chart.Size = rect.Size;
            chart.UpdateUi();
            chart.RenderForPrint(content, rect);
        }

        #endregion
    }
}
