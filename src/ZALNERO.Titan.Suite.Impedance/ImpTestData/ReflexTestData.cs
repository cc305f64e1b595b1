/*
 * Keeps a reflex test's results as two matrices, one per ear, in place of the base class's list of
 * data lines. Both matrices are created in the constructor through the overridable CreateMatrix,
 * using the constructor's test type. Settings, clear, data-check and XML calls are each forwarded
 * to the pair. TestData.SaveToXML and LoadFromXML hand SaveData and LoadData the RecordedData
 * element, where each matrix gets its own child element.
 */
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// The data of a reflex test (threshold, growth, decay or latency): one matrix per ear.
    /// </summary>
    public class ReflexTestData : TestData
    {
        protected ReflexMatrixData reflexMatrixDataLeft;
        protected ReflexMatrixData reflexMatrixDataRight;

        public ReflexTestData(TestType testType)
            : base(testType)
        {
            reflexMatrixDataLeft = CreateMatrix(EarSide.Left);
            reflexMatrixDataRight = CreateMatrix(EarSide.Right);
        }

        /// <summary>
        /// A subclass override runs from this class's constructor, before the subclass's own
        /// constructor body.
        /// </summary>
        protected virtual ReflexMatrixData CreateMatrix(EarSide side)
        {
            return new ReflexMatrixData(testType, side);
        }

        public ReflexMatrixData ReflexMatrixDataLeft
        {
            get { return reflexMatrixDataLeft; }
        }

        public ReflexMatrixData ReflexMatrixDataRight
        {
            get { return reflexMatrixDataRight; }
        }

        /// <summary>
        /// The matrix of the ear; the right ear's for any side other than left.
        /// </summary>
        public ReflexMatrixData GetReflexMatrixData(EarSide side)
        {
            return side == EarSide.Left ? reflexMatrixDataLeft : reflexMatrixDataRight;
        }

        public override void SetTestSettings(TestSettings settings)
        {
            // The base call comes first, so the test type is taken from the settings before each
            // matrix receives the same settings object.
            base.SetTestSettings(settings);
            reflexMatrixDataLeft.SetTestSettings(settings);
            reflexMatrixDataRight.SetTestSettings(settings);
        }

        public override void ClearData()
        {
            // Only the matrices are emptied, and lines in the inherited list stay as they are.
            reflexMatrixDataLeft.ClearData();
            reflexMatrixDataRight.ClearData();
        }

        public override bool HasData()
        {
            return reflexMatrixDataLeft.HasData() || reflexMatrixDataRight.HasData();
        }

        public override bool HasData(EarSide earSide)
        {
            return GetReflexMatrixData(earSide).HasData();
        }

        protected override void SaveData(XmlElement recorded)
        {
            reflexMatrixDataLeft.SaveMatrixToXML(XmlHelper.AddElement(recorded, "LeftMatrix"));
            reflexMatrixDataRight.SaveMatrixToXML(XmlHelper.AddElement(recorded, "RightMatrix"));
        }

        protected override void LoadData(XmlElement recorded)
        {
            XmlElement left = XmlHelper.SelectSingleNode(recorded, "LeftMatrix");
            // A missing LeftMatrix or RightMatrix element leaves that ear's matrix unchanged
            // rather than cleared.
            if (left != null)
                reflexMatrixDataLeft.LoadMatrixFromXML(left);
            XmlElement right = XmlHelper.SelectSingleNode(recorded, "RightMatrix");
            if (right != null)
                reflexMatrixDataRight.LoadMatrixFromXML(right);
        }
    }
}
