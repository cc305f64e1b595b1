/*
 * Edits a pause step. The comment and media path are loaded from PauseSettings, and Save writes
 * them and the test name back into that same object, always returning true.
 */
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.TestSettingsUI
{
    /// <summary>
    /// Edits a PauseSettings object: the comment shown during the pause and the media file played.
    /// </summary>
    public class PauseSetupControl : SetupControlBase
    {
        private readonly PauseSettings settings;
        private readonly ZenveNo.UI.TextBox comment;
        private readonly ZenveNo.UI.TextBox mediaPath;

        public PauseSetupControl(TestSettings tSettings)
            : base(tSettings)
        {
            settings = (PauseSettings)tSettings;

            AddHeading(Properties.Resources.Pause);
            comment = AddText("Comment", settings.Comment, true);
            mediaPath = AddText("Media file", settings.MediaPath, false);

            DoneInitializing();
        }

        public override bool Save()
        {
            settings.TestName = nameOfSelectedTestTextBox.Text;
            settings.Comment = comment.Text;
            // The path is stored as typed; nothing here checks that the file exists.
            settings.MediaPath = mediaPath.Text;
            return true;
        }
    }
}
