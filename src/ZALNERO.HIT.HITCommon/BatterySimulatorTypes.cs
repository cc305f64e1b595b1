namespace ZALNERO.HIT.HITCommon
{
    /// <summary>
    /// The battery simulator settings; Custom carries its own text, voltage and impedance.
    /// </summary>
    public enum BatterySimulatorTypes
    {
        StandardBattery = 0,
        NotUsed,
        Mercury13,
        Mercury312,
        Mercury401,
        Mercury675,
        Silver13,
        Silver312,
        Silver76,
        ZincAir10,
        ZincAir13,
        ZincAir312,
        ZincAir5,
        ZincAir675,
        Custom
    }
}
