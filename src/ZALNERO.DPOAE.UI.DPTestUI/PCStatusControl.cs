/*
 * Shows one probe-check card whose heading names the ear and whose body text reflects the probe's
 * state. Each property setter stores its value and rewrites the matching label from resource
 * strings, so InitializeComponent must run before either property is assigned.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using ZenveNo.UI;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.DPCommon;


namespace ZALNERO.DPOAE.UI.DPTestUI
{    
    public partial class PCStatusControl : UserControl
    {
        [Category("ZALNERO")]
        [Browsable(true)]
        public EarSide EarSide
        {
            set
            {
                // Assigning the current side again leaves the heading untouched; the field starts
                // at the enum default, so assigning that default first also skips the update.
                if (value == earSide)
                {
                    return;
                }

                switch (value)
                {
                    case EarSide.Left:
                        {
                            labelProbeCheck.Text = Properties.Resources.PCLeft;
                        } break;
                    case EarSide.Right:
                        {
                            labelProbeCheck.Text = Properties.Resources.PCRight;
                        } break;
                    // Sides other than Left and Right are ignored and not stored.
                    default:
                        return;
                }
                earSide = value;
            }
            get
            {
                return earSide;
            }
        }

        EarSide earSide;

        [Category("ZALNERO")]
        [Browsable(true)]
        public ProbeStatus ProbeStatus
        {
            set
            {
                status = value;
                // Any status other than InEar or NoProbe, including Undefined, shows the
                // check-probe text.
                if (status == ProbeStatus.InEar)
                {
                    labelProbeCheckStatus.Text = Properties.Resources.OK;
                }
                else if (status == ProbeStatus.NoProbe)
                {
                    labelProbeCheckStatus.Text = Properties.Resources.InsertProbe;
                }
                else
                {
                    labelProbeCheckStatus.Text = Properties.Resources.CheckProbe;
                }

            }
            get
            { 
                return status; 
            }
        }

        ProbeStatus status;

        public PCStatusControl()
        {
            InitializeComponent();
            // Assigning through the properties replaces the designer's placeholder text.
            ProbeStatus = ProbeStatus.Undefined;
            EarSide = EarSide.Left;
        }        
    }
}
