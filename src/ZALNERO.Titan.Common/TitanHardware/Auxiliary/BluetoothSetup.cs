/*
 * Configures and queries the Titan hardware's Bluetooth module by sending it text commands and
 * UART settings over the hardware's communication channel. Text commands go out through
 * SendCommand, and replies come back through ReadBuffer. Mode and baud-rate changes all go through
 * SetBaudRateAndStatus, which sends both values in one configuration command. The baud rate is
 * cached in a field, reset to 0 on every new connection, and read again from the device setup
 * block the next time BaudRate is read.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Auxiliary {
   using ZenveNo.GeneralHardware;
   using ZenveNo.GeneralHardware.Auxiliary;
   using ZenveNo.StandardCommunication;
   using ZenveNo.XmlTools;
   using System;
   using System.Globalization;
   using System.IO;
   using System.Text;
   using System.Threading;

   /// <summary>Represents the setup of the bluetooth module.</summary>
   internal class BluetoothSetup : IBluetoothSetup {
      /// <summary>
      /// Rate that PerformAutoSetup programs into the module and then applies to the host-side UART
      /// configuration.
      /// </summary>
      private const int StandartBaudrate = 750000;
      private TitanHardware hardware;
      /// <summary>
      /// Cached baud rate; 0 means unknown and makes the BaudRate getter query the device.
      /// </summary>
      private int baudrate;
      private BluetoothStatus bluetoothStatus;

      /// <summary>Initializes a new instance of the BluetoothSetup class.</summary>
      /// <param name="hardware">Titan TitanHardware.</param>
      public BluetoothSetup(TitanHardware hardware) {
         this.hardware = hardware;

         // Every new connection clears the cached baud rate through this handler.
         hardware.ConnectionEstablished += new ConnectionEstablishedDelegate(OnConnectionEstablished);
      }

      /// <summary>Programs the bluetooth module to work well with the TEOAE analyser.</summary>
      public void PerformAutoSetup() {
         // Setup is refused while connected over Bluetooth; it runs only over USB.
         if (hardware.ConnectionType == ConnectionType.Bluetooth) {
            throw new NotSupportedException("The bluetooth module can only be programmed while connected via USB.");
         }

         string serialString = hardware.Serial.ToString(NumberFormatInfo.InvariantInfo);

         // Command mode is entered with a baud value of 0, and a 100 ms pause comes before the
         // first command.
         SetBaudRateAndStatus(0, BluetoothStatus.CommandMode);
         Thread.Sleep(100);

         SendCommand("SET BT AUTH * 1234");
         SendCommand("SET CONTROL CD 80 1");
         SendCommand("SET BT NAME Titan " + serialString);
         SendCommand("SET CONTROL ECHO 0");
         SendCommand("SET CONTROL ESCAPE 43 20 1");
         SendCommand("SET BT CLASS 000900");
         SendCommand("SET BT POWER -11 -11");
         SendCommand(string.Format("SET PROFILE SPP Serial Port PID#0003 SN#{0}#", serialString));
         // The module's own UART rate is changed last, after the other commands have been sent.
         // The host side is then switched to the same rate in data mode.
         SendCommand(string.Format("SET CONTROL BAUD {0},8n1", StandartBaudrate.ToString(NumberFormatInfo.InvariantInfo)));

         SetBaudRateAndStatus(StandartBaudrate, BluetoothStatus.DataMode);
         baudrate = StandartBaudrate;
      }

      /// <summary>Sends command.</summary>
      /// <param name="command">Command string without "\n\r" characters.</param>
      public void SendCommand(string command) {
         // Appends the \n\r terminator, encodes with Encoding.Default, and passes the byte count
         // as the data length.
         Stream stream = new MemoryStream(Encoding.Default.GetBytes(command + "\n\r"));
         Parameters p = new Parameters();
         hardware.Communication.SendCommand((ushort)Command.BTUartTx, ref p, stream, (int)stream.Length);
      }

      /// <summary>Reads buffer.</summary>
      /// <returns>Content of the buffer.</returns>
      public string ReadBuffer() {
         Stream stream = new MemoryStream();
         Parameters p = new Parameters();
         hardware.Communication.SendCommand((ushort)Command.BTUartReadRxBuffer, ref p, stream);
         // Rewinds so the reader starts at the first byte of the reply.
         stream.Position = 0;
         StreamReader reader = new StreamReader(stream);
         return reader.ReadToEnd();
      }

      /// <summary>Gets or sets the baud rate.</summary>
      public int BaudRate {
         get {
            // While the cache is 0, every read asks the device; when disconnected the value stays
            // 0.
            if (baudrate == 0) FindBaudrate();
            return baudrate;
         }
         set {
            baudrate = value;
            // Setting the rate also puts the hardware into data mode.
            SetBaudRateAndStatus(baudrate, BluetoothStatus.DataMode);
         }
      }

      /// <summary>Gets or sets the status.</summary>
      public BluetoothStatus BluetoothStatus {
         get { return bluetoothStatus; }
         set {
            bluetoothStatus = value;
            SetBaudRateAndStatus(0, bluetoothStatus); // sends both kinds of command to the hardware
         }
      }


      public bool TestSetup() {
         SendCommand("set");
         Thread.Sleep(200);
         // After the "set" query and a 200 ms wait, the module counts as set up if its reply lists
         // the BDADDR setting.
         return ReadBuffer().Contains("SET BT BDADDR");
      }

      public void ClearPairing() {
         SetBaudRateAndStatus(0, BluetoothStatus.CommandMode);
         Thread.Sleep(100);
         // The module stays in command mode after this.
         SendCommand("SET BT PAIR *");
      }

      /// <summary>Sets the baudrate and status which are one command.</summary>
      private void SetBaudRateAndStatus(int baudRate, BluetoothStatus status) {
         Parameters par = new Parameters();
         // One BTUartConfig command carries the baud rate as Int32, followed by the status as
         // Int16.
         par.Write(baudRate);
         par.Write((short)status);
         hardware.Communication.SendCommand((ushort)Command.BTUartConfig, ref par);
      } // SetBaudRateAndStatus

            /// <summary>Invoked when connection was established.</summary>
      private void OnConnectionEstablished() {
         baudrate = 0;
      }

      /// <summary>Fills member baudrate.</summary>
      private void FindBaudrate() {
         if (!hardware.Connected) {
            baudrate = 0;
            return;
         }

         using (MemoryStream stream = new MemoryStream()) {
            Parameters p = new Parameters();

            hardware.SendCommand(Command.GetSetup, ref p, stream);
            BinaryReader reader = new BinaryReader(stream);
            stream.Position = 0;
            // The baud rate follows the first 20 bytes of the GetSetup reply and is read as a
            // little-endian Int32.
            reader.ReadBytes(20);
            baudrate = reader.ReadInt32();
         }
      }
   } // class BluetoothSetup
} // namespace ZALNERO.Titan.Common.TitanHardware
