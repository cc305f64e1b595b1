/*
 * Shows one measurement's values in a borderless, top-most popup built from a table of labels.
 * Each string property reads or writes the text of one value label, and FailedCriteria turns a set
 * of flags into a comma-separated list. The constructor turns on custom painting, builds the
 * controls and starts a one-second timer that hides the popup whenever none of the application's
 * forms is active. Each time the popup becomes visible it fades in by stepping its opacity, and
 * OnPaint draws its rounded background. Callers set the properties and then show the form; the
 * texts are displayed exactly as given, with no formatting here.
 */
using System;
using ZALNERO.DPOAE.DPCommon;
using ZenveNo.UI;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    /// <summary>
    /// Class containing the functionality and the layout of a popup window
    /// with the information about measurement, such as: DP frequency, Level, Noise, etc...
    /// </summary>
    public class PopupInfo : Form
    {
        /// <summary>
        /// Timer for monitoring the active state of the application.
        /// </summary>
        private Timer timer; 

        /// <summary>
        /// F1 value. 
        /// Gets or sets the F1 value label text.
        /// </summary>
        public String F1
        {
            get
            {
                // The string is passed through to the value label unchanged, so any rounding or
                // units must already be in the text; the other value properties below work the
                // same way on their own labels.
                return this.labelF1Value.Text;
            }

            set
            {
                this.labelF1Value.Text = value;
            }
        }

        /// <summary>
        /// F2 value. 
        /// Gets or sets the F2 value label text.
        /// </summary>
        public String F2
        {
            get
            {
                return this.labelF2Value.Text;
            }

            set
            {
                this.labelF2Value.Text = value;
            }
        }

        /// <summary>
        /// L1 value. 
        /// Gets or sets the L1 value label text.
        /// </summary>
        public String L1
        {
            get
            {
                return this.labelL1Value.Text;
            }

            set
            {
                this.labelL1Value.Text = value;
            }
        }

        /// <summary>
        /// L2 value. 
        /// Gets or sets the L2 value label text.
        /// </summary>
        public String L2
        {
            get
            {
                return this.labelL2Value.Text;
            }

            set
            {
                this.labelL2Value.Text = value;
            }
        }

        /// <summary>
        /// Noise level value. 
        /// Gets or sets the noise level value label text.
        /// </summary>
        public String Noise
        {
            get
            {
                return this.labelNoiseValue.Text;
            }

            set
            {
                this.labelNoiseValue.Text = value;
            }
        }

        /// <summary>
        /// DP Frequency. 
        /// Gets or sets the DP frequency value label text.
        /// </summary>
        public String DpFrequency
        {
            get
            {
                return this.labelDpFrequencyValue.Text;
            }

            set
            {
                this.labelDpFrequencyValue.Text = value;
            }
        }

        /// <summary>
        /// SN Level. 
        /// Gets or sets the SN level value label text.
        /// </summary>
        public String SnLevel
        {
            get
            {
                return this.labelSnLevelValue.Text;
            }

            set
            {
                this.labelSnLevelValue.Text = value;
            }
        }

        /// <summary>
        /// Rejected value of a measurement.
        /// Gets or sets the rejected value label text.
        /// </summary>
        public String Rejected
        {
            get
            {
                return this.labelRejectedValue.Text;
            }

            set
            {
                this.labelRejectedValue.Text = value;
            }
        }

        /// <summary>
        /// Measured value. 
        /// Gets or sets the measured value label text.
        /// </summary>
        public String Measured
        {
            get
            {
                return this.labelMeasuredValue.Text;
            }

            set
            {
                this.labelMeasuredValue.Text = value;
            }
        }

        /// <summary>
        /// DP Level value. 
        /// Gets or sets the DP Level value label text.
        /// </summary>
        public String DpLevel
        {
            get
            {
                return this.labelDpLevelValue.Text;
            }

            set
            {
                this.labelDpLevelValue.Text = value;
            }
        }

        /// <summary>
        /// Time value. 
        /// Gets or sets the time value label text.
        /// </summary>
        public String Time
        {
            get
            {
                return this.labelTimeValue.Text;
            }
            set
            {
                this.labelTimeValue.Text = value;
            }
        }

        /// <summary>
        /// ReliabilityPercentage value. 
        /// Gets or sets the ReliabilityPercentage value label text.
        /// </summary>
        public String ReliabilityPercentage
        {
            get
            {
                return this.labelReliabilityPercentageValue.Text;
            }
            set
            {
                this.labelReliabilityPercentageValue.Text = value;
            }
        }

        /// <summary>
        /// FailedCriteria.
        /// Sets the criteria did not pass.
        /// </summary>
        public DPCriteria FailedCriteria
        {
            set
            {
                // Starts empty, so a value with no flags set clears the label instead of leaving
                // the previous list shown.
                string failedCriteria = "";
                // The bitwise test checks each flag on its own, so several failed criteria can be
                // listed together in the fixed order tolerance, minimum level, reliability,
                // signal/noise.
                if ((value & DPCriteria.DpStability) == DPCriteria.DpStability)
                {
                    failedCriteria = Properties.Resources.DPTolerance;
                }
                if ((value & DPCriteria.MinimumLevel) == DPCriteria.MinimumLevel)
                {
                    // The separator is added only when something is already in the list, so the
                    // first entry never gets a leading comma.
                    if (failedCriteria != "")
                    {
                        failedCriteria += ", ";
                    }
                    // A trailing space follows this entry. For example, MinimumLevel plus
                    // SignalNoiseRelation gives the MinimumLevel text, a space, ", ", and then the
                    // SNRelation text.
                    failedCriteria = failedCriteria + Properties.Resources.MinimumLevel + " ";
                }
                if ((value & DPCriteria.Reliability) == DPCriteria.Reliability)
                {
                    if (failedCriteria.Length != 0)
                    {
                        failedCriteria += ", ";
                    }
                    // This entry also ends with a space. For example, DpStability plus Reliability
                    // gives the DPTolerance text, ", ", the DPReliability text and a final space.
                    failedCriteria = failedCriteria + Properties.Resources.DPReliability + " ";
                }
                if ((value & DPCriteria.SignalNoiseRelation) == DPCriteria.SignalNoiseRelation)
                {
                    if (failedCriteria.Length != 0)
                    {
                        failedCriteria += ", ";
                    }
                    // Unlike the two entries before it, this last entry gets no trailing space.
                    failedCriteria = failedCriteria + Properties.Resources.SNRelation;
                }
                // The property has a setter only, so the flags cannot be read back; only the built
                // text stays in the label.
                this.labelFailedCriteriaValue.Text = failedCriteria;
            }
        }

        /// <summary>
        /// Constructor of the class.
        /// Initializes main controls.
        /// </summary>
        public PopupInfo()
        {
            // UserPaint together with AllPaintingInWmPaint leaves all drawing of the form to
            // OnPaint. Double buffering keeps the fade and redraws from flickering, and
            // ResizeRedraw repaints the whole rounded shape whenever the size changes.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint, true);


           // Must run before anything touches the labels, because the property accessors
           // dereference the label fields that this call creates.
           InitializeComponent();
           timer = new Timer();
           // The popup is checked about once a second, so it can stay on screen for up to roughly
           // a second after the application loses focus.
           timer.Interval = 1000;
           timer.Tick += (s, e) =>
                            {
                                // The timer is paused while the check runs and re-enabled
                                // afterwards, so a tick cannot start while the previous one is
                                // still being handled.
                                timer.Enabled = false;
                                // ActiveForm is null when no form of this application is active,
                                // for example after the user switches to another program. Hiding
                                // an already hidden popup has no further effect.
                                if (Form.ActiveForm == null)
                                {
                                    Hide();
                                }
                                timer.Enabled = true;
                            };
           // The timer keeps running whether or not the popup is shown, so hiding is checked for
           // the whole life of the form.
           timer.Enabled = true;
        }

        /// <summary>
        /// Implements the draw event.
        /// </summary>
        /// <param name="e">The PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The whole client area, all four corners, the value 5 and a light grey are passed to
            // the library helper. Because base.OnPaint is not called, handlers attached to the
            // Paint event are not raised.
            Shapes.DrawRectangle(e.Graphics, this.ClientRectangle, Corners.All, 5, Color.FromArgb(245, 245, 245));
        }

        /// <summary>
        /// Override method: OnVisibleChanged.
        /// Implements the visibility event. 
        /// </summary>
        /// <param name="e">The EventArgs that contains the event data.</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // Only the change to visible starts a fade; hiding takes effect at once.
            if (Visible)
            {
                // The form starts fully transparent each time it is shown, even if an earlier fade
                // had already finished.
                Opacity = 0.0;
                // A new local timer is created for every show, so showing the popup again during a
                // fade runs a second timer on the same Opacity.
                System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
                // With steps of 0.05 every 10 ms, reaching 1.0 takes about 20 ticks, so at least
                // about 200 ms.
                t.Interval = 10;
                t.Enabled = true;
                t.Tick += (s, ee) =>
                                      {
                                          // The timer is paused before the opacity changes and
                                          // restarted only if more steps remain, so at most one
                                          // step is pending at a time.
                                          t.Enabled = false;
                                          Opacity += 0.05;
                                          if (Opacity < 1)
                                          {
                                              t.Enabled = true;
                                          }
                                          else
                                          {
                                              // The timer is disposed once full opacity is
                                              // reached. If the form is hidden in the middle, the
                                              // timer still keeps stepping until then.
                                              t.Dispose();
                                          }
                                      };
            }
            // Called after the fade is set up so that VisibleChanged subscribers still get the
            // event as usual.
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Override method: Dispose.
        /// </summary>
        /// <param name="disposing">True to release managed resources as well.</param>
        protected override void Dispose(bool disposing)
        {
            // The component container is released only on an explicit Dispose, not when the form
            // is finalized.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The base call releases the form's window and its child controls, including every
            // label declared below.
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopupInfo));
            this.tableLayoutPanel2 = new ZenveNo.UI.TableLayoutPanel();
            this.labelReliabilityPercentage = new ZenveNo.UI.Label();
            this.labelReliabilityPercentageValue = new ZenveNo.UI.Label();
            this.labelReliabilityPercentageUnit = new ZenveNo.UI.Label();
            this.labelMeasured = new ZenveNo.UI.Label();
            this.labelL2 = new ZenveNo.UI.Label();
            this.labelMeasuredValue = new ZenveNo.UI.Label();
            this.labelF2 = new ZenveNo.UI.Label();
            this.labelRejected = new ZenveNo.UI.Label();
            this.labelDpFrequency = new ZenveNo.UI.Label();
            this.labelSnLevel = new ZenveNo.UI.Label();
            this.labelL1 = new ZenveNo.UI.Label();
            this.labelDpLevel = new ZenveNo.UI.Label();
            this.labelF1 = new ZenveNo.UI.Label();
            this.labelNoise = new ZenveNo.UI.Label();
            this.labelRejectedValue = new ZenveNo.UI.Label();
            this.labelDpFrequencyValue = new ZenveNo.UI.Label();
            this.labelSnLevelValue = new ZenveNo.UI.Label();
            this.labelDpLevelValue = new ZenveNo.UI.Label();
            this.labelNoiseValue = new ZenveNo.UI.Label();
            this.labelF1Value = new ZenveNo.UI.Label();
            this.labelL1Value = new ZenveNo.UI.Label();
            this.labelF2Value = new ZenveNo.UI.Label();
            this.labelL2Value = new ZenveNo.UI.Label();
            this.labelFailedCriteria = new ZenveNo.UI.Label();
            this.labelFailedCriteriaValue = new ZenveNo.UI.Label();
            this.labelTime = new ZenveNo.UI.Label();
            this.labelTimeValue = new ZenveNo.UI.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.CellColor = System.Drawing.Color.White;
            this.tableLayoutPanel2.Controls.Add(this.labelReliabilityPercentage, 0, 12);
            this.tableLayoutPanel2.Controls.Add(this.labelReliabilityPercentageValue, 1, 12);
            this.tableLayoutPanel2.Controls.Add(this.labelReliabilityPercentageUnit, 2, 12);
            this.tableLayoutPanel2.Controls.Add(this.labelMeasured, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelL2, 0, 9);
            this.tableLayoutPanel2.Controls.Add(this.labelMeasuredValue, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelF2, 0, 8);
            this.tableLayoutPanel2.Controls.Add(this.labelRejected, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelDpFrequency, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.labelSnLevel, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.labelL1, 0, 7);
            this.tableLayoutPanel2.Controls.Add(this.labelDpLevel, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.labelF1, 0, 6);
            this.tableLayoutPanel2.Controls.Add(this.labelNoise, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.labelRejectedValue, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelDpFrequencyValue, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.labelSnLevelValue, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.labelDpLevelValue, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.labelNoiseValue, 1, 5);
            this.tableLayoutPanel2.Controls.Add(this.labelF1Value, 1, 6);
            this.tableLayoutPanel2.Controls.Add(this.labelL1Value, 1, 7);
            this.tableLayoutPanel2.Controls.Add(this.labelF2Value, 1, 8);
            this.tableLayoutPanel2.Controls.Add(this.labelL2Value, 1, 9);
            this.tableLayoutPanel2.Controls.Add(this.labelFailedCriteria, 0, 11);
            this.tableLayoutPanel2.Controls.Add(this.labelFailedCriteriaValue, 1, 11);
            this.tableLayoutPanel2.Controls.Add(this.labelTime, 0, 10);
            this.tableLayoutPanel2.Controls.Add(this.labelTimeValue, 1, 10);
            this.tableLayoutPanel2.Controls.Add(this.label1, 2, 2);
            this.tableLayoutPanel2.Controls.Add(this.label2, 2, 3);
            this.tableLayoutPanel2.Controls.Add(this.label3, 2, 4);
            this.tableLayoutPanel2.Controls.Add(this.label4, 2, 5);
            this.tableLayoutPanel2.Controls.Add(this.label5, 2, 6);
            this.tableLayoutPanel2.Controls.Add(this.label6, 2, 7);
            this.tableLayoutPanel2.Controls.Add(this.label7, 2, 8);
            this.tableLayoutPanel2.Controls.Add(this.label8, 2, 9);
            this.tableLayoutPanel2.Controls.Add(this.label9, 2, 10);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // labelReliabilityPercentage
            // 
            resources.ApplyResources(this.labelReliabilityPercentage, "labelReliabilityPercentage");
            this.labelReliabilityPercentage.ForeColor = System.Drawing.Color.Black;
            this.labelReliabilityPercentage.Name = "labelReliabilityPercentage";
            this.labelReliabilityPercentage.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelReliabilityPercentage.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelReliabilityPercentageValue
            // 
            resources.ApplyResources(this.labelReliabilityPercentageValue, "labelReliabilityPercentageValue");
            this.labelReliabilityPercentageValue.ForeColor = System.Drawing.Color.Black;
            this.labelReliabilityPercentageValue.Name = "labelReliabilityPercentageValue";
            this.labelReliabilityPercentageValue.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelReliabilityPercentageValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelReliabilityPercentageUnit
            // 
            resources.ApplyResources(this.labelReliabilityPercentageUnit, "labelReliabilityPercentageUnit");
            this.labelReliabilityPercentageUnit.ForeColor = System.Drawing.Color.Black;
            this.labelReliabilityPercentageUnit.Name = "labelReliabilityPercentageUnit";
            this.labelReliabilityPercentageUnit.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelReliabilityPercentageUnit.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelMeasured
            // 
            resources.ApplyResources(this.labelMeasured, "labelMeasured");
            this.labelMeasured.ForeColor = System.Drawing.Color.Black;
            this.labelMeasured.Name = "labelMeasured";
            this.labelMeasured.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelMeasured.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelL2
            // 
            resources.ApplyResources(this.labelL2, "labelL2");
            this.labelL2.ForeColor = System.Drawing.Color.Black;
            this.labelL2.Name = "labelL2";
            this.labelL2.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelL2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelMeasuredValue
            // 
            resources.ApplyResources(this.labelMeasuredValue, "labelMeasuredValue");
            this.labelMeasuredValue.ForeColor = System.Drawing.Color.Black;
            this.labelMeasuredValue.Name = "labelMeasuredValue";
            this.labelMeasuredValue.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelMeasuredValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelF2
            // 
            resources.ApplyResources(this.labelF2, "labelF2");
            this.labelF2.ForeColor = System.Drawing.Color.Black;
            this.labelF2.Name = "labelF2";
            this.labelF2.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelF2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelRejected
            // 
            resources.ApplyResources(this.labelRejected, "labelRejected");
            this.labelRejected.ForeColor = System.Drawing.Color.Black;
            this.labelRejected.Name = "labelRejected";
            this.labelRejected.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelRejected.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelDpFrequency
            // 
            resources.ApplyResources(this.labelDpFrequency, "labelDpFrequency");
            this.labelDpFrequency.ForeColor = System.Drawing.Color.Black;
            this.labelDpFrequency.Name = "labelDpFrequency";
            this.labelDpFrequency.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelDpFrequency.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSnLevel
            // 
            resources.ApplyResources(this.labelSnLevel, "labelSnLevel");
            this.labelSnLevel.ForeColor = System.Drawing.Color.Black;
            this.labelSnLevel.Name = "labelSnLevel";
            this.labelSnLevel.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelSnLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelL1
            // 
            resources.ApplyResources(this.labelL1, "labelL1");
            this.labelL1.ForeColor = System.Drawing.Color.Black;
            this.labelL1.Name = "labelL1";
            this.labelL1.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelL1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelDpLevel
            // 
            resources.ApplyResources(this.labelDpLevel, "labelDpLevel");
            this.labelDpLevel.ForeColor = System.Drawing.Color.Black;
            this.labelDpLevel.Name = "labelDpLevel";
            this.labelDpLevel.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelDpLevel.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelF1
            // 
            resources.ApplyResources(this.labelF1, "labelF1");
            this.labelF1.ForeColor = System.Drawing.Color.Black;
            this.labelF1.Name = "labelF1";
            this.labelF1.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelF1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelNoise
            // 
            resources.ApplyResources(this.labelNoise, "labelNoise");
            this.labelNoise.ForeColor = System.Drawing.Color.Black;
            this.labelNoise.Name = "labelNoise";
            this.labelNoise.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelNoise.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelRejectedValue
            // 
            resources.ApplyResources(this.labelRejectedValue, "labelRejectedValue");
            this.labelRejectedValue.ForeColor = System.Drawing.Color.Black;
            this.labelRejectedValue.Name = "labelRejectedValue";
            this.labelRejectedValue.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelRejectedValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelDpFrequencyValue
            // 
            resources.ApplyResources(this.labelDpFrequencyValue, "labelDpFrequencyValue");
            this.labelDpFrequencyValue.ForeColor = System.Drawing.Color.Black;
            this.labelDpFrequencyValue.Name = "labelDpFrequencyValue";
            this.labelDpFrequencyValue.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelDpFrequencyValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSnLevelValue
            // 
            resources.ApplyResources(this.labelSnLevelValue, "labelSnLevelValue");
            this.labelSnLevelValue.ForeColor = System.Drawing.Color.Black;
            this.labelSnLevelValue.Name = "labelSnLevelValue";
            this.labelSnLevelValue.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelSnLevelValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelDpLevelValue
            // 
            resources.ApplyResources(this.labelDpLevelValue, "labelDpLevelValue");
            this.labelDpLevelValue.ForeColor = System.Drawing.Color.Black;
            this.labelDpLevelValue.Name = "labelDpLevelValue";
            this.labelDpLevelValue.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelDpLevelValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelNoiseValue
            // 
            resources.ApplyResources(this.labelNoiseValue, "labelNoiseValue");
            this.labelNoiseValue.ForeColor = System.Drawing.Color.Black;
            this.labelNoiseValue.Name = "labelNoiseValue";
            this.labelNoiseValue.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelNoiseValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelF1Value
            // 
            resources.ApplyResources(this.labelF1Value, "labelF1Value");
            this.labelF1Value.ForeColor = System.Drawing.Color.Black;
            this.labelF1Value.Name = "labelF1Value";
            this.labelF1Value.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelF1Value.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelL1Value
            // 
            resources.ApplyResources(this.labelL1Value, "labelL1Value");
            this.labelL1Value.ForeColor = System.Drawing.Color.Black;
            this.labelL1Value.Name = "labelL1Value";
            this.labelL1Value.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelL1Value.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelF2Value
            // 
            resources.ApplyResources(this.labelF2Value, "labelF2Value");
            this.labelF2Value.ForeColor = System.Drawing.Color.Black;
            this.labelF2Value.Name = "labelF2Value";
            this.labelF2Value.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelF2Value.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelL2Value
            // 
            resources.ApplyResources(this.labelL2Value, "labelL2Value");
            this.labelL2Value.ForeColor = System.Drawing.Color.Black;
            this.labelL2Value.Name = "labelL2Value";
            this.labelL2Value.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelL2Value.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelFailedCriteria
            // 
            resources.ApplyResources(this.labelFailedCriteria, "labelFailedCriteria");
            this.labelFailedCriteria.ForeColor = System.Drawing.Color.Black;
            this.labelFailedCriteria.Name = "labelFailedCriteria";
            this.labelFailedCriteria.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelFailedCriteria.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelFailedCriteriaValue
            // 
            resources.ApplyResources(this.labelFailedCriteriaValue, "labelFailedCriteriaValue");
            this.labelFailedCriteriaValue.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelFailedCriteriaValue.ForeColor = System.Drawing.Color.Black;
            this.labelFailedCriteriaValue.Name = "labelFailedCriteriaValue";
            this.labelFailedCriteriaValue.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelFailedCriteriaValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelTime
            // 
            resources.ApplyResources(this.labelTime, "labelTime");
            this.labelTime.ForeColor = System.Drawing.Color.Black;
            this.labelTime.Name = "labelTime";
            this.labelTime.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelTime.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelTimeValue
            // 
            resources.ApplyResources(this.labelTimeValue, "labelTimeValue");
            this.labelTimeValue.ForeColor = System.Drawing.Color.Black;
            this.labelTimeValue.Name = "labelTimeValue";
            this.labelTimeValue.PaintType = ZenveNo.UI.Label.PaintTypes.Narrow;
            this.labelTimeValue.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // PopupInfo
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PopupInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// A grid for the labels: captions in column 0, values in column 1 and extra labels in
        /// column 2, with rows 0 to 12 running from Measured at the top down to reliability
        /// percentage.
        /// </summary>
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel2;
        private ZenveNo.UI.Label labelMeasured;
        private ZenveNo.UI.Label labelL2;
        private ZenveNo.UI.Label labelMeasuredValue;
        private ZenveNo.UI.Label labelF2;
        private ZenveNo.UI.Label labelRejected;
        private ZenveNo.UI.Label labelDpFrequency;
        private ZenveNo.UI.Label labelSnLevel;
        private ZenveNo.UI.Label labelL1;
        private ZenveNo.UI.Label labelDpLevel;
        private ZenveNo.UI.Label labelF1;
        private ZenveNo.UI.Label labelNoise;
        private ZenveNo.UI.Label labelRejectedValue;
        private ZenveNo.UI.Label labelDpFrequencyValue;
        private ZenveNo.UI.Label labelSnLevelValue;
        private ZenveNo.UI.Label labelDpLevelValue;
        private ZenveNo.UI.Label labelNoiseValue;
        /// <summary>
        /// Value labels such as this one are the targets of the public string properties; each
        /// caption label next to it gets its text only from resources.
        /// </summary>
        private ZenveNo.UI.Label labelF1Value;
        private ZenveNo.UI.Label labelL1Value;
        private ZenveNo.UI.Label labelF2Value;
        private ZenveNo.UI.Label labelL2Value;
        private ZenveNo.UI.Label labelFailedCriteria;
        /// <summary>
        /// Only FailedCriteria writes to this label, and it uses the system flat style, unlike the
        /// other labels.
        /// </summary>
        private ZenveNo.UI.Label labelFailedCriteriaValue;
        private ZenveNo.UI.Label labelTime;
        private ZenveNo.UI.Label labelTimeValue;
        /// <summary>
        /// These nine plain labels fill column 2 of rows 2 to 10 with text from resources; no code
        /// in this class changes them.
        /// </summary>
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        /// <summary>
        /// Together with the two fields after it, this fills row 12: a caption, the value written
        /// by ReliabilityPercentage and a third-column label.
        /// </summary>
        private ZenveNo.UI.Label labelReliabilityPercentageUnit;
        private ZenveNo.UI.Label labelReliabilityPercentage;
        private ZenveNo.UI.Label labelReliabilityPercentageValue;
        #endregion
    }
}
