/*
 * Shows a small dialog that collects a typed password: the OK button copies the text box into a
 * field before closing, and callers read it afterwards through Password.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenveNo.UI;

namespace ZALNERO.DPOAE.DPSettingsUI
{
    public class PasswordForm : GradientForm
    {
        #region Private Members 

        /// <summary>
        /// Stays empty unless OK is clicked, so closing the dialog any other way leaves Password as
        /// "".
        /// </summary>
        private String password = "";
        private System.ComponentModel.IContainer components;
        private ZenveNo.UI.Button OKbutton;
        private ZenveNo.UI.Label label1;
        private ZenveNo.UI.TextBox textBox1;

        #endregion

        #region Public Methods 

        public PasswordForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Gui callbacks 

        private void button2_Click(object sender, EventArgs e)
        {
            password = textBox1.Text;
            this.Close();
        }

        private void textBox1_Enter(object sender, EventArgs e)
        {
            // Earlier text is discarded whenever the box gains focus, so the password is always
            // retyped in full.
            textBox1.Text = "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Properties

        public String Password { get { return password; } }

        #endregion

        /// <summary>
        /// AcceptButton lets the Enter key trigger OK and its click handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZALNERO.DPOAE.DPSettingsUI.PasswordForm));
            this.OKbutton = new ZenveNo.UI.Button();
            this.label1 = new ZenveNo.UI.Label();
            this.textBox1 = new ZenveNo.UI.TextBox();
            this.SuspendLayout();
            // 
            // OKbutton
            // 
            resources.ApplyResources(this.OKbutton, "OKbutton");
            this.OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKbutton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Click += new System.EventHandler(this.button2_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // textBox1
            // 
            this.textBox1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBox1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBox1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBox1.Name = "textBox1";
            this.textBox1.TextBackColor = System.Drawing.SystemColors.Window;
            this.textBox1.Enter += new System.EventHandler(this.textBox1_Enter);
            // 
            // PasswordForm
            // 
            this.AcceptButton = this.OKbutton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.OKbutton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasswordForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
