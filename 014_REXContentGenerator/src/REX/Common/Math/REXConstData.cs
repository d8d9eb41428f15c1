/*
 * Angle and tolerance constants, with conversions to and from whole degrees.
 */
using System;

namespace REX.Common.Math
{
    static class REXConstData
    {
        public const Double pi = 3.141592653589793;
        public const Double Epsilon = 0.00001;
        /// <summary>Converts degrees to radians </summary>
        public const Double DegToRad = 0.017453292519943295;
        /// <summary>Converts radians to degrees </summary>
        public const Double RadToDeg = 57.29577951308232;

        /// <summary>
        /// Rounds to the nearest whole degree, so pi/2 becomes 90 and 0.01 radians becomes 1.
        /// </summary>
        public static int ToDeg(Double a)
        {
            return (int)System.Math.Round(a * RadToDeg);
        }

        public static Double ToRad(int a)
        {
            return (Double)a * DegToRad;
        }
    }
}
