/*
 * Holds the options a print element keeps with its layout: ear side, test position, border,
 * rotation, a font description, a view type and a group of show flags. PrintElementBase writes an
 * instance into an XML string with SetData and reads it back with GetData. The probe-check element
 * uses ear side, index, border and rotation when it fills and draws its chart. Values are stored
 * as given with no range checks, so callers must keep them valid.
 */
using System;
using ZALNERO.TEOAE.TECommon;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.TEOAE.TETestUIPrint.Data
{
    /// <summary>
    /// Toggle attributes used by the UI elements.
    /// </summary>
    public class PrintSettings
    {
        /// <summary>
        /// Nothing is set here. The field initializers turn every show flag on, and the other
        /// fields keep their type defaults until PrintElementBase fills them in.
        /// </summary>
        public PrintSettings()
        {
        }

        /// <summary>
        /// Not backed by a field, so it starts as the enum's default value; PrintElementBase sets
        /// it to Advanced before the first serialization.
        /// </summary>
        public EchoViewType ViewType { get; set; }

        /// <summary>
        /// The font is kept as text, not as a Font object. When it is not null, GetData turns it
        /// back into a Font with the Font type converter; null leaves the control's font as it is.
        /// </summary>
        private string font;
        /// <summary>
        /// Degrees. The probe-check element adds 90 per step and resets to 0 once the value reaches
        /// 360, so 270 plus 90 gives 0.
        /// </summary>
        private int rotation;
        /// <summary>
        /// Starts false here, but PrintElementBase sets it to true, and the probe-check element
        /// flips it on each Border request.
        /// </summary>
        private bool border;
        private EarSide side;
        /// <summary>
        /// One-based test position. The probe-check element reads Tests[Index - 1], so 1 selects
        /// the first test, and it leaves the chart unchanged when Index is larger than the test
        /// count.
        /// </summary>
        private int index;

        /// <summary>
        /// Every show flag defaults to true, so a newly created object shows all items until one is
        /// switched off.
        /// </summary>
        private bool showStimulusLevel = true;
        private bool showStimulusType = true;

        private bool showStimulusStability = true;

        private bool showAcceptedSweeps = true;
        private bool showRejectedSweeps = true;
        private bool showResponseRepro = true;
        private bool showTotalOAE = true;
        private bool showABMean = true;
        private bool showABDiff = true;

        private bool showtestTime = true;
        private bool showMEP = true;

        private bool showBands = true;

        public EarSide EarSide
        {
            get
            {
                return side;
            }
            set
            {
                side = value;
            }
        }

        public bool Border
        {
            get
            {
                return border;
            }
            set
            {
                border = value;
            }
        }

        public string Font
        {
            get
            {
                return font;
            }
            set
            {
                font = value;
            }
        }

        public int Rotation
        {
            get
            {
                return rotation;
            }
            set
            {
                rotation = value;
            }
        }

        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
            }
        }

        public bool ShowStimulusLevel
        {
            get
            {
                return showStimulusLevel;
            }
            set
            {
                showStimulusLevel = value;
            }
        }

        public bool ShowStimulusType
        {
            get
            {
                return showStimulusType;
            }
            set
            {
                showStimulusType = value;
            }
        }

        public bool ShowStimulusStability
        {
            get
            {
                return showStimulusStability;
            }
            set
            {
                showStimulusStability = value;
            }
        }

        public bool ShowAcceptedSweeps
        {
            get
            {
                return showAcceptedSweeps;
            }
            set
            {
                showAcceptedSweeps = value;
            }
        }

        public bool ShowRejectedSweeps
        {
            get
            {
                return showRejectedSweeps;
            }
            set
            {
                showRejectedSweeps = value;
            }
        }

        public bool ShowResponseRepro
        {
            get
            {
                return showResponseRepro;
            }
            set
            {
                showResponseRepro = value;
            }
        }

        public bool ShowTotalOAE
        {
            get
            {
                return showTotalOAE;
            }
            set
            {
                showTotalOAE = value;
            }
        }

        public bool ShowABMean
        {
            get
            {
                return showABMean;
            }
            set
            {
                showABMean = value;
            }
        }

        public bool ShowABDiff
        {
            get
            {
                return showABDiff;
            }
            set
            {
                showABDiff = value;
            }
        }

        public bool ShowTestTime
        {
            get
            {
                return showtestTime;
            }
            set
            {
                showtestTime = value;
            }
        }

        public bool ShowMEP
        {
            get
            {
                return showMEP;
            }
            set
            {
                showMEP = value;
            }
        }

        public bool ShowBands
        {
            get
            {
                return showBands;
            }
            set
            {
                showBands = value;
            }
        }
    }
}
