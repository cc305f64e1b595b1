/*
 * Chooses between Phone and FF norms, valued 0 and 1.
 */
namespace ZALNERO.AUD.AUDCommon.Enums
{
	public enum NormType : int
	{
		Phone=0,
		FF=1
	}
}
