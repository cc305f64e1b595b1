namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// The impedance test types. The number goes to the device as the test id of a protocol
    /// (IProtocol.AddTest, ITestData.TestId) and follows the display wizard's DWTestType; 2 is
    /// unused. The name is written as the TypeSettings element of saved settings, so the print
    /// code parses it back with Enum.Parse.
    /// </summary>
    public enum TestType
    {
        NoTest = -1,
        Tympanometry = 0,
        ReflexThreshold = 1,
        ReflexGrowth = 3,
        ReflexDecay,
        ReflexLatency,
        Etf1,
        Etf2,
        Etf3,
        SweptProbeTone,
        Pause,
        WideBandTympanometry,
        WideBandAbsorbance,
        WideBandReflex,
        ClassificationPredictors,
        ResearchData
    }
}
