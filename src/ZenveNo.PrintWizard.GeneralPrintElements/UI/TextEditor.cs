/*
 * Modal dialog that edits a text element's text, font, fit-to-size, wrap and horizontal alignment.
 * Its public properties forward to child controls: the text box for EditText, fontEditor1 for
 * FitToSize and Wrap, and horizontalAlign1 for the alignment. The two change handlers copy the
 * chosen font and alignment onto the text box, so it previews the result. The OK and Cancel
 * buttons set DialogResult, and callers read the properties back after ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
	/// <summary>
	/// Dialog for editing a text element's text, font and alignment.
	/// </summary>
	public class TextEditor : ZenveNo.UI.GradientForm
	{
		private ZenveNo.UI.TextBox textBoxText;
        private ZenveNo.UI.TableLayoutPanel tableLayoutPanel1;
		private System.ComponentModel.IContainer components;
        private ZenveNo.UI.Button buttonOk;
        private ZenveNo.UI.Button buttonCancel;
        private ZenveNo.PrintWizard.GeneralPrintElements.UI.HorizontalAlign horizontalAlign1;
        private ZenveNo.PrintWizard.GeneralPrintElements.UI.FontEditor fontEditor1;

		/// <summary>
		/// Initializes a new instance of the <see cref="TextEditor"/> class.
		/// </summary>
		/// <param name="text">
		/// Text to be edited.
		/// </param>
		public TextEditor(string text) : this()
		{
			// Chaining to this() runs InitializeComponent first, so textBoxText exists before the
			// text is assigned.
			this.EditText = text;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TextEditor"/> class.
		/// </summary>
		public TextEditor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        public string EditText
        {
            get
            {
                return textBoxText.Text;
            }
            set
            {
                textBoxText.Text = value;
            }
        }

        public bool FitToSize
        {
            get { return fontEditor1.FitToSize; }
            set { fontEditor1.FitToSize = value; }
        }

        public bool Wrap
        {
            get { return fontEditor1.Wrap; }
            set { fontEditor1.Wrap = value; }
        }

        /// <summary>
        /// Reads the selector control, not the text box's TextAlign.
        /// </summary>
        public HorizontalAlignment HorizontalAlignment
        {
            get { return horizontalAlign1.HorizontalAlignment; }
            set { horizontalAlign1.HorizontalAlignment = value; }
        }

        /// <summary>
        /// The getter returns the text box font, which SetFont updates whenever fontEditor1
        /// changes. The setter updates both controls, so the preview and the editor start from the
        /// same font.
        /// </summary>
        public Font TextFont
        {
            get { return textBoxText.Font; }
            set 
            { 
                textBoxText.Font = value;
                fontEditor1.SetFont(value);
            }
        }

        /// <summary>
        /// Wired to fontEditor1.TextFontChanged in InitializeComponent.
        /// </summary>
        private void fontEditor_TextFontChanged(object sender, EventArgs e)
        {
            SetFont();
        }

        /// <summary>
        /// Wired to horizontalAlign1.TextAlignChanged, and mirrors the selection onto the text box
        /// for preview.
        /// </summary>
        private void horizontalAlign1_HorizontalAlignmentChanged(object sender, EventArgs e)
        {

            this.textBoxText.TextAlign = this.horizontalAlign1.HorizontalAlignment;
        }


        private void SetFont()
        {
            textBoxText.Font = fontEditor1.GetFont();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextEditor));
            this.textBoxText = new ZenveNo.UI.TextBox();
            this.tableLayoutPanel1 = new ZenveNo.UI.TableLayoutPanel();
            this.buttonOk = new ZenveNo.UI.Button();
            this.buttonCancel = new ZenveNo.UI.Button();
            this.horizontalAlign1 = new ZenveNo.PrintWizard.GeneralPrintElements.UI.HorizontalAlign();
            this.fontEditor1 = new ZenveNo.PrintWizard.GeneralPrintElements.UI.FontEditor();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxText
            // 
            this.textBoxText.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxText.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxText, "textBoxText");
            this.tableLayoutPanel1.SetColumnSpan(this.textBoxText, 2);
            this.textBoxText.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxText.Name = "textBoxText";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.textBoxText, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonOk, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.horizontalAlign1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.fontEditor1, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonOk.Name = "buttonOk";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // horizontalAlign1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.horizontalAlign1, 2);
            resources.ApplyResources(this.horizontalAlign1, "horizontalAlign1");
            this.horizontalAlign1.HorizontalAlignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.horizontalAlign1.MinimumSize = new System.Drawing.Size(286, 32);
            this.horizontalAlign1.Name = "horizontalAlign1";
            this.horizontalAlign1.TextAlignChanged += new System.EventHandler(this.horizontalAlign1_HorizontalAlignmentChanged);
            // 
            // fontEditor1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.fontEditor1, 2);
            resources.ApplyResources(this.fontEditor1, "fontEditor1");
            this.fontEditor1.EnableFitToSize = true;
            this.fontEditor1.FitToSize = false;
            this.fontEditor1.Name = "fontEditor1";
            this.fontEditor1.Wrap = false;
            this.fontEditor1.TextFontChanged += new System.EventHandler(this.fontEditor_TextFontChanged);
            // 
            // TextEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.Name = "TextEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
