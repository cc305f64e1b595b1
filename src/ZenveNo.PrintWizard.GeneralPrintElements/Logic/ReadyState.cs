/*
 * Five load states, Uninitialized through Complete, numbered zero to four.
 */
namespace ZenveNo.PrintWizard.GeneralPrintElements.Logic
{
	public enum ReadyState
	{
	   Uninitialized,
	   Loading,
	   Loaded,
	   Interactive,
	   Complete
	}
}
