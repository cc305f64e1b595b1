/*
 * Drives a pure tone with a level on the device through the SetPuretoneWithLevel command. Start
 * and Stop send the same five shorts, an on or off flag followed by channel, frequency, damping
 * and the extended-range flag. While the tone runs, each setting setter resends Start when its
 * value changes, so the device always plays the current settings. The shoulder box output switch
 * is a separate write-only command.
 */
using ZenveNo.GeneralHardware.Impedance.Calibration;
using StandardCommunication = ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    class PuretoneTest : IPuretoneTest
    {
        /// <summary>
        /// Set only by Start and Stop on this object; it is not read back from the device.
        /// </summary>
        private bool isRunning;
        private int channel;
        private int frequency;
        private int dampning;
        private bool extendedRange;

        IHardware hardware;

        public PuretoneTest(IHardware hardware)
        {
            this.hardware = hardware;
        }

        public int Channel
        {
            get
            {
                return this.channel;
            }
            set
            {
                // A write of the same value sends nothing; a changed value while running restarts
                // the tone with it.
                if (this.channel != value)
                {
                    this.channel = value;
                    if (this.isRunning)
                    {
                        this.Start();
                    }
                }
            }
        }

        public int Frequency
        {
            get
            {
                return this.frequency;
            }
            set
            {
                if (this.frequency != value)
                {
                    this.frequency = value;
                    if (this.isRunning)
                    {
                        this.Start();
                    }
                }
            }
        }

        public int Dampning
        {
            get
            {
                return this.dampning;
            }
            set
            {
                if (this.dampning != value)
                {
                    this.dampning = value;
                    if (this.isRunning)
                    {
                        this.Start();
                    }
                }
            }
        }

        public bool ExtendedRange
        {
            get
            {
                return this.extendedRange;
            }
            set
            {
                if (this.extendedRange != value)
                {
                    this.extendedRange = value;
                    if (this.isRunning)
                    {
                        this.Start();
                    }
                }
            }
        }

        public void Start()
        {
            StandardCommunication.Parameters p = new StandardCommunication.Parameters();
            p.Write((short)1);
            p.Write((short)this.channel);
            p.Write((short)this.frequency);
            p.Write((short)this.dampning);
            // Extended range goes out as 1 or 0.
            p.Write((short)(this.extendedRange ? 1 : 0));
            this.hardware.Communication.SendCommand((ushort)Command.SetPuretoneWithLevel, ref p);
            this.isRunning = true;
        }

        /// <summary>
        /// The layout matches Start but the flag is 0. The current settings are still sent with it.
        /// </summary>
        public void Stop()
        {
            var p = new StandardCommunication.Parameters();
            p.Write((short)0);
            p.Write((short)this.channel);
            p.Write((short)this.frequency);
            p.Write((short)this.dampning);
            p.Write((short)(this.extendedRange ? 1 : 0));
            this.hardware.Communication.SendCommand((ushort)Command.SetPuretoneWithLevel, ref p);
            this.isRunning = false;
        }

        public bool IsRunning()
        {
            return this.isRunning;
        }


        public ShoulderBoxOutputSwitch ShoulderBoxOutputSwitch
        {
            // Write-only: the switch position is sent at once as a short, whether or not the tone
            // is running.
            set
            {
                StandardCommunication.Parameters p = new StandardCommunication.Parameters();
                p.Write((short)value);

                this.hardware.Communication.SendCommand((ushort)Command.SetSBOutputSwitch, ref p);
            }
        }
    }
}
