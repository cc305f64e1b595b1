/*
 * Builds a print-page element that shows one reflex test, either as a matrix graph or as a table,
 * for one ear side. The session constructor reads the test XML of each IMP session and keeps
 * ReflexThreshold and ReflexGrowth tests in testDataList. When PrintSettings is assigned, GetData
 * is called and a matrix or table control is built from the test at the 1-based
 * ElementSettings.Index. Print then sizes that control to the rotated page rectangle and draws it
 * onto the page Graphics. The menu entries handled by the PrintType setter open selectors or
 * toggle border and rotation, then call SetData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenveNo.DatabaseInterface;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZALNERO.IMP.ImpTestUIPrint.ReflexMatrix;
using ZALNERO.IMP.ImpTestUIPrint.ReflexTable;
using ZALNERO.IMP.ImpTestUIPrint.UI;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

using System.Xml;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using ZenveNo.XmlTools;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    public class PrintUIReflex : PrintElementBase, IPrintable
    {
        private const string border = "Border";
        private const string defaultType = "default";
        private const string printElementName = "Reflex";
        private const string rotateText = "Rotate";
        private const string selectEarSide = "SelectEarSide";
        private const string selectIndex = "SelectIndex";
        private const string selectPrintType = "SelectPrintType";
        /// <summary>
        /// Reflex tests in the order they were read. ElementSettings.Index addresses this list
        /// 1-based, so Index 1 is testDataList[0].
        /// </summary>
        private List<ReflexTestData> testDataList;

        /// <summary>
        /// Built by InitReflexPrintControl for the current ReflexPrintType. Print draws through the
        /// matching control and skips drawing while it is null.
        /// </summary>
        private ReflexMatrix.PrintReflexMatrixControl printMatrixControl;
        private PrintReflexTableControl printTableControl;

        private Bitmap renderendImage;
        private int numberOfReflexInSession;

        /// <summary>
        /// Registers the menu entries and makes the first one, default, the current print type. A
        /// new element starts in Matrix mode.
        /// </summary>
        public PrintUIReflex()
        {
            PrintName = printElementName;
            PrintDisplayName = Properties.Resources.Reflex;

            SetPrintTypes = new PageElementTypeCollection(new[]
                {
                    new PageElementType(defaultType, Properties.Resources.Reflex, true),
                    new PageElementType(selectEarSide, Properties.Resources.SelectEarSide, false),
                    new PageElementType(selectIndex, Properties.Resources.SelectIndex, false),
                    new PageElementType(selectPrintType, Properties.Resources.SelectType, false),
                    new PageElementType(border, Properties.Resources.ToggleBorder, false),
                    new PageElementType(rotateText, Properties.Resources.Rotate, false)
                });

            base.PrintType = GetPrintTypes[0];

            ElementSettings.ReflexPrintType = ReflexPrintType.Matrix;
        }

        public PrintUIReflex(IEnumerable<ISession> sessions)
            : this()
        {
            // The list is created before PopulateSessions, which clears and fills it. Null
            // sessions leave it empty, and both Init methods then return before drawing anything.
            testDataList = new List<ReflexTestData>();

            InitializeComponent();

            PopulateSessions(sessions);
        }

        private void PrintUIReflex_Resize(object sender, EventArgs e)
        {
        }

        private void InitReflexPrintControl()
        {
            // A ReflexPrintType other than Matrix or Table builds no control, so Print then draws
            // nothing.
            switch (ElementSettings.ReflexPrintType)
            {
                case ReflexPrintType.Matrix:
                    InitPrintMatrixControl();
                    break;
                case ReflexPrintType.Table:
                    InitPrintTableControl();
                    break;
            }
        }

        private void InitPrintMatrixControl()
        {
            if (testDataList.Count == 0)
                return;

            // Index is 1-based, so Index equal to Count selects the last test. Any higher value
            // builds no control.
            if (ElementSettings.Index > testDataList.Count)
                return;

            // The control is created, docked and added before the data checks below. An ear side
            // with no levels or outputs therefore still leaves an empty matrix control in place.
            printMatrixControl = new ReflexMatrix.PrintReflexMatrixControl();
            Controls.Add(printMatrixControl);
            printMatrixControl.Dock = DockStyle.Fill;

            ReflexMatrixData reflexMatrixData = testDataList[ElementSettings.Index - 1].GetReflexMatrixData(ElementSettings.EarSide);

            if (reflexMatrixData != null)
            {
                if (reflexMatrixData.GetColumnsLevelList().Count == 0)
                    return;

                if (reflexMatrixData.GetRowsOutputList().Count == 0)
                    return;

                if (reflexMatrixData.GetTestSettings() != null)
                {
                    // Graph mode and the display flags come from the test's own advanced settings.
                    // Without settings, the control keeps its own values.
                    StandardReflexSettings reflexSettings = (StandardReflexSettings)reflexMatrixData.GetTestSettings();
                    printMatrixControl.DrawAsGraph = true;
                    printMatrixControl.DisplayPositive = reflexSettings.ReflexAdvancedSettings.DisplayPositive;
                    printMatrixControl.DisplayAs_0_15 = reflexSettings.ReflexAdvancedSettings.DisplayAs_0_15;
                    printMatrixControl.ShowMeanNumberOnGraph = reflexSettings.ReflexAdvancedSettings.ShowMeanNumberOnGraph;
                }

                // This check has to run before the HasDifferences flags are read just below,
                // because those flags hold its result.
                reflexMatrixData.CheckForDifferencesprobeToneFrequencyOrPressureLevel();

                printMatrixControl.HasDifferencesPressureLevel = reflexMatrixData.HasDifferencesPressureLevel;
                printMatrixControl.HasDifferencesprobeToneFrequency = reflexMatrixData.HasDifferencesprobeToneFrequency;
                printMatrixControl.EarSide = ElementSettings.EarSide;
                printMatrixControl.SetLevelList(reflexMatrixData.GetColumnsLevelList());
                printMatrixControl.SetOutputList(reflexMatrixData.GetRowsOutputList());
                printMatrixControl.SetStimulusEnumList(reflexMatrixData.GetRowsStimulusList());
                // InitMatrix sizes the grid from the row and column counts before the curves of
                // the selected test are filled in.
                printMatrixControl.InitMatrix(reflexMatrixData.GetNumberOfRows(), reflexMatrixData.GetNumberOfColumns());
                printMatrixControl.UpdateReflexCurves(testDataList[ElementSettings.Index - 1]);
                printMatrixControl.UpdateCurves();
            }
        }

        private void InitPrintTableControl()
        {
            if (testDataList.Count == 0)
                return;

            if (ElementSettings.Index > testDataList.Count)
                return;

            // The table control is stored in the field here, but it is added to Controls only at
            // the end, after the level and output checks pass.
            printTableControl = new PrintReflexTableControl()
                {
                    Dock = DockStyle.Fill
                };

            if (!testDataList.Any())
                return;

            if (!testDataList.Any())
                return;

            ReflexMatrixData reflexMatrixData = testDataList[ElementSettings.Index - 1].GetReflexMatrixData(ElementSettings.EarSide);

            if (reflexMatrixData != null)
            {
                if (reflexMatrixData.GetColumnsLevelList().Count == 0)
                    return;

                if (reflexMatrixData.GetRowsOutputList().Count == 0)
                    return;

                reflexMatrixData.CheckForDifferencesprobeToneFrequencyOrPressureLevel();

                printTableControl.HasDifferencesPressureLevel = reflexMatrixData.HasDifferencesPressureLevel;
                printTableControl.HasDifferencesprobeToneFrequency = reflexMatrixData.HasDifferencesprobeToneFrequency;
            }

            Controls.Add(printTableControl);
        }

        private void InitializeComponent()
        {
            InitDefualtPrintControl();
        }

        #region IPrintable members

        public string PrintSettings
        {
            get
            {
                return base.PrintSettings;
            }
            set
            {
                // The new string is stored first, then GetData is called and the print control is
                // built from ElementSettings as they stand at that moment.
                base.PrintSettings = value;
                GetData();

                InitReflexPrintControl();
            }
        }

        public PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }
            set
            {
                // A menu choice arrives as a PrintType assignment. The value is not stored; the
                // entry's action runs instead, and default does nothing.
                if (value != null)
                {
                    switch (value.Name)
                    {

                        case defaultType:
                            break;
                        case selectEarSide:
                            // The ear-side selector is told whether the table layout is the active
                            // one.
                            bool isPrintTable = (ElementSettings.ReflexPrintType == ReflexPrintType.Table);
                            DisplayEarSideSelector(isPrintTable);
                            break;
                        case selectIndex:
                            DisplayIndexSelector();
                            break;
                        case selectPrintType:
                            DisplayPrintTypeSelector();
                            break;
                        case border:
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;
                        case rotateText:
                            // Rotation steps by 90 degrees and wraps: 270 + 90 = 360, which is
                            // reset to 0, giving the cycle 0, 90, 180, 270, 0.
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                            {
                                ElementSettings.Rotation = 0;
                            }
                            SetData();
                            break;
                    }
                }
            }
        }

        public void Print(System.Drawing.Graphics content, IControl controlRef, bool designMode)
        {
            // Drawing reads and resizes WinForms controls, so a call from another thread is sent
            // again through Invoke to the thread that owns this control.
            if (this.InvokeRequired)
            {
                this.Invoke(new PrintDelegate(Print), new object[] { content, controlRef, designMode });
                return;
            }

            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;

            Rectangle rect = System.Drawing.Rectangle.Truncate(controlRef.PrintBounds);

            // rect is passed by ref, so the drawing and the border below use the rectangle as
            // Rotate leaves it.
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            if (designMode)
            {
                // In design mode only the element's title is drawn, not the test data.
                PrintForDesignMode(content, rect);
            }
            else
            {
                Print(content, rect);
            }

            if (ElementSettings.Border)
            {
                DrawBorder(content, rect);
            }
        }

        /// <summary>
        /// Resizes and moves this element to the target rectangle, then the active control paints
        /// directly onto content.
        /// </summary>
        protected void Print(Graphics content, Rectangle rect)
        {
            switch (ElementSettings.ReflexPrintType)
            {
                case ReflexPrintType.Matrix:
                    if (ElementSettings.Index <= testDataList.Count && printMatrixControl != null)
                    {
                        Size = new Size(rect.Width, rect.Height);
                        Point origin = rect.Location;
                        Location = origin;
                        printMatrixControl.Size = new Size(rect.Width, rect.Height);

                        // The curves are refreshed from the selected test on every print, before
                        // DrawMatrix paints at the rectangle's origin.
                        printMatrixControl.UpdateReflexCurves(testDataList[ElementSettings.Index - 1]);
                        printMatrixControl.UpdateCurves();
                        printMatrixControl.DrawMatrix(content, rect, origin);
                    }
                    break;
                case ReflexPrintType.Table:
                    if (ElementSettings.Index <= testDataList.Count && printTableControl != null)
                    {
                        Size = new Size(rect.Width, rect.Height);
                        Point origin = rect.Location;
                        Location = origin;

                        // The table receives the ear side and the test data again on every print,
                        // then it is sized and drawn at the origin.
                        printTableControl.EarSide = ElementSettings.EarSide;
                        printTableControl.SetTableData(testDataList[ElementSettings.Index - 1]);
                        printTableControl.Size = new Size(rect.Width, rect.Height);
                        printTableControl.DrawTable(content, origin);
                    }
                    break;
            }
        }

        private void PrintForDesignMode(Graphics content, Rectangle rect)
        {
            Shapes.DrawText(content, rect, Properties.Resources.Reflex, Fonts.Normal, HorizontalAlignment.Center, Color.Black, HotkeyPrefix.None);
        }

        #endregion IPrintable members

        #region Private Methods

        private void InitDefualtPrintControl()
        {
        }

        /// <summary>
        /// Only IMP sessions are read. The list is cleared once, so the tests of all the IMP
        /// sessions passed are kept, in session order.
        /// </summary>
        private void PopulateSessions(IEnumerable<ISession> Isessions)
        {
            if (Isessions != null)
            {
                testDataList.Clear();
                foreach (ISession session in Isessions)
                {
                    if (session.Module == ModuleId.IMP)
                    {
                        // One XmlDocument is reused, and each LoadXml call replaces its content.
                        // With XmlResolver set to null, no external resources are fetched while
                        // loading.
                        XmlDocument document = new XmlDocument();
                        document.XmlResolver = null;
                        foreach (ITest test in session.Tests)
                        {
                            System.IO.StreamReader sr = new System.IO.StreamReader(test.Data);
                            // The position is reset before ReadToEnd, which is the first read
                            // through sr, so the whole stream is read from its start.
                            test.Data.Position = 0;
                            string content = sr.ReadToEnd();

                            document.LoadXml(content);
                            XmlElement documentElement = document.DocumentElement;

                            // The test type is the name of the first element under TypeSettings,
                            // and tests without one are skipped. A name that is not a TestType
                            // member makes Enum.Parse throw.
                            if (XmlHelper.SelectSingleNode(documentElement, "Data/RecordedData/Settings/TypeSettings/*") != null)
                            {
                                TestType testType = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(documentElement, "Data/RecordedData/Settings/TypeSettings/*").Name);
                                if (testType == TestType.ReflexThreshold || testType == TestType.ReflexGrowth)
                                {
                                    Populate(documentElement, testType);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads one test from the whole document element and appends it, so the list order follows
        /// session order and test order.
        /// </summary>
        private void Populate(XmlElement dataElement, TestType type)
        {
            if (dataElement != null)
            {
                ReflexTestData testData = new ReflexTestData(type);
                testData.LoadFromXML(dataElement);
                testDataList.Add(testData);
            }
        }

        /// <summary>
        /// Only the matrix control is disposed and cleared here, before the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (printMatrixControl != null)
            {
                printMatrixControl.Dispose();
                printMatrixControl = null;
            }

            base.Dispose(disposing);
        }

        #endregion Private Methods

        #region Protected Methods

        /// <summary>
        /// The dialog opens on the current type. Cancel changes nothing, while OK stores the chosen
        /// type and calls SetData.
        /// </summary>
        protected void DisplayPrintTypeSelector()
        {
            ReflexPrintTypeSelector printTypeSelector = new ReflexPrintTypeSelector();
            printTypeSelector.ReflexPrintType = ElementSettings.ReflexPrintType;

            if (printTypeSelector.ShowDialog(this) == DialogResult.OK)
            {
                ElementSettings.ReflexPrintType = printTypeSelector.ReflexPrintType;
                SetData();
            }
        }

        #endregion Protected Methods
    }
}
