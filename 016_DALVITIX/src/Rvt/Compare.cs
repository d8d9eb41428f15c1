/*
 * Equality comparers for hash sets and dictionaries. Revit points match within a distance of 1e-8,
 * elements match by ElementId, and section-mapping keys match on all three of their fields.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace Rvt
{
    public class myXYZComparer : IEqualityComparer<XYZ>
    {
        public bool Equals(XYZ left, XYZ right)
        {
            return left.DistanceTo(right) < 1e-8;
        }
        public int GetHashCode(XYZ key)
        {
            // Equality uses a distance tolerance, so any coordinate-based hash could
            // separate points that compare equal; a constant hash keeps it consistent.
            return 0;
        }
    }

    public class MyElementComparer : IEqualityComparer<Element>
    {
        public bool Equals(Element left, Element right)
        {
            return left.Id.Equals(right.Id);
        }
        public int GetHashCode(Element type)
        {
          int hashValue = type.Id.GetHashCode();

          return hashValue;
        }
    }

    public class mySMKComparer : IEqualityComparer<DALVITIX.G2R.SectionMappingKey>
    {
        public bool Equals(DALVITIX.G2R.SectionMappingKey left, DALVITIX.G2R.SectionMappingKey right)
        {
          return left.GenSectionKey.Equals(right.GenSectionKey) && left.type.Equals(right.type) && left.bDiffFamily.Equals(right.bDiffFamily);
        }

        public int GetHashCode(DALVITIX.G2R.SectionMappingKey key)
        {
          // The hash uses only the fields that Equals compares, so equal keys always hash alike.
          // For example, section key 5 and type value 2 give 7 when bDiffFamily is true and 3 when
          // it is false.
          return key.GenSectionKey + (int)key.type * (key.bDiffFamily ? 1:-1);
        }
    }
}
