/*
 * Colours and labels a result banner from a TestStatus flag set. The Status setter goes through
 * SetStatus, which re-posts itself to the UI thread when needed, then resets to a neutral look
 * before applying the highest-priority flag.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using ZenveNo.UI;
using ZALNERO.DPOAE.DPCommon;

namespace ZALNERO.DPOAE.UI.DPTestUI
{
    public partial class PassReferStatus : UserControl
    {
        TestStatus status;

        public TestStatus Status
        {
            set
            {

                SetStatus(value);
            }
            get
            {
                return status;
            }
        }

        private void SetStatus(TestStatus inStatus)
        {
            // BeginInvoke queues the call and returns at once, so reading Status right after
            // assigning it from a background thread can still return the old value.
            if (this.InvokeRequired)
            {
                this.BeginInvoke((System.Windows.Forms.MethodInvoker)delegate()
                {
                    this.SetStatus(inStatus);
                }
                );
            }
            else
            {
                status = inStatus;
                // Neutral colours are restored on every call so that a previous result's colours
                // do not linger.
                panelPass.BackColor = System.Drawing.Color.FromArgb(230, 241, 244);
                labelStatus.ForeColor = System.Drawing.Color.Black;
                if (inStatus.Equals(TestStatus.None))
                {
                    labelStatus.Text = Properties.Resources.None;
                }
                // Flags are checked in priority order: Interrupted beats Passed, which beats
                // Referred. For example, Passed|Referred shows Pass, and Interrupted|Passed shows
                // Incomplete on amber.
                if ((inStatus & TestStatus.Interrupted) != 0)
                {
                    panelPass.BackColor = System.Drawing.Color.FromArgb(255, 190, 0);
                    labelStatus.ForeColor = System.Drawing.Color.White;
                    labelStatus.Text = Properties.Resources.Incomplete;
                }
                else if ((inStatus & TestStatus.Passed) != 0)
                {
                    panelPass.BackColor = System.Drawing.Color.FromArgb(60, 200, 60);
                    labelStatus.ForeColor = System.Drawing.Color.White;
                    labelStatus.Text = Properties.Resources.Pass;
                }
                else if ((inStatus & TestStatus.Referred) != 0)
                {
                    // Refer uses the same amber and white as Incomplete and differs only in its
                    // text.
                    panelPass.BackColor = System.Drawing.Color.FromArgb(255, 190, 0);
                    labelStatus.ForeColor = System.Drawing.Color.White;
                    labelStatus.Text = Properties.Resources.Refer;
                }
            }
        }
        public PassReferStatus()
        {
            InitializeComponent();
        }
    }
}
