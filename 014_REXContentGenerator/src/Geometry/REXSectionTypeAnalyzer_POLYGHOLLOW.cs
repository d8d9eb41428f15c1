/*
 * Recognises a hollow regular polygon: an outer outline with one inner hole, both built from the
 * same six unit direction vectors. FillSectionDimensions checks the sides of each outline against
 * that outline's first side, and checks that inner and outer vertices are paired at a constant
 * distance. It then reports the outer distance across as d and the wall thickness as t.
 */
using System;


using REX.ContentGenerator.Families;
using REX.Common.Geometry;



namespace REX.ContentGenerator.Geometry
{
    internal class REXSectionTypeAnalyzer_POLYGHOLLOW : REXSectionTypeAnalyzer
    {
        protected override void SetPatternProfile()
        {
            _pattern = new REXCompoundSectionProfile();

            REXSectionProfile p = new REXSectionProfile();

            p.Shape.Points.Add(new REXxyz(1, 0));
            p.Shape.Points.Add(REXGeometry.RotateXYAntiClockwise(new REXxyz(1, 0), Math.PI / 3));
            p.Shape.Points.Add(REXGeometry.RotateXYClockwise(new REXxyz(-1, 0), Math.PI / 3));
            p.Shape.Points.Add(new REXxyz(-1, 0));
            p.Shape.Points.Add(new REXxyz(-p.Shape.Points[1].x, -p.Shape.Points[1].y));
            p.Shape.Points.Add(new REXxyz(-p.Shape.Points[2].x, -p.Shape.Points[2].y));

            _pattern.Profiles.Add(p);



            REXSectionShape holes = new REXSectionShape();

            holes.Points.Add(new REXxyz(1, 0));
            holes.Points.Add(REXGeometry.RotateXYAntiClockwise(new REXxyz(1, 0), Math.PI / 3));
            holes.Points.Add(REXGeometry.RotateXYClockwise(new REXxyz(-1, 0), Math.PI / 3));
            holes.Points.Add(new REXxyz(-1, 0));
            // Negating entries of p.Shape gives the same values as negating the hole's own
            // entries, because both lists were filled identically.
            holes.Points.Add(new REXxyz(-p.Shape.Points[1].x, -p.Shape.Points[1].y));
            holes.Points.Add(new REXxyz(-p.Shape.Points[2].x, -p.Shape.Points[2].y));

            p.Holes.Add(holes);
        }

        protected override bool FillSectionDimensions(REXCompoundSectionProfile profile, REXSectionParamDimensions dimensions)
        {
            REXSectionShape shapeExt = profile.Profiles[0].Shape;
            // The first profile needs at least one hole, and only Holes[0] is examined.
            REXSectionShape shapeInt = profile.Profiles[0].Holes[0];

            // validar que los lados son iguales
            double d = shapeExt.Points[1].x - shapeExt.Points[0].x;

            for (int i = 1; i < shapeExt.Points.Count - 1; i++)
            {
                double d2 = REXGeometry.GetDistance(shapeExt.Points[i + 1], shapeExt.Points[i]);

                if (!REXGeometry.IsEqual(d, d2))
                    return false;
            }

            // validar que los lados son iguales
            d = shapeInt.Points[1].x - shapeInt.Points[0].x;
            for (int i = 1; i < shapeInt.Points.Count - 1; i++)
            {
                double d2 = REXGeometry.GetDistance(shapeInt.Points[i + 1], shapeInt.Points[i]);

                if (!REXGeometry.IsEqual(d, d2))
                    return false;
            }

            // validar que ambos polígonos son concéntricos
            d = REXGeometry.GetDistance(shapeExt.Points[0], shapeInt.Points[0]);
            // Concentric here means each hole vertex i lies as far from outer vertex i as vertex 0
            // does from its partner. Both outlines must therefore start at corresponding corners
            // and run in the same order.
            for (int i = 1; i < shapeInt.Points.Count - 1; i++)
            {
                double d2 = REXGeometry.GetDistance(shapeInt.Points[i], shapeExt.Points[i]);

                if (!REXGeometry.IsEqual(d, d2))
                    return false;
            }

            // calcular valores
            dimensions.d = shapeExt.Points[3].y - shapeExt.Points[1].y;
            // t is the y-gap between outer and inner vertex 4: an outer y of 3.464 and an inner y
            // of 2.964 give 0.5.
            dimensions.t = shapeExt.Points[4].y - shapeInt.Points[4].y;

            return true;
        }

        protected override ESectionType GetSectionType()
        {
            return ESectionType.POLYG_HOLLOW;
        }
    }
}
