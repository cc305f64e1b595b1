/*
 * Drives the transducer calibration page: once activated, it lists the outputs that have a
 * transducer fitted, and choosing an output sets the measurement's output and rebuilds the signal
 * list, a tone at frequency 1000 followed by the standard's calibration entries for that
 * transducer and output. Choosing a signal restarts the measurement and loads its range and
 * current value into the slider; moving the slider writes the value back and raises ValuesChanged.
 * A probe or shoulder box status change rebuilds this whole chain on the UI thread. The
 * measurement, setup and standard fetched in Activate are used by every handler, so Activate must
 * run before any selection.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.ABRIS;
using ZenveNo.GeneralHardware.ABRIS.Calibration;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.Logic.Tools;
using ZenveNo.UI.CalibrationUi.Properties;
using Resources = ZenveNo.UI.CalibrationUi.Properties.Resources;


namespace ZenveNo.UI.CalibrationUi.Abris
{
   public class TransducerCalibration : CalibrationControl, ICalibrationControl
   {
      static internal readonly int[] StandardFrequencies = new[] { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000 };

      public TransducerCalibration()
      {
         InitializeComponent();

         // The designer texts are kept as format templates: the level label takes the calibration
         // level and the instructions take the coupler name.
         calibrationLevelText = labelCalibrationLevel.Text;

         // Return on the slider steps through the signal list first and moves to the next output
         // only after the last signal; Shift+Return goes back the same way.
         RegisterAutoSelectComboBoxes(adjustControlDamping, comboBoxSignal, comboBoxOutput);

         // Lets the output combo box show localized names for the OutputTransducer values.
         EnumWrapper<OutputTransducer>.SetResourceManager(Resources.ResourceManager);

         instructionText = instructionsControl.Text;
      }

      #region ICalibrationControl Members
      public void Activate(IGeneralHardware hardware)
      {
         // The base keeps the hardware and this measurement, so Deactivate can unsubscribe and
         // stop it.
         measurement = Activate<ITransducerCalibration>(hardware);
         abrisStandard = hardware.GetInterface<IAbrisStandard>();

         var shoulderBoxStatus = hardware.GetInterface<IProbeShoulderBoxStatus>();
         shoulderBoxStatus.ProbeShoulderBoxStatusChanged += Setup_ShoulderBoxStatusChanged;

         setup = hardware.GetInterface<IAbrisSetup>();
         // Calibration only goes ahead with the probe in phantom ZALNERO. Otherwise activation
         // throws.
         if (shoulderBoxStatus.ShoulderBoxStatus != ShoulderBoxStatus.Abr)
         {
            throw new NotSupportedException();
         }
         // Fills the output list, which in turn selects an output and starts the signal chain.
         SetupOutputs();
      }

      public override void Deactivate()
      {
         // The hardware field is null if the page was never activated or was already deactivated,
         // and it must be read here before base.Deactivate clears it.
         if (hardware != null)
         {
            var shoulderBoxStatus = hardware.GetInterface<IProbeShoulderBoxStatus>();
            shoulderBoxStatus.ProbeShoulderBoxStatusChanged -= Setup_ShoulderBoxStatusChanged;
         }
         base.Deactivate();
      }

      void Setup_ShoulderBoxStatusChanged(bool probeStatusOn, bool shoulderBoxStatusOn)
      {
         // The status event may arrive off the UI thread; BeginInvoke queues this same handler on
         // the control's thread without waiting. Both flags are ignored, and the outputs are
         // simply rebuilt.
         if (InvokeRequired)
         {
            BeginInvoke(new ProbeShoulderBoxStatusChangedDelegate(Setup_ShoulderBoxStatusChanged), probeStatusOn, shoulderBoxStatusOn);
         }
         else
         {
            SetupOutputs();
         }
      }



      /// <summary>
      /// Raised when the slider value changes by more than 0.0001 or when defaults are loaded.
      /// </summary>
      public event ValuesChangedDelegate ValuesChanged;


      public override string ToString()
      {
         return "Transducer Calibration";
      }
      #endregion

      #region Event handlers

      void SetupOutputs()
      {
         // Only outputs whose configured transducer is not None are offered; with none left, the
         // page is disabled and no output is selected.
         comboBoxOutput.Items.Clear();
         foreach (OutputTransducer outputTransducer in setup.SupportedOutputs)
         {
            if (setup[outputTransducer] != TransducerType.None)
            {
               comboBoxOutput.Items.Add(new EnumWrapper<OutputTransducer>(outputTransducer));
            }
         }
         if (comboBoxOutput.Items.Count == 0)
         {
            Enabled = false;
            return;
         }
         Enabled = true;
         // Clear leaves no selection, so setting index 0 raises SelectedIndexChanged, which sets
         // the measurement output and builds the signal list.
         comboBoxOutput.SelectedIndex = 0;
         adjustControlDamping.Select();
      }

      void SetupSignalList()
      {
         comboBoxSignal.Items.Clear();
         TransducerType transducer = setup[outputTransducer];
         // Only these transducer types change the instructions; for any other type, the previous
         // text stays.
         switch (transducer)
         {
            case TransducerType.TDH39:
            case TransducerType.DD45:
               instructionsControl.Text = string.Format(instructionText, Resources.Coupler318_1);
               break;
            case TransducerType.EarTone3A:
            case TransducerType.CIR55:
            case TransducerType.EarCupSanibel:
               instructionsControl.Text = string.Format(instructionText, Resources.Coupler711);
               break;
         }

         // The tone entry always comes first, so the list is never empty below.
         comboBoxSignal.Items.Add(new SignalWrapper(SignalType.Tone, 1000));
         foreach (CalibrationInfo calibrationInfo in abrisStandard.GetCalibrationInfos(transducer, outputTransducer))
         {
            comboBoxSignal.Items.Add(new SignalWrapper(calibrationInfo.Signal, calibrationInfo.Frequency));
         }
         if (comboBoxSignal.Items.Count > 0)
         {
            // Assigning the index the box already has raises no SelectedIndexChanged, so in that
            // case the handler is called directly to restart the measurement.
            if (comboBoxSignal.SelectedIndex != 0)
            {
               comboBoxSignal.SelectedIndex = 0;
            }
            else
            {
               comboBoxSignal_SelectedIndexChanged(null, null);
            }
         }
      }

      private void comboBoxOutput_SelectedIndexChanged(object sender, EventArgs e)
      {
         // The measurement is stopped before its output changes and is started again only once a
         // signal is chosen.
         measurement.Stop();
         // Converts the selected wrapper back to its enum value, which SetupSignalList then looks
         // up in setup.
         outputTransducer = (EnumWrapper<OutputTransducer>)comboBoxOutput.SelectedItem;
         measurement.Output = outputTransducer;

         SetupSignalList();
      }

      private void comboBoxSignal_SelectedIndexChanged(object sender, EventArgs e)
      {
         var signalWrapper = (SignalWrapper)comboBoxSignal.SelectedItem;
         // No selection, as while the list is being cleared, leaves the measurement as it is.
         if (signalWrapper == null)
         {
            return;
         }

         measurement.Stop();
         measurement.Signal = signalWrapper.Signal;
         measurement.Frequency = signalWrapper.Frequency;
         // The level is set to NaN before Start; the label shows whatever level the measurement
         // reports afterwards.
         measurement.CalibrationLevel = double.NaN;
         try
         {
            measurement.Start();
            // The slider's Maximum takes the smallest calibration value and its Minimum the
            // largest, the same reversed order as the designer's -15 and 15.
            adjustControlDamping.Maximum = measurement.MinCalibrationValue;
            adjustControlDamping.Minimum = measurement.MaxCalibrationValue;
            // This guards the programmatic value set so that adjustControlDamping_ValueChanged
            // does not write it back or raise ValuesChanged.
            updating = true;
            adjustControlDamping.Value = measurement.CalibrationValue;
            updating = false;
            labelCalibrationLevel.Text = string.Format(calibrationLevelText, measurement.CalibrationLevel);
         }
         catch (ArgumentOutOfRangeException)
         {
            // An out-of-range error is handled only when the stored value lies outside the
            // measurement's range: it is clamped and stored, and the page retries. For example,
            // with a range of -15 to 15, a stored 18 becomes 15. A value inside the range
            // rethrows.
            double minCalibrationValue = measurement.MinCalibrationValue;
            double maxCalibrationValue = measurement.MaxCalibrationValue;
            double calibrationValue = measurement.CalibrationValue;
            if (calibrationValue > maxCalibrationValue)
            {
               calibrationValue = maxCalibrationValue;
            }
            else if (calibrationValue < minCalibrationValue)
            {
               calibrationValue = minCalibrationValue;
            }
            else
            {
               throw;
            }
            measurement.CalibrationValue = calibrationValue;
            // The retry goes through the output handler, so the signal list is rebuilt and its
            // first entry is started, not the signal just chosen.
            comboBoxOutput_SelectedIndexChanged(null, null);
         }
      }

      private void adjustControlDamping_ValueChanged(object sender, EventArgs e)
      {
         if (updating)
         {
            return;
         }
         double calibrationValue = adjustControlDamping.Value;
         // Changes of 0.0001 or less are ignored; for example, a slider value of 2.00005 against a
         // stored 2.0 writes nothing and raises no event.
         if (Math.Abs(calibrationValue - measurement.CalibrationValue) > 0.0001)
         {
            measurement.CalibrationValue = calibrationValue;
            if (ValuesChanged != null)
            {
               ValuesChanged();
            }
         }
      }

      private void checkBoxStandardFrequencies_CheckedChanged(object sender, EventArgs e)
      {
         // Rebuilds the signal list for the current output.
         SetupSignalList();
      }

      protected override void OnEventKeyDown(object sender, KeyEventArgs e)
      {
         base.OnEventKeyDown(sender, e);
      }

      private void buttonUploadDefaultsProbe_Click(object sender, EventArgs e)
      {
         // Restores the default calibrations for the current output, then reruns the signal
         // handler so the slider and label show the restored value.
         setup.SetDefaultCalibrations(measurement.Output);
         comboBoxSignal_SelectedIndexChanged(null, null);
         // Raised even if the defaults equal the values already set.
         if (ValuesChanged != null)
         {
            ValuesChanged();
         }
      }
      #endregion

      #region Standard OnDispose
      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #endregion

      #region Private implementation
      private ITransducerCalibration measurement;
      private IAbrisStandard abrisStandard;
      private IAbrisSetup setup;
      private string calibrationLevelText;
      private readonly string instructionText;
      /// <summary>
      /// True only while code sets the slider value.
      /// </summary>
      private bool updating;
      private OutputTransducer outputTransducer;


      /// <summary>
      /// Designer layout: the slider runs from -15 to 15 in reversed order with a step of 0.1, and
      /// every handler above is wired here.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransducerCalibration));
         this.instructionsControl = new ZenveNo.UI.CalibrationUi.InstructionsControl();
         this.adjustControlDamping = new ZenveNo.UI.CalibrationUi.AdjustControl();
         this.label1 = new Label();
         this.comboBoxOutput = new ComboBox();
         this.comboBoxSignal = new ComboBox();
         this.label2 = new Label();
         this.labelCalibrationLevel = new Label();
         this.buttonUploadDefaultsProbe = new Button();
         this.SuspendLayout();
         // 
         // instructionsControl
         // 
         resources.ApplyResources(this.instructionsControl, "instructionsControl");
         this.instructionsControl.BackColor = System.Drawing.Color.Transparent;
         this.instructionsControl.MinimumSize = new System.Drawing.Size(394, 205);
         this.instructionsControl.Name = "instructionsControl";
         this.instructionsControl.TabStop = false;
         // 
         // adjustControlDamping
         // 
         resources.ApplyResources(this.adjustControlDamping, "adjustControlDamping");
         this.adjustControlDamping.BackColor = System.Drawing.Color.Transparent;
         this.adjustControlDamping.LargeStep = 1;
         this.adjustControlDamping.Maximum = -15;
         this.adjustControlDamping.MaximumSize = new System.Drawing.Size(50000, 43);
         this.adjustControlDamping.Minimum = 15;
         this.adjustControlDamping.MinimumSize = new System.Drawing.Size(0, 43);
         this.adjustControlDamping.Name = "adjustControlDamping";
         this.adjustControlDamping.StepSize = 0.1;
         this.adjustControlDamping.Value = 0;
         this.adjustControlDamping.ValueChanged += new System.EventHandler(this.adjustControlDamping_ValueChanged);
         // 
         // label1
         // 
         resources.ApplyResources(this.label1, "label1");
         this.label1.Name = "label1";
         this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
         // 
         // comboBoxOutput
         // 
         this.comboBoxOutput.BackColor = System.Drawing.SystemColors.Control;
         this.comboBoxOutput.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
         resources.ApplyResources(this.comboBoxOutput, "comboBoxOutput");
         this.comboBoxOutput.FormattingEnabled = true;
         this.comboBoxOutput.Name = "comboBoxOutput";
         this.comboBoxOutput.TabStop = false;
         this.comboBoxOutput.SelectedIndexChanged += new System.EventHandler(this.comboBoxOutput_SelectedIndexChanged);
         // 
         // comboBoxSignal
         // 
         resources.ApplyResources(this.comboBoxSignal, "comboBoxSignal");
         this.comboBoxSignal.BackColor = System.Drawing.SystemColors.Control;
         this.comboBoxSignal.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
         this.comboBoxSignal.FormattingEnabled = true;
         this.comboBoxSignal.Name = "comboBoxSignal";
         this.comboBoxSignal.SelectedIndexChanged += new System.EventHandler(this.comboBoxSignal_SelectedIndexChanged);
         // 
         // label2
         // 
         resources.ApplyResources(this.label2, "label2");
         this.label2.Name = "label2";
         this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
         // 
         // labelCalibrationLevel
         // 
         resources.ApplyResources(this.labelCalibrationLevel, "labelCalibrationLevel");
         this.labelCalibrationLevel.Name = "labelCalibrationLevel";
         this.labelCalibrationLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
         // 
         // buttonUploadDefaultsProbe
         // 
         this.buttonUploadDefaultsProbe.ImageTransparentColor = System.Drawing.Color.Empty;
         resources.ApplyResources(this.buttonUploadDefaultsProbe, "buttonUploadDefaultsProbe");
         this.buttonUploadDefaultsProbe.Name = "buttonUploadDefaultsProbe";
         this.buttonUploadDefaultsProbe.Click += new System.EventHandler(this.buttonUploadDefaultsProbe_Click);
         // 
         // TransducerCalibration
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.Teal;
         this.Controls.Add(this.buttonUploadDefaultsProbe);
         this.Controls.Add(this.labelCalibrationLevel);
         this.Controls.Add(this.instructionsControl);
         this.Controls.Add(this.adjustControlDamping);
         this.Controls.Add(this.label1);
         this.Controls.Add(this.label2);
         this.Controls.Add(this.comboBoxOutput);
         this.Controls.Add(this.comboBoxSignal);
         this.Name = "TransducerCalibration";
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      private IContainer components = null;
      private InstructionsControl instructionsControl;
      private AdjustControl adjustControlDamping;
      private Label label1;
      private ComboBox comboBoxOutput;
      private ComboBox comboBoxSignal;
      private Label label2;
      private Label labelCalibrationLevel;
      private Button buttonUploadDefaultsProbe;
      #endregion
   }
}
