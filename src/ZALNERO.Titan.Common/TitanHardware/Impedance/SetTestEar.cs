/*
 * Sends the chosen test ear to the device as one 16-bit word in a SetTestEar command.
 */
using ZenveNo.GeneralHardware;
using ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    class SetTestEar : ISetTestEar
    {
        public SetTestEar(IGeneralHardware hardware)
        {
            this.hardware = hardware;
        }

        #region ISetTestEar Members

        public void SetTestEarSide(Ear ear)
        {
            Parameters parameters = new Parameters();
            parameters.Write((short)ear);
            // The hardware must also implement ICommunicationControl, or this cast throws. With no
            // channel or no connection, the call sends nothing and reports nothing.
            ICommunicationControl commControl = (ICommunicationControl)hardware;
            if (commControl.Communication != null && hardware.Connected == true)
                commControl.Communication.SendCommand((ushort)Command.SetTestEar, ref parameters);
        }
        

        #endregion

        private IGeneralHardware hardware;
    }
}
