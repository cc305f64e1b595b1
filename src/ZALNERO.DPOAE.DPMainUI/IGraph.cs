using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPTestData;

namespace ZALNERO.DPOAE.DPMainUI
{
    /// <summary>
    /// A view of the test graphs (the full or the simple one) that the main screen shows.
    /// </summary>
    public interface IGraph
    {
        /// <summary>
        /// The ears shown: one ear, or Both for the dual view.
        /// </summary>
        EarSide EarSide { get; set; }

        /// <summary>
        /// The ear under test.
        /// </summary>
        EarSide SelectedEarSide { get; set; }

        bool ShowSummaryView { get; set; }

        void ClearTest();

        void SetTest(IDpTest testLogic);

        void SetTest(IDpTest testLogic, EarSide side, bool clear);

        void SetData(TestRecord testRecord);
    }
}
