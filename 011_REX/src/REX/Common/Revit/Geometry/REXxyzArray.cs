using System;
using System.Collections.Generic;
using System.Linq;
using REX.Common.Revit.Geometry;
using REX.Common.Geometry;
using Autodesk.Revit.DB;

namespace REX.Common.Revit.Geometry
{
    /// <summary>
    ///  Dynamic wall tab 
    /// </summary>
    internal class REXxyzArray : System.Collections.IEnumerable
    {
        private List<REXxyz> list;

        /// <summary>
        /// Constructor of dynamic wall tab 
        /// </summary>
        public REXxyzArray()
        {
            list = new List<REXxyz>();
        }

        /// <summary>
        /// Append point if it is not already inside the tab
        /// </summary>
        /// <param name="point"></param>
        public void Append(REXxyz point)
        {

            if (!REXxyzArray.ContainsPoint(point, list))
            {
                list.Add(point);
            }
        }

        private static bool ContainsPoint(REXxyz point, List<REXxyz> list)
        {
            double[] pointDouble = point.getDblArray();
            foreach (REXxyz toCheck in list)
            {
                if (REXGeometry.PointsAreAlmostEqual(pointDouble, toCheck.getDblArray())) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Gets array of double [ ]
        /// </summary>
        /// <returns></returns>
        public double[] GetDblArray()
        {
            double[] ar = new double[(list.Count) * 3];
            int i = 0;
            foreach (REXxyz pt in list)
            {
                ar[i] = pt.x;
                i++;
                ar[i] = pt.y;
                i++;
                ar[i] = 0;
                i++;
            }

            return ar;
        }

        /// <summary>
        /// Get number of points in tab
        /// </summary>
        public int Count { get { return list.Count; } }

        /// <summary>
        /// Gets or sets point at defined index in tab
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public REXxyz this[int i]
        {
            get { return list[i]; }
            set { list[i] = value; }
        }

        /// <summary>
        /// Transorms into local space
        /// </summary>
        /// <param name="trans"></param>
        public void Transform2Local(TransformDbl trans)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i] = new REXxyz(REXGeometry.TransformSinglePt2Local(list[i].getDblArray(), trans));
            }
        }
        public System.Collections.IEnumerator GetEnumerator()
        {

            return new REXxyzArrayEnum(this);
        }
    }
    internal class REXxyzArrayEnum : System.Collections.IEnumerator
    {
        private REXxyzArray ar;
        private int index;

        public REXxyzArrayEnum(REXxyzArray array)
        {
            index = -1;
            ar = array;
        }

        public bool MoveNext()
        {
            index++;
            return (index < (ar.Count));
        }

        public object Current
        {
            get { return ar[index]; }
        }

        public void Reset()
        {
            index = -1;
        }

    }
}
