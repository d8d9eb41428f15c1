using REX.ContentGenerator.Families;
using REX.Common.Geometry;



namespace REX.ContentGenerator.Geometry
{
    internal class REXSectionTypeAnalyzer_I : REXSectionTypeAnalyzer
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

            // cabecera inferior
            p.Shape.Points.Add(new REXxyz(1, 0));
            p.Shape.Points.Add(new REXxyz(0, -1));
            p.Shape.Points.Add(new REXxyz(-1, 0));
            p.Shape.Points.Add(new REXxyz(0, -1));


            _pattern.Profiles.Add(p);
        }

        protected override bool FillSectionDimensions(REXCompoundSectionProfile profile, REXSectionParamDimensions dimensions)
        {
            // comprobar que la cabeza superior e inferior son iguales
            REXxyz pMin, pMax;
            // b and h are written from the bounding box before the checks run, so a false return
            // can still leave these two fields set.
            profile.GetMinMax(out pMin, out pMax);

            dimensions.b = pMax.x - pMin.x;
            dimensions.h = pMax.y - pMin.y;

            REXSectionShape s = profile.Profiles[0].Shape;

            // comprobar que el ancho de cabecera superior e inferior coinciden
            if (!REXGeometry.IsEqual(s.Points[0].x, s.Points[8].x))
                return false;

            // With pairs 0/8 and 1/6 aligned, the two flanges start and end at the same x. The
            // next two checks make the overhang on each side of the web equal, which centres the
            // web.
            if (!REXGeometry.IsEqual(s.Points[1].x, s.Points[6].x))
                return false;

            if (!REXGeometry.IsEqual(s.Points[10].x - s.Points[11].x, s.Points[2].x - s.Points[3].x))
                return false;

            if (!REXGeometry.IsEqual(s.Points[9].x - s.Points[8].x, s.Points[5].x - s.Points[4].x))
                return false;

            double dtf1 = s.Points[7].y - s.Points[8].y;
            double dtf2 = s.Points[11].y - s.Points[0].y;

            // comprobar que ambos espesores de cabeza coinciden
            if (!REXGeometry.IsEqual(dtf1, dtf2))
                return false;

            dimensions.tf = dtf1;
            // h held the full bounding-box height, so removing both flange thicknesses leaves the
            // clear web height: a section 20 high with flanges 2 thick gives h 16.
            dimensions.h -= 2 * dtf1;

            dimensions.tw = s.Points[3].x - s.Points[10].x;

            return true;
        }

        protected override ESectionType GetSectionType()
        {
            return ESectionType.I;
        }
    }
}
