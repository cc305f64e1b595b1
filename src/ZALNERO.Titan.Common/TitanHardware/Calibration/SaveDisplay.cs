/*
 * Sends display-save and PC-connection commands to the device. SetPcControledMode sets a timeout
 * handler on the shared link, but only when PC control is being switched on, and clears it right
 * after the command.
 */
using ZenveNo.GeneralHardware.Impedance.Calibration;
using StandardCommunication = ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    class SaveDisplay : ISaveDisplay
    {
        IHardware hardware;

        public SaveDisplay(IHardware hardware)
        {
            this.hardware = hardware;
        }

        #region ISaveDisplay-Members

        public void Save()
        {
            StandardCommunication.Parameters p = new StandardCommunication.Parameters();
            // The command carries no parameters.
            hardware.Communication.SendCommand((ushort)Command.SaveDiaplay, ref p);
        }

        public void SetPcControledMode(bool pcControled)
        {
            StandardCommunication.Parameters p = new StandardCommunication.Parameters();
            if (pcControled)
            {
                // The mode value is 2 to turn PC control on and 0 to turn it off.
                p.Write((short)2);
            }
            else
            {
                p.Write((short)0);
            }
            
            StandardCommunication.IStandardCommunication communication = this.hardware.Communication;
                        
            if (pcControled)
            {
                // While the device switches into PC mode, each wait on the reply is limited to
                // 2000 ms, and the handler returns whether the handle was signalled.
                communication.TimeoutHandler = new StandardCommunication.TimeoutHandlerDelegate((System.Threading.WaitHandle handle) =>
                    {
                        //ignore timeouts.
                        return handle.WaitOne(2000);
                    });
            }

            communication.SendCommand((ushort)Command.SetPCConnection, ref p);
            // The handler is cleared again so it does not change timeout handling for later
            // commands on the same link.
            communication.TimeoutHandler = null;
        }

        #endregion
    }
}
