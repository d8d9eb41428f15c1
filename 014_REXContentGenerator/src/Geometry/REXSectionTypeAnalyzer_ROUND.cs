/*
 * Recognises a solid round section, possibly tapered, by testing outlines with ValidateCircle
 * instead of matching a direction pattern. The pattern and dimension hooks do nothing, and
 * VectorDrivenAnalysis returns false. Each GetParametricDescription overload rejects anything but
 * a single hole-free outline with at least six vertices, and returns null when the shape is not
 * accepted.
 */
using System;


using REX.ContentGenerator.Families;
using REX.Common.Geometry;



namespace REX.ContentGenerator.Geometry
{
    internal class REXSectionTypeAnalyzer_ROUND : REXSectionTypeAnalyzer
    {
        protected override void SetPatternProfile()
        {
        }

        protected override bool FillSectionDimensions
            (REXCompoundSectionProfile profile, REXSectionParamDimensions dimensions)
        {
            return true;
        }

        public override bool VectorDrivenAnalysis()
        {
            return false;
        }

        public override REXSectionParamDescription GetParametricDescription
            (REXCompoundSectionProfile profileStart, REXCompoundSectionProfile profileEnd, TransformREXxyz transStart)
        {
            if (profileStart.Profiles.Count != 1 || profileEnd.Profiles.Count != 1)
                return null;

            if (profileStart.Profiles[0].Holes.Count > 0 || profileEnd.Profiles[0].Holes.Count > 0)
                return null;

            if (profileStart.Profiles[0].Shape.Points.Count < 6 || profileEnd.Profiles[0].Shape.Points.Count < 6)
                return null;

            double d1, d2;
            REXxyz c;

            // The && skips the end outline when the start outline fails. d1 and d2 are doubled
            // into the two d values, and the section counts as tapered only when IsEqual finds d1
            // and d2 different.
            if (ValidateCircle(profileStart.Profiles[0].Shape, out d1, out c) && ValidateCircle(profileEnd.Profiles[0].Shape, out d2, out c))
            {
                // The nested initializers set d on the Dimensions and DimensionsEnd objects that
                // already exist after construction; they do not create new ones.
                return new REXSectionParamDescription()
                {
                    SectionType = ESectionType.ROUND,
                    Dimensions = { d = d1 * 2 },
                    DimensionsEnd = { d = d2 * 2 },
                    Tapered = !REXGeometry.IsEqual(d1, d2)
                };
            }

            return null;
        }

        public override REXSectionParamDescription GetParametricDescription
            (REXCompoundSectionProfile profileStart, TransformREXxyz transStart)
        {
            if (profileStart.Profiles.Count != 1)
                return null;

            if (profileStart.Profiles[0].Holes.Count > 0)
                return null;

            if (profileStart.Profiles[0].Shape.Points.Count < 6)
                return null;

            double d;
            REXxyz c;

            // With a single outline there is no end shape, so Tapered is fixed to false and only
            // Dimensions is filled.
            if (ValidateCircle(profileStart.Profiles[0].Shape, out d, out c))
            {
                return new REXSectionParamDescription()
                {
                    SectionType = ESectionType.ROUND,
                    Dimensions = { d = d * 2 },
                    Tapered = false
                };
            }

            return null;
        }

        protected override ESectionType GetSectionType()
        {
            return ESectionType.ROUND;
        }
    }
}
