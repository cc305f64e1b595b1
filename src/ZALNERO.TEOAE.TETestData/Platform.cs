/*
 * Defines the Platform enumeration, whose default value is Undefined.
 */
namespace ZALNERO.TEOAE.TETestData
{
	public enum Platform
	{
		Undefined = 0,
		/// <summary>
		/// Unnumbered members count up from zero, so Titan is 1 and Offline is 4.
		/// </summary>
		Titan,
		Eris,
		Eclipse,
		Offline
	}

}
