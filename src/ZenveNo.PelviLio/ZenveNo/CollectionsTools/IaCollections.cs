/*
 * Returns the element of an ascending, non-empty list that is nearest to a value, and picks the
 * lower element when two are equally near.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenveNo.CollectionsTools
{
    public class IaCollections
    {
        public static double FindClosest(IList<double> list, double value)
        {
            var length = list.Count;
            // The halving loop only gives a starting guess; the two linear loops below move
            // `index` to the last element below `value`, or to 0 when none is below it.
            var index = length / 2;
            var step = index;

            while (step > 1)
            {
                step /= 2;

                if (list[index] < value)
                    index = index + step;
                else
                    index = index - step;
            }

            while (index > 0 && list[index] >= value)
                index--;
            while (index < length - 1 && list[index + 1] < value)
                index++;

            index = Math.Max(0, Math.Min(index, length - 1));

            // For example, with [1, 3, 5, 7] and value 4 the index settles at 1; both distances
            // are 1, so `d1 > d2` fails and 3 is returned.
            if (value == list[index])
                return list[index];


            if (value > list[index])
            {
                if (index >= length - 1)
                    return list[length - 1];

                var d1 = (value - list[index]);
                var d2 = list[index + 1] - value;
                if (d1 > d2)
                    index++;
            }
            else
            {
                // Reached only when no element lies below `value`, so the first element is the
                // nearest.
                if (index <= 0)
                    return list[0];

                var d1 = list[index] - value;
                var d2 = value - list[index - 1];

                if (d1 > d2)
                    index--;
            }
            return list[index];
        }
    }
}
