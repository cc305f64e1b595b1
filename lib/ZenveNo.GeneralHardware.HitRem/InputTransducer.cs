/*
 * The inputs that HitRem calibrations select through their InputTransducer, RefenceTransducer and
 * MeasuringTransducer properties.
 */
namespace ZenveNo.GeneralHardware.HitRem
{
    /// <summary>
    /// The microphones and inputs of the hearing-instrument test.
    /// </summary>
    public enum InputTransducer
    {
        Internal,
        Coupler,
        Reference,
        ReferenceBk,
        Mts,
        MtsBk,
        Testbox,
        FreeField,
        Tmfs,
        RefYP,
        RefYQ,
        /// <summary>
        /// The in-situ tube entries and the pre-recorded coupler entries come in pairs that differ
        /// only in the 226 Hz or 400 Hz in their names.
        /// </summary>
        TubeInSitu226Hz,
        TubeInSitu400Hz,
        CouplerPreRecorded226Hz,
        CouplerPreRecorded400Hz,
        /// <summary>
        /// The four entries that follow come in left and right variants of the same two coupler
        /// entries.
        /// </summary>
        CouplerLeftConsideringPresent,
        CouplerRightConsideringPresent,
        CouplerLeftSplConsideringPresent,
        CouplerRightSplConsideringPresent,
        MicrophoneTestboxReference,
        MicrophoneTestboxCoupler2,
        MicAuxCoupler1,
        MicAuxCoupler2,
        MicBkReference,
        MicBkReverberationChamber,
        MicrophoneInsituLeftReference,
        MicrophoneInsituRightReference,
    }
}
