#region usings

using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Globalization;

using Spire.Designer;
using Spire.Designer.Components;

using ZenveNo.UI;
using ZenveNo.PrintWizard.UI;
using ZenveNo.PrintWizard.Logic;

using MessageBox = ZenveNo.UI.MessageBox;

#endregion

namespace ZenveNo.PrintWizard
{
    /// <summary>
    /// This class displays the editor where the user can edit a template. It can show a single page
    /// or as two pages at a time simultaniously if selected.
    /// </summary>
    internal partial class TemplateEditor : GradientForm
    {
        /// <summary>
        /// The template to edit
        /// </summary>
        private readonly Template template;

        /// <summary>
        /// The page to display
        /// </summary>
        private int selectedPageIndex = 0;

        /// <summary>
        /// The factory that creates elements.
        /// </summary>
        private readonly PageElementFactory elementFactory;

        /// <summary>
        /// The hint shown to the user about template editing
        /// </summary>
        private Hint hintDialog;

        /// <summary>
        /// List used for copy/paste of a page element.
        /// </summary>
        private readonly List<IPrintable> clipBoard;

        /// <summary>
        /// True while the lock button is updated to reflect the selection.
        /// </summary>
        private bool updatingLockButton;

        #region ctors

        /// <summary>
        /// Constructor 
        /// </summary>
        public TemplateEditor(PrintManager printData)
        {
            InitializeComponent();

            //Spire free communication version
            Spire.Designer.FormDesigner.License("Example Licensee", "YOUR-SPIRE-LICENSE-KEY");

            // Design Area
            designerForm = new FormDesigner();
            designerForm.KeyDown += new KeyEventHandler(designerForm_KeyDown);
            designerForm.SelectionChanged += new EventHandler(designerForm_SelectionChanged);
            designerForm.ComponentAdded += new ComponentEventHandler(designerForm_ComponentAdded);

            // Elements in the tool box
            elementFactory = new PageElementFactory(printData);

            // Default for new templates is local
            toolStripComboBoxTemplateTypes.SelectedIndex = 0;

            // Clipboard for elements
            clipBoard = new List<IPrintable>();

            //Make sure the free space on pages are removed
            ElementInstance.Clear();
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="template">The template to edit</param>
        public TemplateEditor(Template t, PrintManager printData)
            : this(printData)
        {
            this.template = t;

            DisplayTemplate();

            // Restoring the zoom index and margin state raises their change handlers, which apply
            // both settings to every page of the loaded template.
            SetButtonState();
        }

        /// <summary>
        /// Constructor - use given template
        /// </summary>
        /// <param name="templateId">The name/id of template to edit</param>
        public TemplateEditor(string templateId, PrintManager printData)
            : this(printData)
        {
            // Load the xml file and convert relevant data to objects
            this.template = new Template();

            template.Load(elementFactory, templateId);

            DisplayTemplate();

            SetButtonState();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Event handler for the save and save as toolstripbutton
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Special handling for save as
            if (sender.Equals(saveAsToolStripMenuItem))
            {
                // The name dialog opens with the current name filled in.
                TemplateName dialog = new TemplateName(template.Name);

                if (DialogResult.OK == dialog.ShowDialog(this))
                {
                    template.Name = dialog.Name;
                }
                else
                {
                    return;
                }

                // A new id makes Save As store a copy instead of overwriting the opened template.
                // Cancelling the name dialog returns without saving or closing.
                template.Id = Guid.NewGuid();
                // The combo index is cast to the enum, so the item order must match TemplateType.
                template.Type = (Template.TemplateType)toolStripComboBoxTemplateTypes.SelectedIndex;
            }
            TemplateSave();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #region Align

        /// <summary>
        /// Aligns all selected objects vertically along the same left value.
        /// </summary>
        private void toolStripButtonAlignLeft_Click(object sender, EventArgs e)
        {
            designerForm.Align(AlignType.Left);
        }

        /// <summary>
        /// Aligns all selected objects vertically along the same right values.
        /// </summary>
        private void toolStripButtonAlignRight_Click(object sender, EventArgs e)
        {
            designerForm.Align(AlignType.Right);
        }

        /// <summary>
        /// Aligns all selected objects horizontally along the same top value.
        /// </summary>
        private void toolStripButtonAlignTop_Click(object sender, EventArgs e)
        {
            designerForm.Align(AlignType.Top);
        }

        /// <summary>
        /// Aligns all selected objects horizontally along the same bottom value.
        /// </summary>
        private void toolStripButtonAlignBottom_Click(object sender, EventArgs e)
        {
            designerForm.Align(AlignType.Bottom);
        }

        /// <summary>
        /// Distributes all selected objects horizontally with equal fixed space.
        /// </summary>
        private void toolStripButtonHorizontal_Click(object sender, EventArgs e)
        {
            designerForm.Align(AlignType.Distribute);
        }

        /// <summary>
        /// Distributes all selected objects vertically with equal fixed space.
        /// </summary>
        private void toolStripButtonVertical_Click(object sender, EventArgs e)
        {
            designerForm.Align(AlignType.Spce);
        }

        #endregion

        #region order

        /// <summary>
        /// Moves the selected object(s) to the back.
        /// </summary>
        private void toolStripButtonSendToFront_Click(object sender, EventArgs e)
        {
            foreach (PageElement elem in designerForm.GetSelectedComponents())
            {
                elem.SendToBack();
            }
        }

        /// <summary>
        /// Moves the selected object(s) to the front(s).
        /// </summary>
        private void toolStripButtonBringToFront_Click(object sender, EventArgs e)
        {
            foreach (PageElement elem in designerForm.GetSelectedComponents())
            {
                elem.BringToFront();
            }
        }

        #endregion

        #region Same size

        /// <summary>
        /// Sets the width and height of all selected objects to the size of the primary selected object.
        /// </summary>
        private void toolStripButtonEqual_Click(object sender, EventArgs e)
        {
            designerForm.SameSize(SameSizeType.SameWidthAndHeight);
        }

        /// <summary>
        /// Sets the width of all selected objects to the width of the primary selected object.
        /// </summary>
        private void toolStripButtonWidth_Click(object sender, EventArgs e)
        {
            designerForm.SameSize(SameSizeType.SameWidth);
        }

        /// <summary>        
        /// Sets the height of all selected objects to the height of the primary selected object.
        /// </summary>
        private void toolStripButtonHeight_Click(object sender, EventArgs e)
        {
            designerForm.SameSize(SameSizeType.SameHeight);
        }

        #endregion


        /// <summary>
        /// Locks the selected element(s).
        /// </summary>
        private void toolStripButtonLock_CheckedChanged(object sender, EventArgs e)
        {
            if (updatingLockButton)
                return;
            foreach (PageElement elem in designerForm.GetSelectedComponents())
            {
                // This runs whenever Checked changes, including when code sets it, and applies
                // that value to every selected element.
                elem.Locked = toolStripButtonLock.Checked;
            }
        }

        /// <summary>
        /// Adds a page after the current page
        /// </summary>
        private void toolStripButtonAddPage_Click(object sender, EventArgs e)
        {
            PageAdd();
        }

        /// <summary>
        /// Confirmation for removing page
        /// </summary>
        private void toolStripButtonRemovePage_Click(object sender, EventArgs e)
        {
            // Only Yes removes the page. No and Cancel both keep it.
            if (DialogResult.Yes == MessageBox.Show(this, Properties.Resources.DeletePage, Properties.Resources.Delete,
                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                PageRemove();
            }
        }

        /// <summary>
        /// Set page Margins
        /// </summary>
        private void pageSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Without pages there are no margins to read, so the dialog is not shown.
            if (template.HasPages)
            {
                var pageSetting = new PageSettings();
                var paperMargin = template.Pages[0].PaperMargin;
                // Margins takes its arguments as left, right, top, bottom, while Padding takes
                // left, top, right, bottom. Both conversions reorder them to match. The values are
                // in hundredths of an inch.
                pageSetting.Margins = new Margins(paperMargin.Left, paperMargin.Right, paperMargin.Top, paperMargin.Bottom);

                PageSetupDialog ps = new PageSetupDialog()
                {
                    EnableMetric = true,
                    AllowOrientation = false,
                    AllowPaper = false,
                    AllowPrinter = false,
                    ShowHelp = false,
                    ShowNetwork = false,
                    PageSettings = pageSetting
                };

                if (ps.ShowDialog(this) == DialogResult.OK)
                {

                    foreach (Page page in template.Pages)
                    {
                        // The new margins go to every page, and the dialog reads them from page 0,
                        // so all pages keep the same margins.
                        page.PaperMargin = new Padding(ps.PageSettings.Margins.Left, ps.PageSettings.Margins.Top,
                            ps.PageSettings.Margins.Right, ps.PageSettings.Margins.Bottom);
                    }
                }

            }
        }

        /// <summary>
        /// Show the Paper margins
        /// </summary>
        private void toolStripButtonMargins_CheckStateChanged(object sender, EventArgs e)
        {
            // Margins are shown only when the template has pages.
            if (template.HasPages)
                ShowMargins(((ToolStripButton)sender).Checked);
        }

        /// <summary>
        /// Set the template type
        /// </summary>
        private void toolStripComboBoxTemplateTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chained constructor sets the template type index before template is assigned, so
            // this handler first runs with template still null.
            if (template!=null)
            {
                template.Type = (Template.TemplateType)toolStripComboBoxTemplateTypes.SelectedIndex;
                // Only Global templates are read-only. Closing with changes then asks for a new
                // name and id.
                template.Readonly = (template.Type == Template.TemplateType.Global);
            }
        }

        /// <summary>
        /// navigate to the next page
        /// </summary>
        private void toolStripLabelNextPage_Click(object sender, EventArgs e)
        {
            NavigateNext();
        }

        /// <summary>
        /// Navigate to the previous page
        /// </summary>
        private void toolStripButtonPrevious_Click(object sender, EventArgs e)
        {
            NavigatePrev();
        }

        /// <summary>
        /// Zoom factor changed
        /// </summary>
        private void toolStripComboBoxZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetZoom();
        }

        /// <summary>
        /// Show or hide two pages
        /// </summary>
        private void toolStripButtonTwoPages_CheckedChanged(object sender, EventArgs e)
        {
            if (toolStripButtonTwoPages.Checked)
            {
                tableLayoutPanel1.ColumnCount = 2;
                // DisplayTemplate adds the following page into the new second column.
                DisplayTemplate();
            }
            else
            {
                tableLayoutPanel1.ColumnCount = 1;
                if (tableLayoutPanel1.Controls.Count > 1)
                {
                    tableLayoutPanel1.Controls.RemoveAt(1);
                }
            }
        }

        /// <summary>
        /// Jump to a specific page
        /// </summary>
        private void toolStripTextBoxCurrentPage_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The box is one-based. Empty or non-numeric text throws, and the exception is
                // ignored. Out-of-range numbers are rejected by NavigateIndex.
                int page = System.Convert.ToInt32(toolStripTextBoxCurrentPage.Text) - 1;
                NavigateIndex(page);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Enable and disable ui elements when something are selected
        /// </summary>
        private void designerForm_SelectionChanged(object sender, EventArgs e)
        {
            // Multiple selected items
            bool alignVisable = designerForm.SelectionCount > 1;

            // Single selected item
            bool selected = designerForm.SelectionCount >= 1;

            // Multiple selection buttons
            toolStripButtonAlignTop.Enabled = alignVisable;
            toolStripButtonAlignBottom.Enabled = alignVisable;
            toolStripButtonAlignLeft.Enabled = alignVisable;
            toolStripButtonAlignRight.Enabled = alignVisable;
            toolStripButtonHorizontal.Enabled = alignVisable;
            toolStripButtonVertical.Enabled = alignVisable;
            toolStripButtonWidth.Enabled = alignVisable;
            toolStripButtonHeight.Enabled = alignVisable;
            toolStripButtonEqual.Enabled = alignVisable;

            // Selection buttons
            toolStripButtonSendToBack.Enabled = selected;
            toolStripButtonBringToFront.Enabled = selected;
            toolStripButtonLock.Enabled = selected;
            updatingLockButton = true;
            if (selected)
            {
                // if all are locked the lock button must have a locked appearance
                foreach (Control c in designerForm.GetSelectedComponents())
                {
                    try
                    {
                        PageElement elem = (PageElement)c;
                        bool islocked = elem.Locked;
                        toolStripButtonLock.Checked = islocked;
                        if (!islocked)
                            break;
                    }
                    catch (InvalidCastException)
                    {
                    }
                }
            }
            else
            {
                toolStripButtonLock.Checked = false;
            }
            updatingLockButton = false;
        }

        /// <summary>
        /// Use clipboard mechanisme for scroll and edit 
        /// </summary>
        private void designerForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyCode and Modifiers are combined so cases such as Control | C can match. Every key
            // is marked handled, including keys the switch ignores. The same handler serves the
            // form (KeyPreview), the designer and the toolbox.
            NavigateHandler(e.KeyCode | e.Modifiers);
            e.Handled = true;
        }

        /// <summary>
        /// Add element when created && clipboard is used 
        /// </summary>
        private void designerForm_ComponentAdded(object sender, ComponentEventArgs e)
        {
            //Insert element when pasting
            if (e.Component is PageElement && clipBoard.Count > 0)
            {
                PageElement pageElement = (PageElement)e.Component;
                if (pageElement.Element==null)
                {
                    // Paste raises ComponentAdded once per pasted PageElement. The clipboard list
                    // is used front to back, so the nth pasted control gets a new element of the
                    // nth copied element's type. Only the type is taken from the copy. Once the
                    // list is empty, later added components are left to item_ComponentsCreated.
                    pageElement.Element = elementFactory.CreateElement(clipBoard[0].GetType(), false);
                    clipBoard.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Show a hint from the beginning
        /// </summary>
        private void TemplateEditor_Load(object sender, EventArgs e)
        {
            LoadToolbar();
            ShowHintDialog();         
        }

        /// <summary>
        /// Take care of modifications made to a template
        /// </summary>
        private void TemplateEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (designerForm.IsDirty || template.IsDirty)
            {
                DialogResult response = MessageBox.Show(Properties.Resources.SaveChanges, Properties.Resources.Print_Wizard,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (response == DialogResult.Yes)
                {
                    // A read-only (global) template is saved under a new name and id. Cancelling
                    // the name dialog returns early, so the form closes without saving the
                    // template or the user's view settings.
                    if (template.Readonly)//Global template
                    {
                        TemplateName dialog = new TemplateName(template.Name);

                        if (DialogResult.OK == dialog.ShowDialog(this))
                        {
                            template.Name = dialog.Name;
                        }
                        else
                        {
                            // This return skips SaveUserSettings below, and e.Cancel stays false.
                            return;
                        }

                        template.Id = Guid.NewGuid();
                        template.Type = (Template.TemplateType)toolStripComboBoxTemplateTypes.SelectedIndex;
                    }

                    TemplateSave();
                    // OK tells the caller that the template was saved.
                    this.DialogResult = DialogResult.OK;

                }
                else if (response == DialogResult.Cancel)
                {
                    // Cancel keeps the editor open. No closes without saving.
                    e.Cancel = true;
                }
            }

            // This also runs when No is chosen or the close is cancelled.
            SaveUserSettings();
        }

        /// <summary>
        /// Fires when a print element should be added, by doubleclick etc
        /// </summary>
        private void item_ComponentsCreated(object sender, ToolboxComponentsCreatedEventArgs e)
        {
            // FindChild follows only Controls[0] at each level, so the element that receives the
            // new print element is the first PageElement on that chain.
            PageElement tempComponent = (PageElement)FindChild(designerForm.DesignedForm, typeof(PageElement));

            if (tempComponent != null)
            {
                // Description holds the element type's name, which LoadToolbar set, and the
                // factory creates the element from it.
                tempComponent.Element = elementFactory.CreateElement(((ToolboxItem)sender).Description, false);
            }

            //Update the image
            ((ZenveNo.PrintWizard.UI.Page)designerForm.DesignedForm.Parent).NotifyPageChanged();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Handles keyboard events 
        /// </summary>
        private void NavigateHandler(Keys key)
        {
            switch (key)
            {
                case Keys.PageUp:
                    {
                        NavigatePrev();
                        break;
                    }
                case Keys.PageDown:
                    {
                        NavigateNext();
                        break;
                    }
                case Keys.Delete:
                    {
                        // Delete acts only in design mode with something selected.
                        if (designerForm.InDesign && designerForm.SelectionCount > 0)
                        {
                            designerForm.Delete();
                        }
                        break;
                    }
                case Keys.Up:
                    {
                        // The keyboard changes zoom only while the zoom combo has focus. Up raises
                        // the index to at most 5, and Down lowers it to no less than 0.
                        if (toolStripComboBoxZoom.SelectedIndex <= 4 && toolStripComboBoxZoom.Focused)
                        {
                            toolStripComboBoxZoom.SelectedIndex += 1;//increase zoom factor
                        }
                        break;
                    }
                case Keys.Down:
                    {
                        if (toolStripComboBoxZoom.SelectedIndex > 0 && toolStripComboBoxZoom.Focused)
                        {
                            toolStripComboBoxZoom.SelectedIndex -= 1;//decrease zoom factor
                        }
                        break;
                    }
                // Ctrl+Home re-enables Save, shows the type combo and selects index 0. That
                // selection makes the template local and no longer read-only through the
                // SelectedIndexChanged handler.
                case Keys.Control | Keys.Home:
                    {
                        saveToolStripMenuItem.Enabled = true;
                        toolStripComboBoxTemplateTypes.Visible = true;
                        toolStripComboBoxTemplateTypes.SelectedIndex = 0;
                        break;
                    }

                case Keys.Control | Keys.C:
                    {
                        // Copied elements
                        clipBoard.Clear();
                        // Elements are collected in selection order for the pairing in
                        // designerForm_ComponentAdded.
                        foreach (PageElement pe in designerForm.GetSelectedComponents())
                        {
                            clipBoard.Add(pe.Element);
                        }

                        try
                        {
                            designerForm.Copy();
                        }
                        catch (NullReferenceException)
                        {
                            // If the designer's copy fails, the element list is cleared so Ctrl+V
                            // does nothing.
                            clipBoard.Clear();
                        }
                        break;
                    }
                case Keys.Control | Keys.V:
                    {
                        if (clipBoard.Count > 0)
                        {
                            // Each paste empties the clipboard list through ComponentAdded, so a
                            // second Ctrl+V does nothing until elements are copied again.
                            designerForm.Paste();
                        }
                        break;
                    }
                case Keys.Control | Keys.Z:
                    {
                        // Undo and redo run only when the designer has steps to apply.
                        if (designerForm.UndoCount > 0)
                        {
                            designerForm.Undo();
                        }
                        break;
                    }
                case Keys.Control | Keys.Y:
                    {
                        if (designerForm.RedoCount > 0)
                        {
                            designerForm.Redo();
                        }
                        break;
                    }
            }
        }


        /// <summary>
        /// Previous page
        /// </summary>
        private void NavigatePrev()
        {
            int oldIndex = selectedPageIndex;

            // Navigation stops at the first page.
            if (selectedPageIndex > 0)
            {
                selectedPageIndex -= 1;
            }

            if (oldIndex != selectedPageIndex)
            {
                DisplayTemplate();
            }
        }

        /// <summary>
        /// Next page
        /// </summary>
        private void NavigateNext()
        {
            int oldIndex = selectedPageIndex;

            // Navigation stops at the last page, and the page is redrawn only when the index
            // changed.
            if (selectedPageIndex + 1 < template.Pages.Count)
            {
                selectedPageIndex += 1;
            }

            if (oldIndex != selectedPageIndex)
            {
                DisplayTemplate();
            }
        }

        /// <summary>
        /// Jupms direcly to a page
        /// </summary>
        private void NavigateIndex(int index)
        {
            // The index != selectedPageIndex test stops the loop that DisplayTemplate would start
            // by writing the page box, which raises TextChanged again.
            if (index < template.Pages.Count && index >= 0 && index != selectedPageIndex)
            {
                selectedPageIndex = index;
                DisplayTemplate();
            }
        }

        /// <summary>
        /// Add page
        /// </summary>
        private void PageAdd()
        {
            Page page = new Page()
            {
                Zoom = System.Convert.ToDouble(toolStripComboBoxZoom.Text.Replace("%", ""), CultureInfo.InvariantCulture) / 100.0,
                ShowMargins = toolStripButtonMargins.Checked,
                MarginColor = Properties.Settings.Default.MarginColor
            };

            // A new page copies page 0's margins to keep every page the same. This requires at
            // least one existing page.
            page.PaperMargin = new Padding(template.Pages[0].PaperMargin.Left, template.Pages[0].PaperMargin.Top,
                 template.Pages[0].PaperMargin.Right, template.Pages[0].PaperMargin.Bottom);

            // The prefix increment runs before Insert, so the new page goes directly after the
            // current one and becomes the selected page. For example, on index 2 of 5 pages the
            // new page is inserted at index 3 and shown, and the old pages 3 and 4 move to 4 and
            // 5.
            template.Pages.Insert(selectedPageIndex += 1, page);

            DisplayTemplate();

            // Removing pages becomes possible once there are at least two.
            if (template.Pages.Count > 1)
            {
                toolStripButtonRemovePage.Enabled = true;
            }
        }

        /// <summary>
        /// remove page
        /// </summary>
        private void PageRemove()
        {
            // The last remaining page is never removed.
            if (template.Pages.Count > 1)
            {
                template.Pages.RemoveAt(selectedPageIndex);
            }

            // If the removed page was the last one, the selection steps back. For example,
            // removing index 2 of 3 pages leaves 2 pages and index 1. With a single page nothing
            // is removed and the index stays.
            if (selectedPageIndex >= template.Pages.Count) selectedPageIndex--;

            DisplayTemplate();

            if (template.Pages.Count == 1)
            {
                toolStripButtonRemovePage.Enabled = false;
            }
        }

        /// <summary>
        /// Show paper margins
        /// </summary>
        private void ShowMargins(bool status)
        {
            foreach (Page p in template.Pages)
            {
                p.ShowMargins = status; 
                p.MarginColor = Properties.Settings.Default.MarginColor;
            }
        }

        /// <summary>
        /// Saves the Template to file/db
        /// </summary>
        private void TemplateSave()
        {
            // An empty name prompts for one. If the prompt is cancelled, the save goes ahead with
            // the empty name.
            if (template.Name.Length == 0)
            {
                TemplateName dialog = new TemplateName();
                if (DialogResult.OK == dialog.ShowDialog())
                {
                    template.Name = dialog.Name;
                }
            }

            // Save only first page
            if (selectedPageIndex != 0)
            {
                // DisplayPages puts page 0 back into the layout panel before Save.
                selectedPageIndex = 0;
                DisplayPages();
            }

            // Hide during save
            Visible = false;

            template.Save();

            if (designerForm.InDesign)
            {
                // Design mode is stopped after saving, and the form stays hidden. Both callers
                // close it afterwards.
                designerForm.StopDesign();
            }
        }

        /// <summary>
        /// Zooms the pages
        /// </summary>
        private void SetZoom()
        {
            //Zoom pages
            if (template!=null)
            {
                foreach (Page page in template.Pages)
                {
                    // The item text is parsed with the percent sign removed and the invariant
                    // culture. For example, "150%" gives 1.5 and "75%" gives 0.75. Zoom items must
                    // therefore be plain numbers, optionally followed by %.
                    page.Zoom = System.Convert.ToDouble(toolStripComboBoxZoom.Text.Replace("%", ""),
                          CultureInfo.InvariantCulture) / 100.0;
                }
            }

            // Display
            tableLayoutPanel1.AutoScroll = false;
            // Turning AutoScroll off and on makes the panel recalculate its scroll range for the
            // new page sizes.
            tableLayoutPanel1.AutoScroll = true;
        }

        /// <summary>
        /// Display the pages in the form
        /// </summary>
        private void DisplayPages()
        {
            // Remove current pages
            while (tableLayoutPanel1.Controls.Count > 1)
            {
                tableLayoutPanel1.Controls.RemoveAt(1);
            }
            if (template.HasPages)
            {
                // A stale index beyond the last page falls back to the first page.
                if (selectedPageIndex > template.Pages.Count - 1)
                {
                    selectedPageIndex = 0;
                }
                // Layout is suspended so both pages are added in a single layout pass.
                tableLayoutPanel1.SuspendLayout();
                tableLayoutPanel1.Controls.Add(template.Pages[selectedPageIndex]);
                // The second column is filled only when a following page exists. On the last page,
                // the two-page view shows one page.
                if (toolStripButtonTwoPages.Checked && (selectedPageIndex + 1 < template.Pages.Count))
                {
                    tableLayoutPanel1.Controls.Add(template.Pages[selectedPageIndex + 1]);
                }
                tableLayoutPanel1.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Shows the hint dialog
        /// </summary>
        private void ShowHintDialog()
        {
            if (Properties.Settings.Default.ShowHint)
            {
                bool showHint = true;
                
                hintDialog = new Hint(Properties.Resources.Hint1, Properties.Resources.HintTitle1,
                    ref showHint);
                
                hintDialog.ShowDialog(this);

                hintDialog.ShowHintChecked += (sender, e) =>
                {
                    Properties.Settings.Default.ShowHint = hintDialog.ShowHint;
                    Properties.Settings.Default.Save();
                };
            }
        }

        /// <summary>
        /// Display a template
        /// </summary>
        public void DisplayTemplate()
        {
            // The editor built with only a PrintManager has no template, so there is nothing to
            // display.
            if (template == null) return;

            Text = template.Name;

            DisplayPages();

            // Design mode is stopped before DesignedForm is replaced, then restarted on the new
            // page's DesignContainer.
            if (designerForm.InDesign)
            {
                designerForm.StopDesign();
            }

            // Only the page at selectedPageIndex is attached to the designer. In two-page view the
            // second page is shown but not edited.
            designerForm.DesignedForm = template.Pages[selectedPageIndex].DesignContainer;
            designerForm.StartDesign();

            // Writing this text raises toolStripTextBoxCurrentPage_TextChanged, which returns
            // without redisplaying because the index is unchanged.
            toolStripTextBoxCurrentPage.Text = (selectedPageIndex + 1).ToString(CultureInfo.CurrentCulture);

            toolStripLabelTotalPages.Text = template.Pages.Count.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Fills the tool box with the elements that is supported
        /// </summary>
        private void LoadToolbar()
        {
            // set default category
            string defCat = GeneralCategory.GetDisplayName(Category.General);
            toolBox1.DefaultCategory = defCat;
            toolBox1.SelectedCategory = defCat;

            foreach (IPrintableList il in elementFactory.InterfaceCollection)
            {
                foreach (Type t in il.Printables)
                {
                    // Create an element temporary
                    IPrintable tmpElement = elementFactory.CreateElement(t, true);

                    // Check it's not null...
                    if (tmpElement == null)
                    {
                        continue;
                    }

                    // .. setup toolbox item
                    ToolboxItem item = new ToolboxItem(typeof(ZenveNo.PrintWizard.UI.PageElement));
                    item.DisplayName = tmpElement.PrintDisplayName;
                    // If the element type has no image of its own, the category bitmap is used.
                    item.Bitmap = tmpElement.PrintType.Image ?? GeneralCategory.GetBitmap(il.Category);
                    // This type name is read back in item_ComponentsCreated to create the real
                    // element.
                    item.Description = t.ToString();
                    item.ComponentsCreated += new ToolboxComponentsCreatedEventHandler(item_ComponentsCreated);
                    toolBox1.AddToolboxItem(item, GeneralCategory.GetDisplayName(il.Category));
                }
            }

            // Attach designer to enable double-click to add functionality
            toolBox1.FormDesigner = designerForm;

            // Now that its loaded, reload it
            toolBox1.LoadToolBox();
        }

        /// <summary>
        /// Enables and disables toolstrip buttons depending on the contents of the template
        /// </summary>
        private void SetButtonState()
        {
            if (template!=null)
            {
                // Save is off for read-only or non-local templates. Save As stays available.
                if (template.Readonly || (template.Type != Template.TemplateType.UserDefined))
                {
                    saveToolStripMenuItem.Enabled = false;
                }
                // Removing a page is enabled only when more than one page exists.
                if (template.Pages.Count > 1)
                {
                    toolStripButtonRemovePage.Enabled = true;
                }
            }
            toolStripButtonMargins.Checked = Properties.Settings.Default.ShowMargins;
            // The setting stores a combo index, not a percentage, and it must be a valid item
            // index.
            toolStripComboBoxZoom.SelectedIndex = Properties.Settings.Default.Zoom;
        }

        /// <summary>
        /// Store the setting the user made last time 
        /// </summary>
        private void SaveUserSettings()
        {
            Properties.Settings.Default.ShowMargins = toolStripButtonMargins.Checked;
            // The combo index is stored, not the zoom value, to match SetButtonState.
            Properties.Settings.Default.Zoom = toolStripComboBoxZoom.SelectedIndex;

            // The hint dialog exists only if it was shown during this session.
            if (hintDialog != null)
            {
                Properties.Settings.Default.ShowHint = hintDialog.ShowHint;
            }
            Properties.Settings.Default.Save();
        }

        #region Utility

        /// <summary>
        /// Find type needed
        /// </summary>
        private static Control FindChild(Control control, Type typeToFind)
        {
            // Only an exact type match counts, not a subclass. Null is returned when the
            // first-child chain ends without a match.
            while (control.GetType() != typeToFind)
            {
                try
                {
                    if (control.HasChildren)
                    {
                        control = control.Controls[0];
                    }
                    else
                    {
                        break;
                    }
                }
                catch (NullReferenceException)
                {
                    break;
                }
            }
            if (control.GetType() == typeToFind)
            {
                return control;
            }
            return null;
        }

        #endregion

        #endregion
    }
}
