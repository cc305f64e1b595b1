namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>The view type of application running window. </summary>
    public enum ViewType
    {
        /// <summary>undefined state</summary>
        Undefined = 0,

        /// <summary>display the click and the probe waveforms together </summary>
        ClickAndProbe = 1,

        /// <summary>display the  response waveform</summary>
        ResponseWaveform = 2,

        /// <summary>display the click and response waveforms together </summary>
        ClickAndResponse = 3,

        /// <summary>no view</summary>
        None = 4
    }
}
