// Stand-in for the software update service's version number (see SoftwareUpdater).
namespace AutoUpdate
{
    /// <summary>
    /// A product version as the update service compares it: major, minor, build, revision.
    /// </summary>
    public class Version
    {
        private readonly int major;
        private readonly int minor;
        private readonly int build;
        private readonly int revision;

        public Version(int major, int minor, int build, int revision)
        {
            this.major = major;
            this.minor = minor;
            this.build = build;
            this.revision = revision;
        }

        public override string ToString()
        {
            return major + "." + minor + "." + build + "." + revision;
        }
    }
}
