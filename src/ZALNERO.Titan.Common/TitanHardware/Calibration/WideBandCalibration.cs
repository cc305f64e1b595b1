/*
 * Runs the wideband reflectance calibration. Start sends the tube and diameter selection to the
 * hardware and registers Event_NewMeasurement for the returned waveform. Each measurement arrives
 * as two packets of 32-bit samples, which are joined into one array and handed to WbrCalibration
 * tagged with the current tube and diameter. Once both the long and the short tube have been
 * measured for one diameter, MakeCalibration computes the result. It rejects the result if its RMS
 * error exceeds that diameter's limit, and otherwise writes two scaled complex tables to the DSP.
 * The tube, diameter and pressure setters must be used before Start, because Start and the event
 * handler read those fields.
 */
namespace ZALNERO.Titan.Common.TitanHardware.Calibration {
   using ZenveNo.GeneralHardware;
   using ZenveNo.GeneralHardware.Impedance;
   using ZenveNo.GeneralHardware.Impedance.Calibration;
   using ZenveNo.MathTools;
   using ZenveNo.StandardCommunication;
   using System;
   using System.IO;
   using MathNet.Numerics;

   /// <summary>Represents the wideband reflectance calibration measurement.</summary>
   internal class WideBandCalibration : MeasurementBase, IWideBandCalibration {
      private IStandardCommunication comm;
      private double[] waveFormData;
      /// <summary>
      /// Accumulates tube waveforms across measurements and performs the calibration fit.
      /// </summary>
      private WbrCalibration wbrCalibrator = new WbrCalibration();
      private bool longTube = true;
      private bool largeDiameter = true;
      /// <summary>
      /// Tracks which tube of each diameter has been measured. A pair is cleared once its
      /// calibration has run.
      /// </summary>
      private bool longTubeLargeDiameterData;
      private bool shortTubeLargeDiameterData;
      private bool longTubeSmallDiameterData;
      private bool shortTubeSmallDiameterData;
      /// <summary>
      /// True while waiting for the first of the two packets of one measurement.
      /// </summary>
      private bool firstDataSet = true;
      private bool calculatedCalibration;
      /// <summary>
      /// Upper FinalErrorRMS limits per diameter. A result above its limit is marked not done, and
      /// nothing is sent to the DSP.
      /// </summary>
      private const double maxRmsLargeDiameter = 1.5e-2;
      private const double maxRmsSmallDiameter = 0.9e-2;
      /// <summary>
      /// Null until MakeCalibration runs. CalibrationDone, FinalChi, FinalErrorRMS and the
      /// final-curve branches of CurveData all read it.
      /// </summary>
      private CalibrationOutput output;
      private int longPressure;
      private int shortPressure;

      /// <summary>Ininitializes new instance of calibration measurement.</summary>
      /// <param name="hardware">Hardware interface.</param>
      public WideBandCalibration(IHardware hardware)
         : base(hardware) {
      }

      /// <summary>Gets measurement id.</summary>
      public override int MeasurementId { get { return 0x00020009; } }

      /// <summary>Gets a value indicating whether the measurement supports the requested future.</summary>
      /// <param name="name">A value from the <see cref="ZenveNo.GeneralHardware.MeasurementFeatureName"/>.</param>
      public override bool GetFeatureSupported(string name) {
         // Every feature name gets false.
         return false;
      }

      /// <summary>Gets the interface type that is used to create this measurement.</summary>
      public override Type GetInterfaceType { get { return typeof(IWideBandCalibration); } }

      /// <summary>Start measurement.</summary>
      /// <param name="comm">Standard communication interface.</param>
      /// <param name="commandLogMode">True if hardware in command log mode.</param>
      protected override void Start(IStandardCommunication comm, bool commandLogMode) {
         this.comm = comm;
         // The receiver is registered before the start command is sent, so the data event already
         // has a handler when it arrives.
         comm.SetEventReceiver((ushort)Events.WideBandCalibrationData, this.Event_NewMeasurement);
         // Resets packet pairing so the next packet starts a new waveform.
         firstDataSet = true;
         calculatedCalibration = false;

         // Start wideband reflectance calibration measurement.
         Parameters param = new Parameters();
         // The command carries three Int16 values: the diameter flag (1 large, 0 small), the tube
         // flag (1 long, 0 short), and the pressure of the chosen tube.
         if (largeDiameter) {
            param.Write((short)0x0001);
         }
         else {
            param.Write((short)0x0000);
         }
         if (longTube) {
            param.Write((short)0x0001);
            // Convert.ToInt16 throws OverflowException for a pressure outside -32768..32767.
            param.Write(Convert.ToInt16(longPressure));
         }
         else {
            param.Write((short)0x0000);
            param.Write(Convert.ToInt16(shortPressure));
         }
         comm.SendCommand((ushort)Command.SetWideBandCalibration, ref param);
      }

      /// <summary>Process hardware measurement</summary>
      /// <param name="reader">Binary reader.</param>
      /// <param name="version">Data format version.</param>
      protected override void ProcessHardwareMeasurement(BinaryReader reader, byte version) {
         // Data arrives through Event_NewMeasurement instead, so this path always throws.
         throw new NotSupportedException();
      }

      /// <summary>Invoked when a new measurement has arrived.</summary>
      /// <param name="command">Command id.</param>
      /// <param name="parameters">Command parameters.</param> 
      /// <param name="data">Stream which contains all additianal incoming data.</param>
      /// <param name="dataLength">Length of the data stream.</param>
      private void Event_NewMeasurement(ushort command, Parameters parameters, Stream data, int dataLength) {
         // Each sample is a 4-byte Int32. For example, a dataLength of 4096 gives 1024 samples,
         // and the first packet allocates 2048 slots to hold both halves.
         int sizeOfDataArray = dataLength / 4;
         if (firstDataSet) {
            waveFormData = new double[2 * sizeOfDataArray];
         }
         byte[] tempReadBytes = new byte[4];
         int startingIndex = 0;
         // The second packet fills the upper half, starting at index sizeOfDataArray.
         if (!firstDataSet) startingIndex = sizeOfDataArray;
         for (int t = 0; t < sizeOfDataArray; t++) {
            data.Read(tempReadBytes, 0, 4);
            // BitConverter reads the four bytes in machine byte order.
            int sampleData = BitConverter.ToInt32(tempReadBytes, 0);
            waveFormData[t + startingIndex] = sampleData;
         }
         if (firstDataSet) {
            // The first packet fills only half the array, so processing waits for the second.
            firstDataSet = false;
            return;
         }
         else {
            // The joined waveform is stored under the current tube and diameter before the pair
            // check.
            wbrCalibrator.AddData(waveFormData, longTube, largeDiameter);
            // The tube-pair flags are updated whether or not a NewMeasurement handler is attached.
            {
               // Calibration runs as soon as both tubes of the same diameter have been measured,
               // in either order. Both flags are then cleared, so the next calibration needs a
               // fresh pair.
               if (longTube == true && largeDiameter) {
                  if (NewMeasurement != null) NewMeasurement("Long - large diameter - Measured");
                  longTubeLargeDiameterData = true;
                  if (shortTubeLargeDiameterData == true) {
                     MakeCalibration(true);
                     longTubeLargeDiameterData = false;
                     shortTubeLargeDiameterData = false;
                  }
               } else if (longTube == false && largeDiameter) {
                  if (NewMeasurement != null) NewMeasurement("Short - large diameter - Measured");
                  shortTubeLargeDiameterData = true;
                  if (longTubeLargeDiameterData == true) {
                     MakeCalibration(true);
                     longTubeLargeDiameterData = false;
                     shortTubeLargeDiameterData = false;
                  }
               } else if (longTube == true && largeDiameter == false) {
                  if (NewMeasurement != null) NewMeasurement("Long - small diameter - Measured");
                  longTubeSmallDiameterData = true;
                  if (shortTubeSmallDiameterData == true) {
                     MakeCalibration(false);
                     longTubeSmallDiameterData = false;
                     shortTubeSmallDiameterData = false;
                  }
               } else {
                  if (NewMeasurement != null) NewMeasurement("Short - small diameter - Measured");
                  shortTubeSmallDiameterData = true;
                  if (longTubeSmallDiameterData == true) {
                     MakeCalibration(false);
                     longTubeSmallDiameterData = false;
                     shortTubeSmallDiameterData = false;
                  }
               }
            }
            // The measurement ends after every second packet, whether or not a calibration ran.
            MeasurementEnded(ErrorCode.Success);
         }
      }

      /// <summary>Make wbr calibration calculation.</summary>
      private void MakeCalibration(bool largeDiameter) {
         int t;
         float dataMultiplier = 1;
         double maxValue = 0;
         // The parameter hides the field, so the fit uses the diameter passed in rather than the
         // current selection.
         output = wbrCalibrator.MainReflWin(largeDiameter);
         // Set even when the fit fails or is rejected, so CalculatedCalibration means only that a
         // calculation was attempted.
         calculatedCalibration = true;
         if (!output.CalibrationDone) return;
         // For example, a FinalErrorRMS of 0.012 passes for the large diameter (limit 0.015) but
         // fails for the small one (limit 0.009).
         if ((largeDiameter && output.FinalErrorRMS > maxRmsLargeDiameter) ||
             (!largeDiameter && output.FinalErrorRMS > maxRmsSmallDiameter))
         {
            output.CalibrationDone = false;
            return;
         }
         // Finds the largest absolute real or imaginary component, used to scale the table into
         // Int16.
         for (t = 0; t < output.q0_f_dec.Length; t++) {
            if (Math.Abs(output.q0_f_dec[t].real) > maxValue) maxValue = Math.Abs(output.q0_f_dec[t].real);
            if (Math.Abs(output.q0_f_dec[t].imaginary) > maxValue) maxValue = Math.Abs(output.q0_f_dec[t].imaginary);
         }

         double[] tempRealData = new double[1024];
         double[] tempImagData = new double[1024];

         double[] tempRealDataRef = new double[1024];
         double[] tempImagDataRef = new double[1024];

         for (t = 0; t < 1024; t++) {
            tempRealData[t] = output.q0_f_dec[t].real;
            tempImagData[t] = output.q0_f_dec[t].imaginary;
         }
         // The scale maps the largest component to 32767. For example, a maxValue of 0.5 gives
         // about 1.526e-5, and a value of 0.25 then becomes 16383 after truncation.
         dataMultiplier = (float)maxValue / 32767f;

         Parameters tempParams = new Parameters();

         // Header fields in order: byte count 0x0800, diameter flag, and data kind 0 for this
         // first table. They are followed by the scale, tube diameter, chi and RMS, each as a
         // float.
         tempParams.Write((short)0x0800);

         if ((largeDiameter) == true) {
            tempParams.Write((short)0x0001);
         }
         else {
            tempParams.Write((short)0x0000);
         }
         tempParams.Write((short)0x0000);
         tempParams.Write((float)dataMultiplier);
         tempParams.Write((float)output.TubeDiameter);
         tempParams.Write((float)output.FinalChi);
         tempParams.Write((float)output.FinalErrorRMS);
         // The header is sent first, and the same parameters accompany the bulk write that
         // follows.
         comm.SendCommand((ushort)Command.SetWbtCalibData, ref tempParams);

         MemoryStream outputStream = new MemoryStream();
         BinaryWriter writer = new BinaryWriter(outputStream);

         // Only the first half of the entries is written, as Int16 real/imaginary pairs. With 1024
         // entries that is 512 pairs of 4 bytes, which equals the 2048 bytes passed as the length.
         for (t = 0; t < output.q0_f_dec.Length / 2; t++) {
            writer.Write((Int16)(output.q0_f_dec[t].real / dataMultiplier));
            writer.Write((Int16)(output.q0_f_dec[t].imaginary / dataMultiplier));
         }

         writer.Flush();

         // Rewound so the bulk write sends from the first byte.
         outputStream.Position = 0;

         comm.SendCommand((ushort)Command.WriteBulkToDSP, ref tempParams, outputStream, 0x0800);

         // The reflectance table is scaled separately, using its own maximum.
         maxValue = 0;

         for (t = 0; t < output.r0_dec.Length; t++) {
            if (Math.Abs(output.r0_dec[t].real) > maxValue) maxValue = Math.Abs(output.r0_dec[t].real);
            if (Math.Abs(output.r0_dec[t].imaginary) > maxValue) maxValue = Math.Abs(output.r0_dec[t].imaginary);
         }

         for (t = 0; t < 1024; t++) {
            tempRealDataRef[t] = output.r0_dec[t].real;
            tempImagDataRef[t] = output.r0_dec[t].imaginary;
         }

         dataMultiplier = (float)maxValue / 32767f;

         tempParams = new Parameters();

         tempParams.Write((short)0x0800);

         if (largeDiameter == true) {
            tempParams.Write((short)0x0001);
         }
         else {
            tempParams.Write((short)0x0000);
         }
         tempParams.Write((short)0x0001); //Data is reflectance
         tempParams.Write((float)dataMultiplier);
         tempParams.Write((float)output.TubeDiameter);
         tempParams.Write((float)output.FinalChi);
         tempParams.Write((float)output.FinalErrorRMS);
         comm.SendCommand((ushort)Command.SetWbtCalibData, ref tempParams);

         MemoryStream outputStream2 = new MemoryStream();
         writer = new BinaryWriter(outputStream2);

         for (t = 0; t < output.r0_dec.Length / 2; t++) {
            writer.Write((Int16)(output.r0_dec[t].real / dataMultiplier));
            writer.Write((Int16)(output.r0_dec[t].imaginary / dataMultiplier));
         }

         writer.Flush();

         outputStream2.Position = 0;

         comm.SendCommand((ushort)Command.WriteBulkToDSP, ref tempParams, outputStream2, 0x0800);

         // Built from the hardware after both tables have been written.
         CalibrationManager manager = new CalibrationManager(hardware);
      }

      /// <summary>Allows you to recalculate the reflectance calibration with the loosest chi error goal.</summary>
      public void PerformReflWinCalculation() {
         // This recalculates for the currently selected diameter.
         MakeCalibration(largeDiameter);
      }

      /// <summary>Set the largeDiameter variable.</summary>
      public bool LargeDiameter {
         // Must be set before Start. It also selects the diameter that PerformReflWinCalculation
         // recalculates.
         set { this.largeDiameter = value; }
      }

      /// <summary>Gets the CalculateCalibration property.</summary>
      public bool CalculatedCalibration {
         get { return calculatedCalibration; }
      }

      /// <summary>Gets a copy of the data values.</summary>
      /// <returns>Reference of wideband reflectance data values.</returns>
      public double[] CurveData(CurveType curveType) {
         double[] returnArray;
         int t;

         // FinalCurveA and FinalCurveB return magnitudes from the calibration output, so they need
         // output to be set. Any other curve type returns the stored raw tube data for the current
         // tube and diameter.
         switch (curveType) {
            case CurveType.FinalCurveB:
               t = 0;
               returnArray = new double[output.r0_dec.Length];
               foreach (Complex refl in output.r0_dec) {
                  returnArray[t] = refl.Abs;
                  t++;
               }
               return returnArray;
            case CurveType.FinalCurveA:
               returnArray = new double[output.q0_f_dec.Length];
               for (t = 0; t < output.q0_f_dec.Length; t++) {
                  // Magnitude from the real and imaginary parts; for example, 3 and 4 give 5.
                  returnArray[t] = Math.Sqrt(output.q0_f_dec[t].real * output.q0_f_dec[t].real
                     + output.q0_f_dec[t].imaginary * output.q0_f_dec[t].imaginary);
               }
               return returnArray;
         }

         if (largeDiameter && longTube) {
            return wbrCalibrator.LongTubeData(true);
         }
         if (largeDiameter && !longTube) {
            return wbrCalibrator.ShortTubeData(true);
         }
         if (!largeDiameter && !longTube) {
            return wbrCalibrator.ShortTubeData(false);
         }
         // Remaining case: small diameter with the long tube.
         return wbrCalibrator.LongTubeData(false);
      }

      /// <summary>Sets the longTube variable.</summary>
      bool IWideBandCalibration.LongTube {
         // Explicit interface member, so it can be set only through IWideBandCalibration.
         set { this.longTube = value; }
      }

      /// <summary>Gets the calibration output.</summary>
      public CalibrationOutput Output {
         get {
            return output;
         }
      }

      /// <summary>Sets the long tube pressure.</summary>
      public int PressureLongTube {
         set {
            this.longPressure = value;
         }
      }

      /// <summary>Sets the short tube pressure.</summary>
      public int PressureShortTube {
         set {
            this.shortPressure = value;
         }
      }

      /// <summary>Gets a value indicating if outside calibration done.</summary>
      public bool CalibrationDone {
         // Like FinalChi and FinalErrorRMS, this dereferences output, which stays null until a
         // calibration has been calculated.
         get { return output.CalibrationDone; }
      }

      /// <summary>Gets a value indicating the final chi value.</summary>
      public double FinalChi {
         get { return output.FinalChi; }
      }

      /// <summary>Gets a value indicating the final error RMS value.</summary>
      public double FinalErrorRMS {
         get { return output.FinalErrorRMS; }
      }

      /// <summary>Represents an event that is raised when new measurement values were transmitted.</summary>
      public event Action<string> NewMeasurement;
   }
}
