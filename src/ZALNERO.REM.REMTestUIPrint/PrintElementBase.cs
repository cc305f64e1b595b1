using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;
using ZenveNo.PrintWizard.GeneralPrintElements.UI;
using ZenveNo.UI.Logic;
using REMCommon;
using ZALNERO.REM.REMTestUIPrint.Data;
using ZALNERO.REM.REMTestUIPrint.UI;
using ZALNERO.REM.TestData;

namespace ZALNERO.REM.REMTestUIPrint
{
    /// <summary>
    /// Base of the REM print elements: the print types and names, the element settings and their
    /// serialized form, and the REM sessions to print with the curves chosen from them. The
    /// elements declare IPrintable themselves and put their own PrintType and Print in front of
    /// these.
    /// </summary>
    public class PrintElementBase : UserControl
    {
        #region Delegates

        /// <summary>
        /// Matches the public Print signature so an element can marshal a print call onto the UI
        /// thread through Control.Invoke.
        /// </summary>
        protected delegate void PrintDelegate(Graphics content, IControl controlRef, bool designMode);

        #endregion

        #region Variables

        /// <summary>
        /// The element settings; the elements read and change them directly.
        /// </summary>
        protected REMPrintSettings elementSettings;

        private PageElementTypeCollection printTypes;
        private PageElementType printType;
        private string printName;
        private string printText;
        private string printSettings;

        private List<SessionData> sessionDataList;
        private readonly List<ZALNERO.REM.TestData.TestData> testDataList = new List<ZALNERO.REM.TestData.TestData>();

        #endregion

        #region Constructor

        public PrintElementBase()
        {
            this.SetStyle(ControlStyles.ResizeRedraw, false);
            this.SetStyle(ControlStyles.ContainerControl, false);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            this.Name = "PageElement";
            this.BackColor = Color.White;
            this.Font = ZenveNo.UI.Fonts.Normal;

            // Both ears, aided and unaided, every column, no test type chosen yet; serialized at
            // once so PrintSettings is never null.
            this.elementSettings = new REMPrintSettings();
            this.elementSettings.EarSide = EarSide.Both;
            this.elementSettings.Border = true;
            this.elementSettings.Aided = true;
            this.elementSettings.UnAided = true;
            this.elementSettings.SelectedColumns = REMPrintTable.All;
            this.elementSettings.InstanceId = 1;
            this.SetData();

            this.printTypes = new PageElementTypeCollection(new PageElementType("default", "default", true));
            this.printType = printTypes[0];
            this.printName = this.Name;
            this.printText = string.Empty;
        }

        #endregion

        #region Print members

        /// <summary>
        /// Sets the print types; read them back through GetPrintTypes.
        /// </summary>
        public PageElementTypeCollection SetPrintTypes
        {
            set { printTypes = value; }
        }

        public PageElementTypeCollection GetPrintTypes
        {
            get { return printTypes; }
        }

        public virtual PageElementType PrintType
        {
            get { return printType; }
            set { printType = value; }
        }

        public string PrintName
        {
            get { return printName; }
            set { printName = value; }
        }

        public string PrintDisplayName
        {
            get { return printText; }
            set { printText = value; }
        }

        public Bitmap PrintDisplayImage
        {
            get { return null; }
        }

        /// <summary>
        /// The element settings as serialized XML; a different string is read into
        /// ElementSettings at once.
        /// </summary>
        public virtual string PrintSettings
        {
            get { return printSettings; }
            set
            {
                if (value != printSettings)
                {
                    printSettings = value;
                    GetData();
                }
            }
        }

        /// <summary>
        /// Draws the display name in the bounds; the elements draw their content instead.
        /// </summary>
        public virtual void Print(Graphics content, IControl controlRef, bool designMode)
        {
            Rectangle rect = Rectangle.Truncate(controlRef.PrintBounds);
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            content.DrawString(PrintDisplayName, Font, Brushes.Black, rect, format);
        }

        #endregion

        #region Settings and data

        public REMPrintSettings ElementSettings
        {
            get { return elementSettings; }
            set { elementSettings = value; }
        }

        /// <summary>
        /// The REM sessions to print; null until PopulateSessions has run.
        /// </summary>
        public List<SessionData> SessionDataList
        {
            get { return sessionDataList; }
        }

        /// <summary>
        /// The curves chosen for printing.
        /// </summary>
        public List<ZALNERO.REM.TestData.TestData> TestDataList
        {
            get { return testDataList; }
        }

        /// <summary>
        /// Reads the REM sessions among the given database sessions (others are left out).
        /// </summary>
        protected void PopulateSessions(IEnumerable<ISession> sessions)
        {
            sessionDataList = new List<SessionData>();
            if (sessions == null)
            {
                return;
            }
            foreach (ISession session in sessions)
            {
                if (session != null && session.Module == ModuleId.REM)
                {
                    sessionDataList.Add(new SessionData(session));
                }
            }
        }

        /// <summary>
        /// Reads ElementSettings (and the font) from PrintSettings.
        /// </summary>
        protected virtual void GetData()
        {
            elementSettings = (REMPrintSettings)Serializer.XmlDeserialize(printSettings, typeof(REMPrintSettings));
            if (elementSettings.Font != null)
            {
                this.Font = Serializer.ToFont(elementSettings.Font);
            }
        }

        /// <summary>
        /// Writes ElementSettings into PrintSettings.
        /// </summary>
        protected virtual void SetData()
        {
            printSettings = Serializer.XmlSerialize(elementSettings);
        }

        #endregion

        #region Dialogs

        /// <summary>
        /// Lets the user choose the test types, the ear side, the curve view and which test of a
        /// type to print.
        /// </summary>
        protected virtual void DisplayTypeSelector()
        {
            GraphType form = new GraphType(false, false, true);
            form.TestTypes = elementSettings.TestTypes;
            form.EarSide = elementSettings.EarSide;
            form.CurveView = elementSettings.CurveView;
            form.TestIndexREOR = elementSettings.TestIndexREOR;
            form.TestIndexREAR = elementSettings.TestIndexREAR;
            form.TestIndexREIG = elementSettings.TestIndexREIG;
            form.TestIndexInputOutput = elementSettings.TestIndexInputOutput;
            form.TestIndexDirectionality = elementSettings.TestIndexDirectionality;
            form.TestIndexSpeechmap = elementSettings.TestIndexSpeechmap;
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                elementSettings.TestTypes = form.TestTypes;
                elementSettings.EarSide = form.EarSide;
                elementSettings.CurveView = form.CurveView;
                elementSettings.TestIndexREOR = form.TestIndexREOR;
                elementSettings.TestIndexREAR = form.TestIndexREAR;
                elementSettings.TestIndexREIG = form.TestIndexREIG;
                elementSettings.TestIndexInputOutput = form.TestIndexInputOutput;
                elementSettings.TestIndexDirectionality = form.TestIndexDirectionality;
                elementSettings.TestIndexSpeechmap = form.TestIndexSpeechmap;
                SetData();
            }
        }

        /// <summary>
        /// Turns the element a quarter further (after 270 degrees back to 0) and stores it.
        /// </summary>
        protected void RotateElement()
        {
            elementSettings.Rotation += 90;
            if (elementSettings.Rotation >= 360)
            {
                elementSettings.Rotation = 0;
            }
            SetData();
        }

        /// <summary>
        /// Lets the user choose the font and the border.
        /// </summary>
        protected void DisplayFormatDialog()
        {
            Format format = new Format();
            format.Text = PrintDisplayName;
            format.Border = elementSettings.Border;
            format.EnableTextWrap = false;
            format.EnableFitToSize = false;
            format.TextFont = elementSettings.Font != null ? Serializer.ToFont(elementSettings.Font) : ZenveNo.UI.Fonts.Normal;
            if (format.ShowDialog(this) == DialogResult.OK)
            {
                elementSettings.Font = Serializer.ToString(format.TextFont);
                elementSettings.Border = format.Border;
                this.Font = format.TextFont;
                SetData();
            }
        }

        #endregion

        #region Drawing helpers

        /// <summary>
        /// Draws a one-pixel border just inside the bounds.
        /// </summary>
        public static void DrawBorder(Graphics g, Rectangle bounds)
        {
            Rectangle borderInflated = bounds;
            borderInflated.Inflate(-1, -1);
            g.DrawRectangle(Pens.Black, borderInflated);
        }

        /// <summary>
        /// Draws the labels of a table laid out from origin, down to the first that does not fit
        /// above bottom: the gray cells filled, a light grid round each cell, the text in the
        /// label's colour and bold where the label or the element font is. Returns the height the
        /// labels take in the table.
        /// </summary>
        protected int DrawTableLabels(Graphics content, Control table, Point origin, int bottom)
        {
            int height = 0;
            foreach (Control control in GetControls(table))
            {
                ZenveNo.UI.Label label = control as ZenveNo.UI.Label;
                if (label == null)
                {
                    continue;
                }
                Point location = label.Location;
                location.Offset(origin);
                if (location.Y + label.Height > bottom)
                {
                    break;
                }
                Rectangle cell = new Rectangle(location, label.Size);
                if (label.BackColor != Color.White)
                {
                    content.FillRectangle(Brushes.LightGray, cell);
                }
                Rectangle grid = cell;
                grid.Inflate(label.Margin.Left, label.Margin.Left);
                content.DrawRectangle(Pens.LightGray, grid);
                Font font = new Font(Font, (label.Font.Bold || Font.Bold) ? Font.Style | FontStyle.Bold : Font.Style);
                ZenveNo.UI.Shapes.DrawText(content, cell, label.Text, font, label.TextAlign, label.ForeColor);
                height = Math.Max(height, label.Bottom + label.Margin.Bottom);
            }
            return height;
        }

        /// <summary>
        /// Every control inside the given one, each followed by its own children, in the order of
        /// the Controls collections.
        /// </summary>
        public static IEnumerable<Control> GetControls(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in GetControls(child))
                {
                    yield return grandChild;
                }
            }
        }

        #endregion
    }
}
