/*
 * Declares a callback taking a possibly null check state, and a contract for Windows Forms content
 * that exposes its control and handles activation and key presses.
 */
using System.Windows.Forms;

namespace ZALNERO.Titan.Suite.UI
{
    internal delegate void CheckStateDelegate(CheckState? state);

    internal interface IContentElement
    {
        Control ContentControl { get; }
        void Active();
        bool Deactivate();
        bool KeyPressed(Keys key);
    }
}
