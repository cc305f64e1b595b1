namespace ZenveNo.ModuleControlInterface
{
    /// <summary>
    /// The suite's main control, which holds the modules' tabs.
    /// </summary>
    public interface IModuleSuite
    {
    }
}
