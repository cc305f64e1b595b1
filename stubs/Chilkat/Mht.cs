// Stand-in for the commercial MHT component (Chilkat.Mht) that turns a stored MHT report into HTML: no key unlocks it.
namespace Chilkat
{
    /// <summary>
    /// The MHT component. UnlockComponent refuses every code, so the component stays locked and
    /// unpacks nothing.
    /// </summary>
    public class Mht
    {
        public bool UnlockComponent(string unlockCode)
        {
            return false;
        }

        /// <summary>
        /// Unpacks an MHT document into a folder; the locked component unpacks nothing.
        /// </summary>
        public bool UnpackMHTString(string mhtString, string unpackDir, string htmlFilename, string partsSubDir)
        {
            return false;
        }
    }
}
