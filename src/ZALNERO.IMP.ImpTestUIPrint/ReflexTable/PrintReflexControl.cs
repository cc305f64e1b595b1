using System.Globalization;
using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ZALNERO.IMP.ImpTestUIPrint.ReflexTable
{
    /// <summary>
    /// The printed reflex results of one ear (as a matrix of graphs or as a table): the ear, the
    /// probe tone and the pressure the reflexes were measured at, for the title.
    /// </summary>
    public abstract class PrintReflexControl : UserControl
    {
        private double pressureLevel;

        // Set when a cell of the ear is measured; without one the title shows no probe tone and
        // no pressure, as on the screen.
        private bool hasMeasuredCell;

        public EarSide EarSide { get; set; }

        public ProbeToneFrequency ProbeToneFrequency { get; set; }

        /// <summary>
        /// The cells were measured at different pressures; the title then shows no pressure.
        /// </summary>
        public bool HasDifferencesPressureLevel { get; set; }

        /// <summary>
        /// The cells were measured with different probe tones; the title then shows no probe tone.
        /// </summary>
        public bool HasDifferencesprobeToneFrequency { get; set; }

        protected abstract string GetReflexControlTitle();

        /// <summary>
        /// Takes the probe tone and pressure of the first measured cell of the ear.
        /// </summary>
        protected void SetPressureLevel(ReflexTestData rxData)
        {
            hasMeasuredCell = false;
            ReflexMatrixData matrixData = rxData.GetReflexMatrixData(EarSide);
            if (matrixData == null)
                return;
            for (int ro = 0; ro < matrixData.GetNumberOfRows(); ro++)
            {
                for (int co = 0; co < matrixData.GetNumberOfColumns(); co++)
                {
                    TestData cell = matrixData.GetTestData(ro, co);
                    ReflexTestDataLine line = cell != null ? cell.GetLastDataLine() as ReflexTestDataLine : null;
                    if (line != null)
                    {
                        pressureLevel = line.Pressure;
                        ProbeToneFrequency = line.ProbeToneFrequency;
                        hasMeasuredCell = true;
                        return;
                    }
                }
            }
        }

        protected string GetFreqProbeToneFrequency()
        {
            if (HasDifferencesprobeToneFrequency)
                return "-";
            if (!hasMeasuredCell)
                return string.Empty;
            return ProbeToneFrequencyDictionary.ConvertProbeToneFrequencyToInt(ProbeToneFrequency).ToString(CultureInfo.CurrentCulture);
        }

        protected string GetPressureLevel()
        {
            if (HasDifferencesPressureLevel)
                return "-";
            if (!hasMeasuredCell)
                return string.Empty;
            return ((int)pressureLevel).ToString(CultureInfo.CurrentCulture);
        }
    }
}
