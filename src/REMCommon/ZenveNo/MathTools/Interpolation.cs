/*
 * Estimates y at any x from a table of (x, y) points. Points come either from two lists paired by
 * position, truncated to the shorter list and sorted at once, or from AddValue into a fixed-size
 * array that the indexer sorts on its first lookup once every slot is filled. The indexer
 * binary-searches by x and returns the stored y on an exact hit. Otherwise, order 1 draws a
 * straight line through the two bracketing points, and higher orders apply Neville's method over
 * order + 1 neighbours held in the c and d work arrays that Order allocates.
 */
using System;
using System.Collections.Generic;

namespace ZenveNo.MathTools
{
    	public class Interpolation
	{
        // Begin inner class
        private class KeyValuePairComparer : IComparer<KeyValuePair<double, double>>
        {
		    #region IComparer<KeyValuePair<double,double>> Members
			
		    /// <summary>
		    /// Orders points by x alone, ignoring y, so a search key built with a dummy y still
		    /// finds a matching x.
		    /// </summary>
		    public int Compare(KeyValuePair<double, double> x, KeyValuePair<double, double> y)
		    {
			    return x.Key.CompareTo(y.Key);
		    }
			
			    #endregion
		}
		// End inner class

		private KeyValuePair<double, double>[] data;
		/// <summary>
		/// These are Neville work columns of length order + 1; they are allocated only when the
		/// order is above 1.
		/// </summary>
		private double[] c;
		private double[] d;

		private int order = 1;

		public int Order
		{
			get
			{
				return order;
			}
			// The value is stored before it is checked, so a negative order throws but stays set.
			// The arrays are rebuilt only for orders above 1, since order 1 uses the straight-line
			// formula.
			set
			{
				order = value;

				if (order < 0)
				{
					throw new NotSupportedException("The order must be at least 1.");
				}
				else if (order > 1)
				{
					c = new double[order + 1];
					d = new double[order + 1];
				}
			}
		}

		private KeyValuePairComparer comparer = new KeyValuePairComparer();
		/// <summary>
		/// -1 means the data is complete and sorted; 0 or more is the next slot AddValue will fill.
		/// </summary>
		private int currentIndex = -1;

		public Interpolation(IList<double> xData, IList<double> yData, int order)
		{
			int length = Math.Min(xData.Count, yData.Count);

			data = new KeyValuePair<double, double>[length];
			for (int i = 0; i < length; i++)
			{
				data[i] = new KeyValuePair<double, double>(xData[i], yData[i]);
			}

			// Array.BinarySearch in the indexer needs this ordering by x.
			Array.Sort(data, comparer);

			Order = order;
		}

        /// <summary>
        /// Setting currentIndex to 0 enables AddValue and defers sorting until the first lookup.
        /// </summary>
        public Interpolation(int dataLength, int order)
        {
            data = new KeyValuePair<double, double>[dataLength];
            Order = order;
            currentIndex = 0;
        }

        public void AddValue(double x, double y)
        {
            if (currentIndex == -1)
                throw new ArgumentException("Interpolation object must be constructed with" +
                    " 'Interpolation(int dataLength, int order)' to add data.");

            // Adding more than dataLength points throws IndexOutOfRangeException.
            data[currentIndex] = new KeyValuePair<double, double>(x, y);
            currentIndex++;
        }

		public double this[double x]
		{
			get
			{
                // sort if data was added with 'AddValue'
                if (currentIndex != -1)
                    SortData();

				// Only the key takes part in comparison, so the 0 passed as y has no effect.
				int index = Array.BinarySearch(data, new KeyValuePair<double, double>(x, 0), comparer);

				if (index >= 0)
				{
					return data[index].Value;
				}
				else
				{
					// The complement gives the first point with a key greater than x, or
					// data.Length when x lies past the last key.
					index = ~index;

					// The point that we try to predict does not have a exact corresponding element in the table
					if (data.Length < order + 1)
					{
						throw new ArgumentException("Cannot interpolate, the lenght of data must be at least order + 1");
					}

					// Clamping the index to the bounds of the array
					if (order == 1)
					{
						// The clamps make x outside the data extrapolate from the two end points.
						// For example, with points (1,10) and (2,20), x = 3 gives index 2, clamped
						// to 1, so the result is 20 + 10·(3−2) = 30.
						if (index == 0)
						{
							index = 1;
						}
						else if (index >= data.Length)
						{
							index = data.Length - 1;
						}

						KeyValuePair<double, double> point1 = data[index];
						KeyValuePair<double, double> point2 = data[index - 1];

						return (point1.Value - point2.Value) / (point1.Key - point2.Key) * (x - point2.Key) + point2.Value;
					}
					else
					{
						return PolynominalInterpolation(index, x);
					}
				}
			}
		}

		/// <summary>
		/// Implementation of Neville's algorithm, copied from the book "Numerical Recipies".
		/// </summary>
		/// <param name="closestIndex">The index of the point closest to the interpolation point.</param>
		/// <param name="x">The x value of the interpolation point.</param>
		/// <returns>The interpolation point, y value.</returns>
		private double PolynominalInterpolation(int closestIndex, double x)
		{
			int numberOfPoints = order + 1;

			// The window of order + 1 points is centred on closestIndex; for order 3 and
			// closestIndex 5, start is 3 and the window covers 3..6.
			int start = closestIndex - numberOfPoints / 2;
			if (closestIndex > 0)
			{
				if (closestIndex >= data.Length)
				{
					closestIndex = data.Length - 1;
				}
				else if (x - data[closestIndex - 1].Key < data[closestIndex].Key - x)
				{
					closestIndex--;
					if ((numberOfPoints & 1) == 1)
					{
						start--;
					}
				}
			}

			if (start < 0)
			{
				start = 0;
			}

			int stop = start + numberOfPoints - 1;
			// This pulls the window back inside the array while keeping its size. For 17 points
			// and x beyond the last key, start 15 becomes 13, so the window is the last four
			// points.
			if (stop >= data.Length)
			{
				stop = data.Length - 1;
				start = stop + 1 - numberOfPoints;
			}

			for (int i = 0; i < numberOfPoints; i++)
			{
				KeyValuePair<double, double> p = data[i + start];
				c[i] = p.Value;
				d[i] = p.Value;
			}

			// The tableau starts from the closest point's y. Each level then adds a correction
			// from c or d, and nearest tracks the path through the tableau so it stays beside that
			// point.
			int nearest = closestIndex - start - 1;
			double value = data[closestIndex].Value;
			for (int level = 0; level < numberOfPoints - 1; level++)
			{
				int index = 0;
				for (int i = start; i < stop - level; i++)
				{
					double hoRes = data[i].Key - x;
					double hpRes = data[i + level + 1].Key - x;
					double num = c[index + 1] - d[index];
					double diff = hoRes - hpRes;

					// Two equal x values inside the window would divide by zero here.
					if (diff == 0)
					{
						throw new Exception("Two x values are identical.");
					}

					diff = num / diff;

					d[index] = hpRes * diff;
					c[index] = hoRes * diff;

					index++;
				}

				value += 2 * nearest + 1 < numberOfPoints - level - 1 ? c[nearest + 1] : d[nearest--];
			}

			return value;
		}

        /// <summary>
        /// Sorts the data array.
        /// Indented for use after all elements have been added manually with 'AddValue',
        /// which only should occur once.
        /// </summary>
        private void SortData()
        {
            // A second sort is refused because currentIndex is -1 after the first one.
            if (currentIndex == -1)
                throw new ArgumentException("Incorrect use: The data should not be re-sorted.");

            // Because the indexer calls this on every lookup until sorting succeeds, a lookup
            // before all dataLength points are added throws.
            if (currentIndex != data.Length)
                throw new ArgumentException("Incorrect use: The data should not be sorted before all data value have been added.");

            Array.Sort(data, comparer);
            currentIndex = -1;
        }

		/// <summary>
		/// Works from its arguments only, with no table data; for example, Linear(1.5, 1, 2, 10,
		/// 20) gives 15.
		/// </summary>
		public static double Linear(double x, double x1, double x2, double y1, double y2)
		{
            return (y2 - y1) / (x2 - x1) * (x - x1) + y1;
		}
    }
}
