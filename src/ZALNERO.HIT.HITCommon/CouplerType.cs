namespace ZALNERO.HIT.HITCommon
{
    /// <summary>
    /// The coupler or simulator the hearing aid output is measured in. The resource texts are
    /// named CouplerType_&lt;member&gt;.
    /// </summary>
    public enum CouplerType
    {
        Coupler_Undef = 0,
        Coupler_RealEar = 1,
        Coupler_2ccIEC126 = 2,
        Coupler_EarSimIEC711 = 3,
        Coupler_0_6cc = 4,
        Coupler_1_2cc = 5,
        Coupler_Skull_simulator = 6,
        Coupler_Skull_simulator_On_The_Head = 7
    }
}
