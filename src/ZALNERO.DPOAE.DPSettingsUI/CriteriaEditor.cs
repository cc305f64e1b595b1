/*
 * A fixed dialog for editing one set of criteria: four spinners whose text can't be typed, plus a
 * Mandatory checkbox, exposed as properties that read and write the controls directly. When any of
 * these controls is validated, PropertyChanged is raised with that control's name, not the
 * property's name. Save carries DialogResult.OK and Cancel carries DialogResult.Cancel.
 */
using System.ComponentModel;
using System;
using ZenveNo.UI;
using ZALNERO.DPOAE.DPSettingsUI.Properties;
using System.Windows.Forms;

namespace ZALNERO.DPOAE.DPSettingsUI
{
    public partial class CriteriaEditor : GradientForm, INotifyPropertyChanged
    {
        #region Event declaration

        // Event declaration
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Gets and sets

        public int MinimumLevel
        {
            get { return (int)numericUpDownMinimumLevel.Value; }
            // NumericUpDown rejects values outside Minimum..Maximum, so for example -25 here
            // throws, since this spinner allows -20 to -1.
            set { numericUpDownMinimumLevel.Value = value; }
        }
        public int SignalNoiseRatio
        {
            get { return (int)numericUpDownSignalNoiseRatio.Value; }
            set { numericUpDownSignalNoiseRatio.Value = value; }
        }
        /// <summary>
        /// Frequency and Level both overwrite the group caption, so whichever is set last is shown.
        /// </summary>
        public int Frequency { set { groupBox1.Text = value + @" " + Resources.Hz; } }
        public int Level { set { groupBox1.Text = value + @" " + Resources.dBSPL; } }
        public bool Mandatory { get { return checkBoxMandatory.Checked; } set { checkBoxMandatory.Checked = value; } }
        public int Stability { get { return (int)numericUpDownStability.Value; } set { numericUpDownStability.Value = value; } }
        public int ResidualNoise { get { return (int)numericUpDownResidualNoise.Value; } set { numericUpDownResidualNoise.Value = value; } }
        public bool ResidualNoiseOff { get { return numericUpDownResidualNoise.Enabled; } set { numericUpDownResidualNoise.Enabled = value; } }

        #endregion

        #region Constructor

        public CriteriaEditor()
        {
            InitializeComponent();
        }

        #endregion

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        #region Event handlers
        private void btnSave_Click(object sender, EventArgs e)
        {
            // A click with any mouse button other than the left returns without closing; a
            // keyboard press arrives without MouseEventArgs and closes.
            if (e != null && e.GetType() == typeof (MouseEventArgs))
            {
                var mouseArgs = e as MouseEventArgs;
                if (mouseArgs != null)
                {
                    if (mouseArgs.Button != MouseButtons.Left)
                        return;
                }
            }
            Close();
        }
        private void controls_Validated(object sender, EventArgs e)
        {
            var control = sender as Control;
            // Listeners get names such as "numericUpDownStability".
            OnPropertyChanged(new PropertyChangedEventArgs(control.Name));
        }
        #endregion
    }
}
