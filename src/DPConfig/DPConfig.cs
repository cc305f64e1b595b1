/*
 * Exposes one shared, settable configuration object to the whole program.
 */
using Configuration;

namespace DPConfig
{
    public static class DPConfig
    {        
        /// <summary>
        /// Null until some caller assigns it.
        /// </summary>
        public static Configuration.IConfiguration Configuration {get; set;}
    }
}
