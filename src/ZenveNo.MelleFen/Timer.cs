/*
 * Accumulates elapsed time over repeated Start/Stop pairs in a single Stopwatch after ignoring a
 * number of warm-up calls, and reports the total and the mean. TimerDone turns true each time the
 * measurement count reaches a multiple of averageCount.
 */
using System.Diagnostics;

namespace ZenveNo.MelleFen
{
	class Timer
	{
		private int numMeasurements = 0;
		private Stopwatch stopWatch = new Stopwatch();
		private int skipCount = 20;
		private int averageCount = 100;

		public Timer()
		{
			// Default
		}

		public Timer(int skipCount, int averageCount)
		{
			this.skipCount = skipCount;
			this.averageCount = averageCount;
		}


		/// <summary>
		/// Start and Stop both decrement skipCount, so the default of 20 discards 10 Start/Stop
		/// pairs.
		/// </summary>
		public void Start()
		{
			if (skipCount <= 0)
			{
				stopWatch.Start();
			}
			else
			{
				skipCount--;
			}
		}

		public void Stop()
		{
			if (skipCount <= 0)
			{
				stopWatch.Stop();
				numMeasurements++;
			}
			else
			{
				skipCount--;
			}
		}

		public double Duration
		{
			get
			{
				return stopWatch.ElapsedMilliseconds;
			}
		}

		public double AverageDuration
		{
			get
			{
				// With no measurements this divides by zero and yields NaN or infinity.
				return ((double)stopWatch.ElapsedMilliseconds) / numMeasurements;
			}
		}

		public bool TimerDone
		{
			get
			{
				if (numMeasurements == 0)
				{
					return false;
				}
				return numMeasurements % averageCount == 0;
			}

			set
			{
				// Resets only the count; the Stopwatch keeps its accumulated time.
				if (value == false)
				{
					numMeasurements = 0;
				}
			}
		}

		public int Count
		{
			get
			{
				return averageCount;
			}
		}
	}
}
