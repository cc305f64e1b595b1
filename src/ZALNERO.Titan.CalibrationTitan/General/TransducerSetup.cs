/*
 * A WinForms calibration page that shows and edits which transducer type is assigned to the probe,
 * contra-ear and stereo headset outputs, and lets the user program the shoulder box cable type.
 * Activate gets the setup and probe/shoulder box status interfaces from the hardware, fills the
 * three transducer lists, subscribes to status changes and runs the status handler once to load
 * the current values. Each status change reloads the selections and rebuilds the cable type list,
 * which decides which transducer lists are enabled. A user selection writes to the setup, applies
 * it and raises ValuesChanged, while the initialization flag mutes writes during code-driven
 * selection. Deactivate unsubscribes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.Common;
using ZenveNo.GeneralHardware.Common.Calibration;
using ZenveNo.Logic.Tools;
using ZenveNo.CommonTools.UiTools;
using ZenveNo.UI.CalibrationUi;
using UiResources = ZenveNo.UI.CalibrationUi.Properties.Resources;
using ZenveNo.CommonTools.CollectionTools;
using ZALNERO.Titan.CalibrationTitan.Properties;

namespace ZALNERO.Titan.CalibrationTitan.General
{
  public class TransducerSetup : UserControlBase, ICalibrationControl
  {
    private ICalibrationSetup setup;
    private IProbeShoulderBoxStatus probeShoulderBoxStatus;

    /// <summary>
    /// True while this code sets selections itself, so the SelectedIndexChanged events that result
    /// are ignored by ComboBoxChanged and nothing is written back to the setup.
    /// </summary>
    private bool initialization;

    private System.ComponentModel.IContainer components;
    private ZenveNo.UI.CalibrationUi.InstructionsControl instructionsControl1;
    private ZenveNo.UI.Label labelTransducerName;
    private ZenveNo.UI.ComboBox comboBoxProbe;
    private ZenveNo.UI.ComboBox comboBoxContra;
    private ZenveNo.UI.Label label1;
    private ZenveNo.UI.ComboBox comboBoxStereoHeadset;
    private ZenveNo.UI.Label label3;
    private ZenveNo.UI.Label labelCableType;
    private ZenveNo.UI.ComboBox comboBoxCableType;
    private ZenveNo.UI.Button buttonProgramCableType;

    /// <summary>
    /// Gives EnumWrapper a resource manager per enum: cable types use this assembly's resources and
    /// transducer types use the calibration UI's resources.
    /// </summary>
    static TransducerSetup()
    {
      EnumWrapper<CableType>.SetResourceManager(Resources.ResourceManager);
      EnumWrapper<TransducerType>.SetResourceManager(UiResources.ResourceManager);
    }

    public TransducerSetup(bool serviceMode)
    {
      InitializeComponent();
      // Only SetEnumWrappers and selection touch the probe list afterwards, so outside service
      // mode it stays read-only.
      this.comboBoxProbe.Enabled = serviceMode;
    }

    public void Activate(IGeneralHardware hardware)
    {
      // Filling the lists and the first status load below happen with writes muted; the flag is
      // cleared only at the end.
      initialization = true;

      setup = hardware.GetInterface<ICalibrationSetup>();
      probeShoulderBoxStatus = hardware.GetInterface<IProbeShoulderBoxStatus>();

      AddTransducerTypes(this.comboBoxProbe, OutputTransducer.Probe);
      AddTransducerTypes(this.comboBoxContra, OutputTransducer.ContraEar);
      AddTransducerTypes(this.comboBoxStereoHeadset, OutputTransducer.StereoHeadset);

      probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged += Setup_ProbeShoulderBoxStatusChanged;
      // Called directly once so the page shows the current probe and shoulder box state without
      // waiting for the first event.
      Setup_ProbeShoulderBoxStatusChanged(probeShoulderBoxStatus.ProbeStatusOn, probeShoulderBoxStatus.ShoulderBoxStatusOn);

      initialization = false;
    }

    private void AddTransducerTypes(System.Windows.Forms.ComboBox comboBox, OutputTransducer outputTransducer)
    {
      // None is put ahead of the supported types, so each list always offers None as its first
      // entry.
      comboBox.SetEnumWrappers(setup.GetSupportedTransducerTypes(outputTransducer).Prepend(TransducerType.None));
    }

    private void Setup_ProbeShoulderBoxStatusChanged(bool probeStatusOn, bool shoulderBoxStatusOn)
    {
      // The status event may arrive off the UI thread; BeginInvoke queues the same call on the UI
      // thread and this call returns without touching controls.
      if (InvokeRequired)
      {
        BeginInvoke(new ProbeShoulderBoxStatusChangedDelegate(Setup_ProbeShoulderBoxStatusChanged), probeStatusOn, shoulderBoxStatusOn);
        return;
      }

      // A null selection is harmless to the setup, because ComboBoxChanged returns early when the
      // selected item is not an EnumWrapper.
      if (probeStatusOn)
        this.comboBoxProbe.SelectedItem = setup[OutputTransducer.Probe];
      else
        this.comboBoxProbe.SelectedItem = null;

      if (shoulderBoxStatusOn)
      {
        this.comboBoxContra.Enabled = true;
        this.comboBoxStereoHeadset.Enabled = true;

        // Muted so that loading the stored contra and headset values does not write them straight
        // back and call Apply.
        initialization = true;
        this.comboBoxContra.SelectedItem = setup[OutputTransducer.ContraEar];
        this.comboBoxStereoHeadset.SelectedItem = setup[OutputTransducer.StereoHeadset];
        initialization = false;
      }
      else
      {
        this.comboBoxContra.Enabled = false;
        this.comboBoxStereoHeadset.Enabled = false;
        this.comboBoxContra.SelectedItem = null;
        this.comboBoxStereoHeadset.SelectedItem = null;
      }

      // Without a shoulder box the type is forced to Unknown, which falls to the default branch
      // and hides the cable type controls.
      CableType cableType = shoulderBoxStatusOn ? setup.CableType : CableType.Unknown;
      SetCableTypeComboBox(cableType);
    }

    private void SetCableTypeComboBox(CableType cableType)
    {
      // The list is rebuilt on each call from the given type. For example, Headset gives the items
      // Bone and Headset with index 1 selected, while Disconnected offers Disconnected, Bone and
      // Headset with Disconnected selected.
      this.comboBoxCableType.Items.Clear();
      switch (cableType)
      {
        case CableType.ProbeOnly:
          ShowHideCableTypeControls(false);
          this.comboBoxCableType.Items.Add(new EnumWrapper<CableType>(cableType));
          this.comboBoxCableType.SelectedIndex = 0;
          break;
        case CableType.Disconnected:
          ShowHideCableTypeControls(true);
          this.comboBoxCableType.Items.Add(new EnumWrapper<CableType>(CableType.Disconnected));
          this.comboBoxCableType.Items.Add(new EnumWrapper<CableType>(CableType.Bone));
          this.comboBoxCableType.Items.Add(new EnumWrapper<CableType>(CableType.Headset));
          this.comboBoxCableType.SelectedIndex = 0;
          break;
        case CableType.Bone:
          ShowHideCableTypeControls(true);
          this.comboBoxCableType.Items.Add(new EnumWrapper<CableType>(CableType.Bone));
          this.comboBoxCableType.Items.Add(new EnumWrapper<CableType>(CableType.Headset));
          this.comboBoxCableType.SelectedIndex = 0;
          break;
        case CableType.Headset:
          ShowHideCableTypeControls(true);
          this.comboBoxCableType.Items.Add(new EnumWrapper<CableType>(CableType.Bone));
          this.comboBoxCableType.Items.Add(new EnumWrapper<CableType>(CableType.Headset));
          this.comboBoxCableType.SelectedIndex = 1;
          break;
        default:
          ShowHideCableTypeControls(false);
          break;
      }

      // Runs after the enabled states set by the status handler, so the cable type has the final
      // say over whether the contra and headset lists are enabled.
      SetCableTypeControls(cableType);
    }

    private void ShowHideCableTypeControls(bool show)
    {
      this.labelCableType.Visible = show;
      this.comboBoxCableType.Visible = show;
      this.buttonProgramCableType.Visible = show;
    }

    private void SetCableTypeControls(CableType cableType)
    {
      switch (cableType)
      {
        case CableType.Disconnected:
        case CableType.ProbeOnly:
          this.comboBoxContra.Enabled = false;
          this.comboBoxStereoHeadset.Enabled = false;
          break;
        case CableType.Bone:
          this.comboBoxContra.Enabled = true;
          this.comboBoxStereoHeadset.Enabled = false;
          break;
        case CableType.Headset:
          this.comboBoxContra.Enabled = false;
          this.comboBoxStereoHeadset.Enabled = true;
          break;
        default:
          this.comboBoxContra.Enabled = true;
          this.comboBoxStereoHeadset.Enabled = true;
          break;
      }
    }

    public void Deactivate()
    {
      probeShoulderBoxStatus.ProbeShoulderBoxStatusChanged -= Setup_ProbeShoulderBoxStatusChanged;
    }

    public Control Ui
    {
      get { return this; }
    }

    public event ValuesChangedDelegate ValuesChanged;

    public override string ToString()
    {
      return "Transducer Setup";
    }

    private void comboBoxProbe_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The index argument picks the branch in ComboBoxChanged: 0 is the probe, 1 contra and 2
      // stereo headset.
      ComboBoxChanged(this.comboBoxProbe.SelectedItem, 0);
    }

    private void comboBoxContra1_SelectedIndexChanged(object sender, EventArgs e)
    {
      ComboBoxChanged(this.comboBoxContra.SelectedItem, 1);
    }

    private void comboBoxStereoHeadset_SelectedIndexChanged(object sender, EventArgs e)
    {
      ComboBoxChanged(this.comboBoxStereoHeadset.SelectedItem, 2);
    }

    /// <summary>
    /// Probe selections also set the Pressure output, and headset selections also set the masking
    /// headset, so paired outputs stay equal. Apply runs before listeners are told through
    /// ValuesChanged.
    /// </summary>
    private void ComboBoxChanged(object selected, int index)
    {
      if (initialization) return;

      EnumWrapper<TransducerType> tuple = selected as EnumWrapper<TransducerType>;
      if (tuple == null)
        return;

      TransducerType value = tuple.Value;
      switch (index)
      {
        case 0:
          setup[OutputTransducer.Pressure] = value;
          setup[OutputTransducer.Probe] = value;
          break;
        case 1:
          setup[OutputTransducer.ContraEar] = value;
          break;
        case 2:
          setup[OutputTransducer.StereoHeadset] = value;
          setup[OutputTransducer.MaskingHeadset] = value;
          break;
        default:
          throw new NotSupportedException();
      }

      setup.Apply();
      if (ValuesChanged != null)
        ValuesChanged();
    }

    private void buttonProgramCableType_Click(object sender, EventArgs e)
    {
      // Any answer other than Yes leaves the cable type unprogrammed.
      DialogResult change = MessageBox.Show(Resources.ConfirmCableTypeChange, Resources.ConfirmChange, MessageBoxButtons.YesNo);
      if (change != DialogResult.Yes)
        return;

      CableType cableType = (CableType)(EnumWrapper<CableType>)this.comboBoxCableType.SelectedItem;

      // The type passed to ProgramCableType is the first non-None value from contra, then stereo
      // headset, then Probe. For example, contra None and headset set to a type gives that headset
      // type. A missing (null) selection is skipped.
      TransducerType contraEar = TransducerType.None;
      CheckTransducerType(this.comboBoxContra.GetSelectedEnumWrapperItem<TransducerType>(), ref contraEar);
      CheckTransducerType(this.comboBoxStereoHeadset.GetSelectedEnumWrapperItem<TransducerType>(), ref contraEar);
      CheckTransducerType(TransducerType.Probe, ref contraEar); //always pure tone for probe

      setup.ProgramCableType(cableType, contraEar);

      // Reloads the page from the hardware so the lists and cable controls reflect the newly
      // programmed cable type.
      Setup_ProbeShoulderBoxStatusChanged(probeShoulderBoxStatus.ProbeStatusOn, probeShoulderBoxStatus.ShoulderBoxStatusOn);
    }

    /// <summary>
    /// Only replaces the value while it is still None, so earlier non-None choices win.
    /// </summary>
    private static void CheckTransducerType(TransducerType? selected, ref TransducerType transducerType)
    {
      if (transducerType == TransducerType.None && selected.HasValue)
        transducerType = selected.Value;      
    }

    private void comboBoxCableType_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Picking a cable type here only changes which transducer lists are enabled; the hardware is
      // written only by the program button.
      SetCableTypeControls((CableType)(EnumWrapper<CableType>)this.comboBoxCableType.SelectedItem);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Layout comes from the resource file; the SelectedIndexChanged and Click handlers that drive
    /// this page are wired here.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransducerSetup));
      this.instructionsControl1 = new ZenveNo.UI.CalibrationUi.InstructionsControl();
      this.labelTransducerName = new ZenveNo.UI.Label();
      this.comboBoxProbe = new ZenveNo.UI.ComboBox();
      this.comboBoxContra = new ZenveNo.UI.ComboBox();
      this.label1 = new ZenveNo.UI.Label();
      this.comboBoxStereoHeadset = new ZenveNo.UI.ComboBox();
      this.label3 = new ZenveNo.UI.Label();
      this.labelCableType = new ZenveNo.UI.Label();
      this.comboBoxCableType = new ZenveNo.UI.ComboBox();
      this.buttonProgramCableType = new ZenveNo.UI.Button();
      this.SuspendLayout();

      resources.ApplyResources(this.instructionsControl1, "instructionsControl1");
      this.instructionsControl1.BackColor = System.Drawing.Color.Transparent;
      this.instructionsControl1.MinimumSize = new System.Drawing.Size(394, 205);
      this.instructionsControl1.Name = "instructionsControl1";

      resources.ApplyResources(this.labelTransducerName, "labelTransducerName");
      this.labelTransducerName.Name = "labelTransducerName";
      this.labelTransducerName.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;

      this.comboBoxProbe.BackColor = System.Drawing.SystemColors.Control;
      this.comboBoxProbe.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      resources.ApplyResources(this.comboBoxProbe, "comboBoxProbe");
      this.comboBoxProbe.FormattingEnabled = true;
      this.comboBoxProbe.Name = "comboBoxProbe";
      this.comboBoxProbe.SelectedIndexChanged += new System.EventHandler(this.comboBoxProbe_SelectedIndexChanged);

      this.comboBoxContra.BackColor = System.Drawing.SystemColors.Control;
      this.comboBoxContra.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      resources.ApplyResources(this.comboBoxContra, "comboBoxContra");
      this.comboBoxContra.FormattingEnabled = true;
      this.comboBoxContra.Name = "comboBoxContra";
      this.comboBoxContra.SelectedIndexChanged += new System.EventHandler(this.comboBoxContra1_SelectedIndexChanged);

      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;

      this.comboBoxStereoHeadset.BackColor = System.Drawing.SystemColors.Control;
      this.comboBoxStereoHeadset.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      resources.ApplyResources(this.comboBoxStereoHeadset, "comboBoxStereoHeadset");
      this.comboBoxStereoHeadset.FormattingEnabled = true;
      this.comboBoxStereoHeadset.Name = "comboBoxStereoHeadset";
      this.comboBoxStereoHeadset.SelectedIndexChanged += new System.EventHandler(this.comboBoxStereoHeadset_SelectedIndexChanged);

      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;

      resources.ApplyResources(this.labelCableType, "labelCableType");
      this.labelCableType.Name = "labelCableType";
      this.labelCableType.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;

      this.comboBoxCableType.BackColor = System.Drawing.SystemColors.Control;
      this.comboBoxCableType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      resources.ApplyResources(this.comboBoxCableType, "comboBoxCableType");
      this.comboBoxCableType.FormattingEnabled = true;
      this.comboBoxCableType.Name = "comboBoxCableType";
      this.comboBoxCableType.SelectedIndexChanged += new System.EventHandler(this.comboBoxCableType_SelectedIndexChanged);

      this.buttonProgramCableType.ImageTransparentColor = System.Drawing.Color.Empty;
      resources.ApplyResources(this.buttonProgramCableType, "buttonProgramCableType");
      this.buttonProgramCableType.Name = "buttonProgramCableType";
      this.buttonProgramCableType.Click += new System.EventHandler(this.buttonProgramCableType_Click);

      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Teal;
      this.Controls.Add(this.buttonProgramCableType);
      this.Controls.Add(this.labelCableType);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.comboBoxCableType);
      this.Controls.Add(this.comboBoxStereoHeadset);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.comboBoxContra);
      this.Controls.Add(this.labelTransducerName);
      this.Controls.Add(this.comboBoxProbe);
      this.Controls.Add(this.instructionsControl1);
      this.Name = "TransducerSetup";
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
