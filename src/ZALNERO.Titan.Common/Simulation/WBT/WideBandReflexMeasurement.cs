/*
 * Simulates a wideband reflex measurement by producing synthetic data on fixed 60 ms sleeps
 * instead of reading an instrument. DoMeasurement steps through stimulus levels and, for each
 * level, raises in order: a reflex-start event, fifteen signal frames, one absorbance result and
 * an end-of-sub-reflex event. After the last level it clears the base class's running flag and
 * calls MeasurementEnded. Settings are plain properties that DoMeasurement reads when it runs.
 * Handlers sit in delegate fields that are changed under lock(this), the same lock taken when
 * running is cleared.
 */
namespace ZALNERO.Titan.Common.Simulation.WBT {
    using System;
    using System.Threading;
    using ZenveNo.GeneralHardware.Impedance.WBT;
    using ZenveNo.GeneralHardware.Impedance;
    using ZALNERO.Titan.Common.Simulated;
    
    
    internal class WideBandReflexMeasurement : ZALNERO.Titan.Common.Simulated.MeasurementBase, ZenveNo.GeneralHardware.Impedance.WBT.IWideBandReflexMeasurement, ZenveNo.GeneralHardware.IMeasurement {
        
        private ZenveNo.GeneralHardware.Impedance.WBT.ReflexType reflexType;
        
        private ZenveNo.GeneralHardware.Impedance.SignalType stimulusType;
        
        private ZenveNo.GeneralHardware.Impedance.WBT.StartStopMode startStopMode;
        
        private double testPressure;
        
        private ZenveNo.GeneralHardware.Impedance.OutputType outputType;
        
        private bool extendedRange;
        
        private int stimulusFrequency = 1000;
        
        private int startLevel = 80;
        
        /// <summary>
        /// With the defaults in Growth mode the levels are 80, 85 and 90, so three sub-reflexes
        /// run. In any other mode the step becomes 1, giving eleven levels from 80 to 90.
        /// </summary>
        private int maxLevel = 90;
        
        private int levelStep = 5;
        
        private ZenveNo.GeneralHardware.Impedance.WBT.Age clientAge = ZenveNo.GeneralHardware.Impedance.WBT.Age.Adult;
        
        private bool autoRun;
        
        /// <summary>
        /// The four delegate fields below hold the combined handler lists built by the event
        /// accessors. DoMeasurement invokes each one directly after a null check, so an event with
        /// no subscribers is skipped.
        /// </summary>
        private ZenveNo.GeneralHardware.Impedance.WBT.NewWideBandReflexMeasurement newMeasurement;
        
        private ZenveNo.GeneralHardware.Impedance.WBT.NewWideBandRefelxSignal newMeasuredSignal;
        
        private ZenveNo.GeneralHardware.Impedance.WBT.ReflexStartDelegate newReflexStart;
        
        private ZenveNo.GeneralHardware.Impedance.WBT.EndOfSubReflexDelegate endOfSubReflex;
        
        public WideBandReflexMeasurement(ZALNERO.Titan.Common.Simulated.SimulatedHardware hardware) : 
                base(hardware) {
        }
        
        /// <summary>
        /// Runs on the calling thread and blocks for 900 ms per level, from 15 frames of 60 ms
        /// each. If StartLevel is above MaxLevel the loop body never runs and the measurement ends
        /// at once.
        /// </summary>
        protected override void DoMeasurement() {
            // These arrays are allocated once and refilled for every frame and level. Each handler
            // receives the same array objects, which the next frame overwrites, so a handler that
            // keeps the data has to copy it.
            double[] magnitude = new double[120];
            double[] phase = new double[120];
            double[] frequency;
            double[] pre = new double[248];
            double[] absorbance;
            double[] eshort = new double[256];
            // Toggles on every frame, so frames 1 to 9 alternate between the two patterns below.
            // It is reset to true for each level, so every level starts with the narrow pattern.
            bool stop = true;
            ZenveNo.GeneralHardware.Impedance.WBT.WideBandAbsorbanceAndFrequencyConverter conv = new ZenveNo.GeneralHardware.Impedance.WBT.WideBandAbsorbanceAndFrequencyConverter();
            // Only growth steps by LevelStep; every other mode overwrites it with 1, so a single
            // level (MaxLevel equal to StartLevel, LevelStep 0) plays once. Later reads return 1.
            if ((this.reflexType != ZenveNo.GeneralHardware.Impedance.WBT.ReflexType.Growth)) {
                this.levelStep = 1;
            }
            for (int L = this.startLevel; (L <= this.maxLevel); L = (L + this.levelStep)) {
                stop = true;
                if ((this.newReflexStart != null)) {
                    this.newReflexStart(L, this.testPressure);
                }
                for (int f = 1; (f < 10); f = (f + 1)) {
                    System.Threading.Thread.Sleep(60);
                    if (stop) {
                        stop = false;
                        // Narrow pattern: bins 51 to 59 get magnitude 1 and phase -1, and every
                        // other bin is zero.
                        for (int i = 0; (i < magnitude.Length); i = (i + 1)) {
                            if (((i > 50) 
                                        && (i < 60))) {
                                magnitude[i] = 1;
                                phase[i] = -1;
                            }
                            else {
                                magnitude[i] = 0;
                                phase[i] = 0;
                            }
                        }
                    }
                    else {
                        stop = true;
                        for (int i = 0; (i < magnitude.Length); i = (i + 1)) {
                            if (((i > 10) 
                                        && (i < 100))) {
                                // Wide pattern for bins 11 to 99, with the value scaled by level.
                                // At L = 80, magnitude is 80 * 0.05 - 3 = 1 and phase is -1. At L
                                // = 60, magnitude is 0.
                                magnitude[i] = ((L * 0.05) - 3);
                                phase[i] = (3 - (L * 0.05));
                            }
                            else {
                                magnitude[i] = 0;
                                phase[i] = 0;
                            }
                        }
                    }
                    if ((this.newMeasuredSignal != null)) {
                        // The first two arguments describe a 100-wide window that advances with
                        // the frame. Frame 1 gives 0 to 100 and frame 15 gives 1400 to 1500.
                        this.newMeasuredSignal(((f * 100) 
                                        - 100), (f * 100), phase, magnitude, L);
                    }
                }
                // Frames 10 to 15 send all-zero data, so every level reports a silent tail after
                // the nine active frames.
                for (int f = 10; (f < 16); f = (f + 1)) {
                    System.Threading.Thread.Sleep(60);
                    for (int i = 0; (i < magnitude.Length); i = (i + 1)) {
                        magnitude[i] = 0;
                        phase[i] = 0;
                    }
                    if ((this.newMeasuredSignal != null)) {
                        this.newMeasuredSignal(((f * 100) 
                                        - 100), (f * 100), phase, magnitude, L);
                    }
                }
                bool reflexDetected = false;
                // A reflex is reported only above level 90. With the default MaxLevel of 90 it is
                // therefore never reported unless MaxLevel is raised.
                if ((L > 90)) {
                    reflexDetected = true;
                }
                for (int i = 0; (i < pre.Length); i = (i + 1)) {
                    // Fills one sine cycle across the 248 points, using 6.28 as an approximation
                    // of 2π. The amplitude is L * 0.05 - 3, for example 1 at L = 80. This array is
                    // the input to the absorbance conversion below.
                    pre[i] = (((L * 0.05) - 3) 
                                * System.Math.Sin(((((double)(i)) 
                                    / ((double)(pre.Length))) 
                                        * 6.28)));
                }
                for (int i = 0; (i < eshort.Length); i = (i + 1)) {
                    if (((i < 50) 
                                || (i > 200))) {
                        eshort[i] = 0;
                    }
                    else {
                        // Bins 50 to 200 get a constant of (L * 0.05 - 2) * 10, for example 20 at
                        // L = 80. All other bins stay 0.
                        eshort[i] = ((((L * 0.05) - 2) 
                                    * 10));
                    }
                }
                // The frequency axis and the absorbances come from the same converter, both called
                // with 24, so the two output arrays are built to pair up in the NewMeasurement
                // call.
                conv.CalculateFrequenciesForOctaveAveraging(24, out frequency);
                conv.CalculateOctaveAveragedAbsorbances(24, pre, out absorbance);
                if ((this.newMeasurement != null)) {
                    this.newMeasurement(frequency, absorbance, -2, 8, eshort, L);
                }
                if ((this.endOfSubReflex != null)) {
                    // L / 70 is integer division. Levels 70 to 139 give 1, levels below 70 give 0
                    // and level 140 gives 2.
                    this.endOfSubReflex(reflexDetected, (L / 70), 0.1);
                }
            }
            // Takes the same lock as the event accessors. The flag is cleared before
            // MeasurementEnded is called.
            lock (this) {
                this.running = false;
            }
            this.MeasurementEnded();
        }
        
        public override bool Equals(object obj) {
            return base.Equals(obj);
        }
        
        /// <summary>
        /// Reports every feature name as supported, whatever string is passed.
        /// </summary>
        public override bool GetFeatureSupported(string name) {
            return true;
        }
        
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        
        public override System.Type GetInterfaceType {
            get {
                return typeof(ZenveNo.GeneralHardware.Impedance.WBT.IWideBandReflexMeasurement);
            }
        }
        
        public override int MeasurementId {
            get {
                return 131082;
            }
        }
        
        public override string ToString() {
            return base.ToString();
        }
        
        /// <summary>
        /// ReflexType is read once at the start of DoMeasurement. In every mode except Growth it
        /// also resets LevelStep.
        /// </summary>
        public ZenveNo.GeneralHardware.Impedance.WBT.ReflexType ReflexType {
            get {
                return this.reflexType;
            }
            set {
                this.reflexType = value;
            }
        }
        
        public ZenveNo.GeneralHardware.Impedance.SignalType SignalType {
            get {
                return this.stimulusType;
            }
            set {
                this.stimulusType = value;
            }
        }
        
        public ZenveNo.GeneralHardware.Impedance.WBT.StartStopMode StartMode {
            get {
                return this.startStopMode;
            }
            set {
                this.startStopMode = value;
            }
        }
        
        /// <summary>
        /// StartMode and StopMode share the startStopMode field, so setting either one changes what
        /// both return.
        /// </summary>
        public ZenveNo.GeneralHardware.Impedance.WBT.StartStopMode StopMode {
            get {
                return this.startStopMode;
            }
            set {
                this.startStopMode = value;
            }
        }
        
        public bool Extendedrange {
            get {
                return this.extendedRange;
            }
            set {
                this.extendedRange = value;
            }
        }
        
        public ZenveNo.GeneralHardware.Impedance.OutputType Output {
            get {
                return this.outputType;
            }
            set {
                this.outputType = value;
            }
        }
        
        public int StimulusFrequency {
            get {
                return this.stimulusFrequency;
            }
            set {
                this.stimulusFrequency = value;
            }
        }
        
        public int StartLevel {
            get {
                return this.startLevel;
            }
            set {
                this.startLevel = value;
            }
        }
        
        public int MaxLevel {
            get {
                return this.maxLevel;
            }
            set {
                this.maxLevel = value;
            }
        }
        
        /// <summary>
        /// This reads back 1 after any non-Growth run, because DoMeasurement overwrites the field.
        /// Set it again before switching to Growth.
        /// </summary>
        public int LevelStep {
            get {
                return this.levelStep;
            }
            set {
                this.levelStep = value;
            }
        }
        
        public double Pressure {
            get {
                return this.testPressure;
            }
            set {
                this.testPressure = value;
            }
        }
        
        public event ZenveNo.GeneralHardware.Impedance.WBT.NewWideBandReflexMeasurement NewMeasurement {
            // Combine appends the handler to the invocation list, so adding the same handler twice
            // makes it run twice per event. Remove takes out the last matching occurrence.
            add {
                lock (this) {
                    this.newMeasurement = ((ZenveNo.GeneralHardware.Impedance.WBT.NewWideBandReflexMeasurement)(System.Delegate.Combine(this.newMeasurement, value)));
                }
            }
            remove {
                lock (this) {
                    this.newMeasurement = ((ZenveNo.GeneralHardware.Impedance.WBT.NewWideBandReflexMeasurement)(System.Delegate.Remove(this.newMeasurement, value)));
                }
            }
        }
        
        public event ZenveNo.GeneralHardware.Impedance.WBT.NewWideBandRefelxSignal NewMeasuredSignal {
            add {
                lock (this) {
                    this.newMeasuredSignal = ((ZenveNo.GeneralHardware.Impedance.WBT.NewWideBandRefelxSignal)(System.Delegate.Combine(this.newMeasuredSignal, value)));
                }
            }
            remove {
                lock (this) {
                    this.newMeasuredSignal = ((ZenveNo.GeneralHardware.Impedance.WBT.NewWideBandRefelxSignal)(System.Delegate.Remove(this.newMeasuredSignal, value)));
                }
            }
        }
        
        public event ZenveNo.GeneralHardware.Impedance.WBT.ReflexStartDelegate NewReflexStart {
            add {
                lock (this) {
                    this.newReflexStart = ((ZenveNo.GeneralHardware.Impedance.WBT.ReflexStartDelegate)(System.Delegate.Combine(this.newReflexStart, value)));
                }
            }
            remove {
                lock (this) {
                    this.newReflexStart = ((ZenveNo.GeneralHardware.Impedance.WBT.ReflexStartDelegate)(System.Delegate.Remove(this.newReflexStart, value)));
                }
            }
        }
        
        /// <summary>
        /// The handler gets the detection flag, L / 70 and 0.1 once per level, after that level's
        /// NewMeasurement.
        /// </summary>
        public event ZenveNo.GeneralHardware.Impedance.WBT.EndOfSubReflexDelegate EndOfSubReflex {
            add {
                lock (this) {
                    this.endOfSubReflex = ((ZenveNo.GeneralHardware.Impedance.WBT.EndOfSubReflexDelegate)(System.Delegate.Combine(this.endOfSubReflex, value)));
                }
            }
            remove {
                lock (this) {
                    this.endOfSubReflex = ((ZenveNo.GeneralHardware.Impedance.WBT.EndOfSubReflexDelegate)(System.Delegate.Remove(this.endOfSubReflex, value)));
                }
            }
        }
        
        public ZenveNo.GeneralHardware.Impedance.WBT.Age ClientAge {
            get {
                return this.clientAge;
            }
            set {
                this.clientAge = value;
            }
        }
        
        /// <summary>
        /// Stored and returned only. DoMeasurement does not read it.
        /// </summary>
        public bool AutoStart {
            get {
                return this.autoRun;
            }
            set {
                this.autoRun = value;
            }
        }
    }
}
