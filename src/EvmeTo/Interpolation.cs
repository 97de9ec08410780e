/*
 * Each static instance wraps one curve, and apply only calls it, so any Func can serve as a new
 * curve.
 */
using System;

namespace EvmeTo
{
    /// <summary>
    /// Easing curves: apply maps the time fraction 0..1 to the progress 0..1.
    /// </summary>
    public class Interpolation
    {
        /// <summary>
        /// MIN is the value 2^(10(a-1)) takes at a = 0. Subtracting it and dividing by 1 - MIN
        /// makes both exp curves give exactly 0 at a = 0 and exactly 1 at a = 1.
        /// </summary>
        private const float MIN = 1f / 1024;
        private Func<float, float> curve;

        public Interpolation(Func<float, float> curve)
        {
            this.curve = curve;
        }

        public float apply(float a)
        {
            return curve(a);
        }

        public static readonly Interpolation linear = new Interpolation(a => a);
        public static readonly Interpolation sine = new Interpolation(a => (1 - (float)Math.Cos(a * Math.PI)) / 2);
        /// <summary>
        /// This curve dips below zero before rising: at 0.5 it gives 0.25 * -0.5 = -0.125, and it
        /// reaches 1 at a = 1.
        /// </summary>
        public static readonly Interpolation swingIn = new Interpolation(a => a * a * (3 * a - 2));
        public static readonly Interpolation exp10In = new Interpolation(a => ((float)Math.Pow(2, 10 * (a - 1)) - MIN) / (1 - MIN));
        public static readonly Interpolation exp10Out = new Interpolation(a => 1 - ((float)Math.Pow(2, -10 * a) - MIN) / (1 - MIN));
    }
}
