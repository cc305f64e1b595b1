/*
 * The audiometer's outputs, used by the calibration interfaces to name the output that is
 * calibrated, set up, given a free-field angle or reported on a plug change. None is first, so a
 * field of this type defaults to None, 0.
 */
namespace ZenveNo.GeneralHardware.Audiometer
{
    /// <summary>
    /// The audiometer's outputs.
    /// </summary>
    public enum OutputTransducer
    {
        None,
        TDH1,
        TDH2,
        CIP1,
        CIP2,
        CIP3,
        CIP4,
        CIP1BC1,
        CIP2BC2,
        BC1,
        Bone,
        Bone2,
        Bc,
        MastoidRight,
        Phones,
        HDA200_Left,
        HDA200_Right,
        Insert_Left,
        Insert_Right,
        FreeField,
        FreeField1,
        FreeField2,
        Main_Loudspeaker,
        Main_Loudspeaker_HighFrequencies,
        Table_Speaker_Direct,
        Table_Speaker_Diffuse,
        Local_Loudspeaker,
        Local_Loudspeaker_HighFrequencies,
        InSituLoudspeaker,
        InSituLoudspeakerHF,
    }
}
