/*
 * Holds the user's choices for the classification predictors test: which of three conditions are
 * rated, three article name strings and the age category. It writes them to, and reads them from,
 * the test's XML node. SaveTypeSettings and LoadTypeSettings use the same seven keys, so renaming
 * a key means changing it in both.
 */
using System.Collections.Generic;
using System.Xml;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Settings of the classification predictors: the conditions to predict and the articles the
    /// predictions are based on.
    /// </summary>
    public class ClassificationPredictorsSettings : TestSettings
    {
        public ClassificationPredictorsSettings()
        {
            // Tags these settings with their test type, which is kept in the inherited testtype
            // field.
            testtype = TestType.ClassificationPredictors;
        }

        public bool UseConductiveHearingLoss { get; set; } = true;

        public bool UseMiddleEarWithEffusion { get; set; } = true;

        public bool UseOscicularDysfunction { get; set; } = true;

        public string FirstArticleName { get; set; } = "";

        public string SecondArticleName { get; set; } = "";

        public string ThirdArticleName { get; set; } = "";

        /// <summary>
        /// AllAges is the default, and WBAPredictorDataHolder.CalculatePrediction returns None for
        /// it, so a concrete age must be chosen before any rating can appear.
        /// </summary>
        public AgeCategory AgeCategory { get; set; } = AgeCategory.AllAges;

        public override AgeCategory GetAgeCategory()
        {
            return AgeCategory;
        }

        protected override void SaveTypeSettings(XmlElement typeNode)
        {
            Write(typeNode, "UseConductiveHearingLoss", UseConductiveHearingLoss);
            Write(typeNode, "UseMiddleEarWithEffusion", UseMiddleEarWithEffusion);
            Write(typeNode, "UseOscicularDysfunction", UseOscicularDysfunction);
            Write(typeNode, "FirstArticleName", FirstArticleName);
            Write(typeNode, "SecondArticleName", SecondArticleName);
            Write(typeNode, "ThirdArticleName", ThirdArticleName);
            Write(typeNode, "AgeCategory", AgeCategory);
        }

        protected override void LoadTypeSettings(XmlElement typeNode)
        {
            // Each read passes the current value as the fallback, so a key missing from the node
            // leaves the property at its constructed default or at whatever it held before.
            UseConductiveHearingLoss = XmlHelper.ReadValue(typeNode, "UseConductiveHearingLoss", UseConductiveHearingLoss);
            UseMiddleEarWithEffusion = XmlHelper.ReadValue(typeNode, "UseMiddleEarWithEffusion", UseMiddleEarWithEffusion);
            UseOscicularDysfunction = XmlHelper.ReadValue(typeNode, "UseOscicularDysfunction", UseOscicularDysfunction);
            FirstArticleName = XmlHelper.ReadValue(typeNode, "FirstArticleName", FirstArticleName);
            SecondArticleName = XmlHelper.ReadValue(typeNode, "SecondArticleName", SecondArticleName);
            ThirdArticleName = XmlHelper.ReadValue(typeNode, "ThirdArticleName", ThirdArticleName);
            AgeCategory = XmlHelper.ReadValue(typeNode, "AgeCategory", AgeCategory);
        }
    }
}
