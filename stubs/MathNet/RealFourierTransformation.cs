// Stand-in for the old MathNet.Numerics API (not served under these names): the discrete Fourier transform of real samples, handed on to MathNet.Numerics 5 (IntegralTransforms.Fourier).
using MathNet.Numerics.IntegralTransforms;

namespace MathNet.Numerics.Transformations
{
    /// <summary>
    /// Fourier transform of real samples, with a negative exponent in the forward transform and
    /// symmetric scaling (1/sqrt(n) both ways). The spectra are full length: n bins for n samples.
    /// </summary>
    public class RealFourierTransformation
    {
        /// <summary>
        /// The spectrum of the samples, as real and imaginary parts.
        /// </summary>
        public void TransformForward(double[] samples, out double[] fftReal, out double[] fftImag)
        {
            fftReal = (double[])samples.Clone();
            fftImag = new double[samples.Length];
            Fourier.Forward(fftReal, fftImag, FourierOptions.Default);
        }

        /// <summary>
        /// The real samples of a spectrum given as real and imaginary parts (the imaginary parts
        /// of the result are dropped).
        /// </summary>
        public void TransformBackward(double[] fftReal, double[] fftImag, out double[] samples)
        {
            samples = (double[])fftReal.Clone();
            double[] imaginary = (double[])fftImag.Clone();
            Fourier.Inverse(samples, imaginary, FourierOptions.Default);
        }
    }
}
