/*
 * Holds the single hardware object that the impedance code reaches through Instance, and passes
 * the hardware's ConnectionLost event on as lostConnection. SetIGeneralHardware moves that
 * subscription from the old hardware to the new one.
 */
using ZenveNo.GeneralHardware;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// The hardware the impedance module uses; tells when the connection to it is lost.
    /// </summary>
    public class Connection
    {
        private static Connection instance;
        private IGeneralHardware hardware;

        public event LostConnection lostConnection;

        private Connection()
        {
            // Simulation is on until a caller turns it off.
            UseSimulation = true;
        }

        public static Connection Instance()
        {
            if (instance == null)
            {
                instance = new Connection();
            }
            return instance;
        }

        public bool UseSimulation { get; set; }

        public void SetIGeneralHardware(IGeneralHardware hw)
        {
            // Unsubscribing from the old hardware first stops a replaced object from still raising
            // lostConnection. Passing null just detaches it.
            if (hardware != null)
                hardware.ConnectionLost -= OnConnectionLost;
            hardware = hw;
            if (hardware != null)
                hardware.ConnectionLost += OnConnectionLost;
        }

        public IGeneralHardware GetIGeneralHardware()
        {
            return hardware;
        }

        public bool HasGeneralHardware()
        {
            return hardware != null;
        }

        public bool Connected()
        {
            // With no hardware this gives false rather than a null reference error.
            return hardware != null && hardware.Connected;
        }

        private void OnConnectionLost()
        {
            if (lostConnection != null)
                lostConnection();
        }
    }
}
