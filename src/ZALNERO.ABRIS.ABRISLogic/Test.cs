/*
 * Base state for tests: a test type that outside code can only read, and an ear side it can read
 * and replace.
 */
namespace ZALNERO.ABRIS.ABRISLogic
{
    public abstract class Test
    {
        /// <summary>
        /// Only derived classes can assign this, since the property has no setter.
        /// </summary>
        protected ABRIS.ABRISCommon.TestType testType;
        protected ZenveNo.GeneralSuiteAndModuleInterface.EarSide earSide;
        
        public ABRIS.ABRISCommon.TestType TestType
        {
            get
            {
                return testType;
            }
        }

        /// <summary>
        /// Virtual, so derived tests may change how the ear side is read or stored.
        /// </summary>
        public virtual ZenveNo.GeneralSuiteAndModuleInterface.EarSide EarSide
        {
            get
            {
                return earSide;
            }
            set
            {
                earSide = value;
            }
        }
        
    }
}
