using System.Collections.Generic;
using ZenveNo.IaGraph;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ImpUIControls.ReflexMatrixControl
{
    /// <summary>
    /// The set-up of one reflex matrix cell: stimulus and output of its row, level of its column,
    /// and the charts that show the cell.
    /// </summary>
    public class ReflexData
    {
        private readonly List<Chart> observers = new List<Chart>();

        public int Level { get; set; }

        public Output Output { get; set; }

        public Stimulus Stimulus { get; set; }

        public void AttachObserver(Chart chart)
        {
            if (chart != null && !observers.Contains(chart))
                observers.Add(chart);
        }
    }
}
