/*
 * Names optional audiometer features as sequential integer codes 1 to 23, with Undefined at 0.
 */
namespace ZALNERO.AUD.AUDCommon.Enums
{
	public enum FeatureType : int
	{
		Undefined = 0,
		/// <summary>
		/// Codes are not bit flags, so combining features needs a collection.
		/// </summary>
		OfflineEditMode = 1,
		BasicAudiometer = 2,
		MultiFrequency = 3,
		HighFrequency = 4,
		HasHfAbove16Khz = 5,
		TEN = 6,
		FixedProtocol = 7,
		ProgrammableKeyboard = 8,
		ShowLevelCalibrationForTalkforward = 9,
		TransferMode = 10,
		OnlineMode = 11,
		PcControledMode = 12,
		Ledindicator = 13,
		LiveVoiceFilterring = 14,
		WaveRecordingCapebilety = 15,
		HasNoiseOnChannel1 = 16,
		HasToneOnChannel2 = 17,
		WavePlayback = 18,
		MaskingHelp = 19,
		ExtendedRangePowerDepended = 20, 
        FullKeyboard = 21,
		PED = 22,
		WaveFileStreaming = 23
	}
}
