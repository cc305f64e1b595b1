using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// The curves of a swept probe tone test. The test adds six lines in this order: first
    /// tympanogram left and right, sweep left and right, second tympanogram left and right; step
    /// (0, 1, 2) and ear select a line.
    /// </summary>
    public class SweptProbeToneTestData : TestData
    {
        public SweptProbeToneTestData()
            : base(TestType.SweptProbeTone)
        {
        }

        /// <summary>
        /// The line of step subIndex (0 first tympanogram, 1 sweep, 2 second tympanogram) for the
        /// ear; the right ear's lines follow the left ear's.
        /// </summary>
        public TympanometryTestDataLine GetTestDataLine(int subIndex, EarSide earSide)
        {
            return (TympanometryTestDataLine)GetTestDataLine(subIndex * 2 + (earSide == EarSide.Right ? 1 : 0));
        }

        /// <summary>
        /// The first (isSPTPreTymp) or the second tympanogram of the ear.
        /// </summary>
        public TympanometryTestDataLine GetTestDataLine(bool isSPTPreTymp, EarSide earSide)
        {
            return GetTestDataLine(isSPTPreTymp ? 0 : 2, earSide);
        }

        /// <summary>
        /// Empties the three curves of the ear.
        /// </summary>
        /// <summary>
        /// The lines of an ear are known by their place (the test does not mark them with the
        /// ear).
        /// </summary>
        public override bool HasData(EarSide earSide)
        {
            for (int subIndex = 0; subIndex < 3; subIndex++)
            {
                TympanometryTestDataLine line = GetTestDataLine(subIndex, earSide);
                if (line != null && line.HasData())
                    return true;
            }
            return false;
        }

        public void ClearTestDataLine(EarSide earSide)
        {
            for (int subIndex = 0; subIndex < 3; subIndex++)
            {
                TympanometryTestDataLine line = GetTestDataLine(subIndex, earSide);
                if (line != null)
                    line.ClearData();
            }
        }
    }
}
