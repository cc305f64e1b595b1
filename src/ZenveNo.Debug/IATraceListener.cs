using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace ZenveNo.Debug
{
    /// <summary>
    /// A trace listener that appends the traced text to a text box; while paused, text is
    /// dropped. Text traced on another thread is passed to the text box's thread.
    /// </summary>
    public class IATraceListener : TraceListener
    {
        private readonly TextBoxBase textBox;

        public IATraceListener(TextBoxBase textBox)
        {
            this.textBox = textBox;
        }

        public bool Pause { get; set; }

        public override void Write(string message)
        {
            if (Pause || textBox.IsDisposed)
            {
                return;
            }
            if (textBox.InvokeRequired)
            {
                if (textBox.IsHandleCreated)
                {
                    textBox.BeginInvoke(new Action<string>(Write), message);
                }
                return;
            }
            textBox.AppendText(message);
        }

        public override void WriteLine(string message)
        {
            Write(message + Environment.NewLine);
        }
    }
}
