using ZenveNo.DatabaseInterface;

namespace ZenveNo.Data.DataConverter
{
    /// <summary>
    /// Gives the converter for the old recordings of a module.
    /// </summary>
    public static class MagicFactory
    {
        /// <summary>
        /// The converter of the module's old recordings, or null when there is none. No module of
        /// this suite has a converter, so callers treat old recordings as Module None.
        /// </summary>
        public static IConverter GetConverter(ModuleId moduleId)
        {
            return null;
        }
    }
}
