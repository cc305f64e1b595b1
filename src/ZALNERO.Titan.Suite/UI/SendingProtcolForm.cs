/*
 * Shows a timed progress sequence: loading resets the counter and starts the 25 ms timer, each
 * tick advances it, and at 200 ticks the form closes with OK.
 */
using System;
using System.Windows.Forms;

namespace ZALNERO.Titan.Suite.UI
{
    public partial class SendingProtcolForm : Form
    {
        private int status;

        public SendingProtcolForm()
        {
            InitializeComponent();
        }

        private void SendingProtcolForm_Load(object sender, EventArgs e)
        {
            status = 0;
            timer1.Enabled = true;
            labelStatus.Text = "Waiting for hardware connection ...";
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The modulo makes the bar fill twice: status 0–99 shows 0–99, status 100–199 shows
            // 0–99 again, and status 200 shows 0.
            progressBarStatus.Value = status % 100;
            if (status == 100)
            {
                labelStatus.Text = "Sending protocol ...";
            }

            if (status == 200)
            {
                timer1.Enabled = false;
                DialogResult = DialogResult.OK;
                Close();
            }

            ++status;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            timer1.Enabled = false;
        }
    }
}
