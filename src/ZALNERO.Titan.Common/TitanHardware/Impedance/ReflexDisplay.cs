/*
 * Holds reflex display settings as plain properties. The constructor sets the defaults: maximum
 * scale 0.25, positive display on, reflex values hidden and graph count not reduced.
 */
using ZenveNo.StandardCommunication;

namespace ZALNERO.Titan.Common.TitanHardware.Impedance
{
    class ReflexDisplay : ZenveNo.GeneralHardware.Impedance.IMultiReflexDisplay
    {
        #region IReflexDisplay Members

        public ReflexDisplay()
        {
            MaxScale = 0.25;
            DisplayPositive = true;
            ShowReflexValue = false;
            ReduceNumberOfGraphsPrinted = false;
        }

        public double MaxScale
        {
            get;set;
        }

        public bool DisplayPositive
        {
            get;set;
        }

        public bool ShowReflexValue
        {
            get;set;
        }

        public bool ReduceNumberOfGraphsPrinted
        {
            get;set;
        }

        #endregion

    }
}
