namespace ZALNERO.Titan.Suite.UI.CombinedProtocols
{
	partial class ProtocolSelectControl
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
			if (disposing && (components != null))
			{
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
            this.buttonDeleteProtocol = new ZenveNo.UI.Button();
            this.buttonAddProtocol = new ZenveNo.UI.Button();
            this.label = new ZenveNo.UI.Label();
            this.comboBox = new ZenveNo.UI.ComboBox();
            this.panel = new ZenveNo.UI.Panel();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonDeleteProtocol
            // 
            this.buttonDeleteProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDeleteProtocol.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.buttonDeleteProtocol.Image = global::ZALNERO.Titan.Suite.UI.Properties.Resources.ArrowDel;
            this.buttonDeleteProtocol.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonDeleteProtocol.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonDeleteProtocol.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonDeleteProtocol.Location = new System.Drawing.Point(260, 5);
            this.buttonDeleteProtocol.Name = "buttonDeleteProtocol";
            this.buttonDeleteProtocol.Size = new System.Drawing.Size(50, 45);
            this.buttonDeleteProtocol.TabIndex = 0;
            this.buttonDeleteProtocol.Tag = "";
            this.buttonDeleteProtocol.Text = "Del";
            this.buttonDeleteProtocol.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonDeleteProtocol.Click += new System.EventHandler(this.buttonDeleteProtocol_Click);
            // 
            // buttonAddProtocol
            // 
            this.buttonAddProtocol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddProtocol.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.buttonAddProtocol.Image = global::ZALNERO.Titan.Suite.UI.Properties.Resources.ArrowAdd;
            this.buttonAddProtocol.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.buttonAddProtocol.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonAddProtocol.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonAddProtocol.Location = new System.Drawing.Point(210, 5);
            this.buttonAddProtocol.Name = "buttonAddProtocol";
            this.buttonAddProtocol.Size = new System.Drawing.Size(50, 45);
            this.buttonAddProtocol.TabIndex = 1;
            this.buttonAddProtocol.Tag = "";
            this.buttonAddProtocol.Text = "Add";
            this.buttonAddProtocol.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.buttonAddProtocol.Click += new System.EventHandler(this.buttonAddProtocol_Click);
            // 
            // label
            // 
            this.label.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label.BorderWidth = 1F;
            this.label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label.Location = new System.Drawing.Point(3, 3);
            this.label.Margin = new System.Windows.Forms.Padding(0);
            this.label.Name = "label";
            this.label.RequiredIndicatorAlign = System.Drawing.ContentAlignment.TopRight;
            this.label.Size = new System.Drawing.Size(195, 23);
            this.label.TabIndex = 2;
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox
            // 
            this.comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox.BackColor = System.Drawing.SystemColors.Control;
            this.comboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.comboBox.FormattingEnabled = true;
            this.comboBox.IntegralHeight = false;
            this.comboBox.Location = new System.Drawing.Point(3, 26);
            this.comboBox.Margin = new System.Windows.Forms.Padding(0);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(205, 22);
            this.comboBox.TabIndex = 3;
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.panel.Controls.Add(this.buttonDeleteProtocol);
            this.panel.Controls.Add(this.buttonAddProtocol);
            this.panel.Controls.Add(this.label);
            this.panel.Controls.Add(this.comboBox);
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Margin = new System.Windows.Forms.Padding(0);
            this.panel.MinimumSize = new System.Drawing.Size(300, 54);
            this.panel.Name = "panel";
            this.panel.RoundCorners = ZenveNo.UI.Corners.All;
            this.panel.Size = new System.Drawing.Size(314, 54);
            this.panel.TabIndex = 0;
            // 
            // ProtocolSelectControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.panel);
            this.Name = "ProtocolSelectControl";
            this.Size = new System.Drawing.Size(314, 54);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

        private ZenveNo.UI.Label label;
        private ZenveNo.UI.ComboBox comboBox;
        private ZenveNo.UI.Button buttonDeleteProtocol;
        private ZenveNo.UI.Button buttonAddProtocol;
        private ZenveNo.UI.Panel panel;
    }
}
