/*
 * A single Weber result with frequency, intensity, status and input type. Points are ordered by
 * frequency alone, and Clone gives an independent copy.
 */
using ZenveNo.AudiogramSuiteAndModuleInterface;
using System;

namespace ZALNERO.AUD.AUDData
{
    public class WeberPoint : IComparable, ICloneable
    {
        protected InputTypes input;
        protected int frequency = int.MinValue;
        /// <summary>
        /// The default intensity is int.MinValue stored as a double, -2147483648, until a value is
        /// set.
        /// </summary>
        protected double intensity = int.MinValue;
        protected ThresholdStatus status = ThresholdStatus.Undefined;
              
        public WeberPoint(int frequency, double intensity, ThresholdStatus status, InputTypes input)
        {
            this.frequency = frequency;
            this.intensity = intensity;
            this.status = status;
            this.input = input;
        }
        public WeberPoint() { }
        public InputTypes Input
        {
            get
            {
                return input;
            }
            set
            {
                input = value;
            }
        }
        public double Intensity
        {
            get
            {
                return intensity;
            }
            set
            {
                intensity = value;
            }
        }
        public ThresholdStatus Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }
        public int Frequency
        {
            get
            {
                return frequency;
            }
            set
            {
                frequency = value;
            }
        }
        #region IComparable Members
        /// <summary>
        /// Only frequency is compared, so two points at the same frequency compare as equal
        /// whatever their other fields hold. An argument that is not a WeberPoint throws an
        /// InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (this.frequency > ((WeberPoint)obj).frequency)
            {
                return 1;
            }
            else if (this.frequency < ((WeberPoint)obj).frequency)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
        #endregion
        #region ICloneable Members

        /// <summary>
        /// Every field is an int, double or enum, so the memberwise copy shares nothing with the
        /// original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone() as WeberPoint;
        }
        #endregion
    }
}
