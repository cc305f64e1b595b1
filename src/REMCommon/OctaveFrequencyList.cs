/*
 * Holds a fixed ascending list of 201 frequencies from 63 to 20000, spaced so that every 8th entry
 * is a third-octave step (100, 125, 160 sit at indices 16, 24, 32). Methods convert between index
 * and frequency and move a chosen number of positions along the list. GetOctavestep turns a
 * RecordingMethod into that stride, and GetNumberOfOctavesSteps and GetValidFrequencies walk from
 * a start frequency toward an end frequency with it. Lookups by value need an exact member of the
 * list; otherwise they return -1.
 */
using System;
using System.ComponentModel;

namespace REMCommon
{
	public class OctaveFrequencyList
	{
		/// <summary>
		/// The list holds 12 rows of 16 entries plus a final 9, giving 201 values. Lookups rely on
		/// its strict ascending order.
		/// </summary>
		private int[] frequencyList = new int[FrequencyListSize] {
								 63,65,67,69,71,73,75,77,80,82,84,87,89,92,94,97,
								100,103,106,109,112,115,119,122,125,130,133,137,141,145,150,154,
								160,163,168,173,178,183,188,194,200,205,211,218,224,230,237,244,
								250,259,266,274,282,290,299,307,315,325,335,345,355,365,376,387,
								400,410,422,434,447,460,473,487,500,520,530,550,560,580,600,610,
								630,650,670,690,710,730,750,770,800,820,840,870,890,920,940,970,
								1000,1030,1060,1090,1120,1150,1190,1220,1250,1300,1330,1370,1410,1450,1500,1540,
								1600,1630,1680,1730,1780,1830,1880,1940,2000,2050,2110,2180,2240,2300,2370,2440,
								2500,2590,2660,2740,2820,2900,3000,3070,3150,3250,3350,3450,3550,3650,3760,3870,
								4000,4100,4220,4340,4470,4600,4730,4870,5000,5200,5300,5500,5600,5800,6000,6100,
								6300,6500,6700,6900,7100,7300,7500,7700,8000,8200,8400,8700,9000,9200,9400,9700,
								10000,10300,10600,10900,11200,11500,11900,12200,12500,13000,13300,13700,14000,14500,15000,15400,
								16000,16300,16800,17300,18000,18300,18800,19400,20000
		};

		/// <summary>
		/// Each member's value is the number of list positions moved per step: 8 positions make a
		/// third octave, 4 a sixth, 2 a twelfth and 1 a twenty-fourth. TIGHT moves 0 positions, so
		/// next and previous return the same frequency.
		/// </summary>
		public enum octaveStep
		{
			[Description]
			TIGHT = 0,
			STEP_3_OCT = 8,
			STEP_6_OCT = 4,
			STEP_12_OCT = 2,
			STEP_24_OCT = 1
		}

		/// <summary>
		/// Index 16 is 100 and index 176 is 10000, the grid span MLETable fills.
		/// </summary>
		public const int DefaultStartIndex = 16;
		public const int DefaultEndIndex = 176;
		public const int FrequencyListSize = 201;

		/// <summary>
		/// An out-of-range index gives -1 instead of an exception, unlike the indexer.
		/// </summary>
		public int GetFrequency(int index)
		{
			if (index >= 0 && index < FrequencyListSize)
			{
				return frequencyList[index];
			}
			return -1;
		}

		/// <summary>
		/// Matches exact values only; 1010, for example, gives -1.
		/// </summary>
		public int GetIndexForFrequency(int freq)
		{
			for (int i = 0; i < FrequencyListSize; i++)
			{
				if (frequencyList[i] == freq)
				{
					return i;
				}
			}

			return -1;
		}
	
        /// <summary>
        /// Locates freq by exact match and then moves step positions forward. For example, 1000
        /// (index 96) with STEP_3_OCT gives index 104, which is 1250. A freq not in the list, or a
        /// move past index 200, gives -1.
        /// </summary>
        public int GetNextFrequency(int freq, octaveStep step)
        {
            int returnFreq = -1;
            for (int i = 0; i < FrequencyListSize; i++)
            {
                if (i == frequencyList.Length)
                {
                    return -1;
                }
                else
                {
                    if (frequencyList[i] == freq)
                    {
                        if (i + (int)step <= frequencyList.Length - 1)
                            returnFreq = frequencyList[i + (int)step];
                        else
                            returnFreq = -1;
                        break;
                    }
                }
            }
            return returnFreq;
        }

        /// <summary>
        /// This mirrors GetNextFrequency backward. For example, 100 (index 16) with STEP_3_OCT
        /// gives index 8, which is 80, while 63 gives -1 for any nonzero step.
        /// </summary>
        public int GetPreviousFrequency(int freq, octaveStep step)
        {
            int returnFreq = -1;

            for (int i = 0; i < FrequencyListSize; i++)
            {
                if (i == frequencyList.Length)
                {
                    return -1;
                }
                else
                {
                    if (frequencyList[i] == freq)
                    {
                        if (i - (int)step >= 0)
                            returnFreq = frequencyList[i - (int)step];
                        else
                            returnFreq = -1;
                        break;
                    }
                }
            }
            return returnFreq;
        }

        /// <summary>
        /// Any other method falls back to the 1/24-octave stride.
        /// </summary>
        public octaveStep GetOctavestep(RecordingMethod method)
        {
            if (method == RecordingMethod.Octave_1_24)
            {
                return octaveStep.STEP_24_OCT;
            }
            else if (method == RecordingMethod.Octave_1_12)
            {
                return octaveStep.STEP_12_OCT;
            }
            else if (method == RecordingMethod.Octave_1_6)
            {
                return octaveStep.STEP_6_OCT;
            }
            else if ( method == RecordingMethod.Octave_1_3 )
            {
                return octaveStep.STEP_3_OCT;
            }
            else
            {
                return octaveStep.STEP_24_OCT;
            }
        }

        /// <summary>
        /// Returns the nearest lover frequency index in the list depending on the octaveStep.
        /// Use this to obtain the Nearest frequency index to a given measuredValue.
        /// </summary>
        /// <param name="freq"></param>
        /// <param name="step"></param>
        /// <returns></returns>
        public int GetNearestFrequencyIndex(int freq, octaveStep step)
        {
            // Walks stride positions counted from index 0. With step 8, 1010 and 1100 give index 96
            // (1000), and 1250 gives index 104.
            for (int i = 0; i < frequencyList.Length; i += (int)step)
            {
                // Check for exact value:
                if (frequencyList[i] == freq)
                {
                    return i;
                }
                // Check for less than next step:
                if (frequencyList[i + (int)step] > freq)
                {
                    // freq lies between this stride entry and the next one, so it rounds down to
                    // the lower entry.
                    return i;
                }
                // Check for greater than or equal to next step:
                if (frequencyList[i + (int)step] >= freq)
                {
                    // This is reached only when the next stride entry equals freq exactly, since a
                    // larger value already returned above.
                    return i + (int)step;
                }
            }
            return 0;
        }

        public int GetFrequencyListSize()
        {
            return FrequencyListSize;
        }

        /// <summary>
        /// Counts the start frequency plus each stride step that stays at or below endFreq. For
        /// example, 1000 to 2000 with Octave_1_3 visits 1000, 1250, 1600 and 2000, so it returns 4.
        /// A start frequency that is not in the list yields 1.
        /// </summary>
        public int GetNumberOfOctavesSteps(int startFreq, int endFreq, RecordingMethod step)
        {
            int startIndex = GetIndexForFrequency(startFreq);
            int freq = startFreq;
            int counter = 1;//Begins at start and is hence counted.
            while (GetNextFrequency(freq, GetOctavestep(step)) != -1 && GetNextFrequency(freq, GetOctavestep(step)) <= endFreq)
            {
                counter++;
                freq = GetNextFrequency(freq, GetOctavestep(step));
            }
            return counter;
        }

        /// <summary>
        /// This repeats the same walk as GetNumberOfOctavesSteps, so the array size matches the
        /// number of writes exactly; the example above gives {1000, 1250, 1600, 2000}. Element 0 is
        /// always startFreq.
        /// </summary>
        public double[] GetValidFrequencies(int startFreq, int endFreq, RecordingMethod step)
        {
            double[] validFreqs = new double[GetNumberOfOctavesSteps(startFreq, endFreq, step)];
            int startIndex = GetIndexForFrequency(startFreq);
            int freq = startFreq;
            validFreqs[0] = freq;
            int counter = 1;//Begins at start and is hence counted.
            while (GetNextFrequency(freq, GetOctavestep(step)) != -1 && GetNextFrequency(freq, GetOctavestep(step)) <= endFreq)
            {
                freq = GetNextFrequency(freq, GetOctavestep(step));
                validFreqs[counter] = freq;
                counter++;
            }
            return validFreqs;
        }

		/// <summary>
		/// Indexer.
		/// </summary>
		public int this[int index]
		{
			// There is no range check here, so an index outside 0–200 throws
			// IndexOutOfRangeException.
			get
			{
				return frequencyList[index];
			}
			// The list is read-only through the indexer; any assignment throws.
			set
			{
				throw new NotSupportedException("The method or operation is not supported.");
			}
		}
	}
}
