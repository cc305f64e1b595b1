using System;
using ZenveNo.GeneralHardware.OAE;

namespace ZALNERO.Titan.Common.TitanHardware.Oae
{
    /// <summary>
    /// One test point as sent to the device. PointType decides whether F2 or L1 goes first in the
    /// frame.
    /// </summary>
    public class ExecutionPoint
    {
        public enum Sequence
        {
            NewSequence,
            AddPoint
        }

        public enum Type
        {
            DPIO,
            DPGram
        }

        public Type PointType { get; set; }

            /// <summary>
            /// Point unique identifier (controller point/UI point)
            /// </summary>
            public string Guid { get; set; }

            /// <summary>
            /// F2 frequency
            /// Hz
            /// </summary>
            public int F2 { get; set; }

            /// <summary>
            /// L1/IO stimulus level
            /// dB SPL
            /// </summary>
            public int L1 { get; set; }

            /// <summary>
            /// Signal to noise ratio threshold
            /// dB
            /// </summary>
            public int SignalNoiseRelation { get; set; }

            /// <summary>
            /// Minimum level
            /// </summary>
            public int MinimumLevel { get; set; }

            /// <summary>
            /// Re-run when dp stability is greater than
            /// dB
            /// </summary>
            public int Stability { get; set; }

            /// <summary>
            /// Re-run test point when noise is higher than
            /// dB
            /// </summary>
            public int MaximumResidualNoise { get; set; }

            /// <summary>
            /// Mandatory test point
            /// </summary>
            public bool Mandatory { get; set; }

            /// <summary>
            /// Sequence
            /// </summary>
            public Sequence TestSequence { get; set; }

            /// <summary>
            /// Maximum test point time
            /// </summary>
            public int MaximumTestPointTime { get; set; }

            /// <summary>
            /// The reliability of the data in this test point
            /// In percentage
            /// </summary>
            public float ReliabilityPercentage { get; set; }

            /// <summary>
            /// DP Amplitude bin
            /// </summary>
            public int DpBin { get; set; }

            /// <summary>
            /// F1 Amplitude bin
            /// </summary>
            public int F1Bin { get; set; }

            /// <summary>
            /// F2 Amplitude bin
            /// </summary>
            public int F2Bin { get; set; }

            /// <summary>
            /// Bin width
            /// </summary>
            public double BinWidth { get; set; }

            /// <summary>
            /// F2/F1 Ratio
            /// </summary>
            public double F2F1Ratio { get; set; }

        public ExecutionPoint()
        {
            L1 = 0;
            F2 = 0;
            SignalNoiseRelation = 5;
            MinimumLevel = 0;
            Stability = 0;
            MaximumResidualNoise = 0;
            Mandatory = false;
            TestSequence = Sequence.NewSequence;
            MaximumTestPointTime = 30;
            ReliabilityPercentage = 99.9f;
            F1Bin = 0;
            F2Bin = 0;
            DpBin = 0;
            // This is the default until the device reports the real bin width for the point.
            BinWidth = 5.383;
        }

        public ZenveNo.StandardCommunication.Parameters GetParameters()
        {
            ZenveNo.StandardCommunication.Parameters param = new ZenveNo.StandardCommunication.Parameters();
            // The first field is F2 for a sweep point and L1 for a level point, because the device
            // matches bin events by that value.
            if (PointType == Type.DPGram)
                param.Write((UInt16) F2);
            else
                param.Write((UInt16) L1);

            param.Write((sbyte) MinimumLevel);
            param.Write((byte) SignalNoiseRelation);
            param.Write((sbyte) MaximumResidualNoise);
            param.Write((byte) Stability);
            param.Write((byte) (Mandatory ? 1 : 0));
            param.Write((byte) 0); // ratio increment = 0
            param.Write((Int16) TestSequence);
            param.Write((Int16) MaximumTestPointTime);

            // The reliability percentage is converted to the corresponding z value (scaled by 100)
            double mainPart = Math.Sqrt(2) * MathNet.Numerics.Fn.ErfInverse(2 * ReliabilityPercentage / 100 - 1) * 100;

            param.Write((Int16) (mainPart));

            return param;
        }

    }
}
