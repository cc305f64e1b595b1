/*
 * Keeps the wide band tympanometry runs of a test as a list of matrices, in the order they were
 * added. Queries filter that list by ear or take its last entry. The data checks count only
 * matrices whose CurrentIndex is above zero. Saving writes one Measured element per matrix in list
 * order, and loading clears the list and rebuilds it from those elements.
 */
using System.Collections.Generic;
using System.Xml;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// The runs of a wide band tympanometry test, one matrix per run.
    /// </summary>
    public class WideBandTympanometryTestData : TestData
    {
        /// <summary>
        /// Results hands out this same list, so any change a caller makes to it changes the stored
        /// runs.
        /// </summary>
        private List<WideBandTympTestDataMatrix> results = new List<WideBandTympTestDataMatrix>();

        public WideBandTympanometryTestData()
            : base(TestType.WideBandTympanometry)
        {
        }

        public List<WideBandTympTestDataMatrix> Results
        {
            get { return results; }
        }

        public void AddNewResult(WideBandTympTestDataMatrix matrix)
        {
            results.Add(matrix);
        }

        /// <summary>
        /// The run added last, or null.
        /// </summary>
        public WideBandTympTestDataMatrix LastResultData()
        {
            // An empty list gives null rather than an index error.
            return results.Count > 0 ? results[results.Count - 1] : null;
        }

        /// <summary>
        /// The runs of the ear, oldest first.
        /// </summary>
        public List<WideBandTympTestDataMatrix> GetWideBandTestDataLine(EarSide earSide)
        {
            // FindAll keeps the list order and returns a new list, which is empty when the ear has
            // no runs.
            return results.FindAll(matrix => matrix.EarSide == earSide);
        }

        public override void ClearData()
        {
            results.Clear();
        }

        public override bool HasData()
        {
            foreach (WideBandTympTestDataMatrix matrix in results)
            {
                // Matrices whose CurrentIndex is 0 do not count, so a list holding only such
                // matrices reports no data.
                if (matrix.CurrentIndex > 0)
                    return true;
            }
            return false;
        }

        public override bool HasData(EarSide earSide)
        {
            foreach (WideBandTympTestDataMatrix matrix in results)
            {
                if (matrix.EarSide == earSide && matrix.CurrentIndex > 0)
                    return true;
            }
            return false;
        }

        protected override void SaveData(XmlElement recorded)
        {
            foreach (WideBandTympTestDataMatrix matrix in results)
                matrix.SaveToXML(XmlHelper.AddElement(recorded, "Measured"));
        }

        protected override void LoadData(XmlElement recorded)
        {
            // Clearing first makes a load replace the runs instead of adding to them.
            results.Clear();
            foreach (XmlElement measured in XmlHelper.SelectNodes(recorded, "Measured"))
            {
                WideBandTympTestDataMatrix matrix = new WideBandTympTestDataMatrix();
                matrix.LoadFromXML(measured);
                results.Add(matrix);
            }
        }
    }
}
