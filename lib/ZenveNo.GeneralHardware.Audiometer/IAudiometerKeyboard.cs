namespace ZenveNo.GeneralHardware.Audiometer
{
    /// <summary>
    /// The audiometer's keyboard.
    /// </summary>
    public interface IAudiometerKeyboard
    {
        event KeyChangeEvent KeyDown;

        event KeyChangeEvent KeyUp;

        void Calibrate();
    }
}
