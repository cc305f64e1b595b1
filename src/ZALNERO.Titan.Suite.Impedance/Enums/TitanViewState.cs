namespace ZALNERO.Titan.Suite.Impedance.Enums
{
    /// <summary>
    /// EditView shows the current session, PreviewView a stored or synchronised one.
    /// </summary>
    public enum TitanViewState
    {
        EditView,
        PreviewView
    }
}
