/*
 * Recognises the same twelve-edge two-web box outline as BOX2, but lets the top and bottom plates
 * differ in width and thickness. Each plate must still overhang the webs equally on both sides.
 * The hole must span from the top of the bottom plate to the underside of the top plate, and both
 * webs must be equally thick. Plate ends are not required to line up.
 */
using REX.ContentGenerator.Families;
using REX.Common.Geometry;

namespace REX.ContentGenerator.Geometry
{
    internal class REXSectionTypeAnalyzer_BOX3 : REXSectionTypeAnalyzer
    {
        protected override void SetPatternProfile()
        {
            _pattern = new REXCompoundSectionProfile();
            REXSectionProfile prof = new REXSectionProfile();
            prof.Shape.Points.Add(new REXxyz(1,0,0));
            prof.Shape.Points.Add(new REXxyz(0, 1, 0));
            prof.Shape.Points.Add(new REXxyz(-1, 0, 0));
            prof.Shape.Points.Add(new REXxyz(0, 1, 0));
            prof.Shape.Points.Add(new REXxyz(1, 0, 0));
            prof.Shape.Points.Add(new REXxyz(0, 1, 0));
            prof.Shape.Points.Add(new REXxyz(-1, 0, 0));
            prof.Shape.Points.Add(new REXxyz(0, -1, 0));
            prof.Shape.Points.Add(new REXxyz(1, 0, 0));
            prof.Shape.Points.Add(new REXxyz(0, -1, 0));
            prof.Shape.Points.Add(new REXxyz(-1, 0, 0));
            prof.Shape.Points.Add(new REXxyz(0, -1, 0));
            _pattern.Profiles.Add(prof);

            REXSectionShape hole = new REXSectionShape();
            hole.Points.Add(new REXxyz(1, 0, 0));
            hole.Points.Add(new REXxyz(0, 1, 0));
            hole.Points.Add(new REXxyz(-1, 0, 0));
            hole.Points.Add(new REXxyz(0, -1, 0));
            prof.Holes.Add(hole);
        }

        protected override bool FillSectionDimensions(REXCompoundSectionProfile profile, REXSectionParamDimensions dimensions)
        {
            REXxyz v1;
            REXxyz v2;
            // b and h are written before the checks and stay overwritten when false is returned.
            profile.GetMinMax(out v1, out v2);
            dimensions.b = v2.x - v1.x;
            dimensions.h = v2.y - v1.y;

            REXSectionShape shape = profile.Profiles[0].Shape;
            REXSectionShape hole = profile.Profiles[0].Holes[0];
            // Point 10.y is the top of the bottom plate and point 9.y the underside of the top
            // plate. The hole and both webs must span exactly those heights.
            double outer_xmin = shape.Points[10].y;
            double outer_xmax = shape.Points[9].y;

            //same inner hole positions!
            if (!REXGeometry.IsEqual(outer_xmin, hole.Points[0].y))
            {
                return false;
            }
            if (!REXGeometry.IsEqual(outer_xmin, shape.Points[3].y))
            {
                return false;
            }
            if (!REXGeometry.IsEqual(outer_xmax, hole.Points[2].y))
            {
                return false;
            }
            if (!REXGeometry.IsEqual(outer_xmax, shape.Points[4].y))
            {
                return false;
            }
            if (!REXGeometry.IsEqual(shape.Points[9].x -shape.Points[8].x, shape.Points[5].x - shape.Points[4].x))
            {
                return false;
            }
            if (!REXGeometry.IsEqual(shape.Points[10].x - shape.Points[11].x, shape.Points[2].x - shape.Points[3].x))
            {
                return false;
            }

            // Example: bottom plate 300 by 20, top plate from x 25 to 275 and 15 thick, webs 10
            // thick at x 50 to 60 and 240 to 250, height 400. This gives tw 10, tf 20, tf2 15, h
            // 365, b1 180, b2 250 and b 300.
            double tw_left = hole.Points[0].x - shape.Points[10].x;
            double tw_right = shape.Points[3].x - hole.Points[1].x;
            //same web thickness
            if (!REXGeometry.IsEqual(tw_left, tw_right))
            {
                return false;
            }
            double tf_up = shape.Points[6].y - hole.Points[2].y;
            double tf_down = hole.Points[0].y - shape.Points[0].y;
            dimensions.tf = tf_down;
            dimensions.tf2 = tf_up;
            dimensions.tw = tw_left;
            // Both plate thicknesses are taken off separately because they may differ.
            dimensions.h -= tf_up;
            dimensions.h -= tf_down;
            //inner flange width
            dimensions.b1 = hole.Points[1].x - hole.Points[0].x;
            // b2 is the top plate's length from point 7 to point 6. b then replaces the
            // bounding-box width with the bottom plate's length from point 0 to point 1.
            dimensions.b2 = shape.Points[6].x - shape.Points[7].x;
            dimensions.b = shape.Points[1].x - shape.Points[0].x;

            return true;
        }

        protected override ESectionType GetSectionType() 
        {
            return ESectionType.BOX3;
        }
    }
}
