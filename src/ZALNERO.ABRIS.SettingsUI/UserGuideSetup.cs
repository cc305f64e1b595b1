/*
 * Edits the guidance part of the shared general settings: the transducer type per ear, four
 * guidance pictures each with a text and a show flag, and whether the introduction dialog appears.
 * The constructor takes the settings object from SettingHolder. The Load handler fills the
 * transducer combos by hardware type, then ReadFromSettings pushes the stored values into the
 * controls. Edits go through control events into the lefttrsd and righttrsd fields or stay in the
 * controls, and most of them clear isSaved. Only OK runs UpdateSettings, which copies every
 * control back and saves; chosen pictures are copied into the image folder and stored as bare file
 * names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using ZALNERO.ABRIS.ABRISTestData;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISLogic;
using ZALNERO.ABRIS.SettingsUI.Properties;
using ZenveNo.GeneralSuiteAndModuleInterface;


namespace ZALNERO.ABRIS.SettingsUI
{
    /// <summary>
    /// Setup dialog for the transducers and the user guidance.
    /// </summary>
    public class UserGuideSetup : ZenveNo.UI.GradientForm
    {
        /// <summary>
        /// Supplies the settings object and saves it; UpdateSettings hands testsettings back to it
        /// before calling SaveSettings.
        /// </summary>
        private SettingHolder settingHolder;
        /// <summary>
        /// Read once in the constructor and shared by every handler. ReadFromSettings reads it, the
        /// reset handlers change its guidanceSettings at once through Reset, and UpdateSettings
        /// overwrites it from the controls.
        /// </summary>
        private GeneralSettings testsettings;

        // input and output values
        TransducerType lefttrsd = TransducerType.Unknown;
        /// <summary>
        /// Both start as Unknown and change only in the combo handlers. UpdateSettings turns them
        /// into transducer objects, so when no combo item is ever selected, as with hardware where
        /// the combos get no items, Unknown is what gets written.
        /// </summary>
        TransducerType righttrsd = TransducerType.Unknown;
        
        /// <summary>
        /// One dialog serves the form's whole lifetime, so it reopens at the last chosen file.
        /// </summary>
        OpenFileDialog fileDialog = new OpenFileDialog();
        /// <summary>
        /// Holds 1 to 4 for the picture the mouse last entered, or 0 before any. The shared context
        /// menu uses it to know which picture it acts on.
        /// </summary>
        private int currentMouseOverPicture;

        /// <summary>
        /// Container that owns contextMenuStrip1, which InitializeComponent creates with it;
        /// Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds both transducer combos and their labels; for hardware other than Titan the Load
        /// handler hides it and shrinks the form by its height.
        /// </summary>
        private ZenveNo.UI.GroupBox groupBox6;
        private ZenveNo.UI.Button Cancel;
        private ZenveNo.UI.Button OK;
        private ZenveNo.UI.ComboBox comboBoxRightTransducer;
        private ZenveNo.UI.Label labelLeftTransd;
        private ZenveNo.UI.ComboBox comboBoxLeftTransducer;
        private ZenveNo.UI.Label labelRightTransd;
        /// <summary>
        /// Picture box N shows entry N-1 of the guidanceSettings arrays, e.g. pictureBoxIntro3 uses
        /// introImagePath[2]; the same offset holds for the matching text box and check box.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBoxIntro1;
        private System.Windows.Forms.PictureBox pictureBoxIntro2;
        private System.Windows.Forms.PictureBox pictureBoxIntro4;
        private System.Windows.Forms.PictureBox pictureBoxIntro3;
        private ZenveNo.UI.RichTextBox textBoxIntro4;
        private ZenveNo.UI.RichTextBox textBoxIntro3;
        private ZenveNo.UI.RichTextBox textBoxIntro2;
        private ZenveNo.UI.RichTextBox textBoxIntro1;
        /// <summary>
        /// The designer starts all four checked; ReadFromSettings then sets them from
        /// introImageShow.
        /// </summary>
        private ZenveNo.UI.CheckBox checkBoxIntro4;
        private ZenveNo.UI.CheckBox checkBoxIntro3;
        private ZenveNo.UI.CheckBox checkBoxIntro2;
        private ZenveNo.UI.CheckBox checkBoxIntro1;
        /// <summary>
        /// One menu is shared by all four picture boxes; its items act on the box named by
        /// currentMouseOverPicture.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem replacePictureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetPictureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetTextToolStripMenuItem;
        /// <summary>
        /// Mirrors showIntroductionDialog: ReadFromSettings loads it and UpdateSettings stores it.
        /// </summary>
        private ZenveNo.UI.CheckBox ShownIntroCheckBox;
        private ZenveNo.UI.ToolTip toolTip1;
        private ZenveNo.UI.Button buttonReset;
        private ZenveNo.UI.Panel panel1;

        /// <summary>
        /// Nothing is read into the controls here; that waits for the Load event, so until the form
        /// is shown the controls hold their designer defaults.
        /// </summary>
        public UserGuideSetup()
        {
            settingHolder = SettingHolder.Instance();
            testsettings = settingHolder.GeneralSettings;

            // The text before the bar is what the dialog shows and the semicolon-separated
            // patterns after it limit the list to these four extensions.
            fileDialog.Filter = "Image Files|*.jpeg;*.jpg;*.png;*.bmp";
            // Starting in the image folder lets a picture already there be picked and used without
            // a copy; see OnSelectIntroPicture.
            fileDialog.InitialDirectory = ABRISConstants.ImagePath;

            // The text boxes exist only after InitializeComponent, so MaxLength has to be set
            // after this call.
            InitializeComponent();

            textBoxIntro1.MaxLength = ABRISConstants.maxGuidanceLength;
            textBoxIntro2.MaxLength = ABRISConstants.maxGuidanceLength;
            textBoxIntro3.MaxLength = ABRISConstants.maxGuidanceLength;
            textBoxIntro4.MaxLength = ABRISConstants.maxGuidanceLength;
        }

        #region event handlers
        
        private void GeneralSetup_Load(object sender, System.EventArgs e)
        {
            // Transducer choices are offered only on single-wall hardware. Setting SelectedIndex
            // already raises the SelectedIndexChanged handlers; ReadFromSettings then moves the
            // selection to the stored type.
            if (TestManager.Instance().HardwareType == ABRISHardware.Titan)
            {
                // Items go in as TDH39 then IOW, so index 0 is TDH39, and that is the selection
                // until ReadFromSettings finds the stored type.
                comboBoxRightTransducer.Items.Add(ABRISConstants.GetTransducerTypeStr(TransducerType.TDH39, true));
                comboBoxRightTransducer.Items.Add(ABRISConstants.GetTransducerTypeStr(TransducerType.IOW, true));
                comboBoxLeftTransducer.Items.Add(ABRISConstants.GetTransducerTypeStr(TransducerType.TDH39, true));
                comboBoxLeftTransducer.Items.Add(ABRISConstants.GetTransducerTypeStr(TransducerType.IOW, true));
                comboBoxRightTransducer.SelectedIndex = 0;
                // Selecting the right combo runs comboBox1_SelectedIndexChanged, which, unless
                // testsettings reports Eclipse, also copies the right type into lefttrsd.
                // Selecting the left combo then runs comboBox2_SelectedIndexChanged, which sets
                // lefttrsd from this combo even though the next block hides it.
                comboBoxLeftTransducer.SelectedIndex = 0;
            }
            else
            {
                // On other hardware the transducer group is hidden, the guide panel is moved to
                // the top and the form shrinks by the group's height.
                groupBox6.Visible = false;
                panel1.Location = new System.Drawing.Point(12, 12);
                this.Height -= groupBox6.Height; // this is ok.. just refitting the window..
            }


            // Only titanium-wall hardware has a separate left transducer; otherwise the right
            // combo serves both ears.
            if (TestManager.Instance().HardwareType != ABRISHardware.Eclipse)
            {
                // With Titan hardware, which is not Eclipse, the two blocks together leave one
                // visible combo labelled Transducer. With any other hardware the whole group is
                // already hidden by the first block.
                comboBoxLeftTransducer.Visible = false;
                labelLeftTransd.Visible = false;
                labelRightTransd.Text = "Transducer";
            }
            

            // Runs after the combo boxes are filled, so the stored transducers can be matched to
            // their items.
            ReadFromSettings();
        }


        /// <summary>
        /// Event on Cancel.
        /// </summary>
        private void Cancel_Click(object sender, System.EventArgs e)
        {
            // The button also carries DialogResult.Cancel from the designer; nothing is copied
            // back or saved on this path.
            this.Close();
        }
        /// <summary>
        /// Event on OK.
        /// </summary>
        private void OK_Click(object sender, System.EventArgs e)
        {
            // The settings are copied while the controls still exist, and only then does the form
            // close.
            UpdateSettings();
            this.Close();
        }

        private void PasswordDialog()
        {
        }

        /// <summary>
        /// The sender and arguments are not read, which is why other methods call it with null,
        /// null.
        /// </summary>
        private void SomeSettingsChanged(object sender, EventArgs e)
        {
            // All edit handlers route here; it only marks the settings as unsaved.
            testsettings.isSaved = false;
        }

        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedItem must not be null here, since a selected index of -1 would throw on
            // ToString. Each branch compares the shown text with the string GetTransducerTypeStr
            // gives for one type, and no match leaves righttrsd unchanged.
            if (comboBoxRightTransducer.SelectedItem.ToString() == ABRISConstants.GetTransducerTypeStr(TransducerType.EARABR, true))
            {
                righttrsd = TransducerType.EARABR;
            }
            // The checks are separate ifs, not else-if, so each one runs; if two types ever gave
            // the same text, the later check would win.
            if (comboBoxRightTransducer.SelectedItem.ToString() == ABRISConstants.GetTransducerTypeStr(TransducerType.TDH39, true))
            {
                righttrsd = TransducerType.TDH39;
            }
            if (comboBoxRightTransducer.SelectedItem.ToString() == ABRISConstants.GetTransducerTypeStr(TransducerType.EarMuffin, true))
            {
                righttrsd = TransducerType.EarMuffin;
            }
            if (comboBoxRightTransducer.SelectedItem.ToString() == ABRISConstants.GetTransducerTypeStr(TransducerType.IOW, true))
            {
                righttrsd = TransducerType.IOW;
            }
            // Without titanium-wall hardware only the right combo is shown, so the left ear takes
            // the same transducer.
            if (testsettings.HardwareType != ABRISHardware.Eclipse)
            {
                // The hardware tested here comes from testsettings, while GeneralSetup_Load asks
                // TestManager; each decides on its own.
                lefttrsd = righttrsd;
            }
            // Runs on every selection change, including the ones made during loading, so opening
            // the dialog can already mark the settings unsaved.
            SomeSettingsChanged(null, null);
        }

        private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // No match leaves lefttrsd unchanged; SelectedItem must not be null here.
            if (comboBoxLeftTransducer.SelectedItem.ToString() == ABRISConstants.GetTransducerTypeStr(TransducerType.EARABR, true))
            {
                lefttrsd = TransducerType.EARABR;
            }
            if (comboBoxLeftTransducer.SelectedItem.ToString() == ABRISConstants.GetTransducerTypeStr(TransducerType.TDH39, true))
            {
                lefttrsd = TransducerType.TDH39;
            }
            if (comboBoxLeftTransducer.SelectedItem.ToString() == ABRISConstants.GetTransducerTypeStr(TransducerType.EarMuffin, true))
            {
                lefttrsd = TransducerType.EarMuffin;
            }
            if (comboBoxLeftTransducer.SelectedItem.ToString() == ABRISConstants.GetTransducerTypeStr(TransducerType.IOW, true))
            {
                lefttrsd = TransducerType.IOW;
            }
            // Unlike the right handler, this one never touches righttrsd.
            SomeSettingsChanged(null, null);
        }

        #endregion

        #region private methods..
        
        private void ReadFromSettings()
        {
            // Matches the item text against the stored transducer's display text. When nothing
            // matches, the selection made in GeneralSetup_Load stays. Selecting an item raises
            // SelectedIndexChanged, which sets righttrsd or lefttrsd and clears isSaved. When the
            // combo boxes have no items, these loops do nothing and both transducer fields keep
            // ttUnknown.
            for (int i = 0; i < comboBoxRightTransducer.Items.Count; i++)
            {
                // Setting SelectedIndex to the index already selected raises no event: a stored
                // TDH39 matches index 0, which the Load handler already chose, so no handler runs.
                // The loop does not break, so if several items matched, the last would stay
                // selected.
                if (comboBoxRightTransducer.Items[i].ToString() == ABRISConstants.GetTransducerTypeStr(testsettings.RightTransducer.transducer, true))
                {
                    comboBoxRightTransducer.SelectedIndex = i;
                }
            }
            // Example on Titan, with testsettings not reporting Eclipse, stored right IOW and left
            // TDH39: the right loop selects index 1, whose handler sets both fields to IOW. Here
            // TDH39 matches index 0, which is already selected, so no event fires and lefttrsd
            // stays IOW.
            for (int i = 0; i < comboBoxLeftTransducer.Items.Count; i++)
            {
                if (comboBoxLeftTransducer.Items[i].ToString() == ABRISConstants.GetTransducerTypeStr(testsettings.LeftTransducer.transducer, true))
                {
                    comboBoxLeftTransducer.SelectedIndex = i;
                }
            }
            // The settings hold bare file names, because UpdateSettings strips the folder. The
            // full location is rebuilt by prefixing ImagePath, e.g. ImagePath "C:\\Images\\" +
            // "intro1.png", so the join needs ImagePath to end in a separator.
            pictureBoxIntro1.ImageLocation = ABRISConstants.ImagePath + testsettings.guidanceSettings.introImagePath[0];
            // Each of the three guidance arrays is read at indices 0 to 3, so each needs at least
            // four entries.
            pictureBoxIntro2.ImageLocation = ABRISConstants.ImagePath + testsettings.guidanceSettings.introImagePath[1];
            pictureBoxIntro3.ImageLocation = ABRISConstants.ImagePath + testsettings.guidanceSettings.introImagePath[2];
            pictureBoxIntro4.ImageLocation = ABRISConstants.ImagePath + testsettings.guidanceSettings.introImagePath[3];

            // Assigning text and check states raises TextChanged or CheckedChanged, so loading
            // alone can clear isSaved before the user edits anything.
            textBoxIntro1.Text = testsettings.guidanceSettings.introImageText[0];
            textBoxIntro2.Text = testsettings.guidanceSettings.introImageText[1];
            textBoxIntro3.Text = testsettings.guidanceSettings.introImageText[2];
            textBoxIntro4.Text = testsettings.guidanceSettings.introImageText[3];

            // These boxes start checked, so a stored true changes nothing and raises no event,
            // while a stored false raises CheckedChanged.
            checkBoxIntro1.Checked = testsettings.guidanceSettings.introImageShow[0];
            checkBoxIntro2.Checked = testsettings.guidanceSettings.introImageShow[1];
            checkBoxIntro3.Checked = testsettings.guidanceSettings.introImageShow[2];
            checkBoxIntro4.Checked = testsettings.guidanceSettings.introImageShow[3];
            // This box starts unchecked, so only a stored true raises its event.
            ShownIntroCheckBox.Checked = testsettings.showIntroductionDialog;
        }

        /// <summary>
        /// Updates the properties from the dialog box.
        /// </summary>
        private void UpdateSettings()
        {
            // Called only from OK_Click. Cancel closes without copying the dialog values, and the
            // result is saved with SaveSettings(null).
            testsettings.LeftTransducer = testsettings.GetTransducerObj(lefttrsd, EarSide.Left);
            // The form keeps only enum values; GetTransducerObj supplies the object stored for
            // each ear, with the side passed explicitly.
            testsettings.RightTransducer = testsettings.GetTransducerObj(righttrsd, EarSide.Right);

            // Only the file name goes into the settings; ReadFromSettings adds ImagePath back.
            testsettings.guidanceSettings.introImagePath[0] = stripPath(pictureBoxIntro1.ImageLocation);
            // ImageLocation cannot be null here, because ReadFromSettings set every box by string
            // concatenation before any edit.
            testsettings.guidanceSettings.introImagePath[1] = stripPath(pictureBoxIntro2.ImageLocation);
            testsettings.guidanceSettings.introImagePath[2] = stripPath(pictureBoxIntro3.ImageLocation);
            testsettings.guidanceSettings.introImagePath[3] = stripPath(pictureBoxIntro4.ImageLocation);

            // Text is stored as typed, already capped at maxGuidanceLength by the box.
            testsettings.guidanceSettings.introImageText[0] = textBoxIntro1.Text;
            testsettings.guidanceSettings.introImageText[1] = textBoxIntro2.Text;
            testsettings.guidanceSettings.introImageText[2] = textBoxIntro3.Text;
            testsettings.guidanceSettings.introImageText[3] = textBoxIntro4.Text;

            testsettings.guidanceSettings.introImageShow[0] = checkBoxIntro1.Checked;
            testsettings.guidanceSettings.introImageShow[1] = checkBoxIntro2.Checked;
            testsettings.guidanceSettings.introImageShow[2] = checkBoxIntro3.Checked;
            testsettings.guidanceSettings.introImageShow[3] = checkBoxIntro4.Checked;
            testsettings.showIntroductionDialog = ShownIntroCheckBox.Checked;

            // The object goes back to the holder before SaveSettings so that these values are what
            // gets saved.
            settingHolder.GeneralSettings = testsettings;
            settingHolder.SaveSettings(null);
        }

        /// <summary>
        /// Copy source file to the dest..
        /// </summary>
        private void CopyFile(string source, string dest)
        {
            try
            {
                // A missing source shows a message and copies nothing.
                if (!File.Exists(source))
                {
                    ABRISMessage.Show(this, Resources.String_FileNotFound, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // if file already exists ask user first..!
                if (File.Exists(dest))
                {
                    // Only an existing dest triggers the question, so a first copy into the image
                    // folder goes ahead without asking.
                    if (ABRISMessage.Show(this, Resources.String_OverwriteFile,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                }

                // Overwrite is passed as true because dest either did not exist or the user
                // confirmed replacing it.
                File.Copy(source, dest, true);
            }
            catch
            {
                // Any exception from the checks or the copy is reported here and swallowed, and
                // the caller carries on.
                ABRISMessage.Show(this, Resources.String_CopyError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lets the user pick a picture for box index through the shared file dialog, brings the
        /// file into ImagePath when needed and points that box at it. Both the picture clicks and
        /// the context menu call it.
        /// </summary>
        private void OnSelectIntroPicture(int index)
        {
            // Cancelling the dialog changes nothing. E.g. with ImagePath C:\Images\ a pick of
            // D:\Pics\ear.png gives newfile C:\Images\ear.png and is copied, while a pick of
            // C:\Images\ear.png is used as it is. The folder test is a case-sensitive substring
            // match.
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The picture boxes always point into ImagePath, so only the bare file name of the
                // chosen file is kept. A picture chosen from another folder is copied there first.
                string newfile = ABRISConstants.ImagePath + stripPath(fileDialog.FileName);
                // A file whose full path already contains ImagePath is used where it is and not
                // copied.
                if (!fileDialog.FileName.Contains(ABRISConstants.ImagePath.Replace('\\', Path.DirectorySeparatorChar)))
                {
                    // The folder is created on first use so that the copy has a destination.
                    if (!Directory.Exists(ABRISConstants.ImagePath))
                    {
                        Directory.CreateDirectory(ABRISConstants.ImagePath);
                    }
                    // newfile is used below whatever CopyFile did. If the user declines the
                    // overwrite, the file already in the image folder is shown. After a failed
                    // copy, the box points at a file that may not exist.
                    CopyFile(fileDialog.FileName, newfile);
                    // Setting FileName makes the next dialog start from the copied file.
                    fileDialog.FileName = newfile;
                    if (index > 0)
                    {
                        SomeSettingsChanged(null, null);
                    }
                }

                // index runs from 1 to 4 and maps to pictureBoxIntro1..4. Any other value changes
                // no picture.
                switch (index)
                {
                    case 1:
                        // The box gets the full path inside ImagePath, which UpdateSettings later
                        // cuts back to the file name.
                        pictureBoxIntro1.ImageLocation = newfile;
                        SomeSettingsChanged(null, null);
                        break;
                    case 2:
                        pictureBoxIntro2.ImageLocation = newfile;
                        SomeSettingsChanged(null, null);
                        break;
                    case 3:
                        pictureBoxIntro3.ImageLocation = newfile;
                        SomeSettingsChanged(null, null);
                        break;
                    case 4:
                        pictureBoxIntro4.ImageLocation = newfile;
                        SomeSettingsChanged(null, null);
                        break;
                }
            }
        }

        /// <summary>
        /// Strips the path Windows and Unix way..
        /// </summary>
        private String stripPath(String file)
        {
            // Returns the part after the last '/' or '\\', e.g. "C:\\Images\\intro1.png" gives
            // "intro1.png". A name without any separator is returned as it is. The loop stops
            // before index 0, so a separator in the first position is never tested. A null file
            // throws on Contains.
            string ret = "";
            if (!file.Contains("\\") && !file.Contains("/"))
            {
                return file;
            }

            // Walks back from the end, putting each character in front of ret until it meets a
            // separator. E.g. "a/bc" gives "c", then "bc", then stops at '/' and returns "bc".
            for (int i = file.Length - 1; i > 0; i--)
            {
                if (file[i] == '/' || file[i] == '\\')
                {
                    return ret; // return it..
                }
                ret = file[i] + ret;
            }

            // Reached only when no separator was found after index 0, e.g. "/x" returns "x".
            return ret;
        }

        #endregion

        #region traditional events.
        

        /// <summary>
        /// Each picture click opens the chooser for its own box, numbered 1 to 4 as in the field
        /// names.
        /// </summary>
        private void pictureBoxIntro1_Click(object sender, EventArgs e)
        {
            OnSelectIntroPicture(1);
        }

        private void pictureBoxIntro2_Click(object sender, EventArgs e)
        {
            OnSelectIntroPicture(2);
        }

        private void pictureBoxIntro3_Click(object sender, EventArgs e)
        {
            OnSelectIntroPicture(3);
        }

        private void pictureBoxIntro4_Click(object sender, EventArgs e)
        {
            OnSelectIntroPicture(4);
        }

        /// <summary>
        /// Entering a box records its number, which the context menu reads. A right-click needs the
        /// pointer over a box, so the number names the box the menu was opened on.
        /// </summary>
        private void pictureBoxIntro1_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxIntro1.Cursor = Cursors.Hand;
            currentMouseOverPicture = 1;
        }

        private void pictureBoxIntro2_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxIntro2.Cursor = Cursors.Hand;
            currentMouseOverPicture = 2;
        }

        private void pictureBoxIntro3_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxIntro3.Cursor = Cursors.Hand;
            currentMouseOverPicture = 3;
        }

        private void pictureBoxIntro4_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxIntro4.Cursor = Cursors.Hand;
            currentMouseOverPicture = 4;
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            // A mouse click with any button other than the left one is ignored. Keyboard
            // activation passes plain EventArgs and goes on to the question.
            if (e != null && e.GetType() == typeof(MouseEventArgs))
            {
                if (((MouseEventArgs)e).Button != MouseButtons.Left)
                {
                    return;
                }
            }

            // Answering No leaves the settings and the controls untouched.
            if (ABRISMessage.Show(this, Resources.String_ResetGuidance,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            // Reset gets 0 and both flags here, while the menu items pass the picture number 1 to
            // 4 with only the picture flag or only the text flag set.
            testsettings.guidanceSettings.Reset(0, true, true);
            // update view..
            pictureBoxIntro1.ImageLocation = ABRISConstants.ImagePath + testsettings.guidanceSettings.introImagePath[0];
            pictureBoxIntro2.ImageLocation = ABRISConstants.ImagePath + testsettings.guidanceSettings.introImagePath[1];
            pictureBoxIntro3.ImageLocation = ABRISConstants.ImagePath + testsettings.guidanceSettings.introImagePath[2];
            pictureBoxIntro4.ImageLocation = ABRISConstants.ImagePath + testsettings.guidanceSettings.introImagePath[3];

            textBoxIntro1.Text = testsettings.guidanceSettings.introImageText[0];
            textBoxIntro2.Text = testsettings.guidanceSettings.introImageText[1];
            textBoxIntro3.Text = testsettings.guidanceSettings.introImageText[2];
            textBoxIntro4.Text = testsettings.guidanceSettings.introImageText[3];

            checkBoxIntro1.Checked = testsettings.guidanceSettings.introImageShow[0];
            checkBoxIntro2.Checked = testsettings.guidanceSettings.introImageShow[1];
            checkBoxIntro3.Checked = testsettings.guidanceSettings.introImageShow[2];
            checkBoxIntro4.Checked = Convert.ToBoolean(testsettings.guidanceSettings.introImageShow[3]);

            testsettings.showIntroductionDialog = Convert.ToBoolean(testsettings.guidanceSettings.factory_showGuidance);
            // Text and check assignments clear isSaved only when a value changes; this call clears
            // it even when the reset changed nothing visible.
            SomeSettingsChanged(null, null);
        }

        private void replacePictureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            // currentMouseOverPicture stays 0 until the mouse has entered a picture box, and then
            // no dialog opens.
            if(currentMouseOverPicture < 1)
            {
                return;
            }
            // Takes the same path as a direct click on that picture.
            OnSelectIntroPicture(currentMouseOverPicture); 
        }

        private void resetPictureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Acts on the picture the mouse last entered. The value is never cleared, so it stays
            // after the mouse leaves. Only the picture box is refreshed here, and isSaved is not
            // touched.
            testsettings.guidanceSettings.Reset(currentMouseOverPicture, true, false);
            // A value outside 1 to 4 refreshes no box.
            switch (currentMouseOverPicture)
            {
                case 1:
                    pictureBoxIntro1.ImageLocation = ABRISConstants.ImagePath + testsettings.guidanceSettings.introImagePath[0];
                    break;
                case 2:
                    pictureBoxIntro2.ImageLocation = ABRISConstants.ImagePath + testsettings.guidanceSettings.introImagePath[1];
                    break;
                case 3:
                    pictureBoxIntro3.ImageLocation = ABRISConstants.ImagePath + testsettings.guidanceSettings.introImagePath[2];
                    break;
                case 4:
                    pictureBoxIntro4.ImageLocation = ABRISConstants.ImagePath + testsettings.guidanceSettings.introImagePath[3];
                    break;
            }
           
        }

        private void resetTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Setting the text raises TextChanged, which clears isSaved.
            testsettings.guidanceSettings.Reset(currentMouseOverPicture, false, true);
            // As with the picture reset, a value outside 1 to 4 refreshes no text box.
            switch (currentMouseOverPicture)
            {
                case 1:
                    textBoxIntro1.Text = testsettings.guidanceSettings.introImageText[0];
                    break;
                case 2:
                    textBoxIntro2.Text = testsettings.guidanceSettings.introImageText[1];
                    break;
                case 3:
                    textBoxIntro3.Text = testsettings.guidanceSettings.introImageText[2];
                    break;
                case 4:
                    textBoxIntro4.Text = testsettings.guidanceSettings.introImageText[3];
                    break;
            }
        }

        /// <summary>
        /// Limit the text input when key is pressed..
        /// </summary>
        private void GeneralSetup_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every printable character, digit or not, is marked handled; only control characters
            // such as Backspace get through.
            if (Char.IsNumber(e.KeyChar))
            {
                e.Handled = true;
            }
            else if (!Char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }
        #endregion

        #region designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the context menu; the base Form disposes the child controls through
            // its Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, takes sizes and texts from the form's resources and wires the
        /// events. The combos go to their SelectedIndexChanged handlers, every text box and check
        /// box to SomeSettingsChanged, and each picture to its Click and MouseEnter handlers and
        /// the shared menu. The form gets Load and KeyPress. The handlers are reached only through
        /// these subscriptions, so any change here must keep them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserGuideSetup));
            this.groupBox6 = new ZenveNo.UI.GroupBox();
            this.labelLeftTransd = new ZenveNo.UI.Label();
            this.comboBoxLeftTransducer = new ZenveNo.UI.ComboBox();
            this.labelRightTransd = new ZenveNo.UI.Label();
            this.comboBoxRightTransducer = new ZenveNo.UI.ComboBox();
            this.Cancel = new ZenveNo.UI.Button();
            this.OK = new ZenveNo.UI.Button();
            this.buttonReset = new ZenveNo.UI.Button();
            this.ShownIntroCheckBox = new ZenveNo.UI.CheckBox();
            this.checkBoxIntro4 = new ZenveNo.UI.CheckBox();
            this.checkBoxIntro3 = new ZenveNo.UI.CheckBox();
            this.checkBoxIntro2 = new ZenveNo.UI.CheckBox();
            this.checkBoxIntro1 = new ZenveNo.UI.CheckBox();
            this.textBoxIntro4 = new ZenveNo.UI.RichTextBox();
            this.textBoxIntro3 = new ZenveNo.UI.RichTextBox();
            this.textBoxIntro2 = new ZenveNo.UI.RichTextBox();
            this.textBoxIntro1 = new ZenveNo.UI.RichTextBox();
            this.pictureBoxIntro4 = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.replacePictureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetPictureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBoxIntro3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxIntro2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxIntro1 = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new ZenveNo.UI.ToolTip();
            this.panel1 = new ZenveNo.UI.Panel();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIntro4)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIntro3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIntro2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIntro1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox6
            // 
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBox6.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox6.Controls.Add(this.labelLeftTransd);
            this.groupBox6.Controls.Add(this.comboBoxLeftTransducer);
            this.groupBox6.Controls.Add(this.labelRightTransd);
            this.groupBox6.Controls.Add(this.comboBoxRightTransducer);
            this.groupBox6.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // labelLeftTransd
            // 
            resources.ApplyResources(this.labelLeftTransd, "labelLeftTransd");
            this.labelLeftTransd.Name = "labelLeftTransd";
            this.labelLeftTransd.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxLeftTransducer
            // 
            this.comboBoxLeftTransducer.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxLeftTransducer.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxLeftTransducer, "comboBoxLeftTransducer");
            this.comboBoxLeftTransducer.FormattingEnabled = true;
            this.comboBoxLeftTransducer.Name = "comboBoxLeftTransducer";
            this.comboBoxLeftTransducer.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // labelRightTransd
            // 
            resources.ApplyResources(this.labelRightTransd, "labelRightTransd");
            this.labelRightTransd.Name = "labelRightTransd";
            this.labelRightTransd.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxRightTransducer
            // 
            this.comboBoxRightTransducer.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxRightTransducer.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxRightTransducer, "comboBoxRightTransducer");
            this.comboBoxRightTransducer.FormattingEnabled = true;
            this.comboBoxRightTransducer.Name = "comboBoxRightTransducer";
            this.comboBoxRightTransducer.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // Cancel
            // 
            resources.ApplyResources(this.Cancel, "Cancel");
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.Cancel.Name = "Cancel";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // OK
            // 
            resources.ApplyResources(this.OK, "OK");
            this.OK.ImageTransparentColor = System.Drawing.Color.Empty;
            this.OK.Name = "OK";
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // buttonReset
            // 
            resources.ApplyResources(this.buttonReset, "buttonReset");
            this.buttonReset.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonReset.Name = "buttonReset";
            this.toolTip1.SetToolTip(this.buttonReset, resources.GetString("buttonReset.ToolTip"));
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // ShownIntroCheckBox
            // 
            resources.ApplyResources(this.ShownIntroCheckBox, "ShownIntroCheckBox");
            this.ShownIntroCheckBox.ForeColor = System.Drawing.Color.White;
            this.ShownIntroCheckBox.Image = null;
            this.ShownIntroCheckBox.MinimumSize = new System.Drawing.Size(0, 0);
            this.ShownIntroCheckBox.Name = "ShownIntroCheckBox";
            this.toolTip1.SetToolTip(this.ShownIntroCheckBox, resources.GetString("ShownIntroCheckBox.ToolTip"));
            this.ShownIntroCheckBox.UseVisualStyleBackColor = true;
            this.ShownIntroCheckBox.CheckedChanged += new System.EventHandler(this.SomeSettingsChanged);
            // 
            // checkBoxIntro4
            // 
            resources.ApplyResources(this.checkBoxIntro4, "checkBoxIntro4");
            this.checkBoxIntro4.Checked = true;
            this.checkBoxIntro4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIntro4.ForeColor = System.Drawing.Color.White;
            this.checkBoxIntro4.Image = null;
            this.checkBoxIntro4.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxIntro4.Name = "checkBoxIntro4";
            this.checkBoxIntro4.UseVisualStyleBackColor = true;
            this.checkBoxIntro4.CheckedChanged += new System.EventHandler(this.SomeSettingsChanged);
            // 
            // checkBoxIntro3
            // 
            resources.ApplyResources(this.checkBoxIntro3, "checkBoxIntro3");
            this.checkBoxIntro3.Checked = true;
            this.checkBoxIntro3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIntro3.ForeColor = System.Drawing.Color.White;
            this.checkBoxIntro3.Image = null;
            this.checkBoxIntro3.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxIntro3.Name = "checkBoxIntro3";
            this.checkBoxIntro3.UseVisualStyleBackColor = true;
            this.checkBoxIntro3.CheckedChanged += new System.EventHandler(this.SomeSettingsChanged);
            // 
            // checkBoxIntro2
            // 
            resources.ApplyResources(this.checkBoxIntro2, "checkBoxIntro2");
            this.checkBoxIntro2.Checked = true;
            this.checkBoxIntro2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIntro2.ForeColor = System.Drawing.Color.White;
            this.checkBoxIntro2.Image = null;
            this.checkBoxIntro2.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxIntro2.Name = "checkBoxIntro2";
            this.checkBoxIntro2.UseVisualStyleBackColor = true;
            this.checkBoxIntro2.CheckedChanged += new System.EventHandler(this.SomeSettingsChanged);
            // 
            // checkBoxIntro1
            // 
            resources.ApplyResources(this.checkBoxIntro1, "checkBoxIntro1");
            this.checkBoxIntro1.Checked = true;
            this.checkBoxIntro1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxIntro1.ForeColor = System.Drawing.Color.White;
            this.checkBoxIntro1.Image = null;
            this.checkBoxIntro1.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxIntro1.Name = "checkBoxIntro1";
            this.checkBoxIntro1.UseVisualStyleBackColor = true;
            this.checkBoxIntro1.CheckedChanged += new System.EventHandler(this.SomeSettingsChanged);
            // 
            // textBoxIntro4
            // 
            resources.ApplyResources(this.textBoxIntro4, "textBoxIntro4");
            this.textBoxIntro4.Name = "textBoxIntro4";
            this.textBoxIntro4.TextChanged += new System.EventHandler(this.SomeSettingsChanged);
            // 
            // textBoxIntro3
            // 
            resources.ApplyResources(this.textBoxIntro3, "textBoxIntro3");
            this.textBoxIntro3.Name = "textBoxIntro3";
            this.textBoxIntro3.TextChanged += new System.EventHandler(this.SomeSettingsChanged);
            // 
            // textBoxIntro2
            // 
            resources.ApplyResources(this.textBoxIntro2, "textBoxIntro2");
            this.textBoxIntro2.Name = "textBoxIntro2";
            this.textBoxIntro2.TextChanged += new System.EventHandler(this.SomeSettingsChanged);
            // 
            // textBoxIntro1
            // 
            resources.ApplyResources(this.textBoxIntro1, "textBoxIntro1");
            this.textBoxIntro1.Name = "textBoxIntro1";
            this.textBoxIntro1.TextChanged += new System.EventHandler(this.SomeSettingsChanged);
            // 
            // pictureBoxIntro4
            // 
            resources.ApplyResources(this.pictureBoxIntro4, "pictureBoxIntro4");
            this.pictureBoxIntro4.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBoxIntro4.Name = "pictureBoxIntro4";
            this.pictureBoxIntro4.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxIntro4, resources.GetString("pictureBoxIntro4.ToolTip"));
            this.pictureBoxIntro4.Click += new System.EventHandler(this.pictureBoxIntro4_Click);
            this.pictureBoxIntro4.MouseEnter += new System.EventHandler(this.pictureBoxIntro4_MouseEnter);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.replacePictureToolStripMenuItem,
            this.resetPictureToolStripMenuItem,
            this.resetTextToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // replacePictureToolStripMenuItem
            // 
            this.replacePictureToolStripMenuItem.Name = "replacePictureToolStripMenuItem";
            resources.ApplyResources(this.replacePictureToolStripMenuItem, "replacePictureToolStripMenuItem");
            this.replacePictureToolStripMenuItem.Click += new System.EventHandler(this.replacePictureToolStripMenuItem_Click);
            // 
            // resetPictureToolStripMenuItem
            // 
            this.resetPictureToolStripMenuItem.Name = "resetPictureToolStripMenuItem";
            resources.ApplyResources(this.resetPictureToolStripMenuItem, "resetPictureToolStripMenuItem");
            this.resetPictureToolStripMenuItem.Click += new System.EventHandler(this.resetPictureToolStripMenuItem_Click);
            // 
            // resetTextToolStripMenuItem
            // 
            this.resetTextToolStripMenuItem.Name = "resetTextToolStripMenuItem";
            resources.ApplyResources(this.resetTextToolStripMenuItem, "resetTextToolStripMenuItem");
            this.resetTextToolStripMenuItem.Click += new System.EventHandler(this.resetTextToolStripMenuItem_Click);
            // 
            // pictureBoxIntro3
            // 
            resources.ApplyResources(this.pictureBoxIntro3, "pictureBoxIntro3");
            this.pictureBoxIntro3.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBoxIntro3.Name = "pictureBoxIntro3";
            this.pictureBoxIntro3.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxIntro3, resources.GetString("pictureBoxIntro3.ToolTip"));
            this.pictureBoxIntro3.Click += new System.EventHandler(this.pictureBoxIntro3_Click);
            this.pictureBoxIntro3.MouseEnter += new System.EventHandler(this.pictureBoxIntro3_MouseEnter);
            // 
            // pictureBoxIntro2
            // 
            resources.ApplyResources(this.pictureBoxIntro2, "pictureBoxIntro2");
            this.pictureBoxIntro2.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBoxIntro2.Name = "pictureBoxIntro2";
            this.pictureBoxIntro2.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxIntro2, resources.GetString("pictureBoxIntro2.ToolTip"));
            this.pictureBoxIntro2.Click += new System.EventHandler(this.pictureBoxIntro2_Click);
            this.pictureBoxIntro2.MouseEnter += new System.EventHandler(this.pictureBoxIntro2_MouseEnter);
            // 
            // pictureBoxIntro1
            // 
            resources.ApplyResources(this.pictureBoxIntro1, "pictureBoxIntro1");
            this.pictureBoxIntro1.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBoxIntro1.Name = "pictureBoxIntro1";
            this.pictureBoxIntro1.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxIntro1, resources.GetString("pictureBoxIntro1.ToolTip"));
            this.pictureBoxIntro1.Click += new System.EventHandler(this.pictureBoxIntro1_Click);
            this.pictureBoxIntro1.MouseEnter += new System.EventHandler(this.pictureBoxIntro1_MouseEnter);
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.Transparent;
            this.toolTip1.OwnerDraw = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(60, 255, 255, 255);
            this.panel1.Controls.Add(this.buttonReset);
            this.panel1.Controls.Add(this.pictureBoxIntro1);
            this.panel1.Controls.Add(this.ShownIntroCheckBox);
            this.panel1.Controls.Add(this.pictureBoxIntro2);
            this.panel1.Controls.Add(this.checkBoxIntro4);
            this.panel1.Controls.Add(this.pictureBoxIntro3);
            this.panel1.Controls.Add(this.checkBoxIntro3);
            this.panel1.Controls.Add(this.pictureBoxIntro4);
            this.panel1.Controls.Add(this.checkBoxIntro2);
            this.panel1.Controls.Add(this.textBoxIntro1);
            this.panel1.Controls.Add(this.checkBoxIntro1);
            this.panel1.Controls.Add(this.textBoxIntro2);
            this.panel1.Controls.Add(this.textBoxIntro4);
            this.panel1.Controls.Add(this.textBoxIntro3);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // UserGuideSetup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "GeneralSetup";
            this.Load += new System.EventHandler(this.GeneralSetup_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GeneralSetup_KeyPress);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIntro4)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIntro3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIntro2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIntro1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        
    }
}
