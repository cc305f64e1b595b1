using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace DisplayWizard
{
    /// <summary>
    /// represent the interface for creating new window on the Display Wizard Software
    /// The user must implement this interface and pass his factory to DisplayWizard
    /// </summary>
    public interface IDockingControl
    {
        /// <summary>
        /// Builds the window control that the Display Wizard docks using GetDockStyle and
        /// GetDefaultSize.
        /// </summary>
        UserControl Create();
        DockStyle GetDockStyle();
        Size GetDefaultSize();
        /// <summary>
        /// Called with the wizard's test entries when the window is loaded.
        /// </summary>
        void LoadedByDisplayWizard(List<TestEntry> testes);
        void UnloadedByDisplayWizard();
        /// <summary>
        /// Returns a separate instance, so one factory can create more windows.
        /// </summary>
        IDockingControl Clone();
    }
}
