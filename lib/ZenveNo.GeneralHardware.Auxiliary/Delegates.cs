namespace ZenveNo.GeneralHardware.Auxiliary
{
    public delegate void ProbeShoulderBoxStatusChangedDelegate(bool probeStatusOn, bool shoulderBoxStatusOn);

    public delegate void ProbeStatusDelegate(ProbeStatus status);

    /// <summary>
    /// The spectra of the two probe channels.
    /// </summary>
    public delegate void ProbeDataReadyDelegate(double[] channel1, double[] channel2);

    public delegate void ShoulderBoxStatusDelegate(ShoulderBoxStatus shoulderBoxStatus);

    /// <summary>
    /// Calibration data outside the device (e.g. of a cable) is to be saved.
    /// </summary>
    public delegate void ExternalDataSaveDelegate();

    public delegate void BatteryStatusChangedDelegate(BatteryStatus batteryStatus);
}
