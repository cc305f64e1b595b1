using System;

namespace ZenveNo.PrintWizard.GeneralPrintElements.Data
{
	/// <summary>
	/// Specifies audiometric tests.
	/// </summary>
	[Flags]
	public enum Modules
	{
		// module types are defined here as an Enum for extensibility and ease of selection

		Undefined = 0,
		AUD   = 1,
        IMP   = 2,
        TEOAE = 4,
        DPOAE = 8,
        HIT   = 16,
        REM   = 32,
        VNG   = 64,
        WBR   = 128,
        VF    = 256,
        ABRIS = 512,
        VO    = 1024,
        /// <summary>
        /// ALL is every flag above OR-ed together: 1+2+4+…+1024 = 2047.
        /// </summary>
        ALL   =    2047
	}
}
