/*
 * Implements a modal dialog for editing an ear side, a header text and an image count of 1 to 5.
 * Callers set the properties before showing the form, and each setter pushes its value into the
 * matching control. Control events copy user edits back into the fields that the getters return;
 * Header is the exception and reads the text box directly. The OK and Cancel buttons carry
 * DialogResult values, so ShowDialog reports which of the two closed the form.
 */
namespace ZALNERO.VO.VOTestUIPrint.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using ZenveNo.UI;
    using ZenveNo.GeneralSuiteAndModuleInterface;

    /// <summary>
    /// Dialog that sets ear side, header text and image count.
    /// </summary>
    public class CommentsProperties : GradientForm
    {
        private EarSide earSide;
        private bool useWhiteborderColor;

        #region Properties

        public String Header
        {
            get
            {
                // While the text box is disabled, the header reads as empty whatever it contains.
                if (textBoxHeader.Enabled == false)
                {
                    return String.Empty;
                }

                return textBoxHeader.Text;
            }
            set
            {
                textBoxHeader.Text = value;
            }
        }

        /// <summary>
        /// The new modifier hides an inherited EarSide member, so code that holds this form as a
        /// GradientForm reaches the base member and skips the radio-button update.
        /// </summary>
        public new EarSide EarSide
        {
            get { return this.earSide;}
            set 
            {
                this.earSide = value;
                this.SetEarSide();
            }
        }

        public int ImageCount
        {
            get { return this.imageCount; }
            // The control only accepts 1 to 5, and NumericUpDown throws
            // ArgumentOutOfRangeException for values outside that range.
            set 
            { 
                this.imageCount = value;
                this.SetImageCount();
            }
        }

        public bool ShowImageInformation
        {
            get { return this.showImageInformation; }
            set 
            { 
                this.showImageInformation = value;
                this.SetshowImageInformation();
            }
        }

        public bool UseWhiteborderColor
        {
            // The setter ignores its value, so this always returns false.
            get { return this.useWhiteborderColor; }
            set { }
        }

        private void SetImageCount() 
        {
            // Assigning Value raises ValueChanged, whose handler writes the same number back into
            // imageCount.
            this.numericImageCount.Value = this.imageCount;
        }
        
        #endregion

        /// <summary>
        /// Starts at 1, matching the control's minimum and initial value.
        /// </summary>
        private int imageCount = 1;
        private bool showImageInformation = true;

        public CommentsProperties()
        {
            InitializeComponent();

            // The Left radio button is checked in InitializeComponent before its handler is
            // attached, so the handler never sets the field; this line brings the field in step
            // with that initial check.
            this.earSide = EarSide.Left;
        }

        private void SetshowImageInformation() 
        { 
        }

        private void SetEarSide()
        {
            // For Both, neither radio button is changed, so the field holds Both while the buttons
            // keep their previous state until the user clicks one.
            if (this.earSide == EarSide.Left)
            {
                this.radioButtonLeft.Checked = true;
            }
            else if (this.earSide == EarSide.Right)
            {
                this.radioButtonRight.Checked = true;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // buttonOk has DialogResult OK, so closing here reports OK to the caller.
            this.Close();
        }

        /// <summary>
        /// Both radio buttons share this handler; Both is recorded only when neither is checked.
        /// </summary>
        private void radioEarSide_Check(object sender, EventArgs e)
        {
            // The buttons are read again on each change, so the field follows whichever button
            // ends up checked.
            if (this.radioButtonLeft.Checked)
            {
                this.earSide = EarSide.Left;
            }
            else if (this.radioButtonRight.Checked)
            {
                this.earSide = EarSide.Right;
            }
            else
            {
                this.earSide = EarSide.Both;
            }
        }

        private void numericImageCount_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the field in step with user edits; the control already limits the value to 1
            // to 5.
            this.imageCount = (int)this.numericImageCount.Value;
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        #region UIComponents
        private ZenveNo.UI.GroupBox groupBoxEar;
        private ZenveNo.UI.RadioButton radioButtonRight;
        private ZenveNo.UI.RadioButton radioButtonLeft;
        private ZenveNo.UI.Button buttonOk;
        private ZenveNo.UI.Button buttonCancel;
        private ZenveNo.UI.GroupBox groupBox2;
        private ZenveNo.UI.Label label1;
        private System.Windows.Forms.TextBox textBoxHeader;
        private ZenveNo.UI.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown numericImageCount;
        private ZenveNo.UI.Label label2;
        private ZenveNo.UI.Label label5;
        private ZenveNo.UI.Label label3;
        #endregion

        /// <summary>
        /// The components container stays null unless something adds to it, so only the base class
        /// disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and text come from the form's resource file through ApplyResources. This method
        /// also wires the event handlers, sets the 1 to 5 range of numericImageCount, and maps
        /// Enter and Esc to the OK and Cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommentsProperties));
            this.groupBoxEar = new ZenveNo.UI.GroupBox();
            this.radioButtonRight = new ZenveNo.UI.RadioButton();
            this.radioButtonLeft = new ZenveNo.UI.RadioButton();
            this.buttonOk = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.groupBox2 = new ZenveNo.UI.GroupBox();
            this.label1 = new ZenveNo.UI.Label();
            this.textBoxHeader = new System.Windows.Forms.TextBox();
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.numericImageCount = new System.Windows.Forms.NumericUpDown();
            this.label5 = new ZenveNo.UI.Label();
            this.label2 = new ZenveNo.UI.Label();
            this.label3 = new ZenveNo.UI.Label();
            this.groupBoxEar.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericImageCount)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxEar
            // 
            this.groupBoxEar.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBoxEar.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxEar.Controls.Add(this.radioButtonRight);
            this.groupBoxEar.Controls.Add(this.radioButtonLeft);
            resources.ApplyResources(this.groupBoxEar, "groupBoxEar");
            this.groupBoxEar.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBoxEar.Name = "groupBoxEar";
            this.groupBoxEar.TabStop = false;
            // 
            // radioButtonRight
            // 
            resources.ApplyResources(this.radioButtonRight, "radioButtonRight");
            this.radioButtonRight.ForeColor = System.Drawing.Color.White;
            this.radioButtonRight.Image = null;
            this.radioButtonRight.Name = "radioButtonRight";
            this.radioButtonRight.TabStop = true;
            this.radioButtonRight.UseVisualStyleBackColor = true;
            this.radioButtonRight.CheckedChanged += new System.EventHandler(this.radioEarSide_Check);
            // 
            // radioButtonLeft
            // 
            resources.ApplyResources(this.radioButtonLeft, "radioButtonLeft");
            this.radioButtonLeft.Checked = true;
            this.radioButtonLeft.ForeColor = System.Drawing.Color.White;
            this.radioButtonLeft.Image = null;
            this.radioButtonLeft.Name = "radioButtonLeft";
            this.radioButtonLeft.TabStop = true;
            this.radioButtonLeft.UseVisualStyleBackColor = true;
            this.radioButtonLeft.CheckedChanged += new System.EventHandler(this.radioEarSide_Check);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // groupBox2
            // 
            this.groupBox2.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBox2.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.textBoxHeader);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBoxHeader
            // 
            resources.ApplyResources(this.textBoxHeader, "textBoxHeader");
            this.textBoxHeader.Name = "textBoxHeader";
            // 
            // groupBox1
            // 
            this.groupBox1.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.numericImageCount);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // numericImageCount
            // 
            resources.ApplyResources(this.numericImageCount, "numericImageCount");
            this.numericImageCount.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericImageCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericImageCount.Name = "numericImageCount";
            this.numericImageCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericImageCount.ValueChanged += new System.EventHandler(this.numericImageCount_ValueChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CommentsProperties
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxEar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommentsProperties";
            this.ShowIcon = false;
            this.groupBoxEar.ResumeLayout(false);
            this.groupBoxEar.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericImageCount)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
