/*
 * Prints the ABRIS result view by laying out an off-screen ABRISResultControl at the element's
 * size and drawing its child controls onto the print surface. Print copies the ear side and
 * graph-view choice from ElementSettings into the control, then PrintSubControls walks the control
 * tree, adding each parent's offset. Along the way it draws labels as text, status panels as
 * gradient boxes with centered captions, and charts and progress controls through their own
 * RenderForPrint. The PrintType setter opens selection dialogs or applies rotation and border
 * toggles, storing each choice in ElementSettings and calling SetData.
 */
#region UsingDirectives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using ZenveNo.PrintWizard;
using ZALNERO.ABRIS.ABRISTestData;
using ZenveNo.DatabaseInterface;
using ZALNERO.ABRIS.ABRISUIControls;
using ZenveNo.UI;
using ZenveNo.IaGraph;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using Label = ZenveNo.UI.Label;
using Panel = ZenveNo.UI.Panel;
using TableLayoutPanel = ZenveNo.UI.TableLayoutPanel;
#endregion

namespace ZALNERO.ABRIS.ABRISTestUIPrint
{
    /// <summary>
    /// Fixed GUID for the type as seen through COM interop.
    /// </summary>
    [Guid("E706162C-2DB1-4CD0-9330-548B47F2A864")]
    public class PrintUIABRISResult : ABRISTestUIPrint.PrintElementBase, IPrintable
    {
        #region Constantes

        /// <summary>
        /// Names of the entries in SetPrintTypes; the PrintType setter switches on these names.
        /// </summary>
        private const string DefaultType = "default";
        private const string PrintBorder = "Border";
        private const string RotateText = "Rotate";
        private const string EarText = "Ear";
        private const string DisplayText = "Display";

        #endregion

        private readonly IContainer components;
        private string printElementName =
            Properties.Resources.String_ABRISresult;

        #region Private Atributes

        /// <summary>
        /// Off-screen control that lays out the result; it is never shown and only its child
        /// controls' positions and contents are read while printing.
        /// </summary>
        private PrintControls.ABRISResultControl abrisDisplayControl =
            new PrintControls.ABRISResultControl();

        #endregion

        #region Constructors

        public PrintUIABRISResult()
        {
            components = new Container();
            PrintName = printElementName;
            PrintDisplayName = printElementName;
            // Only the first entry is a view; the others open a dialog or toggle a setting when
            // chosen through PrintType.
            SetPrintTypes = new PageElementTypeCollection(new[]
                                                              {
                                                                  new PageElementType(
                                                                      DefaultType, printElementName,
                                                                      true),
                                                                  new PageElementType(
                                                                      EarText, Properties.Resources.String_SelectEar,
                                                                      false),
                                                                  new PageElementType(
                                                                      DisplayText,
                                                                      Properties.Resources.String_SelectView, false),
                                                                  new PageElementType(
                                                                      PrintBorder,
                                                                      Properties.Resources.String_ToggleBorder, false),
                                                                  new PageElementType(
                                                                      RotateText,
                                                                      Properties.Resources.String_Rotate, false)
                                                              });
            // Set through base so the command switch in this class's setter does not run during
            // construction.
            base.PrintType = GetPrintTypes[0];
        }

        /// <summary>
        /// Hands the sessions to the display control, which builds its child controls from them
        /// before anything is printed.
        /// </summary>
        public PrintUIABRISResult(IEnumerable<ISession> currentSessions)
            : this()
        {
            //set the sessions
            abrisDisplayControl.PopulateSessions(currentSessions);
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

            // The chosen value is not stored; each entry acts as a command and the getter keeps
            // returning the base value.
            set
            {
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case DefaultType: // Nothing to do
                            break;

                        // The dialog opens with the current ear side; whatever it holds after
                        // closing is written to ElementSettings and to the control.
                        case EarText:{
                            SelectionDialogs.EarSelectionForm f =
                                new SelectionDialogs.EarSelectionForm();
                            f.EarSide = ElementSettings.EarSide;
                            f.ShowDialog();
                            ElementSettings.EarSide = f.EarSide;
                            abrisDisplayControl.Earside = f.EarSide;
                            SetData();
                        }
                            break;

                        // Same pattern for the graph or table view: the dialog is seeded from
                        // ElementSettings and its value is copied back afterwards.
                        case DisplayText:{
                            SelectionDialogs.DisplaySelectionForm f =
                                new SelectionDialogs.DisplaySelectionForm();
                            f.ShowGraphView = ElementSettings.ShowGraphView;
                            f.ShowDialog();
                            ElementSettings.ShowGraphView = f.ShowGraphView;
                            abrisDisplayControl.ShowGraphView = f.ShowGraphView;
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
        /// Entry used with a page control: truncates the control's bounds, applies the element's
        /// rotation, draws the content and then the border on top.
        /// </summary>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle r = Rectangle.Truncate(controlRef.PrintBounds);
            bool border = ElementSettings.Border;
            // Rotate gets r by ref, so content and border both use the rectangle it leaves.
            Shapes.Rotate(content, ref r, ElementSettings.Rotation);
            Print(content, r);
            if (border)
                DrawBorder(content, r, 0);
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
            // Children are drawn 5 px in from the element's top-left corner.
            int dx = rect.Location.X + 5,
                dy = rect.Location.Y + 5;
            // The control is sized to the page area less the 5 px inset on each side first, so the
            // child positions and sizes read below keep the children inside the element.
            abrisDisplayControl.Location = rect.Location;

            abrisDisplayControl.Size = new Size(rect.Width - 10, rect.Height - 10);
            // Settings are copied in on every print, so the output follows ElementSettings even if
            // the control was changed elsewhere.
            abrisDisplayControl.Earside = ElementSettings.EarSide;
            abrisDisplayControl.ShowGraphView = ElementSettings.ShowGraphView;
            abrisDisplayControl.Invalidate();
            // The inset origin is the starting offset; PrintSubControls adds each child's Location
            // to it.
            PrintSubControls(content, abrisDisplayControl, new Point(dx, dy));
        }

        /// <summary>
        /// Recursive walk that turns child controls into drawing calls, passing the accumulated
        /// screen origin of c as parent.
        /// </summary>
        private void PrintSubControls(Graphics g, Control c, Point parent)
        {
            foreach (Control c1 in c.Controls)
            {
                // Controls under 5 px high are skipped with all their children. Matching below is
                // by exact type, so subclasses of these types are not drawn.
                if (c1.Height >= 5)
                {
                    
                    // Absolute position, e.g. rect at (100,50) gives origin (105,55); a panel at
                    // (0,30) lands at (105,85) and a label inside it at (10,20) at (115,105).
                    Point location = new Point(c1.Location.X + parent.X, c1.Location.Y + parent.Y);
                    //If c1 is a Label, print it
                    if (typeof(Label) == c1.GetType())
                    {
                        Label lcl = (Label)c1;
                        Brush brush = new SolidBrush(lcl.ForeColor);
                        g.DrawString(lcl.Text, lcl.Font, brush, location);
                    }

                    //if c1 is a subcontainer, print its subcontrol (even if visible = false) 
                    if (typeof(TableLayoutPanel) == c1.GetType() || typeof(Panel) == c1.GetType())
                    {
                        //If c1 is the status == for ears, change coords and print text directly
                        if (c1.Tag != null && c1.Tag.ToString() == "Status")
                        {
                            Panel buttomPanel = (Panel)c1;
                            DrawStatus(g, buttomPanel, buttomPanel.BackColor, buttomPanel.Location,
                                       abrisDisplayControl.Location);
                        }
                        else
                            PrintSubControls(g, c1, location);
                    }

                    // If c1 is a Chart, print it
                    if (typeof(Chart) == c1.GetType())
                    {
                        Chart chart = (Chart)c1;
                        // Charts and progress controls draw themselves into the computed rectangle
                        // at their own size.
                        chart.RenderForPrint(g, new Rectangle(location, c1.Size));
                    }

                    // If c1 is a ProgressControl, print it
                    if (typeof(ABRISProgressControl) == c1.GetType())
                    {
                        ABRISProgressControl chart = (ABRISProgressControl)c1;
                        chart.RenderForPrint(g, new Rectangle(location.X, location.Y, c1.Width, c1.Height));
                    }
                }
            }
        }

        #endregion

        #region "HelperMethods"

        /// <summary>
        /// Sets the element's Name inside a SuspendLayout and ResumeLayout pair.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // PrintUIABRISDisplay
            // 
            
            Name = "PrintUIABRISDisplay";
            ResumeLayout(false);
        }

        /// <summary>
        /// Draws a status panel as a rounded gradient box with each visible label centered in
        /// white; a panel with no visible label draws nothing.
        /// </summary>
        public void DrawStatus(Graphics g, Panel p, Color backcolor, Point labelp, Point parent)
        {
            Rectangle r = new Rectangle(new Point(labelp.X, labelp.Y), p.Size);
            bool first = false;
            // labelp is relative to the panel's parent, so adding parent gives the panel's
            // absolute rectangle.
            r.Offset(parent);

            foreach (Control c1 in p.Controls)
            {
                if (typeof(Label) == c1.GetType() && c1.Visible)
                {
                    // The background is painted once, before the first visible label, so later
                    // labels do not repaint over earlier ones.
                    if (!first)
                    {
                        // The gradient ends 30 darker per channel, with Math.Abs keeping low
                        // channels non-negative, e.g. (200,100,20) ends at (170,70,10).
                        Shapes.DrawGradientRectangle(g, r, 5, backcolor, Color.FromArgb(Math.Abs(backcolor.R - 30),
                                                                                        Math.Abs(backcolor.G - 30),
                                                                                        Math.Abs(backcolor.B - 30)), 90);
                        // A 30-alpha white overlay adds a highlight on top of the gradient.
                        Shapes.DrawMediumReflex(g, r, 5, Color.FromArgb(30, Color.White), Color.Transparent, -90);
                        first = true;
                    }

                    Label lcl = (Label)c1;
                    SizeF size = new SizeF(g.MeasureString(lcl.Text, lcl.Font));
                    // Horizontal centering: a 120 px wide panel and 50 px wide text give an x
                    // offset of 35; the text sits 5 px below the top. Each visible label is placed
                    // at this same position.
                    PointF exactTextOffset = new PointF((float)(r.Width * 0.5 - size.Width * 0.5), 5);
                    Point textOffset = new Point((int)exactTextOffset.X, (int)exactTextOffset.Y);
                    Rectangle textRect = new Rectangle(r.Location, r.Size);
                    textRect.Offset(textOffset);
                    g.DrawString(lcl.Text, lcl.Font, new SolidBrush(Color.White), textRect);
                }
            }
        }

        /// <summary>
        /// Draws a black outline whose path comes from GetRectanglePath with border as its third
        /// argument; Print passes 0. bounds is a copy, so the caller's rectangle is unchanged.
        /// </summary>
        public void DrawBorder(Graphics g, Rectangle bounds, int border)
        {
            // The right and bottom lines go on the last column and row inside the bounds.
            bounds.Width--;
            bounds.Height--;
            using (GraphicsPath p = Shapes.GetRectanglePath(bounds, Corners.All, border))
            {
                g.DrawPath(Pens.Black, p);
            }
        }
        #endregion
        
    }
}
