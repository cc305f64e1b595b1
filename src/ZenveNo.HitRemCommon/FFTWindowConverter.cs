/*
 * Pairs each incoming measurement with the one before it and raises NewDataReady with their
 * element-wise root mean square. AddMeasurement queues an array and HandleInputData moves it into
 * the window list. HandleOutputData combines the first two arrays while two remain, then drops the
 * older one so the newer waits for the next measurement. The first measurement therefore produces
 * no output, and each later one produces one, synchronously on the caller's thread.
 */
using System;
using System.Collections.Generic;

namespace ZenveNo.HitRemCommon
{
    public class FFTWindowConverter
    {
        private readonly List<double[]> inputData = new List<double[]>();
        private readonly List<double[]> newWindowData = new List<double[]>();

        public void AddMeasurement(double[] newData)
        {
            inputData.Add(newData);
            HandleInputData();
        }

        public event NewDataReadyDelegate NewDataReady;

        private void HandleInputData()
        {
            while (inputData.Count >= 1)
            {
                newWindowData.Add(inputData[0]);
                inputData.RemoveAt(0);
            }
            HandleOutputData();
        }

        private void HandleOutputData()
        {
            while (newWindowData.Count >= 2)
            {
                double[] smallData = newWindowData[0];
                double[] biggerData = newWindowData[1];
                
                // The output length follows the older array, so the newer one must be at least as
                // long or indexing it throws.
                int count = smallData.Length;
                double[] result = new double[count];

                for (int i = 0; i < count; i++)
                {
                    result[i] = RMS(smallData[i], biggerData[i]);
                }
                newWindowData.RemoveAt(0);
                if ( NewDataReady != null)
                {
                    NewDataReady(result);
                }
            }
        }

        private static double RMS(double a, double b)
        {
            // Unweighted mean of the two squares: RMS(3, 4) = sqrt((9 + 16) / 2) ≈ 3.54.
            return Math.Sqrt( (a * a + b * b) /2);
        }

        /// <summary>
        /// The weights multiply the squares as given; weights 0.5 and 0.5 reproduce the two-value
        /// RMS above.
        /// </summary>
        private static double RMS(double weighta, double a, double weightb, double b)
        {
            double d1 = a*a;
            double d2 = b*b;

            double sum = weighta*d1 + weightb*d2;
            return Math.Sqrt(sum);
        }

        private static double RMS(double weighta, double a, double weightb, double b, double weightc, double c)
        {
            double d1 = a * a;
            double d2 = b * b;
            double d3 = c * c;

            double sum = weighta * d1 + weightb * d2 + weightc * d3;
            return Math.Sqrt(sum);
        }

        private static double RMS(double weighta, double a, double weightb, double b, double weightc, double c,
                                  double weightd, double d)
        {
            double d1 = a*a;
            double d2 = b*b;
            double d3 = c*c;
            double d4 = d*d;

            double sum = weighta*d1 + weightb*d2 + weightc*d3 + weightd*d4;
            return Math.Sqrt(sum);
        }
    }
}
