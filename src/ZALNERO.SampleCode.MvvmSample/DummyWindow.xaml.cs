/*
 * Declares a WPF window type whose constructor runs no code.
 */
using System.Windows;

namespace ZALNERO.SampleCode.MvvmSample
{
    public partial class DummyWindow : Window
    {
        public DummyWindow()
        {
        }
    }
}
