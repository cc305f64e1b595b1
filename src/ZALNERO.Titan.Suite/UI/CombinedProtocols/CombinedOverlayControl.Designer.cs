using ZenveNo.UI;

namespace ZALNERO.Titan.Suite.UI.CombinedProtocols
{
	partial class CombinedOverlayControl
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
            ZenveNo.UI.MenuGroupBox testPanelTop;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CombinedOverlayControl));
            this.scrollPanel = new ZenveNo.UI.ScrollPanel();
            this.testPanel = new ZenveNo.UI.Panel();
            this.saveButton = new ZenveNo.UI.IconButton();
            this.printButton = new ZenveNo.UI.IconButton();
            this.startButton = new ZenveNo.UI.StartButton();
            testPanelTop = new ZenveNo.UI.MenuGroupBox();
            testPanelTop.SuspendLayout();
            this.scrollPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // testPanelTop
            // 
            testPanelTop.CanToggle = false;
            testPanelTop.CaptionAlignment = System.Drawing.StringAlignment.Center;
            testPanelTop.CaptionFormatFlag = ZenveNo.UI.MenuGroupBox.FormatFlag.None;
            testPanelTop.CaptionHeight = 32;
            testPanelTop.CaptionStyle = ZenveNo.UI.MenuGroupBox.CaptionStyleEnum.LargeText;
            testPanelTop.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            testPanelTop.Controls.Add(this.scrollPanel);
            testPanelTop.Controls.Add(this.saveButton);
            testPanelTop.Controls.Add(this.printButton);
            testPanelTop.ForeColor = System.Drawing.Color.White;
            testPanelTop.HideControlsInCaption = false;
            testPanelTop.Location = new System.Drawing.Point(0, 0);
            testPanelTop.Margin = new System.Windows.Forms.Padding(0);
            testPanelTop.MinimumSize = new System.Drawing.Size(0, 0);
            testPanelTop.Name = "testPanelTop";
            testPanelTop.Padding = new System.Windows.Forms.Padding(12, 8, 12, 8);
            testPanelTop.Size = new System.Drawing.Size(209, 163);
            testPanelTop.TabIndex = 2;
            // 
            // scrollPanel
            // 
            this.scrollPanel.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.scrollPanel.Controls.Add(this.testPanel);
            this.scrollPanel.Location = new System.Drawing.Point(3, 38);
            this.scrollPanel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.ScrollPaintType = ZenveNo.UI.HScrollBar.PaintTypes.Normal;
            this.scrollPanel.Size = new System.Drawing.Size(199, 122);
            this.scrollPanel.TabIndex = 6;
            // 
            // testPanel
            // 
            this.testPanel.AutoSize = true;
            this.testPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.testPanel.Location = new System.Drawing.Point(0, 0);
            this.testPanel.Margin = new System.Windows.Forms.Padding(0);
            this.testPanel.Name = "testPanel";
            this.testPanel.Size = new System.Drawing.Size(0, 0);
            this.testPanel.TabIndex = 8;
            // 
            // saveButton
            // 
            this.saveButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.saveButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.saveButton.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.saveButton.Image = ((System.Drawing.Image)(resources.GetObject("saveButton.Image")));
            this.saveButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.saveButton.Location = new System.Drawing.Point(140, 11);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(24, 24);
            this.saveButton.TabIndex = 4;
            this.saveButton.Click += new System.EventHandler(this.OnSave);
            // 
            // printButton
            // 
            this.printButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.printButton.Hotkey = System.Drawing.Text.HotkeyPrefix.None;
            this.printButton.Image = ((System.Drawing.Image)(resources.GetObject("printButton.Image")));
            this.printButton.ImageTransparentColor = System.Drawing.Color.Empty;
            this.printButton.Location = new System.Drawing.Point(170, 11);
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size(24, 24);
            this.printButton.TabIndex = 5;
            this.printButton.Click += new System.EventHandler(this.OnPrint);
            // 
            // startButton
            // 
            this.startButton.BackColor = System.Drawing.Color.Transparent;
            this.startButton.Location = new System.Drawing.Point(10, 173);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(192, 85);
            this.startButton.TabIndex = 6;
            this.startButton.Text = "";
            this.startButton.UseVisualStyleBackColor = false;
            this.startButton.Click += new System.EventHandler(this.OnStart);
            // 
            // CombinedOverlayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.startButton);
            this.Controls.Add(testPanelTop);
            this.Name = "CombinedOverlayControl";
            this.Size = new System.Drawing.Size(209, 258);
            this.Load += new System.EventHandler(this.TestListControl_Load);
            testPanelTop.ResumeLayout(false);
            this.scrollPanel.ResumeLayout(false);
            this.scrollPanel.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion

	    protected IconButton saveButton;
	    protected IconButton printButton;
	    private ScrollPanel scrollPanel;
	    private Panel testPanel;
        private StartButton startButton;
	}
}
