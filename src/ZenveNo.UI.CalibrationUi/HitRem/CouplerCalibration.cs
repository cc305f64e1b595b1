/*
 * Runs a frequency-dependent coupler calibration and plots the measured level against frequency on
 * a log axis from 100 Hz to 10 kHz, with a tolerance band placed relative to the 250 Hz level.
 * Activate obtains the ICouplerCalibration, fills the output-transducer list from hardware feature
 * flags, subscribes to NewMeasurement and EndMeasurement, and shows any stored curve. Deactivate
 * unsubscribes, stops and clears that field. Every other handler uses the field, so Activate must
 * come first. Measurement callbacks are moved onto the UI thread with BeginInvoke before any
 * control is touched. CouplerCalibrationSetup fixes the axes and the two curves of the graph.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.GeneralHardware;
using ZenveNo.GeneralHardware.HitRem;
using ZenveNo.GeneralHardware.HitRem.Calibration;
using ZenveNo.IaGraph;
using ZenveNo.Logic.Tools;
using System.Linq;
using ZenveNo.GeneralHardware.Impedance;


namespace ZenveNo.UI.CalibrationUi.HitRem
{
	/// <summary>
	/// User control for performing coupler calibration.
	/// </summary>
	public class CouplerCalibration : CalibrationControl, ICalibrationControl
	{
		/// <summary>
		/// The instance handling the communication.
		/// </summary>
		ICouplerCalibration couplerCalibration;

		/// <summary>
		/// Occurs when a measurement has ended.
		/// </summary>
		public event ValuesChangedDelegate ValuesChanged;

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CouplerCalibration));
			this.instructionsControl = new InstructionsControl();
			this.buttonStart = new Button();
			this.graph = new Graph();
			this.comboBoxOutput = new ComboBox();
			this.buttonDelete = new Button();
			this.progressIndicator1 = new ZenveNo.UI.ProgressIndicator();
			this.panel1 = new Panel();
			this.SuspendLayout();
			// 
			// instructionsControl
			// 
			resources.ApplyResources(this.instructionsControl, "instructionsControl");
			this.instructionsControl.BackColor = System.Drawing.Color.Transparent;
			this.instructionsControl.Name = "instructionsControl";
			// 
			// buttonStart
			// 
			this.buttonStart.ImageTransparentColor = System.Drawing.Color.Empty;
			resources.ApplyResources(this.buttonStart, "buttonStart");
			this.buttonStart.Name = "buttonStart";
			this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
			// 
			// graph
			// 
			resources.ApplyResources(this.graph, "graph");
			this.graph.BackColor = Color.Transparent;
			this.graph.GraphSetup = GraphSetupType.Other;
			this.graph.Name = "graph";
			// 
			// comboBoxOutput
			// 
			this.comboBoxOutput.BackColor = System.Drawing.SystemColors.Control;
			this.comboBoxOutput.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			resources.ApplyResources(this.comboBoxOutput, "comboBoxOutput");
			this.comboBoxOutput.FormattingEnabled = true;
			this.comboBoxOutput.Name = "comboBoxOutput";
			this.comboBoxOutput.SelectedIndexChanged += new System.EventHandler(this.comboBoxOutput_SelectedIndexChanged);
			// 
			// buttonDelete
			// 
			resources.ApplyResources(this.buttonDelete, "buttonDelete");
			this.buttonDelete.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// progressIndicator1
			// 
			this.progressIndicator1.Active = false;
			resources.ApplyResources(this.progressIndicator1, "progressIndicator1");
			this.progressIndicator1.ForeColor = System.Drawing.Color.White;
			this.progressIndicator1.Name = "progressIndicator1";
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.BackgroundImage = global::ZenveNo.UI.CalibrationUi.Properties.Resources.Coupler_TBS10;
			this.panel1.Name = "panel1";
			this.panel1.RoundCorners = ((ZenveNo.UI.Corners)((((ZenveNo.UI.Corners.TopLeft | ZenveNo.UI.Corners.TopRight)
						| ZenveNo.UI.Corners.BottomLeft)
						| ZenveNo.UI.Corners.BottomRight)));
			// 
			// CouplerCalibration
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Teal;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.progressIndicator1);
			this.Controls.Add(this.buttonDelete);
			this.Controls.Add(this.comboBoxOutput);
			this.Controls.Add(this.graph);
			this.Controls.Add(this.buttonStart);
			this.Controls.Add(this.instructionsControl);
			this.Name = "CouplerCalibration";
			this.ResumeLayout(false);

		}
		#endregion

		private Button buttonStart;
		private Graph graph;
		private ComboBox comboBoxOutput;
		private Button buttonDelete;
		private ProgressIndicator progressIndicator1;
		private InstructionsControl instructionsControl;
		private System.ComponentModel.IContainer components;
		private Panel panel1;

		/// <summary>
		/// Initializes a new instance of the <see cref="CouplerCalibration"/> class.
		/// </summary>
		public CouplerCalibration()
		{
			InitializeComponent();
			// The graph instance exists only after InitializeComponent, so the setup must follow
			// it.
			graph.SetupGraph(new CouplerCalibrationSetup());
		}

		/// <summary>
		/// Activates UI for calibration.
		/// </summary>
		/// <param name="hardware">The hardware to calibrate and its associated measuring tools.</param>
		public void Activate(IGeneralHardware hardware)
		{
			// The base class supplies the calibration interface for this hardware, and the field
			// keeps it until Deactivate.
			couplerCalibration = Activate<ICouplerCalibration>(hardware);

			// Clearing first keeps a repeated activation from listing the same transducers twice.
			comboBoxOutput.Items.Clear();
			AddIfSupported(hardware, OutputTransducer.Internal);
			AddIfSupported(hardware, OutputTransducer.TBS25);
			// Callisto free field and TBS15 are offered only when neither Internal nor TBS25 is
			// supported.
			if (comboBoxOutput.Items.Count == 0)
			{
				AddIfSupported(hardware, OutputTransducer.Callisto_HWL29_Free_Field);
				AddIfSupported(hardware, OutputTransducer.TBS15);
			}
			// Setting SelectedIndex raises SelectedIndexChanged, which passes the chosen
			// transducer to the calibration and swaps the picture. The else branch calls the
			// handler directly so the same sync happens. If no transducer is supported the list is
			// empty and setting index 0 throws ArgumentOutOfRangeException.
			if (comboBoxOutput.SelectedIndex == -1)
			{
				comboBoxOutput.SelectedIndex = 0;
			}
			else
			{
				comboBoxOutput_SelectedIndexChanged(null, null);
			}

			// These subscriptions are removed in Deactivate.
			couplerCalibration.NewMeasurement += OnNewMeasurement;
			couplerCalibration.EndMeasurement += OnEndMeasurement;

			couplerCalibration.RefenceTransducer = InputTransducer.Internal;
			couplerCalibration.MeasuringTransducer = InputTransducer.Coupler;
			// Shows the curve already stored in the calibration before any new measurement is
			// made.
			SetCurveData();

			buttonStart.Select();
		}

		private void AddIfSupported(IGeneralHardware hardware, OutputTransducer outputTransducer)
		{
			// The feature key is the enum type's full name, a dot and the member name, e.g.
			// "<FullName>.TBS25".
			if (hardware.GetFeatureSupported(string.Format("{0}.{1}", typeof(OutputTransducer).FullName, outputTransducer)))
			{
				comboBoxOutput.Items.Add(new EnumWrapper<OutputTransducer>(outputTransducer));
			}
		}

		/// <summary>
		/// Deactivates the UI.
		/// </summary>
		public override void Deactivate()
		{
			// The handlers come off before Stop, so an end event raised while stopping is not
			// handled here. Calls already queued with BeginInvoke are caught by the null check in
			// OnEndMeasurement.
			couplerCalibration.NewMeasurement -= OnNewMeasurement;
			couplerCalibration.EndMeasurement -= OnEndMeasurement;

			Stop();

			couplerCalibration = null;

			base.Deactivate();
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		public override string ToString()
		{
			return Properties.Resources.HitRem_CouplerCalibrationFrequencyDependent;
		}

		private void OnNewMeasurement(int frequency, double referenceLevel, double measuredLevel)
		{
			if (InvokeRequired)
			{
				// Re-enters this method on the UI thread with the same arguments.
				BeginInvoke(new MethodInvoker(() => OnNewMeasurement(frequency, referenceLevel, measuredLevel)));
				return;
			}

			// Only points inside the axis range are plotted. The 250 Hz point re-centres the
			// tolerance band on its level. For example, -1.5 dB at 250 Hz gives a band of
			// -3.5..0.5 dB from 100 to 2000 Hz and -4.5..4.5 dB from 4000 to 10000 Hz.
			if ((frequency >= 100) && (frequency <= 10000))
			{
				graph.AddPointToCurve1(frequency, measuredLevel, true);
				if (frequency == 250)
				{
					SetLimits(measuredLevel);
				}
			}

			// Redraws even when the point fell outside the range.
			graph.NotifyDataChanged();
		}

		private void OnEndMeasurement(int errorCode)
		{
			if(InvokeRequired)
			{
				BeginInvoke(new EndMeasurementDelegate(OnEndMeasurement), errorCode);
				return;
			}

			// The queued call can run after Deactivate has released the measurement.
			if (couplerCalibration == null)
			{
				return;
			}
			
            // Re-enables Start and replaces the live points with the calibration's stored curve.
            ApplyStoppedUi();
			
			if (ValuesChanged != null)
			{
				ValuesChanged();
			}
		}

		private void Stop()
		{
			couplerCalibration.Stop();
			ApplyStoppedUi();
		}

		/// <summary>
		/// The Delete button's state is set inside SetCurveData, according to whether a curve
		/// exists.
		/// </summary>
		private void ApplyStoppedUi()
		{
			buttonStart.Enabled = true;
			SetCurveData();
			progressIndicator1.Active = false;
		}

		private void buttonStart_Click(object sender, EventArgs e)
		{
			try
			{
				// The buttons are disabled only after Start returns. If Start throws, the UI is
				// restored and the exception is not passed on.
				progressIndicator1.Active = true;

				graph.ClearData();
				couplerCalibration.Start();
				buttonDelete.Enabled = buttonStart.Enabled = false;
			}
			catch (Exception)
			{
				ApplyStoppedUi();
			}
		}

		private void SetCurveData()
		{
			graph.ClearData();

			// A one-value curve is drawn as a flat line across the whole 100–10000 Hz range, with
			// no limits set. Otherwise frequencies[i] pairs with calibrationCurve[i] for each
			// frequency index.
			var calibrationCurve = couplerCalibration.CalibrationCurve;
			buttonDelete.Enabled = calibrationCurve != null;

			if (calibrationCurve != null)
			{
				if (calibrationCurve.Length == 1)
				{
					var dig = calibrationCurve[0];
					graph.AddPointToCurve1(100, dig, false);
					graph.AddPointToCurve1(10000, dig, false);
				}
				else
				{
					var frequencies = couplerCalibration.Frequencies.ToArray();
					var count = frequencies.Length;
					// Stays NaN when Frequencies has no 250 Hz entry, and then every limit becomes
					// NaN.
					double reference = double.NaN;
					for (int i = 0; i < count; i++)
					{
						var frequency = frequencies[i];

						if ((frequency >= 100) && (frequency <= 10000))
						{
							graph.AddPointToCurve1(frequency, calibrationCurve[i], false);
						}

						if (frequency == 250)
						{
							reference = calibrationCurve[i];
						}
					}

					SetLimits(reference);
				}
			}

			graph.NotifyDataChanged();
		}

		private void SetLimits(double reference)
		{
			// Each row holds a frequency, a lower offset and an upper offset in dB, all relative
			// to the reference level.
			double[][] limits = new[]
			{
				new[] { 100d, -2d, 2d },
				new[] { 2000d, -2d, 2d },
				new[] { 4000d, -3d, 6d },
				new[] { 10000d, -3d, 6d }
			};
			CorrectLimits(limits, reference);

			graph.SetLimits(limits);
		}

		/// <summary>
		/// Shifts the arrays in place, so the rows built in SetLimits carry absolute levels
		/// afterwards.
		/// </summary>
		private static void CorrectLimits(System.Collections.Generic.IEnumerable<double[]> limits, double reference)
		{
			foreach (var limit in limits)
			{
				limit[1] += reference;
				limit[2] += reference;
			}
		}

		private void comboBoxOutput_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Converts through EnumWrapper's conversion to get the selected enum value.
			var index = (OutputTransducer)((EnumWrapper<OutputTransducer>)comboBoxOutput.SelectedItem);
			couplerCalibration.OutputTransducer = index;

			panel1.BackgroundImage = GetImage(index);
		}

		private static Image GetImage(OutputTransducer outputTransducer)
		{
			// Callisto free field and TBS15 share one picture, and any other transducer throws.
			switch (outputTransducer)
			{
				case OutputTransducer.Internal:
					return global::ZenveNo.UI.CalibrationUi.Properties.Resources.Coupler_Internal;
				case OutputTransducer.TBS25:
					return global::ZenveNo.UI.CalibrationUi.Properties.Resources.Coupler_TBS25;
				case OutputTransducer.Callisto_HWL29_Free_Field:
				case OutputTransducer.TBS15:
					return global::ZenveNo.UI.CalibrationUi.Properties.Resources.Coupler_Callisto_free_field;
				default:
					throw new ArgumentException("outputTransducer");
			}
		}

		private void buttonDelete_Click(object sender, EventArgs e)
		{
			// With the curve cleared, SetCurveData disables Delete and leaves the graph empty.
			couplerCalibration.CalibrationCurve = null;
			SetCurveData();
		}
	}

	/// <summary>
	/// Sets up the coupler graph: a black line curve for levels and a light green area curve for
	/// the tolerance band.
	/// </summary>
	internal class CouplerCalibrationSetup : IGraphSetup
	{
		Axis yAxis;

		/// <summary>
		/// Sets up a graph.
		/// </summary>
		/// <param name="graph">The graph to setup.</param>
		public void SetupGraph(Graph graph)
		{
			var series = graph.LineCurve;
			var chart = graph.Chart;

			// Set up main curve.
			series.LineWidth = 1;
			series.Color = Color.Black;

			var xAxis = series.CoordinateSystem.XAxis;
			// Kept so SetupAfterScroll can rebuild the y grid.
			yAxis = series.CoordinateSystem.YAxis;

			// Setup xAxis;				
			xAxis.Min = 100;
			xAxis.Max = 10000;
			xAxis.Logarithmic = true;

			xAxis.AddCustomLabel(100, "100");
			xAxis.AddCustomLabel(250, "250");
			xAxis.AddCustomLabel(1000, "1k");
			xAxis.AddCustomLabel(10000, "10k");
			xAxis.SetAutoGrid(5, LineStyle.Continuous);
			// A dashed line marks the 250 Hz reference frequency used for the limits.
			xAxis.AddGridLines(LineStyle.Dashed, new double[] { 250 });
			xAxis.SetUnits("Hz", 1);

			yAxis.Min = -12;
			yAxis.Max = 8;
			yAxis.AddLabels(-20, 10, 15);
			yAxis.LabelFormat = "0";
			yAxis.SetUnits("dB", 1);
			yAxis.SetAutoGrid(20, LineStyle.Continuous);

			var filledCurve = graph.LimitAreaCurve;
			filledCurve.Color = Colors.LightGreen;

			chart.AddCurve(1, series);
			chart.AddCurve(-0.5, filledCurve);
		}

		/// <summary>
		/// Returns the type of the setup.
		/// </summary>
		public GraphSetupType SetupType
		{
			get { return GraphSetupType.TubeCalibration; }
		}

		/// <summary>
		/// Setups up after scroll.
		/// </summary>
		public void SetupAfterScroll()
		{
			// Clears the y grid and rebuilds it at the same spacing used during setup.
			yAxis.ClearGridLines();
			yAxis.SetAutoGrid(20, LineStyle.Continuous);
		}

		/// <summary>
		/// Displays the max and the min line on the curve.
		/// </summary>
		/// <param name="max">The maximum value.</param>
		/// <param name="min">The minimum value.</param>
		/// <param name="color">The curve color of the limits.</param>
		public void ShowMaxMinLine(double max, double min, Color color)
		{
		}
	}
}
