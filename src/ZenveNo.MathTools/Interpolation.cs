using System;
using System.Collections.Generic;

namespace ZenveNo.MathTools
{
    /// <summary>
    /// This class perform an interpolation.
    /// </summary>
    public class Interpolation
    {
        /// <summary>
        /// This constructor takes x data and y data.
        /// If the "Interpolation(int dataLength, int order)" constructor has been used,
        /// assure that all values have been added via "AddValue(double x, double y)".
        /// </summary>
        /// <param name="xData">The x data points.</param>
        /// <param name="yData">The y data points.</param>
        /// <param name="order">The order of the interpolation to perform.</param>
        public Interpolation(IList<double> xData, IList<double> yData, int order)
        {
            // Pairs only as many points as the shorter list holds; extra values are ignored. Input
            // may be unordered because it is sorted by x below, and currentIndex stays -1, so
            // AddValue throws and lookups never re-sort.
            int length = Math.Min(xData.Count, yData.Count);
            data = new KeyValuePair<double, double>[length];

            for (int i = 0; i < length; i++)
            {
                data[i] = new KeyValuePair<double, double>(xData[i], yData[i]);
            }

            Array.Sort(data, comparer);
            Order = order;
        }

        /// <summary>
        /// This constructor takes the data length.
        /// </summary>
        /// <param name="dataLength">The data length.
        /// This value indicates how many values that are going to be added using the "AddValue(double x, double y)" method.
        /// The value indexer should first be called after this many values are added.</param>
        /// <param name="order">The order of the interpolation to perform.</param>
        public Interpolation(int dataLength, int order)
        {
            // In this mode exactly dataLength values must be added before the first lookup. That
            // lookup sorts them.
            data = new KeyValuePair<double, double>[dataLength];
            Order = order;
            currentIndex = 0;
        }

        /// <summary>
        /// This method should be used to add data if the "Interpolation(int dataLength, int order)" constructor is used.
        /// </summary>
        /// <param name="x">X data values.</param>
        /// <param name="y">Y data values.</param>
        public void AddValue(double x, double y)
        {
            // -1 means the table is complete, either from the list constructor or after sorting.
            // Adding more than dataLength values runs past the array and throws.
            if (currentIndex == -1)
            {
                throw new ArgumentException("Interpolation object must be constructed with 'Interpolation(int dataLength, int order)' to add data.");
            }
            data[currentIndex] = new KeyValuePair<double, double>(x, y);
            currentIndex++;
        }

        /// <summary>
        /// The order of the interpolation to perform. The order must be at least 1.
        /// </summary>
        public int Order
        {
            get { return order; }
            set
            {
                order = value;
                // Only negative orders are rejected here.
                if (order < 0)
                {
                    throw new NotSupportedException("The order must be at least 1.");
                }
                if (order > 1)
                {
                    // The working rows c and d hold order + 1 entries and are only allocated for
                    // polynomial orders.
                    c = new double[order + 1];
                    d = new double[order + 1];
                }
            }
        }

        /// <summary>
        /// Gets the interpolated result for the 'x' value.
        /// </summary>
        public double this[double x]
        {
            get
            {
                // The first lookup sorts the table and throws if fewer than dataLength values were
                // added.
                if (currentIndex != -1)
                {
                    SortData();
                }

                // An exact x match returns the stored y. Otherwise the complement gives the index
                // of the first larger x.
                int closestIndex = Array.BinarySearch(data, new KeyValuePair<double, double>(x, 0), comparer);

                if (closestIndex >= 0)
                {
                    return data[closestIndex].Value;
                }

                closestIndex = ~closestIndex;

                // At least order + 1 points are needed, for example 3 for order 2.
                if (data.Length < order + 1)
                {
                    throw new ArgumentException("Cannot interpolate, the lenght of data must be at least order + 1");
                }

                if (order == 1)
                {
                    // Outside the table the end pair is used, so the line is extrapolated. With
                    // points (0,0) and (10,20), x = 5 gives 10 and x = 15 gives 30.
                    if (closestIndex == 0)
                    {
                        closestIndex = 1;
                    }
                    else if (closestIndex >= data.Length)
                    {
                        closestIndex = data.Length - 1;
                    }
                    KeyValuePair<double, double> pair0 = data[closestIndex];
                    KeyValuePair<double, double> pair1 = data[closestIndex - 1];
                    return (((pair0.Value - pair1.Value) / (pair0.Key - pair1.Key)) * (x - pair1.Key)) + pair1.Value;
                }
                return PolynominalInterpolation(closestIndex, x);
            }
        }

        private double PolynominalInterpolation(int closestIndex, double x)
        {
            // The window of m points is placed around x as far as the table ends allow.
            int m = order + 1; // The length of the base vector

            /* m represents the number of terms used in each interpolation.
             * The global error is assumed to be minimized if the smallest terms are located
             * in the centre of the current table.
             * This gives the boundarys ns and ne (currently ns to ne-1) for the current data.
             * The index is modified when the currently nearest point is at the end of
             * the currently selected data. */
            // Find the ns and ne:
            int ns = closestIndex - m / 2;

            if (closestIndex > 0)
            {
                if (closestIndex >= data.Length)
                {
                    closestIndex = data.Length - 1;
                }
                else if (x - data[closestIndex - 1].Key < data[closestIndex].Key - x)
                {
                    closestIndex--;
                    if (((m & 1) == 1))
                    {
                        ns--;
                    }
                }
            }

            if (ns < 0)
            {
                ns = 0;
            }

            // The window is clamped at the top end. With 5 points and m = 3, ns = 4 becomes ne = 4
            // and ns = 2.
            int ne = ns + m - 1;
            if (ne >= data.Length)
            {
                ne = data.Length - 1;
                ns = ne + 1 - m;
            }

            // Init the arrays - row 0:
            for (int i = 0; i < m; i++)
            {
                KeyValuePair<double, double> currentPair = data[i + ns];
                c[i] = currentPair.Value;
                d[i] = currentPair.Value;
            }

            // The result starts at the nearest y. Each column then adds one correction, taken from
            // c while the path moves up and from d while it moves down; dif tracks the path.
            int dif = closestIndex - ns - 1; // Work out the index
            double result = data[closestIndex].Value;

            // Loop for each column
            for (int column = 0; column < m - 1; column++)
            {
                // loop for forming difference table
                int j = 0;
                for (int i = ns; i < ne - column; i++)
                {
                    double hp = data[i].Key - x;
                    double hm = data[i + column + 1].Key - x;
                    double div = c[j + 1] - d[j];
                    // Create the divisor
                    double divisor = hp - hm;
                    // Duplicate x values inside the window make the divisor zero.
                    if (divisor == 0)
                    {
                        throw new Exception("Two x values are identical.");
                    }
                    divisor = div / divisor;
                    d[j] = hm * divisor;
                    c[j] = hp * divisor;
                    j++;
                }
                result += 2 * dif + 1 < m - column - 1 ? c[dif + 1] : d[dif--];
            }
            return result;
        }

        private void SortData()
        {
            if (currentIndex == -1)
            {
                throw new ArgumentException("Incorrect use: The data should not be re-sorted.");
            }
            // Sorting must wait until all dataLength values have been added.
            if (currentIndex != data.Length)
            {
                throw new ArgumentException("Incorrect use: The data should not be sorted before all data value have been added.");
            }
            Array.Sort(data, comparer);
            currentIndex = -1;
        }

        private class KeyValuePairComparer : IComparer<KeyValuePair<double, double>>
        {
            public int Compare(KeyValuePair<double, double> x, KeyValuePair<double, double> y)
            {
                // Only x is compared. Equal x values may end in any order because Array.Sort is
                // not stable.
                return x.Key.CompareTo(y.Key);
            }
        }

        private double[] c;
        private double[] d;

        private KeyValuePair<double, double>[] data;

        private KeyValuePairComparer comparer = new KeyValuePairComparer();
        private int order = 1;
        private int currentIndex = -1;


        /// <summary>
        /// This is a linear interpolation of the point x surrounded by point x1 and x2.
        /// </summary>
        /// <param name="x">The x value.</param>
        /// <param name="x1">The x1 value.</param>
        /// <param name="x2">The x2 value.</param>
        /// <param name="y1">The y1 value.</param>
        /// <param name="y2">The y2 value.</param>
        public static double Linear(double x, double x1, double x2, double y1, double y2)
        {
            // With (0,0) and (10,20), x = 5 gives 10. Equal x1 and x2 divide by zero and give
            // infinity or NaN.
            return (((y2 - y1) / (x2 - x1)) * (x - x1)) + y1;
        }

    }
}
