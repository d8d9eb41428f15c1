/*
 * Holds six shape database names as string constants, each named with the Shape_ prefix; the class
 * has no other members.
 */
using REX.ContentGenerator.Families;

namespace REX.ContentGenerator
{
    internal class DatabaseNames
    {
        #region Database names

        //shapes
        public const string Shape_iso = "barlib7_iso";
        public const string Shape_pn = "barlib7_pn";
        public const string Shape_bs = "barlib7_bs";
        public const string Shape_nf = "barlib7_nf";
        public const string Shape_ns = "barlib7_ns";
        public const string Shape_aci = "barlib7_aci";
        #endregion
    }
}
