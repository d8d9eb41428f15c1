/*
 * Reads a rectangular tube, matched by the inherited RECTHOLLOW pattern, as a box whose side walls
 * share one thickness and whose top and bottom walls share another. Outer and hole corners are
 * taken in fitted order, point 0 lower-left and running anticlockwise. h becomes the clear inner
 * height: outer 200 by 300 with top and bottom walls 12 and side walls 8 gives tw 8, tf 12 and h
 * 276.
 */
using REX.ContentGenerator.Families;
using REX.Common.Geometry;

namespace REX.ContentGenerator.Geometry
{
    /// <summary>
    /// Pattern:
    /// pt1 (1,0,0)
    /// pt2 (0,1,0)
    /// pt3 (-1,0,0)
    /// pt4 (0,-1,0) 
    /// </summary>
    internal class REXSectionTypeAnalyzer_BOX1 : REXSectionTypeAnalyzer_RECTHOLLOW
    {
        protected override bool FillSectionDimensions(REXCompoundSectionProfile profile, REXSectionParamDimensions dimensions)
        {
            REXxyz v1;
            REXxyz v2;
            profile.GetMinMax(out v1, out v2);
            dimensions.b = v2.x - v1.x;
            dimensions.h = v2.y - v1.y;
            double tw_left = profile.Profiles[0].Holes[0].Points[0].x - profile.Profiles[0].Shape.Points[0].x;
            double tf_down = profile.Profiles[0].Holes[0].Points[1].y - profile.Profiles[0].Shape.Points[1].y;
            double tw_right = profile.Profiles[0].Shape.Points[2].x - profile.Profiles[0].Holes[0].Points[2].x;
            double tf_up = profile.Profiles[0].Shape.Points[3].y - profile.Profiles[0].Holes[0].Points[3].y;

            // The two pairs of walls may differ from each other, unlike RECTHOLLOW.
            if (REXGeometry.IsEqual(tw_left, tw_right )
                && REXGeometry.IsEqual(tf_up, tf_down))
            {
                dimensions.tw = tw_left;
                dimensions.tf = tf_down;
                dimensions.h -= 2.0 * tf_down;
                return true;
            }

            return false;
        }

        protected override ESectionType GetSectionType() 
        {
            return ESectionType.BOX1;
        }
    }
}
