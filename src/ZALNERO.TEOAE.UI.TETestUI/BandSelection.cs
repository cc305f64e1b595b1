namespace ZALNERO.TEOAE.UI.TETestUI
{
    /// <summary>
    /// The band width the band bars are shown in: the test's own bands, or bands of a fraction of
    /// an octave. Each octave member has the value of the matching Resolution member.
    /// </summary>
    public enum BandSelection
    {
        Original = 0,
        OneOctave = 1,
        TwoOctave = 2,
        ThreeOctave = 3,
        SixOctave = 6,
        TwelveOctave = 12
    }
}
