using System;
using System.Collections.Generic;
using System.Linq;
using REX.Common.Geometry;

namespace REX.Common.Geometry
{
    /// <summary>
    /// A geometric edge
    /// </summary>
    class REXGeomEdge
    {
        private REXxyz m_Start;
        public REXxyz Start
        {
            get { return m_Start; }
            set { m_Start = value; }
        }

        private REXxyz m_End;
        public REXxyz End
        {
            get { return m_End; }
            set { m_End = value; }
        }

        private List<REXxyz> m_InternalPoints;
        public List<REXxyz> InternalPoints
        {
            get { return m_InternalPoints; }
            set { m_InternalPoints = value; }
        }

        public REXGeomEdge() 
        {
            InternalPoints = new List<REXxyz>();

            Start = new REXxyz();
            End = new REXxyz();
        }

        public REXGeomEdge(REXxyz in_start, REXxyz in_end)
        {
            Start = in_start;
            End = in_end;

            InternalPoints = new List<REXxyz>();
        }

        /// <summary>
        /// Add a point to the edge internal points collections
        /// </summary>
        /// <param name="in_pt">point to be added</param>
        /// <returns>is added or not</returns>
        public bool AddInternalPt(REXxyz in_pt)
        {
            // don't add the points if it already exist
            if (ContainsPoint(in_pt, InternalPoints))
            {
                return false;
            }

            InternalPoints.Add(in_pt);
            return true;
        }

        /// <summary>
        /// Sort the internal points beginning by the start edge point
        /// </summary>
        public void SortInternalPoints()
        {
            // get the vector from the start to the end    
            double dx = this.End.x - this.Start.x;
            double dy = this.End.y - this.Start.y;

            // straight line with x
            if (Math.Abs(dx) > REXGeometry.EpsilonLength)
            {
                // normal x
                if (dx > 0)
                {
                    // Beginning of the collection is the edge start point, 
                    // the end is the edge end point
                    InternalPoints.Sort(CompareLinePoints);
                }
                // negative x
                else
                {
                    // Beginning of the collection is the edge start point, 
                    // the end is the edge end point
                    InternalPoints.Sort(CompareLinePoints2);
                }
            }
            // straight line with y
            else
            {
                // normal y
                if (dy > 0)
                {
                    // Beginning of the collection is the edge start point, 
                    // the end is the edge end point
                    InternalPoints.Sort(CompareLinePoints);
                }
                // negative y
                else
                {
                    // Beginning of the collection is the edge start point, 
                    // the end is the edge end point
                    InternalPoints.Sort(CompareLinePoints2);
                }
            }
        }

        /// <summary>
        /// Does this edge contain a specific internal point?
        /// </summary>
        /// <param name="in_pt">point to search for</param>
        /// <returns>does this edge contain a specific internal point or not</returns>
        public bool ContainsInternalPoint(REXxyz in_pt)
        {
            return ContainsPoint(in_pt, InternalPoints);
        }

        /// <summary>
        /// Get the index of the specifical internal point in the points collection
        /// </summary>
        /// <param name="in_pt">point to find the index of</param>
        /// <returns>the index or -1 if not found</returns>
        public int GetIndexOfInternalPt(REXxyz in_pt)
        {
            int index = 0;
            foreach (REXxyz pt in InternalPoints)
            {
                if (REXGeometry.PointsAreAlmostEqual(pt.getDblArray(), in_pt.getDblArray()))
                {
                    return index;
                }
                index++;
            }

            return -1;
        }

        /// <summary>
        /// Is a specifical point the end of this edge?
        /// </summary>
        /// <param name="in_pt">the point</param>
        /// <returns>is the specifical point the end of this edge or not</returns>
        public bool IsEndPoint(REXxyz in_pt)
        {
            if (REXGeometry.PointsAreAlmostEqual(End.getDblArray(), in_pt.getDblArray()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Is a specifical point the start of this edge?
        /// </summary>
        /// <param name="in_pt">the point</param>
        /// <returns>is a specifical point the start of this edge or not</returns>
        public bool IsStartPoint(REXxyz in_pt)
        {
            if (REXGeometry.PointsAreAlmostEqual(Start.getDblArray(), in_pt.getDblArray()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Is a specifical point on this edge?
        /// </summary>
        /// <param name="pt">the point</param>
        /// <returns>Is a specifical point on this edge or not</returns>
        public bool IsPointOnEdge(REXxyz pt)
        {
            if (REXGeometry.IsPointOnLine(Start.getDblArray(), End.getDblArray(), pt.getDblArray()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get the vector of this edge
        /// </summary>
        /// <returns>vector</returns>
        public REXxyz GetVector()
        {
            REXxyz vector = new REXxyz(End.x - Start.x, End.y - Start.y);

            return vector;
        }

        /// <summary>
        /// Get the unit vector of this edge
        /// </summary>
        /// <returns>unit vector</returns>
        public REXxyz GetUnitVector()
        {
            REXxyz vector = new REXxyz(End.x - Start.x, End.y - Start.y);

            double[] result = REXGeometry.GetUnitVector(vector.getDblArray());

            return new REXxyz(result[0], result[1]);
        }

        /// <summary>
        /// Is input edge have the same unit vector as this edge?
        /// </summary>
        /// <param name="in_ed">another edge to compare</param>
        /// <returns>is input edge have the same unit vector as this edge or not</returns>
        public bool IsSameUnitVector(REXGeomEdge in_ed)
        {
            REXxyz UnitVector1 = GetUnitVector();
            REXxyz UnitVector2 = in_ed.GetUnitVector();

            if (REXGeometry.PointsAreAlmostEqual(UnitVector1.getDblArray(), UnitVector2.getDblArray()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Is a line that in input cross this edge?
        /// </summary>
        /// <param name="argPt1">first point of the line</param>
        /// <param name="argPt2">second point of the line</param>
        /// <param name="CrossPoint">the point that the line cross this edge</param>
        /// <returns>is a line that in input cross this edge or not</returns>
        public bool IsLineCrossingMe(REXxyz argPt1, REXxyz argPt2, out REXxyz CrossPoint)
        {
            bool result;
            double[] dblResult = new double[3];

            result = REXGeometry.IsIntersectionLine3D(Start.getDblArray(), End.getDblArray(), argPt1.getDblArray(), argPt2.getDblArray(), true, out dblResult);

            if (result)
            {
                CrossPoint = new REXxyz(dblResult[0], dblResult[1]);
            }
            else
            {
                CrossPoint = new REXxyz();
            }
            return result;
        }

        /// <summary>
        /// Is a line that in input cross this edge?
        /// </summary>
        /// <param name="in_ed">any edge</param>
        /// <param name="CrossPoint">the point that the line cross this edge</param>
        /// <returns>is a line that in input cross this edge or not</returns>
        public bool IsLineCrossingMe(REXGeomEdge in_ed, out REXxyz CrossPoint)
        {
            return IsLineCrossingMe(in_ed.Start, in_ed.End, out CrossPoint);
        }

        /// <summary>
        /// Is a line that cross the end of this edge only?
        /// </summary>
        /// <param name="argPt1">first point of the line</param>
        /// <param name="argPt2">second point of the line</param>
        /// <returns>is a line that cross the end of this edge only or not</returns>
        public bool IsLineCrossThroughMe(REXxyz argPt1, REXxyz argPt2)
        {
            // This line shouldn't be on the edge...
            if (IsPointOnEdge(argPt1))
            {
                return false;
            }

            if (IsPointOnEdge(argPt2))
            {
                return false;
            }

            bool result;
            double[] dblResult = new double[3];

            // reverse the edge
            result = REXGeometry.IsIntersectionLine3D(End.getDblArray(), Start.getDblArray(), argPt1.getDblArray(), argPt2.getDblArray(), true, out dblResult);

            if (result)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Is a line that cross the end of this edge only?
        /// </summary>
        /// <param name="in_ed">any edge</param>
        /// <returns>a line that cross the end of this edge only or not</returns>
        public bool IsLineCrossThroughMe(REXGeomEdge in_ed)
        {
            return IsLineCrossThroughMe(in_ed.Start, in_ed.End);
        }

        /// <summary>
        /// Get the edge center
        /// </summary>
        /// <returns>the edge center</returns>
        public REXxyz GetCenter()
        {
            REXxyz result = new REXxyz((Start.x + End.x) / 2, (Start.y + End.y) / 2);

            return result;
        }

        /// <summary>
        /// Get point on the edge according to the points distance measure of meters
        /// </summary>
        /// <param name="in_dx">distance in meters</param>
        /// <param name="in_start">true-start point, otherwise-end point</param>
        public REXxyz GetIntPoint(double in_dx, bool in_start)
        {
            REXxyz vector = new REXxyz(End.x - Start.x, End.y - Start.y);

            double[] UnitVector = REXGeometry.GetUnitVector(vector.getDblArray());

            vector.x = UnitVector[0] * in_dx;
            vector.y = UnitVector[1] * in_dx;

            if (in_start)
            {
                vector.x += Start.x;
                vector.y += Start.y;
            }
            else
            {
                vector.x = End.x - vector.x;
                vector.y = End.y - vector.y;
            }

            return vector;
        }

        public REXxyz GetIntPoint(double in_dx, REXxyz pt)
        {
            REXxyz vector = new REXxyz(End.x - Start.x, End.y - Start.y);

            double[] unitvector = REXGeometry.GetUnitVector(vector.getDblArray());

            vector.x = unitvector[0] * in_dx;
            vector.y = unitvector[1] * in_dx;

            vector.x = vector.x + pt.x;
            vector.y = vector.y + pt.y;

            return vector;
        }

        /// <summary>
        /// Does a point exist in a collection?
        /// </summary>
        /// <param name="in_pt">the point</param>
        /// <param name="in_list">the collection</param>
        /// <returns>does a point exist in a collection or not</returns>
        public static bool ContainsPoint(REXxyz in_pt, List<REXxyz> in_list)
        {
            foreach (REXxyz pt in in_list)
            {
                if (REXGeometry.PointsAreAlmostEqual(pt.getDblArray(), in_pt.getDblArray()))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Does in_pt exist in in_list as the last point in the collection?
        /// </summary>
        /// <param name="in_pt">the point</param>
        /// <param name="in_list">the collection</param>
        /// <returns>does in_pt exist in in_list as the last point in the collection or not</returns>
        public static bool ContainLastPoint(REXxyz in_pt, List<REXxyz> in_list)
        {
            // an empty list
            if (in_list.Count <= 0)
            {
                return false;
            }

            REXxyz LastPt = in_list[in_list.Count - 1];

            if (REXGeometry.PointsAreAlmostEqual(LastPt.getDblArray(), in_pt.getDblArray()))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This method is an replace method to CompareTo()
        /// </summary>
        /// <param name="arg1">point 1</param>
        /// <param name="arg2">point 2</param>
        /// <returns>sort them</returns>
        private static int CompareLinePoints(REXxyz arg1, REXxyz arg2)
        {
            // points have the same x
            if (Math.Abs(arg1.x - arg2.x) < REXGeometry.EpsilonLength)
            {
                return arg1.y.CompareTo(arg2.y);
            }

            // points don't have the same x
            return arg1.x.CompareTo(arg2.x);
        }

        /// <summary>
        /// This method is an replace method to CompareTo()
        /// </summary>
        /// <param name="arg1">point 1</param>
        /// <param name="arg2">point 2</param>
        /// <returns>sort them in reverse order of CompareLinePoints</returns>
        private static int CompareLinePoints2(REXxyz arg1, REXxyz arg2)
        {
            // points have the same x
            if (Math.Abs(arg1.x - arg2.x) < REXGeometry.EpsilonLength)
            {
                return -arg1.y.CompareTo(arg2.y);
            }

            // points don't have the same x
            return -arg1.x.CompareTo(arg2.x);
        }
    }
}
