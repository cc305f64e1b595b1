namespace ZALNERO.Titan.Common.Simulated
{
    internal partial class ABRISMeasurement
    {
        /// <summary>
        /// The comma-separated fields of a recording line's parameters ("12,3,7," gives "12", "3",
        /// "7" and an empty field after the trailing comma).
        /// </summary>
        private string[] Parameters(string com)
        {
            return com.Split(',');
        }
    }
}
