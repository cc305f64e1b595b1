using ZenveNo.SymbolEditor;
using System;
using System.Windows.Forms;

namespace SVGEditor
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, or Windows Forms throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new SymbolListSelectionForm());
        }
    }
}
