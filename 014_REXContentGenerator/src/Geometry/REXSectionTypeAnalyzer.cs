/*
 * Works out the parametric type of a polygonal cross-section by comparing the unit edge directions
 * of its outer shape and holes with a fixed pattern that each subclass supplies. The base
 * constructor runs SetPatternProfile. FitCompoundProfilePattern then matches every profile against
 * that pattern. It rotates each point list so the first matched edge starts at index 0 and, when
 * asked, moves the points into a frame whose X axis is that edge. GetParametricDescription reads
 * dimensions at fixed point positions through FillSectionDimensions and adds type, taper and
 * angle. The static Repair helpers bring raw shapes into the order the patterns expect: no
 * collinear points, anticlockwise, starting at the lowest, leftmost point.
 */
using System;
using System.Collections.Generic;
using REX.ContentGenerator.Families;
using REX.Common.Geometry;

namespace REX.ContentGenerator.Geometry
{
    abstract class REXSectionTypeAnalyzer
    {
        /// <summary>
        /// Pattern profiles hold unit edge directions, not coordinates. Each pattern point is
        /// compared with BuildVectorShape output, where entry i is the direction from point i to
        /// point i+1.
        /// </summary>
        protected REXCompoundSectionProfile _pattern;
        protected abstract void SetPatternProfile();
        protected abstract bool FillSectionDimensions(REXCompoundSectionProfile profile, REXSectionParamDimensions dimensions);
        protected abstract ESectionType GetSectionType();

        /// <summary>
        /// Runs the subclass override of SetPatternProfile before any subclass constructor body.
        /// _pattern is therefore set once construction ends, and overrides must not rely on state a
        /// subclass constructor would set.
        /// </summary>
        public REXSectionTypeAnalyzer()
        {
            SetPatternProfile();

        }

        public virtual bool VectorDrivenAnalysis() 
        {
            return true;
        }

        /// <summary>
        /// Returns null when FillSectionDimensions rejects the profile; otherwise it returns a
        /// non-tapered description. Angle comes from the X basis of transStart, so transStart must
        /// not be null.
        /// </summary>
        public virtual REXSectionParamDescription GetParametricDescription(REXCompoundSectionProfile profileStart, TransformREXxyz transStart)
        {
            REXSectionParamDescription retVal = new REXSectionParamDescription();
            if (FillSectionDimensions(profileStart, retVal.Dimensions))
            {
                retVal.SectionType = GetSectionType();
                retVal.Tapered = false;
                double angle = REXGeometry.AngleBetweenX(new REXxyz(), transStart.BasisX);
                retVal.Angle = angle;
                
                return retVal;
            }
            return null;
        }

        /// <summary>
        /// Both ends must pass FillSectionDimensions or null is returned. The section counts as
        /// tapered when the start and end dimension sets do not compare equal, and the angle is
        /// read from the start transform only.
        /// </summary>
        public virtual REXSectionParamDescription GetParametricDescription(REXCompoundSectionProfile profileStart, REXCompoundSectionProfile profileEnd, TransformREXxyz transStart)
        {
            REXSectionParamDescription retVal = new REXSectionParamDescription();
            if (FillSectionDimensions(profileStart, retVal.Dimensions) && FillSectionDimensions(profileEnd, retVal.DimensionsEnd))
            {
                retVal.SectionType = GetSectionType();
                if(retVal.Dimensions.CompareTo(retVal.DimensionsEnd) == 0)
                {
                    retVal.Tapered = false;
                }
                else
                {
                    retVal.Tapered = true;
                }
                double angle = REXGeometry.AngleBetweenX(new REXxyz(), transStart.BasisX);
                retVal.Angle = angle;
                
                return retVal;
            }
            return null;
        }

        /// <summary>
        /// Succeeds only when every profile, in order, fits some pattern profile; an empty profile
        /// list returns false because retVal never becomes true. On failure the caller's reference
        /// is reset to the snapshot taken before any reordering or transforming, but trans may
        /// still hold the frame found for an earlier profile.
        /// </summary>
        public virtual bool FitCompoundProfilePattern(ref REXCompoundSectionProfile compoundProfile, bool transform, out TransformREXxyz trans)
        {
            trans = null;
            // Extra or missing profiles fail at once.
            if(compoundProfile.Profiles.Count != _pattern.Profiles.Count)
            {
                return false;
            }

            REXCompoundSectionProfile originalCompoundProfile = new REXCompoundSectionProfile(compoundProfile);

            bool retVal = false;
            for (int i = 0; i < compoundProfile.Profiles.Count ; i++ )
            {
                // Once the first profile has produced trans, later profiles are moved into that
                // same frame before fitting. They are then fitted with transform false, so all
                // profiles share one frame.
                if (!(trans == null) && transform)
                {
                    TransformProfile(compoundProfile.Profiles[i], trans);
                }
                bool pattern_fit = false;
                //switching the pattern
                foreach (REXSectionProfile patternProfile in _pattern.Profiles)
                {
                    REXSectionProfile subprofile = compoundProfile.Profiles[i];
                    TransformREXxyz subTrans = null;
                    
                    // Only a profile fitted while trans is still null may compute the frame.
                    // FitProfilePattern restores subprofile itself when it fails, so writing it
                    // back leaves a non-fitting profile as it was.
                    pattern_fit = FitProfilePattern(ref subprofile, patternProfile,
                        (trans == null) && transform, out subTrans);
                    if (trans == null && pattern_fit)
                    {
                        trans = subTrans;
                    }
                    compoundProfile.Profiles[i] = subprofile;
                    
                    if (pattern_fit)
                    {
                        break;
                    }
                }

                // A single unfitted profile ends the loop with false.
                if (!pattern_fit)
                {
                    retVal = false;
                    break;
                }
                retVal = true;
            }
            
            if (!retVal)
            {
                compoundProfile = originalCompoundProfile;
            }
            return retVal;
        }
        
        //returns true if vector matches, regardless of point index
        protected virtual bool FitProfilePattern(ref REXSectionProfile profile, REXSectionProfile patternProfile,bool transform, out TransformREXxyz trans)
        {
            // Needs equal outer point counts and equal hole counts. It then finds the rotation of
            // the outer edge directions that equals the pattern, reorders the outer points and
            // transforms the whole profile, holes included, by the resulting frame. Each hole is
            // then matched, without further transformation, against any pattern hole with the same
            // point count.
            bool retVal = false;
            // Snapshot handed back through the ref parameter whenever any step fails.
            REXSectionProfile originalProfile = new REXSectionProfile(profile);
            trans = null;
            if (profile.Shape.Points.Count == patternProfile.Shape.Points.Count
                && profile.Holes.Count == patternProfile.Holes.Count)
            {
                int indexStart = -1;
                REXSectionShape vectorShape = BuildVectorShape(profile.Shape);

                if (FindLCS(vectorShape, patternProfile.Shape, transform, out trans, out indexStart))
                {
                    // Edge i runs from point i to point i+1, so rotating the points by indexStart
                    // puts the start of the matched first edge at index 0.
                    ReorderShape(profile.Shape, indexStart);
                    TransformProfile(profile, trans);
                    retVal = true;

                    //fit holes
                    foreach(REXSectionShape hole in profile.Holes)
                    {
                        REXSectionShape vectorHole = BuildVectorShape(hole);
                        bool hole_fitted = false;
                        foreach (REXSectionShape patternHole in patternProfile.Holes)
                        {
                            if (patternHole.Points.Count == hole.Points.Count)
                            {
                                TransformREXxyz ot = null;
                                // Holes are already in the outer shape's frame after
                                // TransformProfile, so their directions must match the pattern as
                                // they are; only their start point is rotated.
                                if (FindLCS(vectorHole, patternHole, false, out ot, out indexStart))
                                {
                                    ReorderShape(hole, indexStart);
                                    hole_fitted = true;
                                    break;
                                }
                            }
                        }
                        if (!hole_fitted)
                        {
                            retVal = false;
                            break;
                        }
                    }
                }
            }

            if (!retVal)
            {
                profile = originalProfile;
            }
            
            return retVal;
        }

        /// <summary>
        /// Tries every cyclic start offset and returns the first whose direction sequence equals
        /// the pattern within PointsAreAlmostEqual; fewer than three edges never match. Each offset
        /// builds a frame with X along edge offset and Y a quarter turn anticlockwise. With
        /// transform set, every edge is expressed in that frame: a rectangle turned 30 degrees,
        /// with edges at 30, 120, 210 and 300 degrees, reads (1,0), (0,1), (-1,0), (0,-1) at offset
        /// 0. The pattern needs at least as many points as vectorShape.
        /// </summary>
        private bool FindLCS(REXSectionShape vectorShape, REXSectionShape patternVectorShape, bool transform, out TransformREXxyz transformObject, out int indexStart)
        {
            transformObject = null;
            indexStart = -1;
            if (vectorShape.Points.Count > 2)
            {
                bool pointsMatch = true;
                for (int offset = 0; offset < vectorShape.Points.Count; offset++)
                {
                    pointsMatch = true;
                    transformObject = new TransformREXxyz();
                    transformObject.BasisX = new REXxyz(vectorShape.Points[offset].x, vectorShape.Points[offset].y);
                    transformObject.BasisY = REXGeometry.RotateXYAntiClockwise(transformObject.BasisX, Math.PI / 2.0);
                    for (int i = offset; i < vectorShape.Points.Count + offset; i++)
                    {
                        // Wraps past the end: with 4 edges and offset 3, i runs 3 to 6 and reads
                        // edges 3, 0, 1, 2 against pattern entries 0 to 3.
                        int cycledIndex = (i >= vectorShape.Points.Count) ? i - vectorShape.Points.Count : i;
                        REXxyz v1 = (transform) ? REXGeometry.TransformVector2Local(vectorShape.Points[cycledIndex], transformObject) : vectorShape.Points[cycledIndex];
                        v1.z = 0.0; //ensure 2D
                        REXxyz v2 = patternVectorShape.Points[i - offset];
                        if (!REXGeometry.PointsAreAlmostEqual(v1, v2))
                        {
                            pointsMatch = false;
                            break;
                        }
                    }
                    if (pointsMatch)
                    {
                        indexStart = offset;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Entry i is the unit vector from point i to the next point, and the last entry closes
        /// back to point 0. For the square (0,0), (2,0), (2,2), (0,2) the result is (1,0), (0,1),
        /// (-1,0), (0,-1).
        /// </summary>
        public static REXSectionShape BuildVectorShape(REXSectionShape shape)
        {
            REXSectionShape retVal = new REXSectionShape();
            for (int i = 0; i < shape.Points.Count; i++)
            {
                int nextIndex = (i == (shape.Points.Count - 1)) ? 0 : (i + 1);
                REXxyz diffVector = shape.Points[nextIndex] - shape.Points[i];
                diffVector = diffVector.GetUnitVector();
                retVal.Points.Add(diffVector);
            }
            return retVal;
        }

        /// <summary>
        /// Makes indexStart the first point, and an index of 0 or below leaves the list unchanged.
        /// For [A, B, C, D] and 2 the result is [C, D, A, B].
        /// </summary>
        public static void ReorderShape(REXSectionShape shape, int indexStart)
        {
            if (indexStart > 0)
            {
                List<REXxyz> newPoints = new List<REXxyz>();
                newPoints.AddRange(shape.Points.GetRange(indexStart,shape.Points.Count- indexStart));
                newPoints.AddRange(shape.Points.GetRange(0, indexStart));
                shape.Points = newPoints;
            }
        }

        /// <summary>
        /// Replaces the point list with a new list holding the points expressed in the local frame
        /// of trans.
        /// </summary>
        public static void TransformShape(REXSectionShape shape, TransformREXxyz trans)
        {
            shape.Points = new List<REXxyz>(REXGeometry.TransformManyPt2Local(shape.Points, trans));
        }

        public static void TransformProfile(REXSectionProfile profile, TransformREXxyz trans)
        {
            TransformShape(profile.Shape, trans);
            foreach(REXSectionShape hole in profile.Holes)
            {
                TransformShape(hole, trans);
            }
        }

        public static void TransformCompoundProfile(REXCompoundSectionProfile compoundProfile, TransformREXxyz trans)
        {
            foreach (REXSectionProfile profile in compoundProfile.Profiles)
            {
                TransformProfile(profile, trans);
            }
        }

        /// <summary>
        /// pt1 and pt2 are the last two kept points. When IsPointOnLine(pt1, next, pt2) holds, pt2
        /// is replaced by next and pt1 stays as the anchor, so a run of collinear points collapses
        /// to its two ends. The two tests after the loop handle the closing edge, first for the
        /// last point and then for point 0; three or fewer points are left alone. Example: (0,0),
        /// (1,0), (2,0), (2,1), (0,1) becomes (0,0), (2,0), (2,1), (0,1).
        /// </summary>
        public static void RepairShapeLines(REXSectionShape shape)
        {
            if(shape.Points.Count > 3)
            {
                List<REXxyz> newPoints = new List<REXxyz>();

                REXxyz pt1 = shape.Points[0];
                REXxyz pt2 = shape.Points[1];
                newPoints.Add(pt1);
                newPoints.Add(pt2);
                for(int i = 2; i < shape.Points.Count; i++)
                {
                    REXxyz next = shape.Points[i];
                    if(REXGeometry.IsPointOnLine(pt1,next, pt2))
                    {
                        newPoints.Remove(pt2);
                        newPoints.Add(next);
                        pt2 = next;
                    }
                    else
                    {
                        newPoints.Add(next);
                        pt1 = pt2;
                        pt2 = next;
                    }
                }

                //last line test
                if (REXGeometry.IsPointOnLine(newPoints[newPoints.Count - 2], newPoints[0], newPoints[newPoints.Count - 1]))
                {
                    newPoints.RemoveAt(newPoints.Count - 1);
                }

                if (REXGeometry.IsPointOnLine(newPoints[newPoints.Count - 1], newPoints[1], newPoints[0]))
                {
                    newPoints.RemoveAt(0);
                }

                shape.Points = newPoints;
            }
        }

        /// <summary>
        /// Reverses the list in place when it is clockwise, so outer shapes and holes alike turn
        /// anticlockwise, as every pattern here does.
        /// </summary>
        public static void RepairShapeCounterClockWise(REXSectionShape shape)
        {
            if(REXGeometry.IsClockwiseOrientation(shape.Points))
            {
                shape.Points.Reverse();
            }
        }

        /// <summary>
        /// Starts the list at the point with the lowest y, with ties within IsEqual going to the
        /// smaller x. For (2,0), (2,2), (0,2), (0,0) the start is index 3, giving (0,0), (2,0),
        /// (2,2), (0,2); empty lists are left alone.
        /// </summary>
        public static void RepairShapeDue2BoundingBox(REXSectionShape shape)
        {
            if(shape.Points.Count > 0)
            {
                REXxyz pt = shape.Points[0];
                int index = 0;
                for(int i = 1; i< shape.Points.Count; i++)
                {
                    if(REXGeometry.IsEqual(shape.Points[i].y,pt.y))
                    {
                        if(shape.Points[i].x <pt.x)
                        {
                            index = i;
                            pt = shape.Points[i];
                        }
                    }
                    else if(shape.Points[i].y <pt.y)
                    {
                        index = i;
                        pt = shape.Points[i];
                    }
                }
                ReorderShape(shape, index);
            }
        }

        /// <summary>
        /// This function fixes the shape points (removes those who are idle in a line), makes points
        /// counter-clockwise and reorders them to start at the lowest, leftmost point.
        /// </summary>
        public static void RepairCompoundSectionProfile(REXCompoundSectionProfile compoundProfile)
        {
            foreach (REXSectionProfile profile in compoundProfile.Profiles)
            {
                RepairSectionProfile(profile);
            }
        }

        /// <summary>
        /// Collinear points are removed first so point counts can equal the pattern counts.
        /// Orientation is fixed before the start point is chosen, because reversing moves indices.
        /// An anticlockwise rectangle started at its lower-left corner has (1,0) as its first edge,
        /// as the patterns do.
        /// </summary>
        public static void RepairSectionProfile(REXSectionProfile profile)
        {
            RepairShapeLines(profile.Shape);
            RepairShapeCounterClockWise(profile.Shape);
            RepairShapeDue2BoundingBox(profile.Shape);
            foreach(REXSectionShape hole in profile.Holes)
            {
                RepairShapeLines(hole);
                RepairShapeCounterClockWise(hole);
                RepairShapeDue2BoundingBox(hole);
            }
        }

        /// <summary>
        /// returns false if the points do not form a circle
        /// </summary>
        public static bool ValidateCircle (List<REXxyz> Points, out double radius, out REXxyz center)
        {
            // Fits a circle through the points at indices 0, n/3 and 2n/3 (for 6 points: 0, 2 and
            // 4). Every point's squared distance from the centre must then equal the squared
            // radius within IsEqual. Fewer than three points, or a failed CalculateCircle2D,
            // return false.
            radius = 0.0;
            center = null;
            if(Points.Count > 2)
            {
                //take 3 points and find center (radius)
                int increment = Points.Count / 3;
                if(REXGeometry.CalculateCircle2D(Points[0], Points[increment], Points[2 * increment], out center, out radius))
                {
                    foreach(REXxyz pt in Points)
                    {
                        double r = Math.Pow(pt.x - center.x, 2.0) + Math.Pow(pt.y - center.y, 2.0);
                        double rad = radius;
                        if(!REXGeometry.IsEqual(rad *rad, r))
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        public static bool ValidateCircle(REXSectionShape profile, out double radius, out REXxyz center)
        {
            return ValidateCircle(profile.Points,out radius,out center);
        }

        /// <summary>
        /// Finds the longest edge of the closed polygon, the closing edge included, and a strict
        /// comparison keeps the first of equal edges. Indices stay -1 for an empty list or all
        /// zero-length edges. For (0,0), (3,0), (3,1) the edges are 3, 1 and about 3.16, so it
        /// returns 3.16 with startIndex 2 and endIndex 0.
        /// </summary>
        public static double GetMaximumLength(List<REXxyz> points, out int startIndex, out int endIndex)
        {
            double retVal = 0.0;
            startIndex = -1;
            endIndex = -1;
            for (int i = 0; i < points.Count; i++)
            {
                int nextIndex = (i == (points.Count - 1)) ? 0 : (i + 1);
                double dist = REXGeometry.GetDistance(points[i], points[nextIndex]);
                if (dist > retVal)
                {
                    startIndex = i;
                    endIndex = nextIndex;
                    retVal = dist;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Cyclic successor: GetNextIndex(4, 3) is 0.
        /// </summary>
        public static int GetNextIndex(int count, int index)
        {
            if(index +1 < count)
            {
                return index +1;
            }
            return 0;
        }

        /// <summary>
        /// Cyclic predecessor: GetPreviousIndex(4, 0) is 3.
        /// </summary>
        public static int GetPreviousIndex(int count, int index)
        {
            if (index == 0)
            {
                return count-1;
            }
            return index-1;
        }
    }
}
