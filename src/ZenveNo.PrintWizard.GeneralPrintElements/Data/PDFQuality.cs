/*
 * Names three PDF quality levels, with explicit values 1, 2 and 3.
 */
namespace ZenveNo.PrintWizard.GeneralPrintElements.Data
{
    public enum PDFQuality
    {
        _300 = 1,
        _200 = 2,
        _150 = 3
    }
}
