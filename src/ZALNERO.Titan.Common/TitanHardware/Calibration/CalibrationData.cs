/*
 * Plain value types with no methods that hold calibration settings, air properties, calibration
 * results, ear-tip tables, tube geometry and solver output. Because they are structs, assigning
 * one copies every number, bool and string reference, but array fields such as MicFreqArray or r0
 * are references, so two copies share the same array and a change made through one shows in the
 * other. A default instance has zero in each number, false in each bool and null in every string
 * and array field until a caller fills them.
 */
using System;
using System.Runtime.InteropServices;
using MathNet.Numerics;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration {
  /// <summary>
  /// Define everything that is known during calibration
  /// </summary>
  public struct CalibrationConfig {
    #region Configuration values
    public double AdMaxVolts;
    public double DaMaxVolts;
    public Int32  AdMaxBinary;
    public Int32  DaMaxBinary;
    
    public Int32  SampleRate;       
    public Int32  BufferSize;
    public Int32  BufferSizeEval;
    public string SiteId;
    public string OperatorId;
    public string ProbeId;
    public double StartTime; 
    public string FilterFile;
    /// <summary>
    /// Nothing in this struct ties the lengths of the three microphone arrays together.
    /// </summary>
    public double [] MicFreqArray;
    public double [] MicSenseArray;
    public double [] MicPhaseArray;
    public string SmallStimFile1Name;
    public string SmallStimFile2Name;
    public string LargeStimFile1Name;
    public string LargeStimFile2Name;
    public string ProbeFilename;
    public string DataDirectory;

    public double Tolerence;            // Error tolerance for meet acoustisch admittantie calculation
    public double InitialChi;
    public double SmallInitialChi;
    public double LargeInitialChi;
    public Int32 BufferNumber;
    public Int32 CircShift;
    public double Temperature;
    public Int32 StoppingCondition;
    public double TCARThreshold;
    public double EARThreshold;
    public ushort DoAR;
    public bool UseLargeDiam;
    public Int32 TotalBuffersAcquired;
    public Int32 ValidBuffers;
    public double TimeCompleted;
    public double Version;
    public Int32 ixloLow;
    public Int32 ixloHi;
    public double Ampmult1;
    public double Ampmult2;
    public double ActualLongTubeSPL;
    public Int32 swDiameter;
    public Int32 swWeights;
    public Int32 swCalib;
    public Int32 swThreshold;
    public Int32 AnalysisFreqLow;
    public Int32 AnalysisFreqHi;
    public Int32 ixloLowDec;
    public Int32 ixloHiDec;
    public double FinalLen1;
    public double FinalLen2;
    public double FinalChi;
    public double FinalErrorRMS;
    public Int32 iterations;
    public double FixedW2;
    public double dllversion;
    public Int32 OutputChannels;
    public Int32 InputChannels;
    public string DriverType;
    public double  ActualShortTubeSPL;
    public Int32 nm1logLarge;
    public Int32 nm2logLarge;
    public Int32 nhlogLarge;
    public Int32 nm1logSmall;
    public Int32 nm2logSmall;
    public Int32 nhlogSmall;
    public Int32 swLinearSmoother;
    public Int32 FracOctLog;
    public Int32 NumberOfTests;
    public Int32 BestTest;
    public Int32 nd2;
    public double Altitude;
    public Int32 PeakIncident;
    /// <summary>
    /// The three MicrophoneCalibration arrays are separate from the Mic*Array fields above, and
    /// nothing here copies values between them.
    /// </summary>
    public double[] MicrophoneCalibration1;
    public double[] MicrophoneCalibration2;
    public double[] MicrophoneCalibration3;
    public double MicrophoneSensitivity;
    #endregion
  }
    
  /// <summary>
  /// The data from a 
  /// </summary>
  public struct AirVec {
    /// <summary>
    /// These are plain doubles with no units fixed in code, and a default AirVec has every value
    /// zero, BulkModulus included.
    /// </summary>
    public double c;
    public double rho;
    public double eta;
    public double nu;
    public double gamma1;
    public double pressure;
    /// <summary>
    /// If this becomes negative the Eartip is not put into the ear
    /// </summary>
    public double BulkModulus;
  }

  /// <summary>
  /// Output from calibration
  /// </summary>
  public struct CalibrationOutput {
    #region Variables
      public Complex[] r0; // r0: returns calibrated probe tip reflection 
      public Complex[] q0_f; //  q0_f: returns calibrated Padmittance 
      public Complex[] zcTube;
      public double[] PhaseVelocity;
      public double[] waveformTube1;
      public double[] waveformTube2;
      public double[] shortTubeSPLsig;
      public double[] shortTubeSPLn;
      public double[] longTubeSPLsig;
      public double[] longTubeSPLn;
      /// <summary>
      /// The _dec arrays are distinct fields from r0, q0_f, zcTube and PhaseVelocity, and their
      /// lengths are not tied to those arrays here.
      /// </summary>
      public Complex[] r0_dec;
      public Complex[] q0_f_dec;
      public Complex[] zcTube_dec;
      public double[] PhaseVelocity_dec;
      /// <summary>
      /// FinalLen1, FinalLen2, FinalChi and FinalErrorRMS also exist in CalibrationConfig; the two
      /// sets are separate fields and nothing here copies one into the other.
      /// </summary>
      public double FinalLen1;
      public double FinalLen2;
      public double FinalChi;
      public double FinalErrorRMS;
      public double TubeDiameter;
      public Int32 startIncident;
      public Int32 endIncident;
      /// <summary>
      /// CalibrationDone starts false in a default CalibrationOutput, while every array field
      /// starts null.
      /// </summary>
      public bool CalibrationDone;
    #endregion
  }
  
  /// <summary>
  /// Eartip values
  /// </summary>
  public struct EarTip {
    public string manufacturer;
    public int MaxSmallDiamSize;
    /// <summary>
    /// names, number, ManuDiam and TableDiam are separate arrays, and SelectedEartip is a plain int
    /// with no bounds check against them here.
    /// </summary>
    public string[] names;
    public string name;
    public int[] number;
    public double[] ManuDiam;
    public double[] TableDiam;
    public int SelectedEartip;
    /// <summary>
    /// This UseLargeDiam is independent of the one in CalibrationConfig, and nothing here keeps the
    /// two equal.
    /// </summary>
    public bool UseLargeDiam;
  }

  /// <summary>
  /// Tumb value
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct TubeData {
    /// <summary>
    /// Sequential layout keeps the fields in declaration order when the struct is marshalled to
    /// unmanaged memory, so reordering, inserting or removing fields changes that layout.
    /// </summary>
    public double LongTubeLength;
    public double LargeLongTubeLength;
    public double SmallLongTubeLength;
    public double ShortTubeLength;
    public double LargeShortTubeLength;
    public double SmallShortTubeLength;
    public double TubeDiam;
    public double SmallTubeDiameter;
    public double LargeTubeDiameter;
    public double StartAmp;
    public double EndIncident;
    public double EndAmp;
    public double LargeStartAmp;
    public double LargeEndIncident;
    public double LargeEndAmp;
    public double SmallStartAmp;
    public double SmallEndIncident;
    public double SmallEndAmp;
    public Int32 ThresholdEndSample;
    public double Mult1;
    public double Mult2;
    public double Mult3;
    public Int32 nm1;
    public Int32 nm2;
    public Int32 nh;
    public Int32 nm1Large;
    public Int32 nm2Large;
    public Int32 nhLarge;
    public Int32 nm1Small;
    public Int32 nm2Small;
    public Int32 nhSmall;
    public double SPLDesired;
    public double Chi;
    public int chiSW;
    public double ChiMin;
    public double ChiMax;
    public double ErrRefl;
    public string ShortTubeId;
    public string LongTubeId;
  }

  /// <summary>
  /// Output values from calibration
  /// </summary>
  public struct OutputValue {
    /// <summary>
    /// Iterations and FunctionCount are doubles, so whole-number values are held as floating point.
    /// </summary>
    public double Iterations;
    public double FunctionCount;
    public string Algorithm;
    public string Message;
  }
}
