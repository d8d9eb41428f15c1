/*
 * Collects the curves and solid faces of a Revit element's geometry and classifies its driving
 * curve as an arc, a line, another kind or none. The full GetGeomElement walks a GeometryElement
 * and appends curves and face arrays to lists the caller owns. It can also descend into instance
 * symbol geometry, and it falls back to the element's location curve when no curve was found; the
 * two shorter overloads only supply defaults. GetOriginalGeomElement uses it for the faces of the
 * original geometry, then takes curves from the current geometry with the same fallback. All curve
 * readers share one classification: the first arc gives IS_ARC, a line gives IS_LINE only until an
 * arc is seen, any other curve resets the type to NULL, and more than 50 list entries give
 * IS_OTHER.
 */
using Autodesk.Revit.DB;
using REX.Common.Geometry;
using System.Collections.Generic;
using Autodesk.Revit.DB.Structure;

namespace REX.Common.Revit.Geometry
{
    public partial class REXElement
    {
        /// <summary>
        /// Извлечение положения кривой исходя из объекта и опций
        /// </summary>
        /// <param name="geoElement"></param>
        /// <param name="curves"></param>
        /// <param name="faces"></param>
        /// <returns></returns>
        protected REXCurveType GetGeomElement(GeometryElement geoElement, List<Curve> curves, List<Face[]> faces, bool analyzeInstance, bool getCurvesFromLocationIfNotInGeom)
        {
            // Locals receive the transform and local-coordinate flag, which this overload
            // discards.
            bool localCoord = false;
            TransformRvt transform = null;
            return GetGeomElement(geoElement, curves, faces, ref transform, ref localCoord, analyzeInstance, getCurvesFromLocationIfNotInGeom);
        }
        /// <summary>
        /// Извлечение положения кривой исходя из объекта и опций
        /// </summary>
        /// <param name="geoElement"></param>
        /// <param name="curves"></param>
        /// <param name="faces"></param>
        /// <returns></returns>
        protected REXCurveType GetGeomElement(GeometryElement geoElement, List<Curve> curves, List<Face[]> faces, ref TransformRvt transform, ref bool localCoord, bool analyzeInstance)
        {
            // Passes true so that an element without curves in its geometry still gets its
            // location curve.
            return GetGeomElement(geoElement, curves, faces, ref transform, ref localCoord, analyzeInstance, true /* getCurvesFromLocationIfNotInGeom*/);
        }
        /// <summary>
        /// Извлечение положения кривой исходя из объекта и опций
        /// </summary>
        /// <param name="geoElement"></param>
        /// <param name="curves"></param>
        /// <param name="faces"></param>
        /// <returns></returns>
        protected REXCurveType GetGeomElement(GeometryElement geoElement, List<Curve> curves, List<Face[]> faces, ref TransformRvt transform, ref bool localCoord, bool analyzeInstance, bool getCurvesFromLocationIfNotInGeom)
        {
            // localCoord is reset here and becomes true only when instance symbol geometry yields
            // a face array; isCurve marks that an arc or a non-arc, non-line curve has been seen,
            // which fixes the type against later lines.
            localCoord = false;
            bool isCurve = false;
            Transform trans = null;
            REXCurveType returnValue = REXCurveType.NULL;
            // curves and faces are only appended to, never cleared, so entries the caller passed
            // in stay and count toward the 50-curve limit below.
            foreach (GeometryObject geomObj in geoElement)
            {
                Arc Arc = geomObj as Arc;
                if (null != Arc)
                {
                    curves.Add(Arc as Curve);
                    // The first arc sets IS_ARC and locks it, so a later line cannot replace it.
                    if (!isCurve)
                    {
                        returnValue = REXCurveType.IS_ARC;
                        isCurve = true;
                    }
                }
                Line Line = geomObj as Line;
                if (null != Line)
                {
                    curves.Add(Line as Curve);
                    // A line does not set isCurve, so a later arc still changes the type: Line
                    // then Arc ends as IS_ARC, and Arc then Line also ends as IS_ARC.
                    if (!isCurve)
                    {
                        returnValue = REXCurveType.IS_LINE;
                    }
                }
                Curve curve = geomObj as Curve;
                // Arcs and lines are also Curves, hence the exclusions; any other curve kind
                // resets the type to NULL and sets isCurve, so later lines and arcs keep it NULL,
                // e.g. Line, spline, Arc gives IS_LINE, then NULL, then stays NULL.
                if (null != curve && null == Arc && null == Line)
                {
                    curves.Add(curve);
                    returnValue = REXCurveType.NULL;
                    isCurve = true;
                }
                Solid Solid = geomObj as Solid;
                // Only solids with nonzero volume and at least one face and edge contribute; their
                // faces are copied out of the FaceArray into a plain array, one array per solid.
                if (null != Solid && 0.0 != Solid.Volume && 0 != Solid.Faces.Size && 0 != Solid.Edges.Size)
                {
                    FaceArray fArrTmp = Solid.Faces;
                    Face[] temp = new Face[fArrTmp.Size];
                    for (int i = 0; i < fArrTmp.Size; i++)
                    {
                        temp[i] = fArrTmp[i];
                    }
                    if (temp.Length != 0)
                        faces.Add(temp);
                }
                GeometryInstance instance = geomObj as GeometryInstance;
                // With analyzeInstance, solids in the instance's symbol geometry are taken as
                // well; curves inside the instance are not collected.
                if (null != instance && analyzeInstance)
                {
                    foreach (GeometryObject geomObj2 in instance.SymbolGeometry)
                    {
                        Solid = geomObj2 as Solid;
                        if (null != Solid && 0.0 != Solid.Volume && 0 != Solid.Faces.Size && 0 != Solid.Edges.Size)
                        {
                            FaceArray fArrTmp = Solid.Faces;
                            Face[] temp = new Face[fArrTmp.Size];
                            for (int i = 0; i < fArrTmp.Size; i++)
                            {
                                temp[i] = fArrTmp[i];
                            }
                            if (temp.Length != 0)
                            {
                                faces.Add(temp);
                                // Symbol geometry is in the symbol's own coordinates, which this
                                // flag signals together with the instance transform taken below.
                                localCoord = true;
                            }
                        }
                    }
                    // Taken even when no solid was found inside; with several instances the last
                    // one's transform wins.
                    trans = instance.Transform;
                }
            }
            // trans is still null here when the geometry held no instance or analyzeInstance was
            // false.
            transform = ConvertTransformRvt(trans);
            if (curves.Count == 0 && getCurvesFromLocationIfNotInGeom)
            {
                // The fallback reads the location of m_familyInst, not geoElement, and its result
                // replaces the type gathered so far.
                returnValue = GetDrivingCurveLocationBased(m_familyInst, curves);
            }
            if (curves.Count > 50)
            {
                // More than 50 entries, including any the caller supplied, mark the shape IS_OTHER
                // whatever the curve kinds.
                returnValue = REXCurveType.IS_OTHER;
            }
            // A NULL type with faces becomes IS_OTHER, so a solid-only element, or a spline
            // together with a solid, reports IS_OTHER rather than NULL.
            return (returnValue == REXCurveType.NULL && faces.Count != 0) ? REXCurveType.IS_OTHER : returnValue;
        }
        /// <summary>
        /// Извлечение положения кривой исходя из объекта и опций
        /// </summary>
        /// <param name="geoElement"></param>
        /// <param name="geoElementOrig"></param>
        /// <returns></returns>
        protected REXCurveType GetOriginalGeomElement(GeometryElement geoElement, GeometryElement geoElementOrig, List<Curve> curves, List<Face[]> faces, ref TransformRvt transform, ref bool localCoord, bool analyzeInstance)
        {
            // Runs on the original geometry with instance analysis on and no location fallback,
            // only for its faces; its curves are removed next and its transform and flag are
            // overwritten.
            GetGeomElement(geoElementOrig, curves, faces, ref transform, ref localCoord, true, false);
            // Clear empties the whole list, including entries the caller put there before the
            // call.
            curves.Clear();
            // The instance's own transform replaces the one found above and localCoord is forced
            // true; the cast requires m_familyInst to be a FamilyInstance.
            transform = ConvertTransformRvt(((FamilyInstance)m_familyInst).GetTransform());
            localCoord = true;
            // Curves come only from the top level of geoElement, and the location curve is used
            // when none is found there.
            REXCurveType typeCurveObj = GetDrivingCurveGeometryBased(geoElement, curves);
            return curves.Count == 0 ? GetDrivingCurveLocationBased(m_familyInst, curves) : typeCurveObj;
        }
        /// <summary>
        /// Извлечение положения кривой исходя из объекта
        /// </summary>
        /// <param name="model"></param>
        /// <param name="curves"></param>
        /// <returns></returns>
        protected virtual REXCurveType GetDrivingCurveAnalyticalModelBased(AnalyticalModel model, List<Curve> curves)
        {
            bool isCurve = false;
            REXCurveType curveType = REXCurveType.NULL;
            // A null model leaves the list untouched and returns NULL.
            if (model != null)
            {
                Curve curve = model.GetCurve();
                if (curve != null)
                {
                    // The model gives a single curve, so isCurve never changes the outcome: an Arc
                    // gives IS_ARC, a Line gives IS_LINE, and any other curve gives NULL.
                    Arc Arc = curve as Arc;
                    if (null != Arc)
                    {
                        curves.Add(Arc as Curve);
                        if (!isCurve)
                        {
                            curveType = REXCurveType.IS_ARC;
                            isCurve = true;
                        }
                    }
                    Line Line = curve as Line;
                    if (null != Line)
                    {
                        curves.Add(Line as Curve);
                        if (!isCurve)
                        {
                            curveType = REXCurveType.IS_LINE;
                        }
                    }
                    Curve curve2 = curve;
                    if (null != curve2 && null == Arc && null == Line)
                    {
                        curves.Add(curve2);
                        curveType = REXCurveType.NULL;
                        isCurve = true;
                    }
                }
                // The count includes entries already in the caller's list, so a long list yields
                // IS_OTHER even when only one curve was added.
                if (curves.Count > 50)
                {
                    curveType = REXCurveType.IS_OTHER;
                }
                return curveType;
            }
            return REXCurveType.NULL;
        }
        /// <summary>
        /// Извлечение положения кривой исходя из объекта
        /// </summary>
        /// <param name="revitElement"></param>
        /// <param name="curves"></param>
        /// <returns></returns>
        protected virtual REXCurveType GetDrivingCurveLocationBased(Element revitElement, List<Curve> curves)
        {
            bool isCurve = false;
            REXCurveType typeCurveObj = REXCurveType.NULL;
            // Elements whose location is a point or absent add nothing and return NULL, unless the
            // list already holds more than 50 entries.
            LocationCurve LocationCurve = revitElement.Location as LocationCurve;
            if (LocationCurve != null)
            {
                Arc Arc = LocationCurve.Curve as Arc;
                if (null != Arc)
                {
                    curves.Add(Arc as Curve);
                    if (!isCurve)
                    {
                        typeCurveObj = REXCurveType.IS_ARC;
                        isCurve = true;
                    }
                }
                Line Line = LocationCurve.Curve as Line;
                if (null != Line)
                {
                    curves.Add(Line as Curve);
                    if (!isCurve)
                    {
                        typeCurveObj = REXCurveType.IS_LINE;
                    }
                }
                Curve curve = LocationCurve.Curve;
                if (null != curve && null == Arc && null == Line)
                {
                    curves.Add(curve);
                    typeCurveObj = REXCurveType.NULL;
                    isCurve = true;
                }
            }
            if (curves.Count > 50)
            {
                typeCurveObj = REXCurveType.IS_OTHER;
            }
            return typeCurveObj;
        }
        /// <summary>
        /// Извлечение положения кривой исходя из геометрии объекта
        /// </summary>
        /// <param name="geoElement"></param>
        /// <param name="curves"></param>
        /// <returns></returns>
        protected REXCurveType GetDrivingCurveGeometryBased(GeometryElement geoElement, List<Curve> curves)
        {
            bool isCurve = false;
            REXCurveType typeCurveObj = REXCurveType.NULL;
            // Only top-level objects are examined, with the same classification as GetGeomElement;
            // solids and the contents of geometry instances are ignored.
            foreach (GeometryObject gObj in geoElement)
            {
                Arc Arc = gObj as Arc;
                if (null != Arc)
                {
                    curves.Add(Arc as Curve);
                    if (!isCurve)
                    {
                        typeCurveObj = REXCurveType.IS_ARC;
                        isCurve = true;
                    }
                }
                Line Line = gObj as Line;
                if (null != Line)
                {
                    curves.Add(Line as Curve);
                    if (!isCurve)
                    {
                        typeCurveObj = REXCurveType.IS_LINE;
                    }
                }
                Curve curve = gObj as Curve;
                if (null != curve && null == Arc && null == Line)
                {
                    curves.Add(curve);
                    typeCurveObj = REXCurveType.NULL;
                    isCurve = true;
                }
            }
            if (curves.Count > 50)
            {
                typeCurveObj = REXCurveType.IS_OTHER;
            }
            return typeCurveObj;
        }
    }
}
