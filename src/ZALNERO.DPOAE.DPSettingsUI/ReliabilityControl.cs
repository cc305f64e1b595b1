using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZALNERO.DPOAE.DPSettingsUI
{
    /// <summary>
    /// Edits the reliability (%) a DP must reach to count as found.
    /// </summary>
    public partial class ReliabilityControl : UserControl, INotifyPropertyChanged
    {
        private bool initializing;

        public event PropertyChangedEventHandler PropertyChanged;

        public ReliabilityControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set when the user has changed the value since SetValues.
        /// </summary>
        public bool IsDirty { get; set; }

        public float Reliability
        {
            get { return (float)numericUpDownReliability.Value; }
        }

        /// <summary>
        /// Shows the value without raising PropertyChanged; values outside the range are clamped.
        /// </summary>
        public void SetValues(float reliability)
        {
            initializing = true;
            try
            {
                decimal value = (decimal)reliability;
                if (value < numericUpDownReliability.Minimum)
                    value = numericUpDownReliability.Minimum;
                if (value > numericUpDownReliability.Maximum)
                    value = numericUpDownReliability.Maximum;
                numericUpDownReliability.Value = value;
                IsDirty = false;
            }
            finally
            {
                initializing = false;
            }
        }

        private void numericUpDownReliability_ValueChanged(object sender, EventArgs e)
        {
            if (initializing)
                return;

            IsDirty = true;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Reliability"));
        }
    }
}
