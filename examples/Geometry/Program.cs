using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using REX.Common.Geometry;

// Example of 002 and 006: GeometryExample "<x,y x,y ...>" ["<hole x,y ...>"]...
// The first contour is the section's outline, the others its holes. Prints the recognised shape and its
// dimensions, then the area, centre and moments of inertia of the section.
//   GeometryExample "0,0 0.3,0 0.3,0.5 0,0.5"
class Program
{
    static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("usage: GeometryExample \"x,y x,y ...\" [\"hole x,y ...\"]...");
            return 2;
        }
        List<List<REXxyz>> contours = args.Select(a => a.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
            .Select(p => p.Split(',').Select(c => double.Parse(c, CultureInfo.InvariantCulture)).ToArray())
            .Select(c => new REXxyz(c[0], c[1])).ToList()).ToList();

        var section = new REXSectionGeometry();
        section.Analyse(contours[0], REXAnalizeType.WITH_PROBABLE_ARC);
        REXSectionDimens d = section.Params.Dimens;
        Console.WriteLine("shape: " + section.Params.type);
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "b = {0:0.####}, h = {1:0.####}, bf = {2:0.####}, tf = {3:0.####}, tw = {4:0.####}", d.b, d.h, d.bf, d.tf, d.tw));

        REXCompoundSectionProfile profile = REXCompoundSectionProfile.CreateProfile(contours);
        if (profile == null)
        {
            Console.WriteLine("the contour gives no section");
            return 1;
        }
        profile.GetGeometryParams(0, out double a, out double sy, out double sz, out double yc, out double zc, out double jy, out double jz, out double jy0, out double jz0);
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "area = {0:0.######}", a));
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "centre = ({0:0.######}, {1:0.######})", yc, zc));
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Iy = {0:0.########}, Iz = {1:0.########} (about the centre)", jy0, jz0));
        return 0;
    }
}
