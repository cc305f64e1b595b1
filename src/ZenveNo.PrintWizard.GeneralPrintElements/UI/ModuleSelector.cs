/*
 * A fixed dialog for picking modules, where each of the eight check boxes holds a Modules member
 * name in its Tag. GetModules turns the checked boxes into one combined value, and the Modules
 * constructor ticks boxes from the set bits. Callers may relabel the group box or hide boxes
 * before showing the form, and OK closes it with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZenveNo.PrintWizard.GeneralPrintElements.Data;

namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    public partial class ModuleSelector : ZenveNo.UI.GradientForm
    {

        /// <summary>
        /// The value is rebuilt on every read from each box's Checked state, not from its
        /// visibility, so a hidden box that was preset still counts. For example, with AUD and HIT
        /// ticked the result is Undefined | AUD | HIT.
        /// </summary>
        public Modules GetModules
        {
            get
            {
                Modules m = Modules.Undefined;

                // Enum.Parse ignores case here and throws ArgumentException if a Tag does not name
                // a Modules member, so any Tag changed in the designer must stay a valid member
                // name.
                if (checkBoxAUD.Checked)
                    m |= (Modules)Enum.Parse(typeof(Modules), checkBoxAUD.Tag.ToString(), true);

                if (checkBoxREM.Checked)
                    m |= (Modules)Enum.Parse(typeof(Modules), checkBoxREM.Tag.ToString(), true);

                if (checkBoxHIT.Checked)
                    m |= (Modules)Enum.Parse(typeof(Modules), checkBoxHIT.Tag.ToString(), true);

                if (checkBoxIMP.Checked)
                    m |= (Modules)Enum.Parse(typeof(Modules), checkBoxIMP.Tag.ToString(), true);

                if (checkBoxDPOAE.Checked)
                    m |= (Modules)Enum.Parse(typeof(Modules), checkBoxDPOAE.Tag.ToString(), true);

                if (checkBoxTEOAE.Checked)
                    m |= (Modules)Enum.Parse(typeof(Modules), checkBoxTEOAE.Tag.ToString(), true);

                if (checkBoxABRIS.Checked)
                    m |= (Modules)Enum.Parse(typeof(Modules), checkBoxABRIS.Tag.ToString(), true);

                // This box's Tag is "VO", so it maps to Modules.VO even though the control is
                // named VIOT.
                if (checkBoxVIOT.Checked)
                    m |= (Modules)Enum.Parse(typeof(Modules), checkBoxVIOT.Tag.ToString(), true);

                return m;
            }

        }

        public string GroupBoxText
        {
            set
            {
                groupBox1.Text = value;
            }
        }

        public ModuleSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// this() runs InitializeComponent first, so the boxes exist; each box is then ticked if
        /// its bit is set in id and cleared otherwise.
        /// </summary>
        public ModuleSelector(Modules id) : this()
        {
            checkBoxAUD.Checked = ((id & Modules.AUD)  != 0);
            checkBoxREM.Checked = ((id & Modules.REM)  != 0);
            checkBoxHIT.Checked = ((id & Modules.HIT)  != 0);
            checkBoxIMP.Checked = ((id & Modules.IMP)  != 0);
            checkBoxDPOAE.Checked = ((id & Modules.DPOAE) != 0);
            checkBoxTEOAE.Checked = ((id & Modules.TEOAE) != 0);
            checkBoxABRIS.Checked = ((id & Modules.ABRIS) != 0);
            checkBoxVIOT.Checked = ((id & Modules.VO) != 0);
        }

        /// <summary>
        /// Only hides matching boxes: a module with no case is skipped, a repeated entry changes
        /// nothing, and a hidden box keeps its Checked state.
        /// </summary>
        public void HideModules(List<Modules> list)
        {
            foreach (Modules module in list)
            {
                switch (module)
                {
                    case Modules.AUD:
                        checkBoxAUD.Visible = false;
                        break;
                    case Modules.IMP:
                        checkBoxIMP.Visible = false;
                        break;
                    case Modules.TEOAE:
                        checkBoxTEOAE.Visible = false;
                        break;
                    case Modules.DPOAE:
                        checkBoxDPOAE.Visible = false;
                        break;
                    case Modules.HIT:
                        checkBoxHIT.Visible = false;
                        break;
                    case Modules.REM:
                        checkBoxREM.Visible = false;
                        break;
                    case Modules.ABRIS:
                        checkBoxABRIS.Visible = false;
                        break;
                    case Modules.VO:
                        checkBoxVIOT.Visible = false;
                        break;
                }
                
            }
        }

    }
}
