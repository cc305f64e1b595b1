/*
 * Lists seven font size steps, One through Seven, plus NA.
 */
namespace ZenveNo.PrintWizard.GeneralPrintElements.Logic
{
    public enum FontSize
    {
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        NA
    }
}
