/*
 * Shows trace output in a read-only text box inside a sizable tool window. The constructor creates
 * a listener bound to that box, registers it with the process-wide Trace listeners and turns on
 * auto-flush. Dispose, or the finalizer as a fallback, unregisters it again. A button toggles the
 * listener's Pause flag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using ZenveNo.UI;
using ZenveNo.Debug.Properties;

namespace ZenveNo.Debug
{
	public class TraceOutput : GradientForm
	{
		private System.ComponentModel.IContainer components;

		private readonly IATraceListener listener;
		private ZenveNo.UI.TextBox textBoxOutput;
		private ZenveNo.UI.Button buttonPause;

		public TraceOutput()
		{
			InitializeComponent();

			// The listener is built after InitializeComponent because it needs the text box to
			// exist already.
			listener = new IATraceListener( textBoxOutput );
			Trace.Listeners.Add( listener );
			// AutoFlush is a global setting, so it affects every registered listener and not just
			// this one.
			Trace.AutoFlush = true;
		}

		~TraceOutput()
		{
			Trace.Listeners.Remove( listener );
			Trace.AutoFlush = false;
		}
 
		private void buttonPause_Click(object sender, System.EventArgs e)
		{
			// The button caption shows the action the next click will take: Continue while paused,
			// Pause while running.
			if( !listener.Pause )
			{
				listener.Pause = true;
				buttonPause.Text = Resources.Continue;
			}
			else
			{
				listener.Pause = false;
				buttonPause.Text = Resources.Pause;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			if( disposing )
			{
				// Unregistering here detaches the listener from Trace so it no longer receives
				// output.
				Trace.Listeners.Remove( listener );
				Trace.AutoFlush = false;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TraceOutput));
			this.textBoxOutput = new ZenveNo.UI.TextBox();
			this.buttonPause = new ZenveNo.UI.Button();
			this.SuspendLayout();
			// 
			// textBoxOutput
			// 
			resources.ApplyResources(this.textBoxOutput, "textBoxOutput");
			this.textBoxOutput.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
			this.textBoxOutput.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
			this.textBoxOutput.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
			this.textBoxOutput.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBoxOutput.Name = "textBoxOutput";
			this.textBoxOutput.ReadOnly = true;
			this.textBoxOutput.TextBackColor = System.Drawing.SystemColors.Window;
			// 
			// buttonPause
			// 
			resources.ApplyResources(this.buttonPause, "buttonPause");
			this.buttonPause.ImageTransparentColor = System.Drawing.Color.Empty;
			this.buttonPause.Name = "buttonPause";
			this.buttonPause.Click += new System.EventHandler(this.buttonPause_Click);
			// 
			// TraceOutput
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.buttonPause);
			this.Controls.Add(this.textBoxOutput);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "TraceOutput";
			this.ShowIcon = false;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
