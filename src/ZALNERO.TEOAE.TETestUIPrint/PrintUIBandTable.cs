/*
 * Renders a band summary table for one test of a TEOAE session as a print-layout element. The
 * session constructor keeps the first TEOAE session. PopulateSessions then fills the BandTable
 * child control with one row per protocol test line, showing signal, noise, signal-to-noise and a
 * pass or mandatory result for the configured ear side and 1-based test index. SetData, GetData
 * and some PrintType actions rebuild the rows from ElementSettings. At print time the element is
 * sized to the print bounds, and each label and picture box inside the table is drawn onto the
 * supplied Graphics, rotated and optionally bordered.
 */
namespace ZALNERO.TEOAE.TETestUIPrint
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Globalization;
    using System.Windows.Forms;
    using ZenveNo.DatabaseInterface;
    using ZenveNo.GeneralSuiteAndModuleInterface;
    using ZenveNo.Logic.Tools;
    using ZenveNo.PrintWizard;
    using ZenveNo.UI;
    using ZenveNo.GeneralHardware.TEOAE;
    using TECommon;
    using TETestData;
    using UI;

    /// <summary>
    /// Class of band table print element.
    /// </summary>
    public class PrintUIBandTable : PrintElementBase, IPrintable, IDisposable
    {
        /// <summary>
        /// Names of the page element types offered for this element; the PrintType setter switches
        /// on these names, so each must match the name given in the PageElementType collection.
        /// </summary>
        private const string defaultType = "default";
        private const string printElementName = "Table";
        private const string border = "Border";
        private const string rotateText = "Rotate";
        private const string selectEarSide = "SelectEarSide";
        private const string selectIndex = "SelectIndex";
        /// <summary>
        /// Holds the rows but is never drawn as a whole; Print paints only the labels and picture
        /// boxes found inside it.
        /// </summary>
        private readonly BandTable bandTable;
        /// <summary>
        /// Stays null until the session constructor finds a TEOAE session; PopulateSessions does
        /// nothing while it is null.
        /// </summary>
        private TESession teSession;

        /// <summary>
        /// Initializes a new instance of the PrintUIBandTable class.
        /// </summary>
        public PrintUIBandTable()
        {
            // Registers this assembly's resource manager with EnumWrapper for Stability before any
            // controls are created.
            EnumWrapper<Stability>.SetResourceManager(Properties.Resources.ResourceManager);

            PrintName = printElementName;
            PrintDisplayName = Properties.Resources.String_BandSummaryName;

            SetPrintTypes = new PageElementTypeCollection(
               new PageElementType(defaultType, Properties.Resources.String_TE, true),
               new PageElementType(selectEarSide, Properties.Resources.String_SelectEarSide, false),
               new PageElementType(selectIndex, Properties.Resources.String_SelectIndex, false),
               new PageElementType(border, Properties.Resources.String_ToggleBorder, false),
               new PageElementType(rotateText, Properties.Resources.String_Rotate, false));

            // Assigned through base so the hiding PrintType setter below, which runs actions
            // instead of storing a type, is bypassed.
            base.PrintType = GetPrintTypes[0];

            // Docked to the top so the table takes the element's width, while its height comes
            // from its own layout.
            bandTable = new BandTable
            {
                Dock = DockStyle.Top
            };

            Controls.Add(bandTable);
        }

        /// <summary>
        /// set data as defined in ElementSettings and KeepElementSettings
        /// </summary>
        protected override void SetData()
        {
            base.SetData();
            // Rows are rebuilt after the base class has applied the settings, so a changed ear
            // side or index shows up in the table.
            PopulateSessions();
        }

        /// <summary>
        /// set data as defined in ElementSettings and KeepElementSettings
        /// </summary>
        protected override void GetData()
        {
            base.GetData();
            PopulateSessions();
        }

        /// <summary>
        /// Initializes a new instance of the  PrintUIBandTable class.
        /// </summary>
        /// <param name="sessions">Collection of session</param>
        public PrintUIBandTable(IEnumerable<ISession> sessions)
            : this()
        {
            // Only the first session whose module is TEOAE is used and later ones are ignored;
            // with no such session the table stays empty.
            foreach (var session in sessions)
            {
                if (session.Module == ModuleId.TEOAE)
                {
                    teSession = new TESession(session);
                    break;
                }
            }

            PopulateSessions();
        }

        /// <summary>
        /// populate sessions to the band table
        /// </summary>
        private void PopulateSessions()
        {
            // Index is 1-based, so an index of 3 needs at least three tests; a larger index
            // returns before the existing rows are touched.
            if (teSession == null || ElementSettings.Index > teSession.Tests.Count)
            {
                return;
            }
            
            bandTable.Side = ElementSettings.EarSide;
            // Old rows are removed before the early return below, so a side without calculated
            // lines ends up with an empty table.
            bandTable.Rows.Clear();
            int testIdx = ElementSettings.Index - 1;
            var test = teSession.Tests[testIdx];
            // The session's pin spacing is copied onto the test before its bands are recalculated
            // for the selected side.
            test.PinSpacing = teSession.PinSpacing;
            test.RecalculateBands(test.Settings, bandTable.Side);
            if (teSession.Tests[testIdx].GetCalcLinesCount(bandTable.Side) == 0)
            {
                return;
            }

            int line = 0;
            // Rows follow the protocol's line definitions for the same test index; the line
            // counter pairs each definition with the test's noise, signal and result at that
            // position.
            foreach (var testLineData in teSession.ProtocolSettings.Tests[testIdx].TestLineData)
            {
                var noise = teSession.Tests[testIdx].GetNoise(line, bandTable.Side);
                var signal = teSession.Tests[testIdx].GetSignal(line, bandTable.Side);

                var amplitude = Extensions.DoubleExtension.ToString(signal, 1);
                var noiseAmplitude = Extensions.DoubleExtension.ToString(noise, 1);
                // The difference is taken from the formatted strings parsed back with the
                // invariant culture, so it matches the shown values; if signal and noise format as
                // "12.3" and "3.3", the difference is 9.0.
                var signalToNoise = Convert.ToDouble(amplitude, CultureInfo.InvariantCulture) - Convert.ToDouble(noiseAmplitude, CultureInfo.InvariantCulture);
                string s2N = Extensions.DoubleExtension.ToString(signalToNoise, 1);

                // A passing mandatory line gets the mandatory-OK text and any other passing line
                // gets the OK text. A failing mandatory line gets the mandatory text, and a
                // failing optional line stays empty.
                string result = string.Empty;
                if (test.GetLineResult(line, bandTable.Side) == ScreenerStatus.Pass && testLineData.Mandatory)
                {
                    result = Properties.Resources.String_ResultMandatoryOK;
                }
                else if (test.GetLineResult(line, bandTable.Side) == ScreenerStatus.Pass)
                {
                    result = Properties.Resources.String_ResultOK;
                }
                else if (testLineData.Mandatory)
                {
                    result = Properties.Resources.String_ResultMandatory;
                }

                // Without data for the side, every value column shows a dash, even though the
                // values were still computed above.
                if (teSession.Tests[testIdx].HasData(bandTable.Side))
                {
                    bandTable.Rows.Add(
                        new[]
                        {
                            testLineData.LineName,
                            amplitude + Properties.Resources.String_dB,
                            noiseAmplitude + Properties.Resources.String_dB,
                            s2N + Properties.Resources.String_dB,
                            result
                        });
                }
                else
                {
                    bandTable.Rows.Add(new[] { testLineData.LineName, "-", "-", "-", "-" });
                }

                line++;
            }

            // Reached only after the rows have been rebuilt, so the table can re-measure its new
            // rows.
            bandTable.UpdateLayout();
        }

        /// <summary>
        /// Gets or sets the print type.
        /// </summary>
        public new PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }

            set
            {
                // The setter works as a command: it runs the chosen action and never changes the
                // stored type, so the getter keeps returning the type set in the constructor.
                // Null, and any name without a case (including the default type), does nothing.
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case selectEarSide:
                            // Unlike the index selector below, choosing an ear side rebuilds the
                            // rows right away through SetData.
                            DisplayEarSideSelector();
                            SetData();
                            break;
                        case selectIndex:
                            DisplayIndexSelector();
                            break;
                        case border:
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;
                        case rotateText:
                            // Each choice turns the element by another 90 degrees; 270 plus 90
                            // reaches 360 and wraps to 0, so four choices return to the start.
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

        /// <summary>
        /// print this element
        /// </summary>
        /// <param name="content">A graphics object that represents the content of the print layout</param>
        /// <param name="controlRef">control with set properties position</param>
        /// <param name="designMode">indicate whether is called from the print design mode</param>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            // Drawing reads the element and its child controls, so a call from another thread is
            // re-run on the control's thread and this call returns.
            if (InvokeRequired)
            {
                Invoke(new PrintDelegate(Print), new object[] { content, controlRef, designMode });
                return;
            }

            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;
            // The print bounds are truncated to whole pixels and then adjusted together with the
            // Graphics by Shapes.Rotate, so both the content and the border use the rotated
            // rectangle.
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            if (designMode)
            {
                PrintForDesignMode(content, rect);
            }
            else
            {
                Print(content, rect);
            }

            // The border is drawn last, on top of the content.
            if (ElementSettings.Border)
            {
                DrawBorder(content, rect);
            }
        }

        /// <summary>
        /// get list of all controls in control (iterator)
        /// </summary>
        /// <param name="control">control to dispose</param>
        /// <returns>iterator of list of all controls in control</returns>
        public static IEnumerable<Control> GetControls(Control control)
        {
            // Yields depth first, each parent before its children, starting with the control
            // itself.
            yield return control;
            if (control.HasChildren)
            {
                foreach (Control item in control.Controls)
                {
                    foreach (Control childItem in GetControls(item))
                    {
                        yield return childItem;
                    }
                }
            }
        }

        /// <summary>
        /// private method to call from other functions
        /// </summary>
        /// <param name="content">A graphics object that represents the content of the print layout</param>
        /// <param name="rect">rectangle area in which the content will be put</param>
        private void Print(Graphics content, Rectangle rect)
        {
            // Sizing the element lets the docked table lay out to the print width before the
            // positions of its children are read.
            Size = new Size(rect.Width, rect.Height);
            foreach (var child in GetControls(bandTable))
            {
                // Only labels and picture boxes produce output; container controls are walked but
                // not drawn.
                if (child is ZenveNo.UI.Label || child is PictureBox)
                {
                    Point childLocation = child.Location;
                    // Child locations are shifted by the print rectangle's origin; a label at (5,
                    // 10) printed into a rectangle at (100, 200) is drawn at (105, 210).
                    childLocation.Offset(rect.Location);
                    var childRectangle = new Rectangle(childLocation, child.Size);
                    childRectangle.Inflate(child.Margin.Left, child.Margin.Left);
                    if (child is ZenveNo.UI.Label)
                    {
                        // The label is drawn bold when either its own font or this element's font
                        // is bold; the other style flags come from this element's font.
                        var font = new Font(child.Font, child.Font.Bold || Font.Bold ? Font.Style | FontStyle.Bold : Font.Style);
                        Shapes.DrawText(content, new Rectangle(childLocation, child.Size), child.Text, font, ((ZenveNo.UI.Label)child).TextAlign, child.ForeColor, HotkeyPrefix.None);
                    }
                    else if (child is PictureBox)
                    {
                        Shapes.DrawImage(content, new Rectangle(childLocation, child.Size), ((PictureBox)child).Image, ContentAlignment.MiddleCenter);
                    }
                }
            }
        }

        /// <summary>
        /// private method to call from print
        /// </summary>
        /// <param name="content">A graphics object that represents the content of the print layout</param>
        /// <param name="rect">rectangle area in which the content will be put</param>
        private void PrintForDesignMode(Graphics content, Rectangle rect)
        {
            // Design mode draws exactly as normal printing does.
            Print(content, rect);
        }
    }
}
