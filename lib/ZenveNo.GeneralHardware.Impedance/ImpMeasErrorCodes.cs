namespace ZenveNo.GeneralHardware.Impedance
{
    /// <summary>
    /// The codes a reflex measurement ends with, as the tests compare them with the end code:
    /// 0 for a normal end, 1 when no reflex was found, 2 when the stimulus level got too high
    /// (the main control shows "reflex not found" and "level too high" for them).
    /// </summary>
    public static class ImpMeasErrorCodes
    {
        public const int OK = 0;
        public const int ReflexNF = 1;
        public const int ReflexTS = 2;
    }
}
