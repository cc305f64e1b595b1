using System;

namespace DisplayWizard
{
    /// <summary>
    /// Type of the display
    /// </summary>
    public enum DisplayType
    {
        /// <summary>
        /// single display type
        /// </summary>
        SingleDisplay,

        /// <summary>
        /// combined display type
        /// </summary>
        CombinedDisplay
    }

    /// <summary>
    /// Each value is the grid division count, so Small gives the finest grid: 48 cells against 12
    /// for Large.
    /// </summary>
    public enum GridSize { Large=12, Medio=24, Small=48};

    public enum DWTestType
    {
        /// <summary>
        /// -1 marks no test; ProtocolEntry hides its checkbox for it.
        /// </summary>
        Undefined = -1,
        /// <summary>
        /// Explicit values set the stored numbers: Tympanometry is 0 and ReflexFixedIntensity 1,
        /// then ReflexGrowth jumps to 3, leaving 2 unused, and later members count on from 3.
        /// </summary>
        Tympanometry,

        ReflexFixedIntensity,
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
        WideBandPredictors,
        WideBandResearchMode
    }
}
