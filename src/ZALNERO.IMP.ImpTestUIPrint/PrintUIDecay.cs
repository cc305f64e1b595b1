/*
 * Renders a reflex decay chart for a print page as a vertical stack of sub-graphs, one per test
 * condition. PopulateSessions scans IMP sessions for tests whose XML holds reflex decay settings
 * and loads each one into testDataList. InitializeComponent picks the entry chosen by the
 * settings' 1-based Index and ear side and builds the sub-graphs from it, or builds two
 * placeholder graphs when Index is beyond the loaded count. Print rotates the bounds, rebuilds
 * when the ear side or index changed since the last build, sizes the sub-graphs to the rectangle
 * and draws them, then an optional border. The PrintType setter works as a command menu that opens
 * selectors or toggles settings.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Xml;
using System.Drawing.Drawing2D;

using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.DatabaseInterface;
using ZenveNo.XmlTools;
using ZenveNo.PrintWizard;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    /// <summary>
    /// Defines the reflex decay graph.
    /// </summary>
    public class PrintUIDecay : PrintElementBase, IPrintable
    {
        /// <summary>
        /// These names are both the PrintType menu entries and the case labels matched in the
        /// PrintType setter, so each constant must stay equal to its entry's name.
        /// </summary>
        private const string defaultType = "default";
        private const string printElementName = "Decay";
        private const string border = "Border";
        private const string rotateText = "Rotate";
        private const string selectEarSide = "SelectEarSide";
        private const string selectIndex = "SelectIndex";

        #region Variables

        List<ReflexTestData> testDataList;
        ReflexTestData testData;
        List<PrintUIDecaySubGraph> subGraphList;

        /// <summary>
        /// Snapshot of the ear side and index used by the last build; Print compares them with
        /// ElementSettings to decide whether to rebuild.
        /// </summary>
        EarSide earSide;
        int chartTestDataIndex;

        #endregion

        #region Initializer

        public PrintUIDecay()
        {
            this.PrintName = printElementName;
            this.PrintDisplayName = Properties.Resources.Decay;

            SetPrintTypes = new PageElementTypeCollection(new PageElementType[] {
                new PageElementType(defaultType, Properties.Resources.Reflex, true),
				new PageElementType(selectEarSide, Properties.Resources.SelectEarSide, false),
				new PageElementType(selectIndex, Properties.Resources.SelectIndex, false),
				new PageElementType(border, Properties.Resources.ToggleBorder,false),
                new PageElementType(rotateText, Properties.Resources.Rotate, false)
			});

            // Assigned through base because this class's PrintType setter treats an assignment as
            // a command and never stores it.
            base.PrintType = GetPrintTypes[0];

            //Initalize the subGraphList
            subGraphList = new List<PrintUIDecaySubGraph>();
            testDataList = new List<ReflexTestData>();
        }

        /// <summary>
        /// PopulateSessions must run first because the build reads testDataList. The parameterless
        /// constructor builds nothing; its chartTestDataIndex stays 0 while Index starts at 1, so
        /// the first Print sees a mismatch, builds there, and gets placeholders because the list is
        /// empty.
        /// </summary>
        public PrintUIDecay(IEnumerable<ISession> sessions)
            : this()
        {
            PopulateSessions(sessions);
            InitializeComponent();
        }

        #endregion Initializer

        #region Initializer Component

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            subGraphList.Clear();

            this.earSide = this.ElementSettings.EarSide;
            this.chartTestDataIndex = this.ElementSettings.Index;

            //This routine populates test data with default data elements.
            if (this.ElementSettings.Index > this.testDataList.Count)
            {
                ReflexDecayTestDataLine tempLine = new ReflexDecayTestDataLine();
                tempLine.earSide = this.ElementSettings.EarSide;

                PrintUIDecaySubGraph subGraph = new PrintUIDecaySubGraph(tempLine, 10, true, false);
                subGraphList.Add(subGraph);

                tempLine = new ReflexDecayTestDataLine();
                tempLine.earSide = this.ElementSettings.EarSide;
                tempLine.Output = Output.Contra;

                subGraph = new PrintUIDecaySubGraph(tempLine, 30, true, false);
                subGraphList.Add(subGraph);
            }
            else
            {
                this.testData = testDataList[this.chartTestDataIndex - 1];
                ReflexMatrixData reflexMatrixData = testData.GetReflexMatrixData(this.ElementSettings.EarSide);

                List<List<XYPointList>> testConditionList = reflexMatrixData.GetMatrixDataList(this.ElementSettings.EarSide, true);
                ReflexDecaySettings reflexDecaySettings = (ReflexDecaySettings)reflexMatrixData.GetTestSettings();

                if (testConditionList != null)
                {
                    for (int i = 0; i < testConditionList.Count; i++)
                    {
                        ReflexDecayTestDataLine tempLine = (ReflexDecayTestDataLine)reflexMatrixData.GetTestData(i, 0).GetLastDataLine();

                        //Look for testData validation.
                        if (tempLine == null)
                        {
                            tempLine = new ReflexDecayTestDataLine();
                            tempLine.earSide = this.ElementSettings.EarSide;
                        }
                        else if (tempLine.ResultData != null)
                        {
                            //Normalize to dataLine with no data e.g. validation data
                            if (tempLine.ResultData.DataList.Count == 0)
                            {
                                tempLine.earSide = this.ElementSettings.EarSide;
                            }
                        }

                        ReflexDecaySettings tempReflexDecaySettings = (ReflexDecaySettings)reflexMatrixData.GetTestSettings();

                        PrintUIDecaySubGraph subGraph = new PrintUIDecaySubGraph(tempLine, tempReflexDecaySettings.TestDuration,
                            reflexDecaySettings.DisplayPositive, reflexDecaySettings.DisplayAs_0_15);

                        subGraphList.Add(subGraph);
                    }
                }
            }

            ResizeGraph();

            this.Invalidate(true);
        }

        #endregion Initializer Component

        #region Properties

        /// <summary>
        /// Hides the base property. The setter performs the chosen command and leaves the stored
        /// type unchanged; a null value does nothing.
        /// </summary>
        public new PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }
            set
            {
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case (defaultType):
                            break;

                        case (selectEarSide):
                            DisplayEarSideSelector();
                            break;

                        case (selectIndex):
                            DisplayIndexSelector();
                            break;

                        case (border):
                            // Each command that changes settings calls SetData so the serialized
                            // PrintSettings string matches ElementSettings.
                            this.ElementSettings.Border = !this.ElementSettings.Border;
                            SetData();
                            break;

                        case (rotateText):
                            // Rotation steps through 0, 90, 180 and 270; for example 270 plus 90
                            // gives 360, which wraps back to 0.
                            this.ElementSettings.Rotation += 90;
                            if (this.ElementSettings.Rotation >= 360)
                            {
                                this.ElementSettings.Rotation = 0;
                            }
                            SetData();
                            break;
                    }
                }
            }
        }

        #endregion

        #region Print Function

        /// <summary>
        /// Draws this instance's graphical represenation on the GDI+ surrogate.
        /// </summary>
        /// <param name="content">The graphical content.</param>
        /// <param name="controlRef">The graphical representation, whose properties will be used to draw on the surrogate.</param>
        /// <param name="designMode">True if it is in design/preview mode, false in printing mode.</param>
        public void Print(Graphics content, ZenveNo.PrintWizard.IControl controlRef, bool designMode)
        {
            //Marshal the call to the UI thread when needed.
            if (this.InvokeRequired == true)
            {
                // Drawing touches the sub-graphs, so the same overload is run on the UI thread,
                // and this call returns once that invocation finishes.
                this.Invoke(new PrintDelegate(Print), content, controlRef, designMode);
                return;
            }

            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;

            Rectangle Rect = Rectangle.Truncate(controlRef.PrintBounds);
            // Rect is passed by ref, so the drawing and the border below both use the bounds that
            // Rotate leaves in it.
            ZenveNo.UI.Shapes.Rotate(content, ref Rect, ElementSettings.Rotation);

            if (designMode == true) PrintForDesignMode(content, Rect);
            else Print(content, Rect);

            if (ElementSettings.Border)
            {
                PrintElementBase.DrawBorder(content, Rect);
            }
        }

        /// <summary>
        /// Resizes the graph on the new height.
        /// NOTE: This function should be callled before the graphs are drawn.
        /// </summary>
        private void ResizeGraph()
        {
            // Without this guard the division below would divide by zero.
            if (this.subGraphList.Count == 0) return;

            Size size = this.Size;
            // Each sub-graph gets an equal share of the height by integer division; for example, a
            // height of 100 with 3 graphs gives 33 each at Top 0, 33 and 66, leaving one pixel
            // unused.
            size.Height = this.Height / this.subGraphList.Count;

            int i = 0;

            foreach (PrintUIDecaySubGraph graph in subGraphList)
            {
                graph.Size = size;
                graph.Top = size.Height * i;
                i++;
            }
        }

        /// <summary>
        /// Print for printer.
        /// </summary>
        /// <param name="content">GDI+ graphic area.</param>
        /// <param name="rect">The rectangle.</param>
        private void Print(Graphics content, Rectangle rect)
        {
            // A selector dialog may have changed the ear side or index since the last build, so
            // the sub-graphs are rebuilt from the new choice.
            if (this.earSide != this.ElementSettings.EarSide || this.ElementSettings.Index != this.chartTestDataIndex)
            {
                InitializeComponent();
            }

            // The control takes the print rectangle's size so ResizeGraph divides the printed
            // height rather than the on-screen size.
            if (rect.Size != this.Size)
            {
                this.Size = rect.Size;
                ResizeGraph();
            }

            foreach (PrintUIDecaySubGraph graph in subGraphList)
            {
                graph.Draw(content, rect);
            }
        }

        /// <summary>
        /// Print for design mode.
        /// </summary>
        /// <param name="content">GDI+ graphic area.</param>
        /// <param name="rect">The rectangle.</param>
        private void PrintForDesignMode(Graphics content, Rectangle rect)
        {
            // Design mode draws exactly what printing draws.
            Print(content, rect);
        }

        #endregion Print Function

        #region Data Population

        /// <summary>
        /// Population Sessions
        /// </summary>
        /// <param name="Isessions">Sessions</param>
        private void PopulateSessions(IEnumerable<ISession> Isessions)
        {
            if (Isessions != null)
            {
                XmlDocument Xdoc;
                System.IO.StreamReader reader;
                string docIDAsString;
                XmlElement dataElement;

                foreach (ISession session in Isessions)
                {
                    //Generate XML Doc based on the session.
                    if (session.Module == ModuleId.IMP)
                    {
                        // One XmlDocument is reused for each test of a session; with XmlResolver
                        // set to null, LoadXml does not fetch external entities or DTDs.
                        Xdoc = new XmlDocument();
                        Xdoc.XmlResolver = null;
                        foreach (ITest test in session.Tests)
                        {
                            reader = new System.IO.StreamReader(test.Data);
                            // Position is reset to 0 before reading, so the whole stream is read
                            // from its start even if it was read before.
                            test.Data.Position = 0;
                            docIDAsString = reader.ReadToEnd();
                            Xdoc.LoadXml(docIDAsString);
                            dataElement = Xdoc.DocumentElement;

                            // Only tests that carry reflex decay settings are kept. testDataList
                            // keeps session order, then test order, and Index counts into that
                            // order starting at 1.
                            if (XmlHelper.SelectSingleNode(dataElement, "Data/RecordedData/Settings/TypeSettings/ReflexDecay") != null)
                            {
                                Populate(dataElement, TestType.ReflexDecay);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Populates the specified data element.
        /// </summary>
        /// <param name="dataElement">The data element.</param>
        /// <param name="type">The type.</param>
        private void Populate(XmlElement dataElement, TestType type)
        {
            if (dataElement != null)
            {
                // The element is handed to ReflexTestData for parsing, and the result is appended
                // even when it later yields no matrix data.
                ReflexTestData data = new ReflexTestData(type);
                data.LoadFromXML(dataElement);
                this.testDataList.Add(data);
            }
        }

        #endregion DataPopulation

        #region DisplayComponents

        /// <summary>
        /// Disposes all GUI elements.
        /// </summary>
        private void DisposeAllGUIElements()
        {
            // Each sub-graph is disposed and its slot set to null before the list is cleared, so
            // no reference to a disposed graph stays in the list.
            for (int i = 0; i < subGraphList.Count; i++)
            {
                subGraphList[i].Dispose();
                subGraphList[i] = null;
            }

            subGraphList.Clear();
        }

        #endregion
    }

}
