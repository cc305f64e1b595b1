/*
 * Builds a print-page element for swept probe tone that writes the SweptProbetone title, centred,
 * inside its page rectangle, both in design mode and when printing. It offers ear-side and index
 * selectors plus border and rotation toggles through a PrintType assignment. Print applies the
 * rotation and then the optional border around the text.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using ZenveNo.DatabaseInterface;
using ZenveNo.UI;
using ZenveNo.PrintWizard;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    public class PrintUISweptProbetone : PrintElementBase, IPrintable
    {
        private const string border = "Border";
        private const string defaultType = "default";
        private const string printElementName = "SweptProbeTone";
        private const string rotateText = "Rotate";
        private const string selectEarSide = "SelectEarSide";
        private const string selectIndex = "SelectIndex";

        public PrintUISweptProbetone()
        {
            PrintName = printElementName;
            PrintDisplayName = Properties.Resources.SweptProbetone;

            SetPrintTypes = new PageElementTypeCollection(new[]
                {
                    new PageElementType(defaultType, Properties.Resources.Reflex, true),
                    new PageElementType(selectEarSide, Properties.Resources.SelectEarSide, false),
                    new PageElementType(selectIndex, Properties.Resources.SelectIndex, false),
                    new PageElementType(border, Properties.Resources.ToggleBorder, false),
                    new PageElementType(rotateText, Properties.Resources.Rotate, false)
                });

            base.PrintType = GetPrintTypes[0];
        }

        public PrintUISweptProbetone(IEnumerable<ISession> sessions)
            : this()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
        }

        #region IPrintable members

        public PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }
            // A menu choice arrives as an assignment. The value is not stored; the matching action
            // runs instead, and rotation wraps from 270 back to 0 after a 90 degree step.
            set
            {
                if (value != null)
                {
                    switch (value.Name)
                    {

                        case defaultType:
                            break;
                        case selectEarSide:
                            // The ear-side selector is called here without a table flag.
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

        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            // A call from another thread is sent again through Invoke to the control's own thread
            // before anything is drawn.
            if (this.InvokeRequired)
            {
                this.Invoke(new PrintDelegate(Print), new object[] { content, controlRef, designMode });
                return;
            }

            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;

            Rectangle rect = System.Drawing.Rectangle.Truncate(controlRef.PrintBounds);

            // rect is adjusted by ref, so both the text and the border use the rotated rectangle.
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            if (designMode)
            {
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

        protected void Print(Graphics content, Rectangle rect)
        {
            // The element's control size follows the rectangle before the title is drawn.
            Size = new Size(rect.Width, rect.Height);

            Shapes.DrawText(content, rect, Properties.Resources.SweptProbetone, Fonts.Normal, HorizontalAlignment.Center, Color.Black, HotkeyPrefix.None);
        }

        private void PrintForDesignMode(Graphics content, Rectangle rect)
        {
            Shapes.DrawText(content, rect, Properties.Resources.SweptProbetone, Fonts.Normal, HorizontalAlignment.Center, Color.Black, HotkeyPrefix.None);
        }

        #endregion IPrintable members
    }
}
