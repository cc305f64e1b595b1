/*
 * Models a test that keeps three tympanometry lines per ear. The constructor creates them and
 * registers each with the base TestData so they are listed with it. The two per-ear lists hold the
 * same line objects as the base list and give callers direct access by ear. After a load, LoadData
 * rebuilds those lists from the lines the base list then holds, sorted by each line's ear side.
 */
using System.Collections.Generic;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// The three tympanograms per ear of the Eustachian tube function test for a non-perforated
    /// eardrum (at rest, after the first and after the second instruction). The left ear's three
    /// lines come first.
    /// </summary>
    public class ETF1TestData : TestData
    {
        private List<TympanometryTestDataLine> leftTympTestDataLineList = new List<TympanometryTestDataLine>();
        private List<TympanometryTestDataLine> rightTympTestDataLineList = new List<TympanometryTestDataLine>();

        public ETF1TestData()
            : base(TestType.Etf1)
        {
            // Left lines are added first, then right, so the base list holds indices 0 to 2 for
            // the left ear and 3 to 5 for the right.
            for (int i = 0; i < 3; i++)
            {
                TympanometryTestDataLine line = new TympanometryTestDataLine();
                line.earSide = EarSide.Left;
                leftTympTestDataLineList.Add(line);
                AddTestDataLine(line);
            }
            for (int i = 0; i < 3; i++)
            {
                TympanometryTestDataLine line = new TympanometryTestDataLine();
                line.earSide = EarSide.Right;
                rightTympTestDataLineList.Add(line);
                AddTestDataLine(line);
            }
        }

        public List<TympanometryTestDataLine> LeftTympTestDataLineList
        {
            get { return leftTympTestDataLineList; }
        }

        public List<TympanometryTestDataLine> RightTympTestDataLineList
        {
            get { return rightTympTestDataLineList; }
        }

        /// <summary>
        /// Empties the three tympanograms of the ear.
        /// </summary>
        public void ClearTestDataLines(EarSide earSide)
        {
            // Lines are emptied in place and stay in both the per-ear list and the base list.
            foreach (TympanometryTestDataLine line in earSide == EarSide.Left ? leftTympTestDataLineList : rightTympTestDataLineList)
                line.ClearData();
        }

        protected override void LoadData(XmlElement recorded)
        {
            base.LoadData(recorded);
            // The lists are refilled from GetTestDataLineList after base.LoadData, so they hold
            // whatever that list contains now. Any line whose side is not Left, Undefined
            // included, goes to the right list. A line that is not a TympanometryTestDataLine
            // makes the cast throw InvalidCastException.
            leftTympTestDataLineList.Clear();
            rightTympTestDataLineList.Clear();
            foreach (TestDataLine line in GetTestDataLineList())
            {
                if (line.earSide == EarSide.Left)
                    leftTympTestDataLineList.Add((TympanometryTestDataLine)line);
                else
                    rightTympTestDataLineList.Add((TympanometryTestDataLine)line);
            }
        }
    }
}
