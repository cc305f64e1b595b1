/*
 * Creates empty views, which XmlToIView then fills from saved XML.
 */
using ZenveNo.UI;
using System.Windows.Forms;

namespace DisplayWizard.Interfaces
{
    public interface IViewFactory
    {
        IView CreateView();
    }
}
