namespace ZenveNo.UI.CalibrationUi
{
    /// <summary>
    /// A page that keeps its selections for its next activation.
    /// </summary>
    public interface ICanPreserveState
    {
        void PreserveState();
    }
}
