using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.DPOAE.DPTestUIPrint.Data
{
    /// <summary>
    /// The settings a DPOAE print element keeps in its template: rotation, border and the ear
    /// it shows.
    /// </summary>
    public class PrintSettings
    {
        public int Rotation { get; set; }

        public bool Border { get; set; }

        public EarSide EarSide { get; set; }

        /// <summary>
        /// The element's font, as the font converter writes it; null for the default font.
        /// </summary>
        public string Font { get; set; }
    }
}
