/*
 * Holds one shared, settable configuration instance; it stays null until assigned.
 */
using IConfiguration = Configuration.IConfiguration;

namespace TEConfig
{
    public static class TEConfig
    {

        public static IConfiguration Configuration { get; set; }

    }
}
