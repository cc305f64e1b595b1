/*
 * Shows clinic details as label and value text pairs plus images in a FieldContainer panel, and
 * paints them onto a Graphics when printed. AddFields rebuilds the panel's child controls from the
 * properties marked as checked, taken from the database clinic or, when there is none, from
 * Clinic.Load(). Menu choices arrive through the PrintType setter. It opens the field selector,
 * the clinic editor or the format dialog, toggles labels or steps the rotation, then stores
 * settings with SetData and rebuilds the fields. Print reads each child's position inside the
 * panel and draws it offset by the print bounds, so the panel must already hold current fields
 * when Print runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.PrintWizard.GeneralPrintElements.Data;
using ZenveNo.PrintWizard.GeneralPrintElements.UI;
using Microsoft.Win32;
using System.Drawing.Drawing2D;
using ZenveNo.UI;
using ListView = System.Windows.Forms.ListView;
using ZenveNo.UI.Logic;
using ZenveNo.DatabaseInterface;

namespace ZenveNo.PrintWizard.GeneralPrintElements
{
    /// <summary>
    /// Displays clinic information.
    /// </summary>
    public class ClinicInfo : PrintElementBase, IPrintable
    {
        /// <summary>
        /// Clinic from the database. It is null when no database was given, which makes AddFields
        /// fall back to the locally loaded clinic and lets the enter-info menu entry open the
        /// editor.
        /// </summary>
        private IClinic clinic;
        /// <summary>
        /// Menu entry names matched by the PrintType setter; defaultType names the first entry,
        /// which the setter does not handle.
        /// </summary>
        private const string defaultType = "ClinicInfo";
        private const string selectFields = "SelectFields";
        private const string formatText = "FormatText";
        private const string printElementName = "ClinicInfo";
        private const string enterInfo = "EnterClinicInfo";
        private const string rotateText = "Rotate";
        private const string showLabels = "ShowLabels";

        /// <summary>
        /// Shared by every text draw in DrawClinicFields, so each field trims with an ellipsis on
        /// one line instead of wrapping.
        /// </summary>
        private StringFormat format;

        private System.ComponentModel.IContainer components;
        private FieldContainer fieldContainer1;

        public ClinicInfo()
            : base()
        {
            InitializeComponent();
            
            format = new StringFormat(StringFormat.GenericTypographic);
            format.Trimming = StringTrimming.EllipsisCharacter;
            format.FormatFlags |= StringFormatFlags.NoWrap;
            // GenericTypographic already sets NoClip and LineLimit, so these XORs clear both flags
            // and text is clipped to its field rectangle.
            format.FormatFlags ^= StringFormatFlags.NoClip;
            format.FormatFlags ^= StringFormatFlags.LineLimit;

            PrintName = printElementName;
            PrintDisplayName = GeneralPrintElements.Properties.Resources.ClinicInfo;
            var displayText = new PageElementType(defaultType, GeneralPrintElements.Properties.Resources.ClinicInfo, true);
            var selectFieldsData = new PageElementType(selectFields, GeneralPrintElements.Properties.Resources.SelectFields, false);
            var enterClinicData = new PageElementType(enterInfo, GeneralPrintElements.Properties.Resources.EnterClinicInfo, false);
            var formatData = new PageElementType(formatText, GeneralPrintElements.Properties.Resources.Format, false);
            var labels = new PageElementType(showLabels, GeneralPrintElements.Properties.Resources.ShowLabels, false);
            var rotate = new PageElementType(rotateText, GeneralPrintElements.Properties.Resources.Rotate, false);
            // The array order fixes the indexes of GetPrintTypes.
            SetPrintTypes = new PageElementTypeCollection(new PageElementType[] { displayText, selectFieldsData, enterClinicData, formatData, labels, rotate });
            // Assigning base.PrintType directly skips this class's setter, so no dialog opens
            // while constructing.
            base.PrintType = GetPrintTypes[0];
        }

        /// <summary>
        /// A null db leaves clinic null. Unlike the parameterless constructor, this one fills the
        /// panel right away.
        /// </summary>
        public ClinicInfo(IDatabase db)
            : this()
        {
            if (db != null)
            {
                clinic = db.GetClinic();
            }
            AddFields();
        }

        /// <summary>
        /// GetData loads the stored settings before AddFields, because AddFields builds its
        /// controls from ElementSettings.
        /// </summary>
        public new string PrintSettings
        {
            get { return base.PrintSettings; }
            set
            {
                base.PrintSettings = value;
                GetData();
                AddFields();
            }
        }

        /// <summary>
        /// Acts as a command dispatcher: the chosen value is never stored in base.PrintType, and
        /// null is ignored.
        /// </summary>
        public new PageElementType PrintType
        {
            get { return base.PrintType; }
            set
            {
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case selectFields:
                            DisplayFieldSelector();
                            break;
                        case enterInfo:
                            // Editing is only offered for the locally stored clinic, not for one
                            // read from the database.
                            if (clinic != null)
                            {
                                ZenveNo.UI.MessageBox.Show(GeneralPrintElements.Properties.Resources.textNoClinicEditing,
                                    GeneralPrintElements.Properties.Resources.textInformation,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                DisplayClinicInfoEditor();
                            }
                            break;
                        case showLabels:
                            // Labels are fixed when each StringField is created, so the fields
                            // must be rebuilt after the toggle is saved.
                            ElementSettings.ShowLabels = !ElementSettings.ShowLabels;
                            SetData();
                            AddFields();
                            break;
                        case formatText:
                            DisplayFormatDialog();
                            break;
                        case rotateText:
                            // Cycles 0, 90, 180, 270, then 270 + 90 = 360 wraps to 0; no rebuild
                            // is needed because rotation is applied in Print.
                            ElementSettings.Rotation += 90;
                            if (ElementSettings.Rotation >= 360)
                                ElementSettings.Rotation = 0;
                            SetData();
                            break;
                    }
                }
            }
        }

        public void Print(Graphics content, IControl control, bool designMode)
        {
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;

            // Shapes.Rotate takes the bounds by ref, and the panel is resized to the resulting
            // size so its children are laid out in the area they are drawn into.
            Rectangle bounds = Rectangle.Truncate(control.PrintBounds);
            Shapes.Rotate(content, ref bounds, ElementSettings.Rotation);

            if (fieldContainer1.Size != bounds.Size)
                fieldContainer1.Size = bounds.Size;

            DrawClinicFields(content, bounds);

            if (ElementSettings.Border)
                DrawBorder(content, bounds);
        }

        /// <summary>
        /// Clears the stored global field selection and order, saves at once, then refills the
        /// selector list. The cleared settings stay saved even if the dialog is then cancelled. The
        /// sender must be a FieldSelector.
        /// </summary>
        private void fs_Reset(object sender, EventArgs e)
        {
            Properties.Settings.Default.SelectedClinicFields = null;
            Properties.Settings.Default.SortedClinicFields = null;
            Properties.Settings.Default.Save();
            Properties.Settings.Default.Reload();
            FieldSelector fs = (FieldSelector)sender;
            LoadItems(fs.Fields);
        }

        public void DrawBorder(Graphics g, Rectangle bounds)
        {
            // The right and bottom lines go on the last column and row inside the bounds.
            bounds.Width--;
            bounds.Height--;
            // Corners are rounded or square depending on the RoundedCorners setting.
            using (GraphicsPath path = Shapes.GetRectanglePath(bounds, ElementSettings.RoundedCorners ? Corners.All : Corners.None, 5))
            {
                g.DrawPath(Pens.Black, path);
            }
        }

        /// <summary>
        /// Reached only while clinic is null, so after saving, AddFields reloads the same local
        /// clinic through GetLocalClinic and shows the edits.
        /// </summary>
        private void DisplayClinicInfoEditor()
        {
            ClinicInfoEditor clinicEd = new ClinicInfoEditor(Clinic.Load());

            if (clinicEd.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                clinicEd.Clinic.Save();
                AddFields();
            }
        }

        /// <summary>
        /// Each StringField draws its label in bold and its value in TextFont. A position is the
        /// child's location plus the field's location in the panel plus the bounds origin. For
        /// example, a label at (0,2) in a field at (10,30) with bounds at (100,50) is drawn at
        /// (110,82). Controls of other types are skipped.
        /// </summary>
        private void DrawClinicFields(Graphics g, Rectangle bounds)
        {
            if (fieldContainer1 == null)
                return;

            foreach (Control ctrl in fieldContainer1.Panel.Controls)
            {
                if (ctrl is StringField)
                {
                    var field = (StringField)ctrl;

                    var fieldLabel = field.Field;
                    var fieldLocation = fieldLabel.Location;
                    fieldLocation.Offset(field.Location);
                    fieldLocation.Offset(bounds.Location);
                    
                    Shapes.DrawText(g,
                        new Rectangle(fieldLocation, fieldLabel.Size), 
                        field.Field.Text,
                        new Font(TextFont, FontStyle.Bold), 
                        field.Field.TextAlign, 
                        field.Field.ForeColor,
                        format);

                    var fieldValue = field.Value;
                    fieldLocation = fieldValue.Location;
                    fieldLocation.Offset(field.Location);
                    fieldLocation.Offset(bounds.Location);
                    
                    Shapes.DrawText(g,
                        new Rectangle(fieldLocation, fieldValue.Size),
                        field.Value.Text,
                        TextFont, 
                        field.Value.TextAlign,
                        field.Value.ForeColor, 
                        format);
                }
                else if (ctrl is ImageField)
                {
                    ImageField field = (ImageField)ctrl;
                    
                    PictureBox pf = field.Field;
                    Point p = pf.Location;
                    p.Offset(field.Location);
                    p.Offset(bounds.Location);
                    
                    // The image is scaled to the PictureBox size at its offset position.
                    g.DrawImage(pf.Image, new Rectangle(p, pf.Size));
                }
            }
        }

        /// <summary>
        /// Wrap and fit-to-size are turned off in the dialog because clinic fields are always drawn
        /// on one line at a fixed font.
        /// </summary>
        private void DisplayFormatDialog()
        {
            Format f = new Format();
            f.Text = GeneralPrintElements.Properties.Resources.FormatClinic;
            f.Border = ElementSettings.Border;
            f.RoundedCorners = ElementSettings.RoundedCorners;
            f.EnableTextWrap = false;
            f.EnableFitToSize = false;

            if (ElementSettings.Font != null)
                f.TextFont = Serializer.ToFont(ElementSettings.Font);
            else
                f.TextFont = Fonts.Normal;

            if (f.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                // The font is kept both serialized in ElementSettings and live in TextFont. The
                // rebuild below is required because fonts are copied onto each control when it is
                // created.
                ElementSettings.Font = Serializer.ToString(f.TextFont);
                TextFont = f.TextFont;

                ElementSettings.RoundedCorners = f.RoundedCorners;
                ElementSettings.Border = f.Border;

                SetData();

                AddFields();
            }
        }

        /// <summary>
        /// Clears the panel and adds one control per checked property, in the order GetProperties
        /// returns them.
        /// </summary>
        private void AddFields()
        {
            fieldContainer1.Panel.Controls.Clear();
            Clinic dClinic = new Clinic(ElementSettings);
                
            // The cast to object lets the IClinic and the Clinic be combined by ??.
            foreach (Property prop in dClinic.GetProperties((object)clinic ?? GetLocalClinic()))
            {
                if (prop.IsChecked)
                {
                    if (prop.Type == PropertyType.String)
                    {
                        StringField f;
                        if (prop.IsGenerated)
                        {
                            // A generated property named "Empty" becomes a blank spacer without
                            // the label setting. Other generated properties show the
                            // EmptyFieldValue resource text.
                            if (prop.Name == "Empty")
                            {
                                f = new StringField(" ", " ");
                            }
                            else
                            {
                                string emptyValue = GeneralPrintElements.Properties.Resources.EmptyFieldValue;
                                f = new StringField(prop.DisplayName, emptyValue, ElementSettings.ShowLabels);
                            }
                        }
                        else
                        {
                            // Value must be a string, or null, for a non-generated string
                            // property, or the cast throws.
                            f = new StringField(prop.DisplayName, (string)prop.Value, ElementSettings.ShowLabels);
                        }
                        f.Field.Font = new Font(TextFont, FontStyle.Bold);
                        f.Value.Font = TextFont;
                        fieldContainer1.Panel.Controls.Add(f);
                    }
                    else if (prop.Type == PropertyType.Image)
                    {
                        ImageField f = new ImageField((Image)prop.Value);
                        fieldContainer1.Panel.Controls.Add(f);
                    }
                }
            }
        }

        private static Clinic GetLocalClinic()
        {
            return Clinic.Load();
        }

        /// <summary>
        /// The selector starts in global mode when the element uses global settings or has none of
        /// its own. Cancel returns without changing anything.
        /// </summary>
        private void DisplayFieldSelector()
        {
            FieldSelector fs = new FieldSelector();
            fs.UseGlobally = (ElementSettings.UseGlobalSettings || ElementSettings.LocalSettings == null);

            fs.Reset += fs_Reset;
            LoadItems(fs.Fields);

            DialogResult result = fs.ShowDialog(this);

            if (result != System.Windows.Forms.DialogResult.OK) return;

            // Save current data
            if (fs.UseGlobally)
            {
                // In global mode, checked items are added to SelectedClinicFields and every item
                // to SortedClinicFields. Both follow list order, so the sort order is saved too.
                ElementSettings.UseGlobalSettings = true;

                Properties.Settings.Default.SelectedClinicFields.Clear();
                Properties.Settings.Default.SortedClinicFields.Clear();
                foreach (ListViewItem item in fs.Fields.Items)
                {
                    if (item.Checked)
                        Properties.Settings.Default.SelectedClinicFields.Add(item.Tag.ToString());
                    Properties.Settings.Default.SortedClinicFields.Add(item.Tag.ToString());
                }
                Properties.Settings.Default.Save();
            }
            else
            {
                ElementSettings.UseGlobalSettings = false;
                // Local mode replaces any earlier LocalSettings with a fresh one filled in the
                // same way as the global lists.
                ElementSettings.LocalSettings = new Data.LocalSettings();
                foreach (ListViewItem item in fs.Fields.Items)
                {
                    if (item.Checked)
                        ElementSettings.LocalSettings.SelectedClinicFields.Add(item.Tag.ToString());
                    ElementSettings.LocalSettings.SortedClinicFields.Add(item.Tag.ToString());
                }
            }
            SetData();
            AddFields();
        }

        /// <summary>
        /// Passes clinic as it is, without the local fallback that AddFields uses. Each item keeps
        /// its Property in Tag and is pre-checked from IsChecked.
        /// </summary>
        private void LoadItems(ListView listView)
        {
            listView.Items.Clear();
            Clinic dClinic = new Clinic(ElementSettings);
            foreach (Property prop in dClinic.GetProperties(clinic))
            {
                ListViewItem lvi = new ListViewItem(prop.DisplayName);
                lvi.Tag = prop;
                lvi.Checked = prop.IsChecked;
                listView.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Also releases the shared StringFormat created in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                format.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the field container and applies its designer resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ClinicInfo));
            this.fieldContainer1 = new FieldContainer();
            this.SuspendLayout();
            resources.ApplyResources(this.fieldContainer1, "fieldContainer1");
            this.fieldContainer1.Name = "fieldContainer1";
            this.Name = "ClinicInfo";
            this.ResumeLayout(false);
        }
    }
}
