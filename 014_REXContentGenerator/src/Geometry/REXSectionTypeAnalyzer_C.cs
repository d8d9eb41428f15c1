/*
 * Recognises a C section from one closed outline of eight vertices. SetPatternProfile builds the
 * reference pattern as eight axis-aligned unit vectors in two groups of four.
 * FillSectionDimensions reads flange thickness, web height, width and web thickness from the
 * matched vertex coordinates, and GetSectionType tags the result as ESectionType.C.
 */
using REX.ContentGenerator.Families;
using REX.Common.Geometry;



namespace REX.ContentGenerator.Geometry
{
    internal class REXSectionTypeAnalyzer_C : REXSectionTypeAnalyzer
    {

        protected override void SetPatternProfile()
        {

            _pattern = new REXCompoundSectionProfile();
            REXSectionProfile p = new REXSectionProfile();

            // cabecera superior
            p.Shape.Points.Add(new REXxyz(1, 0.0));
            p.Shape.Points.Add(new REXxyz(0, 1));
            p.Shape.Points.Add(new REXxyz(-1, 0.0));
            p.Shape.Points.Add(new REXxyz(0, 1));

            // tramo que une con alma
            p.Shape.Points.Add(new REXxyz(1, 0.0));
            p.Shape.Points.Add(new REXxyz(0, 1));
            p.Shape.Points.Add(new REXxyz(-1, 0.0));
            p.Shape.Points.Add(new REXxyz(0, -1));


            _pattern.Profiles.Add(p);
        }

        /// <summary>
        /// Both flange checks run before any field is written, so a false return leaves dimensions
        /// untouched. For vertices (0,0),(10,0),(10,2),(3,2),(3,18),(10,18),(10,20),(0,20) it
        /// yields tf 2, h 16, b 10 and tw 3.
        /// </summary>
        protected override bool FillSectionDimensions(REXCompoundSectionProfile profile, REXSectionParamDimensions dimensions)
        {
            REXSectionShape s = profile.Profiles[0].Shape;

            // comprobar el ancho la cabecera
            if (!REXGeometry.IsEqual(s.Points[1].x, s.Points[6].x))
                return false;

            if (!REXGeometry.IsEqual(
                s.Points[6].y - s.Points[5].y,
                s.Points[2].y - s.Points[1].y
                ))
                return false;

            dimensions.tf = s.Points[6].y - s.Points[5].y;

            dimensions.h = s.Points[5].y - s.Points[2].y;

            dimensions.b = s.Points[1].x - s.Points[0].x;

            dimensions.tw = s.Points[3].x - s.Points[0].x;

            return true;
        }

        protected override ESectionType GetSectionType()
        {
            return ESectionType.C;
        }
    }
}
