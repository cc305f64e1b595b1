/*
 * The same module dialog built on ZenveNo.UI.RadioButton controls that keep the checkBox names and
 * Tags, with its layout resources read from ModuleSelector. GetModules ORs together the members
 * named by the Tags of the checked controls. The Modules constructor sets each control's Checked
 * state from the bits of its argument.
 */
using System;
using System.Windows.Forms;
using ZenveNo.PrintWizard.GeneralPrintElements.Data;

namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    public partial class ModuleSelectorName : ZenveNo.UI.GradientForm
    {

        #region Propiedades Publicas

        public Modules GetModules {
            get
            {

                // Every checked control is collected, not just the first one, and Enum.Parse
                // throws ArgumentException if a Tag is not a Modules member name. With only REM
                // checked the result is Undefined | REM.
                Modules m = Modules.Undefined;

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

                if (checkBoxVIOT.Checked)
                    m |= (Modules)Enum.Parse(typeof(Modules), checkBoxVIOT.Tag.ToString(), true);

                return m;

            }

        }
        #endregion

        #region Constructores

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public ModuleSelectorName()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent has already run through this(); the controls are then set in order
        /// from AUD to VIOT, and VIOT is tested against Modules.VO.
        /// </summary>
        public ModuleSelectorName(Modules id)
            : this()
        {
            checkBoxAUD.Checked = ((id & Modules.AUD) != 0);
            checkBoxREM.Checked = ((id & Modules.REM) != 0);
            checkBoxHIT.Checked = ((id & Modules.HIT) != 0);
            checkBoxIMP.Checked = ((id & Modules.IMP) != 0);
            checkBoxDPOAE.Checked = ((id & Modules.DPOAE) != 0);
            checkBoxTEOAE.Checked = ((id & Modules.TEOAE) != 0);
            checkBoxABRIS.Checked = ((id & Modules.ABRIS) != 0);
            checkBoxVIOT.Checked = ((id & Modules.VO) != 0);
        }


        #endregion

    }
}
