/*
 * Runs a live pressure test: it plots measured pressure and the requested target against elapsed
 * seconds, and lets the user set a target, pump speed and expansion chamber, or vent to zero.
 * Activate gets the IPressureTest, subscribes, starts the stopwatch and the measurement, and then
 * applies the initial pump speed. Deactivate unsubscribes and stops both. Readings are plotted at
 * most about every 100 ms, and the x axis scrolls by 10 s once elapsed time passes xMax.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.Impedance;
using ZenveNo.GeneralHardware.Impedance.Calibration;
using ZenveNo.Logic.Tools;

namespace ZenveNo.UI.CalibrationUi.Impedance
{
	/// <summary>
	/// User control for performing pressure test calibration. This user control is part of the Impedance suite.
	/// </summary>
	public class PressureTest2 : CalibrationControl, ICalibrationControl
	{
		private IPressureTest measurement;
		/// <summary>
		/// Array order matches the five combo items, so index 3 maps to Fast.
		/// </summary>
		private static readonly TympPumpSpeed[] PumpSpeeds = new[] { TympPumpSpeed.MaximumUnderpressure, TympPumpSpeed.Slow, TympPumpSpeed.Medium, TympPumpSpeed.Fast, TympPumpSpeed.Maximum };
		private readonly Stopwatch stopwatch = new Stopwatch();
		/// <summary>
		/// Right edge of the time axis in seconds, starting at 120.
		/// </summary>
		private int xMax;
		/// <summary>
		/// The target last sent to the hardware, drawn as the second curve.
		/// </summary>
		private double lastTarget;
		/// <summary>
		/// Elapsed milliseconds before which further readings are not plotted.
		/// </summary>
		private long lastReading;

		/// <summary>
		/// Occures when the pressure has changed.
		/// </summary>
		public event ValuesChangedDelegate ValuesChanged = () => { };

		/// <summary>
		/// Initializes a new instance of the <see cref="PressureTest2"/> class.
		/// </summary>
		public PressureTest2()
		{
			xMax = 120;
			InitializeComponent();

			// The designer text of the label serves as the composite format for each reading.
			pressureFormat = labelPressure.Text;

			// Starts the target curve at zero so the step line has an origin.
			graph.AddPointToCurve2(0, 0, false);
			graph.ShowMaxMinLine(600, -800, Color.Red);
			graph.ShowMaxMinLine(550, -750, Color.Orange);
			graph.ShowMaxMinLine(500, -700, Color.Green);
		}
		
		/// <summary>
		/// Activates UI for calibration.
		/// </summary>
		/// <param name="hardware">The hardware to calibrate and its associated measuring tools.</param>
		public void Activate(IGeneralHardware hardware)
		{
			measurement = Activate<IPressureTest>(hardware);
			measurement.NewMeasurement += measurement_NewMeasurement;

			// Stopwatch.Start resumes without resetting, so elapsed time carries over from earlier
			// activations while lastReading restarts at 0.
			stopwatch.Start();
			lastReading = 0;

			measurement.Start();
			// Setting the index raises SelectedIndexChanged, which sends Fast to the measurement
			// after it has started.
			comboBoxPumpSpeed.SelectedIndex = 3;
			adjustControlTarget.Select();
			checkBoxExpansionChamber.Checked = false;
		}

		/// <summary>
		/// Deactivates the UI.
		/// </summary>
		public override void Deactivate()
		{
			measurement.NewMeasurement -= measurement_NewMeasurement;
			measurement.Stop();

			hardware = null;
			stopwatch.Stop();
		}

		void adjustControlDamping_KeyDown(object sender, KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.Return) && (e.Modifiers == Keys.None))
			{
				adjustControlTarget.Select();
			}
		}

		void measurement_NewMeasurement(double pressure)
		{
			BeginInvoke(new Action(() =>
			{
				// For example, 120,500 ms exceeds 120 s, so xMax becomes 130 and the axis scrolls
				// by 10 s.
				if (stopwatch.ElapsedMilliseconds > xMax * 1000)
				{
					xMax += 10;
					graph.ScrollXAxis(10);
				}

				// A reading at 5,000 ms sets the next accepted time to 5,100 ms. Readings before
				// then update neither the graph nor the label.
				if (stopwatch.ElapsedMilliseconds > lastReading)
				{
					graph.AddPointToCurve1(stopwatch.ElapsedMilliseconds / 1000.0, pressure, false);
					graph.AddPointToCurve2(stopwatch.ElapsedMilliseconds / 1000.0, lastTarget, false);

					lastReading = stopwatch.ElapsedMilliseconds + 100;

					graph.NotifyDataChanged();
					labelPressure.Text = string.Format(pressureFormat, pressure);
				}
			}));
		}

		private void buttonSetTarget_Click(object sender, EventArgs e)
		{
			// Plotting the old target at the current time before changing it turns the target
			// curve into a vertical step.
			graph.AddPointToCurve2(stopwatch.ElapsedMilliseconds / 1000.0, lastTarget, false);
			lastTarget = adjustControlTarget.Value;
			measurement.DesiredPressure = adjustControlTarget.Value;
		}

		private void comboBoxPumpSpeed_SelectedIndexChanged(object sender, EventArgs e)
		{
			measurement.PumpSpeed = PumpSpeeds[comboBoxPumpSpeed.SelectedIndex];
		}

		private void adjustControlTarget_KeyDown(object sender, KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.Return) && (e.Modifiers == Keys.None))
			{
				// Force buttonSetTarget.Click event to raise whether or not the button is focused or clicked.
				buttonSetTarget_Click(null, null);
			}
		}

		private void buttonGoToZero_Click(object sender, EventArgs e)
		{
			// The target curve drops to 0 at the current time while the hardware vents.
			lastTarget = 0;
			graph.AddPointToCurve2(stopwatch.ElapsedMilliseconds / 1000.0, 0, false);
			measurement.Ventilate();
		}

		private void checkBoxExpansionChamber_CheckedChanged(object sender, EventArgs e)
		{
			measurement.UseExpansionChamber = checkBoxExpansionChamber.Checked;
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		public override string ToString()
		{
			return "Pressure Test";
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PressureTest2));
			this.graph = new ZenveNo.UI.CalibrationUi.Graph();
			this.adjustControlTarget = new ZenveNo.UI.CalibrationUi.AdjustControl();
			this.buttonSetTarget = new Button();
			this.comboBoxPumpSpeed = new ComboBox();
			this.labelPressure = new Label();
			this.buttonGoToZero = new Button();
			this.checkBoxExpansionChamber = new CheckBox();
			Label label2 = new Label();
			this.SuspendLayout();
			// 
			// graph
			// 
			resources.ApplyResources(this.graph, "graph");
			this.graph.BackColor = System.Drawing.Color.Transparent;
			this.graph.GraphSetup = ZenveNo.UI.CalibrationUi.GraphSetupType.PressureTest;
			this.graph.Name = "graph";
			// 
			// adjustControlTarget
			// 
			resources.ApplyResources(this.adjustControlTarget, "adjustControlTarget");
			this.adjustControlTarget.BackColor = System.Drawing.Color.Transparent;
			this.adjustControlTarget.LargeStep = 100D;
			this.adjustControlTarget.Maximum = 1000D;
			this.adjustControlTarget.Minimum = -1000D;
			this.adjustControlTarget.Name = "adjustControlTarget";
			this.adjustControlTarget.StepSize = 1D;
			this.adjustControlTarget.Value = 0D;
			this.adjustControlTarget.KeyDown += new System.Windows.Forms.KeyEventHandler(this.adjustControlTarget_KeyDown);
			// 
			// buttonSetTarget
			// 
			this.buttonSetTarget.ImageTransparentColor = System.Drawing.Color.Empty;
			resources.ApplyResources(this.buttonSetTarget, "buttonSetTarget");
			this.buttonSetTarget.Name = "buttonSetTarget";
			this.buttonSetTarget.Click += new System.EventHandler(this.buttonSetTarget_Click);
			// 
			// comboBoxPumpSpeed
			// 
			this.comboBoxPumpSpeed.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxPumpSpeed.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			resources.ApplyResources(this.comboBoxPumpSpeed, "comboBoxPumpSpeed");
			this.comboBoxPumpSpeed.FormattingEnabled = true;
			this.comboBoxPumpSpeed.Items.AddRange(new object[] {
            resources.GetString("comboBoxPumpSpeed.Items"),
            resources.GetString("comboBoxPumpSpeed.Items1"),
            resources.GetString("comboBoxPumpSpeed.Items2"),
            resources.GetString("comboBoxPumpSpeed.Items3"),
            resources.GetString("comboBoxPumpSpeed.Items4")});
			this.comboBoxPumpSpeed.Name = "comboBoxPumpSpeed";
			this.comboBoxPumpSpeed.TabStop = false;
			this.comboBoxPumpSpeed.SelectedIndexChanged += new System.EventHandler(this.comboBoxPumpSpeed_SelectedIndexChanged);
			this.comboBoxPumpSpeed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.adjustControlDamping_KeyDown);
			// 
			// labelPressure
			// 
			resources.ApplyResources(this.labelPressure, "labelPressure");
			this.labelPressure.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.labelPressure.BorderWidth = 1F;
			this.labelPressure.Name = "labelPressure";
			this.labelPressure.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// buttonGoToZero
			// 
			this.buttonGoToZero.ImageTransparentColor = System.Drawing.Color.Empty;
			resources.ApplyResources(this.buttonGoToZero, "buttonGoToZero");
			this.buttonGoToZero.Name = "buttonGoToZero";
			this.buttonGoToZero.Click += new System.EventHandler(this.buttonGoToZero_Click);
			// 
			// checkBoxExpansionChamber
			// 
			resources.ApplyResources(this.checkBoxExpansionChamber, "checkBoxExpansionChamber");
			this.checkBoxExpansionChamber.ForeColor = System.Drawing.Color.White;
			this.checkBoxExpansionChamber.Name = "checkBoxExpansionChamber";
			this.checkBoxExpansionChamber.UseVisualStyleBackColor = false;
			this.checkBoxExpansionChamber.CheckedChanged += new System.EventHandler(this.checkBoxExpansionChamber_CheckedChanged);
			// 
			// label2
			// 
			resources.ApplyResources(label2, "label2");
			label2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			label2.BorderWidth = 1F;
			label2.Name = "label2";
			label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PressureTest2
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.checkBoxExpansionChamber);
			this.Controls.Add(this.buttonGoToZero);
			this.Controls.Add(this.labelPressure);
			this.Controls.Add(this.buttonSetTarget);
			this.Controls.Add(this.adjustControlTarget);
			this.Controls.Add(label2);
			this.Controls.Add(this.comboBoxPumpSpeed);
			this.Controls.Add(this.graph);
			this.Name = "PressureTest2";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private Graph graph;
		private AdjustControl adjustControlTarget;
		private Button buttonSetTarget;
		private ComboBox comboBoxPumpSpeed;
		private Label labelPressure;
		private readonly string pressureFormat;
		private Button buttonGoToZero;
		private CheckBox checkBoxExpansionChamber;
		private System.ComponentModel.IContainer components;
	}
}
