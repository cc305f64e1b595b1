namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// How the TE response is shown: the basic band bars, the advanced band bars with levels and
    /// norm data, or the FFT curves. The CAE and spectrogram kinds are the device's own views.
    /// Saved by name in protocol and session files.
    /// </summary>
    public enum EchoViewType
    {
        /// <summary>Basic band bars, one per band, with pass marks.</summary>
        Basic,

        /// <summary>Advanced band bars on a level and frequency scale, with norm data.</summary>
        Advanced,

        /// <summary>FFT curves of the response and the noise.</summary>
        Fft,

        /// <summary>Spectrogram view; draws no check marks.</summary>
        Spectrogram,

        /// <summary>The device's CAE default view.</summary>
        CAEDefault,

        /// <summary>The device's CAE burst view.</summary>
        CAEBurst
    }
}
