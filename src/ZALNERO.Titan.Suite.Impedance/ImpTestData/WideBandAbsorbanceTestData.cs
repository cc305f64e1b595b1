using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// The runs of a wide band absorbance test, one line per run.
    /// </summary>
    public class WideBandAbsorbanceTestData : TestData
    {
        public WideBandAbsorbanceTestData()
            : base(TestType.WideBandAbsorbance)
        {
        }

        public List<WideBandAbsorbanceTestDataLine> WideBandTestDataLineList
        {
            get { return GetTestDataLineList().ConvertAll(line => (WideBandAbsorbanceTestDataLine)line); }
        }

        /// <summary>
        /// The ear's selected run, else its newest; null when the ear has none.
        /// </summary>
        public WideBandAbsorbanceTestDataLine GetWideBandTestDataLineEarSide(EarSide earSide)
        {
            WideBandAbsorbanceTestDataLine newest = null;
            foreach (WideBandAbsorbanceTestDataLine line in WideBandTestDataLineList)
            {
                if (line.earSide != earSide)
                    continue;
                if (line.IsSelected())
                    return line;
                newest = line;
            }
            return newest;
        }
    }
}
