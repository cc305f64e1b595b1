/*
 * Returns the element of a list, assumed non-empty and sorted ascending, that lies nearest a
 * value. A binary search finds the first element not below the value, and that element is then
 * compared with its lower neighbour by distance.
 */
using System.Collections;
using System.Collections.Generic;

namespace ZenveNo.CollectionsTools
{
    public class IaCollections
    {
        public static double FindClosest(IList<double> list, double value)
        {
            int nbVals = list.Count;
            int lo = 0;
            int hi = nbVals - 1;
            while (lo < hi)
            {
                int mid = (lo + hi) / 2;
                if (list[mid] < value)
                    lo = mid + 1;
                else
                    hi = mid;
            }
            int index = lo;
            // The halving loop stops on the first element not below value, so step once to the
            // lower neighbour before the neighbour comparison.
            if (list[index] < value)
                index++;
            else
                index--;
            if (index >= nbVals)
                index = nbVals - 1;
            if (index < 0)
                index = 0;
            if (value == list[index])
                return list[index];
            // Example with {1, 4, 7} and 5: the search stops at 7 and index steps back to 4. Since
            // 5 - 4 = 1 is not more than 7 - 5 = 2, 4 is returned. Equal distances also keep the
            // lower element.
            if (value > list[index])
            {
                if (index >= nbVals-1)
                    return list[nbVals-1];
                if (value - list[index] > list[index+1] - value)
                    index++;
            }
            else
            {
                if (index <= 0)
                    return list[0];
                if (list[index] - value > value - list[index-1])
                    index--;
            }
            return list[index]; 
        }
    }
}
