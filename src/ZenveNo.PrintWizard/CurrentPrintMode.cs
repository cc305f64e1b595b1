/*
 * Holds one shared, lazily created instance whose public IsPreView flag starts false and stays as
 * any caller last set it.
 */
namespace ZenveNo.PrintWizard
{
    public class CurrentPrintMode
    {
        public bool IsPreView;
        private static CurrentPrintMode instance;

        private CurrentPrintMode()
        {
            IsPreView = false;
        }

        public static CurrentPrintMode Instance()
        {
            if (instance == null)
            {
                instance = new CurrentPrintMode();
            }
            return instance;
        }
    }
}
