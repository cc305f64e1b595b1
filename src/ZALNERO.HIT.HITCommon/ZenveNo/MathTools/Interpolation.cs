using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenveNo.MathTools
{
    /// <summary>
    /// Two ways to load data. The list constructor sorts at once. The length constructor needs
    /// exactly dataLength AddValue calls before the first lookup, which sorts.
    /// </summary>
    public class Interpolation
    {
        #region Members
        private KeyValuePair<double, double>[] data;
        /// <summary>
        /// Order of the interpolation. 1: Linear, >= 2: Spline.
        /// </summary>
        private int order = 1;
        private KeyValuePairComparer comparer = new KeyValuePairComparer();
    
        // Members for polynominal fit
        private double[] c;
        private double[] d;

        // Member for adding spline lazily
        private int currentIndex = -1;
        #endregion

        #region Properties
        /// <summary>
        /// Order 1 gives linear interpolation. Higher orders allocate the order + 1 work arrays
        /// used by the polynomial fit. Negative values throw.
        /// </summary>
        public int Order { 
            get {
                return order;
            }
            set {
                order = value;
                if (order < 0) {
                    throw new NotSupportedException("The order must be at least 1.");
                }
                else if (order > 1) {
                    c = new double[order + 1];
                    d = new double[order + 1];
                }
            }
        }
        #endregion

  
        #region Creation
        public Interpolation(IList<double> xData, IList<double> yData, int order) {
            // Pairs values only up to the shorter list, so extra x or y values are ignored.
            int dataCount = Math.Min(xData.Count, yData.Count);
            data = new KeyValuePair<double, double>[dataCount];
            for (int c = 0; c < dataCount; c++) {
                data[c] = new KeyValuePair<double, double>(xData[c], yData[c]);
            }
            // Sorting by x lets the indexer use binary search.
            System.Array.Sort<KeyValuePair<double, double>>(data, comparer);
            Order = order;
        }

        public Interpolation(int dataLength, int order) {
            data = new KeyValuePair<double, double>[dataLength];
            Order = order;
            // 0 marks add mode. -1 marks data that is complete and sorted.
            currentIndex = 0;
        }
        #endregion

        #region Data import
        public void AddValue(double x, double y) {
            if (currentIndex == -1) {
                throw new ArgumentException("Interpolation object must be constructed with 'Interpolation(int dataLength, int order)' to add data.");
            }
            // Adding more than dataLength values overruns the array and throws.
            data[currentIndex] = new KeyValuePair<double, double>(x, y);
            currentIndex++;
        }
        #endregion

        #region Interpolation
        public double this[double x] {
            get {
                // The first lookup sorts the data. It throws if fewer than dataLength values were
                // added.
                if (currentIndex != -1) {
                    SortData();
                }
                // An x that is present exactly returns its stored y without interpolating.
                int index = System.Array.BinarySearch<KeyValuePair<double, double>>(data, new KeyValuePair<double, double>(x, 0), comparer);
                if (index >= 0) {
                    return data[index].Value;
                }
                // The complement is the index of the first point whose x is greater than the
                // requested x.
                index = ~index;
                // A fit of degree order needs order + 1 points.
                if (data.Length < order + 1) {
                    throw new ArgumentException("Cannot interpolate, the lenght of data must be at least order + 1");
                }
                // Outside the data the end segment is extended. With (0,0) and (10,20), x = 15
                // clamps the index to 1 and gives 2 * 15 = 30.
                if (order == 1) {
                    if (index == 0) {
                        index = 1;
                    }
                    else if (index >= data.Length) {
                        index = data.Length - 1;
                    }
                    KeyValuePair<double, double> upperData = data[index];
                    KeyValuePair<double, double> lowerData = data[index - 1];
                    return ((upperData.Value - lowerData.Value) / (upperData.Key - lowerData.Key)) * (x - lowerData.Key) + lowerData.Value;
                }
                else {
                    return PolynominalInterpolation(index, x);
                }
            }
        }
        #endregion

        #region Polynominal interpolation
        /// <summary>
        /// Neville-style fit over a window of order + 1 neighbouring points. At either end of the
        /// data the window is shifted inward so it keeps its full length.
        /// </summary>
        private double PolynominalInterpolation(int closestIndex, double x) {
            // Based on code from Numerical Recipes in C, Second Edition, Chapter 3.1

            // Find near half order indices. 
            int neededLength = order + 1;
            // index is one index lower that order / 2, meaning that the the nearest data index is at the middle or slightly above.
            int indexOffset = closestIndex - neededLength / 2;
            // If setting x at lower bound upper index must be +1 higher.
            if (closestIndex > 0) {
                // If x is at upper bound the needed length must be corrected
                if (closestIndex >= data.Length) {
                    closestIndex = data.Length - 1;
                }
                // if x is at upper end of the two nearest data points, then we need to correct it.
                else if (x - data[closestIndex - 1].Key  < data[closestIndex].Key-x) {
                    closestIndex--;
                    // If order is even, the indexOffset should be lower
                    if ((neededLength & 1) == 1) {
                        indexOffset--;
                    }
                }
            }
            // Set lower limit for the computation
            if (indexOffset < 0) {
                indexOffset = 0;
            }        
            int endIndex = indexOffset + neededLength-1;            

            // Check that upper bounds are not exceeded
            if (endIndex >= data.Length) {
                endIndex = data.Length - 1;
                indexOffset = endIndex + 1-neededLength;
            }
            // Initilize c and d arrays to first data values
            for (int c = 0; c < neededLength; c++) {
                KeyValuePair<double,double> kvPair = data[c + indexOffset];
                this.c[c] = kvPair.Value;
                this.d[c] = kvPair.Value;
            }

            // Initialize values
            // Set the progressions value to the nearest
            int progressionIndex = closestIndex-indexOffset - 1;
            // Set the initial value to result
            double result = data[closestIndex].Value;
            // Loop all steps needed to go from c & d to a single value. Go from spacing 0 to order
            for(int spacing = 0; spacing < neededLength-1; spacing++) {
                // Calc c & d at spacing for the interval from lower index to upper index limited to order
                int convergeIndex = 0;
                for (int index = indexOffset; index < endIndex - spacing; index++) {
                    // Calculate the difference for the x parameters at spacing
                    double diff1 = data[index].Key-x;
                    double diff2 = data[index+spacing+1].Key-x;
                    // Difference for the y  at spacing
                    double diff3 = this.c[convergeIndex + 1] - this.d[convergeIndex];
        
                    // Find de nominator that is smaller 
                    double denominator = diff1 - diff2;
                    // Two equal x values in the window would divide by zero.
                    if (denominator == 0) {
                        throw new Exception("Two x values are identical.");
                    }
                    // Calculate the difference ratio
                    denominator = diff3 / denominator;
                    // Calculate the new values for c & d
                    d[convergeIndex] = diff2 * denominator;
                    c[convergeIndex] = diff1 * denominator;
                    convergeIndex++;
                }        
                // Every step goes halfway unless going all the way down or up.
                // this Get c is temporal the combined values for all nearby indices, current position, and currently lower values.
                // this Get d is temporal the combined values for all only at current position and currently upper values.
                // When converging last time computation there is final pass only with the a value at last convergence position.
                result += (2 * progressionIndex + 1 < neededLength - spacing-1) ? this.c[progressionIndex+1] : this.d[progressionIndex--];
            }
            return result;
        }
        #endregion

        #region Sorting
        /// <summary>
        /// Sorting is allowed once, after the last AddValue. A second call, or a call with data
        /// still missing, throws.
        /// </summary>
        private void SortData() {
            if (currentIndex == -1) {
                throw new ArgumentException("Incorrect use: The data should not be re-sorted.");
            }

            if (currentIndex != data.Length) {
                throw new ArgumentException("Incorrect use: The data should not be sorted before all data value have been added.");
            }
            System.Array.Sort<KeyValuePair<double, double>>(data, comparer);
            currentIndex = -1;
        }
        #endregion

        #region Before implementing spline
        /// <summary>
        /// If x1 equals x2, the double division gives infinity or NaN instead of throwing.
        /// </summary>
        public static double Linear(double x, double x1, double x2, double y1, double y2) {
            return ((y2 - y1) / (x2 - x1)) * (x - x1) + y1;
        }
        #endregion

        #region KeyValuePairComparer
        private class KeyValuePairComparer : IComparer<KeyValuePair<double, double>>
        {
            #region IComparer<KeyValuePair<double,double>> Members

            /// <summary>
            /// Only x is compared, so a search key (x, 0) finds a point whatever its y.
            /// </summary>
            public int Compare(KeyValuePair<double, double> x, KeyValuePair<double, double> y) {
                return x.Key.CompareTo(y.Key);
            }
            #endregion
        }
        #endregion
    }
}
