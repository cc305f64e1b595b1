/*
 * Dialog that builds a list of measurement frequencies from a start value, a stop value and a
 * point count, spaced logarithmically or evenly. Both text boxes share one Validating handler that
 * parses and range-checks the value, then sets the valid flag and enables or disables Generate.
 * Generate parses the boxes again, fills GeneratedList, sets the result to OK and closes, and the
 * caller then reads GeneratedList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZenveNo.UI;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPSettingsUI.Properties;

namespace ZALNERO.DPOAE.DPSettingsUI
{
  public partial class AutoFrequencies : ZenveNo.UI.GradientForm
  {
    private bool valid;

    public List<int> GeneratedList { get; private set; }

    public int Maximum
    {
      set
      {
        numericUpDownFrequencies.Maximum = value;
      }
    }

    public AutoFrequencies()
    {
      InitializeComponent();
      valid = true;
      GeneratedList = new List<int>();
      // Replaces the designer's limit of 200; the Maximum setter can change it again later.
      numericUpDownFrequencies.Maximum = ZALNERO.DPOAE.Data.DPSettings.DpSettingsDefaultValues.MaximumMeasurementPoints;
    }

    #region Vlaidation

    private void textBox_Validating( object sender, CancelEventArgs e )
    {
      if( sender as ZenveNo.UI.TextBox == null )
        return;
      int nValue;
      if( !int.TryParse( ( (ZenveNo.UI.TextBox)sender ).Text, out nValue ) )
      {
        ZenveNo.UI.MessageBox.Show( this, Resources.NAN, DPStatic.MessageCaption + " " + Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
        ( (ZenveNo.UI.TextBox)sender ).Focus();
        valid = false;
        return;
      }
      errorProvider1.SetError( (ZenveNo.UI.TextBox)sender, string.Empty );
      if( nValue < ZALNERO.DPOAE.Data.DPSettings.DpSettingsDefaultValues.MinFrequency
          || nValue > ZALNERO.DPOAE.Data.DPSettings.DpSettingsDefaultValues.MaxFrequency )
      {
        errorProvider1.SetError( (ZenveNo.UI.TextBox)sender, String.Format( Resources.NotInValidRange, ZALNERO.DPOAE.Data.DPSettings.DpSettingsDefaultValues.MinFrequency, ZALNERO.DPOAE.Data.DPSettings.DpSettingsDefaultValues.MaxFrequency ) );
        valid = false;
        return;
      }

      int start, stop;
      if( !int.TryParse( textBoxStartFrequency.Text, out start ) || !int.TryParse( textBoxStopFrequency.Text, out stop ) )
      {
        valid = false;
        return;
      }

      // The gap must exceed the point count: start 1000 with 10 points needs stop above 1010.
      valid = buttonGenerate.Enabled = ( start + numericUpDownFrequencies.Value < stop )
        && start >= ZALNERO.DPOAE.Data.DPSettings.DpSettingsDefaultValues.MinFrequency
        && stop <= ZALNERO.DPOAE.Data.DPSettings.DpSettingsDefaultValues.MaxFrequency;

    }
    #endregion

    private void buttonGenerate_Click( object sender, EventArgs e )
    {
      // Clicks with any mouse button other than left are ignored.
      if( e != null && e.GetType() == typeof( MouseEventArgs ) && ( (MouseEventArgs)e ).Button != MouseButtons.Left )
        return;

      if( !valid )
        return;

      int start = int.Parse( textBoxStartFrequency.Text );
      int stop = int.Parse( textBoxStopFrequency.Text );

      // Check the logarithmic interval
      if( checkBoxLogarithmic.Checked )
      {
        double min = Math.Log10( start );
        double max = Math.Log10( stop );
        double logStep = ( max - min ) / ( (double)numericUpDownFrequencies.Value - 1 );
        GeneratedList.Add( start );
        // The endpoints are added as given and the loop adds count minus two inner points; for 100
        // to 10000 with 3 points, min 2, max 4 and step 1 give 100, 1000, 10000. The cast
        // truncates.
        for( int i = 1; i < numericUpDownFrequencies.Value - 1; i++ )
        {
          GeneratedList.Add( (int)Math.Pow( 10, ( min + i * logStep ) ) );
        }
        GeneratedList.Add( stop );
      }
      else
      {
        double incr = ( stop - start ) / ( (double)numericUpDownFrequencies.Value - 1 );
        int i = 1;
        // Each point is computed from start rather than summed, so rounding doesn't build up; 1000
        // to 2000 with 5 points steps by 250 and stops once the next value passes 2000.
        for( int freq = start; freq <= stop; freq = (int)Math.Round( i++ * incr + start ) )
        {
          GeneratedList.Add( freq );
        }
      }
      DialogResult = DialogResult.OK;
      Close();
    }
  }
}
