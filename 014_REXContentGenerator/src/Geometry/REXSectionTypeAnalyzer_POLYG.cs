/*
 * Recognises a regular polygon section from one outline. SetPatternProfile builds six unit
 * direction vectors, using rotations by π/3. FillSectionDimensions accepts the outline when its
 * sides match the first side and reports the distance across it as d.
 */
using System;


using REX.ContentGenerator.Families;
using REX.Common.Geometry;



namespace REX.ContentGenerator.Geometry
{
    internal class REXSectionTypeAnalyzer_POLYG : REXSectionTypeAnalyzer
    {
        protected override void SetPatternProfile()
        {
            _pattern = new REXCompoundSectionProfile();

            REXSectionProfile p = new REXSectionProfile();

            p.Shape.Points.Add(new REXxyz(1, 0));
            p.Shape.Points.Add(REXGeometry.RotateXYAntiClockwise(new REXxyz(1, 0), Math.PI / 3));
            p.Shape.Points.Add(REXGeometry.RotateXYClockwise(new REXxyz(-1, 0), Math.PI / 3));
            p.Shape.Points.Add(new REXxyz(-1, 0));
            // The last two entries negate the second and third, so the six vectors come in
            // opposite pairs.
            p.Shape.Points.Add(new REXxyz(-p.Shape.Points[1].x, -p.Shape.Points[1].y));
            p.Shape.Points.Add(new REXxyz(-p.Shape.Points[2].x, -p.Shape.Points[2].y));

            _pattern.Profiles.Add(p);
        }

        protected override bool FillSectionDimensions(REXCompoundSectionProfile profile, REXSectionParamDimensions dimensions)
        {
            REXSectionShape shape = profile.Profiles[0].Shape;

            // The first side is taken as a plain x-difference, so it equals the side length only
            // when vertices 0 and 1 share y. The loop then compares sides 1–2 through (n-2)–(n-1)
            // against it.
            double d = shape.Points[1].x - shape.Points[0].x;

            for (int i = 1; i < shape.Points.Count - 1; i++)
            {
                double d2 = REXGeometry.GetDistance(shape.Points[i + 1], shape.Points[i]);

                if (!REXGeometry.IsEqual(d, d2))
                    return false;
            }

            // For vertices (0,0),(2,0),(3,1.732),(2,3.464), d is 3.464.
            dimensions.d = shape.Points[3].y - shape.Points[1].y;

            return true;
        }

        protected override ESectionType GetSectionType()
        {
            return ESectionType.POLYG;
        }
    }
}
