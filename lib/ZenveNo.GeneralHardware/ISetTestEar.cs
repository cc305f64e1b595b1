namespace ZenveNo.GeneralHardware
{
    /// <summary>
    /// Tells the device which ear is tested.
    /// </summary>
    public interface ISetTestEar
    {
        void SetTestEarSide(Ear ear);
    }
}
