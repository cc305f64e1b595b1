using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// The wide band reflex measurements of one ear, rows by stimulus and output, columns by level.
    /// </summary>
    public class WideBandReflexMatrixData : ReflexMatrixData
    {
        public WideBandReflexMatrixData(EarSide earSide)
            : base(TestType.WideBandReflex, earSide)
        {
        }

        /// <summary>
        /// A wide band reflex cell holds a data line from the start: the test clears and fills
        /// the cell's last line when the level is played.
        /// </summary>
        protected override TestData NewCell()
        {
            TestData cell = base.NewCell();
            cell.AddTestDataLine(new WideBandReflexTestDataLine { earSide = earSide });
            return cell;
        }

        public void InitNewMatrix(int numberOfRows, int numberOfColumns, List<int> levelList, List<Stimulus> stimulusList,
            List<Output> outputList, ProbeToneFrequency probeToneFrequency)
        {
            InitNewMatrix(numberOfRows, numberOfColumns, levelList, stimulusList, outputList, probeToneFrequency, 0);
        }
    }
}
