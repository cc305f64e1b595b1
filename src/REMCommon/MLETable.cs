/*
 * Builds a 201-slot compensation table that lines up with OctaveFrequencyList's grid for one
 * hearing-aid style. The constructor picks one of five 17-point tables sampled at fixed
 * frequencies from 200 to 8000. It fits a third-order Interpolation over that table and evaluates
 * it at each grid frequency from index 16 through 176, which is 100 to 10000. Grid points outside
 * 200–8000 are therefore extrapolated from the nearest four samples, and slots outside indices
 * 16–176 stay 0.
 */
using System.Runtime;
using ZenveNo.MathTools;

namespace REMCommon
{
	public class MLETable
	{
		private const int rangeSize = 17;

		/// <summary>
		/// These are the sample frequencies; each style table below holds one value per entry, in
		/// the same order.
		/// </summary>
		private static double[] frquencies = new double[17] { 200, 250, 315, 400, 500, 630, 800, 1000, 1250, 1600, 2000, 2500, 3150, 4000, 5000, 6300,8000 };

		private ZenveNo.FittingPrescription.HearingAidStyle hearingAid;
		private RecordingMethod resolution;
		private int startFreq = 100;
		private int stopFreq = 10000;

		/// <summary>
		/// The size 201 matches OctaveFrequencyList.FrequencyListSize, so an index here means the
		/// same frequency as an index there.
		/// </summary>
		private double[] MLEcompensation = new double[201];

		private static double[] BTE_0_Angle = new double[17] {0.9, 0.9, 0.8, 0.7, 0.5, 0.5, 0.7, 1.0, 1.2, 2.4, 3.3, 3.4, 3.4, 1.9, 1.7, 0.0, 0.0};
		private static double[] ITC_0_Angle = new double[17] {0.4, 0.4, 0.3, 0.3, 0.1, 0.1, -0.1, -0.2, -0.1, 0.3, 1.1, 1.7, 4.8, 6.9, 5.9, 0.0, 0.0};
		private static double[] ITE_0_Angle = new double[17] {0.8, 0.8, 0.9, 0.9, 1.1, 1.1, 1.3, 1.4, 1.5, 1.9, 2.4, 2.7, 4.3, 5.0, 4.3, 0.0, 0.0};
		private static double[] BODY_0_Angle = new double[17] {1.0, 2.0, 2.0, 2.5, 2.5, 2.5, 2.0, 2.0, 2.0, 2.0, 2.0, 1.0, 0.0, -0.8, -1.6, -3.2, -4.0};
		private static double[] CIC_0_Angle = new double[17] { 0.8, 0.8, 0.7, 0.6, 0.4, 0.4, 0.4, 0.6, 0.8, 2, 3.3, 3.9, 6.8, 8.3, 7.6, 1.3, -6.1 };

		public MLETable( RecordingMethod Resolution, int startfrequency, int stopfrequency, ZenveNo.FittingPrescription.HearingAidStyle hearingaid )
		{
			hearingAid = hearingaid;
			resolution = Resolution;
			startFreq = startfrequency;
			stopFreq = stopfrequency;

			OctaveFrequencyList frequencylist = new OctaveFrequencyList();

			double[] compensationArray = null;
			if ( hearingaid == ZenveNo.FittingPrescription.HearingAidStyle.BTE )
			{
                compensationArray = BTE_0_Angle;
            }
			else if (hearingaid == ZenveNo.FittingPrescription.HearingAidStyle.ITE)
			{
                compensationArray = ITE_0_Angle;
            }
			else if ( hearingaid == ZenveNo.FittingPrescription.HearingAidStyle.ITC )
			{
                compensationArray = ITC_0_Angle;
            }
			else if (hearingaid == ZenveNo.FittingPrescription.HearingAidStyle.Body)
            {
                compensationArray = BODY_0_Angle;
            } 
			else 
			{
                // Any style not matched above, including values outside the tested four, uses the
                // CIC table.
                compensationArray = CIC_0_Angle;
            }

            // With order 3, an x that is not exactly a sample is fitted with a cubic through four
            // neighbouring samples, using Neville's method.
            Interpolation intpl = new Interpolation(frquencies, compensationArray, 3);

            for (int i = OctaveFrequencyList.DefaultStartIndex; i <= OctaveFrequencyList.DefaultEndIndex; i++)
            {
                // Grid frequencies that equal a sample return that sample exactly; for example,
                // index 48 (250) gives 0.9 for BTE.
                MLEcompensation[i] = intpl[frequencylist[i]];
            }
		}

		/// <summary>
		/// Returns the stored array itself, so writes by a caller change this table.
		/// </summary>
		public double[] MLECompensation
		{
			get
			{
				return MLEcompensation;
			}
		}
	}
}
