/*
 * Holds a wide band reflex test as the base reflex data, with the per-ear matrices created as
 * WideBandReflexMatrixData. The typed Left and Right properties cast the base fields to that type.
 */
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// The data of a wide band reflex test: one matrix per ear.
    /// </summary>
    public class WideBandReflexTestData : ReflexTestData
    {
        public WideBandReflexTestData()
            : base(TestType.WideBandReflex)
        {
        }

        protected override ReflexMatrixData CreateMatrix(EarSide side)
        {
            return new WideBandReflexMatrixData(side);
        }

        public new WideBandReflexMatrixData ReflexMatrixDataLeft
        {
            // The cast throws InvalidCastException if the base field holds a matrix that
            // CreateMatrix did not build.
            get { return (WideBandReflexMatrixData)reflexMatrixDataLeft; }
        }

        public new WideBandReflexMatrixData ReflexMatrixDataRight
        {
            get { return (WideBandReflexMatrixData)reflexMatrixDataRight; }
        }
    }
}
