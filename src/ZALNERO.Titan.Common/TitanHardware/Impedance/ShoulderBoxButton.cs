/*
 * Relays shoulder box button presses from the device to ShoulderBoxButtonPushed. No event is
 * raised until Connect has registered the receiver on the hardware's communication channel.
 */
using System.IO;
using ZenveNo.StandardCommunication;
using ZenveNo.GeneralHardware.Impedance;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    class ShoulderBoxButton : IShoulderBoxButton
    {
        #region IShoulderBoxButton Members

        public event ShoulderBoxButtonPushedDeletage ShoulderBoxButtonPushed;

        public void Connect()
        {
            hardware.Communication.SetEventReceiver((ushort)Events.ShoulderBoxPushButton, Event_ShoulderBoxButtonPushed);
        }

        #endregion

        private TitanHardware hardware;

        public ShoulderBoxButton(TitanHardware hardware)
        {
            this.hardware = hardware;
        }

        /// <summary>
        /// The event payload is ignored; listeners learn only that a press happened.
        /// </summary>
        private void Event_ShoulderBoxButtonPushed(ushort command, Parameters parameters, Stream data, int dataLength)
        {
            if (ShoulderBoxButtonPushed != null)
                ShoulderBoxButtonPushed();
        }
    }
}
