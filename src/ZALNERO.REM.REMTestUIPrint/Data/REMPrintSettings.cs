using System;

using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.REM.REMTestUIPrint.Data
{
    /// <summary>
    /// Holds the print settings
    /// </summary>
    [Serializable]
    public class REMPrintSettings 
    {
        #region Public Members

        /// <summary>
        /// gets or sets whether the aided curve needs to printed
        /// </summary>
        public bool Aided
        {
            // Both curve flags default to false, so neither the aided nor the unaided curve is
            // printed until a caller enables it.
            get { return aided; }
            set { aided = value; }
        }

        /// <summary>
        /// gets or sets whether the unaided curve needs to printed
        /// </summary>
        public bool UnAided
        {
            get { return unaided; }
            set { unaided = value; }
        }

        /// <summary>
        /// gets or sets whether images needs to be included
        /// </summary>
        public bool Images
        {
            get { return sampleImages; }
            set { sampleImages = value; }
        }

        /// <summary>
        /// gets or sets whether borders must be printed
        /// </summary>
        public bool Border
        {
            get { return border; }
            set { border = value; }
        }

        /// <summary>
        /// gets or sets the test types applicable to printing
        /// </summary>
        public REMCommon.REMTestType TestTypes
        {
            // The test types are kept exactly as assigned, with no checking, so whatever
            // combination the caller sets is what printing later reads back.
            get { return testTypes; }
            set { testTypes = value; }
        }

        /// <summary>
        /// gets or sets the columns to show
        /// </summary>
        public REMCommon.REMPrintTable SelectedColumns
        {
            // Selected columns are stored without validation, and the value the caller assigns is
            // what printing uses to choose table columns.
            get { return selectedColumns; }
            set { selectedColumns = value; }
        }

        /// <summary>
        /// gets or sets the ear side to display
        /// </summary>
        public ZenveNo.GeneralSuiteAndModuleInterface.EarSide EarSide
        {
            get { return channel; }
            set { channel = value; }
        }
        /// <summary>
        /// gets or sets the font to use
        /// </summary>
        public string Font
        {
            get { return font; }
            set { font = value; }
        }

        /// <summary>
        /// gets/sets the rotation of printable objects
        /// </summary>
        public int Rotation
        {
            // The rotation is kept as a plain int with no range check, so any value a caller
            // assigns is stored and returned unchanged.
            get { return rotation; }
            set { rotation = value; }
        }

        /// <summary>
        /// gets/sets whether or not to show gridlines
        /// </summary>
        public bool GridLines
        {
            get { return gridLines; }
            set { gridLines = value; }
        }

        /// <summary>
        /// gets/sets the curve view
        /// </summary>
        public REMCommon.CurveViewType CurveView
        {
            get { return curveView; }
            set { curveView = value; }
        }

        /// <summary>
        /// gets/sets the header override text
        /// </summary>
        public string HeaderOverideText
        {
            get { return headerOverideText; }
            set { headerOverideText = value; }
        }

        /// <summary>
        /// gets/sets the instance id
        /// </summary>
        public int InstanceId { get; set; }

        /// <summary>
        /// gets/sets the REOR test index
        /// </summary>
        public int TestIndexREOR
        {
            // Each test index defaults to zero and is stored without any bounds check; a caller
            // reading one must make sure it still falls within that test's results before using
            // it.
            get { return testIndexREOR; }
            set { testIndexREOR = value; }
        }

        /// <summary>
        /// gets/sets the REAR test index
        /// </summary>
        public int TestIndexREAR
        {
            get { return testIndexREAR; }
            set { testIndexREAR = value; }
        }

        
        /// <summary>
        /// gets/sets the REIG test index
        /// </summary>
        public int TestIndexREIG
        {
            get { return testIndexREIG; }
            set { testIndexREIG = value; }
        }

        
        /// <summary>
        /// gets/sets the Input Ouput test index
        /// </summary>
        public int TestIndexInputOutput
        {
            get { return testIndexInputOutput; }
            set { testIndexInputOutput = value; }
        }

        /// <summary>
        /// gets/sets the Directionality test index
        /// </summary>
        public int TestIndexDirectionality
        {
            get { return testIndexDirectionality; }
            set { testIndexDirectionality = value; }
        }

        /// <summary>
        /// gets/sets the Speechmap test index
        /// </summary>
        public int TestIndexSpeechmap
        {
            get { return testIndexSpeechmap; }
            set { testIndexSpeechmap = value; }
        }
        #endregion

        #region Private Members

        /// <summary>
        /// The class is marked Serializable, so every field here is part of the stored form;
        /// renaming, adding or removing a field changes what earlier saved settings load into.
        /// </summary>
        string font;
        int rotation;
        REMCommon.REMTestType testTypes;
        /// <summary>
        /// The ear side is kept in a field named channel but exposed through the EarSide property,
        /// so code that touches the field directly must treat it as the ear side.
        /// </summary>
        EarSide channel;
        bool border;
        bool aided;
        bool unaided;
        bool sampleImages;
        bool gridLines;
        REMCommon.REMPrintTable selectedColumns;
        /// <summary>
        /// Header override text starts as an empty string rather than null, so reading it before it
        /// is set yields "" and callers can test for emptiness without a null check; Font, by
        /// contrast, stays null until set.
        /// </summary>
        string headerOverideText = "";
        REMCommon.CurveViewType curveView;
        int testIndexREOR;
        int testIndexREAR;
        int testIndexREIG;
        int testIndexInputOutput;
        int testIndexDirectionality;
        int testIndexSpeechmap;

        #endregion

       
    }
}
