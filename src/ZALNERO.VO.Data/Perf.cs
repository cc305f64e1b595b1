using System;
using System.Runtime.InteropServices;
using System.Threading;
namespace ZALNERO.VO.Data {

	/// <summary>
	/// This class handles interops with QueryPerformanceCounter/Frequency in windows in a safe and clean way.
	/// </summary>
	public sealed class Win32Helper {

		// true if we are running on WinCE
		private static readonly bool UsingWinCE = System.Environment.OSVersion.Platform == PlatformID.WinCE;

		#region imports
		[DllImport("kernel32.dll", EntryPoint="QueryPerformanceCounter", SetLastError=true)]
		private static extern bool QueryPerformanceCounterWin(out long lpPerformanceCount);

		// On WinCE QueryPerformanceCounter resides in a different library
		[DllImport("coredll.dll", EntryPoint="QueryPerformanceCounter", SetLastError=true)]
		private static extern bool QueryPerformanceCounterWinCE(out long lpPerformanceCount);

		[DllImport("kernel32.dll", EntryPoint="QueryPerformanceFrequency", SetLastError=true)]
		private static extern bool QueryPerformanceFrequencyWin(out long lpFrequency);

		// On WinCE QueryPerformanceFrequency resides in a different library
		[DllImport("coredll.dll", EntryPoint="QueryPerformanceFrequency", SetLastError=true)]
		private static extern bool QueryPerformanceFrequencyWinCE(out long lpFrequency);
		#endregion

		/// <summary>
		/// Always calls kernel32; the WinCE entry points are declared but never called.
		/// </summary>
		public static bool QueryPerformanceCounter(out long lpFrequency) {
			bool retVal = QueryPerformanceCounterWin(out lpFrequency);
			return retVal;
		}

		/// <summary>
		/// Returns false when the hardware has no high-resolution counter.
		/// </summary>
		public static bool QueryPerformanceFrequency(out long lpFrequency) {
			bool retVal = QueryPerformanceFrequencyWin(out lpFrequency);
			return retVal;
		}
	}

	/// <summary>
	/// This class handles a highperformance timer, exact up to 1 microsecond.
	/// </summary>
	public sealed class HiPerfTimer	{
		private long startTime, stopTime;
		private long freq;
		
		// Constructor
		public HiPerfTimer() 
		{
			startTime = 0;
			stopTime	= 0;
			// Throws when there is no high-resolution counter, so freq is never zero afterwards.
			if (Win32Helper.QueryPerformanceFrequency(out freq) == false) 
			{
				// high-performance counter not supported 
				throw new Exception();
			}
		}
		
		// Start the timer
		public void Start() 
		{
			// lets do the waiting threads there work
			Thread.Sleep(0);
			// The Sleep(0) just before this gives up the rest of the time slice, so the measured
			// interval is less likely to start with a thread switch.
			Win32Helper.QueryPerformanceCounter(out startTime);
		}
		
		// Stop the timer
		public void Stop() 
		{
			Win32Helper.QueryPerformanceCounter(out stopTime);
		}

		// Returns the duration of the timer (in seconds)
		public double Duration 
		{
			get 
			{
				// Counts divided by frequency gives seconds, for example 3000000 counts at
				// 10000000 Hz is 0.3 s. The value is meaningless before Stop has been called.
				return (double)(stopTime - startTime) / (double) freq;
			}
		}
	}
}
