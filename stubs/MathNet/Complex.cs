// Stand-in for the old MathNet.Numerics API (not served under these names): a complex number with public real and imaginary fields.
using System;

namespace MathNet.Numerics
{
    /// <summary>
    /// A complex number whose parts are plain fields, so they can be set one at a time
    /// (c[k].real = ...).
    /// </summary>
    public struct Complex
    {
        public double real;

        public double imaginary;

        public Complex(double real, double imaginary)
        {
            this.real = real;
            this.imaginary = imaginary;
        }

        /// <summary>
        /// The modulus |z|.
        /// </summary>
        public double Abs
        {
            get { return Math.Sqrt(real * real + imaginary * imaginary); }
        }

        /// <summary>
        /// The complex conjugate.
        /// </summary>
        public Complex Conj
        {
            get { return new Complex(real, -imaginary); }
        }

        public static Complex operator +(Complex a, Complex b)
        {
            return new Complex(a.real + b.real, a.imaginary + b.imaginary);
        }

        public static Complex operator -(Complex a, Complex b)
        {
            return new Complex(a.real - b.real, a.imaginary - b.imaginary);
        }

        public static Complex operator *(Complex a, Complex b)
        {
            return new Complex(a.real * b.real - a.imaginary * b.imaginary, a.real * b.imaginary + a.imaginary * b.real);
        }

        public static Complex operator *(double a, Complex b)
        {
            return new Complex(a * b.real, a * b.imaginary);
        }

        public static Complex operator *(Complex a, double b)
        {
            return new Complex(a.real * b, a.imaginary * b);
        }

        public static Complex operator /(Complex a, Complex b)
        {
            double denominator = b.real * b.real + b.imaginary * b.imaginary;
            return new Complex((a.real * b.real + a.imaginary * b.imaginary) / denominator, (a.imaginary * b.real - a.real * b.imaginary) / denominator);
        }

        public static Complex operator /(Complex a, double b)
        {
            return new Complex(a.real / b, a.imaginary / b);
        }
    }
}
