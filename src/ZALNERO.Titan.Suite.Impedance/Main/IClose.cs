namespace ZALNERO.Titan.Suite.Impedance.Main
{
    /// <summary>
    /// A dialog that the shoulder box button can close while it is shown; closing it answers it
    /// as OK would.
    /// </summary>
    public interface IClose
    {
        void CloseDialog();
    }
}
