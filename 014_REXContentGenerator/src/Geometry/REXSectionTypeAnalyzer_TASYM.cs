/*
 * Recognises an asymmetric T-like section from one eight-vertex outline built as eight
 * axis-aligned unit vectors. It reads six dimensions straight from vertex coordinates without any
 * consistency check.
 */
using REX.ContentGenerator.Families;
using REX.Common.Geometry;



namespace REX.ContentGenerator.Geometry
{
    internal class REXSectionTypeAnalyzer_TASYM : REXSectionTypeAnalyzer
    {
        protected override void SetPatternProfile()
        {
            _pattern = new REXCompoundSectionProfile();

            REXSectionProfile p = new REXSectionProfile();

            p.Shape.Points.Add(new REXxyz(1, 0));
            p.Shape.Points.Add(new REXxyz(0, 1));
            p.Shape.Points.Add(new REXxyz(-1, 0));
            p.Shape.Points.Add(new REXxyz(0, 1));
            p.Shape.Points.Add(new REXxyz(-1, 0));
            p.Shape.Points.Add(new REXxyz(0, -1));
            p.Shape.Points.Add(new REXxyz(-1, 0));
            p.Shape.Points.Add(new REXxyz(0, -1));

            _pattern.Profiles.Add(p);
        }

        protected override bool FillSectionDimensions
            (REXCompoundSectionProfile profile, REXSectionParamDimensions dimensions)
        {
            // Returns true whenever indexing up to vertex 7 succeeds. For
            // (0,0),(10,0),(10,4),(6,4),(6,12),(2,12),(2,9),(0,9) it gives b 10, h 12, l1 4, h1 8,
            // l2 2 and h2 3.
            REXSectionShape shape = profile.Profiles[0].Shape;

            dimensions.b = shape.Points[1].x - shape.Points[0].x;
            dimensions.h = shape.Points[4].y - shape.Points[1].y;
            dimensions.l1 = shape.Points[2].x - shape.Points[4].x;
            dimensions.h1 = shape.Points[4].y - shape.Points[2].y;
            dimensions.l2 = shape.Points[5].x - shape.Points[7].x;
            dimensions.h2 = shape.Points[5].y - shape.Points[6].y;

            return true;
        }

        protected override ESectionType GetSectionType()
        {
            return ESectionType.TASYM;
        }
    }
}
