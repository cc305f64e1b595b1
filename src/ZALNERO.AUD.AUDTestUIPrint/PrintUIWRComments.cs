/*
 * Prints the word recognition comments by laying out a WRCommentsTable control at the print size
 * and drawing its labels onto the page graphics. The constructor that takes sessions fills the
 * table from the AUD protocol that PopulateSessions provides. Print then resizes the element to
 * the print bounds, walks its controls and draws each label as a shaded or outlined cell with its
 * text.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using ZALNERO.AUD.AUDTestUIPrint.UI;
using ZenveNo.DatabaseInterface;
using ZenveNo.PrintWizard;

namespace ZALNERO.AUD.AUDTestUIPrint
{
    /// <summary>
    /// A print element showing the comments on the three word recognition lists, as the protocol
    /// of the most recent AUD session holds them.
    /// </summary>
    public class PrintUIWRComments : PrintElementBase, IPrintable
    {
        private const string printElementName = "WRComments";

        /// <summary>
        /// The table is docked to fill the element, so its layout follows the element's Size, which
        /// Print sets before it reads the labels.
        /// </summary>
        private readonly WRCommentsTable wrCommentsTable;

        public PrintUIWRComments()
        {
            wrCommentsTable = new WRCommentsTable { Dock = DockStyle.Fill };
            Controls.Add(wrCommentsTable);
            PrintName = printElementName;
            PrintDisplayName = Properties.Resources.WRComments;
            SetPrintTypes = TextPrintTypes(Properties.Resources.WRComments);
            base.PrintType = GetPrintTypes[0];
        }

        public PrintUIWRComments(IEnumerable<ISession> currentSessions)
            : this()
        {
            // PopulateSessions runs first because audProtocol is read right after it.
            PopulateSessions(currentSessions);
            // Without an AUD session the comment cells stay empty.
            if (audProtocol != null)
            {
                wrCommentsTable.Values = new[]
                {
                    audProtocol.SpeechSettings.CommentWR1,
                    audProtocol.SpeechSettings.CommentWR2,
                    audProtocol.SpeechSettings.CommentWR3
                };
            }
        }

        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            // Every print type goes to ApplyTextPrintType.
            set { ApplyTextPrintType(value); }
        }

        public new void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
            ZenveNo.UI.Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            // Matching the element to the print bounds makes the docked table lay out its labels
            // for this size.
            if (Size != rect.Size)
                Size = rect.Size;

            // The table lays its labels out at this size; they are drawn from their texts.
            foreach (Control control in GetControls(this))
            {
                var label = control as ZenveNo.UI.Label;
                if (label == null)
                    continue;
                // Label locations are relative to their parent, so the parent's location and then
                // rect's location are added to place the cell on the page.
                Point point = label.Location;
                point.Offset(label.Parent.Location);
                point.Offset(rect.Location);
                var cell = new Rectangle(point, label.Size);
                // A label with a background other than white is filled light gray, and a white one
                // gets only a light gray outline.
                if (label.BackColor != Color.White)
                    content.FillRectangle(Brushes.LightGray, cell);
                else
                    content.DrawRectangle(Pens.LightGray, cell);
                // The text uses the element's font, made bold when either the label's font or the
                // element's font is bold.
                var font = new Font(Font, label.Font.Bold || Font.Bold ? Font.Style | FontStyle.Bold : Font.Style);
                ZenveNo.UI.Shapes.DrawText(content, cell, label.Text, font, label.TextAlign, label.ForeColor, HotkeyPrefix.None, true);
            }

            if (ElementSettings.Border)
                DrawBorder(content, rect);
        }
    }
}
