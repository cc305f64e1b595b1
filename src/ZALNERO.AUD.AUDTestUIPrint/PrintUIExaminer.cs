using System.Drawing;
using System.Drawing.Text;
using ZenveNo.PrintWizard;

namespace ZALNERO.AUD.AUDTestUIPrint
{
    /// <summary>
    /// A print element showing who examined the patient, as PrintElements builds the text from
    /// the first AUD session ("Examiner: name").
    /// </summary>
    public class PrintUIExaminer : PrintElementBase, IPrintable
    {
        private const string printElementName = "Examiner";

        private readonly string examiner;

        public PrintUIExaminer(string examiner)
        {
            this.examiner = examiner;
            PrintName = printElementName;
            PrintDisplayName = Properties.Resources.textExaminer;
            // An examiner line is plain text, printed without a frame unless asked for.
            ElementSettings.Border = false;
            SetData();
            SetPrintTypes = TextPrintTypes(Properties.Resources.textExaminer);
            base.PrintType = GetPrintTypes[0];
        }

        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            set { ApplyTextPrintType(value); }
        }

        public new void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
            ZenveNo.UI.Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            // The designer shows the label alone, a print the examiner's name with it.
            string text = string.IsNullOrEmpty(examiner) ? Properties.Resources.textExaminer + ": " : examiner;
            ZenveNo.UI.Shapes.DrawText(content, rect, text, Font, ContentAlignment.MiddleLeft, Color.Black, HotkeyPrefix.None, true);

            if (ElementSettings.Border)
                DrawBorder(content, rect);
        }
    }
}
