/*
 * A Windows Forms dialog for creating, editing, deleting, importing and exporting report
 * templates, with the template text edited in a WPF editor hosted through an ElementHost. The save
 * button carries the shared state: its Tag holds the ReportTemplate currently in the editor, and
 * its Visible flag marks unsaved changes. SetStatusMessage and SetAlert set that flag, and the
 * editor's static change event sets it through CheckIfTemplateChanged. Add, edit and import first
 * ask whether to save unsaved work, and so does closing the form. Edits reach the collection only
 * through Save, while delete and set-default persist at once through reportTemplates.Save().
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using TextEditor;

using ZenveNo.UI;
using Button = System.Windows.Forms.Button;
using ZenveNo.ReportWPF.Properties;

#endregion

namespace ZenveNo.ReportWPF
{
    /// <summary>
    /// Class for Template Editor (WPF)
    /// </summary>
    public class TemplateEditorWPF : Form
    {
        /// <summary>
        /// Points to the same editor instance that elementHost1 hosts, assigned in the constructor
        /// after the host's child is set.
        /// </summary>
        TextEditorUserControl textEditor;
        /// <summary>
        /// The collection passed to the constructor; every add, delete and default change in this
        /// form is applied to it.
        /// </summary>
        ReportTemplates reportTemplates;
        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btAddNewTemplate;
        private ToolStripButton btEditTemplate;
        private ToolStripButton btDeleteTemplate;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btSetTemplateAsDefault;
        private ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private TextEditorUserControl textEditorUserControl1;
        private ToolStripTextBox txtTemplateName;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripLabel lableStatus;
        /// <summary>
        /// Besides saving, this button holds the form's state: Visible means unsaved changes, and
        /// Tag holds the template being edited.
        /// </summary>
        private ToolStripButton btSave;
        /// <summary>
        /// Rebuilt by LoadTemplatesIntoContextMenu before each edit, delete or set-default action.
        /// </summary>
        private ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// Image 0 marks the current template in the template menu.
        /// </summary>
        private ImageList imageList1;
        /// <summary>
        /// This is the form's AcceptButton, so pressing Enter runs the add-template path.
        /// </summary>
        private Button button1;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton btImportExport;
        /// <summary>
        /// Holds the export and import items shown by the import/export button.
        /// </summary>
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem exportTemplateToolStripMenuItem;
        private ToolStripMenuItem importTemplateToolStripMenuItem;

        #region Init
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="R"></param>
        public TemplateEditorWPF(ReportTemplates R)
        {
            InitializeComponent();
            // The handler is attached to a static event on the editor class, not to this form's
            // editor instance, and Dispose detaches it again.
            TextEditorUserControl.Now += new TextEditorUserControl.TextWindowChanged(CheckIfTemplateChanged);
            this.elementHost1.Child = new TextEditorUserControl(true, null);

            //save passed over templates
            reportTemplates = R;

            // textEditor is taken from the host after the child is assigned, so textEditor and elementHost1.Child
            // are the same editor instance.
            textEditor = (TextEditorUserControl)this.elementHost1.Child;

            // The editor stays hidden until a template is added, edited or imported.
            textEditor.Visibility = System.Windows.Visibility.Hidden;
            txtTemplateName.Focus();

            btAddNewTemplate.ToolTipText = Resources.AddNewTemplate;
            btDeleteTemplate.ToolTipText = Resources.DeleteTemplate;
            btEditTemplate.ToolTipText = Resources.EditTemplate;
            btImportExport.ToolTipText = Resources.ImportExportTemplate;
            btSave.ToolTipText = Resources.SaveTemplate;
            btSetTemplateAsDefault.ToolTipText = Resources.SetAsDefaultTemplate;

        }
        #endregion



        #region Functions
       

        /// <summary>
        /// Set Status Message
        /// </summary>
        /// <param name="Text">Text</param>
        /// <param name="Alert">Alert?</param>
        private void SetStatusMessage(string Text, bool Alert)
        {
            // The label is hidden for an empty name. With Alert set, the not-saved text is
            // appended: for the name "Invoice", the label reads the resource text, then "
            // [Invoice] (", the not-saved resource text and ")". SetAlert then toggles the save
            // button to match.
            lableStatus.Visible = Text !="";
            lableStatus.Text = Resources.textTemplateName + " [" + (Alert ? Text + "] (" + Resources.textTemplateNotSaved + ")" : Text + "]");
            SetAlert(Alert);
        }

        /// <summary>
        /// Set Alert
        /// </summary>
        /// <param name="Set"></param>
        private void SetAlert(bool Set)
        {
            // Save is offered only while there are unsaved changes, and changing the default is
            // blocked during that time.
            btSave.Visible = Set;
            btSetTemplateAsDefault.Enabled = !Set;
        }


        /// <summary>
        /// Chooses which click handler LoadTemplatesIntoContextMenu attaches to each template item.
        /// </summary>
        private enum ActionMode { Edit, Delete, Default }

        /// <summary>
        /// Apply Action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btEditTemplate_Click(object sender, EventArgs e)
        {
            // Edit, delete and set-default share contextMenuStrip1, so each one rebuilds it for
            // its own mode before showing it at the cursor.
            LoadTemplatesIntoContextMenu(ActionMode.Edit);
            contextMenuStrip1.Show(Control.MousePosition);
        }

        private void btDeleteTemplate_Click(object sender, EventArgs e)
        {
            LoadTemplatesIntoContextMenu(ActionMode.Delete);
            contextMenuStrip1.Show(Control.MousePosition);
        }


        private void btSetTemplateAsDefault_Click(object sender, EventArgs e)
        {
            LoadTemplatesIntoContextMenu(ActionMode.Default);
            contextMenuStrip1.Show(Control.MousePosition);
        }



        /// <summary>
        /// Check if Template has Changed
        /// </summary>
        private void CheckIfTemplateChanged()
        {
            // The as-cast yields null while no template is loaded, so editor changes before any
            // add, edit or import mark nothing unsaved.
            if (btSave.Tag as ReportTemplate != null)
            {
                SetStatusMessage(((ReportTemplate)btSave.Tag).Name, true);
            }
        }

        /// <summary>
        /// Load Templates into Context Menu
        /// </summary>
        /// <param name="mode"></param>
        private void LoadTemplatesIntoContextMenu(ActionMode mode)
        {
            // Clearing discards the old items along with their handlers, so each new item carries
            // only the handler for the current mode.
            contextMenuStrip1.Items.Clear();

                ToolStripItem menuItem;
                foreach (ReportTemplate Template in reportTemplates.Templates)
                {
                    if (Template.CurrentTemplate)
                    {
                        // The template flagged as current is shown with the first image in
                        // imageList1.
                        menuItem = contextMenuStrip1.Items.Add(Template.Name, imageList1.Images[0]);
                    }
                    else
                    {
                        menuItem = contextMenuStrip1.Items.Add(Template.Name);
                    }

                    // The Tag carries the template to the click handler, which reads it back from
                    // the sender.
                    menuItem.Tag = Template;
                    switch (mode)
                    {
                        case ActionMode.Edit: menuItem.Click += new EventHandler(editTemplate); break;
                        case ActionMode.Delete: menuItem.Click += new EventHandler(deleteTemplate); break;
                        case ActionMode.Default: menuItem.Click += new EventHandler(defaultTemplate); break;
                    }
                }
       

        }
       


        /// <summary>
        /// Check if Template was not safed yet before closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TemplateEditorWPF_FormClosing(object sender, FormClosingEventArgs e)
        {
            // An unsaved template is present: Yes saves and closes, No closes without saving, and
            // Cancel keeps the form open.
            if (btSave.Visible)
            {
                DialogResult DR = ZenveNo.UI.MessageBox.Show(Resources.TEMPLATE_NOT_SAVED_YET, Resources.textTemplateNotSaved, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (DR == DialogResult.Yes)
                {
                    // The sender and event arguments are passed as null because btSave_Click uses
                    // neither.
                    btSave_Click(null, null);
                }
                if (DR == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Add New Template
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Adding through the AcceptButton goes through the same checks as the toolbar add
            // button.
            toolStripButton1_Click(sender, e);
        }
        /// <summary>
        /// Add New Template
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // The name must be non-empty and not already used in the collection before a new
            // template is started.
            if (txtTemplateName.Text != "")
            {
                if (!reportTemplates.Contains(txtTemplateName.Text))
                {
                    bool Proceed = true;
                    // Yes saves the current work first, No discards it, and Cancel leaves the
                    // current template open.
                    if (btSave.Visible)
                    {
                        DialogResult DR = ZenveNo.UI.MessageBox.Show(Resources.TEMPLATE_NOT_SAVED_YET, Resources.textTemplateNotSaved, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (DR == DialogResult.Yes)
                        {
                            btSave_Click(null, null);
                        }
                        else if (DR == DialogResult.Cancel)
                        {
                            Proceed = false;
                        }
                    }

                    if (Proceed)
                    {
                        SetStatusMessage(txtTemplateName.Text, true);
                        textEditor.ClearReportWindow();
                        textEditor.Visibility = System.Windows.Visibility.Visible;

                        // The new template exists only in the button's Tag until Save adds it to
                        // the collection. The name box is cleared for the next entry.
                        btSave.Tag = new ReportTemplate(txtTemplateName.Text);
                        txtTemplateName.Text = "";
                        textEditor.Focus();
                    }

                }
                else
                {
                    ZenveNo.UI.MessageBox.Show(Resources.textTemplateAlreadyExists);
                    txtTemplateName.Focus();
                }
            }
            else
            {
                ZenveNo.UI.MessageBox.Show(Resources.textTemplateNameCannotBeEmpty);
                txtTemplateName.Focus();
            }
        }

        /// <summary>
        /// Save Template
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btSave_Click(object sender, EventArgs e)
        {
            // Nothing is saved until a template has been added, edited or imported.
            if (btSave.Tag != null)
            {
                ReportTemplate RT = (ReportTemplate)btSave.Tag;
                // The editor's current text is copied into the template before it is added, then
                // the status is shown as saved.
                RT.Template = textEditor.GetReport();
                reportTemplates.Add(RT);
                SetStatusMessage(RT.Name, false);
                btSave.Tag = RT;
            }
        }


        private void deleteTemplate(object sender, EventArgs e)
        {
            // Only Yes deletes; No and Cancel both leave the template in place.
            DialogResult DR = ZenveNo.UI.MessageBox.Show(Resources.DELETE_ARE_YOU_SURE, Resources.textWarning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (DR == DialogResult.Yes)
            {
                ToolStripItem TSI = (ToolStripItem)sender;
                if (TSI != null && TSI.Tag as ReportTemplate != null)
                {
                    reportTemplates.deleteTemplate((ReportTemplate)TSI.Tag);
                    // A deletion is persisted immediately, unlike edits, which wait for Save.
                    reportTemplates.Save();
                }
            }

            
        }

        /// <summary>
        /// Edit Template
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editTemplate(object sender, EventArgs e)
        {
            ToolStripItem TSI = (ToolStripItem)sender;
            if (TSI != null)
            {
                // The template comes from the Tag that LoadTemplatesIntoContextMenu put on the
                // menu item.
                ReportTemplate RT = (ReportTemplate)TSI.Tag;
                if (RT != null)
                {
                    bool Proceed = true;
                    if (btSave.Visible)
                    {
                        DialogResult DR = ZenveNo.UI.MessageBox.Show(Resources.TEMPLATE_NOT_SAVED_YET, Resources.textTemplateNotSaved, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (DR == DialogResult.Yes)
                        {
                            btSave_Click(null, null);
                        }
                        else if (DR == DialogResult.Cancel)
                        {
                            Proceed = false;
                        }
                    }


                    if (Proceed)
                    {
                        // The template text is loaded before the Tag is switched. The status is
                        // set to saved last, so it overwrites whatever state the load left.
                        textEditor.LoadReport(RT.Template, false);

                        btSave.Tag = RT;

                        textEditor.Visibility = System.Windows.Visibility.Visible;
                        SetStatusMessage(RT.Name, false);
                    }

                }
            }
        }

        /// <summary>
        /// Set as Default Template
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void defaultTemplate(object sender, EventArgs e)
        {
            ToolStripItem TSI = (ToolStripItem)sender;
            if (TSI != null)
            {
                ReportTemplate RT = (ReportTemplate)TSI.Tag;
                if (RT != null)
                {

                    // This works as a toggle. Choosing the template that is already the default
                    // replaces it with a new template that has an empty name. Any other choice
                    // becomes the new default, and both paths persist the change at once.
                    if (reportTemplates.DefaultTemplate == RT)
                    {
                        //Unset this as default one too
                        reportTemplates.setDefaultTemplate(new ReportTemplate(""));
                        reportTemplates.Save();
                    }
                    else
                    {
                        reportTemplates.setDefaultTemplate(RT);
                        reportTemplates.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Menu item for Export or Import
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton1_Click_1(object sender, EventArgs e)
        {
            // Shows the export and import menu at the cursor.
            contextMenuStrip2.Show(Control.MousePosition);
        }


        /// <summary>
        /// Export template
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exportTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog FBD= new FolderBrowserDialog();
            FBD.ShowDialog();
            // The dialog result is ignored, and the export goes ahead only if the selected path is
            // an existing folder.
            if (Directory.Exists(FBD.SelectedPath))
            {
                ReportTemplate RT = (ReportTemplate)btSave.Tag;
                try
                {
                    // The file path is built as the folder, a backslash, the template name and
                    // ".iatemplate". For example, C:\Out and "Invoice" give
                    // C:\Out\Invoice.iatemplate. A name that contains a backslash produces a
                    // subfolder, which is created here.
                    FileInfo fInfo = new FileInfo(FBD.SelectedPath + "\\" + RT.Name + ".iatemplate");
                    if (!Directory.Exists(fInfo.DirectoryName))
                    {
                        Directory.CreateDirectory(fInfo.DirectoryName);
                    }

                    // With append set to false, an existing file of the same name is overwritten.
                    // The editor's current text is written, so unsaved edits are included.
                    StreamWriter SW = new StreamWriter(FBD.SelectedPath + "\\" + RT.Name + ".iatemplate", false);
                    SW.Write(textEditor.GetReport());
                    SW.Close();
                    SW.Dispose();
                    ZenveNo.UI.MessageBox.Show(Resources.textTemplateExported);
                }
                catch
                {
                    // Any failure, whether in building the path or in writing, shows the same
                    // no-rights message.
                    ZenveNo.UI.MessageBox.Show(Resources.textNoRightsToFolder);
                }
            }
        }

        /// <summary>
        /// Import template
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void importTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool Proceed = true;
            // This is the same save-or-cancel prompt used by add and edit. Cancel ends the import
            // before any file dialog opens.
            if (btSave.Visible)
            {
                DialogResult DR = ZenveNo.UI.MessageBox.Show(Resources.TEMPLATE_NOT_SAVED_YET, Resources.textTemplateNotSaved, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (DR == DialogResult.Yes)
                {
                    btSave_Click(null, null);
                }
                else if (DR == DialogResult.Cancel)
                {
                    Proceed = false;
                }
            }

            if (Proceed)
            {
                // A blank template named from the toolbar box is started before the file is
                // chosen. If the file dialog is cancelled, this blank, unsaved template remains
                // unless its name is empty or taken, which the add path rejects.
                SetStatusMessage(txtTemplateName.Text, true);
                textEditor.ClearReportWindow();
                textEditor.Visibility = System.Windows.Visibility.Visible;

                btSave.Tag = new ReportTemplate(txtTemplateName.Text);
                txtTemplateName.Text = "";
                textEditor.Focus();
            }
            else
            {
                return;
            }


            OpenFileDialog OFD = new OpenFileDialog();
            OFD.Multiselect = false;
            OFD.Filter = "Templates (*.iatemplate)|*.iatemplate";
            OFD.ShowDialog();
            // The import goes ahead only if the chosen file exists, so a cancelled dialog falls
            // through to the cleanup branch below.
            if (File.Exists(OFD.FileName))
            {

                try
                {
                    FileInfo fInfo = new FileInfo(OFD.FileName);
                    StreamReader SR = new StreamReader(fInfo.FullName);
                    textEditor.LoadReport(SR.ReadToEnd(), false);
                    SR.Close();
                    SR.Dispose();
                    // The template name is the file name with its last 11 characters removed,
                    // which is the length of ".iatemplate". For example, "Invoice.iatemplate" (18
                    // characters) becomes "Invoice".
                    ReportTemplate RT = new ReportTemplate(fInfo.Name.Substring(0, fInfo.Name.Length - 11));
                    btSave.Tag = RT;
                    txtTemplateName.Text = RT.Name;
                    // The imported template is marked unsaved and reaches the collection only when
                    // Save is pressed.
                    SetStatusMessage(RT.Name, true);
                    txtTemplateName.Text = "";
                }
                catch 
                {
                    ZenveNo.UI.MessageBox.Show(Resources.textNoRightsToFolder);
                }
            }
            else if (((ReportTemplate)btSave.Tag).Name == "" || reportTemplates.Contains(((ReportTemplate)btSave.Tag).Name))
            {
                // Saved, it would add an empty-named template or blank out the existing one.
                btSave.Tag = null;
                // With an empty status, the label is hidden, the save button is hidden and the
                // set-default button is enabled again.
                SetStatusMessage("", false);
                textEditor.Visibility = System.Windows.Visibility.Hidden;
            }
        }





        #endregion

        #region Disposal

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // A new delegate for the same method on this instance removes the handler added in the
            // constructor. Without this, the static event would keep the disposed form reachable
            // and keep calling into it.
            TextEditorUserControl.Now -= new TextEditorUserControl.TextWindowChanged(CheckIfTemplateChanged);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// INIT
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateEditorWPF));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.txtTemplateName = new System.Windows.Forms.ToolStripTextBox();
            this.btAddNewTemplate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btEditTemplate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btDeleteTemplate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btSetTemplateAsDefault = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btImportExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btSave = new System.Windows.Forms.ToolStripButton();
            this.lableStatus = new System.Windows.Forms.ToolStripLabel();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.button1 = new System.Windows.Forms.Button();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exportTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.txtTemplateName,
            this.btAddNewTemplate,
            this.toolStripSeparator4,
            this.btEditTemplate,
            this.toolStripSeparator5,
            this.btDeleteTemplate,
            this.toolStripSeparator2,
            this.btSetTemplateAsDefault,
            this.toolStripSeparator3,
            this.btImportExport,
            this.toolStripSeparator6,
            this.btSave,
            this.lableStatus});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // txtTemplateName
            // 
            this.txtTemplateName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtTemplateName, "txtTemplateName");
            this.txtTemplateName.Name = "txtTemplateName";
            // 
            // btAddNewTemplate
            // 
            this.btAddNewTemplate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btAddNewTemplate, "btAddNewTemplate");
            this.btAddNewTemplate.Name = "btAddNewTemplate";
            this.btAddNewTemplate.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // btEditTemplate
            // 
            this.btEditTemplate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btEditTemplate, "btEditTemplate");
            this.btEditTemplate.Name = "btEditTemplate";
            this.btEditTemplate.Click += new System.EventHandler(this.btEditTemplate_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // btDeleteTemplate
            // 
            this.btDeleteTemplate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btDeleteTemplate, "btDeleteTemplate");
            this.btDeleteTemplate.Name = "btDeleteTemplate";
            this.btDeleteTemplate.Click += new System.EventHandler(this.btDeleteTemplate_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // btSetTemplateAsDefault
            // 
            this.btSetTemplateAsDefault.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btSetTemplateAsDefault, "btSetTemplateAsDefault");
            this.btSetTemplateAsDefault.Name = "btSetTemplateAsDefault";
            this.btSetTemplateAsDefault.Click += new System.EventHandler(this.btSetTemplateAsDefault_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // btImportExport
            // 
            this.btImportExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btImportExport, "btImportExport");
            this.btImportExport.Name = "btImportExport";
            this.btImportExport.Click += new System.EventHandler(this.toolStripButton1_Click_1);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // btSave
            // 
            this.btSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btSave, "btSave");
            this.btSave.Name = "btSave";
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // lableStatus
            // 
            resources.ApplyResources(this.lableStatus, "lableStatus");
            this.lableStatus.Name = "lableStatus";
            // 
            // elementHost1
            // 
            resources.ApplyResources(this.elementHost1, "elementHost1");
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Child = null;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "blog.png");
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportTemplateToolStripMenuItem,
            this.importTemplateToolStripMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            resources.ApplyResources(this.contextMenuStrip2, "contextMenuStrip2");
            // 
            // exportTemplateToolStripMenuItem
            // 
            this.exportTemplateToolStripMenuItem.Image = global::ZenveNo.ReportWPF.Properties.Resources.arrow;
            this.exportTemplateToolStripMenuItem.Name = "exportTemplateToolStripMenuItem";
            resources.ApplyResources(this.exportTemplateToolStripMenuItem, "exportTemplateToolStripMenuItem");
            this.exportTemplateToolStripMenuItem.Click += new System.EventHandler(this.exportTemplateToolStripMenuItem_Click);
            // 
            // importTemplateToolStripMenuItem
            // 
            this.importTemplateToolStripMenuItem.Image = global::ZenveNo.ReportWPF.Properties.Resources.arrow_stop_180;
            this.importTemplateToolStripMenuItem.Name = "importTemplateToolStripMenuItem";
            resources.ApplyResources(this.importTemplateToolStripMenuItem, "importTemplateToolStripMenuItem");
            this.importTemplateToolStripMenuItem.Click += new System.EventHandler(this.importTemplateToolStripMenuItem_Click);
            // 
            // TemplateEditorWPF
            // 
            this.AcceptButton = this.button1;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.elementHost1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "TemplateEditorWPF";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TemplateEditorWPF_FormClosing);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
