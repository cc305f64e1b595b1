using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpCommon
{
    /// <summary>
    /// Rates a measured wideband absorbance for a middle ear condition: Green (unlikely), Yellow
    /// (possible), Orange (likely), None when the data does not cover the band the condition is
    /// rated in. Each condition looks at the mean (or, for ossicular dysfunction, the peak)
    /// absorbance in one frequency band and compares it with two limits from a plain built-in
    /// table; infants (up to 24 months) use limits lowered by InfantOffset. The limits are
    /// illustrative, not a clinical model.
    /// </summary>
    public class WBAPredictorDataHolder
    {
        private static WBAPredictorDataHolder instance;
        private static readonly object instanceLock = new object();

        private class Rule
        {
            public string Name;
            public double LowHz;
            public double HighHz;
            /// <summary>True: rated on the peak absorbance (high is bad); false: on the mean (low is bad).</summary>
            public bool UsePeak;
            public double OrangeLimit;
            public double YellowLimit;
        }

        private const double InfantOffset = 0.05;

        private static readonly Dictionary<WBCondition, Rule> rules = new Dictionary<WBCondition, Rule>
        {
            { WBCondition.ConductiveHearingLoss, new Rule { Name = "Conductive hearing loss", LowHz = 1000, HighHz = 4000, UsePeak = false, OrangeLimit = 0.30, YellowLimit = 0.45 } },
            { WBCondition.MiddleEarWithEffusion, new Rule { Name = "Middle ear effusion", LowHz = 800, HighHz = 2000, UsePeak = false, OrangeLimit = 0.20, YellowLimit = 0.35 } },
            { WBCondition.OscicularDysfunction, new Rule { Name = "Ossicular dysfunction", LowHz = 400, HighHz = 1000, UsePeak = true, OrangeLimit = 0.85, YellowLimit = 0.70 } },
        };

        private WBAPredictorDataHolder()
        {
        }

        public static WBAPredictorDataHolder Instance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                    instance = new WBAPredictorDataHolder();
                return instance;
            }
        }

        public string PredictorName(WBCondition condition)
        {
            Rule rule;
            return rules.TryGetValue(condition, out rule) ? rule.Name : condition.ToString();
        }

        /// <summary>
        /// The rating of the condition. amplitude holds the absorbance (x = frequency in Hz,
        /// y = absorbance 0..1); phase and admittance are taken for completeness and not used by
        /// these rules. AllAges gives None (the age is needed).
        /// </summary>
        public PredictorResult CalculatePrediction(List<XYPoint> amplitude, List<double> phase, List<double> admittance,
            AgeCategory age, WBCondition condition)
        {
            Rule rule;
            if (amplitude == null || age == AgeCategory.AllAges || !rules.TryGetValue(condition, out rule))
                return PredictorResult.None;

            double sum = 0.0, peak = double.MinValue;
            int count = 0;
            foreach (XYPoint p in amplitude)
            {
                if (p.X < rule.LowHz || p.X > rule.HighHz || double.IsNaN(p.Y))
                    continue;
                sum += p.Y;
                if (p.Y > peak)
                    peak = p.Y;
                count++;
            }
            if (count == 0)
                return PredictorResult.None;

            double offset = WBTympNormDataHolder.IsInfant(age) ? InfantOffset : 0.0;
            if (rule.UsePeak)
            {
                if (peak >= rule.OrangeLimit - offset) return PredictorResult.Orange;
                if (peak >= rule.YellowLimit - offset) return PredictorResult.Yellow;
                return PredictorResult.Green;
            }
            double mean = sum / count;
            if (mean < rule.OrangeLimit - offset) return PredictorResult.Orange;
            if (mean < rule.YellowLimit - offset) return PredictorResult.Yellow;
            return PredictorResult.Green;
        }
    }
}
