/*
 * Provides a WinForms panel that connects to calibration hardware and switches it into calibration
 * mode. It shows hardware and firmware versions and calibration dates, and lets the user write,
 * reload, import and export calibration values. Activate gets the calibration manager, calibration
 * information and local settings interfaces from the hardware. On the first activation it asks for
 * a password if one is stored, then runs the connect handler. A successful connect enables the
 * controls through SetConnectionActive, which also fills the version labels via ReadValues, and a
 * lost connection disables them again on the UI thread.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ZenveNo.CommonTools.VersionTools;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Auxiliary;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using ZenveNo.GeneralHardware.HardwareCalibration;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.StandardCommunication;
using ZenveNo.UI.CalibrationUi;
using ZALNERO.Titan.Common.TitanHardware;

namespace ZALNERO.Titan.CalibrationTitan
{
	using Common = ZenveNo;
	using XmlTools = ZenveNo.XmlTools;

	public class MainControl : UserControlBase, ICalibrationControl
	{
		#region Construction

		public MainControl()
		{
			InitializeComponent();

			// The designer texts are kept as format templates with placeholders. Every later label
			// update formats from these copies, so a label can be refilled many times without
			// losing its placeholders.
			hardwareVersionString = labelHardwareVersion.Text;
			firmwareVersionString = labelFirmwareVersion.Text;
			lastCalibrationDateText = labelLastCalibrationDate.Text;
			nextCalibrationDateText = labelNextCalibrationDate.Text;
		}

		#endregion

		#region Details

		/// <summary>
		/// Write-only. It has to be set before Activate, because the connect handler and Save both
		/// use mainForm. Each assignment adds another LeaveCalibrationMode subscription.
		/// </summary>
		internal MainForm MainForm
		{
			set
			{
				mainForm = value;

				mainForm.LeaveCalibrationMode += new MainForm.LeaveCalibrationModeDelegate(mainForm_LeaveCalibrationMode);
			}
		}

		/// <summary>
		/// Switches the device out of calibration mode when the main form leaves it. A
		/// DspNotBootedException is swallowed so that leaving never throws here.
		/// </summary>
		private void mainForm_LeaveCalibrationMode()
		{
			try
			{
				calibrationManager.SetCalibrationMode(false);
			}
			catch (DspNotBootedException)
			{
			}
		}

		#endregion

		#region ICalibrationControl Members

		public void Activate(IGeneralHardware hardware)
		{
			// Detaches from the previously held hardware before replacing it, so that object no
			// longer calls back into this control.
			if (this.hardware != null)
			{
				this.hardware.ConnectionLost -= hardware_ConnectionLost;
			}

			this.hardware = hardware;
			calibrationManager = hardware.GetInterface<ICalibrationManager>();
			calibrationInformation = hardware.GetInterface<ICalibrationInformation>();
			localSettings = hardware.GetInterface<ILocalSettings>();

			// Only the first activation checks the password and tries to connect. Later
			// activations only rebind the interfaces and the ConnectionLost handler.
			if (first)
			{
				if (localSettings != null)
				{
					var pw = XmlTools.XmlHelper.SelectSingleNode(localSettings.Root, "Calibration/Password");
					// A missing Password node and the stored value "0" both mean no password, so
					// the prompt is skipped in either case.
					passwordCode = pw == null ? "0" : pw.InnerText;

					if (passwordCode != "0")
					{
						var pf = new PromptPasswordForm(passwordCode);

						if (pf.ShowDialog() == DialogResult.Cancel)
						{
							// Cancelling throws out of Activate before first is cleared and before
							// ConnectionLost is subscribed, so the next activation prompts again.
							throw new OperationCanceledException();
						}
					}
				}

				// The click handler ignores its arguments, so calling it directly with nulls runs
				// the full connect flow.
				buttonConnect_Click(null, null);

				first = false;
			}

			this.hardware.ConnectionLost += hardware_ConnectionLost;

			buttonConnect.Select();
		}

		/// <summary>
		/// Only drops the hardware reference. The interface fields and the ConnectionLost
		/// subscription stay as they are.
		/// </summary>
		public void Deactivate()
		{
			hardware = null;
		}

		public Control Ui
		{
			get
			{
				return this;
			}
		}

		public event ValuesChangedDelegate ValuesChanged;

		/// <summary>
		/// A Retry calls Save again, which shows a fresh splash and repeats the write until it
		/// succeeds or the user cancels. Cancel returns false. Exception types other than
		/// IOException propagate to the caller.
		/// </summary>
		public bool Save()
		{
			var splash = new ZenveNo.UI.Splash(mainForm, ZenveNo.UI.CalibrationUi.Properties.Resources.SavingCalibration);

			splash.Show();

			try
			{
				calibrationManager.Save();
			}
			catch (IOException)
			{
				var builder = new StringBuilder(Properties.Resources.ErrorSavingFailed);
				var errorCodes = calibrationManager.ErrorCodeSave;

				// Each set flag adds one line to the message. For example, with Probe and Cable
				// set, the probe and cable texts are appended in that order.
				if ((errorCodes & ErrorCodeSave.Probe) > 0)
				{
					builder.AppendLine(Properties.Resources.ErrorCodeSave_Probe);
				}

				if ((errorCodes & ErrorCodeSave.ShoulderBox) > 0)
				{
					builder.AppendLine(Properties.Resources.ErrorCodeSave_ShoulderBox);
				}

				if ((errorCodes & ErrorCodeSave.Cable) > 0)
				{
					builder.AppendLine(Properties.Resources.ErrorCodeSave_Cable);
				}

				// The splash is closed first so it is gone before the modal message box opens.
				splash.Close();

				var r = ZenveNo.UI.MessageBox.Show(builder.ToString(), Properties.Resources.ErrorSaving, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);

				if (r == DialogResult.Retry)
				{
					return Save();
				}

				return false;
			}

			splash.Close();

			ZenveNo.UI.MessageBox.Show(ZenveNo.UI.CalibrationUi.Properties.Resources.ValuesWrittenSuccessfully, ZenveNo.UI.CalibrationUi.Properties.Resources.OperationSucceeded);

			return true;
		}

		/// <summary>
		/// Only a CommandFailedException is turned into a message and a false result; any other
		/// exception propagates.
		/// </summary>
		public bool Reload()
		{
			try
			{
				calibrationManager.Reload();
			}
			catch(CommandFailedException)
			{
				ZenveNo.UI.MessageBox.Show(Properties.Resources.ErrorReloadMessage, Properties.Resources.ErrorReloadHeading);

				return false;
			}

			return true;
		}

		public override string ToString()
		{
			return "Main";
		}

		#endregion

		/// <summary>
		/// A timeout or command failure during Connect(0) counts as not connected. After a connect,
		/// calibration mode is switched on and the date labels are filled. If that step fails with
		/// a DSP boot error or a timeout, the handler disconnects, ignoring errors from Disconnect
		/// itself, and treats the result as not connected. Either way, SetConnectionActive receives
		/// the final state.
		/// </summary>
		private void buttonConnect_Click(object sender, EventArgs e)
		{
			bool connected;

			try
			{
				connected = hardware.Connect(0);
			}
			catch (TimeoutException)
			{
				ZenveNo.UI.MessageBox.Show("While trying to connect to the titan a timeout oucured.");

				connected = false;
			}
			catch (CommandFailedException te)
			{
				ZenveNo.UI.MessageBox.Show(ErrorCodeTranslator.Translate(te.ErrorCode));

				connected = false;
			}


			if (connected)
			{
				mainForm.ConnectionEstablished();
				try
				{
					calibrationManager.SetCalibrationMode(true);

					// The next-date label is only filled here; ReadValues refreshes the last date
					// but not this one.
					labelLastCalibrationDate.Text = string.Format(lastCalibrationDateText, calibrationInformation.LastCalibrationDate.Date.ToLongDateString());
					labelNextCalibrationDate.Text = string.Format(nextCalibrationDateText, calibrationInformation.NextCalibrationDate.Date.ToLongDateString());
				}
				catch (DspNotBootedException)
				{
					try
					{
						hardware.Disconnect();
					}
					catch (DspNotBootedException)
					{
					}

					ZenveNo.UI.MessageBox.Show(
						"The DSP in the Titan did not boot in calibration mode try to upload new firmware an connect again.");

					connected = false;
				}
				catch (TimeoutException)
				{
					try
					{
						hardware.Disconnect();
					}
					catch (DspNotBootedException)
					{
					}
					catch (TimeoutException)
					{
					}

					ZenveNo.UI.MessageBox.Show("While trying to boot the titan in calibration mode a time out oucured.");

					connected = false;
				}

				if (connected)
				{
					var versionInformation = hardware.GetInterface<IHardwareSetup>();
					versionInformation.Load();

					// When IVersionInfo is available, ReadValues overwrites these two labels right
					// afterwards through SetConnectionActive.
					labelHardwareVersion.Text = string.Format(hardwareVersionString, versionInformation["HardwareVersion"]);
					labelFirmwareVersion.Text = string.Format(firmwareVersionString, versionInformation["FirmwareVersion"]);
				}
				else
				{
					mainForm.ConnectionLost();
				}
			}
			else
			{
				mainForm.ConnectionLost();
			}

			SetConnectionActive(connected);
		}

		/// <summary>
		/// The connect button is enabled exactly when the other actions are disabled. ReadValues
		/// runs only when the panel becomes active.
		/// </summary>
		private void SetConnectionActive(bool active)
		{
			groupBoxVersions.Enabled = active;
			groupBoxCalibrationInformation.Enabled = active;
			buttonWriteHw.Enabled = active;
			buttonReadHw.Enabled = active;
			buttonImport.Enabled = active;
			buttonSave.Enabled = active;
			buttonConnect.Enabled = !active;

			if (active)
			{
				ReadValues();
			}
		}

		/// <summary>
		/// ConnectionLost may be raised off the UI thread. BeginInvoke re-enters this method on the
		/// UI thread, where InvokeRequired is false, and the controls are then disabled there.
		/// </summary>
		private void hardware_ConnectionLost()
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ConnectionLostDelegate(hardware_ConnectionLost));
			}
			else
			{
				SetConnectionActive(false);
			}
		}

		/// <summary>
		/// Both radio buttons share this handler, and the type comes from which button is checked,
		/// not from sender.
		/// </summary>
		private void HardwareTypeChanged(object sender, EventArgs e)
		{
			if (radioButtonTitanHardware.Checked)
			{
				mainForm.ChangeHardwareType(HardwareType.Titan);
			}
			else if (radioButtonSimulatedHardware.Checked)
			{
				mainForm.ChangeHardwareType(HardwareType.Simulation);
			}
		}

		private void MainControl_Load(object sender, EventArgs e)
		{
			var version = Assembly.GetExecutingAssembly().GetName().Version;
			var buildDate = version.GetDatetimeFromVersion();

			labelApplicationVersion.Text = version.ToString(4);

			var toolTip = new ZenveNo.UI.ToolTip
			{
				AutoPopDelay = 5000
			};

			// The "D" specifier formats the build date as a long date.
			var msg = $"Build date: {buildDate:D}";
			toolTip.SetToolTip(labelApplicationVersion, msg);
			toolTip.SetToolTip(labelApplicationVersionTitle, msg);
		}

		/// <summary>
		/// The main form is told about saved values only when Save returned true.
		/// </summary>
		private void buttonWriteHw_Click(object sender, EventArgs e)
		{
			if (Save())
			{
				mainForm.ValuesSaved();
			}
		}

		private void buttonReadHw_Click(object sender, EventArgs e)
		{
			// The labels are re-read only if the reload succeeded and the hardware still reports a
			// connection.
			if (Reload() && hardware.Connected)
			{
				ReadValues();

				ZenveNo.UI.MessageBox.Show(ZenveNo.UI.CalibrationUi.Properties.Resources.ValuesReadSuccessfully,
					ZenveNo.UI.CalibrationUi.Properties.Resources.OperationSucceeded);
			}
		}

		private void buttonImport_Click(object sender, EventArgs e)
		{
			var calFileSelector = new OpenFileDialog
			{
				Filter = "Calibration files (*.cal)|*.cal|All files (*.*)|*.*",
				CheckFileExists = true,
				DefaultExt = "cal",
				Multiselect = false
			};

			// Any exception while importing produces the same invalid-format message.
			if (calFileSelector.ShowDialog() == DialogResult.OK)
			{
				try
				{
					ICalibrationData calibrationData = hardware.GetInterface<ICalibrationData>();
					calibrationData.SetAllCalibrationData(calFileSelector.FileName);
				}
				catch(Exception)
				{
					ZenveNo.UI.MessageBox.Show(ZenveNo.UI.CalibrationUi.Properties.Resources.InvalidFileFormat,
						ZenveNo.UI.CalibrationUi.Properties.Resources.InvalidFileFormatHeader);
				}
			}
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			var calFileSave = new SaveFileDialog
			{
				Filter = "Calibration files (*.cal)|*.cal|All files (*.*)|*.*",
				DefaultExt = "cal",
				OverwritePrompt = true
			};

			if (calFileSave.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			ICalibrationData calibrationData = hardware.GetInterface<ICalibrationData>();
			calibrationData.GetAllCalibrationData(calFileSave.FileName);
		}

		/// <summary>
		/// An empty new password is stored as "0", the value Activate treats as no password. Any
		/// other entry is stored as its PromptPasswordForm.PasswordCode. passwordCode is updated
		/// after the save, so the next dialog gets the current code.
		/// </summary>
		private void buttonChangePassword_Click(object sender, EventArgs e)
		{
			var pw = new NewPasswordForm(passwordCode);

			if (pw.ShowDialog() == DialogResult.OK)
			{
				var ns = pw.NewPassword;
				var elm = XmlTools.XmlHelper.AutoGetElement(localSettings.Root, "Calibration/Password");
				elm.InnerText = ns == "" ? "0" : PromptPasswordForm.PasswordCode(ns);
				localSettings.Save();
				passwordCode = elm.InnerText;
			}
		}

		/// <summary>
		/// Comparing first keeps ValuesChanged from firing when the value did not actually change.
		/// </summary>
		private void dateTimePickerNextCalibrationDate_ValueChanged(object sender, EventArgs e)
		{
			var value = dateTimePickerNextCalibrationDate.Value;

			if (value != calibrationInformation.NextCalibrationDate)
			{
				calibrationInformation.NextCalibrationDate = dateTimePickerNextCalibrationDate.Value;

				if (ValuesChanged != null)
				{
					ValuesChanged();
				}
			}
		}

		/// <summary>
		/// Every keystroke writes the whole text to the calibration information and raises
		/// ValuesChanged.
		/// </summary>
		private void textBoxContact_TextChanged(object sender, EventArgs e)
		{
			var value = textBoxContact.Text;

			if (value != calibrationInformation.CalibrationContact)
			{
				calibrationInformation.CalibrationContact = textBoxContact.Text;

				if (ValuesChanged != null)
				{
					ValuesChanged();
				}
			}
		}

		private void ReadValues()
		{
			var hardwareVersion = hardware.GetInterface<IVersionInfo>();

			if (hardwareVersion != null)
			{
				// The custom format pads the second part to two digits and the third to four, so
				// parts 3, 2 and 15 become 3.02.0015.
				string version = hardwareVersion.HardwareVersion.FormatVersion("{0:#}.{1:00}.{2:0000}");

				// The product name is passed as a second argument, which a template containing
				// only {0} ignores.
				labelHardwareVersion.Text = string.Format(hardwareVersionString, version, hardware.ProductName);

				version = hardwareVersion.FirmwareVersion.FormatVersion("{0:#}.{1:00}.{2:0000}.{3:0000}");

				labelFirmwareVersion.Text = string.Format(firmwareVersionString, version);
			}

			if (calibrationInformation != null)
			{
				labelLastCalibrationDate.Text =
					string.Format(lastCalibrationDateText, calibrationInformation.LastCalibrationDate.ToLongDateString());
			}
		}

		#region Fields
		private MainForm mainForm;
		private IGeneralHardware hardware;
		private ICalibrationInformation calibrationInformation;
		private ICalibrationManager calibrationManager;
		/// <summary>
		/// Set to false only after a first activation that was not cancelled.
		/// </summary>
		private bool first = true;
		private readonly string hardwareVersionString;
		private readonly string firmwareVersionString;
		private readonly string lastCalibrationDateText;
		private readonly string nextCalibrationDateText;
		private ILocalSettings localSettings;
		/// <summary>
		/// "0" means no password is set.
		/// </summary>
		private string passwordCode = "0";

		#endregion 

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainControl));
			this.buttonConnect = new ZenveNo.UI.Button();
			this.buttonWriteHw = new ZenveNo.UI.Button();
			this.buttonReadHw = new ZenveNo.UI.Button();
			this.buttonImport = new ZenveNo.UI.Button();
			this.buttonSave = new ZenveNo.UI.Button();
			this.buttonChangePassword = new ZenveNo.UI.Button();
			this.labelApplicationVersionTitle = new ZenveNo.UI.Label();
			this.groupBoxVersions = new ZenveNo.UI.GroupBox();
			this.labelApplicationVersion = new ZenveNo.UI.Label();
			this.labelFirmwareVersion = new ZenveNo.UI.Label();
			this.labelHardwareVersion = new ZenveNo.UI.Label();
			this.groupBoxCalibrationInformation = new ZenveNo.UI.GroupBox();
			this.dateTimePickerNextCalibrationDate = new ZenveNo.UI.DateTimePicker();
			this.textBoxContact = new ZenveNo.UI.TextBox();
			this.label3 = new ZenveNo.UI.Label();
			this.labelNextCalibrationDate = new ZenveNo.UI.Label();
			this.labelLastCalibrationDate = new ZenveNo.UI.Label();
			this.groupBox3 = new ZenveNo.UI.GroupBox();
			this.groupBoxHardwareType = new ZenveNo.UI.GroupBox();
			this.radioButtonSimulatedHardware = new ZenveNo.UI.RadioButton();
			this.radioButtonTitanHardware = new ZenveNo.UI.RadioButton();
			this.groupBoxVersions.SuspendLayout();
			this.groupBoxCalibrationInformation.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBoxHardwareType.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonConnect
			// 
			resources.ApplyResources(this.buttonConnect, "buttonConnect");
			this.buttonConnect.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonConnect.Name = "buttonConnect";
			this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
			// 
			// buttonWriteHw
			// 
			resources.ApplyResources(this.buttonWriteHw, "buttonWriteHw");
			this.buttonWriteHw.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonWriteHw.Name = "buttonWriteHw";
			this.buttonWriteHw.Click += new System.EventHandler(this.buttonWriteHw_Click);
			// 
			// buttonReadHw
			// 
			resources.ApplyResources(this.buttonReadHw, "buttonReadHw");
			this.buttonReadHw.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonReadHw.Name = "buttonReadHw";
			this.buttonReadHw.Click += new System.EventHandler(this.buttonReadHw_Click);
			// 
			// buttonImport
			// 
			resources.ApplyResources(this.buttonImport, "buttonImport");
			this.buttonImport.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonImport.Name = "buttonImport";
			this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
			// 
			// buttonSave
			// 
			resources.ApplyResources(this.buttonSave, "buttonSave");
			this.buttonSave.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonChangePassword
			// 
			resources.ApplyResources(this.buttonChangePassword, "buttonChangePassword");
			this.buttonChangePassword.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonChangePassword.Name = "buttonChangePassword";
			this.buttonChangePassword.Click += new System.EventHandler(this.buttonChangePassword_Click);
			// 
			// labelApplicationVersionTitle
			// 
			this.labelApplicationVersionTitle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.labelApplicationVersionTitle.BorderWidth = 1F;
			resources.ApplyResources(this.labelApplicationVersionTitle, "labelApplicationVersionTitle");
			this.labelApplicationVersionTitle.Name = "labelApplicationVersionTitle";
			this.labelApplicationVersionTitle.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// groupBoxVersions
			// 
			this.groupBoxVersions.CaptionFormat = ZenveNo.UI.Wrap.None;
			this.groupBoxVersions.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBoxVersions.Controls.Add(this.labelApplicationVersion);
			this.groupBoxVersions.Controls.Add(this.labelFirmwareVersion);
			this.groupBoxVersions.Controls.Add(this.labelApplicationVersionTitle);
			this.groupBoxVersions.Controls.Add(this.labelHardwareVersion);
			resources.ApplyResources(this.groupBoxVersions, "groupBoxVersions");
			this.groupBoxVersions.MakeRoomForImage = false;
			this.groupBoxVersions.Name = "groupBoxVersions";
			this.groupBoxVersions.TabStop = false;
			// 
			// labelApplicationVersion
			// 
			this.labelApplicationVersion.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.labelApplicationVersion.BorderWidth = 1F;
			resources.ApplyResources(this.labelApplicationVersion, "labelApplicationVersion");
			this.labelApplicationVersion.Name = "labelApplicationVersion";
			this.labelApplicationVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelFirmwareVersion
			// 
			this.labelFirmwareVersion.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.labelFirmwareVersion.BorderWidth = 1F;
			resources.ApplyResources(this.labelFirmwareVersion, "labelFirmwareVersion");
			this.labelFirmwareVersion.Name = "labelFirmwareVersion";
			this.labelFirmwareVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelHardwareVersion
			// 
			this.labelHardwareVersion.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.labelHardwareVersion.BorderWidth = 1F;
			resources.ApplyResources(this.labelHardwareVersion, "labelHardwareVersion");
			this.labelHardwareVersion.Name = "labelHardwareVersion";
			this.labelHardwareVersion.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// groupBoxCalibrationInformation
			// 
			this.groupBoxCalibrationInformation.CaptionFormat = ZenveNo.UI.Wrap.None;
			this.groupBoxCalibrationInformation.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBoxCalibrationInformation.Controls.Add(this.dateTimePickerNextCalibrationDate);
			this.groupBoxCalibrationInformation.Controls.Add(this.textBoxContact);
			this.groupBoxCalibrationInformation.Controls.Add(this.label3);
			this.groupBoxCalibrationInformation.Controls.Add(this.labelNextCalibrationDate);
			this.groupBoxCalibrationInformation.Controls.Add(this.labelLastCalibrationDate);
			resources.ApplyResources(this.groupBoxCalibrationInformation, "groupBoxCalibrationInformation");
			this.groupBoxCalibrationInformation.MakeRoomForImage = false;
			this.groupBoxCalibrationInformation.Name = "groupBoxCalibrationInformation";
			this.groupBoxCalibrationInformation.TabStop = false;
			// 
			// dateTimePickerNextCalibrationDate
			// 
			resources.ApplyResources(this.dateTimePickerNextCalibrationDate, "dateTimePickerNextCalibrationDate");
			this.dateTimePickerNextCalibrationDate.CalendarForeColor = System.Drawing.Color.Black;
			this.dateTimePickerNextCalibrationDate.CalendarTitleBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(98)))), ((int)(((byte)(109)))));
			this.dateTimePickerNextCalibrationDate.CalendarTitleForeColor = System.Drawing.Color.White;
			this.dateTimePickerNextCalibrationDate.CalendarTrailingForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(134)))), ((int)(((byte)(180)))), ((int)(((byte)(186)))));
			this.dateTimePickerNextCalibrationDate.Name = "dateTimePickerNextCalibrationDate";
			this.dateTimePickerNextCalibrationDate.ValueChanged += new System.EventHandler(this.dateTimePickerNextCalibrationDate_ValueChanged);
			// 
			// textBoxContact
			// 
			this.textBoxContact.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
			this.textBoxContact.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
			this.textBoxContact.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			resources.ApplyResources(this.textBoxContact, "textBoxContact");
			this.textBoxContact.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBoxContact.Name = "textBoxContact";
			this.textBoxContact.TextBackColor = System.Drawing.SystemColors.Window;
			this.textBoxContact.TextChanged += new System.EventHandler(this.textBoxContact_TextChanged);
			// 
			// label3
			// 
			this.label3.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.label3.BorderWidth = 1F;
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelNextCalibrationDate
			// 
			this.labelNextCalibrationDate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.labelNextCalibrationDate.BorderWidth = 1F;
			resources.ApplyResources(this.labelNextCalibrationDate, "labelNextCalibrationDate");
			this.labelNextCalibrationDate.Name = "labelNextCalibrationDate";
			this.labelNextCalibrationDate.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelLastCalibrationDate
			// 
			this.labelLastCalibrationDate.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.labelLastCalibrationDate.BorderWidth = 1F;
			resources.ApplyResources(this.labelLastCalibrationDate, "labelLastCalibrationDate");
			this.labelLastCalibrationDate.Name = "labelLastCalibrationDate";
			this.labelLastCalibrationDate.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// groupBox3
			// 
			this.groupBox3.CaptionFormat = ZenveNo.UI.Wrap.None;
			this.groupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBox3.Controls.Add(this.buttonConnect);
			this.groupBox3.Controls.Add(this.buttonWriteHw);
			this.groupBox3.Controls.Add(this.buttonReadHw);
			this.groupBox3.Controls.Add(this.buttonImport);
			this.groupBox3.Controls.Add(this.buttonSave);
			this.groupBox3.Controls.Add(this.buttonChangePassword);
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.MakeRoomForImage = false;
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// groupBoxHardwareType
			// 
			this.groupBoxHardwareType.CaptionFormat = ZenveNo.UI.Wrap.None;
			this.groupBoxHardwareType.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBoxHardwareType.Controls.Add(this.radioButtonSimulatedHardware);
			this.groupBoxHardwareType.Controls.Add(this.radioButtonTitanHardware);
			this.groupBoxHardwareType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			resources.ApplyResources(this.groupBoxHardwareType, "groupBoxHardwareType");
			this.groupBoxHardwareType.MakeRoomForImage = false;
			this.groupBoxHardwareType.Name = "groupBoxHardwareType";
			this.groupBoxHardwareType.TabStop = false;
			// 
			// radioButtonSimulatedHardware
			// 
			resources.ApplyResources(this.radioButtonSimulatedHardware, "radioButtonSimulatedHardware");
			this.radioButtonSimulatedHardware.ForeColor = System.Drawing.Color.White;
			this.radioButtonSimulatedHardware.Name = "radioButtonSimulatedHardware";
			this.radioButtonSimulatedHardware.UseVisualStyleBackColor = true;
			this.radioButtonSimulatedHardware.CheckedChanged += new System.EventHandler(this.HardwareTypeChanged);
			// 
			// radioButtonTitanHardware
			// 
			this.radioButtonTitanHardware.Checked = true;
			resources.ApplyResources(this.radioButtonTitanHardware, "radioButtonTitanHardware");
			this.radioButtonTitanHardware.ForeColor = System.Drawing.Color.White;
			this.radioButtonTitanHardware.Name = "radioButtonTitanHardware";
			this.radioButtonTitanHardware.TabStop = true;
			this.radioButtonTitanHardware.UseVisualStyleBackColor = true;
			this.radioButtonTitanHardware.CheckedChanged += new System.EventHandler(this.HardwareTypeChanged);
			// 
			// MainControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.groupBoxHardwareType);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBoxCalibrationInformation);
			this.Controls.Add(this.groupBoxVersions);
			this.Name = "MainControl";
			resources.ApplyResources(this, "$this");
			this.Load += new System.EventHandler(this.MainControl_Load);
			this.groupBoxVersions.ResumeLayout(false);
			this.groupBoxVersions.PerformLayout();
			this.groupBoxCalibrationInformation.ResumeLayout(false);
			this.groupBoxCalibrationInformation.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBoxHardwareType.ResumeLayout(false);
			this.groupBoxHardwareType.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
		private System.ComponentModel.IContainer components;
		private ZenveNo.UI.Button buttonConnect;
		private ZenveNo.UI.Button buttonWriteHw;
		private ZenveNo.UI.Button buttonReadHw;
		private ZenveNo.UI.Button buttonImport;
		private ZenveNo.UI.Button buttonSave;
		private ZenveNo.UI.Button buttonChangePassword;
		private ZenveNo.UI.Label labelApplicationVersionTitle;
		private ZenveNo.UI.GroupBox groupBoxVersions;
		private ZenveNo.UI.Label labelFirmwareVersion;
		private ZenveNo.UI.Label labelHardwareVersion;
		private ZenveNo.UI.GroupBox groupBoxCalibrationInformation;
		private ZenveNo.UI.Label label3;
		private ZenveNo.UI.Label labelNextCalibrationDate;
		private ZenveNo.UI.Label labelLastCalibrationDate;
		private ZenveNo.UI.TextBox textBoxContact;
		private ZenveNo.UI.GroupBox groupBox3;
		private ZenveNo.UI.Label labelApplicationVersion;
		private ZenveNo.UI.GroupBox groupBoxHardwareType;
		private ZenveNo.UI.RadioButton radioButtonSimulatedHardware;
		private ZenveNo.UI.RadioButton radioButtonTitanHardware;
		private ZenveNo.UI.DateTimePicker dateTimePickerNextCalibrationDate;
	}
}
