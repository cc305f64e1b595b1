/*
 * Hosts the calibration screen: a left panel of selection groups, each holding one toggle-style
 * radio button per calibration control, and a right group box that shows the UI of whichever
 * control is checked. The constructor creates a real and a simulated hardware object, starts on
 * the real one and builds every group, and ChangeHardwareType later swaps between the two while
 * reactivating the shown page. Checking a button deactivates the previous page and activates the
 * new one on the current hardware, but while disconnected only the main page can be chosen.
 * ValuesChanged events set a dirty flag shown as "*" in the title, and OK, Save and closing write
 * it through the main control's Save or prompt first. Connection events from outside update the
 * title and the shoulder box, probe and cable labels.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.Collections.Generic;
using ZenveNo.Logic.Tools;
using ZenveNo.UI;
using ZenveNo.UI.CalibrationUi;
using ZenveNo.UI.CalibrationUi.Hardware;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZALNERO.Titan.CalibrationTitan.CalibrationGroups;
using ZALNERO.Titan.Common.TitanHardware;
using ZenveNo.StandardCommunication.Tools;
using MessageBox = ZenveNo.UI.MessageBox;
using RadioButton = ZenveNo.UI.RadioButton;

namespace ZALNERO.Titan.CalibrationTitan
{
    public sealed partial class MainForm : GradientForm
    {
        /// <summary>
        /// Links each calibration control to the button built for it in AddGroup; Dictionary.Add
        /// throws if the same control is added twice.
        /// </summary>
        private readonly Dictionary<ICalibrationControl, RadioButton> calibrationControls = new Dictionary<ICalibrationControl, RadioButton>();
        /// <summary>
        /// The page whose UI sits in groupBoxActive, set when a button is checked and held aside
        /// only while SaveCalibration runs.
        /// </summary>
        private ICalibrationControl currentCalibrationControl;
        private RadioButton currentRadioButton;
        /// <summary>
        /// Both objects are created once in the constructor; hardware points at one of them and is
        /// what pages are activated on.
        /// </summary>
        private readonly IGeneralHardware realHardware;
        private readonly IGeneralHardware simulatedHardware;
        private IGeneralHardware hardware;
        /// <summary>
        /// Holds the designer caption without any suffix, so UpdateTitle can rebuild the text from
        /// scratch each time.
        /// </summary>
        private readonly string title;
        private bool valuesChanged = false;
        private string connectionStatus;
        private readonly TraceLogger logger = new TraceLogger();
        private ILoggerManager manager;
        /// <summary>
        /// True for controls that came from the group added with isTest set, false for all others.
        /// </summary>
        private readonly Dictionary<ICalibrationControl, bool> isTestDictionary = new Dictionary<ICalibrationControl, bool>();
        private IProbeShoulderBoxStatus probeShoulderBoxStatus;
        /// <summary>
        /// Set by Program before the form is built; it gates SetupLogging and is passed to
        /// GeneralGroup and MiscGroup.
        /// </summary>
        public static bool ServiceMode { get; set; }

        public MainForm()
        {
            // These static names are set before any hardware object or group below is created.
            HardwareNames.OutputMps = new[] { "TP4/MP2.", "TP5/MP9." };
            HardwareNames.OutputVoltage = "3";

            InitializeComponent();
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            DoubleBuffered = true;
            // Text here is still the designer caption, so the title is captured before UpdateTitle
            // appends " - Disconnected".
            title = Text;
            connectionStatus = "Disconnected";
            UpdateTitle();

            // The data path is set before either hardware object is created from it.
            TitanHwCreator.DataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Evrovex\\Titan Suite\\";
            realHardware = TitanHwCreator.CreateHardware(PcConnectionType.PcControlled);
            simulatedHardware = TitanHwCreator.CreateSimulatedHardware();
            // Both objects share one handler, so a lost connection is handled whichever of them is
            // active.
            realHardware.ConnectionLost += hardware_ConnectionLost;
            simulatedHardware.ConnectionLost += hardware_ConnectionLost;
            hardware = realHardware;
            hardware.GetInterface<ICalibrationManager>();
            SetupLogging();

            // Layout is suspended while the designer's placeholder selection control is removed
            // and one SelectionControl per group is added, then resumed once.
            panelLeft.SuspendLayout();
            panelLeft.Controls.Remove(selectionControl1);
            AddGroup(new HardwareGroup());
            AddGroup(new GeneralGroup(ServiceMode));
            AddGroup(new ImpedanceGroup());
            AddGroup(new DpGroup());
            AddGroup(new AbrisGroup());
            AddGroup(new TeoaeGroup());
            // Only this group is flagged, so only its controls map to true in isTestDictionary.
            AddGroup(new TestGroup(), true);
            AddGroup(new MiscGroup(ServiceMode));
            panelLeft.ResumeLayout();
            mainControl.MainForm = this;
            // Tagging the main button with mainControl lets radioButton_CheckedChanged cast Tag to
            // ICalibrationControl for it just as for the page buttons.
            radioButtonMain.Tag = mainControl;

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);    

        }

        

        /// <summary>
        /// The current page is deactivated and the old hardware disconnected before the swap; a
        /// type other than Simulation or Titan throws ArgumentException after those two steps, with
        /// no page reactivated. On success logging is moved and the same page is activated on the
        /// new hardware.
        /// </summary>
        internal void ChangeHardwareType(HardwareType type)
        {
            currentCalibrationControl.Deactivate();
            hardware.Disconnect();
            switch (type)
            {
                case HardwareType.Simulation:
                    hardware = simulatedHardware;
                    break;
                case HardwareType.Titan:
                    hardware = realHardware;
                    break;
                default:
                    throw new ArgumentException();
            }
            hardware.GetInterface<ICalibrationManager>();

            // SetupLogging detaches the logger from the previous hardware's manager before
            // attaching it to the new one.
            SetupLogging();
            currentCalibrationControl.Activate(hardware);
        }

        /// <summary>
        /// Lets other classes in the assembly clear the dirty flag and drop the "*" from the title.
        /// </summary>
        internal void ValuesSaved()
        {
            valuesChanged = false;
            UpdateTitle();
        }

        /// <summary>
        /// Each group gets one SelectionControl tagged with the group and one button per non-null
        /// control, tagged with that control. The main control's ValuesChanged is subscribed on
        /// every call, so after the eight calls in the constructor that handler runs eight times
        /// per event.
        /// </summary>
        private void AddGroup(ICalibrationGroup group, bool isTest = false)
        {
            //create group box for all calibration items and set tag to calibration group
            var calibrationGroup = new SelectionControl { Text = group.ToString(), Tag = group, TabStop = false };
            calibrationGroup.Name += group;
            //create a radio button for each of the calibration items and add to group
            mainControl.ValuesChanged += calibrationControl_ValuesChanged;

            foreach (var calibrationControl in group.Controls)
            {
                // Null entries get no button and are left out of both dictionaries.
                if (calibrationControl != null)
                {
                    var name = calibrationControl.ToString();

                    //create radio button and set tag to calibration control
                    var radioButton = new RadioButton { Size = new Size(151, 24), Margin = new Padding(), Text = name, Appearance = Appearance.Button, Tag = calibrationControl, TabStop = false };
                    radioButton.Name += name;
                    radioButton.CheckedChanged += radioButton_CheckedChanged;
                    calibrationGroup.AddControl(radioButton);

                    calibrationControls.Add(calibrationControl, radioButton);
                    calibrationControl.ValuesChanged += calibrationControl_ValuesChanged;
                    isTestDictionary.Add(calibrationControl, isTest);
                }
            }
            calibrationGroup.AllControlsAdded();

            panelLeft.Controls.Add(calibrationGroup);
        }

        /// <summary>
        /// Pages may raise this off the UI thread; the flag is set on the caller's thread first,
        /// then Invoke reruns the method on the UI thread and waits for the title update.
        /// </summary>
        private void calibrationControl_ValuesChanged()
        {
            valuesChanged = true;
            if (InvokeRequired)
            {
                Invoke(new ValuesChangedDelegate(calibrationControl_ValuesChanged));
                return;
            }
            UpdateTitle();
        }

        /// <summary>
        /// For example, a title of "Calibration" with unsaved edits while connected becomes
        /// "Calibration* - Connected".
        /// </summary>
        private void UpdateTitle()
        {
            if (valuesChanged)
                Text = title + "* - " + connectionStatus;
            else
                Text = title + " - " + connectionStatus;
        }

        /// <summary>
        /// Cancel from the prompt, including a failed save, keeps the form open. Otherwise the page
        /// is deactivated and, if connected, LeaveCalibrationMode is raised while the hardware is
        /// still connected, then it is disconnected.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (PromptSaveChanges() == DialogResult.Cancel)
            {
                e.Cancel = true;
            }
            else
            {
                if (currentCalibrationControl != null)
                    currentCalibrationControl.Deactivate();
                if (hardware.Connected)
                {
                    LeaveCalibrationMode();
                    hardware.Disconnect();
                }
            }
        }

        public event LeaveCalibrationModeDelegate LeaveCalibrationMode;

        private delegate void CalibrationSetupProbeShulderBoxStatusChangedDelegate(bool probeStatusOn, bool shoulderBoxStatusOn);

        public delegate void LeaveCalibrationModeDelegate();

        /// <summary>
        /// The buttons sit in different containers, so checking one does not uncheck the others by
        /// itself; this handler unchecks the previous button and deactivates its page. Unchecking
        /// fires the handler too but does nothing, since only a checked button acts.
        /// </summary>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            var radioButton = (RadioButton)sender;
            if (radioButton.Checked)
            {
                // While disconnected any page button is reverted to the main button, whose check
                // reruns this handler and shows the main page.
                if (!hardware.Connected && radioButton != radioButtonMain)
                {
                    radioButton.Checked = false;
                    radioButtonMain.Checked = true;
                }
                else
                {
                    // Checking the button that is already current skips deactivation and just
                    // reactivates the same page.
                    if (currentRadioButton != null && currentRadioButton != radioButton)
                    {
                        currentRadioButton.Checked = false;
                        currentCalibrationControl.Deactivate();
                    }
                    currentRadioButton = radioButton;
                    currentCalibrationControl = (ICalibrationControl)radioButton.Tag;
                    var calibrationControl = currentCalibrationControl.Ui;
                    calibrationControl.Dock = DockStyle.Fill;
                    groupBoxActive.Controls.Clear();
                    groupBoxActive.Controls.Add(calibrationControl);
                    groupBoxActive.Text = calibrationControl.ToString();
                    try
                    {
                        currentCalibrationControl.Activate(hardware);
                    }
                    catch (NotSupportedException)
                    {
                        // A page that reports NotSupportedException stays shown but deactivated
                        // and disabled; OperationCanceledException closes the form, which runs
                        // FormClosing and its save prompt.
                        currentCalibrationControl.Deactivate();
                        currentCalibrationControl.Ui.Enabled = false;
                    }
                    catch (OperationCanceledException)
                    {
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Each call looks up the status interface on the current hardware and subscribes;
        /// ConnectionLost removes that subscription.
        /// </summary>
        public void ConnectionEstablished()
        {
            connectionStatus = "Connected";
            UpdateTitle();


            probeShoulderBoxStatus = hardware.GetInterface<IProbeShoulderBoxStatus>();
            probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged += calibrationSetup_ProbeShoulderBoxStatusChanged;
            // The parts reported while connecting, before this subscription, are shown at once.
            calibrationSetup_ProbeShoulderBoxStatusChanged(probeShoulderBoxStatus.ProbeStatusOn, probeShoulderBoxStatus.ShoulderBoxStatusOn);
        }

        /// <summary>
        /// Status events may come from another thread, and BeginInvoke queues the update on the UI
        /// thread without waiting. The shoulder box kind is read from the interface rather than the
        /// arguments; a kind not in the switch leaves only the prefix. Any cable status other than
        /// Absent shows as short.
        /// </summary>
        private void calibrationSetup_ProbeShoulderBoxStatusChanged(bool probeStatusOn, bool shoulderBoxStatusOn)
        {
            if (InvokeRequired)
            {
                var dele = new CalibrationSetupProbeShulderBoxStatusChangedDelegate(calibrationSetup_ProbeShoulderBoxStatusChanged);
                BeginInvoke(dele, probeStatusOn, shoulderBoxStatusOn);
                return;
            }
            labelShoulderBox.Text = Properties.Resources.ShoulderBox;
            if (shoulderBoxStatusOn)
            {
                switch (probeShoulderBoxStatus.ShoulderBoxStatus)
                {
                    case ShoulderBoxStatus.Undefined:
                        labelShoulderBox.Text += Properties.Resources.ShoulderBoxStatus_Undefined;
                        break;
                    case ShoulderBoxStatus.Impedance:
                        labelShoulderBox.Text += Properties.Resources.Imp;
                        break;
                    case ShoulderBoxStatus.Abr:
                        labelShoulderBox.Text += Properties.Resources.Abr;
                        break;                    
                    case ShoulderBoxStatus.Interface:
                        labelShoulderBox.Text += Properties.Resources.ShoulderBoxStatus_Interface;
                        break;
                }

            }
            else
            {
                labelShoulderBox.Text += Properties.Resources.None;
            }
            labelProbe.Text = Properties.Resources.Probe;
            if (probeStatusOn)
            {
                labelProbe.Text += Properties.Resources.Ipsi;

            }
            else
            {
                labelProbe.Text += Properties.Resources.None;
            }

            if (probeShoulderBoxStatus.ShortExtensionCableStatus == ShortExtensionCableStatus.Absent)
                labelCable.Text = Properties.Resources.Cable+ Properties.Resources.None;
            else
                labelCable.Text = Properties.Resources.Cable + Properties.Resources.Short;

        }
        /// <summary>
        /// Labels show the no-hardware text and the title returns to Disconnected; the status
        /// interface reference is kept.
        /// </summary>
        public void ConnectionLost()
        {
            if (probeShoulderBoxStatus!=null)
                probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged -= calibrationSetup_ProbeShoulderBoxStatusChanged;
            labelShoulderBox.Text = Properties.Resources.ShoulderBox + Properties.Resources.NoHardware;
            labelProbe.Text = Properties.Resources.Probe + Properties.Resources.NoHardware;
            labelCable.Text = Properties.Resources.Cable + Properties.Resources.NoHardware;
            connectionStatus = "Disconnected";
            UpdateTitle();
        }
        /// <summary>
        /// After the labels are reset, checking the main button deactivates the current page and
        /// activates the main control.
        /// </summary>
        private void hardware_ConnectionLost()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ConnectionLostDelegate(hardware_ConnectionLost));
                return;
            }
            ConnectionLost();
            radioButtonMain.Checked = true;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // DialogResult.Cancel set in Designer...

            Close();
        }

        /// <summary>
        /// Returns OK at once when nothing changed. Yes saves, No reloads the main control to drop
        /// the edits, and Cancel or a failed save resets the form's DialogResult to None, which the
        /// OK and Cancel buttons otherwise set through the designer.
        /// </summary>
        private DialogResult PromptSaveChanges()
        {
            if (valuesChanged)
            {
                // Ask user to save...
                var result = MessageBox.Show(ZenveNo.UI.CalibrationUi.Properties.Resources.SaveChanges, ZenveNo.UI.CalibrationUi.Properties.Resources.SaveChangesHeader, MessageBoxButtons.YesNoCancel);

                switch (result)
                {
                    case DialogResult.Yes: // Yes / Save...
                        // Save...
                        if (!SaveCalibration())
                        {
                            // A save that failed keeps the form open, as Cancel does.
                            result = DialogResult.Cancel;
                            goto case DialogResult.Cancel;
                        }

                        valuesChanged = false;
                        break;
                    case DialogResult.No:  // No / Don't save...
                        valuesChanged = false;
                        // Reload...
                        mainControl.Reload();
                        break;
                    case DialogResult.Cancel: // Cancel...
                    default:
                        DialogResult = DialogResult.None;
                        break;
                }

                return result;
            }

            return DialogResult.OK;
        }

        /// <summary>
        /// A failed save returns before Close, so the edits stay and the form stays open. After a
        /// save the flag is clean, so FormClosing does not prompt again.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (valuesChanged)
            {
                if (!SaveCalibration())
                {
                    return;
                }
            }

            valuesChanged = false;

            // DialogResult.OK set in Designer...

            Close();
        }

        /// <summary>
        /// Works like OK but keeps the form open and refreshes the title to drop the "*".
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
	        if (valuesChanged)
            {
                if (!SaveCalibration())
                {
                    return;
                }
            }

			valuesChanged = false;

            UpdateTitle();
        }

        /// <summary>
        /// The page is deactivated during the save and reactivated on the same hardware. Load
        /// selects the main page, so a page is always current afterwards. Returns whether the values
        /// were written.
        /// </summary>
        private bool SaveCalibration()
        {
            var tempCalibrationControl = currentCalibrationControl;
            
            if (currentCalibrationControl != null)
            {
                currentCalibrationControl.Deactivate();
                currentCalibrationControl = null;
            }

            // Whether or not Save succeeds, the page held aside is reactivated on the same
            // hardware before the result is returned.
            var saved = mainControl.Save();

            currentCalibrationControl = tempCalibrationControl;
            currentCalibrationControl.Activate(hardware);

            return saved;
        }

        /// <summary>
        /// Runs only in service mode. If the current hardware has no logger manager, manager stays
        /// null and no logger is attached.
        /// </summary>
        private void SetupLogging()
        {
            if (!ServiceMode)
                return;
            if (manager!=null)
                manager.Loggers -= logger.Logger;
            manager = hardware.GetInterface<ILoggerManager>();
            if (manager != null)
            {
                manager.EnableLogging = true;
                manager.Loggers += logger.Logger;
            }
        }

        /// <summary>
        /// The first check runs radioButton_CheckedChanged, which accepts the main button even
        /// while disconnected and shows the main page.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            radioButtonMain.Checked = true;
        }
    }
}
