/*
 * Holds a complex number as two floats and gives its arithmetic: conjugate, modulus, sum,
 * difference, negation, products with a complex or a real, and quotient; every operation returns a
 * new value and leaves its operands unchanged.
 */
using System;

namespace SpringEmbedders
{
    /// <summary>
    /// A complex number of floats, as the hyperbolic layout uses for points of the unit disk.
    /// </summary>
    public struct Complex
    {
        private float re;
        private float im;

        public Complex(float real, float imag)
        {
            re = real;
            im = imag;
        }

        public float Real { get { return re; } }
        public float Imag { get { return im; } }

        public static Complex Conj(Complex c)
        {
            return new Complex(c.re, -c.im);
        }

        public static float Abs(Complex c)
        {
            return (float)Math.Sqrt(c.re * c.re + c.im * c.im);
        }

        public static Complex operator +(Complex a, Complex b)
        {
            return new Complex(a.re + b.re, a.im + b.im);
        }

        public static Complex operator -(Complex a, Complex b)
        {
            return new Complex(a.re - b.re, a.im - b.im);
        }

        public static Complex operator -(Complex a)
        {
            return new Complex(-a.re, -a.im);
        }

        public static Complex operator *(Complex a, Complex b)
        {
            return new Complex(a.re * b.re - a.im * b.im, a.re * b.im + a.im * b.re);
        }

        public static Complex operator *(Complex a, float f)
        {
            return new Complex(a.re * f, a.im * f);
        }

        public static Complex operator /(Complex a, Complex b)
        {
            // Divides by multiplying a by the conjugate of b and dividing both parts by |b|², so
            // (1+2i)/(1+i) gives d = 2, real (1+2)/2 = 1.5, imag (2-1)/2 = 0.5; a zero b makes d
            // zero and the parts NaN or infinite.
            float d = b.re * b.re + b.im * b.im;
            return new Complex((a.re * b.re + a.im * b.im) / d, (a.im * b.re - a.re * b.im) / d);
        }
    }
}
