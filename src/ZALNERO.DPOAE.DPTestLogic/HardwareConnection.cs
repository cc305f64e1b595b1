/*
 * Keeps one shared, lazily created link to a hardware device, reports whether it is present and
 * connected, and forwards the device's lost-connection signal as its own Disconnected event.
 */
using ZenveNo.GeneralHardware;

namespace ZALNERO.DPOAE.DPTestLogic
{
    public class HardwareConnection
    {
        private IGeneralHardware hardware;

        private static HardwareConnection instance = null;

        public event HardwareDisconnected Disconnected;

        public bool Connected
        {
            get { return hardware != null && hardware.Connected; }
        }

        public bool UseSimulation
        {
            get;
            set;
        }

        public bool HasGeneralHardware
        {
            get { return hardware != null; }
        }

        public IGeneralHardware GeneralHardware 
        { 
            get { return hardware; } 
            set   { 
                hardware = value;
                // A null assignment clears the device, so Connected and HasGeneralHardware read
                // false.
                if(hardware!=null)
                    hardware.ConnectionLost += OnDisconnect; 
            } 
        }

        protected HardwareConnection()
        {
            // Simulation is on until a caller turns it off.
            UseSimulation = true;
        }

        public static HardwareConnection Instance()
        {
            // Built on the first call; later calls return the same object.
            if (instance == null)
            {
                instance = new HardwareConnection();
            }
            return instance;
        }


        public void OnDisconnect()
        {
            // With no subscribers the signal is dropped.
            if (Disconnected != null) Disconnected();
        }
    }
}
