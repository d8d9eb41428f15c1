/*
 * The pictures of the section shapes (Sec01..Sec09, in the order of Gen.Section.Shapes: L, C, H, T, B,
 * P, 2L, SB, SR) and the dialogs' banner. The pictures do not ship with the code: each property hands
 * out a new blank bitmap of the picture's size, never null, like a resource that is read anew on
 * every call.
 */
using System.Drawing;

namespace DALVITIX
{
    internal static class ResourcesSection
    {
        private static readonly Size SectionSize = new Size(100, 100);

        /// <summary>
        /// The banner fills the dialogs' 488 x 77 picture box.
        /// </summary>
        private static readonly Size BannerSize = new Size(488, 77);

        internal static Bitmap Sec01 => Blank(SectionSize);

        internal static Bitmap Sec02 => Blank(SectionSize);

        internal static Bitmap Sec03 => Blank(SectionSize);

        internal static Bitmap Sec04 => Blank(SectionSize);

        internal static Bitmap Sec05 => Blank(SectionSize);

        internal static Bitmap Sec06 => Blank(SectionSize);

        internal static Bitmap Sec07 => Blank(SectionSize);

        internal static Bitmap Sec08 => Blank(SectionSize);

        internal static Bitmap Sec09 => Blank(SectionSize);

        internal static Bitmap n_gen_banner => Blank(BannerSize);

        private static Bitmap Blank(Size size)
        {
            return new Bitmap(size.Width, size.Height);
        }
    }
}
