/*
 * Edits one phoneme sound overlay entry: a frequency and level pair shown with either a PNG
 * picture or a chart text, loaded from and written back into a PhonemesSoundOverlaySetupItem.
 * Images are carried as Base64 PNG strings, decoded when set and encoded when picked from a file.
 * Changes, removal requests and hover previews go out through static events shared by every
 * instance, so one subscriber hears all items.
 */
using System;
using System.Drawing;
using ZALNERO.AUD.SettingsData;
using System.Windows.Forms;
using System.IO;

namespace ZALNERO.AUD.AUDUIControls
{
    public partial class PhonemesSoundOverlayItem : UserControl
    {
        /// <summary>
        /// Static events: every instance raises the same ones, so DataHasChanged alone does not say
        /// which item changed.
        /// </summary>
        public delegate void PhonemesSoundDelegate();

        public static event PhonemesSoundDelegate DataHasChanged;

        public delegate void PhonemesSoundDelegateItem( PhonemesSoundOverlayItem phonemesSoundOverlayItem );

        public static event PhonemesSoundDelegateItem RemoveThisItem;

        public delegate void PhonemesSoundDelegateImage( Image I );

        public static event PhonemesSoundDelegateImage ShowImage;

        /// <summary>
        /// Setup object edited in place; SaveData writes the control values into it and the Data
        /// getter returns that same object.
        /// </summary>
        private PhonemesSoundOverlaySetupItem currentData;
        /// <summary>
        /// Fixed at construction; chooses text box or picture and decides whether imagestring holds
        /// chart text or Base64 image data.
        /// </summary>
        private readonly bool textOnly;
        private string imagestring;

        /// <summary>
        /// Copied from the setup item at construction only; the numeric controls do not update it,
        /// so SaveData reads the controls instead.
        /// </summary>
        public int Hz { get; set; }

        public int dB { get; set; }

        /// <summary>
        /// Reading flushes the controls into currentData first, so currentData must be set; the
        /// bool-only constructor leaves it null until this setter is used.
        /// </summary>
        public PhonemesSoundOverlaySetupItem Data
        {
            get
            {
                SaveData();
                return currentData;
            }
            set { currentData = value; }
        }

        public string ImageString
        {
            get { return imagestring; }
            // In text-only mode the string is chart text, so it is stored but not decoded.
            set
            {
                imagestring = value;
                if ( !textOnly )
                {
                    ImageImage = Base64ToImage( value );
                }
            }
        }

        public Image ImageImage { get; set; }

        public PhonemesSoundOverlayItem( PhonemesSoundOverlaySetupItem data ) : this()
        {
            InitializeComponent();
            currentData = data;

            if ( data != null )
            {
                // A value outside the designer ranges (Hz 0 to 20000, dB -10 to 120) makes
                // NumericUpDown throw ArgumentOutOfRangeException.
                numericUpDownHz.Value = Hz = data.hz;
                numericUpDownDb.Value = dB = data.db;
                textOnly = data.textOnly;
                ImageString = data.imagestring;
            }

            // textOnly can only be true here when data was non-null, so currentData is set when it
            // is read below.
            if ( textOnly )
            {
                txtChartText.Visible = true;
                pictureBoxSample.Visible = false;
                txtChartText.Text = currentData.imagestring;
            }
            else
            {
                txtChartText.Visible = false;
                pictureBoxSample.Visible = true;
                pictureBoxSample.Image = ImageImage;
            }

            // Handlers are attached after the initial values are set, so loading does not raise
            // DataHasChanged.
            numericUpDownDb.ValueChanged += DataChanged;
            numericUpDownHz.ValueChanged += DataChanged;
            txtChartText.TextChanged += DataChanged;
        }

        public PhonemesSoundOverlayItem( bool textOnly ) : this()
        {
            InitializeComponent();
            this.textOnly = textOnly;

            if ( textOnly )
            {
                txtChartText.Visible = true;
                pictureBoxSample.Visible = false;
            }
            else
            {
                txtChartText.Visible = false;
                pictureBoxSample.Visible = true;
            }

            numericUpDownDb.ValueChanged += DataChanged;
            numericUpDownHz.ValueChanged += DataChanged;
            txtChartText.TextChanged += DataChanged;
        }

        /// <summary>
        /// Chained by both other constructors, so every instance gets these double-buffered,
        /// transparency-capable paint styles.
        /// </summary>
        public PhonemesSoundOverlayItem()
        {
            SetStyle( ControlStyles.ResizeRedraw, true );
            SetStyle( ControlStyles.AllPaintingInWmPaint, true );
            SetStyle( ControlStyles.UserPaint, true );
            SetStyle( ControlStyles.OptimizedDoubleBuffer, true );
            SetStyle( ControlStyles.SupportsTransparentBackColor, true );
        }

        private void PictureBoxSampleClick( object sender, EventArgs e )
        {
            //Ask for image-file
            var od = new OpenFileDialog();
            od.Filter = "Images (*.png)|*.png";
            od.Multiselect = false;
            od.ShowDialog();

            //Load image
            var previousImage = pictureBoxSample.Image;
            // On cancel FileName is empty, so Image.FromFile throws and the catch restores the
            // previous picture without raising a change.
            try
            {
                pictureBoxSample.Image = Image.FromFile( od.FileName );
                // Going through the ImageString setter updates both the Base64 string and
                // ImageImage before listeners are told.
                ImageString = ImageToBase64( pictureBoxSample.Image );
                DataChanged( null, null );
            }
            catch ( Exception )
            {
                pictureBoxSample.Image = previousImage;
            }
        }

        private void SaveData()
        {
            currentData.db = (int)numericUpDownDb.Value;
            currentData.hz = (int)numericUpDownHz.Value;
            // In text-only mode the chart text is stored in the imagestring field.
            currentData.imagestring = textOnly ? txtChartText.Text : ImageString;
            currentData.textOnly = textOnly;
        }

        private void DataChanged( object o1, object o2 )
        {
            if ( DataHasChanged != null )
            {
                DataHasChanged();
            }
        }

        private byte[] ImageToByteArray( Image imageIn )
        {
            var ms = new MemoryStream();
            imageIn.Save( ms, System.Drawing.Imaging.ImageFormat.Png );
            return ms.ToArray();
        }

        private static Image ByteArrayToImage( byte[] byteArrayIn )
        {
            // The stream is left open because an Image made by FromStream keeps reading it for its
            // lifetime.
            var ms = new MemoryStream( byteArrayIn );
            return Image.FromStream( ms );
        }

        private string ImageToBase64( Image image )
        {
            var imageBytes = ImageToByteArray( image );
            return Convert.ToBase64String( imageBytes );
        }

        public static Image Base64ToImage( string image )
        {
            // Null or empty yields null, which callers treat as no picture; malformed Base64
            // throws FormatException.
            if ( String.IsNullOrEmpty( image ) )
            {
                return null;
            }

            var imageBytes = Convert.FromBase64CharArray( image.ToCharArray(), 0, image.Length );
            return ByteArrayToImage( imageBytes );
        }

        private void PictureBox1Click( object sender, EventArgs e )
        {
            if ( RemoveThisItem != null )
            {
                // Passes itself so a handler can identify this control; DataHasChanged follows,
                // after the handler has run.
                RemoveThisItem( this );
            }
            DataChanged( null, null );
        }

        private void PictureBoxSampleMouseEnter( object sender, EventArgs e )
        {
            // Enter sends the decoded image and leave sends null, so one handler both shows and
            // clears a preview; ImageImage stays null for text-only items.
            if ( ShowImage != null )
            {
                ShowImage(ImageImage);
            }
        }

        private void PictureBoxSampleMouseLeave( object sender, EventArgs e )
        {
            if ( ShowImage != null )
            {
                ShowImage(null);
            }
        }
    }
}
