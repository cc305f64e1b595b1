/*
 * Answers the version names "MCUVersion" and "DSPVersion" with the fixed text "Simulation" and
 * rejects any other name.
 */
using System;
using System.Collections.Generic;
using ZenveNo.GeneralHardware.Auxiliary;

namespace ZALNERO.Titan.Common.TitanHardware.Simulation
{
    class HardwareSetup : IHardwareSetup
    {
        public IDictionary<string, Type> ValueTypes
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }
        public object this[string name]
        {
            get
            {
                // The name match is exact and case-sensitive. Any other name, or a different
                // casing, throws NotSupportedException.
                switch(name)
                {
                    case "MCUVersion":
                        return "Simulation";
                    case "DSPVersion":
                        return "Simulation";
                }
                throw new NotSupportedException("The value name is not supported by IHardwareSetup");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public void Load()
        {
          
        }

        public void Save()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
