using System.Drawing;
using System.Windows.Forms;

namespace ZALNERO.Titan.Suite.UI
{
    /// <summary>
    /// The quick transfer content: the picture of the device in the content frame, and in the
    /// side bar the tools that transfer the current client's sessions, shown while it is active.
    /// </summary>
    internal class QuickTransferControl : IContentElement
    {
        private readonly Control[] sideBarTools;
        private readonly ZenveNo.UI.Panel content;

        public QuickTransferControl(Control[] sideBarTools)
        {
            this.sideBarTools = sideBarTools;
            content = new ZenveNo.UI.Panel
            {
                BackgroundImage = Properties.Resources.TITAN_5,
                BackgroundImageLayout = ImageLayout.Center
            };
            ShowSideBarTools(false);
        }

        public Control ContentControl
        {
            get { return content; }
        }

        public void Active()
        {
            ShowSideBarTools(true);
        }

        public bool Deactivate()
        {
            ShowSideBarTools(false);
            return true;
        }

        public bool KeyPressed(Keys key)
        {
            return false;
        }

        private void ShowSideBarTools(bool visible)
        {
            foreach (Control control in sideBarTools)
                control.Visible = visible;
        }
    }
}
