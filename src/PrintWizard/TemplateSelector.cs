/*
 * Lets the user browse print templates by category; hide, favorite, rename, lock, create, edit,
 * delete and drag them; then print or preview one or, in select mode, pick one as the
 * PrintManager's template. Templates come from TemplateManager.GetTemplates as XmlElement nodes,
 * and each list item keeps its node in Tag, from which handlers read the id, Type, Name and
 * Readonly attributes. Hidden and favorite state lives only in the user settings, as string
 * collections of template ids, and the window size is stored there on closing. Almost every change
 * ends with LoadTemplates, which rebuilds the list from scratch for the selected tree node and so
 * clears any selection. On load the category tree is built before ClearUnreferencedGuids and
 * LoadTemplates, because LoadTemplates reads the selected node's tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using ZenveNo.PrintWizard.Data;
using ZenveNo.PrintWizard.Properties;
using ZenveNo.UI;
using ZenveNo.XmlTools;
using ZenveNo.PrintWizard.UI;
using MessageBox = ZenveNo.UI.MessageBox;


namespace ZenveNo.PrintWizard
{
    internal class TemplateSelector : GradientForm
    {
        #region Types

        /// <summary>
        /// Bit flags for the tree's category nodes. A template's Type attribute maps to a bit via 1
        /// &lt;&lt; Type, so Type 0 gives UserDefined and Type 1 (global templates, which cannot be
        /// deleted or locked) gives FactoryDefaults. All combines the three lower bits; Hidden sits
        /// outside All, so LoadTemplates treats Hidden, like Favorites, as a filter on settings
        /// rather than on Type.
        /// </summary>
        [Flags]
        private enum Categories
        {
            UserDefined = 0x01,
            FactoryDefaults = 0x02,
            Favorites = 0x04,
            All = UserDefined | FactoryDefaults | Favorites,
            Hidden = 0x08
        };

        /// <summary>
        /// Select rewires the main button to store the chosen id in PrintManager.TemplateId and
        /// return OK; Print leaves it printing the selected template.
        /// </summary>
        public enum DialogMode
        {
            Select,
            Print
        }

        #endregion Types

        /// <summary>
        /// Shared print data: supplies the current default template id and is passed to the editors
        /// and to the element factory when printing.
        /// </summary>
        private readonly PrintManager data;
        /// <summary>
        /// Progress window shown while a template is loaded and printed; created once per dialog
        /// and reused by every Print call.
        /// </summary>
        private readonly Splash splash;

        /// <summary>
        /// While true, dragging templates out, drag-over feedback and drops are all refused.
        /// </summary>
        private bool readonlyMode;

        private DialogMode dialogmode;

        private IContainer components;
        private ZenveNo.UI.TreeView treeViewTemplateCategories;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
        private ZenveNo.UI.Label labelCategories;
        private ZenveNo.UI.Label labelTemplates;
        private ZenveNo.UI.Button buttonCancel;
        private ZenveNo.UI.Button buttonPrint;
        private ZenveNo.UI.ListView listViewTemplates;
        private ImageList imageListLargeIcons;
        private PrintPreviewDialog printPreviewDialog;
        private PrintDialog printDialog;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ContextMenuStrip contextMenuStripEdit;
        private ToolStripMenuItem newTemplateToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem readonlyToolStripMenuItem;
        private ZenveNo.UI.Panel panel2;
        private IconButton iconButton2;
        private IconButton iconButton1;
        private IconButton iconButton3;
        private ToolStripMenuItem setAsDefaultToolStripMenuItem;
        private ZenveNo.UI.Button buttonPrintPreview;
        private ZenveNo.UI.ToolTip toolTip1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem normalToolStripMenuItem;
        private ToolStripMenuItem showHiddenTemplatesToolStripMenuItem;
        private ToolStripSeparator toolStripSeparatorSetAsDefaultTop;
        private ToolStripMenuItem showToolStripMenuItem;
        private ToolStripMenuItem hideToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private IconButton iconButtonHide;
        private ToolStripMenuItem AddToFavoritesToolStripMenuItem;
        private IconButton iconButtonAddToFavorites;
        private ZenveNo.UI.Label label1;

        /// <summary>
        /// Setting it hides the new, edit and delete icon buttons and disables the whole context
        /// menu; the hide and favorites icon buttons stay usable.
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool ReadonlyMode
        {
            get => readonlyMode;
            set
            {
                readonlyMode = value;
                iconButton1.Visible = iconButton2.Visible = iconButton3.Visible = !readonlyMode;
                contextMenuStripEdit.Enabled = !readonlyMode;
            }
        }

        /// <summary>
        /// The mode is stored before InitializeComponent, and the Select-mode rewiring comes after
        /// it, because InitializeComponent is what attaches buttonPrint_Click; removing the handler
        /// before that would have no effect and leave both handlers attached.
        /// </summary>
        public TemplateSelector(PrintManager printData, DialogMode dialogMode)
        {
            dialogmode = dialogMode;
            InitializeComponent();
            data = printData;
            // Assigns the field, not ReadonlyMode, so the designer-set button visibility and menu
            // state are left untouched.
            readonlyMode = false;
            splash = new Splash(this, Resources.Printing);

            // In Select mode the set-as-default menu item and its separator are shown, and the
            // print button becomes a text-only Select button.
            if (dialogMode == DialogMode.Select)
            {
                setAsDefaultToolStripMenuItem.Visible = toolStripSeparatorSetAsDefaultTop.Visible = true;
                buttonPrint.Text = Resources.Select;
                buttonPrint.Image = null;
                buttonPrint.Click -= buttonPrint_Click;
                buttonPrint.Click += buttonPrint_Select;
            }

            // Restore size from settings
            Size = new Size(Settings.Default.SelectorWidth, Settings.Default.SelectorHeight);

            // Create hidden templates collection (if Null)
            if (Settings.Default.HiddenTemplates == null)
            {
                // Later code calls Contains, Add and Remove on both collections without null
                // checks, so both must exist before the form loads.
                Settings.Default.HiddenTemplates = new System.Collections.Specialized.StringCollection();
            }

            // Create favorites templates collection (if Null)
            if (Settings.Default.FavoriteTemplates == null)
            {
                Settings.Default.FavoriteTemplates = new System.Collections.Specialized.StringCollection();
            }
        }

        /// <summary>
        /// The tree must have a selected node before LoadTemplates reads its tag, and stale ids are
        /// purged before the list is drawn. The buttons are then set for the still-empty selection.
        /// </summary>
        private void TemplateSelector_Load(object sender, EventArgs e)
        {
            AddTemplateCategories();
            ClearUnreferencedGuids();
            LoadTemplates();
            UpdatePreviewButtonEnabled();
            UpdatePrintButtonEnabled();
        }

        /// <summary>
        /// Only the size is saved here; hidden, favorite and ShowHidden settings are saved as soon
        /// as they change.
        /// </summary>
        private void TemplateSelector_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Save selector size settings
            Settings.Default.SelectorWidth = Width;
            Settings.Default.SelectorHeight = Height;
            Settings.Default.Save();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Prints the single selected template through the print dialog, then closes the selector
        /// whether or not printing was confirmed. Nothing happens if no item is selected.
        /// </summary>
        private void buttonPrint_Click(object sender, EventArgs e)
        {
            if (listViewTemplates.SelectedItems.Count == 1)
            {
                string templateId = TemplateManager.GetId((XmlElement)listViewTemplates.SelectedItems[0].Tag);

                Print(PrintMode.Printer, templateId);
                Close();
            }
        }

        /// <summary>
        /// Attached only in Select mode, by the constructor. The result is OK even with no
        /// selection, in which case data.TemplateId keeps its previous value.
        /// </summary>
        private void buttonPrint_Select(object sender, EventArgs e)
        {
            if (dialogmode == DialogMode.Select)
            {
                DialogResult = DialogResult.OK;
            }

            if (listViewTemplates.SelectedItems.Count == 1)
            {
                data.TemplateId = TemplateManager.GetId((XmlElement)listViewTemplates.SelectedItems[0].Tag);
                Close();
                return;
            }

            Close();
        }


        /// <summary>
        /// Toggles visibility of the selection: inside the Hidden category, or if any selected
        /// template is already hidden, it unhides; otherwise it hides. Example: with template A
        /// hidden and selected under All, the loop finds A and the click shows it again.
        /// </summary>
        private void iconButtonHide_Click(object sender, EventArgs e)
        {
            // Tree node tags hold Categories values; Convert.ToInt32 turns the boxed enum into its
            // number before the cast back.
            Categories category = (Categories)Convert.ToInt32(treeViewTemplateCategories.SelectedNode.Tag, CultureInfo.InvariantCulture);
            bool hidden = false;

            if (category == Categories.Hidden)
            {
                hidden = true;
            }
            else
            {
                foreach (ListViewItem item in listViewTemplates.SelectedItems)
                {
                    string id = TemplateManager.GetId((XmlElement)item.Tag);

                    if (Settings.Default.HiddenTemplates.Contains(id))
                    {
                        hidden = true;
                        break;
                    }
                }
            }

            if (hidden == true)
            {
                showToolStripMenuItem_Click(sender, e);
            }
            else
            {
                hideToolStripMenuItem_Click(sender, e);
            }
        }

        /// <summary>
        /// Same toggle pattern as hiding, applied to favorites. Because the list's MultiSelect is
        /// off, at most one item is selected, so an id is added only when it is not already a
        /// favorite and no duplicate enters the collection.
        /// </summary>
        private void iconButtonAddToFavorites_Click(object sender, EventArgs e)
        {
            if (listViewTemplates.SelectedItems.Count == 0)
            {
                return;
            }

            Categories category = (Categories)Convert.ToInt32(treeViewTemplateCategories.SelectedNode.Tag,
                CultureInfo.InvariantCulture);
            bool favorite = false;

            if (category == Categories.Favorites)
            {
                favorite = true;
            }
            else
            {
                foreach (ListViewItem item in listViewTemplates.SelectedItems)
                {
                    string id = TemplateManager.GetId((XmlElement)item.Tag);

                    if (Settings.Default.FavoriteTemplates.Contains(id))
                    {
                        favorite = true;
                        break;
                    }
                }
            }

            foreach (ListViewItem item in listViewTemplates.SelectedItems)
            {
                string id = TemplateManager.GetId((XmlElement)item.Tag);

                if (favorite)
                {
                    Settings.Default.FavoriteTemplates.Remove(id);
                }
                else
                {
                    Settings.Default.FavoriteTemplates.Add(id);
                }
            }

            // Saved immediately, so the change survives even if the dialog is then cancelled.
            Settings.Default.Save();

            // Show states
            LoadTemplates();
        }

        #region KeyDown

        /// <summary>
        /// KeyPreview is set on the form, so Delete reaches this handler even while the list has
        /// focus; deletion still asks for confirmation.
        /// </summary>
        private void TemplateSelector_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Delete:
                    if (listViewTemplates.SelectedItems.Count == 1)
                    {
                        DeleteTemplate();
                    }

                    break;
            }
        }

        #endregion KeyDown

        #region ContextMenu

        private void AddToFavoritesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            iconButtonAddToFavorites_Click(sender, e);
        }

        #endregion ContextMenu

        #region ListView Drag And Drop

        /// <summary>
        /// Accepts only file drops and shows them as copies; in readonly mode every drag is
        /// refused. The form's own DragOver uses this handler too.
        /// </summary>
        private void listViewTemplates_DragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop) || readonlyMode)
            {
                e.Effect = DragDropEffects.None;
            }
            else
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Dragging a template out writes it to a temporary file, so drop targets receive a plain
        /// file drop. Nothing happens without exactly one selection or in readonly mode.
        /// </summary>
        private void listViewTemplates_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (listViewTemplates.SelectedItems.Count == 1 && !readonlyMode)
            {
                string templateId = TemplateManager.GetId((XmlElement)listViewTemplates.SelectedItems[0].Tag);

                // Create temporary template xml file
                string tempPath = Path.GetTempPath();
                // The file is named after the template id, so dragging the same template again
                // overwrites the earlier temporary file.
                string xmlPath = tempPath + templateId + ".xml";
                XmlDocument doc = TemplateManager.CreateTemplate(Settings.Default.TemplateVersion);
                // The node is imported deeply into the fresh document, because an element owned by
                // another XmlDocument cannot be appended directly.
                XmlNode templateNode = doc.ImportNode((XmlElement)listViewTemplates.SelectedItems[0].Tag, true);
                // If the new document has no root element the node is not appended, but the file
                // is still written.
                doc.DocumentElement?.AppendChild(templateNode);
                doc.Save(xmlPath);

                // Move template
                DoDragDrop(new DataObject(DataFormats.FileDrop, new[] { xmlPath }), DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Dropped files are passed to TemplateManager.SaveTemplates as paths, then the list is
        /// rebuilt to show them. Drops of other data, or in readonly mode, are ignored. The form's
        /// DragDrop also routes here.
        /// </summary>
        private void listViewTemplates_DragDrop(object sender, DragEventArgs e)
        {
            //Copy section
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }

            if (!readonlyMode)
            {
                TemplateManager.SaveTemplates((string[])e.Data.GetData(DataFormats.FileDrop));
                LoadTemplates();
            }
        }

        /// <summary>
        /// Also the print preview button's click handler; it previews only when exactly one item is
        /// selected.
        /// </summary>
        private void listViewTemplates_DoubleClick(object sender, EventArgs e)
        {
            if (listViewTemplates.SelectedItems.Count == 1)
            {
                string templateId = TemplateManager.GetId((XmlElement)listViewTemplates.SelectedItems[0].Tag);

                Print(PrintMode.PrintPreview, templateId);
            }
        }

        #endregion ListView Drag And Drop

        #region PrintWizardData handling

        /// <summary>
        /// A new template starts with a single empty page, and the list reloads only when the
        /// editor closes with OK.
        /// </summary>
        private void newTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Logic.Template template = new Logic.Template();
            Page page0 = new Page();
            template.Pages.Add(page0);

            TemplateEditor templateEditor = new TemplateEditor(template, data);

            if (templateEditor.ShowDialog(this) == DialogResult.OK)
            {
                LoadTemplates();
            }
        }

        /// <summary>
        /// The editor receives only the id and loads the template itself; an OK result triggers a
        /// reload so the name, image and attributes are redrawn. The edit icon button calls this
        /// too.
        /// </summary>
        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listViewTemplates.SelectedItems.Count == 1)
            {
                string templateId = TemplateManager.GetId((XmlElement)listViewTemplates.SelectedItems[0].Tag);

                TemplateEditor templateEditor = new TemplateEditor(templateId, data);

                if (templateEditor.ShowDialog(this) == DialogResult.OK)
                {
                    LoadTemplates();
                }
            }
        }

        private void delToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeleteTemplate();
        }

        /// <summary>
        /// Runs whenever the Checked state changes, including when contextMenuStripEdit_Opening
        /// sets Checked from the attribute, not only on clicks. The value is stored with XmlConvert
        /// as "true" or "false".
        /// </summary>
        private void readonlyToolStripMenuItem_CheckStateChanged(object sender, EventArgs e)
        {// If a template was readonly , but now it is not, then set local setting as readonly = false 
            // If a template was not readonly, but now it is, then set local setting as readonly = true

            if (listViewTemplates.SelectedItems.Count == 1)
            {
                XmlElement templateNode = (XmlElement)listViewTemplates.SelectedItems[0].Tag;
                templateNode.SetAttribute("Readonly", XmlConvert.ToString(readonlyToolStripMenuItem.Checked));

                XmlDocument doc = templateNode.OwnerDocument;

                if (doc != null && doc.BaseURI.Length > 0)
                {
                    // The owning document is saved back to the file it was loaded from, taken from
                    // its BaseURI. The global templates' document is built in (no file, empty
                    // BaseURI) and is not saved. LoadTemplates afterwards redraws the lock overlay.
                    doc.Save(new Uri(doc.BaseURI).LocalPath);
                }

                // Reloading clears the list and its selection; contextMenuStripEdit_Opening keeps
                // an index to restore it.
                LoadTemplates();
            }
        }

        /// <summary>
        /// Changing the default only updates data.TemplateId; the reload moves the check-mark
        /// overlay to the new default's icon.
        /// </summary>
        private void setAsDefaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listViewTemplates.SelectedItems.Count == 1)
            {
                string templateId = TemplateManager.GetId((XmlElement)listViewTemplates.SelectedItems[0].Tag);

                data.TemplateId = templateId;

                LoadTemplates(); // Update the bitmaps
            }
        }

        /// <summary>
        /// With ShowHidden on, LoadTemplates includes hidden templates in every category, drawn
        /// with the hidden overlay; normal mode drops them again outside the Hidden node.
        /// </summary>
        private void showHiddenTemplatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Settings.Default.ShowHidden = true;
            Settings.Default.Save();
            LoadTemplates();
        }

        private void normalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Settings.Default.ShowHidden = false;
            Settings.Default.Save();
            LoadTemplates();
        }

        /// <summary>
        /// Adds each selected id once; ids already present are skipped, so this path adds no
        /// duplicates.
        /// </summary>
        private void hideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listViewTemplates.SelectedItems.Count == 0)
            {
                return;
            }

            foreach (ListViewItem item in listViewTemplates.SelectedItems)
            {
                string id = TemplateManager.GetId((XmlElement)item.Tag);

                if (!Settings.Default.HiddenTemplates.Contains(id))
                {
                    Settings.Default.HiddenTemplates.Add(id);
                }
            }

            Settings.Default.Save();

            // Show states
            LoadTemplates();
        }

        /// <summary>
        /// Removes each selected id from the hidden list; ids not present are left alone. Both this
        /// handler and the hide handler do nothing with an empty selection.
        /// </summary>
        private void showToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listViewTemplates.SelectedItems.Count == 0)
            {
                return;
            }

            foreach (ListViewItem item in listViewTemplates.SelectedItems)
            {
                string id = TemplateManager.GetId((XmlElement)item.Tag);

                if (Settings.Default.HiddenTemplates.Contains(id))
                {
                    Settings.Default.HiddenTemplates.Remove(id);
                }
            }

            Settings.Default.Save();

            // Show states
            LoadTemplates();
        }

        #endregion PrintWizardData handling

        #region Menus

        /// <summary>
        /// Sets the items' checked and enabled states from the single selected template, and the
        /// view-mode pair from ShowHidden.
        /// </summary>
        private void contextMenuStripEdit_Opening(object sender, CancelEventArgs e)
        {
            if (listViewTemplates.SelectedItems.Count == 1)
            {
                // The index is captured first because setting Checked below may run the readonly
                // handler, which reloads the list and empties the selection.
                int selectedIndex = listViewTemplates.SelectedIndices[0];
                XmlElement templateNode = (XmlElement)listViewTemplates.SelectedItems[0].Tag;

                // Expects a Readonly attribute in XML boolean form; a missing attribute reads as
                // the empty string, which XmlConvert.ToBoolean rejects with a FormatException.
                readonlyToolStripMenuItem.Checked = XmlConvert.ToBoolean(templateNode.GetAttribute("Readonly"));
                setAsDefaultToolStripMenuItem.Enabled =
                    TemplateManager.GetId(templateNode) != data.TemplateId;

                // if current template is a global template then disable "readonly" feature
                int templateType = XmlConvert.ToInt32(templateNode.GetAttribute("Type"));
                // Type 1 marks a global template, the same value DeleteTemplate refuses.
                readonlyToolStripMenuItem.Enabled = (templateType != 1);

                // Restore "after edit" selected item
                if (listViewTemplates.SelectedItems.Count == 0 && listViewTemplates.Items.Count > selectedIndex)
                {
                    // The item is reselected only when the reload cleared the selection and the
                    // old index still exists. Example: item 3 was selected, the reload empties the
                    // selection, Items.Count is 5 > 3, so index 3 is selected again.
                    listViewTemplates.SelectedIndices.Add(selectedIndex);
                }

                // Default is hide enabled, show disabled; they swap only when the template is
                // hidden and hidden templates are visible in this view (ShowHidden on, or the
                // Hidden node selected).
                showToolStripMenuItem.Enabled = false;
                hideToolStripMenuItem.Enabled = true;

                Categories type = (Categories)Convert.ToInt32(treeViewTemplateCategories.SelectedNode.Tag, CultureInfo.InvariantCulture);
                if ((Settings.Default.ShowHidden || type == Categories.Hidden) && Settings.Default.HiddenTemplates.Contains(TemplateManager.GetId(templateNode)))
                {
                    showToolStripMenuItem.Enabled = true;
                    hideToolStripMenuItem.Enabled = false;
                }
            }
            else
            {
                // Without exactly one selection, neither show nor hide applies.
                hideToolStripMenuItem.Enabled = false;
                showToolStripMenuItem.Enabled = false;
            }


            // Change the mode between normal and hidden templates mode

            if (Settings.Default.ShowHidden)
            {
                // Exactly one of the two view-mode items is enabled: the one that would change the
                // current mode.
                normalToolStripMenuItem.Enabled = true;
                showHiddenTemplatesToolStripMenuItem.Enabled = false;
            }
            else
            {
                normalToolStripMenuItem.Enabled = false;
                showHiddenTemplatesToolStripMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// Reloads for the new category; the reload clears the selection, so the selection handler
        /// runs to disable the item buttons.
        /// </summary>
        private void treeViewTemplateCategories_AfterSelect(object sender, TreeViewEventArgs e)
        {
            LoadTemplates();
            listViewTemplates_SelectedIndexChanged(sender, e);
        }

        #endregion Menus

        #region ListView

        /// <summary>
        /// A rename is written into the node's owning document and saved to the file it came from.
        /// A null label means the edit ended without a change. Readonly templates cancel the edit
        /// and show a message.
        /// </summary>
        private void listViewTemplates_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (listViewTemplates.SelectedItems.Count == 1)
            {
                var templateNode = (XmlElement)listViewTemplates.SelectedItems[0].Tag;

                // Rename
                if (!XmlConvert.ToBoolean(templateNode.GetAttribute("Readonly")))
                {
                    if (e.Label == null)
                    {
                        return;
                    }

                    templateNode.SetAttribute("Name", e.Label);
                    var doc = templateNode.OwnerDocument;
                    if (doc != null)
                    {
                        doc.Save(new Uri(doc.BaseURI).LocalPath);
                    }
                }
                else
                {
                    e.CancelEdit = true;
                    MessageBox.Show(Resources.TemplateIsReadonly, Resources.Readonly);
                }
            }
        }

        /// <summary>
        /// Edit, delete, hide and favorites need at least one selected item; print and preview need
        /// exactly one.
        /// </summary>
        private void listViewTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool anyItemSelected = listViewTemplates.SelectedItems.Count > 0;

            iconButton2.Enabled = anyItemSelected; // Edit button
            iconButton3.Enabled = anyItemSelected; // Delete button

            iconButtonHide.Enabled = anyItemSelected;
            iconButtonAddToFavorites.Enabled = anyItemSelected;

            UpdatePreviewButtonEnabled();
            UpdatePrintButtonEnabled();
        }


        /// <summary>
        /// Global templates (Type 1) are never deleted. Others are deleted only after Yes on the
        /// three-button question, since No and Cancel both keep the template. Deletion is by id and
        /// is followed by a reload.
        /// </summary>
        private void DeleteTemplate()
        {
            if (listViewTemplates.SelectedItems.Count == 1)
            {
                var templateNode = (XmlElement)listViewTemplates.SelectedItems[0].Tag;
                var type = XmlConvert.ToInt32(templateNode.GetAttribute("Type"));
                if (type == 1)
                {
                    MessageBox.Show(this, Resources.CannotDeleteGlobalTemplate, Resources.Print_Wizard,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    if (MessageBox.Show(Resources.DeleteTemplate, Resources.Delete, MessageBoxButtons.YesNoCancel,
                            MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        string templateId =
                            TemplateManager.GetId((XmlElement)listViewTemplates.SelectedItems[0].Tag);
                        TemplateManager.DeleteTemplate(templateId);
                        LoadTemplates();
                    }
                }
            }
        }

        #endregion ListView

        #region Functions

        /// <summary>
        /// Loads the template by id into a Logic.Template whose elements come from a
        /// PageElementFactory over data, then hands its pages and the splash to PagePrint. The
        /// document is disposed after the dialog closes, in both modes.
        /// </summary>
        private void Print(PrintMode printMode, string templateId)
        {
            splash.Show();

            var template = new Logic.Template();
            template.Load(new PageElementFactory(data), templateId);
            PagePrint printDocument = new PagePrint(template.Pages, printMode, splash);

            switch (printMode)
            {
                case PrintMode.Printer:
                    // initialize the dialog with the default printer settings and document to print
                    printDialog.Document = printDocument;
                    // The splash is closed before the print dialog opens, so it does not stay on
                    // screen while the user picks a printer.
                    splash.Close();

                    // open the printing dialog
                    if (printDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // The settings chosen in the dialog, such as the printer and the page
                        // range, are copied back to the document before printing.
                        printDialog.Document.PrinterSettings = printDialog.PrinterSettings;

                        try
                        {
                            printDialog.Document.Print();
                        }
                        catch (Win32Exception)
                        {
                            // Printing failures raised as Win32Exception are reported in a message
                            // box instead of escaping the handler.
                            MessageBox.Show(Resources.ErrorPrintingWin32, Resources.Error);
                        }
                    }

                    break;

                case PrintMode.PrintPreview:
                    // initialize the preview dialog with the default printer settings and document to print
                    printPreviewDialog.Document = printDocument;
                    // The preview opens maximized with its own taskbar button; ShowDialog blocks
                    // until it is closed.
                    printPreviewDialog.ShowInTaskbar = true;
                    printPreviewDialog.WindowState = FormWindowState.Maximized;

                    // show the preview dialog
                    printPreviewDialog.ShowDialog();
                    break;
            }

            printDocument.Dispose();
        }

        /// <summary>
        /// Image indexes: 0 is a blank 24x24 bitmap for nodes without an icon, 1 favorites, 2
        /// hidden, 3 the shared selected-node image. The root All node holds Global, UserDefined,
        /// Hidden and Favorites, and UserDefined is selected at start. Each node's Tag is its
        /// Categories value.
        /// </summary>
        private void AddTemplateCategories()
        {
            var imageList = new ImageList();
            var image = new Bitmap(24, 24);
            imageList.Images.Add(image);
            imageList.Images.Add(Resources.Favorite_24x24);
            imageList.Images.Add(Resources.Invisible_16x16);
            imageList.Images.Add(Resources.tree_selected_16x16);
            treeViewTemplateCategories.ImageList = imageList;

            treeViewTemplateCategories.SelectedImageIndex = 3;

            TreeNode nodeDefaults = new TreeNode(Resources.Global)
            {
                Name = "Global",
                Tag = Categories.FactoryDefaults,
                ImageIndex = 0
            };
            TreeNode nodeHidden = new TreeNode(Resources.Hidden)
            {
                Name = "Hidden",
                Tag = Categories.Hidden,
                ImageIndex = 2
            };
            TreeNode nodeFavorites = new TreeNode(Resources.Favorites)
            {
                Name = "Favorites",
                Tag = Categories.Favorites,
                ImageIndex = 1
            };
            TreeNode nodeTemplates = new TreeNode(Resources.UserDefined)
            {
                Name = "UserDefined",
                Tag = Categories.UserDefined,
                ImageIndex = 0
            };
            TreeNode nodeAll = new TreeNode(Resources.Templates, new[] { nodeDefaults, nodeTemplates, nodeHidden, nodeFavorites })
            {
                Tag = Categories.All,
                Name = "Templates",
                ImageIndex = 0
            };
            treeViewTemplateCategories.Nodes.Add(nodeAll);

            treeViewTemplateCategories.ExpandAll();
            treeViewTemplateCategories.SelectedNode = nodeTemplates;
        }

        /// <summary>
        /// Rebuilds the list for the selected category. A template passes when its Type bit is in
        /// the category, or the category is Hidden or Favorites. Then Hidden keeps only hidden ids,
        /// other categories keep hidden ids only with ShowHidden on, and Favorites keeps only
        /// favorite ids.
        /// </summary>
        private void LoadTemplates()
        {
            listViewTemplates.BeginUpdate();
            imageListLargeIcons.Images.Clear();
            listViewTemplates.Items.Clear();

            // Check the selected node
            Categories type = (Categories)Convert.ToInt32(treeViewTemplateCategories.SelectedNode.Tag, CultureInfo.InvariantCulture);
            Categories cat;

            foreach (XmlElement template in TemplateManager.GetTemplates())
            {
                // Check category 
                cat = (Categories)(1 << XmlConvert.ToInt32(template.GetAttribute("Type")));
                // Example: All is 7 and a Type 0 template gives 1, so 7 & 1 passes; under Global
                // (2) the same template gives 2 & 1 = 0 and is skipped. Hidden (8) passes through
                // the second clause.
                if ((type & cat) != 0 || type >= Categories.Hidden || type == Categories.Favorites)
                {
                    string name = template.GetAttribute("Name");
                    string guid = template.GetAttribute("Id");

                    bool hidden = Settings.Default.HiddenTemplates.Contains(guid);
                    // Under the Hidden category only hidden ids continue, whatever ShowHidden
                    // says.
                    if (type != Categories.Hidden || hidden)
                    {
                        if (Settings.Default.ShowHidden || !hidden || type == Categories.Hidden)
                        {
                            // Check if the template is a favorite.
                            bool favorite = Settings.Default.FavoriteTemplates.Contains(guid);
                            if (type != Categories.Favorites || favorite)
                            {
                                string image = XmlHelper.ReadValue(template, "Image", "");
                                // Templates whose Image value yields no bitmap are listed as text
                                // only and get no overlays.
                                Bitmap bmp = Logic.Convert.ToBitmap(image);

                                ListViewItem item;
                                if (bmp != null)
                                {
                                    bool isDefault = guid == data.TemplateId;
                                    bool isReadonly = XmlConvert.ToBoolean(template.GetAttribute("Readonly"));

                                    // padding is the gap from the right edge for the next overlay,
                                    // so markers stack leftwards: the check mark at 8, the lock at
                                    // 2 (or 18 after the check mark), then the hidden marker at
                                    // the running padding plus 2, for example 41 when both others
                                    // are drawn.
                                    int padding = 2;
                                    if (isDefault)
                                    {
                                        DrawOverlay(bmp, Resources.Checker_10x10, 9, 8);
                                        padding += 16;
                                    }

                                    if (isReadonly)
                                    {
                                        DrawOverlay(bmp, Resources.Lock_24x24, 2, padding);
                                        padding += 21;
                                    }

                                    if (hidden)
                                    {
                                        DrawOverlay(bmp, Resources.Invisible_16x16, 6, padding + 2);
                                    }

                                    if (favorite)
                                    {
                                        // A right offset of bmp.Width - 24 puts the star at x = 24
                                        // - overlay width, which is the top-left corner for a
                                        // 24-pixel-wide image.
                                        DrawOverlay(bmp, Resources.Favorite_24x24, 0, bmp.Width - 24);
                                    }

                                    // Add to image list (key: guid)
                                    imageListLargeIcons.ImageSize = bmp.Size;
                                    // The id is the image key, and the new item refers to its
                                    // image by that same key.
                                    imageListLargeIcons.Images.Add(guid, bmp);
                                    item = new ListViewItem(name, guid);
                                }
                                else
                                {
                                    item = new ListViewItem(name);
                                }

                                item.Text = name;
                                // The XmlElement itself is kept in Tag; every handler reads ids
                                // and attributes back from it.
                                item.Tag = template;
                                listViewTemplates.Items.Add(item);
                            }
                        }
                    }
                }
            }

            listViewTemplates.EndUpdate();
        }

        /// <summary>
        /// right is the gap between the overlay's right edge and the image's right edge, and top is
        /// the y offset. Example: a 100-pixel image, a 10-pixel overlay and right 8 place the
        /// overlay at x = 82.
        /// </summary>
        private static void DrawOverlay(Image source, Image overlay, int top, int right)
        {
            using (Graphics g = Graphics.FromImage(source))
            {
                g.DrawImage(overlay, source.Width - (overlay.Width + right), top, overlay.Width, overlay.Height);
            }
        }

        /// <summary>
        /// Clean Guids list, remove Guids that are not referenced
        /// </summary>
        private static void ClearUnreferencedGuids()
        {
            // If Settings-favorites-Guids and Settings-hide-Guids are both Zero-count, then no need to clean (no Guids are present)
            if (Settings.Default.HiddenTemplates.Count == 0 && Settings.Default.FavoriteTemplates.Count == 0)
                return;

            // Ids of all current templates; any hidden or favorite id not in this list is dropped.
            // Both settings collections must already exist, which the constructor ensures.
            var allTemplatesIds = new List<string>();

            // Populate all templates ids
            foreach (XmlElement template in TemplateManager.GetTemplates())
            {
                allTemplatesIds.Add(TemplateManager.GetId(template));
            }

            // Remove Hidden templates guids that are not referenced to existing templates
            if (Settings.Default.HiddenTemplates.Count != 0)
            {
                var hiddenGuids = new string[Settings.Default.HiddenTemplates.Count];
                // The ids are copied to an array first, because removing from the StringCollection
                // while enumerating it would invalidate the enumerator.
                Settings.Default.HiddenTemplates.CopyTo(hiddenGuids, 0);
                foreach (var hiddenGuid in hiddenGuids)
                {
                    if (!allTemplatesIds.Contains(hiddenGuid))
                    {
                        Settings.Default.HiddenTemplates.Remove(hiddenGuid);
                    }
                }
            }

            if (Settings.Default.FavoriteTemplates.Count != 0)
            {
                // Remove favorite templates guids that are not referenced to existing templates
                var favoriteGuids = new string[Settings.Default.FavoriteTemplates.Count];
                Settings.Default.FavoriteTemplates.CopyTo(favoriteGuids, 0);
                foreach (var favoriteGuid in favoriteGuids)
                {
                    if (!allTemplatesIds.Contains(favoriteGuid))
                    {
                        Settings.Default.FavoriteTemplates.Remove(favoriteGuid);
                    }
                }
            }

            // Reached, and settings saved, only when at least one of the two collections was
            // non-empty.
            Settings.Default.Save();
        }

        private void UpdatePrintButtonEnabled()
        {
            buttonPrint.Enabled = listViewTemplates.SelectedItems.Count == 1;
        }

        private void UpdatePreviewButtonEnabled()
        {
            buttonPrintPreview.Enabled = listViewTemplates.SelectedItems.Count == 1;
        }

        #endregion Functions

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and event wiring. The preview button reuses the list's double-click handler, the
        /// first three icon buttons call the new, edit and delete handlers, the form shares the
        /// list's drag handlers, and KeyPreview lets the form see Delete. The list allows one
        /// selection, sorts descending and allows label editing.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TemplateSelector));
            treeViewTemplateCategories = new ZenveNo.UI.TreeView();
            tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            labelTemplates = new ZenveNo.UI.Label();
            listViewTemplates = new ZenveNo.UI.ListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            columnHeader3 = new ColumnHeader();
            contextMenuStripEdit = new ContextMenuStrip(components);
            newTemplateToolStripMenuItem = new ToolStripMenuItem();
            editToolStripMenuItem = new ToolStripMenuItem();
            deleteToolStripMenuItem = new ToolStripMenuItem();
            readonlyToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparatorSetAsDefaultTop = new ToolStripSeparator();
            setAsDefaultToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            viewToolStripMenuItem = new ToolStripMenuItem();
            showToolStripMenuItem = new ToolStripMenuItem();
            hideToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            normalToolStripMenuItem = new ToolStripMenuItem();
            showHiddenTemplatesToolStripMenuItem = new ToolStripMenuItem();
            AddToFavoritesToolStripMenuItem = new ToolStripMenuItem();
            imageListLargeIcons = new ImageList(components);
            panel2 = new ZenveNo.UI.Panel();
            iconButtonAddToFavorites = new IconButton();
            iconButtonHide = new IconButton();
            iconButton3 = new IconButton();
            iconButton2 = new IconButton();
            iconButton1 = new IconButton();
            labelCategories = new ZenveNo.UI.Label();
            buttonCancel = new ZenveNo.UI.Button();
            buttonPrint = new ZenveNo.UI.Button();
            label1 = new ZenveNo.UI.Label();
            buttonPrintPreview = new ZenveNo.UI.Button();
            printPreviewDialog = new PrintPreviewDialog();
            printDialog = new PrintDialog();
            toolTip1 = new ZenveNo.UI.ToolTip();
            tableLayoutPanel1.SuspendLayout();
            contextMenuStripEdit.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();

            // treeViewTemplateCategories
            resources.ApplyResources(treeViewTemplateCategories, "treeViewTemplateCategories");
            treeViewTemplateCategories.ForeColor = SystemColors.WindowText;
            treeViewTemplateCategories.Name = "treeViewTemplateCategories";
            treeViewTemplateCategories.AfterSelect += treeViewTemplateCategories_AfterSelect;

            // tableLayoutPanel1
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 156F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 156F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            tableLayoutPanel1.Controls.Add(treeViewTemplateCategories, 0, 1);
            tableLayoutPanel1.Controls.Add(labelTemplates, 1, 0);
            tableLayoutPanel1.Controls.Add(listViewTemplates, 1, 1);
            tableLayoutPanel1.Controls.Add(panel2, 2, 0);
            tableLayoutPanel1.Controls.Add(labelCategories, 0, 0);
            tableLayoutPanel1.Controls.Add(buttonCancel, 2, 3);
            tableLayoutPanel1.Controls.Add(buttonPrint, 1, 3);
            tableLayoutPanel1.Controls.Add(label1, 0, 2);
            tableLayoutPanel1.Controls.Add(buttonPrintPreview, 0, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";

            // labelTemplates
            resources.ApplyResources(labelTemplates, "labelTemplates");
            labelTemplates.Name = "labelTemplates";
            labelTemplates.RequiredIndicatorAlign = ContentAlignment.TopRight;
            toolTip1.SetToolTip(labelTemplates, resources.GetString("labelTemplates.ToolTip"));

            // listViewTemplates
            listViewTemplates.AllowDrop = true;
            listViewTemplates.Columns.AddRange(new[] { columnHeader1, columnHeader2, columnHeader3 });
            tableLayoutPanel1.SetColumnSpan(listViewTemplates, 2);
            listViewTemplates.ContextMenuStrip = contextMenuStripEdit;
            resources.ApplyResources(listViewTemplates, "listViewTemplates");
            listViewTemplates.FullRowSelect = true;
            listViewTemplates.HeaderStyle = ColumnHeaderStyle.Clickable;
            listViewTemplates.LabelEdit = true;
            listViewTemplates.LargeImageList = imageListLargeIcons;
            listViewTemplates.MultiSelect = false;
            listViewTemplates.Name = "listViewTemplates";
            tableLayoutPanel1.SetRowSpan(listViewTemplates, 2);
            listViewTemplates.Sorting = SortOrder.Descending;
            listViewTemplates.UseCompatibleStateImageBehavior = false;
            listViewTemplates.View = View.LargeIcon;
            listViewTemplates.AfterLabelEdit += listViewTemplates_AfterLabelEdit;
            listViewTemplates.SelectedIndexChanged += listViewTemplates_SelectedIndexChanged;
            listViewTemplates.DoubleClick += listViewTemplates_DoubleClick;
            listViewTemplates.DragDrop += listViewTemplates_DragDrop;
            listViewTemplates.ItemDrag += listViewTemplates_ItemDrag;
            listViewTemplates.DragOver += listViewTemplates_DragOver;

            // contextMenuStripEdit
            contextMenuStripEdit.Items.AddRange(new ToolStripItem[]
            {
                newTemplateToolStripMenuItem,
                editToolStripMenuItem,
                deleteToolStripMenuItem,
                readonlyToolStripMenuItem,
                toolStripSeparatorSetAsDefaultTop,
                setAsDefaultToolStripMenuItem,
                toolStripSeparator1,
                viewToolStripMenuItem,
                AddToFavoritesToolStripMenuItem
            });
            contextMenuStripEdit.Name = "contextMenuStripEdit";
            resources.ApplyResources(contextMenuStripEdit, "contextMenuStripEdit");
            contextMenuStripEdit.Opening += contextMenuStripEdit_Opening;

            // newTemplateToolStripMenuItem
            newTemplateToolStripMenuItem.Image = Resources.PageNew_24x24;
            newTemplateToolStripMenuItem.Name = "newTemplateToolStripMenuItem";
            resources.ApplyResources(newTemplateToolStripMenuItem, "newTemplateToolStripMenuItem");
            newTemplateToolStripMenuItem.Click += newTemplateToolStripMenuItem_Click;

            // editToolStripMenuItem
            editToolStripMenuItem.Image = Resources.PageEdit_24x24;
            editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(editToolStripMenuItem, "editToolStripMenuItem");
            editToolStripMenuItem.Click += editToolStripMenuItem_Click;

            // deleteToolStripMenuItem
            resources.ApplyResources(deleteToolStripMenuItem, "deleteToolStripMenuItem");
            deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            deleteToolStripMenuItem.Click += delToolStripMenuItem_Click;

            // readonlyToolStripMenuItem
            readonlyToolStripMenuItem.CheckOnClick = true;
            readonlyToolStripMenuItem.Image = Resources.LockLocked_24x24;
            resources.ApplyResources(readonlyToolStripMenuItem, "readonlyToolStripMenuItem");
            readonlyToolStripMenuItem.Name = "readonlyToolStripMenuItem";
            readonlyToolStripMenuItem.CheckStateChanged += readonlyToolStripMenuItem_CheckStateChanged;

            // toolStripSeparatorSetAsDefaultTop
            toolStripSeparatorSetAsDefaultTop.Name = "toolStripSeparatorSetAsDefaultTop";
            resources.ApplyResources(toolStripSeparatorSetAsDefaultTop, "toolStripSeparatorSetAsDefaultTop");

            // setAsDefaultToolStripMenuItem
            setAsDefaultToolStripMenuItem.Name = "setAsDefaultToolStripMenuItem";
            resources.ApplyResources(setAsDefaultToolStripMenuItem, "setAsDefaultToolStripMenuItem");
            setAsDefaultToolStripMenuItem.Click += setAsDefaultToolStripMenuItem_Click;

            // toolStripSeparator1
            toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");

            // viewToolStripMenuItem
            viewToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
            {
                showToolStripMenuItem,
                hideToolStripMenuItem,
                toolStripSeparator3,
                normalToolStripMenuItem,
                showHiddenTemplatesToolStripMenuItem
            });
            viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(viewToolStripMenuItem, "viewToolStripMenuItem");

            // showToolStripMenuItem
            showToolStripMenuItem.Name = "showToolStripMenuItem";
            resources.ApplyResources(showToolStripMenuItem, "showToolStripMenuItem");
            showToolStripMenuItem.Click += showToolStripMenuItem_Click;

            // hideToolStripMenuItem
            hideToolStripMenuItem.Name = "hideToolStripMenuItem";
            resources.ApplyResources(hideToolStripMenuItem, "hideToolStripMenuItem");
            hideToolStripMenuItem.Click += hideToolStripMenuItem_Click;

            // toolStripSeparator3
            toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(toolStripSeparator3, "toolStripSeparator3");

            // normalToolStripMenuItem
            normalToolStripMenuItem.Name = "normalToolStripMenuItem";
            resources.ApplyResources(normalToolStripMenuItem, "normalToolStripMenuItem");
            normalToolStripMenuItem.Click += normalToolStripMenuItem_Click;

            // showHiddenTemplatesToolStripMenuItem
            showHiddenTemplatesToolStripMenuItem.Name = "showHiddenTemplatesToolStripMenuItem";
            resources.ApplyResources(showHiddenTemplatesToolStripMenuItem, "showHiddenTemplatesToolStripMenuItem");
            showHiddenTemplatesToolStripMenuItem.Click += showHiddenTemplatesToolStripMenuItem_Click;

            // AddToFavoritesToolStripMenuItem
            AddToFavoritesToolStripMenuItem.Name = "AddToFavoritesToolStripMenuItem";
            resources.ApplyResources(AddToFavoritesToolStripMenuItem, "AddToFavoritesToolStripMenuItem");
            AddToFavoritesToolStripMenuItem.Click += AddToFavoritesToolStripMenuItem_Click;

            // imageListLargeIcons
            imageListLargeIcons.ColorDepth = ColorDepth.Depth32Bit;
            resources.ApplyResources(imageListLargeIcons, "imageListLargeIcons");
            imageListLargeIcons.TransparentColor = Color.Transparent;

            // panel2
            resources.ApplyResources(panel2, "panel2");
            panel2.Controls.Add(iconButtonAddToFavorites);
            panel2.Controls.Add(iconButtonHide);
            panel2.Controls.Add(iconButton3);
            panel2.Controls.Add(iconButton2);
            panel2.Controls.Add(iconButton1);
            panel2.Name = "panel2";

            // iconButtonAddToFavorites
            iconButtonAddToFavorites.Hotkey = HotkeyPrefix.None;
            iconButtonAddToFavorites.Image = Resources.Star_24_24;
            iconButtonAddToFavorites.ImageTransparentColor = Color.Empty;
            resources.ApplyResources(iconButtonAddToFavorites, "iconButtonAddToFavorites");
            iconButtonAddToFavorites.Name = "iconButtonAddToFavorites";
            toolTip1.SetToolTip(iconButtonAddToFavorites, resources.GetString("iconButtonAddToFavorites.ToolTip"));
            iconButtonAddToFavorites.Click += iconButtonAddToFavorites_Click;

            // iconButtonHide
            iconButtonHide.Hotkey = HotkeyPrefix.None;
            iconButtonHide.Image = Resources.Hide_24_24;
            iconButtonHide.ImageTransparentColor = Color.Empty;
            resources.ApplyResources(iconButtonHide, "iconButtonHide");
            iconButtonHide.Name = "iconButtonHide";
            toolTip1.SetToolTip(iconButtonHide, resources.GetString("iconButtonHide.ToolTip"));
            iconButtonHide.Click += iconButtonHide_Click;

            // iconButton3
            resources.ApplyResources(iconButton3, "iconButton3");
            iconButton3.Hotkey = HotkeyPrefix.None;
            iconButton3.Image = Resources.Delete_24_24;
            iconButton3.ImageTransparentColor = Color.Empty;
            iconButton3.Name = "iconButton3";
            toolTip1.SetToolTip(iconButton3, resources.GetString("iconButton3.ToolTip"));
            iconButton3.Click += delToolStripMenuItem_Click;

            // iconButton2
            resources.ApplyResources(iconButton2, "iconButton2");
            iconButton2.Hotkey = HotkeyPrefix.None;
            iconButton2.Image = Resources.PageEdit_24x24;
            iconButton2.ImageTransparentColor = Color.Empty;
            iconButton2.Name = "iconButton2";
            toolTip1.SetToolTip(iconButton2, resources.GetString("iconButton2.ToolTip"));
            iconButton2.Click += editToolStripMenuItem_Click;

            // iconButton1
            iconButton1.Hotkey = HotkeyPrefix.None;
            iconButton1.Image = Resources.PageNew_24x24;
            iconButton1.ImageTransparentColor = Color.Empty;
            resources.ApplyResources(iconButton1, "iconButton1");
            iconButton1.Name = "iconButton1";
            toolTip1.SetToolTip(iconButton1, resources.GetString("iconButton1.ToolTip"));
            iconButton1.Click += newTemplateToolStripMenuItem_Click;

            // labelCategories
            resources.ApplyResources(labelCategories, "labelCategories");
            labelCategories.Name = "labelCategories";
            labelCategories.RequiredIndicatorAlign = ContentAlignment.TopRight;
            labelCategories.RoundCorners = ZenveNo.UI.Corners.All;
            toolTip1.SetToolTip(labelCategories, resources.GetString("labelCategories.ToolTip"));

            // buttonCancel
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.ImageTransparentColor = Color.Empty;
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Click += buttonCancel_Click;

            // buttonPrint
            resources.ApplyResources(buttonPrint, "buttonPrint");
            buttonPrint.Image = Resources.Print;
            buttonPrint.ImageTransparentColor = Color.Empty;
            buttonPrint.Name = "buttonPrint";
            buttonPrint.Click += buttonPrint_Click;

            // label1
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            label1.RequiredIndicatorAlign = ContentAlignment.TopRight;

            // buttonPrintPreview
            buttonPrintPreview.ImageTransparentColor = Color.Empty;
            resources.ApplyResources(buttonPrintPreview, "buttonPrintPreview");
            buttonPrintPreview.Name = "buttonPrintPreview";
            toolTip1.SetToolTip(buttonPrintPreview, resources.GetString("buttonPrintPreview.ToolTip"));
            buttonPrintPreview.Click += listViewTemplates_DoubleClick;

            // printPreviewDialog
            resources.ApplyResources(printPreviewDialog, "printPreviewDialog");
            printPreviewDialog.Name = "printPreviewDialog";
            printPreviewDialog.ShowIcon = false;

            // printDialog
            printDialog.AllowSomePages = true;
            printDialog.UseEXDialog = true;

            // toolTip1
            toolTip1.BackColor = Color.Transparent;
            toolTip1.OwnerDraw = true;

            // TemplateSelector
            AllowDrop = true;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tableLayoutPanel1);
            KeyPreview = true;
            Name = "TemplateSelector";
            Load += TemplateSelector_Load;
            DragDrop += listViewTemplates_DragDrop;
            FormClosing += TemplateSelector_FormClosing;
            KeyDown += TemplateSelector_KeyDown;
            DragOver += listViewTemplates_DragOver;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            contextMenuStripEdit.ResumeLayout(false);
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion Designer
    }
}
