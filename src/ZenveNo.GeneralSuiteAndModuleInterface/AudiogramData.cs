/*
 * One audiogram curve: its AUDPoint list, tagged with conduction, measurement type, aided
 * condition, ear side and transducer.
 */
using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;
using ZenveNo.AudiogramSuiteAndModuleInterface;

namespace ZenveNo.GeneralSuiteAndModuleInterface
{
    public struct AudiogramData
    {
        public ConductionTypes conductionType;
        public MeasurementTypes measurementType;
        public THCondidtion ThressholdCondition;
        public EarSide earSide;
        public TransducerTypes TransducerType;
        /// <summary>
        /// In a default-constructed struct this is null until it is assigned.
        /// </summary>
        public IList<AUDPoint> DataList;
    }

   
}
