namespace ZALNERO.IMP.ImpTestUIPrint.Data
{
    using System;
    using ZenveNo.GeneralSuiteAndModuleInterface;

    /// <summary>
    /// Definition of print settings
    /// </summary>
    public class PrintSettings
    {
        /// <summary>
        /// Holds the font.
        /// </summary>
        private string font;

        /// <summary>
        /// Holds the rotation.
        /// </summary>
        private int rotation;

        /// <summary>
        /// Holds border property
        /// </summary>
        private bool border;

        /// <summary>
        /// Holds ear side of test
        /// </summary>
        private EarSide channel;

        /// <summary>
        /// Holds reflex type property
        /// </summary>
        private ReflexType reflexType;

        /// <summary>
        /// Holds index
        /// </summary>
        private int index;

        /// <summary>
        /// Holds the showY vlaue
        /// </summary>
        private bool showY;

        /// <summary>
        /// Holds the showB vlaue
        /// </summary>
        private bool showB;

        /// <summary>
        /// Holds the showG vlaue
        /// </summary>
        private bool showG;

        /// <summary>
        /// Holds the zoomFactor vlaue
        /// </summary>
        private ZoomFactor zoomFactor;

        /// <summary>
        /// Holds the viewAngle value
        /// </summary>
        private ViewAngle viewAngle;

        /// <summary>
        /// Only these two fields get explicit defaults. Every other field keeps its language
        /// default: Font is null, Rotation and Index are 0, Border is false, and ZoomFactor,
        /// EarSide, ReflexType and ReflexPrintType hold the enum value numbered 0.
        /// </summary>
        public PrintSettings()
        {
            // ShowY starts true while ShowB and ShowG start false, so a new instance shows only Y
            // until a caller changes these flags.
            this.showY = true;
            // ViewAngle is set explicitly rather than left at the enum's zero value, so Screen is
            // the starting angle even if Screen is not that enum's first member.
            this.viewAngle = ViewAngle.Screen;
        }

        /// <summary>
        /// Reflex type getter and setter
        /// </summary>
        public ReflexType ReflexType { get => this.reflexType; set => this.reflexType = value; }

        /// <summary>
        /// Reflex print type getter and setter
        /// </summary>
        public ReflexPrintType ReflexPrintType { get; set; }

        /// <summary>
        /// EarSide property getter and setter
        /// </summary>
        public EarSide EarSide { get => this.channel; set => this.channel = value; }

        /// <summary>
        /// Border property getter and setter
        /// </summary>
        public bool Border { get => this.border; set => this.border = value; }

        /// <summary>
        /// Font getter and setter
        /// </summary>
        public string Font { get => this.font; set => this.font = value; }

        /// <summary>
        /// Rotation getter and setter
        /// </summary>
        public int Rotation { get => this.rotation; set => this.rotation = value; }

        /// <summary>
        /// Index getter and setter
        /// </summary>
        public int Index { get => this.index; set => this.index = value; }

        /// <summary>
        /// ShowB propery getter and setter
        /// </summary>
        public bool ShowB { get => this.showB; set => this.showB = value; }

        /// <summary>
        /// ShowY propery getter and setter
        /// </summary>
        public bool ShowY { get => this.showY; set => this.showY = value; }

        /// <summary>
        /// ShowG propery getter and setter
        /// </summary>
        public bool ShowG { get => this.showG; set => this.showG = value; }

        /// <summary>
        /// ZoomFactor propery getter and setter
        /// </summary>
        public ZoomFactor ZoomFactor { get => this.zoomFactor; set => this.zoomFactor = value; }

        /// <summary>
        /// ViewAngle propery getter and setter
        /// </summary>
        public ViewAngle ViewAngle { get => this.viewAngle; set => this.viewAngle = value; }
    }
}
