/*
 * Delegate types for audiometer events: patient response, key down or up, meter level and sound on
 * or off.
 */
namespace ZenveNo.GeneralHardware.Audiometer
{
    public delegate void PatientResponseDelegate(PatientResponse response);

    public delegate void KeyChangeEvent(Key key);

    public delegate void VuMeterDelegate(double level);

    public delegate void SoundChangeDelegate(bool soundOn);
}
