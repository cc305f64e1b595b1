using System;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.PrintWizard;
using ZenveNo.UI;
using ZenveNo.UI.Logic;
using ZALNERO.ABRIS.ABRISTestUIPrint.Data;

namespace ZALNERO.ABRIS.ABRISTestUIPrint
{
    /// <summary>
    /// Base class for the ABRIS print elements; each element implements IPrintable and its own Print
    /// </summary>
    public class PrintElementBase : UserControl
    {
        #region Variables

        private PageElementTypeCollection printTypes;
        private PageElementType printType;
        private Bitmap printDisplayImage;
        private string printName;
        private string printText;
        private PrintSettings elementSettings;
        private string printSettings;

        #endregion

        #region Properties

        /// <summary>
        /// The print types (the element itself and its menu commands) this element supports.
        /// </summary>
        public PageElementTypeCollection SetPrintTypes
        {
            set
            {
                if (this.printTypes != value)
                    this.printTypes = value;
            }
        }

        /// <summary>
        /// PrintSettings that the element needs to remember before printing.
        /// </summary>
        public PrintSettings ElementSettings
        {
            get { return elementSettings; }
        }

        /// <summary>
        /// The element's settings as stored with the template. A new value is read into
        /// ElementSettings; an empty one reads the stored settings again.
        /// </summary>
        public string PrintSettings
        {
            get { return printSettings; }
            set
            {
                if (value != printSettings)
                {
                    if (value.Length > 0)
                        printSettings = value;

                    GetData();
                }
            }
        }

        #endregion

        #region IPrintable Members

        public PageElementTypeCollection GetPrintTypes
        {
            get { return printTypes; }
        }

        public PageElementType PrintType
        {
            get { return printType; }
            set
            {
                if (this.printType != value)
                    this.printType = value;
            }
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
            get { return printDisplayImage; }
        }

        #endregion

        #region Construction

        public PrintElementBase()
        {
            this.SetStyle(ControlStyles.ResizeRedraw, false);
            this.SetStyle(ControlStyles.ContainerControl, false);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Name = "PageElement";
            this.BackColor = Color.LightGray;
            this.Size = new Size(50, 50);
            this.Font = Fonts.Normal;
            elementSettings = new PrintSettings();
            elementSettings.Rotation = 0;
            elementSettings.EarSide = EarSide.Right;
            elementSettings.Border = true;
            elementSettings.ShowGraphView = true;
            SetData();

            this.printTypes = new PageElementTypeCollection(new PageElementType[] {
                new PageElementType("default", "default", true)
                });

            this.printType = printTypes[0];
            this.printName = this.Name;
            this.printText = String.Empty;
            this.printDisplayImage = null;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Reads ElementSettings from the stored settings string.
        /// </summary>
        protected virtual void GetData()
        {
            if (elementSettings == null)
                return;

            elementSettings = (PrintSettings)Serializer.XmlDeserialize(printSettings, typeof(PrintSettings));
            if (elementSettings.Font != null)
            {
                System.ComponentModel.TypeConverter c = System.ComponentModel.TypeDescriptor.GetConverter(typeof(Font));
                this.Font = (Font)c.ConvertFromString(elementSettings.Font);
            }
        }

        /// <summary>
        /// Stores ElementSettings in the settings string; call it after every change of
        /// ElementSettings.
        /// </summary>
        protected virtual void SetData()
        {
            printSettings = Serializer.XmlSerialize(elementSettings);
        }

        #endregion
    }
}
