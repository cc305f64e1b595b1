namespace ZenveNo.GeneralHardware.HitRem
{
    /// <summary>
    /// The speakers and receivers of the hearing-instrument test.
    /// </summary>
    public enum OutputTransducer
    {
        Internal,
        TBS15,
        TBS25,
        Callisto_HWL29_Free_Field,
        ReceiverCoupler,
        ReceiverInSitu1,
        ReceiverInSitu2,
        Actuator1,
        Actuator2,
    }
}
