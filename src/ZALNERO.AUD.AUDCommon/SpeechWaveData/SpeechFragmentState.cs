namespace ZALNERO.AUD.AUDCommon.SpeechWaveData
{
	using System;
	using ZALNERO.AUD.AUDData;
	
	/// <summary>
	/// SpeechState represents one word or number or senence in a wave file
	/// Undefined not set
	/// Playing Wave is on and presented for the patient 
	/// Played Wave has been presented for the patient
	/// Heard Patient have pressed heard response
	/// NotHeard Patient have pressed not heard response
	/// </summary>
	public enum SpeechFragmentState : int
	{
		/// <summary>
		/// Heard and NotHeard are set from the patient response after Played; Undefined 0 is the
		/// default of an unset field.
		/// </summary>
		Undefined = 0,
        Playing = 1,
		Played = 2,
		Heard = 3,
		NotHeard = 4,
	}

	/// <summary>
	/// Delegate for state change
	/// </summary>
    public delegate void SpeechFragmentStateChangedDelegate(SpeechFragment sender, SpeechFragmentState state);
}
