namespace ZenveNo.UI.CalibrationUi.Hardware
{
    partial class BlueToothSettings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlueToothSettings));
            this.groupBoxRemote = new GroupBox();
            this.buttonReadBuffer = new Button();
            this.textBoxResponse = new TextBox();
            this.buttonSendCommand = new Button();
            this.textBoxCommand = new TextBox();
            this.groupBox1 = new GroupBox();
            this.buttonTestSetup = new Button();
            this.buttonAutoSetup = new Button();
            this.groupBoxBaudrate = new GroupBox();
            this.buttonSendBaudRate = new Button();
            this.comboBoxBaudRate = new ComboBox();
            this.buttonClearParing = new Button();
            this.groupBoxRemote.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxBaudrate.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxRemote
            // 
            resources.ApplyResources(this.groupBoxRemote, "groupBoxRemote");
            this.groupBoxRemote.CaptionFormat = Wrap.None;
            this.groupBoxRemote.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxRemote.Controls.Add(this.buttonReadBuffer);
            this.groupBoxRemote.Controls.Add(this.textBoxResponse);
            this.groupBoxRemote.Controls.Add(this.buttonSendCommand);
            this.groupBoxRemote.Controls.Add(this.textBoxCommand);
            this.groupBoxRemote.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBoxRemote.Name = "groupBoxRemote";
            this.groupBoxRemote.TabStop = false;
            // 
            // buttonReadBuffer
            // 
            this.buttonReadBuffer.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonReadBuffer, "buttonReadBuffer");
            this.buttonReadBuffer.Name = "buttonReadBuffer";
            this.buttonReadBuffer.Click += new System.EventHandler(this.buttonReadBuffer_Click);
            // 
            // textBoxResponse
            // 
            resources.ApplyResources(this.textBoxResponse, "textBoxResponse");
            this.textBoxResponse.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxResponse.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.textBoxResponse.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxResponse.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxResponse.Name = "textBoxResponse";
            this.textBoxResponse.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // buttonSendCommand
            // 
            this.buttonSendCommand.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonSendCommand, "buttonSendCommand");
            this.buttonSendCommand.Name = "buttonSendCommand";
            this.buttonSendCommand.Click += new System.EventHandler(this.buttonSendCommand_Click);
            // 
            // textBoxCommand
            // 
            this.textBoxCommand.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.textBoxCommand.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            resources.ApplyResources(this.textBoxCommand, "textBoxCommand");
            this.textBoxCommand.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.textBoxCommand.ForeColor = System.Drawing.SystemColors.WindowText;
            this.textBoxCommand.Name = "textBoxCommand";
            this.textBoxCommand.TextBackColor = System.Drawing.SystemColors.Window;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.CaptionFormat = Wrap.None;
            this.groupBox1.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBox1.Controls.Add(this.buttonClearParing);
            this.groupBox1.Controls.Add(this.buttonTestSetup);
            this.groupBox1.Controls.Add(this.buttonAutoSetup);
            this.groupBox1.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // buttonTestSetup
            // 
            resources.ApplyResources(this.buttonTestSetup, "buttonTestSetup");
            this.buttonTestSetup.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonTestSetup.Name = "buttonTestSetup";
            this.buttonTestSetup.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // buttonAutoSetup
            // 
            this.buttonAutoSetup.ImageTransparentColor = System.Drawing.Color.Empty;
            resources.ApplyResources(this.buttonAutoSetup, "buttonAutoSetup");
            this.buttonAutoSetup.Name = "buttonAutoSetup";
            this.buttonAutoSetup.Click += new System.EventHandler(this.buttonAutoSetup_Click);
            // 
            // groupBoxBaudrate
            // 
            resources.ApplyResources(this.groupBoxBaudrate, "groupBoxBaudrate");
            this.groupBoxBaudrate.CaptionFormat = Wrap.None;
            this.groupBoxBaudrate.CaptionTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.groupBoxBaudrate.Controls.Add(this.buttonSendBaudRate);
            this.groupBoxBaudrate.Controls.Add(this.comboBoxBaudRate);
            this.groupBoxBaudrate.MinimumSize = new System.Drawing.Size(0, 0);
            this.groupBoxBaudrate.Name = "groupBoxBaudrate";
            this.groupBoxBaudrate.TabStop = false;
            // 
            // buttonSendBaudRate
            // 
            resources.ApplyResources(this.buttonSendBaudRate, "buttonSendBaudRate");
            this.buttonSendBaudRate.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonSendBaudRate.Name = "buttonSendBaudRate";
            this.buttonSendBaudRate.Click += new System.EventHandler(this.buttonSendBaudRate_Click);
            // 
            // comboBoxBaudRate
            // 
            resources.ApplyResources(this.comboBoxBaudRate, "comboBoxBaudRate");
            this.comboBoxBaudRate.BackColor = System.Drawing.SystemColors.Control;
            this.comboBoxBaudRate.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxBaudRate.FormattingEnabled = true;
            this.comboBoxBaudRate.Name = "comboBoxBaudRate";
            // 
            // buttonClearParing
            // 
            resources.ApplyResources(this.buttonClearParing, "buttonClearParing");
            this.buttonClearParing.ImageTransparentColor = System.Drawing.Color.Empty;
            this.buttonClearParing.Name = "buttonClearParing";
            this.buttonClearParing.Click += new System.EventHandler(this.buttonClearParing_Click);
            // 
            // BlueToothSettings
            // 
            this.BackColor = System.Drawing.Color.Teal;
            this.Controls.Add(this.groupBoxRemote);
            this.Controls.Add(this.groupBoxBaudrate);
            this.Controls.Add(this.groupBox1);
            this.Name = "BlueToothSettings";
            this.groupBoxRemote.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBoxBaudrate.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private GroupBox groupBoxRemote;
        private Button buttonReadBuffer;
        private TextBox textBoxResponse;
        private Button buttonSendCommand;
        private TextBox textBoxCommand;
        private GroupBox groupBox1;
        private Button buttonTestSetup;
        private Button buttonAutoSetup;
        private GroupBox groupBoxBaudrate;
        private Button buttonSendBaudRate;
        private ComboBox comboBoxBaudRate;
        private Button buttonClearParing;
    }
}
