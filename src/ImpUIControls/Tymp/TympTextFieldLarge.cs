/*
 * Displays four readings labelled volume, compliance, pressure and gradient as caption/value label
 * pairs in a two-row table, with each unit written into its caption text. The value and unit
 * setters do not touch labels themselves; they post a delegate to the SynchronizationContext
 * captured in the constructor, so updates from any thread are applied later on that context.
 * Compliance and gradient can be hidden as a pair, which reshapes rounded corners so the single
 * remaining row looks closed. Any later compliance or gradient value or unit update reveals the
 * pair again through the shared hiddenControls flag.
 */
namespace ImpUIControls.Tymp
{
    using ZenveNo.GeneralSuiteAndModuleInterface;
    using ZenveNo.UI;
    using ZALNERO.Titan.Suite.Impedance.Common_controls;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using Label = ZenveNo.UI.Label;
    using TableLayoutPanel = ZenveNo.UI.TableLayoutPanel;

    public class TympTextFieldLarge : IAUserControl
    {
        /// <summary>
        /// Set by the posted hide callback and cleared by the posted show callback, so it is only
        /// read and written on the captured context.
        /// </summary>
        private bool hiddenControls;
        private IContainer components;
        private Label labelCompliance;
        private Label labelComplianceValue;
        private Label labelGradient;
        private Label labelGradientValue;
        private Label labelPressure;
        private Label labelPressureValue;
        /// <summary>
        /// Context of the constructing thread; every setter except SetEarSide posts through it, so
        /// the control has to be created on a thread that has a current context.
        /// </summary>
        private SynchronizationContext syncContext;
        private TableLayoutPanel tableLayoutPanel1;
        private Label labelVolume;
        private Label labelVolumeValue;

        public TympTextFieldLarge()
        {
            this.InitializeComponent();
            this.syncContext = SynchronizationContext.Current;
            // These calls only post, so the captions keep their resource text until the context
            // drains its queue; a unit "u" then yields the volume resource caption followed by "
            // (u) ".
            this.SetVolumeUnit(ImpUIControls.Properties.Resources.StringMl);
            this.SetGradientUnit(ImpUIControls.Properties.Resources.StringMl);
            this.SetComplianceUnit(ImpUIControls.Properties.Resources.StringMl);
            this.SetPressureUnit(ImpUIControls.Properties.Resources.StringDapa);
        }

        /// <summary>
        /// Assigns colours directly instead of posting, so it must run on the thread that owns the
        /// labels; every side other than Right gets red.
        /// </summary>
        public void SetEarSide(EarSide earSide)
        {
            if (earSide == EarSide.Right)
            {
                this.labelVolumeValue.ForeColor        = Colors.Blue;
                this.labelPressureValue.ForeColor      = Colors.Blue;
                this.labelComplianceValue.ForeColor    = Colors.Blue;
                this.labelGradientValue.ForeColor      = Colors.Blue;
            }
            else
            {
                this.labelVolumeValue.ForeColor       = Colors.Red;
                this.labelPressureValue.ForeColor     = Colors.Red;
                this.labelComplianceValue.ForeColor   = Colors.Red;
                this.labelGradientValue.ForeColor     = Colors.Red;
            }
        }

        public void SetVolume(string text)
        {
            this.syncContext.Post(delegate(object obj)
            {
                this.labelVolumeValue.Text = text;
            }, null);
        }

        /// <summary>
        /// The reveal is requested inside the callback and itself posts again, so the pair becomes
        /// visible one queue turn after the new text is set.
        /// </summary>
        public void SetCompliance(string text)
        {
            this.syncContext.Post(delegate(object obj)
            {
                this.labelComplianceValue.Text = text;
                this.ShowComplianceAndGradient();
            }, null);
        }

        public void SetGradient(string text)
        {
            this.syncContext.Post(delegate(object obj)
            {
                this.labelGradientValue.Text = text;
                this.ShowComplianceAndGradient();
            }, null);
        }

        public void SetPressure(string text)
        {
            this.syncContext.Post(delegate(object obj)
            {
                this.labelPressureValue.Text = text;
            }, null);
        }

        public void SetVolumeUnit(string text)
        {
            this.syncContext.Post(delegate(object obj)
            {
                this.labelVolume.Text = ImpUIControls.Properties.Resources.StringVolume + " (" + text + ") ";
            }, null);
        }

        /// <summary>
        /// Caption and unit share one label, so a unit change rewrites the whole caption; the
        /// gradient and compliance unit setters also reveal a hidden pair.
        /// </summary>
        public void SetGradientUnit(string text)
        {
            this.syncContext.Post(delegate(object obj)
            {
                this.labelGradient.Text = ImpUIControls.Properties.Resources.StringGradient + " (" + text + ") ";
                this.ShowComplianceAndGradient();
            }, null);
        }

        public void SetComplianceUnit(string text)
        {
            this.syncContext.Post(delegate(object obj)
            {
                this.labelCompliance.Text = ImpUIControls.Properties.Resources.StringCompliance + " (" + text + ") ";
                this.ShowComplianceAndGradient();
            }, null);
        }

        public void SetPressureUnit(string text)
        {
            this.syncContext.Post(delegate(object obj)
            {
                this.labelPressure.Text = ImpUIControls.Properties.Resources.StringPressure + " (" + text + ") ";
            }, null);
        }

        /// <summary>
        /// Failures while hiding are swallowed and the flag is still set, so a later show restores
        /// visibility and corners. With row 1 gone, the volume caption takes both left corners and
        /// the pressure value both right corners.
        /// </summary>
        public void HideComplianceAndGradient()
        {
            this.syncContext.Post(delegate(object obj)
            {
                try
                {
                    this.labelCompliance.Hide();
                    this.labelComplianceValue.Hide();
                    this.labelGradient.Hide();
                    this.labelGradientValue.Hide();
                    this.labelPressureValue.RoundCorners = Corners.TopRight | Corners.BottomRight;
                    this.labelVolume.RoundCorners        = Corners.TopLeft | Corners.BottomLeft;
                }
                catch
                {
                }
                this.hiddenControls = true;
            }, null);
        }

        /// <summary>
        /// Does nothing unless the flag is set, so repeated calls are harmless; it restores the
        /// single top corners that InitializeComponent gave these two labels.
        /// </summary>
        public void ShowComplianceAndGradient()
        {
            this.syncContext.Post(delegate(object obj)
            {
                if (this.hiddenControls)
                {
                    this.hiddenControls = false;
                    this.labelCompliance.Show();
                    this.labelComplianceValue.Show();
                    this.labelGradient.Show();
                    this.labelGradientValue.Show();
                    this.labelPressureValue.RoundCorners = Corners.TopRight;
                    this.labelVolume.RoundCorners        = Corners.TopLeft;
                }
            }, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column 0 holds the volume and compliance captions, column 1 their values, column 2 the
        /// pressure and gradient captions and column 3 their values, with volume and pressure in
        /// row 0. Size and position come from the resource file. Value labels get their own
        /// foreground colour until SetEarSide replaces it. Layout stays suspended while children
        /// are added.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(TympTextFieldLarge));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.labelVolume = new Label();
            this.labelVolumeValue = new Label();
            this.labelCompliance = new Label();
            this.labelComplianceValue = new Label();
            this.labelPressure = new Label();
            this.labelGradient = new Label();
            this.labelPressureValue = new Label();
            this.labelGradientValue = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            base.SuspendLayout();
            manager.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labelVolume, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelVolumeValue, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelCompliance, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelComplianceValue, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPressure, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelGradient, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPressureValue, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelGradientValue, 3, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.labelVolume.AutoEllipsis = true;
            this.labelVolume.BackColor = Color.FromArgb(230, 241, 244);
            manager.ApplyResources(this.labelVolume, "labelVolume");
            this.labelVolume.ForeColor = Color.Black;
            this.labelVolume.Name = "labelVolume";
            this.labelVolume.PaintType = Label.PaintTypes.PaintBackground;
            this.labelVolume.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelVolume.RoundCorners = Corners.TopLeft;
            this.labelVolumeValue.BackColor = Color.FromArgb(230, 241, 244);
            manager.ApplyResources(this.labelVolumeValue, "labelVolumeValue");
            this.labelVolumeValue.ForeColor = Color.FromArgb(0, 87, 154);
            this.labelVolumeValue.Name = "labelVolumeValue";
            this.labelVolumeValue.PaintType = Label.PaintTypes.PaintBackground;
            this.labelVolumeValue.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelCompliance.AutoEllipsis = true;
            this.labelCompliance.BackColor = Color.FromArgb(230, 241, 244);
            manager.ApplyResources(this.labelCompliance, "labelCompliance");
            this.labelCompliance.ForeColor = Color.Black;
            this.labelCompliance.Name = "labelCompliance";
            this.labelCompliance.PaintType = Label.PaintTypes.PaintTab;
            this.labelCompliance.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelCompliance.RoundCorners = Corners.BottomLeft;
            this.labelComplianceValue.BackColor = Color.FromArgb(230, 241, 244);
            manager.ApplyResources(this.labelComplianceValue, "labelComplianceValue");
            this.labelComplianceValue.ForeColor = Color.FromArgb(0, 87, 154);
            this.labelComplianceValue.Name = "labelComplianceValue";
            this.labelComplianceValue.PaintType = Label.PaintTypes.PaintBackground;
            this.labelComplianceValue.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelPressure.AutoEllipsis = true;
            this.labelPressure.BackColor = Color.FromArgb(230, 241, 244);
            manager.ApplyResources(this.labelPressure, "labelPressure");
            this.labelPressure.ForeColor = Color.Black;
            this.labelPressure.Name = "labelPressure";
            this.labelPressure.PaintType = Label.PaintTypes.PaintTab;
            this.labelPressure.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelGradient.AutoEllipsis = true;
            this.labelGradient.BackColor = Color.FromArgb(230, 241, 244);
            manager.ApplyResources(this.labelGradient, "labelGradient");
            this.labelGradient.ForeColor = Color.Black;
            this.labelGradient.Name = "labelGradient";
            this.labelGradient.PaintType = Label.PaintTypes.PaintTab;
            this.labelGradient.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelPressureValue.BackColor = Color.FromArgb(230, 241, 244);
            manager.ApplyResources(this.labelPressureValue, "labelPressureValue");
            this.labelPressureValue.ForeColor = Color.FromArgb(0, 87, 154);
            this.labelPressureValue.Name = "labelPressureValue";
            this.labelPressureValue.PaintType = Label.PaintTypes.PaintBackground;
            this.labelPressureValue.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelPressureValue.RoundCorners = Corners.TopRight;
            this.labelGradientValue.BackColor = Color.FromArgb(230, 241, 244);
            manager.ApplyResources(this.labelGradientValue, "labelGradientValue");
            this.labelGradientValue.ForeColor = Color.FromArgb(0, 87, 154);
            this.labelGradientValue.Name = "labelGradientValue";
            this.labelGradientValue.PaintType = Label.PaintTypes.PaintBackground;
            this.labelGradientValue.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelGradientValue.RoundCorners = Corners.BottomRight;
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            base.Controls.Add(this.tableLayoutPanel1);
            base.Name = "TympTextFieldLarge";
            this.tableLayoutPanel1.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
