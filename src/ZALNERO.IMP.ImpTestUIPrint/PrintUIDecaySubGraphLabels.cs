/*
 * Shows four labelled readings (level, pressure, stimulus and decay), each as a resource caption,
 * a value and a unit, in two columns that are centred again on every resize, and can paint those
 * labels onto an outside Graphics. Each property setter stores its string and rebuilds only its
 * own label's text, picking the short caption when the control is narrower than 200 pixels.
 * resizeFields rebuilds all four texts and then moves the columns: level and stimulus on the left,
 * pressure and decay on the right. DrawLabels hands each child label's text, font, size, alignment
 * and position to Shapes.DrawText, so it paints whatever the setters and the last resize left
 * behind.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using ZALNERO.IMP.ImpTestUIPrint.Properties;
using ZenveNo.UI;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    public partial class PrintUIDecaySubGraphLabels : UserControl
    {
        #region Private class members.

        /// <summary>
        /// These hold the strings last passed to the properties after any substitution with "-",
        /// and are read back both by the setters and by resizeFields when rebuilding label texts.
        /// </summary>
        private string levelValue;
        private string levelUnit;
        private string pressureValue;
        private string pressureUnit;
        private string stimulusValue;
        private string stimulusUnit;
        private string decayValue;
        private string decayUnit;

        #endregion
        #region Constructor.

        /// <summary>
        /// Constructor for the class.
        /// </summary>
        public PrintUIDecaySubGraphLabels()
        {
            InitializeComponent();
            // Called once directly so texts and column positions exist before any resize; the
            // fields are still null here, so each label shows only its caption, ": " and a space,
            // with no value or unit.
            resizeFields(null, null);
            // Subscribed after the first call, so every later width change rebuilds the texts with
            // the right caption length and centres the columns again.
            this.Resize += new EventHandler(resizeFields);            
        }

        #endregion
        #region Public methods.        

        /// <summary>
        /// Draw labels.
        /// </summary>
        public void DrawLabels(Graphics content, Rectangle bounds)
        {            
            Point labelLocation;            

            // Every child control must be a ZenveNo.UI.Label, because the foreach casts each one
            // and any other control type would throw.
            foreach ( ZenveNo.UI.Label l in Controls )
            {
                // The child's Location is relative to this control, so it is shifted by this
                // control's Location and then by bounds.Location; for example a label at (10,5) in
                // a control at (20,30) drawn into bounds at (100,200) ends up at (130,235).
                labelLocation = l.Location;
                labelLocation.Offset(Location);
                labelLocation.Offset(bounds.Location);
                Shapes.DrawText
                    ( content
                    , new Rectangle(labelLocation, l.Size)
                    , l.Text
                    , l.Font
                    , l.TextAlign
                    , l.ForeColor
                    , HotkeyPrefix.Show
                    , true
                    );
            }
        }

        #endregion
        #region Eventhandlers.

        private void resizeFields(object sender, EventArgs e)
        {
            // The same 200-pixel test is repeated in every setter, so changing the threshold here
            // alone would make setters and resizing choose different captions.
            if (this.Width < 200)
            {
                levelLabel.Text = Properties.Resources.LevelTextShort + ": " + levelValue + " " + levelUnit;
                pressureLabel.Text = Properties.Resources.PressureTextShort + ": " + PressureValue + " " + PressureUnit;
                stimulusLable.Text = Properties.Resources.StimulusTextShort + ": " + stimulusValue + " " + stimulusUnit;
                decayLabel.Text = Properties.Resources.DecayTextShort + ": " + decayValue + " " + decayUnit;
            }
            else
            {
                levelLabel.Text = Properties.Resources.LevelText + ": " + levelValue + " " + levelUnit;
                pressureLabel.Text = Properties.Resources.PressureText + ": " + PressureValue + " " + PressureUnit;
                stimulusLable.Text = Properties.Resources.StimulusText + ": " + stimulusValue + " " + stimulusUnit;
                decayLabel.Text = Properties.Resources.DecayText + ": " + decayValue + " " + decayUnit;
            }

            // The left column is as wide as the wider of level and stimulus plus a 40-pixel gap,
            // and the total adds the wider of pressure and decay; the widths are read after the
            // texts above are set, so this must stay after them.
            int col1 = Math.Max(levelLabel.Width, stimulusLable.Width) + 40;
            int allSize = col1 + Math.Max(pressureLabel.Width, decayLabel.Width);

            // The spare width is split evenly on both sides; with Width 400, level 100, stimulus
            // 120, pressure 90 and decay 110, col1 is 160, allSize 270, offset 65 and col2 225.
            // When the content is wider than the control, offset goes negative and the left column
            // starts past the left edge.
            int offset = (this.Width - allSize) / 2;
            int col2 = offset + col1;

            // Only X is changed, so each label keeps the vertical position given by the designer
            // resources.
            Point newLocation = levelLabel.Location;
            newLocation.X = offset;
            levelLabel.Location = newLocation;
            newLocation = stimulusLable.Location;
            newLocation.X = offset;
            stimulusLable.Location = newLocation;
            newLocation = pressureLabel.Location;
            newLocation.X = col2;
            pressureLabel.Location = newLocation;
            newLocation = decayLabel.Location;
            newLocation.X = col2;
            decayLabel.Location = newLocation;
        }
        #endregion
        #region Public properties.

        /// <summary>
        /// Set/get the levelValue.
        /// </summary>
        public string LevelValue
        {
            get { return levelValue; }
            set
            {
                // Only the exact string "32700" is replaced by "-"; null and empty values are
                // stored as given and show as nothing after the caption.
                if (value == "32700")
                    value = "-";
                levelValue = value;
                // The setter rewrites the text only and does not move the columns, so a longer
                // value stays in the old layout until the next Resize.
                if( this.Width < 200 )
                    levelLabel.Text = Properties.Resources.LevelTextShort + ": " + levelValue + " " + LevelUnit;
                else
                    levelLabel.Text = Properties.Resources.LevelText + ": " + LevelValue + " " + LevelUnit;
            }
        }

        /// <summary>
        /// Set/get the LevelUnit
        /// </summary>
        public string LevelUnit
        {
            get { return levelUnit; }
            set
            {
                // Units are stored unchanged, with no substitution, and the label is rebuilt from
                // the current value and this unit.
                levelUnit = value;
                if( this.Width < 200 )
                    levelLabel.Text = Properties.Resources.LevelTextShort + ": " + LevelValue + " " + LevelUnit;
                else
                    levelLabel.Text = Properties.Resources.LevelText + ": " + LevelValue + " " + LevelUnit;
            }
        }

        /// <summary>
        /// Set/get the pressureValue.
        /// </summary>
        public string PressureValue
        {
            get { return pressureValue; }
            set
            {
                if (value == "32700")
                    value = "-";

                pressureValue = value;
                if( this.Width < 200 )
                    pressureLabel.Text = Properties.Resources.PressureTextShort + ": " + PressureValue + " " + PressureUnit;
                else
                    pressureLabel.Text = Properties.Resources.PressureText + ": " + PressureValue + " " + PressureUnit;
            }
        }

        /// <summary>
        /// Set/get the PressureUnit
        /// </summary>
        public string PressureUnit
        {
            get { return pressureUnit; }
            set
            {
                pressureUnit = value;
                if( this.Width < 200 )
                    pressureLabel.Text = Properties.Resources.PressureTextShort + ": " + PressureValue + " " + PressureUnit;
                else
                    pressureLabel.Text = Properties.Resources.PressureText + ": " + PressureValue + " " + PressureUnit;
            }
        }

        /// <summary>
        /// Set/get the stimulusValue
        /// </summary>
        public string StimulusValue
        {
            get { return stimulusValue; }
            set
            {
                if (value == "32700")
                    value = "-";
                stimulusValue = value;
                if( this.Width < 200 )
                    stimulusLable.Text = Properties.Resources.StimulusTextShort + ": " + StimulusValue + " " + StimulusUnit;
                else
                    stimulusLable.Text = Properties.Resources.StimulusText + ": " + StimulusValue + " " + StimulusUnit;
            }
        }

        /// <summary>
        /// Set/get the StimulusUnit
        /// </summary>
        public string StimulusUnit
        {
            get { return stimulusUnit; }
            set
            {
                stimulusUnit = value;
                if( this.Width < 200 )
                    stimulusLable.Text = Properties.Resources.StimulusTextShort + ": " + StimulusValue + " " + StimulusUnit;
                else
                    stimulusLable.Text = Properties.Resources.StimulusText + ": " + StimulusValue + " " + StimulusUnit;
            }
        }

        /// <summary>
        /// Set/get the decayValue.
        /// </summary>
        public string DecayValue
        {
            get { return decayValue; }
            set
            {
                // Empty and "NaN" also become "-" here; a null value throws at the Length check,
                // because the equality test before it is false for null.
                if (value == "32700" || value.Length == 0 || value == "NaN")
                    value = "-";

                decayValue = value;
                if( this.Width < 200 )
                    decayLabel.Text = Properties.Resources.DecayTextShort + ": " + DecayValue + " " + DecayUnit;
                else
                    decayLabel.Text = Properties.Resources.DecayText + ": " + DecayValue + " " + DecayUnit;
            }
        }

        /// <summary>
        /// Set/get the DecayUnit
        /// </summary>
        public string DecayUnit
        {
            get { return decayUnit; }
            set
            {
                decayUnit = value;
                if( this.Width < 200 )
                    decayLabel.Text = Properties.Resources.DecayTextShort + ": " + DecayValue + " " + DecayUnit;
                else
                    decayLabel.Text = Properties.Resources.DecayText + ": " + DecayValue + " " + DecayUnit;
            }
        }

        #endregion
    }
}
