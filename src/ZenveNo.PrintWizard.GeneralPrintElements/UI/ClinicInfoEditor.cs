/*
 * Edits a Clinic in a dialog, copying its fields into text boxes on construction and back into the
 * same object when Save is clicked. Save and Cancel close the dialog with OK and Cancel, so a
 * caller reads Clinic after OK.
 */
using System;
using System.Windows.Forms;
using ZenveNo.PrintWizard.GeneralPrintElements.Data;

namespace ZenveNo.PrintWizard.GeneralPrintElements.UI
{
    public partial class ClinicInfoEditor : ZenveNo.UI.GradientForm
    {
        /// <summary>
        /// The object being edited. A clinic passed in is changed in place, so the caller's
        /// instance gets the saved values.
        /// </summary>
        private readonly Clinic clinic;

        public Clinic Clinic
        {
            get { return this.clinic; }
        }
        
        public ClinicInfoEditor()
        {
            InitializeComponent();
            this.clinic = new Clinic();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the controls exist before
        /// MapProperties runs. A null argument keeps that constructor's new empty Clinic.
        /// </summary>
        public ClinicInfoEditor(Clinic clinic) : this()
        {
            if (clinic != null)
            {
                this.clinic = clinic;
            }
            MapProperties();
        }

        private void MapProperties()
        {
            this.textBoxName.Text = this.clinic.Name;
            this.textBoxNumber.Text = this.clinic.Number;
            this.textBoxTelephone1.Text = this.clinic.Telephone1;
            this.textBoxTelephone2.Text = this.clinic.Telephone2;
            this.textBoxZipCode.Text = this.clinic.ZipCode;
            this.textBoxCountry.Text = this.clinic.Country;
            this.textBoxCity.Text = this.clinic.City;
            this.textBoxCreatedate.Text = this.clinic.Createdate;
            this.textBoxAddress1.Text = this.clinic.Address1;
            this.textBoxAddress2.Text = this.clinic.Address2;
            this.textBoxEmail.Text = this.clinic.Email;
        }

        /// <summary>
        /// Createdate is not copied back because its box is read-only. Cancel has no handler, so it
        /// leaves the clinic unchanged.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            this.clinic.Name = this.textBoxName.Text;
            this.clinic.Number = this.textBoxNumber.Text;
            this.clinic.Telephone1 = this.textBoxTelephone1.Text;
            this.clinic.Telephone2 = this.textBoxTelephone2.Text;
            this.clinic.ZipCode = this.textBoxZipCode.Text;
            this.clinic.Country = this.textBoxCountry.Text;
            this.clinic.City = this.textBoxCity.Text;
            this.clinic.Address1 = this.textBoxAddress1.Text;
            this.clinic.Address2 = this.textBoxAddress2.Text;
            this.clinic.Email = this.textBoxEmail.Text;
        }
    }
}
