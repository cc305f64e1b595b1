using ZenveNoControls = ZenveNo.UI;

namespace ZenveNo.UI.CalibrationUi.Audiometer
{
    partial class SingleTransducerSetupControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTransducerName = new ZenveNoControls.Label();
            this.comboBoxType = new ZenveNoControls.ComboBox();
            this.textBoxSerialLeft = new ZenveNoControls.TextBox();
            this.textBoxSerialRight = new ZenveNoControls.TextBox();
            this.textBoxSerialMono = new ZenveNoControls.TextBox();
            this.SuspendLayout();
            // 
            // labelTransducerName
            // 
            this.labelTransducerName.AutoSize = true;
            this.labelTransducerName.Location = new System.Drawing.Point(3, 10);
            this.labelTransducerName.Margin = new System.Windows.Forms.Padding(3);
            this.labelTransducerName.Name = "labelTransducerName";
            this.labelTransducerName.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.labelTransducerName.Size = new System.Drawing.Size(84, 13);
            this.labelTransducerName.TabIndex = 1;
            this.labelTransducerName.Text = "Headset phone:";
            // 
            // comboBoxType
            // 
            this.comboBoxType.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.comboBoxType.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.IntegralHeight = false;
            this.comboBoxType.Location = new System.Drawing.Point(144, 5);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(121, 22);
            this.comboBoxType.TabIndex = 2;
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // textBoxSerialLeft
            // 
            this.textBoxSerialLeft.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxSerialLeft.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxSerialLeft.AutoSize = false;
            this.textBoxSerialLeft.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxSerialLeft.Location = new System.Drawing.Point(271, 3);
            this.textBoxSerialLeft.Name = "textBoxSerialLeft";
            this.textBoxSerialLeft.Size = new System.Drawing.Size(100, 26);
            this.textBoxSerialLeft.TabIndex = 3;
            this.textBoxSerialLeft.Text = "Left";
            this.textBoxSerialLeft.TextChanged += new System.EventHandler(this.textBoxSerialLeft_TextChanged);
            // 
            // textBoxSerialRight
            // 
            this.textBoxSerialRight.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxSerialRight.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxSerialRight.AutoSize = false;
            this.textBoxSerialRight.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxSerialRight.Location = new System.Drawing.Point(377, 3);
            this.textBoxSerialRight.Name = "textBoxSerialRight";
            this.textBoxSerialRight.Size = new System.Drawing.Size(100, 26);
            this.textBoxSerialRight.TabIndex = 4;
            this.textBoxSerialRight.Text = "Right";
            this.textBoxSerialRight.TextChanged += new System.EventHandler(this.textBoxSerialRight_TextChanged);
            // 
            // textBoxSerialMono
            // 
            this.textBoxSerialMono.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxSerialMono.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxSerialMono.AutoSize = false;
            this.textBoxSerialMono.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxSerialMono.Location = new System.Drawing.Point(324, 3);
            this.textBoxSerialMono.Name = "textBoxSerialMono";
            this.textBoxSerialMono.Size = new System.Drawing.Size(100, 26);
            this.textBoxSerialMono.TabIndex = 3;
            this.textBoxSerialMono.Text = "Mono";
            this.textBoxSerialMono.Visible = false;
            this.textBoxSerialMono.TextChanged += new System.EventHandler(this.textBoxSerialMono_TextChanged);
            // 
            // SingleTransducerSetupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.labelTransducerName);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.textBoxSerialMono);
            this.Controls.Add(this.textBoxSerialLeft);
            this.Controls.Add(this.textBoxSerialRight);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SingleTransducerSetupControl";
            this.Size = new System.Drawing.Size(480, 32);
            this.Load += new System.EventHandler(this.SingleTransducerSetupControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ZenveNoControls.Label labelTransducerName;
        private ZenveNoControls.ComboBox comboBoxType;
        private ZenveNoControls.TextBox textBoxSerialLeft;
        private ZenveNoControls.TextBox textBoxSerialRight;
        private ZenveNoControls.TextBox textBoxSerialMono;
    }
}
