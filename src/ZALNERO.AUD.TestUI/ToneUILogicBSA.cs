using System.Drawing;
using ZALNERO.AUD.AUDData;
using ZALNERO.AUD.AUDData.ThresholdInformation;
using ZenveNo.IaGraph;
using ZenveNo.SymbolEditor.Data;

namespace ZALNERO.AUD.TestUI
{
    /// <summary>
    /// Draws a tone curve with the BSA symbols: a point whose masked and unmasked thresholds lie
    /// at the same level shows one BSA-masked symbol instead of two.
    /// </summary>
    public class ToneUILogicBSA : ToneUILogic
    {
        public ToneUILogicBSA(ToneData toneData, CoordinateSystem coord, AUDChart c, bool AsColored, bool OffSetBC)
            : base(toneData, coord, c, AsColored, OffSetBC)
        {
        }

        protected override IASymbol GetSymbol(TonePoint point, bool masked)
        {
            return symbolManager.GetSymbol(new ThresholdInformation(data, point, masked, true));
        }

        protected override void AddPointMarkers(TonePoint point, ContentAlignment alignment)
        {
            if (point.HasMaskedBSAConditions)
            {
                AddMarker(GetSymbol(point, true), point.Frequency, point.MaskedThersholdIntensity, alignment);
                return;
            }
            base.AddPointMarkers(point, alignment);
        }
    }
}
