// Stand-in for the media player's COM type library (a Windows COM component, not served by any registry): the playback settings.
namespace WMPLib
{
    public interface IWMPSettings
    {
        bool autoStart { get; set; }
        int playCount { get; set; }
    }
}
