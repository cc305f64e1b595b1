/*
 * Two plain settings holders for manual acoustic reflex tests: one for a decay test and one for a
 * reflex test with levels, output, stimulus, grid position, ear side and task text. Each property
 * only reads or writes its backing field with no checks. Defaults come from the field initializers
 * at the end of each class. ToString returns a fixed class name and not any field values.
 */
using ZenveNo.GeneralSuiteAndModuleInterface;

using ZALNERO.Titan.Suite.Impedance.Enums;


namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// Manual Reflex Decay Test Info
    /// </summary>
    public class ManualReflexDecayTestInfo
    {
        
        /// <summary>
        /// Starts at 10 from its field initializer; the setter stores any value unchanged,
        /// including zero or negatives.
        /// </summary>
        public int TestDuration
        {
            get
            {
                return testDuration;
            }
            set
            {
                testDuration = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public int ReflexValue
        {
            get
            {
                return reflexValue;
            }
            set
            {
                reflexValue = value;
            }
        }

        /// <summary>
        /// Returns a constant, so two instances with different values print the same text.
        /// </summary>
        public override string ToString()
        {
            return "ManualReflexDecayTestInfo";
        }


        private int reflexValue;
        private string description;
        private int testDuration = 10;
    }


    /// <summary>
    /// Manual Reflex Test Info
    /// </summary>
    public class ManualReflexTestInfo
    {
        /// <summary>
        /// StartLevel and StopLevel both default to 70, so an untouched instance has equal start
        /// and stop levels; nothing enforces an order between them.
        /// </summary>
        public int StartLevel
        {
            get
            {
                return startLevel;
            }
            set
            {
                startLevel = value;
            }
        }

        public int StopLevel
        {
            get
            {
                return stopLevel;
            }
            set
            {
                stopLevel = value;
            }
        }

        public Output ManualOutput
        {
            get
            {
                return manualOutput;
            }
            set
            {
                manualOutput = value;
            }
        }

        public Stimulus Stim
        {
            get
            {
                return stim;
            }
            set
            {
                stim = value;
            }
        }

        /// <summary>
        /// Col and Row default to 0 and are stored as given, with no range check.
        /// </summary>
        public int Col
        {
            get
            {
                return col;
            }
            set
            {
                col = value;
            }
        }

        public int Row
        {
            get
            {
                return row;
            }
            set
            {
                row = value;
            }
        }
        /// <summary>
        /// Defaults to EarSide.Left until set.
        /// </summary>
        public EarSide ManualEarSide
        {
            get { return manualEarSide; }
            set { manualEarSide = value; }
        }

        /// <summary>
        /// Defaults to true from its field initializer.
        /// </summary>
        public bool AutoRun
        {
            get { return autoRun; }
            set { autoRun = value; }
        }

        public string TaskDescriptions
        {
            get { return taskDescriptions; }
            set { taskDescriptions = value; }
        }

        public override string ToString()
        {
            return "ManualReflexTestInfo";
        }

        private int row;
        private int col;
        private int startLevel = 70;
        private int stopLevel = 70;
        private bool autoRun = true;
        private EarSide manualEarSide = EarSide.Left;
        /// <summary>
        /// Stim and ManualOutput keep their type's default value until assigned.
        /// </summary>
        private Stimulus stim;
        private Output manualOutput;
        private string taskDescriptions;
    }
}
