/*
 * Recognises a cross-shaped section from one outline of 28 vertices. SetPatternProfile lays down
 * the reference as 28 axis-aligned unit vectors in five groups. FillSectionDimensions checks that
 * chosen vertices line up and that paired edges span the same distance, then fills four length and
 * thickness pairs, P1_L/P1_T through P4_L/P4_T. GetSectionType tags the result as
 * ESectionType.CROSS.
 */
using REX.ContentGenerator.Families;
using REX.Common.Geometry;



namespace REX.ContentGenerator.Geometry
{
    internal class REXSectionTypeAnalyzer_CROSS : REXSectionTypeAnalyzer
    {
        /// <summary>
        /// Construye el patrón que muestra como debe ser una sección de tipo CROSS
        /// </summary>
        protected override void SetPatternProfile()
        {
            _pattern = new REXCompoundSectionProfile();
            REXSectionProfile p = new REXSectionProfile();

            p.Shape.Points.Add(new REXxyz(1, 0.0));
            p.Shape.Points.Add(new REXxyz(0, 1));
            p.Shape.Points.Add(new REXxyz(-1, 0.0));
            p.Shape.Points.Add(new REXxyz(0, 1));
            p.Shape.Points.Add(new REXxyz(1, 0.0));
            p.Shape.Points.Add(new REXxyz(0, -1));

            p.Shape.Points.Add(new REXxyz(1, 0.0));
            p.Shape.Points.Add(new REXxyz(0, 1));
            p.Shape.Points.Add(new REXxyz(-1, 0.0));
            p.Shape.Points.Add(new REXxyz(0, -1));
            p.Shape.Points.Add(new REXxyz(-1, 0));
            p.Shape.Points.Add(new REXxyz(0, 1));

            p.Shape.Points.Add(new REXxyz(1, 0.0));
            p.Shape.Points.Add(new REXxyz(0, 1));
            p.Shape.Points.Add(new REXxyz(-1, 0.0));
            p.Shape.Points.Add(new REXxyz(0, -1));
            p.Shape.Points.Add(new REXxyz(1, 0));
            p.Shape.Points.Add(new REXxyz(0, -1));

            p.Shape.Points.Add(new REXxyz(-1, 0.0));
            p.Shape.Points.Add(new REXxyz(0, 1));
            p.Shape.Points.Add(new REXxyz(-1, 0.0));
            p.Shape.Points.Add(new REXxyz(0, -1));
            p.Shape.Points.Add(new REXxyz(1, 0.0));
            p.Shape.Points.Add(new REXxyz(0, 1));

            p.Shape.Points.Add(new REXxyz(1, 0.0));
            p.Shape.Points.Add(new REXxyz(0, -1));
            p.Shape.Points.Add(new REXxyz(-1, 0.0));
            p.Shape.Points.Add(new REXxyz(0, -1));

            _pattern.Profiles.Add(p);
        }


        protected override bool FillSectionDimensions
            (REXCompoundSectionProfile profile, REXSectionParamDimensions dimensions)
        {

            // Indexes reach 27, so the matched outline needs at least 28 vertices. All eighteen
            // checks run before any dimension is written, so the first mismatch returns false and
            // leaves dimensions untouched.
            REXSectionShape shape = profile.Profiles[0].Shape;

            // validaciones

            if (!REXGeometry.IsEqual(shape.Points[23].x, shape.Points[20].x))
                return false;

            // This check and its neighbours up to pair 6/9 require six vertex pairs to share an x
            // coordinate, that is, to sit on one vertical line. Any pair that REXGeometry.IsEqual
            // does not treat as equal rejects the shape.
            if (!REXGeometry.IsEqual(shape.Points[15].x, shape.Points[0].x))
                return false;

            if (!REXGeometry.IsEqual(shape.Points[26].x, shape.Points[17].x))
                return false;

            if (!REXGeometry.IsEqual(shape.Points[3].x, shape.Points[12].x))
                return false;

            if (!REXGeometry.IsEqual(shape.Points[1].x, shape.Points[13].x))
                return false;

            if (!REXGeometry.IsEqual(shape.Points[6].x, shape.Points[9].x))
                return false;

            // These six checks do the same on the y axis, putting each vertex pair on one
            // horizontal line.
            if (!REXGeometry.IsEqual(shape.Points[16].y, shape.Points[13].y))
                return false;

            if (!REXGeometry.IsEqual(shape.Points[21].y, shape.Points[8].y))
                return false;

            if (!REXGeometry.IsEqual(shape.Points[19].y, shape.Points[10].y))
                return false;

            if (!REXGeometry.IsEqual(shape.Points[24].y, shape.Points[5].y))
                return false;

            if (!REXGeometry.IsEqual(shape.Points[22].y, shape.Points[6].y))
                return false;

            if (!REXGeometry.IsEqual(shape.Points[27].y, shape.Points[2].y))
                return false;


            // Paired edges must have equal x-extent: 16–17 against 12–13, 11–10 against 19–18, and
            // 9–8 against 21–20. They are compared as signed differences, so direction matters as
            // well as length.
            if (!REXGeometry.IsEqual(
                shape.Points[17].x - shape.Points[16].x,
                shape.Points[13].x - shape.Points[12].x
                ))
                return false;

            if (!REXGeometry.IsEqual(
                shape.Points[10].x - shape.Points[11].x,
                shape.Points[18].x - shape.Points[19].x
                ))
                return false;

            if (!REXGeometry.IsEqual(
                shape.Points[8].x - shape.Points[9].x,
                shape.Points[20].x - shape.Points[21].x
                ))
                return false;


            // The same rule holds for y-extent, again with signed differences: edge 9–10 against
            // 5–6, 17–18 against 25–26, and 15–16 against 27–0.
            if (!REXGeometry.IsEqual(
                shape.Points[9].y - shape.Points[10].y,
                shape.Points[5].y - shape.Points[6].y
                ))
                return false;

            if (!REXGeometry.IsEqual(
                shape.Points[17].y - shape.Points[18].y,
                shape.Points[25].y - shape.Points[26].y
                ))
                return false;

            if (!REXGeometry.IsEqual(
                shape.Points[15].y - shape.Points[16].y,
                shape.Points[27].y - shape.Points[0].y
                ))
                return false;




            // juego de medidas
            dimensions.P1_L = shape.Points[17].y - shape.Points[26].y;
            // The pairs differ in which axis they use. P1 and P4 take their length from y and
            // their thickness from x, while P2 and P3 take their length from x and their thickness
            // from y.
            dimensions.P1_T = shape.Points[3].x - shape.Points[26].x;

            dimensions.P2_L = shape.Points[14].x - shape.Points[15].x;
            dimensions.P2_T = shape.Points[14].y - shape.Points[13].y;

            // P3 measures across the outline rather than along one edge: its length spans vertices
            // 4 to 6 and its thickness spans 24 to 19.
            dimensions.P3_L = shape.Points[6].x - shape.Points[4].x;
            dimensions.P3_T = shape.Points[19].y - shape.Points[24].y;

            dimensions.P4_L = shape.Points[8].y - shape.Points[7].y;
            dimensions.P4_T = shape.Points[7].x - shape.Points[6].x;

            return true;
        }

        protected override ESectionType GetSectionType()
        {
            return ESectionType.CROSS;
        }
    }
}
