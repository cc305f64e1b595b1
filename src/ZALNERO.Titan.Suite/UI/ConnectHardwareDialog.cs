/*
 * Keeps trying to connect the main logic's real hardware and offers discovered Bluetooth devices
 * or a simulation as alternatives. When Bluetooth is available, the constructor starts an
 * asynchronous discovery, and each found device becomes a button whose Tag holds its serial.
 * Clicking a device button calls Connect(serial), while the 250 ms timer calls Connect(-1) on each
 * tick. The simulation button swaps in the simulated hardware instead. The closing flag, guarded
 * by lock(this), makes discovery callbacks, clicks and ticks stop once a close has begun.
 * FormClosing cancels any close while no hardware is connected.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.StandardCommunication.Bluetooth;
using ZALNERO.Titan.Suite.Logic;
using Timer = System.Windows.Forms.Timer;

namespace ZALNERO.Titan.Suite.UI
{
    public partial class ConnectHardwareDialog : ZenveNo.UI.GradientForm
    {
        private delegate void DoCloseDelegate();

        private readonly IBluetoothManager btManager;
        /// <summary>
        /// Starts as the real hardware and is replaced by the simulated one in
        /// buttonSimulation_Click; the Hardware property returns whichever was chosen.
        /// </summary>
        private IGeneralHardware hardware;
        private readonly MainLogic mainLogic;
        /// <summary>
        /// Set under the lock just before Close() after a successful connect; every callback and
        /// handler checks it first and returns if it is set.
        /// </summary>
        private volatile bool closing;

        public ConnectHardwareDialog(MainLogic mainLogic)
        {
            InitializeComponent();
            TopMost = true;
            this.mainLogic = mainLogic;
            // Stays No unless something else sets it.
            DialogResult = DialogResult.No;
            hardware = mainLogic.RealHardware;
            btManager = mainLogic.RealHardware.GetInterface<IBluetoothManager>();
            // Without Bluetooth the search controls are hidden, and the timer polling and the
            // simulation button remain.
            if (btManager.IsBluetoothAvailable)
            {
                btManager.DeviceFound += btManager_DeviceFound;
                btManager.DiscoverDone += btManager_DiscoverDone;
                progressIndicator.Active = true;
                btManager.DiscoverAsync();
            }
            else
            {
                progressIndicator.Visible = false;
                buttonSearch.Visible = false;
            }
        }
       public IGeneralHardware Hardware { get { return hardware; } }
  
        void btManager_DeviceFound(string name, long serial)
        {
            lock (this)
            {
                if (closing)
                    return;
            }
            // Discovery may report devices on another thread; Invoke reruns this method on the UI
            // thread with the same arguments, and that call builds the button.
            if (InvokeRequired)
            {
                Invoke(new DeviceFoundDelegate(btManager_DeviceFound), name,serial);
                return;
            }
            
            var btn = new ZenveNo.UI.Button();
            // The serial is stored boxed as a long and unboxed in buttonBluetoothConnect_Click.
            btn.Tag = serial;
            btn.Anchor = AnchorStyles.Top;
            btn.Text = name;
            btn.AutoSize = true;
            // None keeps a click on a device button from closing the dialog by itself.
            btn.DialogResult = DialogResult.None;
            btn.Click += buttonBluetoothConnect_Click;
            tableLayoutPanelDetectedHardware.Controls.Add(btn);
            labelConnectTo.Visible = true;
        }

        private void buttonBluetoothConnect_Click(object sender, EventArgs e)
        {
            // Mouse clicks with other buttons are ignored, while keyboard clicks pass because
            // their EventArgs is not a MouseEventArgs.
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if ((e as MouseEventArgs).Button != MouseButtons.Left) return;

            lock (this)
            {
                if (closing)
                    return;
            }
            // Stops the Connect(-1) polling so it cannot run while the chosen serial is being
            // connected.
            timer1.Enabled = false;

            long serial = (long)((ZenveNo.UI.Button)sender).Tag;
            // Discovery is stopped, and calling DiscoverDone directly re-enables Search and stops
            // the progress indicator.
            btManager.AbortDiscover();
            btManager_DiscoverDone();
            // On failure the button is disabled, so that device cannot be retried until a new
            // search rebuilds the list, and polling resumes.
            if (hardware.Connect(serial))
            {
                lock (this)
                {
                    closing = true;
                }
                Close();
                return;
            }

            ((ZenveNo.UI.Button)sender).Enabled = false;
            timer1.Enabled = true;
        }

        private void btManager_DiscoverDone()
        {
            lock (this)
            {
                if (closing)
                    return;
                if (InvokeRequired)
                {
                    // BeginInvoke queues the call and returns at once; the queued call checks
                    // closing again on the UI thread.
                    BeginInvoke(new DiscoverDoneDelegate(btManager_DiscoverDone));
                    return;
                }
                buttonSearch.Enabled = true;
                progressIndicator.Active = false;
            }
        }

        private void buttonSimulation_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if ((e as MouseEventArgs).Button != MouseButtons.Left) return;

            timer1.Enabled = false;
            // The result of Connect(0) is not checked here; if the simulated hardware is not
            // connected, FormClosing cancels the close.
            hardware = mainLogic.SimulatedHardware;
            hardware.Connect(0);
            lock (this)
            {
                closing = true;
            }
            Close();
        }

        private void ConnectHardwareDialog_Load(object sender, EventArgs e)
        {
            timer1.Enabled = true;
            // buttonHw is a placeholder from the designer, so only discovered devices are listed.
            tableLayoutPanelDetectedHardware.Controls.Remove(buttonHw);
            int textwidth = Math.Max(label1.Width, labelConnectTo.Width);
            // Example: label widths of 250 and 180 give 250, Math.Max(300, 250) = 300, and 300 +
            // 70 = 370.
            tableLayoutPanel1.Width = Math.Max(300, textwidth) + 70;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is stopped for the tick so a slow Connect cannot overlap the next tick; it
            // is restarted only if the connect fails.
            timer1.Enabled = false;
            lock (this)
            {
                if (closing)
                    return;
            }
            if (hardware.Connect(-1))
            {
                lock (this)
                {
                    closing = true;
                }
                Close();
                return;
            }
            timer1.Enabled = true;
        }

        private void ConnectHardwareDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            lock (this)
            {
                // A close is refused until hardware is connected, which covers the simulation
                // button's Cancel result too. Only then are the discovery events unhooked and the
                // device buttons removed.
                if (hardware == null || !hardware.Connected)
                {
                    e.Cancel = true;
                    return;
                }
                btManager.DeviceFound -= btManager_DeviceFound;
                btManager.DiscoverDone -= btManager_DiscoverDone;
                tableLayoutPanelDetectedHardware.Controls.Clear();
            }
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            if (e != null && e.GetType() == typeof(MouseEventArgs))
                if ((e as MouseEventArgs).Button != MouseButtons.Left) return;

            // Old device buttons are removed first; Search stays disabled until DiscoverDone.
            tableLayoutPanelDetectedHardware.Controls.Clear();
            buttonSearch.Enabled = false;
            progressIndicator.Active = true;
            btManager.DiscoverAsync();
        }
    }
}
