/*
 * Loads the user guide from the module's default XML file, first writing that file from the
 * factory texts if it is missing, and pages through the items marked to be shown. The constructor
 * fills the items list once. ShowItem then drives the whole display from the shared index, and the
 * Previous and Next handlers step that index by one. A load failure shows a warning and leaves the
 * list empty, so the dialog opens blank with both buttons disabled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ZALNERO.DPOAE.Data.DPSettings;
using ZenveNo.Logic.Tools;

namespace ZALNERO.DPOAE.DPUserGuide
{
    /// <summary>
    /// Shows the items of the user guide that are set to be shown, one at a time: picture and
    /// text, with Previous and Next.
    /// </summary>
    public partial class UserGuideDialog : ZenveNo.UI.GradientForm
    {
        private readonly List<UserGuideItem> items = new List<UserGuideItem>();
        /// <summary>
        /// Position of the shown item in items. ShowItem is the only place that sets it.
        /// </summary>
        private int index;

        public UserGuideDialog()
        {
            InitializeComponent();

            string defaultfile = Path.Combine(DpSettingsDefaultValues.ModuleDataPath, "GuideData\\default.xml");
            try
            {
                // A missing guide is written from the factory texts, as the user guide setup does.
                if (!File.Exists(defaultfile))
                {
                    using (StreamWriter s = new StreamWriter(File.Create(defaultfile)))
                    {
                        s.Write(String.Format(Properties.Resources.Factory, Properties.Resources.UserGuideText1, Properties.Resources.UserGuideText2, Properties.Resources.UserGuideText3, Properties.Resources.UserGuideText4));
                    }
                }

                UserGuide userGuide = Serializer<UserGuide>.Load(defaultfile);
                foreach (UserGuideItem item in userGuide.Items)
                {
                    // Hidden items are dropped here, so page numbers and counts cover shown items
                    // only.
                    if (item.Show)
                        items.Add(item);
                }
            }
            catch (IOException)
            {
                ZenveNo.UI.MessageBox.Show(this, Properties.Resources.FileNotFound + " " + defaultfile, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            ShowItem(0);
        }

        public bool ShowUserGuideAtStartup
        {
            get { return checkBoxShowAtStartup.Checked; }
            set { checkBoxShowAtStartup.Checked = value; }
        }

        private void ShowItem(int newIndex)
        {
            index = newIndex;
            // With 3 items and index 2, this is true: the page reads "3 / 3", Previous is enabled
            // and Next is disabled. With no items, index 0 fails this test and both buttons end up
            // disabled.
            bool hasItem = index >= 0 && index < items.Count;
            pictureBoxPicture.Image = hasItem ? items[index].Picture : null;
            labelText.Text = hasItem ? items[index].Text : string.Empty;
            labelPage.Text = hasItem ? (index + 1) + " / " + items.Count : string.Empty;
            buttonPrevious.Enabled = index > 0;
            buttonNext.Enabled = index < items.Count - 1;
        }

        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;
            ShowItem(index - 1);
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;
            ShowItem(index + 1);
        }
    }
}
