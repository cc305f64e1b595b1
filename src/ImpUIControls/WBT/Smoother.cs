/*
 * Smooths a curve of XYPoints whose X values are frequencies in Hz by averaging Y over a band of
 * freqtable entries around each point. SmoothData first resamples the input by linear
 * interpolation onto a 1 Hz grid that reaches a few table steps past both ends of the data. It
 * then slides a running sum along that grid, one table step per output point, and pairs each
 * average with its table frequency. GetIndexForFrequency maps an input frequency to a table
 * position and depends on freqtable being ascending. The result is written into the caller's list,
 * which is cleared first.
 */
using System;
using System.Collections.Generic;
using ZenveNo.GeneralSuiteAndModuleInterface;

namespace ImpUIControls.WBT
{
	/// <summary>
	/// Instances hold no state but the frequency table, so SmoothData keeps all of its working data
	/// in locals.
	/// </summary>
	public class Smoother
	{
		// returns index of first table frequency at or above freq
		private int GetIndexForFrequency(int freq)
		{
			// A linear scan, so the first hit is the lowest qualifying entry only because
			// freqtable is ascending.
			for (int i = 0; i < freqtable.Length; i++)
			{
				if (freqtable[i] >= freq)
					return i;
			}
			// Reached when freq is above every entry, for example 20001.
			return -1;
		}
		/// <summary>
		/// Preconditions when smoothing is on: data is sorted by ascending X and has at least two
		/// points, since data[1] is read, and the first X maps to table index smoothingfactor + 1
		/// or higher, so that the lowest window bound stays inside freqtable.
		/// </summary>
		public void SmoothData(int smoothingfactor, List<XYPoint> data, ref List<XYPoint> newdata)
		{
			// Empty input gives an empty result whatever the smoothingfactor.
			if (data.Count < 1)
			{
				newdata.Clear();
				return;
			}
			List<double> averages = new List<double>();
			List<double> frequencies = new List<double>();

			// Used only in the output loop, where the table index is i - 1 - fixmin, so i starting
			// at fixfreqbase begins at index 30.
			int fixmin = -191;
			int fixmax = 214;
			int fixfreqbase = -160;

			newdata.Clear();
			// no smoothing
			if (smoothingfactor < 1 || smoothingfactor > 10)
			{
				foreach (XYPoint point in data)
				{
					newdata.Add(point);
				}
				return;
			}
			else
			{
				// interpolate data to a 1 Hz grid
				double freqmin = data[0].X;
				// X is converted to int first, so 99.6 is looked up as 100.
				int idxmin = GetIndexForFrequency(Convert.ToInt32(data[0].X));
				int idxmax = GetIndexForFrequency(Convert.ToInt32(data[data.Count - 1].X));
				// The grid runs from smoothingfactor + 1 table steps below idxmin up to
				// smoothingfactor steps above idxmax, so every averaging window fits inside it.
				// Example: data from 100 to 1000 Hz with factor 2 gives idxmin 32 and idxmax 192,
				// arrayend freqtable[29] = 95 and arraystart freqtable[194] = 1030, which makes
				// 935 samples.
				int arraystart = Convert.ToInt32(freqtable[idxmax + smoothingfactor]);
				int arrayend = Convert.ToInt32(freqtable[idxmin - smoothingfactor - 1]);
				// tmpdata[k] holds the value at arrayend + k Hz.
				double[] tmpdata = new double[arraystart - arrayend];
				double datamax = 0;
				int datacount = 0;
				// The current segment runs from (xvalprev, yvalprev) to (xval, yval); grid points
				// below the first X are extrapolated along the first segment.
				double yvalprev = data[datacount].Y;
				double yval = data[datacount + 1].Y;
				double xvalprev = data[datacount].X;
				double xval = data[datacount + 1].X;
				for (int i = 0; i < arraystart - arrayend; i++)
				{
					// hold value of last datapoint
					if (datacount + 1 >= data.Count)
						tmpdata[i] = data[data.Count - 1].Y;
					// interpolate between datapoints
					else
						tmpdata[i] = (yval - yvalprev) * (arrayend + i - xvalprev) / (xval - xvalprev) + yvalprev;
					// advance to next pair of datapoints
					if (datacount + 1 < data.Count && arrayend + i >= xval)
					{
						// datamax ends up one Hz below the first grid frequency at or past the
						// last input X, and it later stops the output.
						datacount++;
						datamax = arrayend + i - 1;
						yvalprev = yval;
						xvalprev = xval;
						if (datacount + 1 < data.Count)
						{
							yval = data[datacount + 1].Y;
							xval = data[datacount + 1].X;
						}
					}
				}
				double avaval = 0;
				int avacount = 0;
				// calculate average for first datapoint
				int avglo = Convert.ToInt32(freqtable[idxmin - smoothingfactor - 1]);
				// Seeds the running sum with the window for idxmin - 1, so the first pass of the
				// next loop shifts it onto idxmin.
				int avghi = Convert.ToInt32(freqtable[idxmin + smoothingfactor - 1]);
				for (int i = avglo; i < avghi; i++)
				{
					avaval += tmpdata[i - arrayend];
					avacount++;
				}
				// calculate averages for all datapoints
				for (int i = idxmin; i <= idxmax; i++)
				{
					// Each step drops the lowest table step and adds one at the top, which keeps
					// the window for index i at [freqtable[i-sf], freqtable[i+sf]). With sf 1 and
					// i 32, that is 98, 99 and 100 Hz.
					avglo = Convert.ToInt32(freqtable[i - smoothingfactor - 1]) - arrayend;
					avghi = Convert.ToInt32(freqtable[i - smoothingfactor]) - arrayend;
					for (int j = avglo; j < avghi; j++)
					{
						avaval -= tmpdata[j];
						avacount--;
					}
					avglo = Convert.ToInt32(freqtable[i + smoothingfactor - 1]) - arrayend;
					avghi = Convert.ToInt32(freqtable[i + smoothingfactor]) - arrayend;
					for (int j = avglo; j < avghi; j++)
					{
						avaval += tmpdata[j];
						avacount++;
					}
					// averages[k] belongs to table index idxmin + k.
					averages.Add(avaval / avacount);
				}
				// get frequency values for smoothed data
				int datapos = 0;
				for (int i = fixfreqbase; i <= fixmax; i++)
				{
					// Table entries below freqmin keep overwriting slot 0, so when idxmin is 30 or
					// more, slot k ends as freqtable[idxmin + k] and matches averages[k].
					if (frequencies.Count <= datapos)
						frequencies.Add(0);
					// Positions past the table end leave the slot holding its previous value.
					if (freqtable.Length > (i - 1 - fixmin))
						frequencies[datapos] = freqtable[i - 1 - fixmin];
					// last datapoint reached
					if (frequencies[datapos] > datamax)
					{
						// Emits every collected pair, including the first frequency beyond
						// datamax, and then stops.
						for (int j = 0; j < frequencies.Count; j++)
						{
							newdata.Add(new XYPoint(frequencies[j], averages[j]));
						}
						return;
					}
					if (freqtable.Length > (i - 1 - fixmin) && freqtable[(i - 1 - fixmin)] >= freqmin)
						datapos++;
				}
				// just in case list is still > 0 after loop (shouldnt be)
				for (int i = 0; i < frequencies.Count; i++)
				{
					// Reached only if no walked table entry exceeded datamax.
					newdata.Add(new XYPoint(frequencies[i], averages[i]));
				}
			}
		}

		// frequency discretisation table
		double[] freqtable = new Double[] {	63.0	,64.0	,65.0	,66.0	,67.0	,68.0	,69.0	,70.0	,71.0	,72.0	,
															73.0	,74.0	,75.0	,76.0	,77.0	,78.0	,80.0	,81.0	,82.0	,83.0	,
															84.0	,85.0	,87.0	,88.0	,89.0	,90.0	,92.0	,93.0	,94.0	,95.0	,
															97.0	,98.0	,100.0	,101.0	,103.0	,104.0	,106.0	,107.0	,109.0	,110.0	,
															112.0	,113.0	,115.0	,117.0	,119.0	,120.0	,122.0	,123.0	,125.0	,127.0	,
															130.0	,131.0	,133.0	,135.0	,137.0	,139.0	,141.0	,143.0	,145.0	,147.0	,
															150.0	,152.0	,154.0	,157.0	,160.0	,161.0	,163.0	,165.0	,168.0	,170.0	,
															173.0	,175.0	,178.0	,180.0	,183.0	,185.0	,188.0	,191.0	,194.0	,197.0	,
															200.0	,202.0	,205.0	,208.0	,211.0	,214.0	,218.0	,221.0	,224.0	,227.0	,
															230.0	,233.0	,237.0	,240.0	,244.0	,247.0	,250.0	,254.0	,259.0	,262.0	,
															266.0	,270.0	,274.0	,278.0	,282.0	,286.0	,290.0	,294.0	,299.0	,303.0	,
															307.0	,311.0	,315.0	,320.0	,325.0	,330.0	,335.0	,340.0	,345.0	,350.0	,
															355.0	,360.0	,365.0	,370.0	,376.0	,381.0	,387.0	,393.0	,400.0	,405.0	,
															410.0	,416.0	,422.0	,428.0	,434.0	,440.0	,447.0	,453.0	,460.0	,466.0	,
															473.0	,480.0	,487.0	,493.0	,500.0	,510.0	,520.0	,525.0	,530.0	,540.0	,
															550.0	,555.0	,560.0	,570.0	,580.0	,590.0	,600.0	,605.0	,610.0	,620.0	,
															630.0	,640.0	,650.0	,660.0	,670.0	,680.0	,690.0	,700.0	,710.0	,720.0	,
															730.0	,740.0	,750.0	,760.0	,770.0	,785.0	,800.0	,810.0	,820.0	,830.0	,
															840.0	,855.0	,870.0	,880.0	,890.0	,905.0	,920.0	,930.0	,940.0	,955.0	,
															970.0	,985.0	,1000.0	,1015.0	,1030.0	,1045.0	,1060.0	,1075.0	,1090.0	,1105.0	,
															1120.0	,1135.0	,1150.0	,1170.0	,1190.0	,1205.0	,1220.0	,1235.0	,1250.0	,1275.0	,
															1300.0	,1315.0	,1330.0	,1350.0	,1370.0	,1390.0	,1410.0	,1430.0	,1450.0	,1475.0	,
															1500.0	,1520.0	,1540.0	,1570.0	,1600.0	,1615.0	,1630.0	,1655.0	,1680.0	,1705.0	,
															1730.0	,1755.0	,1780.0	,1805.0	,1830.0	,1855.0	,1880.0	,1910.0	,1940.0	,1970.0	,
															2000.0	,2025.0	,2050.0	,2080.0	,2110.0	,2145.0	,2180.0	,2210.0	,2240.0	,2270.0	,
															2300.0	,2335.0	,2370.0	,2405.0	,2440.0	,2470.0	,2500.0	,2545.0	,2590.0	,2625.0	,
															2660.0	,2700.0	,2740.0	,2780.0	,2820.0	,2860.0	,2900.0	,2950.0	,3000.0	,3035.0	,
															3070.0	,3110.0	,3150.0	,3200.0	,3250.0	,3300.0	,3350.0	,3400.0	,3450.0	,3500.0	,
															3550.0	,3600.0	,3650.0	,3705.0	,3760.0	,3815.0	,3870.0	,3934.0	,4000.0	,4050.0	,
															4100.0	,4160.0	,4220.0	,4280.0	,4340.0	,4405.0	,4470.0	,4535.0	,4600.0	,4665.0	,
															4730.0	,4799.0	,4870.0	,4935.0	,5000.0	,5099.0	,5200.0	,5250.0	,5300.0	,5399.0	,
															5500.0	,5550.0	,5600.0	,5699.0	,5800.0	,5899.0	,6000.0	,6050.0	,6100.0	,6199.0	,
															6300.0	,6399.0	,6500.0	,6599.0	,6700.0	,6799.0	,6900.0	,6999.0	,7100.0	,7199.0	,
															7300.0	,7399.0	,7500.0	,7599.0	,7700.0	,7849.0	,8000.0	,8099.0	,8200.0	,8299.0	,
															8400.0	,8549.0	,8700.0	,8849.0	,9000.0	,9099.0	,9200.0	,9299.0	,9400.0	,9549.0	,
															9700.0	,9849.0	,10000.0	,10149.0	,10300.0	,10449.0	,10600.0	,10749.0	,10900.0	,11049.0	,
															11200.0	,11349.0	,11500.0	,11698.0	,11900.0	,12049.0	,12200.0	,12349.0	,12500.0	,12748.0	,
															13000.0	,13149.0	,13300.0	,13499.0	,13700.0	,13849.0	,14000.0	,14248.0	,14500.0	,14748.0	,
															15000.0	,15199.0	,15400.0	,15697.0	,16000.0	,16149.0	,16300.0	,16548.0	,16800.0	,17048.0	,
															17300.0	,17647.0	,18000.0	,18149.0	,18300.0	,18548.0	,18800.0	,19098.0	,19400.0	,19698.0	,
															20000.0};
	}
}
