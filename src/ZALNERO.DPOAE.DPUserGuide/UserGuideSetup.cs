/*
 * Lets the user edit a user guide kept in default.xml under the module data path, writing factory
 * content there first if the file is missing. The constructor loads and schema-checks the guide
 * into userGuide. The Load handler turns each item into an editable control in flowLayoutPanel1.
 * OK copies the controls back into the guide and saves it. userGuide is the shared state, and a
 * null value makes every handler do nothing or just close. Reset rewrites the file, reloads it and
 * rebuilds the panel by calling the Load handler directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZALNERO.DPOAE.Data.DPSettings;
using ZenveNo.Logic.Tools;
using ZALNERO.DPOAE.DPCommon;
using System.IO;

namespace ZALNERO.DPOAE.DPUserGuide
{
    public partial class UserGuideSetup : ZenveNo.UI.GradientForm
    {
        /// <summary>
        /// Null only when loading threw an IOException before assignment; a guide that fails
        /// validation stays assigned.
        /// </summary>
        private UserGuide userGuide;

        /// <summary>
        /// Maps straight onto the checkbox, so it works only after InitializeComponent has run in
        /// the constructor.
        /// </summary>
        public bool ShowOnStartup
        {
            set { checkBoxShowUser.Checked = value;  }
            get { return checkBoxShowUser.Checked; }
        }

        public UserGuideSetup()
        {
            InitializeComponent();

            string defaultfile = Path.Combine(DpSettingsDefaultValues.ModuleDataPath, "GuideData\\default.xml");

            // The factory file is the Factory resource formatted with the four UserGuideText
            // resources as its arguments; an existing file is left untouched.
            if (!File.Exists(defaultfile))
            {
                using (StreamWriter s = new StreamWriter(File.Create(defaultfile)))
                {
                    s.Write(String.Format(Properties.Resources.Factory, Properties.Resources.UserGuideText1, Properties.Resources.UserGuideText2, Properties.Resources.UserGuideText3, Properties.Resources.UserGuideText4));
                    s.Flush();
                }
            }

            try
            {
                userGuide = Serializer<UserGuide>.Load(defaultfile);

                // The schema path is set before IsValid is called and stays on the object for the
                // later Save in OK.
                userGuide.Schemaname = Path.Combine(DpSettingsDefaultValues.ModuleDataPath, "GuideData\\UserGuide.xsd");

                if (!userGuide.IsValid())
                {
                    // Reuses IOException so an invalid file gets the same warning as an unreadable
                    // one.
                    throw new IOException("Invalid userguide xml file.");
                }
            }
            catch (IOException)
            {
                ZenveNo.UI.MessageBox.Show(this, Properties.Resources.FileNotFound + " " + defaultfile, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserGuideSetup_Load(object sender, EventArgs e)
        {
            if (userGuide == null)
            {
                return;
            }

            foreach (var guideItem in userGuide.Items)
            {
                // The right margin of 10 spaces the items apart in the flow panel.
                var item = new UserGuideItemEdit
                {
                    Picture = guideItem.Picture,
                    DisplayText = guideItem.Text,
                    ShowItem = guideItem.Show,
                    Margin = new Padding(0, 0, 10, 0)
                };

                // Removing an item always frees a slot, so Add is re-enabled without counting.
                item.RemoveRequested += (control, args) =>
                {
                    flowLayoutPanel1.Controls.Remove(control as UserGuideItemEdit);
                    buttonAddItem.Enabled = true;
                };

                flowLayoutPanel1.Controls.Add(item);
            }

            // For example, 4 items with MaximumElements 4 gives 4 < 4, which is false, so Add
            // starts disabled.
            buttonAddItem.Enabled = userGuide.Items.Count < userGuide.MaximumElements;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAddItem_Click(object sender, EventArgs e)
        {
            // Mouse clicks with buttons other than left are ignored; plain EventArgs, as from
            // keyboard activation, pass through.
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;


            // Counts panel controls rather than userGuide.Items, because the items are only synced
            // from the panel on OK.
            if (userGuide == null || flowLayoutPanel1.Controls.Count >= userGuide.MaximumElements)
            {
                return;
            }

            var addItem = new UserGuideItemEdit
            {
                Picture = Properties.Resources.Add_32x32,
                Text = Properties.Resources.EmptyText,
                ShowItem = true,
                Margin = new Padding(0, 0, 10, 0)
            };

            addItem.RemoveRequested += (control, args) =>
            {
                flowLayoutPanel1.Controls.Remove(control as UserGuideItemEdit);
                buttonAddItem.Enabled = true;
            };

            flowLayoutPanel1.Controls.Add(addItem);

            // With MaximumElements 4, adding the fourth control makes the count 4, so Add is
            // disabled.
            buttonAddItem.Enabled = flowLayoutPanel1.Controls.Count < userGuide.MaximumElements;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;


            if (userGuide == null)
            {
                // Replaces the OK result the button assigns, since nothing was saved.
                DialogResult = DialogResult.None;
                Close();
                return;
            }

            // The items are rebuilt from the panel, so the panel order becomes the saved order.
            // The cast in the foreach expects every panel control to be a UserGuideItemEdit.
            userGuide.Items.Clear();

            foreach (UserGuideItemEdit control in flowLayoutPanel1.Controls)
            {

                userGuide.Items.Add( new UserGuideItem
                {
                    Picture = (Bitmap)control.Picture,
                    Text = control.DisplayText,
                    Show = control.ShowItem,
               });
            }

            if (!userGuide.Save())
            {
                // A failed save clears the OK result, but the dialog still closes.
                DialogResult = DialogResult.None;
            }
            
            Close();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            Close();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs) && ((MouseEventArgs)e).Button != MouseButtons.Left)
                return;

            DialogResult res = ZenveNo.UI.MessageBox.Show(this, ZALNERO.DPOAE.DPUserGuide.Properties.Resources.ResetGuide, DPStatic.MessageCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (res == DialogResult.Yes)
            {
                string defaultfile = Path.Combine(DpSettingsDefaultValues.ModuleDataPath, "GuideData\\default.xml");

                try
                {
                    // Unlike the constructor, this always overwrites default.xml with factory
                    // content, discarding saved edits.
                    using (StreamWriter s = new StreamWriter(File.Create(defaultfile)))
                    {
                        s.Write(String.Format(Properties.Resources.Factory, Properties.Resources.UserGuideText1, Properties.Resources.UserGuideText2, Properties.Resources.UserGuideText3, Properties.Resources.UserGuideText4));
                        s.Flush();
                    }

                    userGuide = Serializer<UserGuide>.Load(defaultfile);

                    userGuide.Schemaname = Path.Combine(DpSettingsDefaultValues.ModuleDataPath, "GuideData\\UserGuide.xsd");

                    if (!userGuide.IsValid())
                    {
                        throw new IOException("Invalid userguide xml file.");
                    }
                }
                catch (IOException)
                {
                    ZenveNo.UI.MessageBox.Show(this, Properties.Resources.FileNotFound + " " + defaultfile, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                // The panel is rebuilt even if reloading failed; in that case the guide from
                // before the reset is shown again, or nothing if it is null.
                flowLayoutPanel1.Controls.Clear();
                UserGuideSetup_Load(this, new EventArgs());
            }
        }
    }
}
