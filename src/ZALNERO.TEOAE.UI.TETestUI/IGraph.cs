/*
 * Contract for a graph control: layout-change event, the ear side shown, clearing the test, and a
 * write-only title.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.GeneralHardware;

namespace ZALNERO.TEOAE.UI.TETestUI
{
    public interface IGraph
    {
        event EventHandler LayoutChanged;
        EarSide EarSide { get; set; }
        void ClearTest();
        string Title { set; }
    }
}
