/*
 * Presents four DPOAE settings as controls, and each property reads its value straight from its
 * control, with the ratio slider holding hundredths. Each change handler refreshes its value label
 * where there is one and passes through OnHasChanged, which marks IsDirty and raises
 * PropertyChanged with a fixed name. SetValues loads stored values under the initializing flag so
 * that its own assignments raise nothing, then leaves IsDirty false.
 */
using System.Drawing;
using System.Windows.Forms;
using System;
using ZenveNo.UI;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPSettingsUI.Properties;
using System.ComponentModel;

namespace ZALNERO.DPOAE.DPSettingsUI
{
  /// <summary>
  /// Realization of DPOAE advanced features control.
  /// </summary>
  public partial class AdvancedFeaturesControl : UserControl, INotifyPropertyChanged
  {
    /// <summary>
    /// True only inside SetValues; OnHasChanged reads it to drop events caused by loading values in
    /// code.
    /// </summary>
    private bool initializing = false;

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Properties

    public int Relation
    {
      get
      {
        return sliderRelation.Value;
      }
    }

    public EarPressureType DpPressureType
    {
      get
      {
        if( checkBoxAmbientPressure.Checked )
          return EarPressureType.Ambient;
        else
          return EarPressureType.Peak;
      }
    }

    public double Ratio
    {
      get
      {
        // The slider value is in hundredths, so 122 gives 1.22.
        return Math.Round( sliderRatio.Value / 100.0, 2 );
      }
    }

    public int Tolerance
    {
      get
      {
        // The spinner is set to 1..10 by InitializeComponent, and the cast drops any fraction of
        // the decimal.
        return (int)numericUpDownTolerance.Value;
      }
    }

    public bool IsDirty { get; set; }

    #endregion

    #region Constructors

    public AdvancedFeaturesControl()
    {
      InitializeComponent();
      IsDirty = false;
      // Replaces the DarkRed background set by InitializeComponent, so the parent shows through at
      // run time.
      BackColor = Color.Transparent;
    }

    #endregion

    #region Event Handlers

    private void sliderRelation_ValueChanged( object sender, EventArgs e )
    {
      labelRelationValue.Text = string.Format( string.Format( "{0} {1}", sliderRelation.Value, Resources.dB ) );
      OnHasChanged( new PropertyChangedEventArgs("Relation") );
    }

    private void sliderRatio_ValueChanged( object sender, EventArgs e )
    {
      labelRatioValue.Text = string.Format( "{0:0.00}", Ratio );
      OnHasChanged( new PropertyChangedEventArgs("Ratio") );
    }

    private void checkBoxAmbientPressure_CheckedChanged( object sender, EventArgs e )
    {
      // Listeners see this change under the name AmbientPressure, not DpPressureType.
      OnHasChanged( new PropertyChangedEventArgs("AmbientPressure") );
    }

    private void numericUpDownReliability_ValueChanged( object sender, EventArgs e )
    {
      OnHasChanged( new PropertyChangedEventArgs("Reliability") );
    }

    private void numericUpDownTolerance_ValueChanged( object sender, EventArgs e )
    {
      OnHasChanged( new PropertyChangedEventArgs("Tolerance") );
    }
    #endregion

    public void SetValues( int relation, double ratio, EarPressureType pressuretype, int tolerance )
    {
      initializing = true;
      sliderRelation.Value = relation;
      // The slider holds the ratio times 100 within 110..136, so ratio should lie between 1.10 and
      // 1.36. The value is rounded to whole hundredths.
      sliderRatio.Value = (int) Math.Round( ratio * 100 );
      numericUpDownTolerance.Value = tolerance;
      checkBoxAmbientPressure.Checked = pressuretype == EarPressureType.Ambient;
      IsDirty = false;
      initializing = false;
    }

    protected virtual void OnHasChanged( PropertyChangedEventArgs e )
    {
      if( PropertyChanged != null && !initializing )
      {
        // IsDirty changes only when PropertyChanged has a subscriber, so edits made without one
        // leave it false.
        IsDirty = true;
        PropertyChanged( this, e );
      }
    }
  }
}
