/*
 * Recognizes circular cross-sections in polygon profiles and turns them into parametric
 * descriptions. The three analyzers handle a hollow tube (an outer circle plus one concentric
 * hole), a solid round oriented by its longest span, and a shape whose vertices, except one, lie
 * on a circle centered on that one vertex. The pattern and dimension hooks do no work, so all
 * matching happens in GetParametricDescription, which fits circles with ValidateCircle from the
 * base class. The two-profile overloads analyze the start and end profiles separately, then set
 * Tapered when their sizes differ. The single-profile overloads always set Tapered to false, and
 * any failed check returns null.
 */
using REX.Common;
using REX.Common.Geometry;
using REX.ContentGenerator.Families;
using System;
using System.Collections.Generic;
using System.Linq;

namespace REX.ContentGenerator.Geometry
{
    #region TUBE

    /// <summary>
    /// Matches a hollow circular section: one outer shape with exactly one hole, where both fit
    /// circles sharing a center.
    /// </summary>
    class REXSectionTypeAnalyzer_TUBE : REXSectionTypeAnalyzer
    {
        /// <summary>
        /// No pattern profile is set; recognition relies on circle fitting in
        /// GetParametricDescription instead.
        /// </summary>
        protected override void SetPatternProfile()
        {
        }

        protected override bool FillSectionDimensions(REXCompoundSectionProfile profile, REXSectionParamDimensions dimensions)
        {
            // Leaves dimensions untouched and reports success, because d and t are written
            // directly into the description by GetParametricDescription.
            return true;
        }

        public override bool VectorDrivenAnalysis()
        {
            // Returning false marks this analyzer as not vector-driven.
            return false;
        }

        public override REXSectionParamDescription GetParametricDescription(REXCompoundSectionProfile profileStart, 
            REXCompoundSectionProfile profileEnd, TransformREXxyz transStart)
        {
            // A compound section with more than one outer profile at either end cannot be a single
            // tube.
            if (profileStart.Profiles.Count != 1 || profileEnd.Profiles.Count != 1)
            {
                return null;
            }
            // A solid disc with no hole, or one with several holes, is rejected here.
            if (profileStart.Profiles[0].Holes.Count != 1 || profileEnd.Profiles[0].Holes.Count != 1)
            {
                return null;
            }
            // Polygons with fewer than 6 vertices at either end, outer or inner, are rejected
            // before any circle fitting.
            if (profileStart.Profiles[0].Shape.Points.Count < 6 || profileEnd.Profiles[0].Shape.Points.Count < 6
                || profileStart.Profiles[0].Holes[0].Points.Count < 6 || profileEnd.Profiles[0].Holes[0].Points.Count < 6)
            {
                return null;
            }
            double radiusOutStart, radiusInStart, radiusOutEnd, radiusInEnd;
            REXxyz cStart, cInStart, cEnd, cInEnd;
            // The && chain short-circuits, so the radii and centers are read only once all four
            // polygons have fitted a circle.
            if (ValidateCircle(profileStart.Profiles[0].Shape, out radiusOutStart, out cStart)
                && ValidateCircle(profileStart.Profiles[0].Holes[0], out radiusInStart, out cInStart)
                && ValidateCircle(profileEnd.Profiles[0].Shape, out radiusOutEnd, out cEnd)
                && ValidateCircle(profileEnd.Profiles[0].Holes[0], out radiusInEnd, out cInEnd))
            {
                //center on Start must be the same
                if (!REXGeometry.PointsAreAlmostEqual(cStart, cInStart))
                {
                    return null;
                }
                //center on End must be the same
                if (!REXGeometry.PointsAreAlmostEqual(cEnd, cInEnd))
                {
                    return null;
                }
                REXSectionParamDescription ret = new REXSectionParamDescription();
                ret.SectionType = ESectionType.TUBE;
                // d is the outer diameter and t is the wall thickness, outer radius minus inner
                // radius. For example, radii 50 and 45 give d = 100 and t = 5.
                ret.Dimensions.d = 2 * radiusOutStart;
                ret.DimensionsEnd.d = 2 * radiusOutEnd;
                ret.Dimensions.t = radiusOutStart - radiusInStart;
                ret.DimensionsEnd.t = radiusOutEnd - radiusInEnd;
                // A change in either radius counts as tapering, so a constant outer diameter with
                // a thinner wall at the end is still tapered.
                ret.Tapered = !REXGeometry.IsEqual(radiusOutStart, radiusOutEnd) || !REXGeometry.IsEqual(radiusInStart, radiusInEnd);
                return ret;
            }
            return null;
        }

        public override REXSectionParamDescription GetParametricDescription(REXCompoundSectionProfile profileStart,
            TransformREXxyz transStart)
        {
            if (profileStart.Profiles.Count != 1)
            {
                return null;
            }
            if (profileStart.Profiles[0].Holes.Count != 1)
            {
                return null;
            }

            // Both the outer shape and the hole need at least 6 vertices.
            if (profileStart.Profiles[0].Shape.Points.Count < 6 || profileStart.Profiles[0].Holes[0].Points.Count < 6)
            {
                return null;
            }

            var radiusOut = 0.0;
            var radiusIn = 0.0;
            REXxyz cOut, cIn;
            if (ValidateCircle(profileStart.Profiles[0].Shape, out radiusOut, out cOut)
                && ValidateCircle(profileStart.Profiles[0].Holes[0], out radiusIn, out cIn))
            {
                //center must be the same
                if (!REXGeometry.PointsAreAlmostEqual(cOut, cIn))
                {
                    return null;
                }
                //sizes
                REXSectionParamDescription ret = new REXSectionParamDescription();
                ret.SectionType = ESectionType.TUBE;
                ret.Dimensions.d = 2 * radiusOut;
                // Thickness is the radial gap between the two concentric circles.
                ret.Dimensions.t = radiusOut - radiusIn;
                ret.Tapered = false; //by definition
                return ret;
            }
            return null;
        }

        protected override ESectionType GetSectionType()
        {
            return ESectionType.TUBE;
        }


    }
    #endregion //TUBE


    #region ROUNDH
    /// <summary>
    /// Matches a solid circular section and records its orientation as the angle of its longest
    /// span against Y-.
    /// </summary>
    class REXSectionTypeAnalyzer_ROUNDH : REXSectionTypeAnalyzer
    {
        protected override void SetPatternProfile()
        {
        }

        protected override bool FillSectionDimensions(REXCompoundSectionProfile profile, REXSectionParamDimensions dimensions)
        {
            return true;
        }

        public override bool VectorDrivenAnalysis()
        {
            return false;
        }

        public override REXSectionParamDescription GetParametricDescription(REXCompoundSectionProfile profileStart,
            REXCompoundSectionProfile profileEnd, TransformREXxyz transStart)
        {
            if (profileStart.Profiles.Count != 1 || profileEnd.Profiles.Count != 1)
            {
                return null;
            }
            // Only the outer shape is checked, and holes are not inspected by this analyzer.
            if (profileStart.Profiles[0].Shape.Points.Count < 6 || profileEnd.Profiles[0].Shape.Points.Count < 6)
            {
                return null;
            }
            double radiusStart, radiusEnd;
            REXxyz cStart, cEnd;
            if (ValidateCircle(profileStart.Profiles[0].Shape, out radiusStart, out cStart)
                && ValidateCircle(profileEnd.Profiles[0].Shape, out radiusEnd, out cEnd))
            {
                //height is in direction of Y-
                var dirY = new REXxyz(0, -1);
                var maxStartIndex1 = -1;
                var maxStartIndex2 = -1;
                // The two indices returned with the maximum length name the points whose
                // difference gives that span's direction, which is then measured against Y-.
                var maxStartingLength = REXSectionTypeAnalyzer.GetMaximumLength(profileStart.Profiles[0].Shape.Points, out maxStartIndex1, out maxStartIndex2);
                var maxStartDir = profileStart.Profiles[0].Shape.Points[maxStartIndex2] - profileStart.Profiles[0].Shape.Points[maxStartIndex1];
                var angleStart = REXGeometry.AngleBetween(dirY, maxStartDir);

                var maxEndIndex1 = -1;
                var maxEndIndex2 = -1;
                var maxEndingLength = REXSectionTypeAnalyzer.GetMaximumLength(profileEnd.Profiles[0].Shape.Points, out maxEndIndex1, out maxEndIndex2);
                var maxEndDir = profileEnd.Profiles[0].Shape.Points[maxEndIndex2] - profileEnd.Profiles[0].Shape.Points[maxEndIndex1];
                var angleEnd = REXGeometry.AngleBetween(dirY, maxEndDir);
                // The longest span must match the fitted diameter within IsEqual tolerance, so
                // radius 10 requires a maximum length of 20.
                if (!REXGeometry.IsEqual(maxStartingLength, 2 * radiusStart) || !REXGeometry.IsEqual(maxEndingLength, 2 * radiusEnd))
                {
                    return null;
                }
                // Start and end must share one orientation; differing angles return null.
                if (!REXGeometry.IsEqual(angleStart, angleEnd))
                {
                    return null;
                }

                REXSectionParamDescription ret = new REXSectionParamDescription();
                ret.SectionType = ESectionType.ROUNDH;
                ret.Dimensions.d = 2 * radiusStart;
                ret.DimensionsEnd.d = 2 * radiusEnd;
                ret.Angle = angleStart;
                // Only the radius can make the section tapered, because the angles are already
                // known to be equal.
                ret.Tapered = !REXGeometry.IsEqual(radiusStart, radiusEnd);
                return ret;
            }
            return null;
        }

        public override REXSectionParamDescription GetParametricDescription(REXCompoundSectionProfile profileStart,
            TransformREXxyz transStart)
        {
            if (profileStart.Profiles.Count != 1)
            {
                return null;
            }
            if (profileStart.Profiles[0].Shape.Points.Count < 6)
            {
                return null;
            }
            double radiusStart;
            REXxyz cStart;
            if (ValidateCircle(profileStart.Profiles[0].Shape, out radiusStart, out cStart))
            {
                //height is in direction of Y-
                var dirY = new REXxyz(0, -1);
                var maxStartIndex1 = -1;
                var maxStartIndex2 = -1;
                var maxStartingLength = REXSectionTypeAnalyzer.GetMaximumLength(profileStart.Profiles[0].Shape.Points, out maxStartIndex1, out maxStartIndex2);
                var maxStartDir = profileStart.Profiles[0].Shape.Points[maxStartIndex2] - profileStart.Profiles[0].Shape.Points[maxStartIndex1];
                var angleStart = REXGeometry.AngleBetween(dirY, maxStartDir);

                // Same diameter check as the two-profile overload, applied to one profile.
                if (!REXGeometry.IsEqual(maxStartingLength, 2 * radiusStart))
                {
                    return null;
                }

                REXSectionParamDescription ret = new REXSectionParamDescription();
                ret.SectionType = ESectionType.ROUNDH;
                ret.Dimensions.d = 2 * radiusStart;
                ret.Angle = angleStart;
                ret.Tapered = false;
                return ret;
            }
            return null;
        }

        protected override ESectionType GetSectionType()
        {
            return ESectionType.ROUNDH;
        }


    }
    #endregion //ROUNDH

    #region ROUNDQ
    /// <summary>
    /// Matches a shape in which one vertex is the center of a circle through the remaining
    /// vertices, and reports that circle's radius and its angle to X+.
    /// </summary>
    class REXSectionTypeAnalyzer_ROUNDQ : REXSectionTypeAnalyzer
    {
        protected override void SetPatternProfile()
        {
        }

        protected override bool FillSectionDimensions(REXCompoundSectionProfile profile, REXSectionParamDimensions dimensions)
        {
            return true;
        }

        public override bool VectorDrivenAnalysis()
        {
            return false;
        }

        public override REXSectionParamDescription GetParametricDescription(REXCompoundSectionProfile profileStart, TransformREXxyz transStart)
        {
            var radiusres = 0.0;
            var angleres = 0.0;
            var isRoundHetc = GetRoundH(profileStart, out radiusres, out angleres);
            if (isRoundHetc)
            {
                REXSectionParamDescription ret = new REXSectionParamDescription();
                ret.SectionType = ESectionType.ROUNDQ;
                // Unlike TUBE and ROUNDH, d receives the radius found by GetRoundH, not twice it.
                ret.Dimensions.d = radiusres;
                ret.Angle = angleres;
                ret.Tapered = false;
                return ret;
            }
            return null;
        }

        public override REXSectionParamDescription GetParametricDescription(REXCompoundSectionProfile profileStart, 
            REXCompoundSectionProfile profileEnd, TransformREXxyz transStart)
        {
            var radiusresStart = 0.0;
            var angleresStart = 0.0;
            var isRoundHetcStart = GetRoundH(profileStart, out radiusresStart, out angleresStart);
            var radiusresEnd = 0.0;
            var angleresEnd = 0.0;
            var isRoundHetcEnd = GetRoundH(profileEnd, out radiusresEnd, out angleresEnd);
            // Both ends must match and have equal angles; if either end fails, or the angles
            // differ, the result is null.
            if (isRoundHetcStart && isRoundHetcEnd && REXGeometry.IsEqual(angleresStart, angleresEnd))
            {
                REXSectionParamDescription ret = new REXSectionParamDescription();
                ret.SectionType = ESectionType.ROUNDQ;
                ret.Dimensions.d = radiusresStart;
                // The end size comes from the end profile's own GetRoundH call.
                ret.DimensionsEnd.d= radiusresEnd;
                ret.Angle = angleresStart;
                ret.Tapered = !REXGeometry.IsEqual(radiusresStart, radiusresEnd);
                return ret;
            }
            return null;
        }

        protected bool GetRoundH(REXCompoundSectionProfile profileStart, out double size, out double angle)
        {
            // The out values are zeroed first, so every false return leaves size and angle at 0.
            size = 0.0;
            angle = 0.0;
            if (profileStart.Profiles.Count != 1)
            {
                return false;
            }
            REXSectionShape shp = profileStart.Profiles[0].Shape;
            // At least 4 points are needed so that 3 remain for the circle fit after one vertex is
            // removed.
            if (shp.Points.Count < 4)
            {
                return false;
            }
            int startIndex = -1;
            REXxyz c = null;
            var r = 0.0;
            // Each vertex is tried in turn as the center. The first i whose removal leaves points
            // on a circle centered at point i wins. For points [C, A, B, D] with A, B and D on a
            // circle about C, i = 0 matches.
            for (int i = 0; i < shp.Points.Count; i++)
            {
                // Each attempt works on a fresh copy, so RemoveAt never alters shp.Points.
                List<REXxyz> pts = new List<REXxyz>(shp.Points);
                pts.RemoveAt(i);
                // c and r come from the most recent fit, so after the break they describe the
                // matching circle.
                if (ValidateCircle(pts, out r, out c) && REXGeometry.PointsAreAlmostEqual(c, shp.Points[i]))
                {
                    startIndex = i;
                    break;
                }
            }
            // startIndex staying at -1 means no vertex qualified as a center, so false is
            // returned.
            if (startIndex > -1)
            {
                //angle is between local X+ and real X+
                var dirX = new REXxyz(1, 0, 0);
                // The direction runs from the center to the vertex that GetNextIndex gives after
                // the center vertex, and its angle to X+ becomes the section angle.
                var dir = shp.Points[REXSectionTypeAnalyzer.GetNextIndex(shp.Points.Count, startIndex)] - c;
                var ang = REXGeometry.AngleBetween(dirX, dir);
                angle = ang;
                // size is the radius of the fitted circle.
                size = r;
                return true;
            }
            return false;
        }

        protected override ESectionType GetSectionType()
        {
            // Identifies the section type this analyzer produces.
            return ESectionType.ROUNDQ;
        }


    }
    #endregion //ROUNDQ
}
