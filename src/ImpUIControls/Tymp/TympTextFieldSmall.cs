/*
 * Displays volume, compliance, pressure and gradient readings in a two-row table in which each
 * reading has its own caption, value and unit label, with short captions set in the constructor.
 * The value and unit setters post their work to the SynchronizationContext captured at
 * construction, adding a trailing space to values and a leading space to units. Hiding compliance
 * and gradient runs in a posted callback that sets hiddenControls. The compliance and gradient
 * setters undo it by calling ShowComplianceAndGradient inside their own callbacks, where it runs
 * at once rather than being posted.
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

    public class TympTextFieldSmall : IAUserControl
    {
        /// <summary>
        /// Set in the posted hide callback; cleared by ShowComplianceAndGradient on whatever thread
        /// calls it.
        /// </summary>
        private bool hiddenControls;
        private IContainer components;
        private Label labelCompliance;
        private Label labelComplianceUnit;
        private Label labelComplianceValue;
        private Label labelGradient;
        private Label labelGradientUnit;
        private Label labelGradientValue;
        private Label labelPressure;
        private Label labelPressureUnit;
        private Label labelPressureValue;
        /// <summary>
        /// Context of the constructing thread; all value and unit setters post through it, so
        /// construction needs a thread with a current context.
        /// </summary>
        private SynchronizationContext syncContext;
        private TableLayoutPanel tableLayoutPanel2;
        private Label labelVolume;
        private Label labelVolumeUnit;
        private Label labelVolumeValue;

        public TympTextFieldSmall()
        {
            this.InitializeComponent();
            this.syncContext                  = SynchronizationContext.Current;
            // Captions are assigned directly on the constructing thread, while the unit calls
            // below only post, so units appear once the context processes its queue.
            this.labelCompliance.Text         = ImpUIControls.Properties.Resources.StringComplianceShort;
            this.labelGradient.Text           = ImpUIControls.Properties.Resources.StringGradientShort;
            this.labelPressure.Text           = ImpUIControls.Properties.Resources.StringPressureShort;
            this.labelVolume.Text             = ImpUIControls.Properties.Resources.StringVolumeShort;
            this.SetVolumeUnit(ImpUIControls.Properties.Resources.StringMl);
            this.SetGradientUnit(ImpUIControls.Properties.Resources.StringMl);
            this.SetComplianceUnit(ImpUIControls.Properties.Resources.StringMl);
            this.SetPressureUnit(ImpUIControls.Properties.Resources.StringDapa);
        }

        /// <summary>
        /// Assigns colours directly rather than posting, so the caller must be on the thread that
        /// owns the labels; any side other than Right gets red.
        /// </summary>
        public void SetEarSide(EarSide earSide)
        {
            if (earSide == EarSide.Right)
            {
                this.labelVolumeValue.ForeColor       = Colors.Blue;
                this.labelPressureValue.ForeColor     = Colors.Blue;
                this.labelGradientValue.ForeColor     = Colors.Blue;
                this.labelComplianceValue.ForeColor   = Colors.Blue;
            }
            else
            {
                this.labelVolumeValue.ForeColor       = Colors.Red;
                this.labelPressureValue.ForeColor     = Colors.Red;
                this.labelGradientValue.ForeColor     = Colors.Red;
                this.labelComplianceValue.ForeColor   = Colors.Red;
            }
        }

        /// <summary>
        /// The trailing space pads the value away from the unit cell: "12" is shown as "12 ", and a
        /// unit "u" as " u".
        /// </summary>
        public void SetVolume(string text)
        {
            this.syncContext.Post(delegate(object obj)
            {
                this.labelVolumeValue.Text = text + " ";
            }, null);
        }

        /// <summary>
        /// The reveal runs inside this callback without a second post, so the group reappears in
        /// the same callback that sets the text.
        /// </summary>
        public void SetCompliance(string text)
        {
            this.syncContext.Post(delegate(object obj)
            {
                this.labelComplianceValue.Text = text + " ";
                this.ShowComplianceAndGradient();
            }, null);
        }

        public void SetGradient(string text)
        {
            this.syncContext.Post(delegate(object obj)
            {
                this.labelGradientValue.Text = text + " ";
                this.ShowComplianceAndGradient();
            }, null);
        }

        public void SetPressure(string text)
        {
            this.syncContext.Post(delegate(object obj)
            {
                this.labelPressureValue.Text = text + " ";
            }, null);
        }

        public void SetVolumeUnit(string text)
        {
            this.syncContext.Post(delegate(object obj)
            {
                this.labelVolumeUnit.Text = " " + text;
            }, null);
        }

        public void SetGradientUnit(string text)
        {
            this.syncContext.Post(delegate(object obj)
            {
                this.labelGradientUnit.Text = " " + text;
                this.ShowComplianceAndGradient();
            }, null);
        }

        public void SetComplianceUnit(string text)
        {
            this.syncContext.Post(delegate(object obj)
            {
                this.labelComplianceUnit.Text = " " + text;
                this.ShowComplianceAndGradient();
            }, null);
        }

        public void SetPressureUnit(string text)
        {
            this.syncContext.Post(delegate(object obj)
            {
                this.labelPressureUnit.Text = " " + text;
            }, null);
        }

        /// <summary>
        /// Failures while hiding are swallowed and the flag is still set. With row 1 hidden, the
        /// volume caption takes both left corners and the pressure unit both right corners, closing
        /// the top row.
        /// </summary>
        public void HideComplianceAndGradient()
        {
            this.syncContext.Post(delegate(object obj)
            {
                try
                {
                    this.labelCompliance.Hide();
                    this.labelComplianceValue.Hide();
                    this.labelComplianceUnit.Hide();
                    this.labelGradient.Hide();
                    this.labelGradientValue.Hide();
                    this.labelGradientUnit.Hide();
                    this.labelPressureUnit.RoundCorners = Corners.TopRight | Corners.BottomRight;
                    this.labelVolume.RoundCorners       = Corners.TopLeft | Corners.BottomLeft;
                }
                catch
                {
                }
                this.hiddenControls = true;
            }, null);
        }

        /// <summary>
        /// Runs on the calling thread without posting. Because hiding only posts, a direct call
        /// made just after HideComplianceAndGradient finds the flag still false and does nothing,
        /// and the queued hide then leaves the group hidden.
        /// </summary>
        public void ShowComplianceAndGradient()
        {
            if (this.hiddenControls)
            {
                this.hiddenControls = false;
                this.labelCompliance.Show();
                this.labelComplianceValue.Show();
                this.labelComplianceUnit.Show();
                this.labelGradient.Show();
                this.labelGradientValue.Show();
                this.labelGradientUnit.Show();
                this.labelPressureUnit.RoundCorners = Corners.TopRight;
                this.labelVolume.RoundCorners       = Corners.TopLeft;
            }
        }

        /// <summary>
        /// Disposes the component container when present, then lets the base control release the
        /// child labels.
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
        /// Captions sit in columns 1 and 4, values in columns 2 and 5 and units in columns 3 and 6,
        /// with volume and pressure in row 0; nothing is placed in column 0. Trim is turned off on
        /// every label. Resource data supplies size and position. The table is laid out explicitly
        /// before the control resumes layout.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager  = new ComponentResourceManager(typeof(TympTextFieldSmall));
            this.tableLayoutPanel2            = new TableLayoutPanel();
            this.labelVolumeValue       = new Label();
            this.labelPressureUnit      = new Label();
            this.labelGradientUnit      = new Label();
            this.labelPressureValue     = new Label();
            this.labelGradientValue     = new Label();
            this.labelComplianceValue   = new Label();
            this.labelVolumeUnit        = new Label();
            this.labelComplianceUnit    = new Label();
            this.labelCompliance        = new Label();
            this.labelVolume            = new Label();
            this.labelPressure          = new Label();
            this.labelGradient          = new Label();
            this.tableLayoutPanel2.SuspendLayout();
            base.SuspendLayout();
            manager.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.labelComplianceValue, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelPressureUnit, 6, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelGradientUnit, 6, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelPressureValue, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelGradientValue, 5, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelVolumeValue, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelVolumeUnit, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelComplianceUnit, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelCompliance, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelVolume, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelPressure, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.labelGradient, 4, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            manager.ApplyResources(this.labelComplianceValue, "labelComplianceValue");
            this.labelComplianceValue.BackColor = Color.FromArgb(230, 241, 244);
            this.labelComplianceValue.ForeColor = Color.FromArgb(0, 89, 154);
            this.labelComplianceValue.Name = "labelComplianceValue";
            this.labelComplianceValue.PaintType = Label.PaintTypes.PaintBackground;
            this.labelComplianceValue.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelComplianceValue.Trim = false;
            manager.ApplyResources(this.labelPressureUnit, "labelPressureUnit");
            this.labelPressureUnit.BackColor = Color.FromArgb(230, 241, 244);
            this.labelPressureUnit.ForeColor = Color.Black;
            this.labelPressureUnit.Name = "labelPressureUnit";
            this.labelPressureUnit.PaintType = Label.PaintTypes.PaintTab;
            this.labelPressureUnit.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelPressureUnit.RoundCorners = Corners.TopRight;
            this.labelPressureUnit.Trim = false;
            manager.ApplyResources(this.labelGradientUnit, "labelGradientUnit");
            this.labelGradientUnit.BackColor = Color.FromArgb(230, 241, 244);
            this.labelGradientUnit.ForeColor = Color.Black;
            this.labelGradientUnit.Name = "labelGradientUnit";
            this.labelGradientUnit.PaintType = Label.PaintTypes.PaintTab;
            this.labelGradientUnit.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelGradientUnit.RoundCorners = Corners.BottomRight;
            this.labelGradientUnit.Trim = false;
            manager.ApplyResources(this.labelPressureValue, "labelPressureValue");
            this.labelPressureValue.BackColor = Color.FromArgb(230, 241, 244);
            this.labelPressureValue.ForeColor = Color.FromArgb(0, 89, 154);
            this.labelPressureValue.Name = "labelPressureValue";
            this.labelPressureValue.PaintType = Label.PaintTypes.PaintBackground;
            this.labelPressureValue.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelPressureValue.Trim = false;
            manager.ApplyResources(this.labelGradientValue, "labelGradientValue");
            this.labelGradientValue.BackColor = Color.FromArgb(230, 241, 244);
            this.labelGradientValue.ForeColor = Color.FromArgb(0, 89, 154);
            this.labelGradientValue.Name = "labelGradientValue";
            this.labelGradientValue.PaintType = Label.PaintTypes.PaintBackground;
            this.labelGradientValue.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelGradientValue.Trim = false;
            manager.ApplyResources(this.labelVolumeValue, "labelVolumeValue");
            this.labelVolumeValue.BackColor = Color.FromArgb(230, 241, 244);
            this.labelVolumeValue.ForeColor = Color.FromArgb(0, 89, 154);
            this.labelVolumeValue.Name = "labelVolumeValue";
            this.labelVolumeValue.PaintType = Label.PaintTypes.PaintBackground;
            this.labelVolumeValue.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelVolumeValue.Trim = false;
            manager.ApplyResources(this.labelVolumeUnit, "labelVolumeUnit");
            this.labelVolumeUnit.BackColor = Color.FromArgb(230, 241, 244);
            this.labelVolumeUnit.ForeColor = Color.Black;
            this.labelVolumeUnit.Name = "labelVolumeUnit";
            this.labelVolumeUnit.PaintType = Label.PaintTypes.PaintTab;
            this.labelVolumeUnit.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelVolumeUnit.Trim = false;
            manager.ApplyResources(this.labelComplianceUnit, "labelComplianceUnit");
            this.labelComplianceUnit.BackColor = Color.FromArgb(230, 241, 244);
            this.labelComplianceUnit.ForeColor = Color.Black;
            this.labelComplianceUnit.Name = "labelComplianceUnit";
            this.labelComplianceUnit.PaintType = Label.PaintTypes.PaintTab;
            this.labelComplianceUnit.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelComplianceUnit.Trim = false;
            manager.ApplyResources(this.labelCompliance, "labelCompliance");
            this.labelCompliance.BackColor = Color.FromArgb(230, 241, 244);
            this.labelCompliance.ForeColor = Color.Black;
            this.labelCompliance.Name = "labelCompliance";
            this.labelCompliance.PaintType = Label.PaintTypes.PaintTab;
            this.labelCompliance.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelCompliance.RoundCorners = Corners.BottomLeft;
            this.labelCompliance.Trim = false;
            manager.ApplyResources(this.labelVolume, "labelVolume");
            this.labelVolume.BackColor = Color.FromArgb(230, 241, 244);
            this.labelVolume.ForeColor = Color.Black;
            this.labelVolume.Name = "labelVolume";
            this.labelVolume.PaintType = Label.PaintTypes.PaintTab;
            this.labelVolume.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelVolume.RoundCorners = Corners.TopLeft;
            this.labelVolume.Trim = false;
            manager.ApplyResources(this.labelPressure, "labelPressure");
            this.labelPressure.BackColor = Color.FromArgb(230, 241, 244);
            this.labelPressure.ForeColor = Color.Black;
            this.labelPressure.Name = "labelPressure";
            this.labelPressure.PaintType = Label.PaintTypes.PaintTab;
            this.labelPressure.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelPressure.Trim = false;
            manager.ApplyResources(this.labelGradient, "labelGradient");
            this.labelGradient.BackColor = Color.FromArgb(230, 241, 244);
            this.labelGradient.ForeColor = Color.Black;
            this.labelGradient.Name = "labelGradient";
            this.labelGradient.PaintType = Label.PaintTypes.PaintTab;
            this.labelGradient.RequiredIndicatorAlign = ContentAlignment.TopRight;
            this.labelGradient.Trim = false;
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.tableLayoutPanel2);
            base.Name = "TympTextFieldSmall";
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
