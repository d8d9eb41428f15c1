/*
 * Builds a REXSlabModel from a Revit floor. It reads the floor's layers and traces its outline,
 * either from analytical curves or from the largest upward-facing planar face of its solid. It
 * then splits the traced loops into one outer contour and its holes, and places them in a local
 * frame whose origin is the outer contour's first point. GetSlabModel runs the steps in a fixed
 * order: the contour search needs the layer thickness to pad the bounding box, the frame needs the
 * outer contour, and support detection needs the finished contours. When support detection is on,
 * walls and the beams, braces, columns and footings of the active document that reach the slab's
 * box become line or point supports. Coordinates pass through GetNewREXxyz, which scales by 0.3048
 * when Calculate2Base is set, optionally moves points into the slab frame, and rounds them.
 */
using REX.Common.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Color = System.Drawing.Color;

namespace REX.Common.Revit.Geometry
{
    /// <summary>
    /// Holds the options and intermediate contours of one analysis. m_slab and the contour fields
    /// are overwritten by each GetSlabModel call, while the wall and family-instance lists keep
    /// growing until Clear is called.
    /// </summary>
    public class REXRevitSlabAnalyzer
  {
        #region Nested types

        /// <summary>
        /// Extra result of GetSlabModel beside its bool. Ok is also left in place when false comes
        /// from a null model or a null floor, so callers must check the bool first.
        /// </summary>
        public enum ESlabDetectionError
            {
            Ok = 0,
            /// <summary>
            /// Reported when no traced loop contains, in plan, every point of every other loop, so
            /// no outer contour can be chosen.
            /// </summary>
            NoMainContour,
            /// <summary>
            /// Reported when AnalyticalModel is on and the floor returns no analytical model; the
            /// check runs before any geometry is read.
            /// </summary>
            NoAnalitycalModel,
            Unknown
            }
        #endregion

        #region Attributes

        /// <summary>
        /// Every wall of the active document, gathered by SetModelFromRevit; each one is later
        /// tested against the slab in AddWallSupport.
        /// </summary>
        private List<Wall> m_WallList;
        /// <summary>
        /// Only beams, braces, footings and columns are kept here.
        /// </summary>
        private List<FamilyInstance> m_FamilyInstanceList;
        private ExternalCommandData m_CommandData;
        private Floor m_RevitSlab;
        /// <summary>
        /// Curves or edges whose tessellated points SetContoursHolesAndBoundingBox chains into
        /// closed loops.
        /// </summary>
        private List<TessellateObject> m_TessalateList;
        private REXSlabModel m_slab;
        /// <summary>
        /// Loops other than the main one, all lying inside it in plan; after SetTransform they are
        /// in slab-local coordinates.
        /// </summary>
        private List<XYZGroups> m_HolesContours = new List<XYZGroups>();
        /// <summary>
        /// The loop that contains all others. It is null after SetContoursHolesAndBoundingBox when
        /// no loop qualifies, which makes GetSlabModel fail with NoMainContour.
        /// </summary>
        private XYZGroups m_MainContour = new XYZGroups();
        private bool m_analytical;
        private bool m_cutSupports;
        private bool m_supportDetection;
        private bool m_calc2Base;
        /// <summary>
        /// Decimal places GetNewREXxyz rounds to; defaults to 8.
        /// </summary>
        private int m_Round;

        private REXSlabModel SlabGeometry
        {
            get {return m_slab;}
        }

        /// <summary>
        /// Frame stored on the slab model. SetTransform rebuilds it; GetNewREXxyz (with its
        /// transform flag) and the support tests read it.
        /// </summary>
        private TransformDbl TranformSlab
        {
            get { return SlabGeometry.TranformSlab; }
            set { SlabGeometry.TranformSlab = value; }
        }

        #endregion

        #region Proprieties

        /// <summary>
        /// True: outline and supports come from analytical curves. False: they come from the
        /// floor's solid, location curves and element boxes.
        /// </summary>
        public bool AnalyticalModel
        {
            get { return m_analytical; }
            set { m_analytical = value; }
        }

        /// <summary>
        /// When false, any line support that meets the slab is kept whole as the input point list,
        /// instead of being split at slab edges and having its outside parts dropped.
        /// </summary>
        public bool CutLineSupportToSlab
        {
            get { return m_cutSupports; }
            set { m_cutSupports = value; }
        }

        /// <summary>
        /// When false, GetSlabModel builds contours only and adds no supports.
        /// </summary>
        public bool SupportDetection
        {
            get { return m_supportDetection; }
            set { m_supportDetection = value; }
        }

        public Floor RevitSlab
        {
            get { return m_RevitSlab; }
            set { m_RevitSlab = value; }
        }

        /// <summary>
        /// Gates the 0.3048 scale in GetBaseFromInter; with false, Revit values pass through
        /// unscaled.
        /// </summary>
        public bool Calculate2Base
        {
            get { return m_calc2Base; }
            set { m_calc2Base = value; }
        }
        public int RoundDecimalPlaces
        {
            get { return m_Round; }
            set { m_Round = value; }
        }
        #endregion

        #region Constructors

        public REXRevitSlabAnalyzer(ExternalCommandData command)
            : this(command, null)
        {}

        /// <summary>
        /// Defaults: analytical geometry, support detection and cutting on, scaling on, 8 decimal
        /// places.
        /// </summary>
        public REXRevitSlabAnalyzer(ExternalCommandData command, Floor slab)
        {
            m_WallList = new List<Wall>();
            m_CommandData = command;
            m_FamilyInstanceList = new List<FamilyInstance>();
            m_analytical = true;
            m_cutSupports = true;
            m_supportDetection = true;
            m_RevitSlab = slab;
            m_calc2Base = true;
            m_TessalateList = new List<TessellateObject>();
            m_Round = 8;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Wraps the overload with a fresh model. On success the returned object is that same new
        /// model, stored in m_slab; on any failure it returns null and error tells why (Ok for a
        /// null floor).
        /// </summary>
        public REXSlabModel GetSlabModel(Floor floor, out ESlabDetectionError error)
        {
            REXSlabModel res = new REXSlabModel();
            if (GetSlabModel(floor, res, out error))
                return m_slab;
            return null;
        }

        /// <summary>
        /// Fills slabModel in place. The steps below run in this order because each reads what the
        /// one before wrote: layers give the thickness that pads the bounding box, the loops give
        /// the main contour SetTransform needs, and SetSupports needs the contours added by
        /// SetModel.
        /// </summary>
        public bool GetSlabModel(Floor floor, REXSlabModel slabModel, out ESlabDetectionError error)
        {
            error = ESlabDetectionError.Ok;
            // A null model or floor returns false while error stays Ok.
            if (slabModel == null)
                return false;
            m_slab = slabModel;

            m_RevitSlab = floor;
            if (m_RevitSlab == null)
                return false;
            // Runs before the analytical check, so walls and family instances are collected even
            // when the call then fails.
            SetModelFromRevit();
            // Set before the analytical check, so a failed call still leaves the floor id on the
            // model.
            m_slab.ContextId = m_RevitSlab.Id.IntegerValue;

            if (m_analytical && m_RevitSlab.GetAnalyticalModel() == null)
            {
                error = ESlabDetectionError.NoAnalitycalModel;
                return false;
            }

            SetGeneralInformation();
            SetLayers();
            SetTessalateList();
            SetContoursHolesAndBoundingBox();
            SetTransform();
            if (m_MainContour != null)
            {

                SetModel();
                SetSupports();
                return true;
            }
            else
                error = ESlabDetectionError.NoMainContour;
            return false;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Collects candidate supports from the active UI document's elements. Null entries and
        /// family instances of other structural types are skipped.
        /// </summary>
        private void SetModelFromRevit()
        {
            IList<Element> col6 = REXGeometryRvt.FilterElements(m_CommandData.Application.ActiveUIDocument.Document,
                new Type[] { typeof(FamilyInstance), typeof(Wall) });

            foreach (Element elem in col6)
            {
                if (elem == null)
                    continue;
                Wall wall = elem as Wall;
                if (wall != null)
                    m_WallList.Add(wall);
                else
                {
                    FamilyInstance f = elem as FamilyInstance;
                    if (f != null)
                    {
                        if (f.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Beam || f.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Brace
                          || f.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Footing || f.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Column)
                        {
                            m_FamilyInstanceList.Add(f);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the model's layer list in Revit's layer order. Each layer gets its scaled
        /// width, a structural flag when its function is Structure, and the material's name and
        /// colour (empty name and gray when there is no material). It also gets the summed width of
        /// the layers before it. Example with scaling on: widths 0.5 and 1.0 give thicknesses
        /// 0.1524 and 0.3048 at offsets 0 and 0.1524.
        /// </summary>
        private bool SetLayers()
        {
            IList<CompoundStructureLayer> layers = m_RevitSlab.FloorType.GetCompoundStructure().GetLayers();
            int numberOfLayers = layers.Count;
            SlabGeometry.Layers.Clear();

            double prevThickness = 0;
            int layerIndex = 0;
            if (numberOfLayers >= 1)
            {
                for (int i = 0; i < numberOfLayers; i++)
                {
                    CompoundStructureLayer layer = layers[i];
                    double thickness = GetBaseFromInter(layer.Width);
                    bool structural = layer.Function == MaterialFunctionAssignment.Structure;
                    Material mat = m_CommandData.Application.ActiveUIDocument.Document.GetElement(layer.MaterialId) as Material;
                    string layerName = mat != null ? mat.Name : "";
                    Color layerColor = Color.Gray;
                    if (mat != null)
                        layerColor = Color.FromArgb(mat.Color.Red, mat.Color.Green, mat.Color.Blue);
                    SlabGeometry.AddLayer("", layerName, mat, thickness, structural, prevThickness, layerColor);
                    prevThickness += thickness;
                    layerIndex++;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies descriptive names; the level name is looked up in the floor's own document.
        /// </summary>
        private void SetGeneralInformation()
        {
            m_slab.FamilyName = m_RevitSlab.Category.Name;
            m_slab.TypeName = m_RevitSlab.FloorType.Name;
            m_slab.LevelName = m_RevitSlab.Document.GetElement(m_RevitSlab.LevelId).Name;
            m_slab.SpanDirectionAngle = m_RevitSlab.SpanDirectionAngle;
        }

        /// <summary>
        /// Builds a right-handed slab frame. Z is the normal of the main contour, Y and X come from
        /// crossing Z with the global X axis, and the origin is the contour's first point. The main
        /// contour and holes are then converted into this frame in place.
        /// </summary>
        private void SetTransform()
        {
            TranformSlab = new TransformDbl();
            if (m_MainContour != null)
            {
                REXxyz zNormal = null;
                REXxyzArray tab = m_MainContour.Tab;
                bool nonLine = false;
                // With three points or fewer no later triple exists to test, so Z stays global up.
                if (tab.Count > 2)
                {
                    REXxyz pointA = null; REXxyz pointB = null; REXxyz vectorAB = null; REXxyz vectorBC = null;
                    // Walks triples of consecutive points until two successive directions are
                    // neither parallel nor opposite; the last tested AB and BC then span the
                    // contour plane.
                    for (int i = 0; i < tab.Count - 2; i++)
                    {
                        pointA = tab[i];
                        pointB = tab[i + 1];
                        REXxyz pointC = tab[i + 2];
                        vectorAB = pointB - pointA;
                        vectorBC = pointC - pointB;
                        if (!REXGeometry.IsEqual(Math.Abs(REXGeometry.DotProduct(vectorAB.GetUnitVector().getDblArray(), vectorBC.GetUnitVector().getDblArray())), 1))
                        {
                            nonLine = true;
                            break;
                        }
                    }
                    if (nonLine)
                    {
                        // A normal that is vertical within tolerance but points down has its z
                        // negated, so a horizontal slab gets +Z whichever way its loop winds.
                        zNormal = vectorAB.CrossProduct(vectorBC).GetUnitVector();
                        if (Math.Abs(1 - Math.Abs(zNormal.z)) < REXGeometry.EpsilonLength && zNormal.z < 0)
                            zNormal.z *= -1;
                    }
                    else
                        zNormal = new REXxyz(0, 0, 1);
                }
                else
                    zNormal = new REXxyz(0, 0, 1);

                // For Z = (0,0,1): Y = Z × (1,0,0) = (0,1,0) and X = Y × Z = (1,0,0), so a flat
                // slab keeps the global axes and only shifts the origin.
                REXxyz origen = tab[0];
                REXxyz auxPoint = new REXxyz(1, 0, 0);
                REXxyz yNormal = zNormal.CrossProduct(auxPoint);

                auxPoint = yNormal.CrossProduct(zNormal);

                TranformSlab = new TransformDbl();
                TranformSlab.BasisX = auxPoint.GetUnitVector().getDblArray();
                TranformSlab.BasisY = yNormal.GetUnitVector().getDblArray();
                TranformSlab.BasisZ = zNormal.GetUnitVector().getDblArray();
                TranformSlab.Origin = origen.getDblArray();
                m_MainContour.Transform2Local(TranformSlab);
                foreach (XYZGroups hole in m_HolesContours)
                    hole.Transform2Local(TranformSlab);
            }
        }

        /// <summary>
        /// Chains tessellated points into loops, fills the global bounding box, and picks the outer
        /// loop. Within one loop, the first point of each later curve repeats the previous curve's
        /// end and is dropped. When a point returns to the loop's start, the loop closes, that
        /// point is not stored, and the next curve opens a new loop. The first point of every curve
        /// is recorded as a characteristic point of the loop it joins.
        /// </summary>
        private bool SetContoursHolesAndBoundingBox()
        {

            int i = 1;
            int j = 1;
            REXxyz previuoPoint = new REXxyz();
            List<XYZGroups> groupList = new List<XYZGroups>();
            REXxyzArray tab = new REXxyzArray();
            XYZGroups group = new XYZGroups();
            SlabGeometry.GlobalBoundingBox = new BoundingBoxREXxyz();
            i = 1;
            // Equals 1 only when the next curve must open a new loop: it starts at 1 and is reset
            // when a loop closes, and every stored or skipped point raises it.
            int repeatPreviousSuported = 1;
            if (m_TessalateList.Count > 0)
            {
                foreach (TessellateObject cu in m_TessalateList)
                {
                    i = 1;
                    XYZArray array = cu.Tessellate();
                    j = 0;
                    for (; j < array.Size; ++j)
                    {
                        REXxyz point = GetNewREXxyz(array[j], true, true, false);

                        SlabGeometry.GlobalBoundingBox.AddPoint(point);
                        // Opens a new loop at a curve's first point; previuoPoint keeps that start
                        // so closure can be detected.
                        if (i == 1 && repeatPreviousSuported == 1)
                        {
                            tab = new REXxyzArray();
                            previuoPoint = GetNewREXxyz(array[j], true, true, false);
                            group = new XYZGroups();
                            group.Tab = tab;
                            groupList.Add(group);
                            tab.Append(point);
                            ++i;
                            continue;
                        }
                        // A later curve's first point, skipped as the shared end of the previous
                        // curve.
                        if (i == 1)
                        {
                            ++i;
                            ++repeatPreviousSuported;
                            continue;
                        }
                        // Back at the loop start: the loop is closed and the next curve will open
                        // a new one.
                        if (REXGeometry.PointsAreAlmostEqual(point.getDblArray(), previuoPoint.getDblArray()))
                        {
                            repeatPreviousSuported = 1;
                        }
                        else
                        {
                            REXxyz point2 = new REXxyz(point);
                            tab.Append(point2);
                            ++i;
                            ++repeatPreviousSuported;
                        }
                    }
                    group.CharacteristicPoints.Add(GetNewREXxyz(array[0], true, true, false));
                }
            }
            
            XYZGroups tabs = null;
            List<XYZGroups> hc = new List<XYZGroups>();

            // A loop is main when every point of every other loop lies inside it in XY; the first
            // such loop wins and all others become holes. A single loop is main with no holes.
            // With no qualifying loop, tabs ends null and the hole list empty.
            j = 0; for (; j < groupList.Count; ++j)
            {
                bool isMain = true;
                tabs = groupList[j];

                i = 0;
                for (; i < groupList.Count; ++i)
                {
                    if (i != j)
                    {
                        foreach (REXxyz point in groupList[i].Tab)
                        {
                            if (!REXGeometry.InsideObjectXY(tabs.Tab.GetDblArray(), point.getDblArray()))
                            {
                                isMain = false;
                                break;
                            }
                        }
                        if (!isMain)
                            break;
                        hc.Add(groupList[i]);
                    }
                }
                if (isMain)
                    break;
                // This candidate failed, so the holes gathered for it are dropped.
                hc.Clear();
                tabs = null;
            }
            
            m_HolesContours = hc;
            m_MainContour = tabs;
            // Pads the box by the full slab thickness on every side, so supports touching the slab
            // faces still intersect it; the thickness comes from SetLayers, which must run first.
            // Example: x from 0 to 5 with thickness 0.2 becomes -0.2 to 5.2.
            double thickness = SlabGeometry.GetThickness();
            SlabGeometry.GlobalBoundingBox.Min.x -= thickness;
            SlabGeometry.GlobalBoundingBox.Min.y -= thickness;
            SlabGeometry.GlobalBoundingBox.Min.z -= thickness;
            SlabGeometry.GlobalBoundingBox.Max.x += thickness;
            SlabGeometry.GlobalBoundingBox.Max.y += thickness;
            SlabGeometry.GlobalBoundingBox.Max.z += thickness;
            return true;
        }

        /// <summary>
        /// Turns the local loops into model contours. Each loop point becomes a node, flagged when
        /// it matches a characteristic point. After a flagged point that is neither first nor last
        /// the current edge ends, so edges break where the tessellated curves met. The argument to
        /// Close depends on whether the last point is characteristic.
        /// </summary>
        private void SetModel()
        {
            SlabGeometry.Reset();
            int i;
            if (m_MainContour != null)
            {
                // The main contour carries the floor's element id.
                REXSlabContour innerC = SlabGeometry.AddContour(EContourType.Main, m_RevitSlab.Id.IntegerValue);
                innerC.StartNewEdge();
                i = 0;
                foreach (REXxyz p in m_MainContour.Tab)
                {
                    bool isChParent;
                    if (IfListContains(m_MainContour.CharacteristicPoints, new REXxyz(p)))
                        isChParent = true;
                    else
                        isChParent = false;
                    innerC.AddNode2CurrentEdge(new REXxyz(p), isChParent);
                    //Si es un punto caracteristico del contorno Main y no es el primero/ultimo
                    if (IfListContains(m_MainContour.CharacteristicPoints, new REXxyz(p)) && i != 0 && i != m_MainContour.Tab.Count - 1)
                        innerC.StartNewEdge();
                    i++;
                }
                if (IfListContains(m_MainContour.CharacteristicPoints, m_MainContour.Tab[m_MainContour.Tab.Count - 1]))
                    innerC.Close(false);
                else
                    innerC.Close(true);
            }

            if (m_HolesContours != null)
            {
                // Holes are added after the main contour, each with the floor's id and the same
                // characteristic-point handling.
                foreach (XYZGroups hole in m_HolesContours)
                {
                    REXSlabContour hole2 = SlabGeometry.AddContour(EContourType.Hole, m_RevitSlab.Id.IntegerValue);
                    i = 0;
                    foreach (REXxyz point in hole.Tab)
                    {
                        bool isChParent;
                        if (IfListContains(hole.CharacteristicPoints, point))
                            isChParent = true;
                        else
                            isChParent = false;
                        hole2.AddNode2CurrentEdge(new REXxyz(point), isChParent);
                        if (IfListContains(hole.CharacteristicPoints, point) && i != 0 && i != hole.Tab.Count - 1)
                            hole2.StartNewEdge();
                        i++;
                    }

                    if (IfListContains(hole.CharacteristicPoints, hole.Tab[hole.Tab.Count - 1]))
                        hole2.Close(false);
                    else
                        hole2.Close(true);
                }
            }
        }

        /// <summary>
        /// Refills the curve list. Analytical mode takes the active analytical curves. Otherwise
        /// the first solid of the fine-detail geometry is searched for its largest planar face with
        /// an upward normal, and every edge of every loop of that face is used. With no solid or no
        /// such face the list stays empty, which yields no loops and NoMainContour.
        /// </summary>
        private void SetTessalateList()
        {
            m_TessalateList = new List<TessellateObject>();
            if (m_analytical)
            {
                AnalyticalModel analyticalModel = m_RevitSlab.GetAnalyticalModel();
                if (analyticalModel != null)
                {
                    foreach (var crv in analyticalModel.GetCurves(AnalyticalCurveType.ActiveCurves))
                        m_TessalateList.Add(new TessellateObject(crv));
                }
            }
            else
            {
                Autodesk.Revit.DB.Options opt = new Autodesk.Revit.DB.Options();
                opt.DetailLevel = Autodesk.Revit.DB.ViewDetailLevel.Fine;

                GeometryElement geometryElement = m_RevitSlab.get_Geometry(opt);

                Solid geomSol = null;

                foreach (Autodesk.Revit.DB.GeometryObject geomObj in geometryElement)
                {
                    Autodesk.Revit.DB.Solid geomSolParam = geomObj as Autodesk.Revit.DB.Solid;

                    if ((Autodesk.Revit.DB.GeometryObject)null != (Autodesk.Revit.DB.GeometryObject)geomSolParam)
                    {
                        geomSol = geomSolParam;
                        break;
                    }
                }

                if (geomSol != (Autodesk.Revit.DB.GeometryObject)null)
                {
                    PlanarFace planarFace = null;
                    double maxArea = 0;
                    foreach (Autodesk.Revit.DB.Face f in geomSol.Faces)
                    {
                        Autodesk.Revit.DB.PlanarFace plFace = f as Autodesk.Revit.DB.PlanarFace;

                        if ((Autodesk.Revit.DB.GeometryObject)null != (Autodesk.Revit.DB.GeometryObject)plFace && f.Area > maxArea 
                            && plFace.FaceNormal.Z > 0)
                        {
                            planarFace = plFace;
                            maxArea = f.Area;
                        }
                    }

                    if (planarFace != (Autodesk.Revit.DB.GeometryObject)null)
                    {
                        foreach (Autodesk.Revit.DB.EdgeArray f in planarFace.EdgeLoops)
                        {
                            foreach (Edge eAr in f)
                            {

                                m_TessalateList.Add(new TessellateObject(eAr));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Family instances are handled before walls. Support edges and nodes already present are
        /// skipped when later ones are added, so a later element sharing that geometry adds
        /// nothing.
        /// </summary>
        private void SetSupports()
        {
            if (!m_supportDetection)
                return;
            foreach (FamilyInstance fi in m_FamilyInstanceList)
                AddFamilyInstanceSupport(fi);
            foreach (Wall wall in m_WallList)
                AddWallSupport(wall);
        }

        /// <summary>
        /// Adds line supports along a local polyline. First it collects where each segment crosses
        /// main or hole edges. Then each segment is split at its own crossings, and pieces whose
        /// ends and midpoint all lie in the slab domain are chained into runs; a run ends at the
        /// first piece that does not. Runs of at least two points become Support contours unless
        /// the model already has that edge.
        /// </summary>
        private void AddLineSupport(List<REXxyz> curves, int revitId)
        {
            List<InterSectXYZ> pointList = new List<InterSectXYZ>();
            // Zero-length segments are skipped, so no crossing is recorded for them.
            for (int i = 0; i < curves.Count - 1; i++)
            {
                REXxyz c1 = curves[i];
                REXxyz c2 = curves[i + 1];
                if (Compare2points(c1, c2))
                    continue;

                List<REXxyz> interPointList = GetInterPointList(c1, c2);
                foreach (REXxyz p in interPointList)
                    pointList.Add(new InterSectXYZ(p, c1, c2));
            }

            List<List<REXxyz>> finalLineList = new List<List<REXxyz>>();
            List<REXxyz> lineSupportList = new List<REXxyz>();
            for (int i = 0; i < curves.Count - 1; i++)
            {
                REXxyz p1 = curves[i];
                REXxyz p2 = curves[i + 1];
                List<REXxyz> ptList = GetInterPoinList4Edge(p1, p2, pointList);
                ptList.Add(p1);ptList.Add(p2);
                // Sorting by x (or by y when x matches) and reversing when p2 comes first orders
                // the points from p1 to p2. Example: p1 = (5,0), p2 = (0,0) and a crossing at
                // (2,0) sort to (0,0),(2,0),(5,0), which is reversed to (5,0),(2,0),(0,0).
                ptList.Sort(CompareLinePoints);
                if (Compare2points(ptList[0], p2))
                    ptList.Reverse();
                // A segment with no crossings that lies partly outside the domain is dropped
                // whole; the current run is not closed here.
                if (ptList.Count == 2)
                {
                    if (!SlabGeometry.IsPointInDomain(ptList[0]) || !SlabGeometry.IsPointInDomain(ptList[1]))
                        continue;
                }

                for (int j = 0; j < ptList.Count - 1; j++)
                {
                    REXxyz pt1 = ptList[j];
                    REXxyz pt2 = ptList[j + 1];
                    // The midpoint test catches pieces whose ends lie on the boundary but which
                    // run outside it, for example across a hole.
                    REXxyz mid = new REXxyz((pt1.x + pt2.x) / 2, (pt1.y + pt2.y) / 2);
                    if (SlabGeometry.IsPointInDomain(mid) && SlabGeometry.IsPointInDomain(pt1) && SlabGeometry.IsPointInDomain(pt2) && !Compare2points(pt1, pt2))
                    {
                        // Consecutive pieces share their joining point, so it is added only once.
                        if (!IfListContains(lineSupportList, pt1))
                            lineSupportList.Add(pt1);
                        lineSupportList.Add(pt2);
                    }
                    else
                    {
                        if (lineSupportList.Count > 1)
                            finalLineList.Add(lineSupportList);
                        lineSupportList = new List<REXxyz>();
                    }
                }
            }
            if (lineSupportList.Count > 1)
                finalLineList.Add(lineSupportList);

            // With cutting off, any support that meets the slab at all is replaced by the whole
            // input polyline.
            if (!m_cutSupports && finalLineList.Count > 0)
            {
                finalLineList.Clear();
                finalLineList.Add(curves);
            }
            foreach (List<REXxyz> pList in finalLineList)
            {
                if (SlabGeometry.GetEdge(pList) == null)
                {
                    REXSlabContour support = SlabGeometry.AddContour(EContourType.Support, revitId);
                    support.StartNewEdge();
                    int t = 0;
                    foreach (REXxyz pt in pList)
                    {
                        // Only the end nodes are flagged.
                        if (t == 0 || t == pList.Count - 1)
                            support.AddNode2CurrentEdge(pt, true);
                        else
                            support.AddNode2CurrentEdge(pt);
                        t++;
                    }
                }
            }
        }

        /// <summary>
        /// A free node is added only inside the slab domain and only where no node exists at that
        /// point.
        /// </summary>
        private void AddPointSupport(REXxyz point, int revitId)
        {
            if (SlabGeometry.IsPointInDomain(point) && SlabGeometry.GetNode(point) == null)
                SlabGeometry.AddFreeNode(point, revitId);
        }

        /// <summary>
        /// Tests a beam, brace, column or footing against the slab; elements whose box misses the
        /// padded slab box are ignored. Mixed results are re-examined one segment at a time, so
        /// each two-point piece is judged on its own as lying in the plane or piercing it.
        /// </summary>
        private void AddFamilyInstanceSupport(FamilyInstance fi)
        {
            REXAnalyseElement analyzer = new REXAnalyseElement(m_CommandData);
            REXElement el = analyzer.GetElem(fi);

            List<REXxyz> location = GetFamInstLocation(fi, el);
            BoundingBoxREXxyz bbox = GetFamInstBoundingBox(location, el);
            ESupportResult result = ESupportResult.None;

            if (bbox.Intersects(SlabGeometry.GlobalBoundingBox, REXGeometry.EpsilonLength))
            {
                result = GetFamInstSupportType(location, el);
                switch (result)
                {
                    case ESupportResult.Point:
                    // Point and Line results use the whole polyline.
                    case ESupportResult.Line:
                        AddFamInstSupport(location, el, fi.Id.IntegerValue);
                        break;
                    case ESupportResult.Mixed:
                        for (int i = 0; i < location.Count - 1; i++)
                        {
                            List<REXxyz> location2 = new List<REXxyz> { location[i], location[i + 1] };
                            AddFamInstSupport(location2, el, fi.Id.IntegerValue);
                        }

                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Classifies a polyline. A segment perpendicular to the slab normal that passes the height
        /// test sets raised. A segment whose meeting point with the slab plane falls on it and
        /// inside the domain sets intersected. Both give Mixed, only crossings give Point, only
        /// in-plane segments give Line, and neither gives None; an empty or one-point list also
        /// gives None.
        /// </summary>
        private ESupportResult GetFamInstSupportType(List<REXxyz> location, REXElement elem)
        {
            bool raised = false;
            bool intersected = false;
            for (int i = 0; i < location.Count - 1; i++)
            {
                REXxyz diffPoint = location[i + 1] - location[i];
                if (REXGeometry.IsEqual(REXGeometry.DotProduct(diffPoint.getDblArray(), TranformSlab.BasisZ), 0))
                {

                    if (m_analytical)
                    {
                        // Analytical mode compares the segment end's global z with the frame
                        // origin's z, within tolerance.
                        if (REXGeometry.IsEqual(location[i + 1].z, TranformSlab.Origin[2]))
                            raised = true;
                    }
                    else
                    {

                        // The element box is taken to global and scaled like the other coordinates
                        // (GetBaseFromInter(1) is 0.3048 or 1), then moved into the slab frame.
                        // Its two corner z values are tested against a band of half the thickness
                        // plus tolerance on either side. Example: thickness 0.2 gives a band of
                        // about ±0.1, and corners at z -0.5 and 0.05 overlap it.
                        double[] bbsast = REXGeometry.TransformManyPt2Global(elem.dblBox, elem.dblTransform);
                        double val = GetBaseFromInter(1);
                        for (int mp = 0; mp < bbsast.Length; mp++)
                            bbsast[mp] *= val;
                        bbsast = REXGeometry.TransformManyPt2Local(bbsast, TranformSlab);
                        double aux = SlabGeometry.GetThickness() / 2 + REXGeometry.EpsilonLength;
                        if ((bbsast[2] >= -aux && bbsast[5] <= aux) || (bbsast[2] <= aux && bbsast[5] >= -aux))
                        {
                            raised = true;
                        }

                    }

                }
                else
                {
                    double[] p1 = location[i].getDblArray();
                    double[] p2 = location[i + 1].getDblArray();
                    // The line through the segment meets the slab plane; only a meeting point on
                    // the segment itself counts.
                    double[] interPoint = REXGeometry.IntersectionFaceAndLine(TranformSlab.Origin, TranformSlab.BasisZ, p1, p2);
                    if (REXGeometry.IsPointOnLine(p1, p2, interPoint))
                    {
                        REXxyz intPoint = new REXxyz(REXGeometry.TransformSinglePt2Local(interPoint, TranformSlab));
                        if (SlabGeometry.IsPointInDomain(intPoint))
                            intersected = true;
                    }
                }
            }

            if (raised && intersected)
                return ESupportResult.Mixed;
            if (intersected)
                return ESupportResult.Point;
            if (raised)
                return ESupportResult.Line;
            return ESupportResult.None;
        }

        /// <summary>
        /// Adds supports for a list that GetFamInstSupportType accepted, which guarantees at least
        /// two points. Only the first segment decides whether the list is treated as lying in the
        /// slab plane or as piercing it.
        /// </summary>
        private void AddFamInstSupport(List<REXxyz> location, REXElement el, int idValue)
        {
            if (REXGeometry.IsEqual(REXGeometry.DotProduct((location[1] - location[0]).getDblArray(), TranformSlab.BasisZ), 0))
            {
                bool raised = false;
                if (m_analytical)
                {
                    if (REXGeometry.IsEqual(location[0].z, TranformSlab.Origin[2]))
                        raised = true;
                }
                else
                {
                    
                    double[] bbsast = REXGeometry.TransformManyPt2Global(el.dblBox, el.dblTransform);
                    
                    double val = GetBaseFromInter(1);
                    for (int mp = 0; mp < bbsast.Length; mp++)
                        bbsast[mp] *= val;
                    bbsast = REXGeometry.TransformManyPt2Local(bbsast, TranformSlab);
                    double aux = SlabGeometry.GetThickness() / 2 + REXGeometry.EpsilonLength;
                    if ((bbsast[2] >= -aux && bbsast[5] <= aux) || (bbsast[2] <= aux && bbsast[5] >= -aux))
                    {
                        raised = true;
                    }
                }
                // The points are already scaled, so they are only moved into the slab frame and
                // flattened to z = 0 before becoming a line support.
                if (raised)
                {
                    List<REXxyz> locationTempl = new List<REXxyz>();
                    foreach (REXxyz p in location)
                    {
                        REXxyz cc = GetNewREXxyz(p, false, false, true);
                        cc.z = 0;
                        locationTempl.Add(cc);
                    }
                    AddLineSupport(locationTempl, idValue);
                }
            }
            else
            {
                // Each segment that meets the slab plane within its length gives a point support;
                // AddPointSupport rejects points outside the domain.
                for (int i = 0; i < location.Count - 1; i++)
                {
                    double[] p1 = location[i].getDblArray();
                    double[] p2 = location[i + 1].getDblArray();
                    double[] interPoint = REXGeometry.IntersectionFaceAndLine(TranformSlab.Origin, TranformSlab.BasisZ, p1, p2);
                    if (REXGeometry.IsPointOnLine(p1, p2, interPoint))
                    {
                        REXxyz intPoint = new REXxyz(REXGeometry.TransformSinglePt2Local(interPoint, TranformSlab));
                        AddPointSupport(intPoint, idValue);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a global, scaled and rounded polyline for the element. Analytical mode
        /// tessellates the analytical curve and returns an empty list when there is none. Otherwise
        /// a location curve is tessellated, a point-placed column becomes a vertical segment
        /// between its base and top elevations, and a footing becomes a vertical segment through
        /// its box centre; any other case gives an empty list.
        /// </summary>
        private List<REXxyz> GetFamInstLocation(FamilyInstance FamInstElement, REXElement el)
        {
            List<REXxyz> lstPoints = new List<REXxyz>();
            if (m_analytical)
            {
                AnalyticalModel famInstAnalyticalModel = FamInstElement.GetAnalyticalModel();
                if (famInstAnalyticalModel != null)
                {
                    XYZArray arrayPoints = new XYZArray(famInstAnalyticalModel.GetCurve().Tessellate());
                    foreach (XYZ point in arrayPoints)
                        lstPoints.Add(GetNewREXxyz(point, true, true, false));
                }
            }
            else
            {
                REXxyz pointInit = new REXxyz();
                REXxyz pointEnd = new REXxyz();
                LocationCurve location = FamInstElement.Location as LocationCurve;
                if (location != null)
                {
                    XYZArray arrayPoints = new XYZArray(location.Curve.Tessellate());
                    foreach (XYZ point in arrayPoints)
                        lstPoints.Add(GetNewREXxyz(point, true, true, false));
                }
                else if (FamInstElement.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Column)
                {
                    LocationPoint location2 = FamInstElement.Location as LocationPoint;
                    if (location2 != null)
                    {
                        Parameter parameterFrom = FamInstElement.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
                        Parameter parameterTo = FamInstElement.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
                        Parameter parameterFromOffset = FamInstElement.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);
                        Parameter parameterToOffset = FamInstElement.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM);

                        ElementId levelIdFrom = parameterFrom.AsElementId();
                        ElementId levelIdTo = parameterTo.AsElementId();

                        Level levelFrom = m_CommandData.Application.ActiveUIDocument.Document.GetElement(levelIdFrom) as Level;
                        Level levelTo = m_CommandData.Application.ActiveUIDocument.Document.GetElement(levelIdTo) as Level;

                        // Each elevation is the level elevation plus its offset. Example: base
                        // level 10 with offset 0 and top level 20 with offset -1 give z 10 and 19,
                        // which scaling turns into 3.048 and 5.7912.
                        double levelElevFrom = levelFrom.Elevation + parameterFromOffset.AsDouble();
                        double levelElevTo = levelTo.Elevation + parameterToOffset.AsDouble();

                        pointInit = new REXxyz(location2.Point.X, location2.Point.Y, levelElevFrom);
                        pointEnd = new REXxyz(location2.Point.X, location2.Point.Y, levelElevTo);

                        lstPoints.Add(GetNewREXxyz(pointInit, true, true , false));
                        lstPoints.Add(GetNewREXxyz(pointEnd, true, true, false));
                    }
                }
                else if (FamInstElement.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Footing)
                {
                    // dblBox holds min x, y, z then max x, y, z in the element's own frame. The
                    // centre of its plan is carried to global at the bottom z and at the top z.
                    double minX = el.dblBox[0];
                    double minY = el.dblBox[1];
                    double minZ = el.dblBox[2];
                    double maxX = el.dblBox[3];
                    double maxY = el.dblBox[4];
                    double maxZ = el.dblBox[5];

                    double meanX = 0.5 * (minX + maxX);
                    double meanY = 0.5 * (minY + maxY);

                    pointInit = new REXxyz(REXGeometry.TransformSinglePt2Global(new double[] {meanX, meanY, minZ}, el.dblTransform));
                    pointEnd = new REXxyz(REXGeometry.TransformSinglePt2Global(new double[] { meanX, meanY, maxZ }, el.dblTransform));

                    lstPoints.Add(GetNewREXxyz(pointInit, true, true, false));
                    lstPoints.Add(GetNewREXxyz(pointEnd, true, true, false));
                }
            }
            return lstPoints;
        }

        /// <summary>
        /// Analytical mode boxes the location points; otherwise it boxes the element box corners
        /// after taking them to global and scaling them.
        /// </summary>
        private BoundingBoxREXxyz GetFamInstBoundingBox(List<REXxyz> location, REXElement rexElement)
        {
            BoundingBoxREXxyz bbFamInst = new BoundingBoxREXxyz();
            if (m_analytical)
            {
                foreach (REXxyz point in location)
                    bbFamInst.AddPoint(point);
            }
            else
            {
                double[] bb = REXGeometry.TransformManyPt2Global(rexElement.dblBox, rexElement.dblTransform);
                bbFamInst.AddPoint(GetNewREXxyz(bb[0], bb[1], bb[2], true, true, false));
                bbFamInst.AddPoint(GetNewREXxyz(bb[3], bb[4], bb[5], true, true, false));
            }
            return bbFamInst;
        }

        /// <summary>
        /// Builds a line support where a wall meets the slab. A vertical rectangle spanning the
        /// wall box's plan diagonal is cut by the slab plane, and the resulting points, moved into
        /// the slab frame, go to AddLineSupport. With fewer than two points AddLineSupport finds no
        /// segment and adds nothing.
        /// </summary>
        private void AddWallSupport(Wall wall)
        {
            BoundingBoxREXxyz boundingBox = GetWallBoundingBox(wall);
            if (boundingBox.Intersects(SlabGeometry.GlobalBoundingBox, REXGeometry.EpsilonLength))
            {
                // the box keeps no direction: a wall whose y falls as its x grows runs from (min x, max y) to (max x, min y)
                Curve wallLine = ((LocationCurve)wall.Location).Curve;
                if ((wallLine.GetEndPoint(1).X - wallLine.GetEndPoint(0).X) * (wallLine.GetEndPoint(1).Y - wallLine.GetEndPoint(0).Y) < 0)
                {
                    double minY = boundingBox.Min.y;
                    boundingBox.Min.y = boundingBox.Max.y;
                    boundingBox.Max.y = minY;
                }
                List<REXxyz> wallContour = GetWallContour(boundingBox);
                List<REXxyz> points = GetContourIntersectWithSlabPlane(wallContour);
                if (points.Count > 1)
                {
                    for (int i = 0; i < points.Count; i++)
                    {
                        // The points are already scaled, so scaling is off here; they are only
                        // moved into the slab frame and rounded.
                        points[i] = GetNewREXxyz(points[i], true, false, true);
                    }
                }
                AddLineSupport(points, wall.Id.IntegerValue);
            }
        }

        /// <summary>
        /// In analytical mode the box covers every tessellated active curve of the wall's
        /// analytical model, and gets no points when there is none. Otherwise the element's local y
        /// extent is set to zero before the box is taken to global, so both corners lie on the
        /// element's local y = 0 plane rather than across the wall's thickness.
        /// </summary>
        private BoundingBoxREXxyz GetWallBoundingBox(Wall wall)
        {
            BoundingBoxREXxyz bbWall = new BoundingBoxREXxyz();
            if (m_analytical)
            {
                AnalyticalModel wallAnalyticalModel = wall.GetAnalyticalModel();
                if (wallAnalyticalModel != null)
                {
                  foreach (Curve crv in wallAnalyticalModel.GetCurves(AnalyticalCurveType.ActiveCurves))
                  {
                    foreach (XYZ point in new XYZArray(crv.Tessellate()))
                      bbWall.AddPoint(GetNewREXxyz(point, true, true, false));
                  }
                }
            }
            else
            {
                REXAnalyseElement analyzer = new REXAnalyseElement(m_CommandData);
                REXElement el = analyzer.GetElem(wall);
                el.dblBox[1] = 0;
                el.dblBox[4] = 0;
                double[] bbArray = REXGeometry.TransformManyPt2Global(el.dblBox, el.dblTransform);
                bbWall.AddPoint(GetNewREXxyz(bbArray[0], bbArray[1], bbArray[2], true, true, false));
                bbWall.AddPoint(GetNewREXxyz(bbArray[3], bbArray[4], bbArray[5], true, true, false));
            }
            return bbWall;
        }

        /// <summary>
        /// Returns a closed vertical rectangle over the plan line from Min to Max, bottom edge
        /// first. Points are rounded but not scaled again, since the box is already scaled.
        /// </summary>
        private List<REXxyz> GetWallContour(BoundingBoxREXxyz bb)
        {
            REXxyz min = bb.Min;
            REXxyz max = bb.Max;

            return new List<REXxyz>
      {
        GetNewREXxyz(min.x, min.y, min.z, true, false, false),
        GetNewREXxyz(max.x, max.y, min.z, true, false, false),
        GetNewREXxyz(max.x, max.y, max.z, true, false, false),
        GetNewREXxyz(min.x, min.y, max.z, true, false, false)
      };
        }

        /// <summary>
        /// Cuts each edge of a closed polygon with the slab plane, wrapping from the last point
        /// back to the first; a point is kept once even if several edges reach it. Example: a
        /// rectangle with z from 0 to 3 and a slab plane at z = 1 gives one point on each vertical
        /// edge.
        /// </summary>
        private List<REXxyz> GetContourIntersectWithSlabPlane(List<REXxyz> contour)
        {
            List<REXxyz> interPointList = new List<REXxyz>();
            for (int i = 0; i < contour.Count; i++)
            {

                int j = (i == contour.Count - 1) ? 0 : i + 1;
                REXxyz diffPoint = contour[j] - contour[i];
                //Si los puntos  pertenecen a la misma cara del contorno no hacemos nada
                if (!REXGeometry.IsEqual(REXGeometry.DotProduct(diffPoint.getDblArray(), TranformSlab.BasisZ), 0))
                {
                    REXxyz interPoint = new REXxyz(REXGeometry.IntersectionFaceAndLine(TranformSlab.Origin, TranformSlab.BasisZ,
                      contour[i].getDblArray(), contour[j].getDblArray()));
                    if (REXGeometry.IsPointOnLine(contour[j].getDblArray(), contour[i].getDblArray(), interPoint.getDblArray()))
                    {
                        if (!IfListContains(interPointList, interPoint))
                        {
                            interPointList.Add(interPoint);
                        }
                    }
                }
            }
            return interPointList;
        }

        /// <summary>
        /// Empties the wall and family-instance lists. Without it, each GetSlabModel call adds the
        /// document's elements again to those collected by earlier calls.
        /// </summary>
        public void Clear()
        {
            m_WallList.Clear();
            m_FamilyInstanceList.Clear();
        }

        /// <summary>
        /// Orders points by x, or by y when the x values agree within tolerance; used to sort
        /// points along one straight segment.
        /// </summary>
        private static int CompareLinePoints(REXxyz arg1, REXxyz arg2)
        {
            if (Math.Abs(arg1.x - arg2.x) < REXGeometry.EpsilonLength)
                return arg1.y.CompareTo(arg2.y);
            else
                return arg1.x.CompareTo(arg2.x);
        }

        /// <summary>
        /// Picks the crossings recorded for this segment in either direction, leaving out those at
        /// its ends.
        /// </summary>
        private List<REXxyz> GetInterPoinList4Edge(REXxyz point1, REXxyz point2, List<InterSectXYZ> intersectionList)
        {
            List<REXxyz> ptList = new List<REXxyz>();
            foreach (InterSectXYZ iSXyz in intersectionList)
            {
                bool auxP1   = Compare2points(iSXyz.Point1,   point1);
                bool auxP2   = Compare2points(iSXyz.Point2,   point2);
                bool auxP1R1 = Compare2points(iSXyz.PointCross, point1);
                bool auxP2R2 = Compare2points(iSXyz.PointCross, point2);

                if (auxP1 && auxP2 && !auxP1R1 && !auxP2R2)
                    ptList.Add(iSXyz.PointCross);
                else if (Compare2points(iSXyz.Point1, point2) && Compare2points(iSXyz.Point2, point1) &&
                  !Compare2points(iSXyz.PointCross, point1) && !Compare2points(iSXyz.PointCross, point2))
                    ptList.Add(iSXyz.PointCross);
            }
            return ptList;
        }

        /// <summary>
        /// Collects where the segment crosses edges of main and hole contours. Support edges added
        /// earlier are ignored, so supports are not split at one another.
        /// </summary>
        private List<REXxyz> GetInterPointList(REXxyz point1, REXxyz point2)
        {
            List<REXxyz> resPtList = new List<REXxyz>();
            foreach (REXSlabEdge edge in SlabGeometry.EdgesList)
            {
                List<InterSectXYZ> iSXyzList = edge.IsLineCrossingMe(point1, point2);
                if (iSXyzList.Count > 0)
                {
                  if(edge.ParentContour.ContourType == EContourType.Hole
                    || edge.ParentContour.ContourType == EContourType.Main)
                  {
                    foreach (InterSectXYZ iSXyz in iSXyzList)
                    {
                      resPtList.Add(new REXxyz(iSXyz.PointCross));
                    }
                  }
                }
            }
            return resPtList;
        }

        /// <summary>
        /// Equality within the geometry tolerance, used for every point match in this class.
        /// </summary>
        private bool Compare2points(REXxyz point1, REXxyz point2)
        {
            return REXGeometry.PointsAreAlmostEqual(point1.getDblArray(), point2.getDblArray());
        }

        private bool IfListContains(List<REXxyz> pointList, REXxyz point)
        {
            foreach (REXxyz _pt in pointList)
            {
                if (Compare2points(_pt, point))
                    return true;
            }
            return false;
        }

        private REXxyz GetNewREXxyz(XYZ revitPoint, bool makeRound, bool calc2Base, bool tranform)
        {
            return GetNewREXxyz(revitPoint.X, revitPoint.Y, revitPoint.Z, makeRound, calc2Base, tranform);            
        }
        private REXxyz GetNewREXxyz(REXxyz rexPoint, bool makeRound, bool calc2Base, bool tranform)
        {
            return GetNewREXxyz(rexPoint.x, rexPoint.y, rexPoint.z, makeRound, calc2Base, tranform);
        }

        /// <summary>
        /// The steps run in this order: scale first, then move into the slab frame (only when asked
        /// and a frame exists), then round. Example with scaling on: X = 10 becomes 3.048 and is
        /// then rounded to RoundDecimalPlaces.
        /// </summary>
        private REXxyz GetNewREXxyz(double X, double Y, double Z, bool makeRound, bool calc2Base, bool tranform)
        {
            double resX = X;
            double resY = Y;
            double resZ = Z;
            if (calc2Base)
            {
                resX = GetBaseFromInter(resX);
                resY = GetBaseFromInter(resY);
                resZ = GetBaseFromInter(resZ);
            }
            if (tranform && TranformSlab != null)
            {
                double[] p = REXGeometry.TransformSinglePt2Local(new double[] { resX, resY, resZ }, TranformSlab);
                resX = p[0];
                resY = p[1];
                resZ = p[2];
            }
            if (makeRound)
            {
                resX = Math.Round(resX, m_Round);
                resY = Math.Round(resY, m_Round);
                resZ = Math.Round(resZ, m_Round);
            }
            return new REXxyz(resX, resY, resZ);
        }

        /// <summary>
        /// Scales by 0.3048 only when Calculate2Base is on, so GetNewREXxyz scales only when both
        /// its flag and this property are true. Example: 10 gives 3.048.
        /// </summary>
        private double GetBaseFromInter(double val)
        {
            if (m_calc2Base)
                return val * 0.3048;
            return val;
        }
        #endregion
    }
}
