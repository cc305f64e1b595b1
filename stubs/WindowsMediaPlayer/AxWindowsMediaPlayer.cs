// Stand-in for the media player's ActiveX control (a Windows COM component, not served by any registry): it keeps
// the URL and settings it is given and plays nothing. The code only creates it where the player's ProgID is
// registered, which it never is here.
using System.ComponentModel;
using System.Windows.Forms;
using WMPLib;

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private class Settings : IWMPSettings
        {
            public bool autoStart { get; set; }
            public int playCount { get; set; }
        }

        private readonly Settings playerSettings = new Settings();

        public AxHost.State OcxState { get; set; }

        public IWMPSettings settings
        {
            get { return playerSettings; }
        }

        public string URL { get; set; }

        public bool stretchToFit { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
