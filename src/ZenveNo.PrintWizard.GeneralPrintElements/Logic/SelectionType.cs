/*
 * Selection kinds Text, Control and None, numbered zero to two.
 */
namespace ZenveNo.PrintWizard.GeneralPrintElements.Logic
{
    public enum SelectionType
	{
		Text,
        Control,
		None
	}
}
