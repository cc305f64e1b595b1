namespace ZALNERO.AUD.AUDCommon.Enums
{
	/// <summary>
	/// Shows the avalibel  outputchannels configurtaions. For example Phones, Insert earphones etc
	/// </summary>
	public enum OutputChannel : int
	{
        /// <summary>
        /// Undefined is 0; Off is 14, so an unset field is not the same as Off.
        /// </summary>
        Undefined=0,
		Right = 1 ,
		Left = 2,
		Bone_Right = 3,
		Bone_Left = 4,
		FF1 = 5,
		FF2 = 6,
		InsertRight = 7,
		InsertLeft = 8,
		Insert_Mask = 9,
		HfHlsRight = 10,
		HfHlsLeft = 11,
		HfRight = 12,
		HfLeft = 13,
		Off = 14,
		Both = 15,
		Bone = 16,
		AudiometricHeadPhones=17,
		HF_HLS_Sockets=18,
		FF=19,
		InsertBoth=20,
		MLDLeftequalizedearphone=21,
		MLDLeftequalizedspeaker=22
	}
}
