/*
 * Name and number helpers for the export. Names go into the analysis program's model file, whose
 * text command format uses ',' between fields, ';' for comments and '*' for command heads, so those
 * characters, quotes and control characters are taken out of every name written.
 */
using System;
using System.Text;

namespace DALVITIX
{
    public static class Utils
    {
        // Same tolerance as Member.ZERO_TOL.
        private const double Tolerance = 0.00000001;

        private static readonly char[] MgtReservedChars = { ',', ';', '*', '"' };

        /// <summary>
        /// Removes the reserved characters and trims; e.g. "Level 1; top*" gives "Level 1 top".
        /// A null name gives "".
        /// </summary>
        public static string RemoveMgtReservedChars(string name)
        {
            if (string.IsNullOrEmpty(name)) return string.Empty;

            StringBuilder sb = new StringBuilder(name.Length);
            foreach (char c in name)
            {
                if (Array.IndexOf(MgtReservedChars, c) >= 0 || char.IsControl(c)) continue;
                sb.Append(c);
            }
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Material name as written to the MATERIAL section, e.g. "USER_Concrete, C30" gives
        /// "USER_Concrete C30".
        /// </summary>
        public static string GetMgtMaterialName(string name)
        {
            return RemoveMgtReservedChars(name);
        }

        /// <summary>
        /// Section name of a host type: family and type joined by '_', since a type name is unique
        /// only within its family and sections that map to database sections carry no dimensions to
        /// tell them apart. E.g. ("W-Wide Flange", "W12X26") gives "W-Wide Flange_W12X26"; an empty
        /// part leaves only the other.
        /// </summary>
        public static string GetMgtSectionName(string familyName, string typeName)
        {
            string family = RemoveMgtReservedChars(familyName);
            string type = RemoveMgtReservedChars(typeName);

            if (family.Length == 0) return type;
            if (type.Length == 0) return family;
            return family + "_" + type;
        }

        /// <summary>True when a and b differ by at most 1e-8.</summary>
        public static bool doubleEqual(double a, double b)
        {
            return Math.Abs(a - b) <= Tolerance;
        }
    }
}
