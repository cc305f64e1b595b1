using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPTestUIPrint.Properties;
using ZALNERO.DPOAE.UI.DPTestUI;

namespace ZALNERO.DPOAE.DPTestUIPrint
{
    /// <summary>
    /// A print element showing the graph of one DPOAE test type for one ear: the first test of
    /// that type in the DPOAE session to print, drawn by the test's chart.
    /// </summary>
    public abstract class PrintUITestGraph : PrintElementBase, IPrintable
    {
        private const string defaultType = "default";
        private const string printBorder = "Border";
        private const string rotateText = "Rotate";
        private const string selectEarSide = "SelectEarSide";

        private readonly TestType testType;
        private readonly TestUI chart;
        private Session dpSession;

        protected PrintUITestGraph(TestUI chart, TestType testType, string displayName)
        {
            this.chart = chart;
            this.testType = testType;
            chart.RenderForPrint = true;
            // The screen margins (30, 30, 10, 25) are too small for the print fonts: the Y unit,
            // right aligned over the labels and clipped at the chart's edge, needs a wider left
            // margin; the top (unit below the title) and the right (end label) are calculated.
            chart.CustomMargin = new Padding(55, -1, -1, 25);

            PrintName = Resources.DPOAE + " " + displayName;
            PrintDisplayName = displayName;
            SetPrintTypes = new PageElementTypeCollection(new[]
            {
                new PageElementType(defaultType, Resources.DPOAE + " " + displayName, true),
                new PageElementType(selectEarSide, Resources.SelectEarSide, false),
                new PageElementType(printBorder, Resources.ToggleBorder, false),
                new PageElementType(rotateText, Resources.Rotate, false)
            });
            base.PrintType = GetPrintTypes[0];
        }

        protected PrintUITestGraph(TestUI chart, TestType testType, string displayName, IEnumerable<ISession> sessions)
            : this(chart, testType, displayName)
        {
            dpSession = LoadDPSession(sessions);
            Populate();
        }

        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            set
            {
                if (value == null) return;
                switch (value.Name)
                {
                    case selectEarSide:
                        DisplayEarSideSelector();
                        break;
                    case rotateText:
                        ElementSettings.Rotation += 90;
                        if (ElementSettings.Rotation >= 360) ElementSettings.Rotation = 0;
                        SetData();
                        break;
                    case printBorder:
                        ElementSettings.Border = !ElementSettings.Border;
                        SetData();
                        break;
                }
            }
        }

        public new void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);
            Print(content, rect);
            if (ElementSettings.Border)
            {
                DrawBorder(content, rect);
            }
        }

        protected void Print(Graphics content, Rectangle rect)
        {
            // Inset inside the element, as the other modules' print charts, so the labels keep
            // clear of its border.
            rect.Inflate(-3, -3);
            if (rect.Width <= 0 || rect.Height <= 0)
                return;
            chart.Size = rect.Size;
            chart.Chart.RenderForPrint(content, rect);
        }

        protected override void SetData()
        {
            base.SetData();
            Populate();
        }

        protected override void GetData()
        {
            base.GetData();
            Populate();
        }

        /// <summary>
        /// Loads the chart with the first test of the type that has data of the element's ear.
        /// </summary>
        private void Populate()
        {
            // SetData already runs in the base constructor, before the chart is set.
            if (chart == null)
                return;

            EarSide earSide = ElementSettings.EarSide;
            chart.Clear();
            chart.EarSide = earSide;
            chart.Text = Resources.DPOAE + " " + PrintDisplayName + " " + (earSide == EarSide.Left ? Resources.Left : Resources.Right);
            if (dpSession == null)
                return;

            TestRecord record = dpSession.Test.Find(r => r.Settings.TestType == testType && r.HasData(earSide));
            if (record != null)
            {
                chart.SetData(record);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                chart.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
