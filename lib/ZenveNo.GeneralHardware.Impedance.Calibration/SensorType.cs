namespace ZenveNo.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The pressure sensors.
    /// </summary>
    public enum SensorType
    {
        AllSensors,
        Fo35Sensor,
        PressSensorLeftEar,
        PressSensorRightEar,
    }
}
