/*
 * Builds a print element that shows the checked properties of the current client and draws them
 * onto a Graphics. Settings live in ElementSettings and are mirrored as the XML PrintSettings
 * string: SetData writes that string and GetData reads it back. Each change made through a dialog
 * or a rotation updates ElementSettings and calls SetData; after any dialog change or a new
 * PrintSettings value, AddFields rebuilds the label/value and image controls in fieldContainer1.
 * Print lays those controls out on the page and redraws their text and images, so nothing appears
 * until AddFields has run. Field choices are stored either in application settings or in the
 * element's LocalSettings.
 */
using System;
using System.Drawing;
using ZenveNo.PrintWizard.GeneralPrintElements.UI;
using ZenveNo.DatabaseInterface;
using ZenveNo.PrintWizard.GeneralPrintElements.Data;
using ZenveNo.UI;
using ZenveNo.UI.Logic;
using Client = ZenveNo.PrintWizard.GeneralPrintElements.Data.Client;

namespace ZenveNo.PrintWizard.GeneralPrintElements
{
    public class ClientInfo : PrintElementBase, IPrintable
    {
        #region Fields

        /// <summary>
        /// Stays null when the element is built without a database; it is still passed to
        /// GetProperties in AddFields and LoadItems.
        /// </summary>
        private readonly IClient client;
        /// <summary>
        /// Also the name of the first print type, which becomes the current type; the PrintType
        /// setter has no case for it, so choosing it does nothing.
        /// </summary>
        private const string defaultType = "ClientInfo";
        /// <summary>
        /// This and the next constant are names the PrintType setter switches on to open a dialog.
        /// </summary>
        private const string selectFields = "SelectFields";
        private const string formatText = "FormatText";
        private const string printElementName = "ClientInfo";
        private const string rotateText = "Rotate";
        /// <summary>
        /// One StringFormat shared by every text DrawClientFields draws: single line, trailing
        /// spaces measured, overflow trimmed with an ellipsis.
        /// </summary>
        private readonly StringFormat format;
        /// <summary>
        /// Set only by the database constructor; AddFields reads it to blank the birth date value.
        /// </summary>
        private bool standAloneDatabase;
        private System.ComponentModel.IContainer components;
        private FieldContainer fieldContainer1;

        #endregion Fields

        #region Constructors
        /// <summary>
        /// Creates a new client element
        /// </summary>
        public ClientInfo(IDatabase db)
            : this()
        {
            // With a null db, client stays null and standAloneDatabase stays false, but AddFields
            // still runs.
            if (db != null)
            {
                client = db.CurrentClient;
                // Whether the database is the standalone DiskDatabase is checked again in AddFields,
                // where it blanks the birth date value.
                standAloneDatabase = db.DatabaseType == DatabaseType.DiskDatabase;
            }
            // The parameterless constructor leaves the container empty; there, fields first appear
            // when PrintSettings is set or a dialog is confirmed.
            AddFields();
        }

        public ClientInfo()
        {
            // Runs after the base constructor has filled ElementSettings and stored it as XML, and
            // creates fieldContainer1, which AddFields needs.
            this.InitializeComponent();
            this.format = new StringFormat(StringFormat.GenericTypographic);
            this.format.Trimming = StringTrimming.EllipsisCharacter;
            this.format.FormatFlags |= StringFormatFlags.NoWrap;
            this.format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            // XOR toggles a flag, so each of these clears the flag if GenericTypographic already
            // set it and sets it otherwise.
            this.format.FormatFlags ^= StringFormatFlags.NoClip;
            this.format.FormatFlags ^= StringFormatFlags.LineLimit;

            this.PrintName = defaultType;
            this.PrintDisplayName = Properties.Resources.ClientInfo;

            // A new collection makes the base call GetData, which reloads ElementSettings and
            // TextFont from the XML stored by the base constructor.
            this.SetPrintTypes = new PageElementTypeCollection(
                new PageElementType(defaultType, Properties.Resources.ClientInfo, true),
                new PageElementType(selectFields, Properties.Resources.SelectFields, false),
                new PageElementType(formatText, Properties.Resources.Format, false),
                new PageElementType(rotateText, Properties.Resources.Rotate, false));

            // Assigned through base because this class's PrintType setter treats assignment as a
            // command and never stores the value.
            base.PrintType = this.GetPrintTypes[0];
        }

        #endregion Constructors

        /// <summary>
        /// This hides the base property rather than overriding it; the class implements IPrintable
        /// again, so the print wizard reaches it too. It rebuilds the displayed fields from the new
        /// settings.
        /// </summary>
        public string PrintSettings
        {
            get
            {
                return base.PrintSettings;
            }
            set
            {
                base.PrintSettings = value;
                // The base setter calls GetData only when the string changed, so this call reloads
                // even an unchanged string; GetData returns early when the string is null.
                GetData();
                AddFields();
            }
        }

        #region Actions

        /// <summary>
        /// Processes tasks for print wizard
        /// </summary>
        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            // The value is never stored, so the current type stays the first one and each
            // assignment runs its action again.
            set
            {
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case selectFields: // Select Client Fields
                            this.DisplayFieldSelector();
                            break;
                        case formatText: // Format Text
                            this.DisplayFormatDialog();
                            break;
                        case rotateText: // Rotate Text
                            // Steps 0, 90, 180, 270; from 270 the sum reaches 360 and wraps to 0,
                            // and any sum of 360 or more resets to 0.
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                            {
                                ElementSettings.Rotation = 0;
                            }
                            // Writes the new rotation into the PrintSettings XML.
                            this.SetData();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Prints the content
        /// </summary>
        /// <param name="content">The graphics object to draw on</param>
        /// <param name="designMode">Indicates whether to print in place or for an actual printout</param>
        public new void Print(Graphics content, IControl control, bool designMode)
        {
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Rectangle bounds = Rectangle.Truncate(control.PrintBounds);
            // bounds is passed by ref, so the size checked next is the one Rotate leaves.
            Shapes.Rotate(content, ref bounds, ElementSettings.Rotation);
            // Resized only when the size differs, which spares a layout pass on every print.
            if (fieldContainer1.Size != bounds.Size)
            {
                fieldContainer1.Size = bounds.Size;
            }

            DrawClientFields(content, bounds);
            if (ElementSettings.Border)
            {
                this.DrawBorder(content, bounds);
            }
        }

        /// <summary>
        /// Handles the Reset event of the fs control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void fs_Reset(object sender, EventArgs e)
        {
            // Clearing both stored lists and saving drops the global selection and order.
            Properties.Settings.Default.SelectedClientFields = null;
            Properties.Settings.Default.SortedClientFields = null;
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();
            // The cast holds because this handler is only attached to a FieldSelector in
            // DisplayFieldSelector.
            FieldSelector fs = (FieldSelector)sender;
            this.LoadItems(fs.Fields);
        }

        public new void DrawBorder(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
        {
            // The right and bottom lines go on the last column and row inside the bounds.
            bounds.Width--;
            bounds.Height--;
            // Corner radius 5 when rounded corners are on; otherwise square corners.
            using (System.Drawing.Drawing2D.GraphicsPath path = Shapes.GetRectanglePath(bounds, ElementSettings.RoundedCorners ? Corners.All : Corners.None, 5))
            {
                g.DrawPath(System.Drawing.Pens.Black, path);
            }
        }
        /// <summary>
        /// Draws the client fields.
        /// </summary>
        /// <param name="g">The graphical object to draw on</param>
        /// <param name="bounds">The drawing area</param>
        private void DrawClientFields(Graphics g, Rectangle bounds)
        {
            // The child controls give the positions, sizes, texts and images; DrawClientFields
            // repaints them itself rather than rendering the controls.
            if (fieldContainer1 == null) return;
            foreach (System.Windows.Forms.Control control in fieldContainer1.Panel.Controls)
            {
                if (control is StringField)
                {
                    StringField sfield = (StringField)control;
                    System.Windows.Forms.Label fieldLabel = sfield.Field;
                    // Page position = label offset inside its field + field offset inside the
                    // panel + page origin; e.g. (2,3) + (0,20) + (100,50) gives (102,73).
                    Point p = fieldLabel.Location;
                    p.Offset(sfield.Location);
                    p.Offset(bounds.Location);
                    // The label is drawn bold and the value below in the plain TextFont, matching
                    // the fonts AddFields gave the controls.
                    Shapes.DrawText(g, new System.Drawing.Rectangle(p, fieldLabel.Size), fieldLabel.Text, new Font(TextFont, FontStyle.Bold), fieldLabel.TextAlign, fieldLabel.ForeColor, format);

                    System.Windows.Forms.Label fieldValue = sfield.Value;
                    p = fieldValue.Location;
                    p.Offset(sfield.Location);
                    p.Offset(bounds.Location);
                    Shapes.DrawText(g, new System.Drawing.Rectangle(p, fieldValue.Size), fieldValue.Text, TextFont, fieldValue.TextAlign, fieldValue.ForeColor, format);
                }
                else if (control is ImageField)
                {
                    ImageField ifield = (ImageField)control;
                    System.Windows.Forms.PictureBox pictureBox = ifield.Field;
                    Point p2 = pictureBox.Location;
                    p2.Offset(ifield.Location);
                    p2.Offset(bounds.Location);
                    g.DrawImage(pictureBox.Image, new Rectangle(p2, pictureBox.Size));
                }
            }
        }

        /// <summary>
        /// Displays the format dialog
        /// </summary>
        private void DisplayFormatDialog()
        {
            Format fd = new Format();
            fd.Text = Properties.Resources.FormatClient;
            fd.Border = (ElementSettings.Border == true);
            fd.RoundedCorners = (ElementSettings.RoundedCorners == true);
            // Wrapping and fit-to-size are switched off in the dialog; field text is drawn on one
            // line with the shared NoWrap format.
            fd.EnableTextWrap = false;
            fd.EnableFitToSize = false;
            // Without a stored font the dialog starts from the default normal font.
            if (ElementSettings.Font != null)
            {
                fd.TextFont = ZenveNo.UI.Logic.Serializer.ToFont(ElementSettings.Font);
            }
            else
            {
                fd.TextFont = ZenveNo.UI.Fonts.Normal;
            }
            // Cancel leaves settings, font and fields unchanged.
            if (fd.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                ElementSettings.Font = Serializer.ToString(fd.TextFont);
                TextFont = fd.TextFont;
                ElementSettings.RoundedCorners = fd.RoundedCorners;
                ElementSettings.Border = fd.Border;
                // SetData saves the settings first; AddFields then rebuilds the controls with the
                // new TextFont.
                SetData();
                AddFields();
            }
        }

        /// <summary>
        /// Adds the fields that are checked
        /// </summary>
        private void AddFields()
        {
            // Old controls are removed so repeated calls don't stack duplicate fields.
            fieldContainer1.Panel.Controls.Clear();
            Client c = new Client(this.ElementSettings);

            foreach (ZenveNo.PrintWizard.GeneralPrintElements.Data.Property p in c.GetProperties(this.client))
            {
                // Unchecked properties get no control, so they neither show nor print.
                if (p.IsChecked)
                {
                    if (p.Type == PropertyType.String)
                    {
                        StringField sf;
                        // A generated property named "Empty" shows placeholder resource text
                        // instead of a value.
                        if (p.IsGenerated && p.Name == "Empty")
                        {
                            sf = new StringField(p.DisplayName, Properties.Resources.EmptyFieldValue);
                        }
                        else
                        {
                            // The cast accepts a null value; any other non-string value would
                            // throw InvalidCastException.
                            sf = new StringField(p.DisplayName, (string)p.Value);
                        }
                        sf.Field.Font = new System.Drawing.Font(TextFont, System.Drawing.FontStyle.Bold);
                        sf.Value.Font = this.TextFont;
                        // For the standalone DiskDatabase, the birth date label is still shown but its
                        // value is left blank.
                        if (standAloneDatabase && p.Name.ToLower() == "birthdate")
                        {
                            sf.Value.Text = "";
                        }
                        // Controls are added in GetProperties order, which is also the order
                        // DrawClientFields draws them.
                        fieldContainer1.Panel.Controls.Add(sf);
                    }
                    else if (p.Type == ZenveNo.PrintWizard.GeneralPrintElements.Data.PropertyType.Image)
                    {
                        ImageField img = new ImageField((Image)p.Value);
                        fieldContainer1.Panel.Controls.Add(img);
                    }
                }
            }
        }


        /// <summary>
        /// Displays the field selector.
        /// </summary>
        private void DisplayFieldSelector()
        {
            FieldSelector fs = new FieldSelector();
            // Starts in global mode unless the element already uses local settings.
            fs.UseGlobally = ElementSettings.UseGlobalSettings || ElementSettings.LocalSettings == null;
            fs.Reset += new EventHandler(fs_Reset);
            this.LoadItems(fs.Fields);

            System.Windows.Forms.DialogResult result = fs.ShowDialog(this);
            // Anything but OK returns before any setting is touched.
            if (result != System.Windows.Forms.DialogResult.OK) return;

            if (fs.UseGlobally)
            {
                ElementSettings.UseGlobalSettings = true;
                // Created on first use so Clear and Add below have a collection to work on.
                if (Properties.Settings.Default.SelectedClientFields == null)
                {
                    Properties.Settings.Default.SelectedClientFields = new System.Collections.Specialized.StringCollection();
                }
                if (Properties.Settings.Default.SortedClientFields == null)
                {
                    Properties.Settings.Default.SortedClientFields = new System.Collections.Specialized.StringCollection();
                }
                Properties.Settings.Default.SelectedClientFields.Clear();
                Properties.Settings.Default.SortedClientFields.Clear();
                // Checked items go to the selected list and every item goes to the sorted list in
                // list order; e.g. A(checked), B, C(checked) gives selected [A, C] and sorted [A,
                // B, C].
                foreach (System.Windows.Forms.ListViewItem li in fs.Fields.Items)
                {
                    if (li.Checked)
                    {
                        Properties.Settings.Default.SelectedClientFields.Add(li.Tag.ToString());
                    }
                    Properties.Settings.Default.SortedClientFields.Add(li.Tag.ToString());
                }
                // Saving persists the global lists; the element's LocalSettings are left as they
                // were.
                Properties.Settings.Default.Save();
            }
            else
            {
                ElementSettings.UseGlobalSettings = false;
                // A fresh LocalSettings replaces the previous one, so earlier local choices are
                // dropped rather than merged.
                ElementSettings.LocalSettings = new LocalSettings();
                foreach (System.Windows.Forms.ListViewItem li in fs.Fields.Items)
                {
                    if (li.Checked)
                    {
                        ElementSettings.LocalSettings.SelectedClientFields.Add(li.Tag.ToString());
                    }
                    ElementSettings.LocalSettings.SortedClientFields.Add(li.Tag.ToString());
                }
            }
            // SetData stores the mode and local lists in PrintSettings before AddFields rebuilds
            // with them.
            this.SetData();
            this.AddFields();
        }

        /// <summary>
        /// Loads the items.
        /// </summary>
        /// <param name="listView">The listview to load items into</param>
        private void LoadItems(System.Windows.Forms.ListView listView)
        {
            // Unlike AddFields, every property is listed, checked or not, and the Property is kept
            // in Tag, which DisplayFieldSelector stores through Tag.ToString().
            listView.Items.Clear();
            Client c = new Client(this.ElementSettings);
            foreach (ZenveNo.PrintWizard.GeneralPrintElements.Data.Property p in c.GetProperties(this.client))
            {
                System.Windows.Forms.ListViewItem li = new System.Windows.Forms.ListViewItem(p.DisplayName);
                li.Tag = p;
                li.Checked = p.IsChecked;
                listView.Items.Add(li);
            }
        }
        protected override void Dispose(bool disposing)
        {
            // format is disposed here, together with components.
            if (disposing && (components != null))
            {
                components.Dispose();
                format.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Actions

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates fieldContainer1, whose panel AddFields fills and whose size Print sets.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientInfo));
            this.fieldContainer1 = new ZenveNo.PrintWizard.GeneralPrintElements.UI.FieldContainer();
            this.SuspendLayout();
            // 
            // fieldContainer1
            // 
            resources.ApplyResources(this.fieldContainer1, "fieldContainer1");
            this.fieldContainer1.Name = "fieldContainer1";
            // 
            // ClientInfo
            // 
            this.Name = "ClientInfo";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
