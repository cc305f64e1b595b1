namespace ZALNERO.HIT.HITTestUIPrint.Data
{
    using System;
    using ZALNERO.HIT.HITCommon;
    using ZenveNo.GeneralSuiteAndModuleInterface;

    /// <summary>
    /// Settings associated with the table printed out by the HITTestUIPrint suite
    /// </summary>
    [Serializable()]
    public class HITPrintSettings
    {
        // Fontst to use on the table
        private string font;

        // Optional text to use instead of the title of the report
        private string headerOverideText;

        // Angel (right is positive) by which to rotate text on the table
        private int rotation;

        // Test types to include in the table
        private HITTestTypes testTypes;

        // Ear Side to include in the table
        private EarSide channel;

        // Whether to put a border around the whole thing (not obeyed if grid lines are being printed - it just prints grid lines)
        private bool border;

        // If true print grid lines
        private bool gridLines;

        // Columns to print out
        private HITPrintTable selectedColumns;

        // If true print out all the limits columns
        private bool showLimits;

        #region properties

        /// <summary>
        /// Gets/sets whether all the limits columns for the file should be shown or not.
        /// </summary>
        public bool ShowLimits
        {
            get { return this.showLimits; }
            set { this.showLimits = value; }
        }

        /// <summary>
        /// Gets or sets the optional override text for the header (defaults to the report title).
        /// </summary>
        public string HeaderOverideText
        {
            // Null and empty strings are stored unchanged; this property does not decide which one
            // means "use the report title".
            get { return this.headerOverideText; }
            set { this.headerOverideText = value; }
        }
        
        /// <summary>
        /// Gets or sets if we should print a border.  This table is ignored if we are going to print the grid lines.
        /// </summary>
        public bool Border
        {
            // Border and GridLines are stored independently, so both can be true at once; this
            // class does not clear one when the other is set.
            get { return this.border; }
            set { this.border = value; }
        }

        /// <summary>
        /// Gets or sets the test types that are to be displayed.
        /// </summary>
        public HITTestTypes TestTypes
        {
            get { return this.testTypes; }
            set { this.testTypes = value; }
        }
        
        /// <summary>
        /// Gets or sets the Columns that are to be displayed.
        /// </summary>
        public HITPrintTable SelectedColumns
        {
            // The same object that is passed in is kept and returned, so changes made through
            // either reference affect these settings.
            get { return this.selectedColumns; }
            set { this.selectedColumns = value; }
        }

        /// <summary>
        /// Gets or sets the ear side to be displayed.
        /// </summary>
        public EarSide EarSide
        {
            // Backed by the field named channel. Because the class is [Serializable], stored data
            // is keyed by private field names, so renaming that field breaks reading earlier saved
            // settings.
            get { return this.channel; }
            set { this.channel = value; }
        }

        /// <summary>
        /// Gets or sets the font name for the table (if null - defaults to Ariel).
        /// </summary>
        public string Font
        {
            // The stored name is returned as is, including null, and any string is accepted; no
            // default font is substituted in this class.
            get { return this.font; }
            set { this.font = value; }
        }

        /// <summary>
        /// Gets or sets the degrees of rotation of the text (rotated right).
        /// </summary>
        public int Rotation
        {
            // Any int is stored without range checks or normalising, so 450 stays 450 rather than
            // becoming 90, and negative values are kept.
            get { return this.rotation; }
            set { this.rotation = value; }
        }

        /// <summary>
        /// Gets or sets if the table should include the gridlines.  If True the border field is ignored.
        /// </summary>
        public bool GridLines
        {
            get { return this.gridLines; }
            set { this.gridLines = value; }
        }

        /// <summary>
        /// Gets or sets the instance Id (used to tell which print out table was generated).
        /// </summary>
        public int InstanceId { get; set; }

        #endregion // properties
    }
}
