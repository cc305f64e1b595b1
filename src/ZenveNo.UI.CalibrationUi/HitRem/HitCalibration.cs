/*
 * Builds the calibration pages for one hardware group. Three pages are always created, while the
 * two loop pages and the two Bk microphone pages are created only when the constructor flags ask
 * for them. Controls hands out these instances in a fixed order and skips any pair that was not
 * created, so a caller sees three, five or seven pages.
 */
namespace ZenveNo.UI.CalibrationUi.HitRem
{
  using System.Collections.Generic;

  using GeneralHardware.HitRem;
  using Properties;

  public class HitCalibration : ICalibrationGroup
  {
    private readonly MicrophoneCalibration refererenceCalibration;
    private readonly ICalibrationControl couplerCalibrationPureTone;
    private readonly ICalibrationControl couplerCalibrationMts;
    private readonly MicrophoneCalibration bkMicrophoneCalibrationRef;
    private readonly MicrophoneCalibration bkMicrophoneCalibrationCoupler;
    private readonly LoopCalibration tbLoopCalibration;
    private readonly LoopCalibration tmfsLoopCalibration;

    public HitCalibration (bool supportsLoop, bool supportsBkGrass)
    {
      refererenceCalibration = new MicrophoneCalibration (InputTransducer.Reference);
      couplerCalibrationPureTone = new CouplerCalibration();
      couplerCalibrationMts = new MicrophoneCalibration (InputTransducer.Mts);

      if (supportsLoop)
      {
        tbLoopCalibration = new LoopCalibration (InputTransducer.Testbox);
        tmfsLoopCalibration = new LoopCalibration (InputTransducer.Tmfs);
      }

      if (supportsBkGrass)
      {
        bkMicrophoneCalibrationRef = new MicrophoneCalibration (InputTransducer.ReferenceBk);
        bkMicrophoneCalibrationCoupler = new MicrophoneCalibration (InputTransducer.MtsBk);
      }
    }

    /// <summary>
    /// This is an iterator: each enumeration walks the fields again and yields the same instances.
    /// The order is reference, pure-tone coupler, Mts, Testbox loop, Tmfs loop, Bk reference, Bk
    /// coupler.
    /// </summary>
    public IEnumerable<ICalibrationControl> Controls
    {
      get
      {
        yield return refererenceCalibration;
        yield return couplerCalibrationPureTone;
        yield return couplerCalibrationMts;
        if (tbLoopCalibration != null)
        {
          yield return tbLoopCalibration;
        }

        if (tmfsLoopCalibration != null)
        {
          yield return tmfsLoopCalibration;
        }

        if (bkMicrophoneCalibrationRef != null)
        {
          yield return bkMicrophoneCalibrationRef;
        }

        if (bkMicrophoneCalibrationCoupler != null)
        {
          yield return bkMicrophoneCalibrationCoupler;
        }
      }
    }

    public override string ToString()
    {
      // The group title comes from the localized resources.
      return Resources.HIT;
    }
  }
}
