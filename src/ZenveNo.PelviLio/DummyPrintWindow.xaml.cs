using System.Windows;
using System.Windows.Controls;

namespace ZenveNo.PelviLio
{
    /// <summary>
    /// Interaction logic for DummyPrintWindow.xaml
    /// </summary>
    public partial class DummyPrintWindow : Window
    {
        /// <summary>
        /// Its only content is an empty mainGrid, used as a host for printing.
        /// </summary>
        public DummyPrintWindow()
        {
            InitializeComponent();
        }
    }
}
