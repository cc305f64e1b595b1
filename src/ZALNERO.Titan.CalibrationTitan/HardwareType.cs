namespace ZALNERO.Titan.CalibrationTitan {

    /// <summary>
    /// Hardware type enumeration
    /// </summary>
    internal enum HardwareType {
        /// <summary>
        /// No hardware, simulation
        /// </summary>
        Simulation,

        /// <summary>
        /// Titan hardware
        /// </summary>
        Titan
    }
}
