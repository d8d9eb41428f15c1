/*
 * Factors from the host's internal units to the units of a JSON model file. The host keeps lengths
 * in feet, masses in kilograms and times in seconds, so its force is kg·ft/s², its stress (and area
 * load) kg/(ft·s²) and its material density a mass density in kg/ft³. The export multiplies host
 * values by these factors, the import divides file values by them.
 */
using System;
using System.Globalization;

namespace DALVITIX
{
    public class UnitConvFactors
    {
        private const double MetersPerFoot = 0.3048;
        // Standard gravity, used to turn the host's mass density into the file's weight density.
        private const double StandardGravity = 9.80665; // m/s²
        private const double NewtonsPerPoundForce = 4.4482216152605;

        /// <summary>
        /// length: ft, in, m, cm or mm; force: kips, lbf, tonf (metric), kn, n or kgf; both in any
        /// letter case, as the export writes them in the UNIT section. Any other name throws an
        /// ArgumentException.
        /// </summary>
        public UnitConvFactors(string length, string force)
        {
            LengthRatio = GetFeetTo(length);
            double forceRatio = GetInternalForceTo(force);

            StressRatio = forceRatio / (LengthRatio * LengthRatio);
            AreaLoadRatio = StressRatio;
            // kg/ft³ × g (ft/s²) = internal force per ft³, then into the file's force per length³.
            UnitWeightRatio = (StandardGravity / MetersPerFoot) * forceRatio / (LengthRatio * LengthRatio * LengthRatio);
        }

        /// <summary>File lengths per foot, e.g. 0.3048 for m and 12 for in.</summary>
        public double LengthRatio { get; private set; }

        /// <summary>File stress (force/length²) per internal stress kg/(ft·s²).</summary>
        public double StressRatio { get; private set; }

        /// <summary>File weight density (force/length³) per internal mass density kg/ft³.</summary>
        public double UnitWeightRatio { get; private set; }

        /// <summary>File area load (force/length²) per internal area load kg/(ft·s²).</summary>
        public double AreaLoadRatio { get; private set; }

        private static double GetFeetTo(string length)
        {
            switch (Normalize(length))
            {
                case "ft": return 1.0;
                case "in": return 12.0;
                case "m": return MetersPerFoot;
                case "cm": return MetersPerFoot * 100.0;
                case "mm": return MetersPerFoot * 1000.0;
                default: throw new ArgumentException("Unknown length unit: " + length, "length");
            }
        }

        private static double GetInternalForceTo(string force)
        {
            // One internal force unit, 1 kg·ft/s², is 0.3048 N.
            double newtons = MetersPerFoot;
            switch (Normalize(force))
            {
                case "n": return newtons;
                case "kn": return newtons / 1000.0;
                case "kgf": return newtons / StandardGravity;
                case "tonf": return newtons / (StandardGravity * 1000.0);
                case "lbf": return newtons / NewtonsPerPoundForce;
                case "kips": return newtons / (NewtonsPerPoundForce * 1000.0);
                default: throw new ArgumentException("Unknown force unit: " + force, "force");
            }
        }

        private static string Normalize(string name)
        {
            return (name ?? string.Empty).Trim().ToLower(CultureInfo.InvariantCulture);
        }
    }
}
