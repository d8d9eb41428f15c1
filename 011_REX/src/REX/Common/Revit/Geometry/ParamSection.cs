/*
 * Extends section parameters with two Revit transforms: a section transform for local coordinates
 * and a face transform for face coordinates. The contour is kept in the base class in its REX
 * form. Each read converts it to a Revit XYZArray, and the local and face properties transform
 * that result. Nothing is cached, so changes to the contour or either transform show on the next
 * read. Double-array properties flatten the same results, and the dblConvert methods first turn a
 * transform into its double form.
 */
using REX.Common.Geometry;

using System;

using Autodesk.Revit.DB;

namespace REX.Common.Revit.Geometry
{
    public class ParamSection : REXSectionParams, IDisposable
    {
        private TransformRvt m_transformSect;
        private TransformRvt m_transformFace;

        public ParamSection()
        {
            ClearAll();
        }

        /// <summary>
        /// Copies the angle, contour, dimensions, turned flag and type from the given parameters,
        /// but no transforms. ClearAll then gives this instance its own new section and face
        /// transforms.
        /// </summary>
        public ParamSection(REXSectionParams sectParams)
        {
            this.angle = sectParams.angle;
            this.Contour = sectParams.Contour;
            this.Dimens = sectParams.Dimens;
            this.turned = sectParams.turned;
            this.type = sectParams.type;

            ClearAll();
        }

        public void ClearAll()
        {
            m_transformSect = new TransformRvt();
            m_transformFace = new TransformRvt();
        }

        // convert contour to XYZArray in local sect coords
        public XYZArray rvtContourLocalCoord
        {
            get
            {
                return REXGeometryRvt.TransformManyPt2Local(rvtContour, m_transformSect);
            }
        }

        // convert contour to XYZArray in face coords
        public XYZArray rvtContourFaceCoord
        {
            get
            {
                // Unlike the local form, face coordinates use the global direction of the face
                // transform.
                return REXGeometryRvt.TransformManyPt2Global(rvtContour, m_transformFace);
            }
        }

        public XYZArray rvtContour
        {
            get
            {
                // With no contour set, callers get an empty array instead of null.
                if(Contour != null)
                    return REXGeometryRvt.REXxyzArrayConvert(Contour);
                else
                    return new XYZArray();
            }
            set
            {
                Contour = REXGeometryRvt.REXxyzArrayConvert(value);
            }
        }

        public double[] dblContourLocalCoord
        {
            get
            {
                return REXGeometryRvt.XYZArrayToDoubleArray(REXGeometryRvt.TransformManyPt2Local(rvtContour, m_transformSect));
            }
        }

        public double[] dblContourFaceCoord
        {
            get
            {
                return REXGeometryRvt.XYZArrayToDoubleArray(REXGeometryRvt.TransformManyPt2Global(rvtContour, m_transformFace));
            }
        }

        public double[] dblContour
        {
            get
            {
                if (rvtContour != null)
                    return REXGeometryRvt.XYZArrayToDoubleArray(rvtContour);
                else
                    return null;
            }
            set
            {
                // The flat doubles go through the Revit array form before they are stored as the
                // base REX contour.
                Contour = REXGeometryRvt.REXxyzArrayConvert(REXGeometryRvt.DoubleArrayToXYZArray(value));
            }
        }

        public XYZArray rvtConvertLocalCoord(XYZArray contour)
        {
            return REXGeometryRvt.TransformManyPt2Local(contour, m_transformSect);
        }

        public XYZArray rvtConvertFaceCoord(XYZArray contour)
        {
            return REXGeometryRvt.TransformManyPt2Global(contour, m_transformFace);
        }

        public double[] dblConvertLocalCoord(double[] contour)
        {
            // The transform is converted to its double form on each call, so a new transformSect
            // takes effect on the next call.
            TransformDbl transformDbl = m_transformSect.GetTransformDbl();
            return REXGeometry.TransformManyPt2Local(contour, transformDbl);
        }

        public double[] dblConvertFaceCoord(double[] contour)
        {
            TransformDbl transformDbl = m_transformFace.GetTransformDbl();
            return REXGeometry.TransformManyPt2Global(contour, transformDbl);
        }

        public TransformRvt transformSect
        {
            get
            {
                return m_transformSect;
            }
            set
            {
                m_transformSect = value;
            }
        }

        public TransformRvt transformFace
        {
            get
            {
                return m_transformFace;
            }
            set
            {
                m_transformFace = value;
            }
        }

        /// <summary>
        /// Drops both transforms and clears the base data. Afterwards rvtContour reads as an empty
        /// array because Contour is null.
        /// </summary>
        public void Dispose()
        {
            m_transformSect = null;
            m_transformFace = null;
            base.Clear();
            base.Contour = null;
            base.Dimens = null;
        }
    }
}
