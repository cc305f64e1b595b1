/*
 * Carries two callback delegates and a task description text as plain get/set properties with no
 * checks, so any of them can hold null. ToString returns the same fixed type name for every
 * instance and shows none of the field values.
 */
using System;

using ZenveNo.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance;
using ZenveNo.GeneralHardware;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// Reflex Growth Info
    /// </summary>
    public class ReflexGrowthTestInfo
    {

        private NewReflexPressureLevelDelegate newReflexPressureLevelDe;
        public NewReflexPressureLevelDelegate NewReflexPressureLevelDe
        {
            get { return newReflexPressureLevelDe; }
            set { newReflexPressureLevelDe = value; }
        }
        private StartReflexPressureLevelDelegate startReflexPressureLevelDe;
        public StartReflexPressureLevelDelegate StartReflexPressureLevelDe
        {
            get { return startReflexPressureLevelDe; }
            set { startReflexPressureLevelDe = value; }
        }

        private String taskDescription;

        public String TaskDescription
        {
            get { return taskDescription; }
            set { taskDescription = value; }
        }

        /// <summary>
        /// Because every instance returns the same constant, two objects can't be told apart by
        /// their string form.
        /// </summary>
        public override string ToString()
        {
            return "ReflexGrowthTestInfo";
        }
    }
}
