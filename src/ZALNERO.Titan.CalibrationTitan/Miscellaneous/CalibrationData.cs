/*
 * Provides a panel that moves calibration data between files and the device for the mainboard,
 * shoulder box, probe and preamp transducer. Each Get handler asks for a target file and has the
 * device interface write that part's data into it. Each Set handler asks for an existing file,
 * loads it into the device and then raises ValuesChanged. GetFileName shows the dialog and returns
 * null on cancel, so a cancelled dialog never reaches the device.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using ZenveNo.UI.CalibrationUi;

namespace ZALNERO.Titan.CalibrationTitan.Miscellaneous
{
	/// <summary>
	/// Summary description for CalibrationData.
	/// </summary>
	public class CalibrationData : CalibrationControl, ICalibrationControl
	{
		/// <summary>
		/// Obtained from the hardware in Activate and shared by all eight handlers.
		/// </summary>
		private ICalibrationData calibrationData;
		private System.ComponentModel.IContainer components;

		#region ICalibrationControl Members

		public CalibrationData()
		{
			InitializeComponent();
		}

		public void Activate(IGeneralHardware hardware)
		{
			// Every Get and Set handler dereferences this field, so Activate must run before any
			// button is clicked.
			calibrationData = hardware.GetInterface<ICalibrationData>();
		}

		public event ValuesChangedDelegate ValuesChanged;
		#endregion

		/// <summary>
		/// Wired to buttonMBGetData in InitializeComponent despite its name.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			string filename = GetFileName(true);
			// A cancelled dialog gives null, and then no device call is made.
			if (filename != null)
				calibrationData.GetMainboardCalibrationData(filename);
		}

		/// <summary>
		/// Pass true to get a save dialog for reading from the device into a file, or false to get
		/// an open dialog for writing a file to the device. Returns null when the user cancels.
		/// </summary>
		private string GetFileName(bool saveDialog)
		{
			// Typed as the FileDialog base class so that one code path configures and shows both
			// the save and the open dialog.
			FileDialog fileDialog;

			if (saveDialog)
				fileDialog = new SaveFileDialog();
			else
				fileDialog = new OpenFileDialog();

			// The filter is labelled Bin but matches every file, so any file can be chosen;
			// DefaultExt appends .bin only when the typed name has no extension.
			fileDialog.Filter = "Bin (*.bin)|*.*";
			fileDialog.DefaultExt = "bin";

			if (fileDialog.ShowDialog() == DialogResult.OK)
				return fileDialog.FileName;

			return null;
		}

		private void buttonMBSetData_Click(object sender, EventArgs e)
		{
			string filename = GetFileName(false);
			if (filename != null)
			{
				calibrationData.SetMainboardCalibrationData(filename);
				// Runs only when a file was chosen and written, and only when a listener is subscribed.
				if (ValuesChanged != null)
					ValuesChanged();
			}
		}

		/// <summary>
		/// Shoulder-box export. Nothing else changes, so ValuesChanged is not raised.
		/// </summary>
		private void buttonSBGetData_Click(object sender, EventArgs e)
		{
			string filename = GetFileName(true);
			if (filename != null)
				calibrationData.GetShoulderBoxCalibrationData(filename);
		}

		private void buttonSBSetData_Click(object sender, EventArgs e)
		{
			string filename = GetFileName(false);
			if (filename != null)
			{
				calibrationData.SetShoulderBoxCalibrationData(filename);
				if (ValuesChanged != null)
					ValuesChanged();
			}
		}

		/// <summary>
		/// Probe export to a file chosen in a save dialog.
		/// </summary>
		private void buttonProbeGetData_Click(object sender, EventArgs e)
		{
			string filename = GetFileName(true);
			if (filename != null)
				calibrationData.GetProbeCalibrationData(filename);
		}

		private void buttonProbeSetData_Click(object sender, EventArgs e)
		{
			string filename = GetFileName(false);
			if (filename != null)
			{
				calibrationData.SetProbeCalibrationData(filename);
				if (ValuesChanged != null)
					ValuesChanged();
			}
		}

		/// <summary>
		/// This text is what a list or combo box shows when the panel is one of its items.
		/// </summary>
		public override string ToString()
		{
			return "Calibration Data";
		}

		/// <summary>
		/// The Transducer Cable buttons call the PreAmpTransducer methods of the interface.
		/// </summary>
		private void buttonTransducerCableGet_Click(object sender, EventArgs e)
		{
			string filename = GetFileName(true);
			if (filename != null)
				calibrationData.GetPreAmpTransducerCalibrationData(filename);
		}

		/// <summary>
		/// Loads a file into the device's preamp transducer data. ValuesChanged is raised only
		/// after a file was chosen and the call returned.
		/// </summary>
		private void buttonTransducerCableSet_Click(object sender, EventArgs e)
		{
			string filename = GetFileName(false);
			if (filename != null)
			{
				calibrationData.SetPreAmpTransducerCalibrationData(filename);
				if (ValuesChanged != null)
					ValuesChanged();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the dialogs created in GetFileName are
			// not tracked by it.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Designer erzeugter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>

		private void InitializeComponent()
		{
			this.groupBox1 = new ZenveNo.UI.GroupBox();
			this.groupBox4 = new ZenveNo.UI.GroupBox();
			this.buttonProbeSetData = new ZenveNo.UI.Button();
			this.buttonProbeGetData = new ZenveNo.UI.Button();
			this.groupBox3 = new ZenveNo.UI.GroupBox();
			this.buttonSBSetData = new ZenveNo.UI.Button();
			this.buttonSBGetData = new ZenveNo.UI.Button();
			this.groupBox2 = new ZenveNo.UI.GroupBox();
			this.buttonMBSetData = new ZenveNo.UI.Button();
			this.buttonMBGetData = new ZenveNo.UI.Button();
			this.groupBox5 = new ZenveNo.UI.GroupBox();
			this.buttonTransducerCableSet = new ZenveNo.UI.Button();
			this.buttonTransducerCableGet = new ZenveNo.UI.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.AutoSize = true;
			this.groupBox1.CaptionFormat = ZenveNo.UI.Wrap.None;
			this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBox1.Controls.Add(this.groupBox5);
			this.groupBox1.Controls.Add(this.groupBox4);
			this.groupBox1.Controls.Add(this.groupBox3);
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.MinimumSize = new System.Drawing.Size(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(480, 432);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Calibration Data";
			// 
			// groupBox4
			// 
			this.groupBox4.CaptionFormat = ZenveNo.UI.Wrap.None;
			this.groupBox4.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBox4.Controls.Add(this.buttonProbeSetData);
			this.groupBox4.Controls.Add(this.buttonProbeGetData);
			this.groupBox4.Location = new System.Drawing.Point(6, 220);
			this.groupBox4.MinimumSize = new System.Drawing.Size(0, 0);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(456, 87);
			this.groupBox4.TabIndex = 2;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Probe";
			// 
			// buttonProbeSetData
			// 
			this.buttonProbeSetData.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonProbeSetData.Location = new System.Drawing.Point(96, 42);
			this.buttonProbeSetData.Name = "buttonProbeSetData";
			this.buttonProbeSetData.Size = new System.Drawing.Size(81, 28);
			this.buttonProbeSetData.TabIndex = 1;
			this.buttonProbeSetData.Text = "Set Data";
			this.buttonProbeSetData.Click += new System.EventHandler(this.buttonProbeSetData_Click);
			// 
			// buttonProbeGetData
			// 
			this.buttonProbeGetData.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonProbeGetData.Location = new System.Drawing.Point(15, 42);
			this.buttonProbeGetData.Name = "buttonProbeGetData";
			this.buttonProbeGetData.Size = new System.Drawing.Size(81, 28);
			this.buttonProbeGetData.TabIndex = 0;
			this.buttonProbeGetData.Text = "Get Data";
			this.buttonProbeGetData.Click += new System.EventHandler(this.buttonProbeGetData_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.CaptionFormat = ZenveNo.UI.Wrap.None;
			this.groupBox3.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBox3.Controls.Add(this.buttonSBSetData);
			this.groupBox3.Controls.Add(this.buttonSBGetData);
			this.groupBox3.Location = new System.Drawing.Point(6, 127);
			this.groupBox3.MinimumSize = new System.Drawing.Size(0, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(456, 87);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Shoulder box";
			// 
			// buttonSBSetData
			// 
			this.buttonSBSetData.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonSBSetData.Location = new System.Drawing.Point(96, 42);
			this.buttonSBSetData.Name = "buttonSBSetData";
			this.buttonSBSetData.Size = new System.Drawing.Size(81, 28);
			this.buttonSBSetData.TabIndex = 1;
			this.buttonSBSetData.Text = "Set Data";
			this.buttonSBSetData.Click += new System.EventHandler(this.buttonSBSetData_Click);
			// 
			// buttonSBGetData
			// 
			this.buttonSBGetData.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonSBGetData.Location = new System.Drawing.Point(15, 42);
			this.buttonSBGetData.Name = "buttonSBGetData";
			this.buttonSBGetData.Size = new System.Drawing.Size(81, 28);
			this.buttonSBGetData.TabIndex = 0;
			this.buttonSBGetData.Text = "Get Data";
			this.buttonSBGetData.Click += new System.EventHandler(this.buttonSBGetData_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.CaptionFormat = ZenveNo.UI.Wrap.None;
			this.groupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBox2.Controls.Add(this.buttonMBSetData);
			this.groupBox2.Controls.Add(this.buttonMBGetData);
			this.groupBox2.Location = new System.Drawing.Point(6, 34);
			this.groupBox2.MinimumSize = new System.Drawing.Size(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(456, 87);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Mainboard";
			// 
			// buttonMBSetData
			// 
			this.buttonMBSetData.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonMBSetData.Location = new System.Drawing.Point(96, 42);
			this.buttonMBSetData.Name = "buttonMBSetData";
			this.buttonMBSetData.Size = new System.Drawing.Size(81, 28);
			this.buttonMBSetData.TabIndex = 1;
			this.buttonMBSetData.Text = "Set Data";
			this.buttonMBSetData.Click += new System.EventHandler(this.buttonMBSetData_Click);
			// 
			// buttonMBGetData
			// 
			this.buttonMBGetData.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonMBGetData.Location = new System.Drawing.Point(15, 42);
			this.buttonMBGetData.Name = "buttonMBGetData";
			this.buttonMBGetData.Size = new System.Drawing.Size(81, 28);
			this.buttonMBGetData.TabIndex = 0;
			this.buttonMBGetData.Text = "Get Data";
			this.buttonMBGetData.Click += new System.EventHandler(this.button1_Click);
			// 
			// groupBox5
			// 
			this.groupBox5.CaptionFormat = ZenveNo.UI.Wrap.None;
			this.groupBox5.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.groupBox5.Controls.Add(this.buttonTransducerCableSet);
			this.groupBox5.Controls.Add(this.buttonTransducerCableGet);
			this.groupBox5.Location = new System.Drawing.Point(6, 313);
			this.groupBox5.MinimumSize = new System.Drawing.Size(0, 0);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(456, 87);
			this.groupBox5.TabIndex = 3;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Transducer Cable";
			// 
			// buttonTransducerCableSet
			// 
			this.buttonTransducerCableSet.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonTransducerCableSet.Location = new System.Drawing.Point(96, 42);
			this.buttonTransducerCableSet.Name = "buttonTransducerCableSet";
			this.buttonTransducerCableSet.Size = new System.Drawing.Size(81, 28);
			this.buttonTransducerCableSet.TabIndex = 1;
			this.buttonTransducerCableSet.Text = "Set Data";
			this.buttonTransducerCableSet.Click += new System.EventHandler(this.buttonTransducerCableSet_Click);
			// 
			// buttonTransducerCableGet
			// 
			this.buttonTransducerCableGet.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonTransducerCableGet.Location = new System.Drawing.Point(15, 42);
			this.buttonTransducerCableGet.Name = "buttonTransducerCableGet";
			this.buttonTransducerCableGet.Size = new System.Drawing.Size(81, 28);
			this.buttonTransducerCableGet.TabIndex = 0;
			this.buttonTransducerCableGet.Text = "Get Data";
			this.buttonTransducerCableGet.Click += new System.EventHandler(this.buttonTransducerCableGet_Click);
			// 
			// CalibrationData
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.groupBox1);
			this.Name = "CalibrationData";
			this.groupBox1.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		private ZenveNo.UI.GroupBox groupBox1;
		private ZenveNo.UI.GroupBox groupBox4;
		private ZenveNo.UI.Button buttonProbeSetData;
		private ZenveNo.UI.Button buttonProbeGetData;
		private ZenveNo.UI.GroupBox groupBox3;
		private ZenveNo.UI.Button buttonSBSetData;
		private ZenveNo.UI.Button buttonSBGetData;
		private ZenveNo.UI.GroupBox groupBox2;
		private ZenveNo.UI.Button buttonMBSetData;
		private ZenveNo.UI.Button buttonMBGetData;
		private ZenveNo.UI.GroupBox groupBox5;
		private ZenveNo.UI.Button buttonTransducerCableSet;
		private ZenveNo.UI.Button buttonTransducerCableGet;
		#endregion
	}
}
