/*
 * A WinForms calibration panel that reads and writes settings on attached hardware: the data card,
 * the real-time clock, serial numbers for each unit, the power-down and power-off timeouts, the
 * stored printer, and the shoulder box type. The constructor builds the controls. Activate must
 * run next: it fetches the hardware interfaces, subscribes to the probe and shoulder box status
 * event, and loads the current device values into the controls. The button and key handlers then
 * write back through those interfaces, and Deactivate removes the event subscription. Writing a
 * serial number or a shoulder box type raises ValuesChanged for outside listeners.
 */
namespace ZALNERO.Titan.CalibrationTitan.Miscellaneous
{
    using ZenveNo.GeneralHardware;
    using ZenveNo.GeneralHardware.Auxiliary;
    using ZenveNo.GeneralHardware.DeviceSync;
    using ZenveNo.UI;
    using ZenveNo.UI.CalibrationUi;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Button = ZenveNo.UI.Button;
    using ComboBox = ZenveNo.UI.ComboBox;
    using GroupBox = ZenveNo.UI.GroupBox;
    using Label = ZenveNo.UI.Label;
    using TextBox = ZenveNo.UI.TextBox;

    /// <summary>
    /// The interface fields stay null until Activate assigns them, so every handler that uses them
    /// depends on Activate having run first.
    /// </summary>
    public sealed class HardwareService : CalibrationControl, ICalibrationControl
    {
        /// <summary>
        /// A format template that is read once from the label's designer text and then kept.
        /// ReadClockError fills it with either the drift in whole seconds or "&lt;5".
        /// </summary>
        private string clockErrorText;
        private IDataManagement dataManager;
        private IRealTimeClock realTimeClock;
        private ISerialNumber serialNumber;
        private IHardwareSetup hardwareSetup;
        private IProbeShoulderBoxStatus probeShoulderBoxStatus;
        private System.ComponentModel.IContainer components;
        private Button buttonFormat;
        private GroupBox groupBox4;
        private Label labelClockError;
        private Button buttonClockSet;
        private GroupBox groupBox5;
        private GroupBox groupBoxChangeSerial;
        private ComboBox comboBoxUnits;
        private TextBox textBoxSerialNumber;
        private Button buttonSetSN;
        private GroupBox groupBox2;
        private ComboBox comboBoxPowerDown;
        private Button buttonSetPowerDown;
        private Label label1;
        private Label label2;
        private ComboBox comboBoxPowerOff;
        private Button buttonSetPowerOff;
        private Button buttonSetStandart;
        private GroupBox groupBox3;
        private Button buttonClearPrinter;
        private GroupBox groupBoxSholderBoxType;
        private Label label4;
        private ComboBox comboBoxShoulderBoxType;
        private Button buttonSetShoulderBoxType;

        /// <summary>
        /// Raised after a serial number or a shoulder box type has been sent to the device.
        /// </summary>
        public event ValuesChangedDelegate ValuesChanged;

        /// <summary>
        /// The shoulder box combo gets three fixed enum values here, and the other combos are
        /// filled in Activate or by the designer. A combo's SelectedItem can only point at one of
        /// the items it holds.
        /// </summary>
        public HardwareService(bool serviceMode)
        {
            this.InitializeComponent();
            base.DoubleBuffered = true;
            // Serial and shoulder-box editing appear only in service mode.
            this.groupBoxChangeSerial.Visible = serviceMode;
            this.groupBoxSholderBoxType.Visible = serviceMode;
            this.comboBoxShoulderBoxType.Items.Add(ShoulderBoxStatus.Undefined);
            this.comboBoxShoulderBoxType.Items.Add(ShoulderBoxStatus.Impedance);
            this.comboBoxShoulderBoxType.Items.Add(ShoulderBoxStatus.Interface);
        }

        /// <summary>
        /// Fetches every hardware interface used by the handlers, so it must run before any button
        /// is used.
        /// </summary>
        public void Activate(IGeneralHardware hardware)
        {
            // Both fields are inherited and are reset on every activation, so state from an
            // earlier hardware connection is not carried over.
            this.activeMeasurement = null;
            this.hardware = hardware;
            this.dataManager = hardware.GetInterface<IDataManagement>();
            this.realTimeClock = hardware.GetInterface<IRealTimeClock>();
            this.serialNumber = hardware.GetInterface<ISerialNumber>();
            this.hardwareSetup = hardware.GetInterface<IHardwareSetup>();
            this.probeShoulderBoxStatus = hardware.GetInterface<IProbeShoulderBoxStatus>();
            // Each Activate adds one subscription and only Deactivate removes it. If Activate runs
            // twice without a Deactivate in between, the handler runs twice for every change.
            this.probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged += new ProbeShoulderBoxStatusChangedDelegate(this.OnProbeShoulderBoxStatusChanged);
            // The event fires only on change, so the current state is applied once by hand.
            this.OnProbeShoulderBoxStatusChanged(this.probeShoulderBoxStatus.ProbeStatusOn, this.probeShoulderBoxStatus.ShoulderBoxStatusOn);
            // Captures the designer text as the format template before ReadClockError overwrites
            // the label, so it must run before that call.
            this.clockErrorText = this.clockErrorText ?? this.labelClockError.Text;
            // Cleared so activating again does not duplicate the units.
            this.comboBoxUnits.Items.Clear();
            foreach (UnitType type in this.serialNumber.GetUnitList())
            {
                this.comboBoxUnits.Items.Add(type);
            }
            // Fires SelectedIndexChanged, which loads the first unit's serial into the text box;
            // the unit list must not be empty.
            this.comboBoxUnits.SelectedIndex = 0;
            // The combo index is the timeout in minutes and the device stores seconds, so 120 s
            // selects index 2. The stored value divided by 60 must stay within the items (0–5
            // here, 0–10 for power off) or setting SelectedIndex throws.
            this.comboBoxPowerDown.SelectedIndex = ((ushort) this.hardwareSetup["PowerDownTime"]) / 60;
            this.comboBoxPowerOff.SelectedIndex = ((ushort) this.hardwareSetup["PowerOffTime"]) / 60;
            this.ReadClockError();
        }

        /// <summary>
        /// Overwrites the stored printer address with six zero bytes and the printer serial with 0,
        /// then calls Save, as the other setup handlers do after their writes.
        /// </summary>
        private void buttonClearPrinter_Click(object sender, EventArgs e)
        {
            byte[] buffer = new byte[6];
            this.hardwareSetup["PrinterMac"] = buffer;
            this.hardwareSetup["PrinterSerial"] = 0;
            this.hardwareSetup.Save();
        }

        /// <summary>
        /// Writes the PC's local time into the hardware clock.
        /// </summary>
        private void buttonClockSet_Click(object sender, EventArgs e)
        {
            // Reading back right after setting shows the drift left after the write.
            this.realTimeClock.DateTime = DateTime.Now;
            this.ReadClockError();
        }

        /// <summary>
        /// Only a Yes answer formats the card. Any other answer returns without touching the
        /// hardware or showing the splash.
        /// </summary>
        private void buttonFormat_Click(object sender, EventArgs e)
        {
            Splash splash = new Splash(base.ParentForm, Properties.Resources.Formatting);
            // The splash is built up front but shown only once the user confirms; formatting runs
            // on the UI thread.
            if (DialogResult.Yes == ZenveNo.UI.MessageBox.Show("This will erase all recorded sessions, protocols , and clients on the hardware.\nAre you sure you want to format?", "Confirm Format", MessageBoxButtons.YesNo))
            {
                splash.Show();
                this.dataManager.FormatDataCard();
                splash.Close();
            }
        }

        /// <summary>
        /// Pairs with ReadClockError's counterpart in Activate, so a value written here reads back
        /// to the same combo index.
        /// </summary>
        private void buttonSetPowerDown_Click(object sender, EventArgs e)
        {
            // Inverse of the read in Activate: index 5 is written as 300 seconds.
            this.hardwareSetup["PowerDownTime"] = (ushort) (this.comboBoxPowerDown.SelectedIndex * 60);
            this.hardwareSetup.Save();
        }

        /// <summary>
        /// The power-off list has eleven entries, so index 10 is written as 600 seconds.
        /// </summary>
        private void buttonSetPowerOff_Click(object sender, EventArgs e)
        {
            this.hardwareSetup["PowerOffTime"] = (ushort) (this.comboBoxPowerOff.SelectedIndex * 60);
            this.hardwareSetup.Save();
        }

        /// <summary>
        /// Sends the text box contents for the currently selected unit exactly as typed, then
        /// raises ValuesChanged.
        /// </summary>
        private void buttonSetSN_Click(object sender, EventArgs e)
        {
            this.serialNumber.SetSerialNumber((UnitType) this.comboBoxUnits.SelectedItem, this.textBoxSerialNumber.Text);
            this.ValuesChanged();
        }

        /// <summary>
        /// This button is enabled only while a shoulder box is reported present, so a type can only
        /// be programmed to a connected box.
        /// </summary>
        private void buttonSetShoulderBoxType_Click(object sender, EventArgs e)
        {
            if (DialogResult.Yes == ZenveNo.UI.MessageBox.Show(Properties.Resources.ConfirmShoulderBoxTypeChange, Properties.Resources.ConfirmChange, MessageBoxButtons.YesNo))
            {
                this.probeShoulderBoxStatus.ProgramShoulderBoxStatus((ShoulderBoxStatus) this.comboBoxShoulderBoxType.SelectedItem);
                this.ValuesChanged();
            }
            // Resyncs the combo to the device value whether or not the change was confirmed, so a
            // declined change reverts the selection.
            this.comboBoxShoulderBoxType.SelectedItem = this.probeShoulderBoxStatus.ShoulderBoxStatus;
        }

        /// <summary>
        /// Restores fixed defaults and saves them at once. The combos are not updated here; they
        /// show the new values only after Activate reads them again.
        /// </summary>
        private void buttonSetStandard_Click(object sender, EventArgs e)
        {
            // These defaults land on index 2 (power down) and index 5 (power off) the next time
            // Activate reads them back.
            this.hardwareSetup["PowerDownTime"] = (ushort) 120;
            this.hardwareSetup["PowerOffTime"] = (ushort) 300;
            this.hardwareSetup.Save();
        }

        /// <summary>
        /// This reads probeShoulderBoxStatus, so it needs an earlier Activate to have assigned that
        /// field.
        /// </summary>
        public override void Deactivate()
        {
            base.Deactivate();
            // Removing a new delegate instance works because delegates compare equal by target and
            // method.
            this.probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged -= new ProbeShoulderBoxStatusChangedDelegate(this.OnProbeShoulderBoxStatusChanged);
        }

        /// <summary>
        /// Disposes the designer's component container only on an explicit dispose, and leaves the
        /// controls themselves to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout code. ApplyResources loads the positions and texts, including the
        /// labelClockError text that Activate keeps as its template. The power-down combo gets six
        /// entries and the power-off combo eleven, and each entry's index is the timeout in
        /// minutes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HardwareService));
            this.buttonFormat = new Button();
            this.groupBox4 = new GroupBox();
            this.labelClockError = new Label();
            this.buttonClockSet = new Button();
            this.groupBox5 = new GroupBox();
            this.groupBoxChangeSerial = new GroupBox();
            this.comboBoxUnits = new ComboBox();
            this.textBoxSerialNumber = new TextBox();
            this.buttonSetSN = new Button();
            this.groupBox2 = new GroupBox();
            this.buttonSetStandart = new Button();
            this.label2 = new Label();
            this.comboBoxPowerOff = new ComboBox();
            this.buttonSetPowerOff = new Button();
            this.label1 = new Label();
            this.comboBoxPowerDown = new ComboBox();
            this.buttonSetPowerDown = new Button();
            this.groupBox3 = new GroupBox();
            this.buttonClearPrinter = new Button();
            this.groupBoxSholderBoxType = new GroupBox();
            this.label4 = new Label();
            this.comboBoxShoulderBoxType = new ComboBox();
            this.buttonSetShoulderBoxType = new Button();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBoxChangeSerial.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBoxSholderBoxType.SuspendLayout();
            base.SuspendLayout();
            this.buttonFormat.ImageTransparentColor = Color.Empty;
            resources.ApplyResources(this.buttonFormat, "buttonFormat");
            this.buttonFormat.Name = "buttonFormat";
            this.buttonFormat.Click += new EventHandler(this.buttonFormat_Click);
            this.groupBox4.CaptionFormat = Wrap.Left;
            this.groupBox4.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBox4.Controls.Add(this.buttonFormat);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.MinimumSize = new Size(0, 0);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            resources.ApplyResources(this.labelClockError, "labelClockError");
            this.labelClockError.Name = "labelClockError";
            this.labelClockError.RequiredIndicatorAlign = ContentAlignment.TopRight;
            resources.ApplyResources(this.buttonClockSet, "buttonClockSet");
            this.buttonClockSet.ImageTransparentColor = Color.Empty;
            this.buttonClockSet.Name = "buttonClockSet";
            this.buttonClockSet.Click += new EventHandler(this.buttonClockSet_Click);
            this.groupBox5.CaptionFormat = Wrap.Left;
            this.groupBox5.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBox5.Controls.Add(this.buttonClockSet);
            this.groupBox5.Controls.Add(this.labelClockError);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.MinimumSize = new Size(0, 0);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            this.groupBoxChangeSerial.CaptionFormat = Wrap.Left;
            this.groupBoxChangeSerial.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBoxChangeSerial.Controls.Add(this.comboBoxUnits);
            this.groupBoxChangeSerial.Controls.Add(this.textBoxSerialNumber);
            this.groupBoxChangeSerial.Controls.Add(this.buttonSetSN);
            resources.ApplyResources(this.groupBoxChangeSerial, "groupBoxChangeSerial");
            this.groupBoxChangeSerial.MinimumSize = new Size(0, 0);
            this.groupBoxChangeSerial.Name = "groupBoxChangeSerial";
            this.groupBoxChangeSerial.TabStop = false;
            this.comboBoxUnits.BackColor = SystemColors.Control;
            this.comboBoxUnits.DrawMode = DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxUnits, "comboBoxUnits");
            this.comboBoxUnits.FormattingEnabled = true;
            this.comboBoxUnits.Name = "comboBoxUnits";
            this.comboBoxUnits.SelectedIndexChanged += new EventHandler(this.comboBoxUnits_SelectedIndexChanged);
            this.textBoxSerialNumber.AutoCompleteMode = AutoCompleteMode.None;
            this.textBoxSerialNumber.AutoCompleteSource = AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxSerialNumber, "textBoxSerialNumber");
            this.textBoxSerialNumber.AutoValidate = AutoValidate.EnableAllowFocusChange;
            this.textBoxSerialNumber.ForeColor = SystemColors.WindowText;
            this.textBoxSerialNumber.Name = "textBoxSerialNumber";
            this.textBoxSerialNumber.RegularExpression = @"/\d*/";
            this.textBoxSerialNumber.TextBackColor = SystemColors.Window;
            this.textBoxSerialNumber.KeyUp += new KeyEventHandler(this.textBoxSerialNumber_KeyUp);
            this.textBoxSerialNumber.KeyDown += new KeyEventHandler(this.textBoxSerialNumber_KeyDown);
            this.buttonSetSN.ImageTransparentColor = Color.Empty;
            resources.ApplyResources(this.buttonSetSN, "buttonSetSN");
            this.buttonSetSN.Name = "buttonSetSN";
            this.buttonSetSN.Click += new EventHandler(this.buttonSetSN_Click);
            this.groupBox2.CaptionFormat = Wrap.Left;
            this.groupBox2.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBox2.Controls.Add(this.buttonSetStandart);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.comboBoxPowerOff);
            this.groupBox2.Controls.Add(this.buttonSetPowerOff);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.comboBoxPowerDown);
            this.groupBox2.Controls.Add(this.buttonSetPowerDown);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.MinimumSize = new Size(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            this.buttonSetStandart.ImageTransparentColor = Color.Empty;
            resources.ApplyResources(this.buttonSetStandart, "buttonSetStandart");
            this.buttonSetStandart.Name = "buttonSetStandart";
            this.buttonSetStandart.Click += new EventHandler(this.buttonSetStandard_Click);
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.comboBoxPowerOff.BackColor = SystemColors.Control;
            this.comboBoxPowerOff.DrawMode = DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxPowerOff, "comboBoxPowerOff");
            this.comboBoxPowerOff.FormattingEnabled = true;
            this.comboBoxPowerOff.Items.AddRange(new object[] { resources.GetString("comboBoxPowerOff.Items"), resources.GetString("comboBoxPowerOff.Items1"), resources.GetString("comboBoxPowerOff.Items2"), resources.GetString("comboBoxPowerOff.Items3"), resources.GetString("comboBoxPowerOff.Items4"), resources.GetString("comboBoxPowerOff.Items5"), resources.GetString("comboBoxPowerOff.Items6"), resources.GetString("comboBoxPowerOff.Items7"), resources.GetString("comboBoxPowerOff.Items8"), resources.GetString("comboBoxPowerOff.Items9"), resources.GetString("comboBoxPowerOff.Items10") });
            this.comboBoxPowerOff.Name = "comboBoxPowerOff";
            this.buttonSetPowerOff.ImageTransparentColor = Color.Empty;
            resources.ApplyResources(this.buttonSetPowerOff, "buttonSetPowerOff");
            this.buttonSetPowerOff.Name = "buttonSetPowerOff";
            this.buttonSetPowerOff.Click += new EventHandler(this.buttonSetPowerOff_Click);
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.comboBoxPowerDown.BackColor = SystemColors.Control;
            this.comboBoxPowerDown.DrawMode = DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxPowerDown, "comboBoxPowerDown");
            this.comboBoxPowerDown.FormattingEnabled = true;
            this.comboBoxPowerDown.Items.AddRange(new object[] { resources.GetString("comboBoxPowerDown.Items"), resources.GetString("comboBoxPowerDown.Items1"), resources.GetString("comboBoxPowerDown.Items2"), resources.GetString("comboBoxPowerDown.Items3"), resources.GetString("comboBoxPowerDown.Items4"), resources.GetString("comboBoxPowerDown.Items5") });
            this.comboBoxPowerDown.Name = "comboBoxPowerDown";
            this.buttonSetPowerDown.ImageTransparentColor = Color.Empty;
            resources.ApplyResources(this.buttonSetPowerDown, "buttonSetPowerDown");
            this.buttonSetPowerDown.Name = "buttonSetPowerDown";
            this.buttonSetPowerDown.Click += new EventHandler(this.buttonSetPowerDown_Click);
            this.groupBox3.CaptionFormat = Wrap.Left;
            this.groupBox3.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBox3.Controls.Add(this.buttonClearPrinter);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.MinimumSize = new Size(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            this.buttonClearPrinter.ImageTransparentColor = Color.Empty;
            resources.ApplyResources(this.buttonClearPrinter, "buttonClearPrinter");
            this.buttonClearPrinter.Name = "buttonClearPrinter";
            this.buttonClearPrinter.Click += new EventHandler(this.buttonClearPrinter_Click);
            this.groupBoxSholderBoxType.CaptionFormat = Wrap.Left;
            this.groupBoxSholderBoxType.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBoxSholderBoxType.Controls.Add(this.label4);
            this.groupBoxSholderBoxType.Controls.Add(this.comboBoxShoulderBoxType);
            this.groupBoxSholderBoxType.Controls.Add(this.buttonSetShoulderBoxType);
            resources.ApplyResources(this.groupBoxSholderBoxType, "groupBoxSholderBoxType");
            this.groupBoxSholderBoxType.MinimumSize = new Size(0, 0);
            this.groupBoxSholderBoxType.Name = "groupBoxSholderBoxType";
            this.groupBoxSholderBoxType.TabStop = false;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.label4.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.comboBoxShoulderBoxType.BackColor = SystemColors.Control;
            this.comboBoxShoulderBoxType.DrawMode = DrawMode.OwnerDrawFixed;
            resources.ApplyResources(this.comboBoxShoulderBoxType, "comboBoxShoulderBoxType");
            this.comboBoxShoulderBoxType.FormattingEnabled = true;
            this.comboBoxShoulderBoxType.Name = "comboBoxShoulderBoxType";
            this.buttonSetShoulderBoxType.ImageTransparentColor = Color.Empty;
            resources.ApplyResources(this.buttonSetShoulderBoxType, "buttonSetShoulderBoxType");
            this.buttonSetShoulderBoxType.Name = "buttonSetShoulderBoxType";
            this.buttonSetShoulderBoxType.Click += new EventHandler(this.buttonSetShoulderBoxType_Click);
            base.AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.BackColor = Color.Teal;
            base.Controls.Add(this.groupBox3);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBoxChangeSerial);
            base.Controls.Add(this.groupBox5);
            base.Controls.Add(this.groupBoxSholderBoxType);
            base.Controls.Add(this.groupBox4);
            base.Name = "HardwareService";
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBoxChangeSerial.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBoxSholderBoxType.ResumeLayout(false);
            this.groupBoxSholderBoxType.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Called directly from Activate and again on each status event. The shoulder box combo and
        /// its button follow shoulderBoxStatusOn.
        /// </summary>
        private void OnProbeShoulderBoxStatusChanged(bool probeStatusOn, bool shoulderBoxStatusOn)
        {
            // The status event can come from a non-UI thread; BeginInvoke re-runs this method on
            // the UI thread without blocking the caller.
            if (base.InvokeRequired)
            {
                ProbeShoulderBoxStatusChangedDelegate method = new ProbeShoulderBoxStatusChangedDelegate(this.OnProbeShoulderBoxStatusChanged);
                object[] args = new object[] { probeStatusOn, shoulderBoxStatusOn };
                base.BeginInvoke(method, args);
            }
            else
            {
                // Without a shoulder box the selection is cleared and both controls are disabled,
                // so no type can be programmed.
                if (shoulderBoxStatusOn)
                {
                    // The type shown is read fresh from the device, not taken from the event
                    // arguments.
                    this.comboBoxShoulderBoxType.SelectedItem = this.probeShoulderBoxStatus.ShoulderBoxStatus;
                }
                else
                {
                    this.comboBoxShoulderBoxType.SelectedItem = null;
                }
                this.comboBoxShoulderBoxType.Enabled = shoulderBoxStatusOn;
                this.buttonSetShoulderBoxType.Enabled = shoulderBoxStatusOn;
            }
        }

        /// <summary>
        /// Without a clock interface the label is cleared instead of showing a drift figure.
        /// </summary>
        private void ReadClockError()
        {
            if (this.realTimeClock == null)
            {
                this.labelClockError.Text = "";
            }
            else
            {
                DateTime dateTime = this.realTimeClock.DateTime;
                // Year 1 is the DateTime default, taken here as a clock that was never set.
                if (dateTime.Year == 1)
                {
                    this.labelClockError.Text = "Hardware Clock value is invalid";
                }
                else
                {
                    // Positive when the PC is ahead of the hardware clock: hardware 10:00:00
                    // against PC 10:00:12 shows 12.
                    TimeSpan span = DateTime.Now - dateTime;
                    // Any drift under five seconds either way is shown as "<5" rather than a
                    // number.
                    if (Math.Abs(span.TotalSeconds) < 5.0)
                    {
                        this.labelClockError.Text = string.Format(this.clockErrorText, "<5");
                    }
                    else
                    {
                        // Convert.ToInt32 rounds to the nearest whole number, with halves going to
                        // the even neighbour. A drift of 12.5 s shows 12, and -7.6 s, where the
                        // hardware clock is ahead, shows -8.
                        this.labelClockError.Text = string.Format(this.clockErrorText, Convert.ToInt32(span.TotalSeconds));
                    }
                }
            }
        }

        /// <summary>
        /// Returns a fixed name in place of the type name.
        /// </summary>
        public override string ToString()
        {
            return "Service";
        }

        /// <summary>
        /// Runs when Activate sets index 0 and whenever the user picks another unit. It replaces
        /// any unsaved text in the box with the serial stored for that unit.
        /// </summary>
        private void comboBoxUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.textBoxSerialNumber.Text = this.serialNumber.GetSerialNumber((UnitType) this.comboBoxUnits.SelectedItem);
        }

        private void textBoxSerialNumber_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt && (e.Control && (e.KeyCode == Keys.I)))
            {
                this.serialNumber.SetSerialNumber((UnitType) this.comboBoxUnits.SelectedItem, this.textBoxSerialNumber.Text);
                this.ValuesChanged();
            }
        }

        private void textBoxSerialNumber_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Alt && (e.Control && (e.KeyCode == Keys.I)))
            {
                this.serialNumber.SetSerialNumber((UnitType) this.comboBoxUnits.SelectedItem, this.textBoxSerialNumber.Text);
                this.ValuesChanged();
            }
        }
    }
}
