/*
 * Recognises two equal rectangles placed side by side, given as a compound of two four-vertex
 * outlines. SetPatternProfile adds two identical four-step patterns. FillSectionDimensions orders
 * the outlines left to right, checks that they share vertical coordinates and width and do not
 * overlap, and then reports width b, height h and gap d.
 */
using REX.ContentGenerator.Families;
using REX.Common.Geometry;



namespace REX.ContentGenerator.Geometry
{
    internal class REXSectionTypeAnalyzer_DRECT : REXSectionTypeAnalyzer
    {
        protected override void SetPatternProfile()
        {
            _pattern = new REXCompoundSectionProfile();

            // primera cabecera
            REXSectionProfile p = new REXSectionProfile();
            p.Shape.Points.Add(new REXxyz(1, 0));
            p.Shape.Points.Add(new REXxyz(0, 1));
            p.Shape.Points.Add(new REXxyz(-1, 0));
            p.Shape.Points.Add(new REXxyz(0, -1));
            _pattern.Profiles.Add(p);


            // segunda cabecera
            p = new REXSectionProfile();
            p.Shape.Points.Add(new REXxyz(1, 0));
            p.Shape.Points.Add(new REXxyz(0, 1));
            p.Shape.Points.Add(new REXxyz(-1, 0));
            p.Shape.Points.Add(new REXxyz(0, -1));
            _pattern.Profiles.Add(p);
        }

        protected override bool FillSectionDimensions
            (REXCompoundSectionProfile profile, REXSectionParamDimensions dimensions)
        {
            // The compound must hold at least two outlines, each with at least four vertices.
            REXSectionShape profileA = profile.Profiles[0].Shape;
            REXSectionShape profileB = profile.Profiles[1].Shape;

            // Swapping on the x of vertex 1 makes profileA the outline further left. This way the
            // gap check below does not depend on which outline came first.
            if (profileB.Points[1].x < profileA.Points[1].x)
            {
                profileA = profile.Profiles[1].Shape;
                profileB = profile.Profiles[0].Shape;
            }

            // validar combrobar que ambos perfiles coinciden en vertical
            if (!REXGeometry.IsEqual(profileA.Points[0].y, profileB.Points[0].y))
                return false;
            if (!REXGeometry.IsEqual(profileA.Points[1].y, profileB.Points[1].y))
                return false;
            if (!REXGeometry.IsEqual(profileA.Points[2].y, profileB.Points[2].y))
                return false;
            if (!REXGeometry.IsEqual(profileA.Points[3].y, profileB.Points[3].y))
                return false;

            // validar que ambos perfiles tienen la misma anchura
            double d = profileA.Points[1].x - profileA.Points[0].x;
            double d1 = profileB.Points[1].x - profileB.Points[0].x;
            if (!REXGeometry.IsEqual(d, d1))
                return false;

            // validar que la cabecera B está por la derecha de la A
            if (profileB.Points[0].x < profileA.Points[1].x)
                return false;



            // Every check comes before this write, so a rejected pair leaves dimensions unchanged.
            // With A spanning x 0–4, B spanning x 10–14, and both spanning y 0–20, b is 4, h is 20
            // and d is 6.
            dimensions.b = d;

            dimensions.h = profileA.Points[2].y - profileA.Points[1].y;

            // A zero gap, where B starts exactly at A's right edge, passes the check above and
            // gives d 0.
            dimensions.d = profileB.Points[0].x - profileA.Points[1].x;

            return true;
        }

        protected override ESectionType GetSectionType()
        {
            return ESectionType.DRECT;
        }
    }
}
