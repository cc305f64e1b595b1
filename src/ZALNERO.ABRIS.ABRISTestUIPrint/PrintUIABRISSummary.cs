/*
 * Prints the ABRIS test summary by laying out an off-screen ABRISSummaryControl at the element's
 * size and drawing the text of its labels onto the print surface. Print copies the ear side and
 * six show flags from ElementSettings into the control, and PrintSubControls then walks labels and
 * nested panels, adding each parent's offset. The PrintType setter opens an ear or result-field
 * dialog, or applies rotation and border toggles, storing the choice in ElementSettings and
 * calling SetData.
 */
#region UsingDirectives

using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using ZenveNo.PrintWizard;
using ZALNERO.ABRIS.ABRISTestData;
using ZenveNo.DatabaseInterface;
using ZALNERO.ABRIS.ABRISUIControls;
using ZenveNo.UI;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using Label = ZenveNo.UI.Label;
using Panel = ZenveNo.UI.Panel;
using TableLayoutPanel = ZenveNo.UI.TableLayoutPanel;
#endregion

namespace ZALNERO.ABRIS.ABRISTestUIPrint
{
    public class PrintUIABRISSummary : ABRISTestUIPrint.PrintElementBase, IPrintable
    {
        #region Constantes

        /// <summary>
        /// Names of the entries in SetPrintTypes; the PrintType setter switches on these names.
        /// </summary>
        private const string DefaultType = "default";
        private const string PrintBorder = "Border";
        private const string RotateText = "Rotate";
        private const string EarText = "Ear";
        private const string ResultText = "Result";

        #endregion

        private readonly IContainer components;
        private string printElementName = ZALNERO.ABRIS.ABRISTestUIPrint.Properties.Resources.String_TestSummary;

        #region Private Atributes

        /// <summary>
        /// Off-screen control whose child labels supply the printed text and positions.
        /// </summary>
        private PrintControls.ABRISSummaryControl abrisControl = new PrintControls.ABRISSummaryControl();

        #endregion

        #region Constructors
        public PrintUIABRISSummary()
        {
            components = new Container();
            PrintName = printElementName;
            PrintDisplayName = printElementName;
            // Only the first entry is a view; the others open a dialog or toggle a setting when
            // chosen.
            SetPrintTypes = new PageElementTypeCollection(new[]
            {
                new PageElementType(DefaultType, printElementName, true),
                new PageElementType(EarText, Properties.Resources.String_SelectEar, false),
                new PageElementType(ResultText, Properties.Resources.String_SelectResults, false),
                new PageElementType(PrintBorder, Properties.Resources.String_ToggleBorder, false),
                new PageElementType(RotateText, Properties.Resources.String_Rotate, false)
            });
            // Set through base so the command switch in this class's setter does not run during
            // construction.
            base.PrintType = GetPrintTypes[0];
        
        }

        /// <summary>
        /// The control builds its labels from these sessions before any print.
        /// </summary>
        public PrintUIABRISSummary(IEnumerable<ISession> currentSessions):this()
        {
        //set the sessions
        abrisControl.PopulateSessions(currentSessions);
        }
        
        #endregion

        #region "Printing"

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                {
                    components.Dispose();
                }

            base.Dispose(disposing);
        }

        public new PageElementType PrintType
        {

            get { return base.PrintType; }

            // The value is not stored; each entry runs as a command and the getter keeps returning
            // the base value.
            set
            {
                if (value != null)
                {
                    
                    switch (value.Name)
                    {
                        case DefaultType: // Nothing to do
                            break;

                        // The dialog opens with the current ear side and its value after closing
                        // goes to ElementSettings and then to the control.
                        case EarText:{
                            SelectionDialogs.EarSelectionForm f =
                                new SelectionDialogs.EarSelectionForm();
                            f.EarSide = ElementSettings.EarSide;
                            f.ShowDialog();
                            ElementSettings.EarSide = f.EarSide;
                            abrisControl.Earside = ElementSettings.EarSide;
                            SetData();
                        }
                            break;

                        // Each of the six flags is seeded from ElementSettings, read back after
                        // the dialog closes, and passed to SetShow in the same order Print uses.
                        // ShowIntensity is paired with the form's ShowStimulusIntensity.
                        case ResultText:{
                            SelectionDialogs.ResultSelectionForm f =
                                new SelectionDialogs.ResultSelectionForm();
                            f.ShowStimulusType = ElementSettings.ShowStimulusType;
                            f.ShowStimulusIntensity = ElementSettings.ShowIntensity;
                            f.ShowNoise = ElementSettings.ShowNoise;
                            f.ShowTransducer = ElementSettings.ShowTransducer;
                            f.ShowTime = ElementSettings.ShowTime;
                            f.ShowElectrodes = ElementSettings.ShowElectrodes;
                            f.ShowDialog();
                            ElementSettings.ShowStimulusType = f.ShowStimulusType;
                            ElementSettings.ShowIntensity = f.ShowStimulusIntensity;
                            ElementSettings.ShowNoise = f.ShowNoise;
                            ElementSettings.ShowTransducer = f.ShowTransducer;
                            ElementSettings.ShowTime = f.ShowTime;
                            ElementSettings.ShowElectrodes = f.ShowElectrodes;
                            abrisControl.SetShow(f.ShowStimulusType, f.ShowStimulusIntensity, f.ShowNoise,
                                                 f.ShowTransducer, f.ShowTime, f.ShowElectrodes);
                            SetData();
                        }
                            break;

                        // Quarter turns that wrap, e.g. 270 + 90 = 360 becomes 0.
                        case RotateText:
                            // Rotate the element
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                                ElementSettings.Rotation = 0;
                            SetData();
                            break;

                        case PrintBorder: // toggle the border
                            ElementSettings.Border = !ElementSettings.Border;
                            SetData();
                            break;

                    }
                }
            }

        }

        /// <summary>
        /// Entry used with a page control: truncates the bounds, applies the element's rotation,
        /// draws the content and then the border on top.
        /// </summary>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle r = Rectangle.Truncate(controlRef.PrintBounds);
            bool border = ElementSettings.Border;
            Shapes.Rotate(content, ref r, ElementSettings.Rotation);
            Print(content, r);
            if (border)
                DrawBorder(content, r);
        }

        /// <summary>
        /// Draws into a given rectangle with no rotation and no border.
        /// </summary>
        public void Print(Graphics content, Rectangle r, bool designMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle R = r;
            Shapes.Rotate(content, ref R, 0);
            Print(content, R);
        }

        protected void Print(Graphics content, Rectangle rect)
        {
            // Labels are drawn 5 px in from the element's top-left corner.
            int dx = rect.Location.X + 5,
                dy = rect.Location.Y + 5;
            abrisControl.Location = rect.Location;

            // Sized less the 5 px inset on each side, so the labels stay inside the element.
            abrisControl.Size = new Size(rect.Width - 10, rect.Height - 10);
            // Ear side and show flags are copied from ElementSettings on every print, so the
            // control's layout matches the saved choices.
            abrisControl.Earside = ElementSettings.EarSide;
            abrisControl.SetShow(ElementSettings.ShowStimulusType, ElementSettings.ShowIntensity,
                                 ElementSettings.ShowNoise, ElementSettings.ShowTransducer, ElementSettings.ShowTime,
                                 ElementSettings.ShowElectrodes);
            abrisControl.Invalidate();
            PrintSubControls(content, abrisControl, new Point(dx, dy));
        }

        /// <summary>
        /// Recursive walk that draws only labels, carrying the accumulated absolute origin of c as
        /// parent.
        /// </summary>
        private void PrintSubControls(Graphics g, Control c, Point parent)
        {
            foreach (Control c1 in c.Controls)
            {
                // Absolute position: rect at (100,50) gives origin (105,55), and a label at
                // (10,20) in the top level prints at (115,75).
                Point location = new Point(c1.Location.X + parent.X, c1.Location.Y + parent.Y);
                //If c1 is a Label, print it
                if (typeof(Label) == c1.GetType())
                {
                    Label lcl = (Label)c1;
                    // Labels under 5 px high are skipped; unlike labels, panels are recursed
                    // whatever their height.
                    if (lcl.Height < 5)
                        continue;
                    Brush brush = new SolidBrush(lcl.ForeColor);
                    g.DrawString(lcl.Text, lcl.Font, brush, location);
                }

                //if c1 is a subcontainer, print its subcontrol (even if visible = false) 
                if (typeof(TableLayoutPanel) == c1.GetType() || typeof(Panel) == c1.GetType())
                {
                    PrintSubControls(g, c1, location);
                }
            }
        }

        #endregion

        #region "HelperMethods"

        /// <summary>
        /// Sets the element's Name and applies the "$this" resources of this type from its resource
        /// file.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PrintUIABRISSummary));
            SuspendLayout();
            // 
            // PrintUIABRISResult
            // 
            
            Name = "PrintUIABRISResult";
            resources.ApplyResources(this, "$this");
            ResumeLayout(false);
        }

        /// <summary>
        /// Draws a square-cornered black outline; bounds is a copy, so shrinking it leaves the
        /// caller's rectangle unchanged.
        /// </summary>
        public void DrawBorder(Graphics g, Rectangle bounds)
        {
            // The right and bottom lines go on the last column and row inside the bounds.
            bounds.Width--;
            bounds.Height--;
            using (GraphicsPath p = Shapes.GetRectanglePath(bounds, Corners.All, 0))
            {
                g.DrawPath(Pens.Black, p);
            }
        }
        #endregion
        
    }
}
