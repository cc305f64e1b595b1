namespace ZenveNo.GeneralHardware.Audiometer
{
    /// <summary>
    /// The audiometer: reports the patient response.
    /// </summary>
    public interface IAudiometer : IMeasurement
    {
        event PatientResponseDelegate OnPatientResponse;
    }
}
