using System.Windows.Forms;


namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>The ScreenerStatus OAE definition.</summary>
    public enum ScreenerStatus
    {
        /// <summary>undefined status</summary>
        Unknown = 0,


        /// <summary>incomplete result</summary>
        Incomplete = 1,


        /// <summary>Test pass</summary>
        Pass = 2,

        /// <summary>Test refer</summary>
        Refer = 3
    }
    /// <summary>testing state</summary>
    public enum TestStatus
    {
        /// <summary>The testing state is undefined</summary>
        Undefined = 0,

        /// <summary>The device is running</summary>
        Running = 1,

        /// <summary>be stopped</summary>
        Stopped = 2,

        /// <summary>be paused</summary>
        Paused = 3
    }
    /// <summary>testing type</summary>
    public enum TestType
    {
        /// <summary>The uniqe test in database has TestType as "Undisclosed". </summary>
        Undefined = 0x0,

        /// <summary>Transient evoked otoacoustic emissions (TEOAE). </summary>
        TEOAE = 0x1,

        /// <summary>Spontaneous Otoacoustic Emissions (SOAE). </summary>
        SOAE = 0x2,

        /// <summary>Constant artefact otoacoustic emissions (CEOAE).</summary>
        CEOAE = 0x4,
    }
    /// <summary>The waveform reproducability of TEOAE signal.</summary>
    public enum WaveReproducability
    {
        /// <summary>No reproducability</summary>
        Zero = 0,

        /// <summary>One star</summary>
        One = 1,

        ///<summary>two stars</summary>
        Two = 2,

        /// <summary>three stars</summary>
        Three = 3,

        /// <summary>all stars</summary>
        Four = 4,
    }
}
