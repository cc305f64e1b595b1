using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZenveNo.UI;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPSettingsUI.Properties;

namespace ZALNERO.DPOAE.DPSettingsUI
{
  /// <summary>
  /// Generates evenly spaced levels (dB SPL) between a start and a stop level for a DP-IO test.
  /// </summary>
  public partial class AutoLevels : ZenveNo.UI.GradientForm
  {
    private bool valid;

    public List<int> GeneratedList { get; private set; }

    public int Maximum
    {
      set
      {
        numericUpDownLevels.Maximum = value;
      }
    }

    public AutoLevels()
    {
      InitializeComponent();
      valid = true;
      GeneratedList = new List<int>();
      numericUpDownLevels.Maximum = ZALNERO.DPOAE.Data.DPSettings.DpSettingsDefaultValues.MaximumMeasurementPoints;
    }

    #region Validation

    private void textBox_Validating( object sender, CancelEventArgs e )
    {
      if( sender as ZenveNo.UI.TextBox == null )
        return;
      int nValue;
      if( !int.TryParse( ( (ZenveNo.UI.TextBox)sender ).Text, out nValue ) )
      {
        // Reported once per edit, and a box not edited since is not refocused: two bad boxes would
        // otherwise take the focus from each other, each time with a message.
        if( ( (ZenveNo.UI.TextBox)sender ).Modified )
        {
          ( (ZenveNo.UI.TextBox)sender ).Modified = false;
          ZenveNo.UI.MessageBox.Show( this, Resources.NAN, DPStatic.MessageCaption + " " + Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
          ( (ZenveNo.UI.TextBox)sender ).Focus();
        }
        valid = false;
        return;
      }
      errorProvider1.SetError( (ZenveNo.UI.TextBox)sender, string.Empty );
      if( nValue < ZALNERO.DPOAE.Data.DPSettings.DpSettingsDefaultValues.MinLevel
          || nValue > ZALNERO.DPOAE.Data.DPSettings.DpSettingsDefaultValues.MaxLevel )
      {
        errorProvider1.SetError( (ZenveNo.UI.TextBox)sender, String.Format( Resources.NotInValidRange, ZALNERO.DPOAE.Data.DPSettings.DpSettingsDefaultValues.MinLevel, ZALNERO.DPOAE.Data.DPSettings.DpSettingsDefaultValues.MaxLevel ) );
        valid = false;
        return;
      }

      int start, stop;
      if( !int.TryParse( textBoxStartLevel.Text, out start ) || !int.TryParse( textBoxStopLevel.Text, out stop ) )
      {
        valid = false;
        return;
      }

      // The levels are whole dB, so the range must hold at least one dB per level.
      valid = buttonGenerate.Enabled = ( start + numericUpDownLevels.Value <= stop )
        && start >= ZALNERO.DPOAE.Data.DPSettings.DpSettingsDefaultValues.MinLevel
        && stop <= ZALNERO.DPOAE.Data.DPSettings.DpSettingsDefaultValues.MaxLevel;
    }
    #endregion

    private void buttonGenerate_Click( object sender, EventArgs e )
    {
      if( e != null && e.GetType() == typeof( MouseEventArgs ) && ( (MouseEventArgs)e ).Button != MouseButtons.Left )
        return;

      if( !valid )
        return;

      int start = int.Parse( textBoxStartLevel.Text );
      int stop = int.Parse( textBoxStopLevel.Text );

      // For 40 to 70 with 4 levels the step is 10: 40, 50, 60, 70.
      double incr = ( stop - start ) / ( (double)numericUpDownLevels.Value - 1 );
      for( int i = 0; i < numericUpDownLevels.Value; i++ )
      {
        GeneratedList.Add( (int)Math.Round( start + i * incr ) );
      }
      DialogResult = DialogResult.OK;
      Close();
    }
  }
}
