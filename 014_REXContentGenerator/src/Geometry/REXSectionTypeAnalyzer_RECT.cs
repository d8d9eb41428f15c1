/*
 * Recognises a plain rectangle: one profile whose four outer edges point right, up, left and down,
 * and no holes, since hole counts must equal the empty pattern's. Its dimensions are only the
 * bounding-box width and height from GetMinMax, so every fitted rectangle is accepted; 0.3 by 0.5
 * gives b 0.3 and h 0.5.
 */
using System.Collections.Generic;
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
    internal class REXSectionTypeAnalyzer_RECT : REXSectionTypeAnalyzer
    {
        protected override void SetPatternProfile()
        {
            _pattern = new REXCompoundSectionProfile();
            REXSectionProfile profile = new REXSectionProfile(new List<REXxyz>() { 
                new REXxyz(1,0,0),
                new REXxyz(0,1,0),
                new REXxyz(-1,0,0),
                new REXxyz(0,-1,0)
            });
            _pattern.Profiles.Add(profile);
        }

        protected override bool FillSectionDimensions(REXCompoundSectionProfile profile, REXSectionParamDimensions dimensions)
        {
            REXxyz v1;
            REXxyz v2;
            profile.GetMinMax(out v1, out v2);
            dimensions.b = v2.x - v1.x;
            dimensions.h = v2.y - v1.y;
            return true;
        }

        protected override ESectionType GetSectionType() 
        {
            return ESectionType.RECT;
        }
    }
}
