/*
 * Presentation modes 0 to 3, with Undefined at -1 so zero means Manual.
 */
namespace ZALNERO.AUD.AUDCommon.Enums
{
	public enum PresentationState : int
	{
		Undefined = -1,
		Manual = 0,
		Reverse = 1,
		Simultanious = 2,
		Alternate = 3
	}
}
