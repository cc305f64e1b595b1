// Stand-in for the software update service: there is no update server here, so a check finds no update information and says so.
using System.Windows.Forms;

namespace AutoUpdate
{
    /// <summary>
    /// Checks the update server for a newer version of a product. This stand-in reaches no server.
    /// </summary>
    public class SoftwareUpdater
    {
        private readonly IWin32Window owner;
        private readonly string productName;
        private readonly Version version;

        public SoftwareUpdater(IWin32Window owner, string productName, Version version)
        {
            this.owner = owner;
            this.productName = productName;
            this.version = version;
        }

        public void CheckForUpdatesNow()
        {
            MessageBox.Show(owner, "No update information is available for " + productName + " " + version + ".", productName);
        }
    }
}
