/*
 * Modal settings dialog for the image print element, covering ear side, image count (1 to 5),
 * header text, image information, pen strokes and white border. Each property setter stores the
 * value and pushes it into its control, while the control events write user changes back into the
 * fields, so the fields and controls stay matched. OK closes the dialog with DialogResult.OK
 * through its click handler, Cancel does so through CancelButton, and the caller reads the
 * properties afterwards.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.UI;

namespace ZALNERO.VO.VOTestUIPrint.UI
{
    /// <summary>
    /// Dialog for the image print settings
    /// </summary>
    public class GraphType : GradientForm
	{
        /// <summary>
        /// Matches the numeric control's starting value and its minimum of 1.
        /// </summary>
        private const int imageCountDefault = 1;

        private int imageCount = imageCountDefault;
        private bool showImageInformation = true;
        private bool showPenstroke = true;
        /// <summary>
        /// Set to Left in the constructor, matching the radio button the designer code checks.
        /// </summary>
        private EarSide earSide;
	    private bool useWhiteborderColor;
	    private IContainer components;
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
        private ZenveNo.UI.CheckBox checkBoxShowInformation;
        private ZenveNo.UI.Label label3;
        private ZenveNo.UI.Label label4;
        private ZenveNo.UI.CheckBox checkBoxUseWhiteBorder;
        private ZenveNo.UI.CheckBox checkBoxShowPenStroke;
        private ZenveNo.UI.Label label5;

		//Constructor
        /// <summary>
        /// Constructor for the GraphType dialog
        /// </summary>
		public GraphType()
		{
			InitializeComponent();

            earSide = EarSide.Left;
		}

        /// <summary>
        /// Whether the pen strokes are drawn on the images
        /// </summary>
        public bool ShowPenstroke
        {
            get
            {
                return showPenstroke;
            }
            set
            {
                showPenstroke = value;
                // Setting Checked raises CheckedChanged, which calls this setter again with the
                // same value; that second assignment changes nothing, so the loop stops.
                checkBoxShowPenStroke.Checked = ShowPenstroke;
            }
        }

        /// <summary>
        /// Header printed above the images
        /// </summary>
        public string Header
        {
            get
            {
                // A disabled header box yields an empty string, whatever text it holds.
                if (!textBoxHeader.Enabled) return string.Empty;
                return textBoxHeader.Text;
            }
            set
            {
                textBoxHeader.Text = value;
            }
        }

        /// <summary>
        /// Ear side of the images to print
        /// </summary>
        public EarSide EarSide
        {
            get
            {
                return earSide;
            }
            set
            {
                earSide = value;
                // Only Left and Right move a radio button; Both leaves the buttons as they are.
                SetEarSide();
            }
        }

        /// <summary>
        /// Number of images to print
        /// </summary>
        public int ImageCount
        {
            get
            {
                return imageCount;
            }
            set
            {
                imageCount = value;
                // NumericUpDown throws when the value falls outside its range of 1 to 5, so
                // callers must pass a count in that range.
                SetImageCount();
            }
        }

        /// <summary>
        /// Whether information is printed on the images
        /// </summary>
        public bool ShowImageInformation
        {
            get
            {
                return showImageInformation;
            }
            set
            {
                showImageInformation = value;
                SetshowImageInformation();
            }
        }

        public bool UseWhiteborderColor
        {
            get
            {
                return useWhiteborderColor;
            }
            set
            {
                // The checkbox is set first, and its CheckedChanged handler writes the same value
                // to the field.
                checkBoxUseWhiteBorder.Checked = value;
                useWhiteborderColor = value;
            }
        }

        private void SetImageCount()
        {
            numericImageCount.Value = imageCount;
        }

        private void SetshowImageInformation()
        {
            checkBoxShowInformation.Checked = ShowImageInformation;
        }

        private void SetEarSide()
        {
            if (earSide == EarSide.Left)
            {
                radioButtonLeft.Checked = true;
            }
            else if (earSide == EarSide.Right)
            {
                radioButtonRight.Checked = true;
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // buttonOk carries DialogResult.OK, so ShowDialog returns OK after this close.
            Close();
        }

        private void radioEarSide_Check(object sender, EventArgs e)
        {
            // Shared by both radio buttons; when neither is checked, the side becomes Both.
            if (radioButtonLeft.Checked) earSide = EarSide.Left;
            else if (radioButtonRight.Checked) earSide = EarSide.Right;
            else earSide = EarSide.Both;
        }

        private void numericImageCount_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the field in step with the spinner; the value is not pushed back to the
            // control.
            imageCount = (int)numericImageCount.Value;
        }

        private void checkBoxShowInformation_CheckedChanged(object sender, EventArgs e)
        {
            ShowImageInformation = checkBoxShowInformation.Checked;
        }

        private void checkBoxUseWhiteBorder_CheckedChanged(object sender, EventArgs e)
        {
            useWhiteborderColor = checkBoxUseWhiteBorder.Checked;
        }

        private void checkBoxShowPenStroke_CheckedChanged(object sender, EventArgs e)
        {
            ShowPenstroke = checkBoxShowPenStroke.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GraphType));
            this.groupBoxEar = new ZenveNo.UI.GroupBox();
            this.radioButtonRight = new ZenveNo.UI.RadioButton();
            this.radioButtonLeft = new ZenveNo.UI.RadioButton();
            this.buttonOk = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.groupBox2 = new ZenveNo.UI.GroupBox();
            this.label1 = new ZenveNo.UI.Label();
            this.textBoxHeader = new System.Windows.Forms.TextBox();
            this.groupBox1 = new ZenveNo.UI.GroupBox();
            this.checkBoxUseWhiteBorder = new ZenveNo.UI.CheckBox();
            this.checkBoxShowPenStroke = new ZenveNo.UI.CheckBox();
            this.checkBoxShowInformation = new ZenveNo.UI.CheckBox();
            this.numericImageCount = new System.Windows.Forms.NumericUpDown();
            this.label4 = new ZenveNo.UI.Label();
            this.label5 = new ZenveNo.UI.Label();
            this.label3 = new ZenveNo.UI.Label();
            this.label2 = new ZenveNo.UI.Label();
            this.groupBoxEar.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)this.numericImageCount).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxEar
            // 
            this.groupBoxEar.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBoxEar.CaptionTextAlign = HorizontalAlignment.Left;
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
            this.radioButtonRight.CheckedChanged += new EventHandler(this.radioEarSide_Check);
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
            this.radioButtonLeft.CheckedChanged += new EventHandler(this.radioEarSide_Check);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // groupBox2
            // 
            this.groupBox2.CaptionFormat = ZenveNo.UI.Wrap.None;
            this.groupBox2.CaptionTextAlign = HorizontalAlignment.Left;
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
            this.groupBox1.CaptionTextAlign = HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.checkBoxUseWhiteBorder);
            this.groupBox1.Controls.Add(this.checkBoxShowPenStroke);
            this.groupBox1.Controls.Add(this.checkBoxShowInformation);
            this.groupBox1.Controls.Add(this.numericImageCount);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkBoxUseWhiteBorder
            // 
            resources.ApplyResources(this.checkBoxUseWhiteBorder, "checkBoxUseWhiteBorder");
            this.checkBoxUseWhiteBorder.ForeColor = System.Drawing.Color.White;
            this.checkBoxUseWhiteBorder.Image = null;
            this.checkBoxUseWhiteBorder.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxUseWhiteBorder.Name = "checkBoxUseWhiteBorder";
            this.checkBoxUseWhiteBorder.UseVisualStyleBackColor = true;
            this.checkBoxUseWhiteBorder.CheckedChanged += new EventHandler(this.checkBoxUseWhiteBorder_CheckedChanged);
            // 
            // checkBoxShowPenStroke
            // 
            resources.ApplyResources(this.checkBoxShowPenStroke, "checkBoxShowPenStroke");
            this.checkBoxShowPenStroke.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowPenStroke.Image = null;
            this.checkBoxShowPenStroke.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxShowPenStroke.Name = "checkBoxShowPenStroke";
            this.checkBoxShowPenStroke.UseVisualStyleBackColor = true;
            this.checkBoxShowPenStroke.CheckedChanged += new EventHandler(this.checkBoxShowPenStroke_CheckedChanged);
            // 
            // checkBoxShowInformation
            // 
            resources.ApplyResources(this.checkBoxShowInformation, "checkBoxShowInformation");
            this.checkBoxShowInformation.ForeColor = System.Drawing.Color.White;
            this.checkBoxShowInformation.Image = null;
            this.checkBoxShowInformation.MinimumSize = new System.Drawing.Size(0, 0);
            this.checkBoxShowInformation.Name = "checkBoxShowInformation";
            this.checkBoxShowInformation.UseVisualStyleBackColor = true;
            this.checkBoxShowInformation.CheckedChanged += new EventHandler(this.checkBoxShowInformation_CheckedChanged);
            // 
            // numericImageCount
            // 
            resources.ApplyResources(this.numericImageCount, "numericImageCount");
            this.numericImageCount.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericImageCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericImageCount.Name = "numericImageCount";
            this.numericImageCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericImageCount.ValueChanged += new EventHandler(this.numericImageCount_ValueChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.label4.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.label5.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.label3.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.label2.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // GraphType
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxEar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GraphType";
            this.ShowIcon = false;
            this.groupBoxEar.ResumeLayout(false);
            this.groupBoxEar.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)this.numericImageCount).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
