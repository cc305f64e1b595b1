/*
 * A view keeps linked tests and the table panel its items are laid out in.
 */
using System.Collections.Generic;
using ZenveNo.UI;

namespace DisplayWizard.Interfaces
{
    public interface IView
    {
        void AssosiatedWith(ITest test);
        void DisassosiatedWith(ITest test);
        IEnumerable<ITest> AssosiatedTest();
        TableLayoutPanel Panel { get; set; }
        bool IsCombinedView();
    }
}
