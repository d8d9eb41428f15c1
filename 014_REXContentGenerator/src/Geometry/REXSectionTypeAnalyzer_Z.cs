/*
 * Reads a Z section whose eight outer points run anticlockwise from the lower-left of the bottom
 * flange: along its base, up the web's right face, out under the top flange, up its tip, back
 * across the top, down the web's left face, out over the bottom flange and down its tip. l1 and l2
 * are how far the top and bottom flanges reach past the web. h1 runs from the base to the top
 * flange's underside, and h2 from the top of the bottom flange to the top. No check can reject a
 * fitted shape.
 */
using REX.ContentGenerator.Families;
using REX.Common.Geometry;

namespace REX.ContentGenerator.Geometry
{
    /// <summary>
    /// P1 (1,0,0)
    /// P2 (0,1,0)
    /// P3 (1,0,0)
    /// P4 (0,1,0)
    /// P5 (-1,0,0)
    /// P6 (0,-1,0)
    /// P7 (-1,0,0)
    /// P8 (0,-1,0)
    /// </summary>
    internal class REXSectionTypeAnalyzer_Z : REXSectionTypeAnalyzer
    {
        protected override void SetPatternProfile()
        {
            _pattern = new REXCompoundSectionProfile();
            REXSectionProfile profile = new REXSectionProfile();
            profile.Shape.Points.Add(new REXxyz(1, 0, 0));
            profile.Shape.Points.Add(new REXxyz(0, 1, 0));
            profile.Shape.Points.Add(new REXxyz(1, 0, 0));
            profile.Shape.Points.Add(new REXxyz(0, 1, 0));
            profile.Shape.Points.Add(new REXxyz(-1, 0, 0));
            profile.Shape.Points.Add(new REXxyz(0, -1, 0));
            profile.Shape.Points.Add(new REXxyz(-1, 0, 0));
            profile.Shape.Points.Add(new REXxyz(0, -1, 0));
            _pattern.Profiles.Add(profile);
        }

        protected override bool FillSectionDimensions(REXCompoundSectionProfile profile, REXSectionParamDimensions dimensions)
        {
            REXxyz v1;
            REXxyz v2;
            profile.GetMinMax(out v1, out v2);
            dimensions.b = v2.x - v1.x;
            dimensions.h = v2.y - v1.y;
            REXSectionShape shape = profile.Profiles[0].Shape;
            // Example: points (0,0), (60,0), (60,190), (110,190), (110,200), (50,200), (50,10),
            // (0,10) give l1 50, l2 50, h1 190, h2 190, b 110 and h 200.
            dimensions.l1 = shape.Points[3].x - shape.Points[2].x;
            dimensions.l2 = shape.Points[6].x - shape.Points[7].x;
            dimensions.h1 = shape.Points[3].y - shape.Points[1].y;
            dimensions.h2 = shape.Points[5].y - shape.Points[6].y;
      
            return true;
        }

        protected override ESectionType GetSectionType() 
        {
            return ESectionType.Z;
        }
    }
}
