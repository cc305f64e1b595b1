/*
 * Holds one shared IConfiguration that any code can read or replace.
 */
using Configuration;

namespace ABRISConfig
{
    public static class ABRISConfig
    {
        /// <summary>
        /// Stays null until some caller assigns it.
        /// </summary>
        public static IConfiguration Configuration { get; set; }
    }
}
