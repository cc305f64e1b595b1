using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZenveNo.DatabaseInterface;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;
using ZenveNo.PrintWizard.GeneralPrintElements.UI;
using ZenveNo.UI.Logic;
using ZALNERO.HIT.HITCommon;
using ZALNERO.HIT.HITTestUIPrint.Data;
using ZALNERO.HIT.HITTestUIPrint.UI;
using ZALNERO.HIT.TestData;

namespace ZALNERO.HIT.HITTestUIPrint
{
    /// <summary>
    /// Base of the HIT print elements: the print types, the element settings and their serialized
    /// form, and the HIT sessions to print with the curves chosen from them.
    /// </summary>
    public class PrintElementBase : UserControl, IPrintable
    {
        #region Delegates

        /// <summary>
        /// Matches the public Print signature so a derived element can marshal a print call onto
        /// the UI thread through Control.Invoke.
        /// </summary>
        protected delegate void PrintDelegate(Graphics content, IControl controlRef, bool designMode);

        #endregion

        #region Variables

        private PageElementTypeCollection printTypes;
        private PageElementType printType;
        private string printName;
        private string printText;
        private string printSettings;
        private HITPrintSettings elementSettings;

        private List<SessionData> sessionDataList;
        private readonly List<ZALNERO.HIT.TestData.TestData> testDataList = new List<ZALNERO.HIT.TestData.TestData>();
        private readonly List<bool> printSPL = new List<bool>();
        private readonly List<bool> printGain = new List<bool>();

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

            // Both ears, every column, no test type chosen yet; serialized at once so PrintSettings
            // is never null.
            this.elementSettings = new HITPrintSettings();
            this.elementSettings.EarSide = EarSide.Both;
            this.elementSettings.Border = true;
            this.elementSettings.HeaderOverideText = string.Empty;
            this.elementSettings.InstanceId = 1;
            foreach (HITPrintTable column in Enum.GetValues(typeof(HITPrintTable)))
            {
                this.elementSettings.SelectedColumns |= column;
            }
            this.SetData();

            this.printTypes = new PageElementTypeCollection(new PageElementType("default", "default", true));
            this.printType = printTypes[0];
            this.printName = this.Name;
            this.printText = string.Empty;
        }

        #endregion

        #region IPrintable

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

        public HITPrintSettings ElementSettings
        {
            get { return elementSettings; }
            set { elementSettings = value; }
        }

        /// <summary>
        /// The HIT sessions to print; null until PopulateSessions has run.
        /// </summary>
        public List<SessionData> SessionDataList
        {
            get { return sessionDataList; }
        }

        /// <summary>
        /// The curves chosen for printing.
        /// </summary>
        public List<ZALNERO.HIT.TestData.TestData> TestDataList
        {
            get { return testDataList; }
        }

        /// <summary>
        /// Per curve of TestDataList: whether its SPL curve is printed.
        /// </summary>
        protected List<bool> PrintSPL
        {
            get { return printSPL; }
        }

        /// <summary>
        /// Per curve of TestDataList: whether its gain curve is printed.
        /// </summary>
        protected List<bool> PrintGain
        {
            get { return printGain; }
        }

        /// <summary>
        /// Reads the HIT sessions among the given database sessions (others are left out).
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
                if (session != null && session.Module == ModuleId.HIT)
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
            elementSettings = (HITPrintSettings)Serializer.XmlDeserialize(printSettings, typeof(HITPrintSettings));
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
        /// Lets the user choose the test types and the ear side.
        /// </summary>
        protected virtual void DisplayTypeSelector()
        {
            GraphType form = new GraphType();
            form.TestTypes = elementSettings.TestTypes;
            form.EarSide = elementSettings.EarSide;
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                elementSettings.TestTypes = form.TestTypes;
                elementSettings.EarSide = form.EarSide;
                SetData();
            }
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
