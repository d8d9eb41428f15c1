/*
 * Turns the structural model held in ImptDatabase (members, materials, sections, thicknesses,
 * stories, grids, openings and rebar) into elements of the Revit document
 * RvtManager.Instance.RvtDoc. Every model length is divided by
 * MgtCompareBase.UnitFactor.LengthRatio to reach Revit's internal length units. Run prepares the
 * import: it indexes existing levels and column and beam symbols, loads the mapping rules, and
 * stores material and section mapping results in ExCmdNgen2Rvt.Instance.usedMaterials and
 * usedSections. MatchRevit then builds grids, Revit materials and one element per enabled member
 * from those stored results, so Run has to come first. While creating elements it records host ids
 * per member key, which MakeOpening and MakeRebar walk afterwards, so those two only see hosts
 * from the latest MatchRevit.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using System.Diagnostics;
using System.Text;

using GenExpt;
using Gen;

using DALVITIX.DB;
using Autodesk.Revit.DB.Structure;
using System.Linq;
using System.Collections;
using System.Windows.Forms;
using System.Windows;
using static DALVITIX.ExCmdRvt2DALVITIX;
using Material = Autodesk.Revit.DB.Material;

namespace DALVITIX.G2R
{
    /// <summary>
    /// 시설물 파일(cm2v)의 모델 정보(Model Info)를 Revit Unit로 변경함
    /// </summary>
    public class RvtImporter
    {
        /// <summary>
        /// Rule set built by Run; being static, it is shared by every RvtImporter and replaced by a
        /// freshly loaded one on each Run call. Section lookups in UpdateSections go through
        /// ExCmdNgen2Rvt.myMappingRule, not through this field.
        /// </summary>
        internal static MappingRule myMappingRule;      // for mapping material

        /// <summary>
        /// Signature of the per-type material setters kept in Delegators; each returns false when
        /// the element is not of the type it handles.
        /// </summary>
        delegate bool MaterialEditDelegator(Element e, Material m);
        /// <summary>
        /// Signature of the per-type material getters kept in Delegators2; the material comes back
        /// through the ref argument and the bool reports success.
        /// </summary>
        delegate bool MaterialGetDelegator(Element e, ref Material m);
        /// <summary>
        /// Tolerance in Revit length units used by IsBeam, IsColumn and the brace direction test in
        /// AddNewRevitGeometryMember: two coordinates closer than 0.1 count as equal.
        /// </summary>
        const double PRECISION = 0.1; // 소수점 몇자리에서 오차를 허용하는지

        /// <summary>
        /// First structural framing and column symbols met by CollectLevelAndSymbol; they are only
        /// set there and stay null when the document has no such symbols.
        /// </summary>
        private FamilySymbol DefaultBeamSection;
        private FamilySymbol DefaultColumnSection;
        /// <summary>
        /// Reference symbols picked by the user in SelectReferenceSymbolDlg; once set, later
        /// GetNewColumnSection and GetNewFrameSection calls duplicate them without asking again.
        /// </summary>
        private FamilySymbol ColumnSymbolRef;
        private FamilySymbol BeamSymbolRef;
        /// <summary>
        /// Revit levels keyed by an integer elevation key, so elevations such as 9.6 and 10.4 both
        /// round to key 10 and share one level. The Hashtable indexer returns null for a missing
        /// key, which the level lookups rely on to decide when to create a level.
        /// </summary>
        private Hashtable RvtLevels = new Hashtable();
        /// <summary>
        /// Framing and column symbols indexed by their ElementId, filled by CollectLevelAndSymbol.
        /// </summary>
        private Hashtable RvtBeamSections = new Hashtable();
        private Hashtable RvtColumnSections = new Hashtable();
        private Hashtable RvtDiffFamilySections = new Hashtable();
        private HashSet<int> ElementsProcessed = new HashSet<int>();
        /// <summary>
        /// Material setters and getters chosen by the element's runtime type name (Wall,
        /// FamilyInstance, Floor); see ChangeMaterial and GetMaterial.
        /// </summary>
        private Dictionary<string, MaterialEditDelegator> Delegators = new Dictionary<string, MaterialEditDelegator>();
        private Dictionary<string, MaterialGetDelegator> Delegators2 = new Dictionary<string, MaterialGetDelegator>();
        /// <summary>
        /// Floor, foundation and wall types created during MakeElements, keyed by (section property
        /// key, material key), so members sharing both values reuse one duplicated type.
        /// MakeElements resets all three at its start.
        /// </summary>
        private Dictionary<(int, int), FloorType> dictFloorType = new Dictionary<(int, int), FloorType>();
        private Dictionary<(int, int), FloorType> dictFoundationFloorType = new Dictionary<(int, int), FloorType>();
        private Dictionary<(int, int), WallType> walldictionary = new Dictionary<(int, int), WallType>();
        /// <summary>
        /// Revit host id per member key for members that have openings or rebar data; filled by
        /// AddNewRevitGeometryMember and consumed by MakeOpening and MakeRebar. MakeRebar skips
        /// entries whose id is null.
        /// </summary>
        private Dictionary<int, ElementId> openingElemId = new Dictionary<int, ElementId>();
        private Dictionary<int, ElementId> rebarElemId = new Dictionary<int, ElementId>();
        /// <summary>
        /// Counter for the "New family N" names given to symbols duplicated in the Custom_Param
        /// branch of AddNewRevitGeometryMember; it only grows, so each name within one importer's
        /// life is distinct.
        /// </summary>
        private int nNewFamilyNum = 1;

        #region Public Method
        /// <summary>
        /// Registers the per-type material handlers. The keys must match the Revit element's
        /// Type.Name exactly, because GetMaterial and ChangeMaterial index these dictionaries with
        /// e.GetType().Name and an unknown name throws KeyNotFoundException.
        /// </summary>
        public RvtImporter()
        {
            Delegators.Add("Wall", EditWallMaterial);
            Delegators.Add("FamilyInstance", EditFamilyInstanceMaterial);
            Delegators.Add("Floor", EditFloorMaterial);
            Delegators2.Add("Wall", GetWallMaterial);
            Delegators2.Add("FamilyInstance", GetFamilyInstanceMaterial);
            Delegators2.Add("Floor", GetFloorMaterial);
        }

        /// <summary>
        /// Prepares the import before any element is made. Levels and symbols are indexed first,
        /// the mapping rule is loaded before MappingMaterials and UpdateSections query it, and each
        /// later step runs only if the previous one returned true.
        /// </summary>
        public bool Run()
        {
            // Fills RvtLevels and the symbol tables and creates levels for stories missing from
            // the document; its bool result is not checked here.
            CollectLevelAndSymbol();

            // using material mapping rule
            myMappingRule = new MappingRule();
            // MakeAutomaticRule runs right after loading, so both are done before any material or
            // section lookup.
            myMappingRule.LoadMappingRules();
            myMappingRule.MakeAutomaticRule();

            // Builds ExCmdNgen2Rvt.Instance.usedMaterials, which MatchMaterial reads later.
            if (!MappingMaterials()) {      // for mapping material
                return false;
            }

            // Rebuilds ExCmdNgen2Rvt.Instance.usedSections, which AddNewRevitGeometryMember
            // indexes for every beam, column and brace.
            if (!UpdateSections()) {
                return false;
            }

            if (!UpdateThicknesses()) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates the Revit model from the imported data in a fixed order: grids, then materials,
        /// then elements, because element creation reads the Revit materials that MatchMaterial
        /// stores in ImptDatabase.Materials.revitMatl. It always returns true; failures of single
        /// members are only logged inside AddNewRevitGeometryMember.
        /// </summary>
        public bool MatchRevit()        // 데이터베이스에서 읽어들인 모델을 Revit으로 바꾸어준다.
        {
            // With levels turned off, the known levels are forgotten, so every level a member
            // needs is created anew from its node elevations by GetLevelsByNodes or
            // GetBaseTopLevelsByNodes.
            if (!ExCmdNgen2Rvt.Instance.modelInfo.bLevel)
                RvtLevels.Clear();

            MakeGrid();

            MatchMaterial();

            MakeElements();

            return true;
        }

        /// <summary>
        /// Creates rebar in the hosts recorded in rebarElemId and sets the hosts' cover types; it
        /// must run after MatchRevit, which records those hosts. For each bar it finds the shape by
        /// name, picks start and end hook types by angle, creates or reuses a bar type per bar type
        /// name, rebuilds the bar's curves in Revit units and creates the bar from curves and
        /// shape. Cover types are created once per distinct cover value and shared across all hosts
        /// of one call. A shape name missing from the document makes First() throw, which is not
        /// caught here.
        /// </summary>
        public bool MakeRebar()
        {
            if (!ExCmdNgen2Rvt.Instance.modelInfo.bRebar)
                return true;

            // Value written into ReinforcementSettings.RebarShapeDefinesHooks before each bar is
            // matched and created.
            Boolean n = false;
            // Cover types keyed by cover length in Revit units and bar types keyed by bar type
            // name; both live for the whole call, so a value seen for one host is reused for the
            // next.
            Dictionary<double, ElementId> covers = new Dictionary<double, ElementId>();
            Dictionary<string, ElementId> rebartypes = new Dictionary<string, ElementId>();

            foreach (KeyValuePair<int, ElementId> kv in rebarElemId) {
                int key = kv.Key;
                ElementId hostID = kv.Value;

                // A member recorded without a Revit element has nothing to host bars, so it is
                // skipped.
                if (hostID == null)
                    continue;

                Element host = RvtManager.Instance.RvtDoc.GetElement(hostID);

                // Member and rebar tables are indexed by the same member key; the casts throw if
                // an entry holds another type.
                MGeometryMember dalvitixMember = (MGeometryMember)ImptDatabase.GeomMembers.Originals[key];
                MRebar rebar = (MRebar)ImptDatabase.Rebars.Originals[key];

                foreach (RebarInfo rebarInfo in rebar.RebarList) {
                    // 1. Rebar Shape은 ID로 Save되어 있어 변경될 수 있으나, 이름으로 저장하면 쉽게 Mapping이 가능하다.
                    //    rebarInfo에 이름으로 Rebar Shape을 찾을 수 있도록 변경해준다.
                    string rebarFamily = rebarInfo.rebarFamily;
                    // First() throws InvalidOperationException when no rebar shape in the document
                    // has this name.
                    RebarShape rebarShape = new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(RebarShape)).Cast<RebarShape>().Where(x => x.Name.Equals(rebarFamily)).First();

                    // 2. Hook Type을 찾아야하나. 기존에는 Hook Type의 91도만 존재하여 문제가 없었으나, 여러개의 Hook Type이 존재할 수 있음.
                    //    적절히 각도가 비슷한 Hook을 찾아야함.
                    double hookStartAngle = rebarInfo.hookStartAngleCoorI;
                    double hookEndAngle = rebarInfo.hookStartAngleCoorJ;
                    XYZ rebarNormal = new XYZ(rebarInfo.normal[0], rebarInfo.normal[1], rebarInfo.normal[2]);
                    // For standard-style bars the stored hook rotations are reduced by 90 degrees
                    // before being written to the bar's hook rotation parameters below; for
                    // example a stored 180 becomes 90.
                    if (rebarInfo.rebarStyle == Rebar_Style.Rebar_Style_Standard) {
                        hookStartAngle -= 90;
                        hookEndAngle -= 90;
                    }
                    // Every hook type in the document is a candidate; only those whose style
                    // equals the shape's style are compared.
                    List<Autodesk.Revit.DB.Structure.RebarHookType> hookTypeList = new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(Autodesk.Revit.DB.Structure.RebarHookType)).Cast<Autodesk.Revit.DB.Structure.RebarHookType>().ToList();
                    Autodesk.Revit.DB.Structure.RebarHookType startHook = null;
                    Autodesk.Revit.DB.Structure.RebarHookType endHook = null;

                    // The guard ends the search once the start is settled (found, or not requested
                    // because hookTypeCoorI is 0) and the end is settled the same way with
                    // hookTypeCoorJ. Until then, a later match for an end overwrites an earlier
                    // one.
                    foreach (Autodesk.Revit.DB.Structure.RebarHookType hook in hookTypeList) {
                        if (startHook != null || rebarInfo.hookTypeCoorI == 0)
                            if (endHook != null)
                                break;
                            else {
                                if (rebarInfo.hookTypeCoorJ == 0) break;
                            }

                        if (rebarShape.RebarStyle == hook.Style) {
                            // The hook angle parameter holds radians in Revit's internal units and
                            // passes through MathFunction.ConvertDegree before it is compared with
                            // the stored values within CalcTolerance.Degree.
                            double hookAngle = MathFunction.ConvertDegree(hook.get_Parameter(BuiltInParameter.REBAR_SHAPE_HOOK_ANGLE).AsDouble());
                            if (MathFunction.CompareDouble(rebarInfo.hookTypeCoorI, hookAngle, RvtManager.Instance.CalcTolerance.Degree) == Compare_Result.Equal) startHook = hook;
                            if (MathFunction.CompareDouble(rebarInfo.hookTypeCoorJ, hookAngle, RvtManager.Instance.CalcTolerance.Degree) == Compare_Result.Equal) endHook = hook;
                        }
                    }

                    // Bar types are created on demand, one per distinct barType name per call and
                    // named after it; later bars with the same name reuse the stored id.
                    if (!rebartypes.ContainsKey(rebarInfo.barType)) {
                        var barType = Autodesk.Revit.DB.Structure.RebarBarType.Create(RvtManager.Instance.RvtDoc);
                        barType.Name = rebarInfo.barType;
                        barType.BarModelDiameter = rebarInfo.dia / MgtCompareBase.UnitFactor.LengthRatio;
                        double dia = 0;
                        // The threshold is 16 / 304.8 feet. Bars up to that diameter get a bend
                        // diameter of 4 bar diameters and larger ones 7; for example a stored
                        // diameter of 13 gives 52 and one of 22 gives 154, each divided by
                        // LengthRatio, and all three bend diameters take that one value.
                        if (barType.BarModelDiameter <= 0.05249343832120997)   // 16 mm 
                            dia = rebarInfo.dia * 4 / MgtCompareBase.UnitFactor.LengthRatio;
                        else
                            dia = rebarInfo.dia * 7 / MgtCompareBase.UnitFactor.LengthRatio;

                        barType.StandardBendDiameter = dia;
                        barType.StandardHookBendDiameter = dia;
                        barType.StirrupTieBendDiameter = dia;
                        rebartypes.Add(rebarInfo.barType, barType.Id);
                    }

                    // Resolved from the stored id, so a type created for an earlier bar is reused.
                    var rebarbartype = RvtManager.Instance.RvtDoc.GetElement(rebartypes[rebarInfo.barType]) as Autodesk.Revit.DB.Structure.RebarBarType;

                    // 3. Rebar를 만들려면 Rebar Shape, Bartype(rebarbartype, cover를 가지고 있음), Rebar 굵기, 2D line 필요함.
                    //    Rebar Shape은 위에서 얻고 barType을 만들어준다.
                    // 3.1 barType은 Save 되어 있지 않으므로, 13mm 등의 이름으로 간단하게 자동으로 만들어준다.
                    //     barType->Create 필요. Curve도 만들어줘야 한다. (rvtAPI docs employee ex:how to create custom rebars)
                    var curves = new List<Curve>();
                    // Each stored edge becomes one or two Revit curves; every coordinate is
                    // divided by LengthRatio.
                    foreach (RebarEdgeInfo edgeInfo in rebarInfo.edgeList) {
                        double[] strPoint1 = edgeInfo.Pos1;
                        double[] strPoint2 = edgeInfo.Pos2;

                        XYZ startPoint = new XYZ(strPoint1[0] / MgtCompareBase.UnitFactor.LengthRatio, strPoint1[1] / MgtCompareBase.UnitFactor.LengthRatio, strPoint1[2] / MgtCompareBase.UnitFactor.LengthRatio);
                        XYZ endPoint = new XYZ(strPoint2[0] / MgtCompareBase.UnitFactor.LengthRatio, strPoint2[1] / MgtCompareBase.UnitFactor.LengthRatio, strPoint2[2] / MgtCompareBase.UnitFactor.LengthRatio);

                        if (edgeInfo.ShapeType == EdgeShapetype.ARC) {
                            XYZ m_arcCenter = new XYZ(edgeInfo.Center[0] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Center[1] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Center[2] / MgtCompareBase.UnitFactor.LengthRatio);
                            XYZ arcnormal = new XYZ(edgeInfo.Normal[0], edgeInfo.Normal[1], edgeInfo.Normal[2]); ;
                            double rad = m_arcCenter.DistanceTo(startPoint);
                            // Arc.Create needs a third point on the arc: the chord direction
                            // (start minus end) is scaled to the radius, turned 90 degrees about
                            // the edge normal and added to the centre. That point lies on the
                            // perpendicular bisector of the chord, at the middle of the arc on the
                            // side picked by the normal's direction.
                            var arcAdder = m_arcCenter + Transform.CreateRotation(arcnormal, Math.PI * 0.5).OfVector(((startPoint - endPoint).Normalize()).Multiply(rad));
                            Arc theArc = Arc.Create(startPoint, endPoint, arcAdder);
                            curves.Add(theArc);
                        }
                        else if(edgeInfo.ShapeType == EdgeShapetype.CIRCLE) {
                            XYZ m_arcCenter = new XYZ(edgeInfo.Center[0] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Center[1] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Center[2] / MgtCompareBase.UnitFactor.LengthRatio);
                            XYZ arcnormal = new XYZ(edgeInfo.Normal[0], edgeInfo.Normal[1], edgeInfo.Normal[2]); ;
                            // A full circle cannot be a single start-end arc, so the point
                            // opposite the start through the centre becomes a temporary end. The
                            // second half arc uses the negated normal, so its middle point lies on
                            // the other side of that diameter and the two halves close the circle.
                            var xRefVector = (startPoint - m_arcCenter).Normalize();
                            double rad = m_arcCenter.DistanceTo(startPoint);
                            endPoint = xRefVector * -1 * rad + m_arcCenter;
                            // 180도 + 180도로 나타내어 Closed Curve 표현으로는 부정확할 수 있지만, revit에서 완전한 원처럼 그려줌
                            // 따라서 문제가 없다.
                            var arcAdder = m_arcCenter + Transform.CreateRotation(arcnormal, Math.PI * 0.5).OfVector(((startPoint - endPoint).Normalize()).Multiply(rad));
                            Arc arc = Arc.Create(startPoint, endPoint, arcAdder); curves.Add(arc);
                            var arcAdderNeg = m_arcCenter + Transform.CreateRotation(arcnormal * -1, Math.PI * 0.5).OfVector(((startPoint - endPoint).Normalize()).Multiply(rad));
                            Arc theArc = Arc.Create(endPoint, startPoint, arcAdderNeg); curves.Add(theArc);
                        }
                        else if (edgeInfo.ShapeType == EdgeShapetype.ELLIPSE) {
                            XYZ m_arcCenter = new XYZ(edgeInfo.Center[0] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Center[1] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Center[2] / MgtCompareBase.UnitFactor.LengthRatio);
                            XYZ arcnormal = new XYZ(edgeInfo.Normal[0], edgeInfo.Normal[1], edgeInfo.Normal[2]); ;
                            XYZ m_xdir = new XYZ(edgeInfo.RefDir[0], edgeInfo.RefDir[1], edgeInfo.RefDir[2]);
                            XYZ m_ydir = null;
                            // Both axes are normalised and the minor direction is the negated
                            // cross product of reference direction and normal, which equals normal
                            // × reference direction, so reference, minor direction and normal form
                            // a right-handed frame.
                            MathFunction.XYZNormalize(m_xdir, out m_xdir);
                            MathFunction.XYZNormalize(arcnormal, out arcnormal);
                            MathFunction.XYZCross(m_xdir, arcnormal, out m_ydir);
                            m_ydir *= -1;

                            // Inside this branch the shape is always ELLIPSE, so this always picks
                            // RadiusMinor.
                            double vectorOthermajor = edgeInfo.ShapeType == EdgeShapetype.ELLIPSE ? edgeInfo.RadiusMinor : edgeInfo.RadiusMajor;

                            // Ellipse.CreateCurve gives a bounded curve, so the closed ellipse is
                            // built from the parameter ranges 0 to pi and pi to 2 pi.
                            Curve elCurve1 = Ellipse.CreateCurve(m_arcCenter, edgeInfo.RadiusMajor / MgtCompareBase.UnitFactor.LengthRatio, vectorOthermajor / MgtCompareBase.UnitFactor.LengthRatio, m_xdir, m_ydir, 0, Math.PI);
                            curves.Add(elCurve1);

                            Curve elCurve2 = Ellipse.CreateCurve(m_arcCenter, edgeInfo.RadiusMajor / MgtCompareBase.UnitFactor.LengthRatio, vectorOthermajor / MgtCompareBase.UnitFactor.LengthRatio, m_xdir, m_ydir, Math.PI, 2 * Math.PI);
                            curves.Add(elCurve2);
                        }
                        else {
                            // Any other shape type is treated as a straight segment between the
                            // two edge ends.
                            curves.Add((Curve)Line.CreateBound(startPoint, endPoint));
                        }
                    }

                    RebarHookOrientation startHookOrient = RebarHookOrientation.Left;
                    RebarHookOrientation endHookOrient = RebarHookOrientation.Left;
                    // The first ReinforcementSettings element is used; First() throws if the
                    // document has none.
                    var reinforcementSetting = (from n1 in new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(Autodesk.Revit.DB.Structure.ReinforcementSettings)).Cast<ReinforcementSettings>() select n1).First();

                    // The setting is written only when it differs from false; hooks are passed as
                    // null at creation and set through instance parameters afterwards.
                    if (reinforcementSetting.RebarShapeDefinesHooks != n) reinforcementSetting.RebarShapeDefinesHooks = n;

                    bool isShapeMatch = Rebar.RebarShapeMatchesCurvesAndHooks(rebarShape, rebarbartype, rebarNormal, curves, null, null, startHookOrient, endHookOrient);

                    // Revit 형상을 반사함
                    Rebar rebarInstance = Rebar.CreateFromCurvesAndShape(RvtManager.Instance.RvtDoc, rebarShape, rebarbartype, null, null, host, rebarNormal, curves, startHookOrient, endHookOrient);

                    if (rebarInstance != null) {
                        if (startHook != null) {
                            // Hook permission and automatic hook lengths are set on the shared bar
                            // type before the instance's hook type and rotation parameters are
                            // written; because bar types are shared per name, the permission then
                            // holds for every bar of that type.
                            rebarbartype.SetHookPermission(startHook.Id, true);
                            rebarbartype.SetAutoCalcHookLengths(startHook.Id, true);

                            rebarInstance.get_Parameter(BuiltInParameter.REBAR_ELEM_HOOK_START_TYPE).Set(startHook.Id);
                            // The rotation is kept in degrees and passes through
                            // MathFunction.ConvertRadian before it is written.
                            rebarInstance.get_Parameter(BuiltInParameter.REBAR_ELEM_HOOK_START_ROTATION).Set(MathFunction.ConvertRadian(hookStartAngle));
                        }
                        if (endHook != null) {
                            rebarbartype.SetHookPermission(endHook.Id, true);
                            rebarbartype.SetAutoCalcHookLengths(endHook.Id, true);

                            rebarInstance.get_Parameter(BuiltInParameter.REBAR_ELEM_HOOK_END_TYPE).Set(endHook.Id);
                            rebarInstance.get_Parameter(BuiltInParameter.REBAR_ELEM_HOOK_END_ROTATION).Set(MathFunction.ConvertRadian(hookEndAngle));
                        }
                        // Grouped bars become a set laid out by maximum spacing over the group
                        // length, both converted to Revit units; the include-first and
                        // include-last flags come straight from the stored data.
                        if (rebarInfo.isUseGroup) {
                            rebarInstance.GetShapeDrivenAccessor().SetLayoutAsMaximumSpacing(rebarInfo.spacing / MgtCompareBase.UnitFactor.LengthRatio, rebarInfo.groupLength / MgtCompareBase.UnitFactor.LengthRatio, true, rebarInfo.isIncludeFirstHoop, rebarInfo.isIncludeLastHoop);
                        }
                    }
                }

                // Host covers for this member in Revit units, used both as dictionary keys and as
                // cover type distances.
                double top = rebar.TopCover / MgtCompareBase.UnitFactor.LengthRatio;
                double mid = rebar.MidCover / MgtCompareBase.UnitFactor.LengthRatio;
                double bot = rebar.BotCover / MgtCompareBase.UnitFactor.LengthRatio;

                // One cover type is created per distinct value, named from that value converted to
                // millimetres followed by mm; a cover of 25 / 304.8 feet is named from 25 mm. A
                // zero value also gets a type, though beams and columns skip zero covers when
                // assigning.
                foreach (double c in new double[] { top, mid, bot }) {
                    ElementId newCover = null;
                    if (!covers.ContainsKey(c)) {
                        double covery = Autodesk.Revit.DB.UnitUtils.Convert(c, UnitTypeId.Feet, UnitTypeId.Millimeters);
                        newCover = Autodesk.Revit.DB.Structure.RebarCoverType.Create(RvtManager.Instance.RvtDoc, covery.ToString() + "mm", c).Id;
                        covers.Add(c, newCover);
                    }
                }

                // The three covers map to host parameters by member type: walls use top for
                // exterior, mid for other faces and bottom for interior; slabs and footings use
                // top for the bottom face and bottom for the top face; beams and columns write
                // only non-zero values. Braces and unknown types get no covers. Each covers lookup
                // succeeds because all three values were added above.
                switch (dalvitixMember.memberType) {
                    case GeometryMemberType.WALL:
                        host.get_Parameter(BuiltInParameter.CLEAR_COVER_EXTERIOR).Set(covers[top]);
                        host.get_Parameter(BuiltInParameter.CLEAR_COVER_OTHER).Set(covers[mid]);
                        host.get_Parameter(BuiltInParameter.CLEAR_COVER_INTERIOR).Set(covers[bot]);
                        break;
                    case GeometryMemberType.SLAB:
                    case GeometryMemberType.FOOTING_ISO:
                    case GeometryMemberType.FOOTING_STRIP:
                    case GeometryMemberType.FOOTING_MAT:
                        host.get_Parameter(BuiltInParameter.CLEAR_COVER_BOTTOM).Set(covers[top]);
                        host.get_Parameter(BuiltInParameter.CLEAR_COVER_OTHER).Set(covers[mid]);
                        host.get_Parameter(BuiltInParameter.CLEAR_COVER_TOP).Set(covers[bot]);
                        break; ;
                    case GeometryMemberType.BEAM:
                    case GeometryMemberType.COLUMN:
                        // Only non-zero covers are written for line members: top to top, mid to
                        // bottom and bottom to other faces; a zero value leaves the host's current
                        // cover.
                        if (top != 0) {
                            host.get_Parameter(BuiltInParameter.CLEAR_COVER_TOP).Set(covers[top]);
                        }
                        if (mid != 0) {
                            host.get_Parameter(BuiltInParameter.CLEAR_COVER_BOTTOM).Set(covers[mid]);
                        }
                        if (bot != 0) {
                            host.get_Parameter(BuiltInParameter.CLEAR_COVER_OTHER).Set(covers[bot]);
                        }
                        break;
                    case GeometryMemberType.BRACE:
                    case GeometryMemberType.NONE:
                    default:
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Passes straight through to the Revit API test of whether the shape fits the given
        /// curves, hooks and orientations.
        /// </summary>
        public bool RebarShapeMatchesCurvesAndHooks(RebarShape rebarShape, RebarBarType barType, XYZ norm, IList<Curve> curves, Autodesk.Revit.DB.Structure.RebarHookType startHook, Autodesk.Revit.DB.Structure.RebarHookType endHook, Autodesk.Revit.DB.Structure.RebarHookOrientation startHookOrient, RebarHookOrientation endHookOrient) {
            return Rebar.RebarShapeMatchesCurvesAndHooks(rebarShape, barType, norm, curves, startHook, endHook, startHookOrient, endHookOrient);
        }
        /// <summary>
        /// Passes through to Rebar.CreateFromCurvesAndShape, always in RvtManager.Instance.RvtDoc.
        /// </summary>
        public Rebar CreateFromCurvesAndShape(Document doc, RebarShape rebarShape, RebarBarType barType, Autodesk.Revit.DB.Structure.RebarHookType startHook, Autodesk.Revit.DB.Structure.RebarHookType endHook, Element host, XYZ norm, IList<Curve> curves, RebarHookOrientation startHookOrient, RebarHookOrientation endHookOrient) {
            return Rebar.CreateFromCurvesAndShape(RvtManager.Instance.RvtDoc,rebarShape, barType, startHook, endHook, host, norm, curves, startHookOrient, endHookOrient);
        }
        /// <summary>
        /// Cuts the recorded openings into their hosts after MatchRevit has created them. Slabs and
        /// mat footings get an opening from each full edge loop; walls only get openings described
        /// by exactly four straight edges. Openings on other member types, and floor openings with
        /// an arc whose start equals its end, are skipped. It returns true whenever it does not
        /// throw.
        /// </summary>
        public bool MakeOpening()
        {
            if (!ExCmdNgen2Rvt.Instance.modelInfo.bOpening)
                return true;

            foreach(KeyValuePair<int, ElementId> kv in openingElemId) {
                int key = kv.Key;
                ElementId hostID = kv.Value;
                // The openings table holds a list of openings per member key, the same key used
                // for the host id.
                MGeometryMember dalvitixMember = (MGeometryMember)ImptDatabase.GeomMembers.Originals[key];
                List<MOpening> dalvitixOpenings = (List<MOpening>)ImptDatabase.Openings.Originals[key];

                if (dalvitixMember.memberType == GeometryMemberType.SLAB || dalvitixMember.memberType == GeometryMemberType.FOOTING_MAT) {
                    foreach (MOpening dalvitixOpening in dalvitixOpenings) {
                        bool isCircle = false;
                        CurveArray curveArray = new CurveArray();
                        foreach (OpeningEdgeInfo edgeInfo in dalvitixOpening.EdgeList) {
                            double[] strPoint1 = edgeInfo.Pos1;
                            double[] strPoint2 = edgeInfo.Pos2;

                            XYZ startPoint = new XYZ(strPoint1[0] / MgtCompareBase.UnitFactor.LengthRatio, strPoint1[1] / MgtCompareBase.UnitFactor.LengthRatio, strPoint1[2] / MgtCompareBase.UnitFactor.LengthRatio);
                            XYZ endPoint = new XYZ(strPoint2[0] / MgtCompareBase.UnitFactor.LengthRatio, strPoint2[1] / MgtCompareBase.UnitFactor.LengthRatio, strPoint2[2] / MgtCompareBase.UnitFactor.LengthRatio);

                            if (edgeInfo.ShapeType == EdgeShapetype.ARC) {
                                XYZ m_arcCenter = new XYZ(edgeInfo.Center[0] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Center[1] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Center[2] / MgtCompareBase.UnitFactor.LengthRatio);
                                XYZ arcnormal = new XYZ(edgeInfo.Normal[0], edgeInfo.Normal[1], edgeInfo.Normal[2]);
                                double rad = m_arcCenter.DistanceTo(startPoint);
                                var arcAdder = m_arcCenter + Transform.CreateRotation(arcnormal, Math.PI * 0.5).OfVector(((startPoint - endPoint).Normalize()).Multiply(rad));

                                // An arc edge whose start equals its end, compared exactly, marks
                                // the opening as a circle; the edge loop stops here and the whole
                                // opening is skipped after the loop.
                                if (startPoint.X == endPoint.X && startPoint.Y == endPoint.Y && startPoint.Z == endPoint.Z) {
                                    isCircle = true;
                                    break;
                                }

                                Arc theArc = Arc.Create(startPoint, endPoint, arcAdder);
                                curveArray.Append(theArc);
                            } else if (edgeInfo.ShapeType == EdgeShapetype.CIRCLE) {
                                XYZ m_arcCenter = new XYZ(edgeInfo.Center[0] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Center[1] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Center[2] / MgtCompareBase.UnitFactor.LengthRatio);
                                XYZ arcnormal = new XYZ(edgeInfo.Normal[0], edgeInfo.Normal[1], edgeInfo.Normal[2]); ;
                                XYZ m_axVec = new XYZ(edgeInfo.AxisX[0], edgeInfo.AxisX[1], edgeInfo.AxisX[2]); ;
                                double rad = m_arcCenter.DistanceTo(startPoint);
                                // The temporary end of the first half arc lies one radius from the
                                // centre, opposite the AxisX direction; the two halves are then
                                // joined as for rebar circles.
                                endPoint = m_axVec * -1 * rad + m_arcCenter;

                                var arcAdder = m_arcCenter + Transform.CreateRotation(arcnormal, Math.PI * 0.5).OfVector(((startPoint - endPoint).Normalize()).Multiply(rad));
                                Arc arc = Arc.Create(startPoint, endPoint, arcAdder); curveArray.Append(arc);
                                var arcAdderNeg = m_arcCenter + Transform.CreateRotation(arcnormal * -1, Math.PI * 0.5).OfVector(((startPoint - endPoint).Normalize()).Multiply(rad));
                                Arc theArc = Arc.Create(endPoint, startPoint, arcAdderNeg); curveArray.Append(theArc);
                            } else if (edgeInfo.ShapeType == EdgeShapetype.ELLIPSE) {
                                XYZ m_elCenter = new XYZ(edgeInfo.Center[0] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Center[1] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Center[2] / MgtCompareBase.UnitFactor.LengthRatio);
                                XYZ m_elnormal = new XYZ(edgeInfo.Normal[0], edgeInfo.Normal[1], edgeInfo.Normal[2]);
                                // Openings take the ellipse's reference axis from AxisX, where
                                // member edges in AddNewRevitGeometryMember use RefDir.
                                XYZ m_xdir = new XYZ(edgeInfo.AxisX[0], edgeInfo.AxisX[1], edgeInfo.AxisX[2]);
                                XYZ m_ydir = null;
                                MathFunction.XYZNormalize(m_xdir, out m_xdir);
                                MathFunction.XYZNormalize(m_elnormal, out m_elnormal);
                                MathFunction.XYZCross(m_xdir, m_elnormal, out m_ydir);
                                m_ydir *= -1;

                                double vectorOthermajor = edgeInfo.ShapeType == EdgeShapetype.ELLIPSE ? edgeInfo.RadiusMinor : edgeInfo.RadiusMajor;

                                Curve elcurve1 = Ellipse.CreateCurve(m_elCenter, edgeInfo.RadiusMajor / MgtCompareBase.UnitFactor.LengthRatio, vectorOthermajor / MgtCompareBase.UnitFactor.LengthRatio, m_xdir, m_ydir, 0, Math.PI);
                                curveArray.Append(elcurve1);

                                Curve elcurve2 = Ellipse.CreateCurve(m_elCenter, edgeInfo.RadiusMajor / MgtCompareBase.UnitFactor.LengthRatio, vectorOthermajor / MgtCompareBase.UnitFactor.LengthRatio, m_xdir, m_ydir, Math.PI, 2 * Math.PI);
                                curveArray.Append(elcurve2);
                            } else {
                                curveArray.Append((Curve)Line.CreateBound(startPoint, endPoint));
                            }
                        }
                        if (isCircle)
                            continue;
                        // The third argument asks Revit to cut perpendicular to the host face
                        // rather than vertically.
                        Opening op = RvtManager.Instance.RvtDoc.Create.NewOpening(RvtManager.Instance.RvtDoc.GetElement(hostID), curveArray, true);
                    }
                }
                else if (dalvitixMember.memberType == GeometryMemberType.WALL) {
                    foreach (MOpening dalvitixOpening in dalvitixOpenings) {
                        // Only openings made of exactly four straight edges are handled for walls;
                        // any other opening on a wall is ignored.
                        if (dalvitixOpening.EdgeList.FindAll(e => e.ShapeType != EdgeShapetype.LINE).Count == 0 && dalvitixOpening.EdgeList.Count == 4) {
                            XYZ startPoint = null;  // CCW, 시작
                            XYZ endPoint = null;    // CCW
                            // With four edges this loop runs once, for i = 0, taking the start of
                            // edge 0 and the end of edge 2 as the two points passed to NewOpening.
                            for (int i = 0; i < dalvitixOpening.EdgeList.Count; i += 4) {
                                double[] strPoint1 = dalvitixOpening.EdgeList[i].Pos1;
                                double[] strPoint2 = dalvitixOpening.EdgeList[i + 2].Pos2;
                                startPoint = new XYZ(strPoint1[0] / MgtCompareBase.UnitFactor.LengthRatio, strPoint1[1] / MgtCompareBase.UnitFactor.LengthRatio, strPoint1[2] / MgtCompareBase.UnitFactor.LengthRatio);
                                endPoint = new XYZ(strPoint2[0] / MgtCompareBase.UnitFactor.LengthRatio, strPoint2[1] / MgtCompareBase.UnitFactor.LengthRatio, strPoint2[2] / MgtCompareBase.UnitFactor.LengthRatio);
                            }
                            // The wall overload of NewOpening cuts a rectangle spanned by the two
                            // points in the wall's plane.
                            Wall wall = RvtManager.Instance.RvtDoc.GetElement(hostID) as Wall;
                            Opening op = RvtManager.Instance.RvtDoc.Create.NewOpening(wall, startPoint, endPoint);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Looks up a Revit material mapping for each imported material that at least one member
        /// uses and stores the results, keyed by material key, in
        /// ExCmdNgen2Rvt.Instance.usedMaterials for MatchMaterial. Every material scans the whole
        /// member table, so the cost is materials times members.
        /// </summary>
        public bool MappingMaterials()
        {
            Material structtolMaterial = RvtManager.Instance.RvtDoc.Settings.Categories.get_Item(BuiltInCategory.OST_Walls).Material;

            Dictionary<int, MaterialMappingResult> UsedMaterialMapping = new Dictionary<int, MaterialMappingResult>();
            // GenMatlEntry carries the standard, code and name that the rule set matches on.
            foreach (DictionaryEntry de in ImptDatabase.Materials.Originals) {
                var entry = de.Value as Gen.Material;

                GenMatlEntry matlEntry = new GenMatlEntry();
                matlEntry.standard = entry.DB;
                matlEntry.code = entry.name;
                matlEntry.db = entry.mName;

                MaterialMappingResult mapResult = new MaterialMappingResult();
                List<int> using_member_keys = new List<int>();
                foreach (DictionaryEntry d in ImptDatabase.GeomMembers.Originals) {
                    var memb = (MGeometryMember)d.Value;
                    if (memb.MatlKey == (int)de.Key) {
                        using_member_keys.Add(memb.Key);
                    }
                }
                // Materials that no member refers to are left out of the mapping, so MatchMaterial
                // creates no Revit material for them.
                if( 0 == using_member_keys.Count) {
                    continue;   // 사용되지 않고 있는 자재
                }

                // When no rule matches, the result is kept but marked Unmapped, so MatchMaterial
                // still gets an entry and takes its material-creation path for it.
                if( false == myMappingRule.FindMatlMapping(matlEntry, mapResult)) {
                    mapResult.eMappedBy = MappedBy.Unmapped;
                }
                UsedMaterialMapping.Add((int)de.Key, mapResult);
            }

            // A new dictionary is stored, so later edits to the local one do not reach the shared
            // one; the MaterialMappingResult objects inside are the same instances.
            ExCmdNgen2Rvt.Instance.usedMaterials = new Dictionary<int, MaterialMappingResult>(UsedMaterialMapping);

            return true;
        }

        /// <summary>
        /// Resolves every used mapping to a Revit material and records it in
        /// ImptDatabase.Materials.revitMatl under the imported material key, which element creation
        /// and SetRevisedMaterial read later. An existing Revit material is reused only for
        /// Custom_Name mappings whose name is found; every other case creates a new material under
        /// a unique name. Structural data is then written into it, and finally the material is
        /// reassigned on the Revit elements listed in each mapping's members. revitMatl must not
        /// already hold a key added here, since Add throws on duplicates.
        /// </summary>
        public void MatchMaterial() {

            #region Using Material Mapping Rule
            Dictionary<int, MaterialMappingResult> UsedMaterialMapping = ExCmdNgen2Rvt.Instance.usedMaterials;
            foreach (KeyValuePair<int, MaterialMappingResult> pair in UsedMaterialMapping) {
                var entry = ImptDatabase.Materials.Originals[pair.Key] as Gen.Material;
                MaterialMappingResult mapResult = pair.Value;

                // A mapping that already carries a Revit material is recorded as is, without
                // structural data being written into it.
                if (null != mapResult.RvtMaterial) {
                    ImptDatabase.Materials.revitMatl.Add(pair.Key, mapResult.RvtMaterial);
                    continue;
                }
                // Automatic mappings use the imported material's name as the Revit name to look
                // for or create.
                if( MappedBy.Automatic == mapResult.eMappedBy) {
                    mapResult.RvtMatlName = entry.mName;
                }
                var rvtMaterialElement = (from e in new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(Material)).Cast<Material>()
                                          where e.Name == mapResult.RvtMatlName
                                          select e);

                // Only Custom_Name mappings reuse an existing material; for example an automatic
                // mapping whose name already exists in the document still creates a new material,
                // which GetMaterialName names with a (1) suffix.
                if (rvtMaterialElement.Any() && MappedBy.Custom_Name == mapResult.eMappedBy) {
                    mapResult.RvtMaterial = rvtMaterialElement.First();
                }
                else {
                    // Revit에서 지원하지 않는 css 같은 경우 material 생성
                    mapResult.RvtMatlName = GetMaterialName(mapResult.RvtMatlName);
                    var newID = Material.Create(RvtManager.Instance.RvtDoc, mapResult.RvtMatlName);
                    mapResult.RvtMaterial = RvtManager.Instance.RvtDoc.GetElement(newID) as Material;
                    SetMatlGraphic(mapResult.RvtMaterial, mapResult.RvtMatlType);
                }

                //Convert to revit material and map the user data only
                Convert(entry, mapResult.RvtMaterial);
                ImptDatabase.Materials.revitMatl.Add(pair.Key, mapResult.RvtMaterial);
            }
            // The log header is written only when there is at least one mapping.
            if (UsedMaterialMapping.Count > 0) {
                Trace.WriteLine(string.Format("{0:G} {1}", DateTime.Now.ToString(), RevitMgtText.StartModifyElement + " material:"));
            }
            foreach (var mapping in UsedMaterialMapping) {
                var material = ImptDatabase.Materials.Originals[mapping.Key] as Gen.Material;
                MaterialMappingResult result = mapping.Value;

                // Listed elements that no longer exist in the document are skipped.
                foreach (ElementId id in result.members) {
                    var element = RvtManager.Instance.RvtDoc.GetElement(id);
                    if (null != element) {
                        ChangeMaterial(element, result.RvtMaterial);
                        Trace.WriteLine(string.Format("\t{0}", id.ToString()));
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Gives a newly created material its shading colour and fill patterns by type: steel gets
        /// light grey 247 and the Steel cut pattern, concrete gets grey 192 with the Concrete cut
        /// pattern and the Sand surface pattern, and any other type keeps grey 192 with no
        /// patterns. Patterns are found by exact name; a name missing from the document leaves that
        /// pattern unchanged.
        /// </summary>
        public void SetMatlGraphic(Material rvtMatl, MaterialType materialType) {
            Color surfcaeClr = new Color(192, 192, 192);
            List<FillPatternElement> cutfill = null;                // cut pattern
            List<FillPatternElement> surfacefill = null;            // surface pattern
            if (MaterialType.STEEL == materialType) {
                cutfill = (from x in new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(FillPatternElement)).Cast<FillPatternElement>()
                         where x.Name.Equals("Steel") select x).ToList();
                surfcaeClr = new Color(247, 247, 247);
            }
            else if( MaterialType.CONC == materialType) {
                surfcaeClr = new Color(192, 192, 192);
                cutfill = (from x in new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(FillPatternElement)).Cast<FillPatternElement>()
                       where x.Name.Equals("Concrete") select x).ToList();
                surfacefill = (from x in new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(FillPatternElement)).Cast<FillPatternElement>()
                             where x.Name.Equals("Sand") select x).ToList();
                if (surfacefill != null && surfacefill.Count > 0)
                    rvtMatl.SurfaceForegroundPatternId = (surfacefill.First()).Id;
            }

            rvtMatl.Color = surfcaeClr;
            if (cutfill != null && cutfill.Count > 0)
                rvtMatl.CutForegroundPatternId = (cutfill.First()).Id;
        }

        /// <summary>
        /// Returns the first material name not used in the document: the name itself, then name(1),
        /// name(2) and so on; for example with C30 and C30(1) taken it returns C30(2). Each try
        /// runs a full collector query, so the cost grows with the number of taken names.
        /// </summary>
        public string GetMaterialName(string name) {
            string matlName = null;
            string temp = string.Copy(name);
            for (int i = 0; ; i++) {
                if (i != 0) {
                    temp = string.Format("{0}({1})", name, i);
                }
                bool query = (from e in new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(Material)).Cast<Material>()
                              where e.Name == temp
                              select e).Any();
                if (false == query) {
                    matlName = string.Copy(temp);
                    break;
                }
            }
            return matlName;
        }

        /// <summary>
        /// Reads an element's material through the getter registered for its runtime type name; a
        /// type name other than Wall, FamilyInstance or Floor throws KeyNotFoundException.
        /// </summary>
        public bool GetMaterial(Element e, ref Material m) {
            return Delegators2[e.GetType().Name](e, ref m);
        }
        /// <summary>
        /// Takes the first instance parameter whose data type is a material reference. It returns
        /// false when that parameter holds no material or when any exception is raised; when no
        /// such parameter exists it returns true and m stays as passed in.
        /// </summary>
        private bool GetFamilyInstanceMaterial(Element e, ref Material m) {
            try {
                FamilyInstance fi = e as FamilyInstance;
                if (null == fi) {
                    return false;
                }
                if( e is Autodesk.Revit.DB.Structure.AnalyticalElement) {
                    return false;
                }

                foreach (Parameter parameter in fi.Parameters) {
                    if (parameter.Definition.GetDataType() == SpecTypeId.Reference.Material) {
                        ElementId id = parameter.AsElementId();
                        if (id == ElementId.InvalidElementId) {
                            return false;
                        }
                        else {
                            m = RvtManager.Instance.RvtDoc.GetElement(id) as Material;
                        }
                        break;
                    }
                }
            }
            catch (Exception) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reads the material of the structural layer of the wall's type, so walls sharing a type
        /// report the same material; returns false when that layer has no material.
        /// </summary>
        private bool GetWallMaterial(Element e, ref Material m) {
            Wall w = e as Wall;
            if (null == w) {
                return false;
            }
            if (e is Autodesk.Revit.DB.Structure.AnalyticalElement) {
                return false;
            }

            CompoundStructure cs = w.WallType.GetCompoundStructure();
            ElementId id = cs.GetMaterialId(cs.StructuralMaterialIndex);
            if (id == ElementId.InvalidElementId) {
                return false;
            }
            else {
                m = RvtManager.Instance.RvtDoc.GetElement(id) as Material;
            }
            return true;
        }
        /// <summary>
        /// Reads the material of the structural layer of the floor's type, so floors sharing a type
        /// report the same material; returns false when that layer has no material.
        /// </summary>
        private bool GetFloorMaterial(Element e, ref Material m) {
            Floor f = e as Floor;
            if (null == f) {
                return false;
            }

            if (e is Autodesk.Revit.DB.Structure.AnalyticalElement) {
                return false;
            }

            CompoundStructure cs = f.FloorType.GetCompoundStructure();
            ElementId id = cs.GetMaterialId(cs.StructuralMaterialIndex);
            if (id == ElementId.InvalidElementId) {
                return false;
            }
            else {
                m = RvtManager.Instance.RvtDoc.GetElement(id) as Material;
            }
            return true;
        }

        /// <summary>
        /// Writes a material through the setter registered for the element's runtime type name; the
        /// same lookup rule as GetMaterial applies.
        /// </summary>
        public bool ChangeMaterial(Element e, Material m) {
            return Delegators[e.GetType().Name](e, m);
        }        
        /// <summary>
        /// Sets the first material-reference parameter of the instance; an instance without one is
        /// left unchanged but still reports true, and any exception turns into false.
        /// </summary>
        private bool EditFamilyInstanceMaterial(Element e, Material m) {
            try {
                FamilyInstance fi = e as FamilyInstance;
                if (null == fi) {
                    return false;
                }
                if( e is Autodesk.Revit.DB.Structure.AnalyticalElement) {
                    return false;
                }

                foreach (Parameter parameter in fi.Parameters) {
                    if (parameter.Definition.GetDataType() == SpecTypeId.Reference.Material) {
                        var id = m.Id;
                        parameter.Set(id);
                        break;
                    }
                }
            }
            catch (Exception) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The material is written into the wall type's compound structure, so every wall of that
        /// type changes, not just this one.
        /// </summary>
        private bool EditWallMaterial(Element e, Material m) {
            Wall w = e as Wall;
            if (null == w) {
                return false;
            }
            if (e is Autodesk.Revit.DB.Structure.AnalyticalElement) {
                return false;
            }
            CompoundStructure cs = w.WallType.GetCompoundStructure();
            cs.SetMaterialId(cs.StructuralMaterialIndex, m.Id);
            w.WallType.SetCompoundStructure(cs);
            return true;
        }
        /// <summary>
        /// The material is written into the floor type's compound structure, so every floor of that
        /// type changes, not just this one.
        /// </summary>
        private bool EditFloorMaterial(Element e, Material m) {
            Floor f = e as Floor;
            if (null == f) {
                return false;
            }
            if (e is Autodesk.Revit.DB.Structure.AnalyticalElement) {
                return false;
            }
            CompoundStructure cs = f.FloorType.GetCompoundStructure();
            cs.SetMaterialId(cs.StructuralMaterialIndex, m.Id);
            f.FloorType.SetCompoundStructure(cs);
            return true;
        }
        /// <summary>
        /// Builds size letters from A to Z: 26 * NextDouble() lies in [0, 26), and adding 65 then
        /// flooring gives a code from 65 to 90. For example a draw of 0.5 gives 78, the letter N,
        /// which becomes n when lowerCase is set.
        /// </summary>
        private string RandomString(int size, bool lowerCase) {
            var builder = new StringBuilder();
            Random random = new Random();
            char ch;
            for (int i = 0; i < size; i++) {
                ch = System.Convert.ToChar(System.Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
                builder.Append(ch);
            }
            if (lowerCase)
                return builder.ToString().ToLower();

            return builder.ToString();
        }
        /// <summary>
        /// Takes the asset name from the material's DB field, or from mName when DB is empty, then
        /// appends (1), (2) and so on until no PropertySetElement in the document has that name.
        /// </summary>
        private string GetUniqueStructuralAssetName(Gen.Material gm) {
            string name = string.IsNullOrEmpty(gm.DB) ? gm.mName : gm.DB;

            string temp = string.Copy(name);
            for (int i = 0; ; i++) {
                if (i != 0) {
                    temp = string.Format("{0}({1})", name, i);
                }
                bool query = (from e in new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(PropertySetElement)).Cast<PropertySetElement>()
                              where e.Name == temp
                              select e).Any();
                if (false == query) {
                    name = string.Copy(temp);
                    break;
                }
            }
            return name;
        }
        /// <summary>
        /// Starts from New Thermal Asset and, while the name is taken, appends a space and six
        /// random lower-case letters; each retry extends the previous name, so a second collision
        /// gives two suffixes.
        /// </summary>
        private string GetUniqueThermalAssetName() {

            string myName = "New Thermal Asset";

            bool query = false;

            do {

                query = !(from e in new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(PropertySetElement)).Cast<PropertySetElement>()
                          where e.Name == myName
                          select e).Any();

                if (!query) {

                    myName += " ";

                    myName += RandomString(6, true);

                }

            } while (!query);

            return myName;

        }
        /// <summary>
        /// Keeps the given name when no FamilySymbol uses it; otherwise appends a space and six
        /// random lower-case letters, repeating on the extended name until it is free.
        /// </summary>
        private string GetUniqueFamilyTypeName(string typename) {
            bool query = false;

            do {
                query = !(from e in new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                          where e.Name == typename
                          select e).Any();

                if (!query) {
                    typename += " ";
                    typename += RandomString(6, true);
                }

            } while (!query);

            return typename;
        }
        /// <summary>
        /// Same numbering scheme as GetMaterialName, checked against existing grids; for example a
        /// grid named A with A already present becomes A(1).
        /// </summary>
        public string GetUniqueGridName(string name) {
            string gridName = null;
            string temp = string.Copy(name);
            for (int i = 0; ; i++) {
                if (i != 0) {
                    temp = string.Format("{0}({1})", name, i);
                }
                bool query = (from e in new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(Autodesk.Revit.DB.Grid)).Cast<Autodesk.Revit.DB.Grid>()
                              where e.Name == temp
                              select e).Any();
                if (false == query) {
                    gridName = string.Copy(temp);
                    break;
                }
            }
            return gridName;
        }
        /// <summary>
        /// Generic form of the same numbering scheme; each collected item is converted to Element
        /// to read its name, so T is expected to be an Element type that OfClass can collect.
        /// </summary>
        public string GetUniqueName<T>(string name) {
            string gridName = null;
            string temp = string.Copy(name);
            for (int i = 0; ; i++) {
                if (i != 0) {
                    temp = string.Format("{0}({1})", name, i);
                }
                bool query = (from e in new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(T)).Cast<T>()
                              where ((Element)System.Convert.ChangeType(e,typeof(Element))).Name == temp
                              select e).Any();
                if (false == query) {
                    gridName = string.Copy(temp);
                    break;
                }
            }
            return gridName;
        }

        /// <summary>
        /// Same numbering scheme over wall types; AddNewRevitGeometryMember passes names made from
        /// the cache count, for example 0, which becomes 0(1) when 0 is taken.
        /// </summary>
        public string GetUniqueWallTypeName(string name) {
            string wallTypeName = null;
            string temp = string.Copy(name);
            for (int i = 0; ; i++) {
                if (i != 0) {
                    temp = string.Format("{0}({1})", name, i);
                }
                bool query = (from e in new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(WallType)).Cast<WallType>()
                              where e.Name == temp
                              select e).Any();
                if (false == query) {
                    wallTypeName = string.Copy(temp);
                    break;
                }
            }
            return wallTypeName;
        }
        /// <summary>
        /// Same numbering scheme over floor types, used for the numeric floor and foundation type
        /// names of AddNewRevitGeometryMember.
        /// </summary>
        public string GetUniqueFloorTypeName(string name) {
            string wallTypeName = null;
            string temp = string.Copy(name);
            for (int i = 0; ; i++) {
                if (i != 0) {
                    temp = string.Format("{0}({1})", name, i);
                }
                bool query = (from e in new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(FloorType)).Cast<FloorType>()
                              where e.Name == temp
                              select e).Any();
                if (false == query) {
                    wallTypeName = string.Copy(temp);
                    break;
                }
            }
            return wallTypeName;
        }

        /// <summary>
        /// Copies the imported material's structural data into the Revit material. Steel and
        /// concrete set class and category; a material without a structural asset gets a new
        /// uniquely named one classed Metal, Concrete or Generic, otherwise the existing asset is
        /// read. dataOption 1 takes values from the material database, 2 uses the stored isotropic
        /// values, and any other value the orthotropic per-axis values.
        /// </summary>
        private void Convert(Gen.Material gm, Material rm) {
            StructuralAsset asset = null;

            switch (gm.type) {
                case MaterialType.STEEL:
                    rm.MaterialClass = rm.MaterialCategory = "Steel";
                    break;
                case MaterialType.CONC:
                    rm.MaterialClass = rm.MaterialCategory = "Concrete";
                    break;
            }
            // An IntegerValue of -1 is ElementId.InvalidElementId, so both tests mean the material
            // has no structural asset yet.
            if (null == rm.StructuralAssetId || rm.StructuralAssetId.IntegerValue == -1) {

                StructuralAssetClass assetType = StructuralAssetClass.Undefined;

                //Update the material type here
                switch (gm.type) {

                    case MaterialType.STEEL:
                        assetType = StructuralAssetClass.Metal;
                        break;
                    case MaterialType.CONC:
                        assetType = StructuralAssetClass.Concrete;
                        break;
                    default:
                        assetType = StructuralAssetClass.Generic;
                        break;
                }
                asset = new StructuralAsset(GetUniqueStructuralAssetName(gm), assetType);
            }
            else {
                PropertySetElement pse = RvtManager.Instance.RvtDoc.GetElement(rm.StructuralAssetId) as PropertySetElement;
                if (null != pse) {
                    asset = pse.GetStructuralAsset();
                }
            }

            if (gm.dataOption == 1) {
                // Database values are converted with a factor set built for mm and n units, not
                // with the model's UnitFactor used by the other branches.
                UnitConvFactors ucf = new UnitConvFactors("mm", "n");
                // Slots 0 to 3 receive elasticity, Poisson ratio, thermal coefficient and density,
                // which are also written back into gm below; slot 4 holds concrete compression or
                // steel tensile strength and slot 5 the steel yield stress.
                double[] temp = new double[6];

                if (gm.type == MaterialType.CONC) {
                    MaterialUtil.Instance.GetConcreteData(gm.DB, gm.mName, temp);
                    asset.ConcreteCompression = temp[4];
                }
                else if (gm.type == MaterialType.STEEL) {
                    MaterialUtil.Instance.GetSteelData(gm.DB, gm.mName, temp);
                    asset.MinimumTensileStrength = temp[4];
                    asset.MinimumYieldStress = temp[5];
                }

                gm.elast = temp[0];
                gm.poisn = temp[1];
                gm.thermal = temp[2];
                gm.den = temp[3];
                asset.SetYoungModulus(gm.elast / ucf.StressRatio);
                asset.SetPoissonRatio(gm.poisn);
                asset.SetThermalExpansionCoefficient(gm.thermal);
                asset.Density = gm.den / ucf.UnitWeightRatio;


            }
            else if (gm.dataOption == 2) {
                asset.Behavior = StructuralBehavior.Isotropic;
                asset.SetYoungModulus(gm.elast / MgtCompareBase.UnitFactor.StressRatio);
                asset.SetPoissonRatio(gm.poisn);
                asset.SetThermalExpansionCoefficient(gm.thermal);
                asset.Density = gm.den / MgtCompareBase.UnitFactor.UnitWeightRatio;
            }
            else {
                // Orthotropic input: Young's moduli per axis are converted with the stress factor
                // and shear moduli with the area load factor; thermal coefficients and Poisson
                // ratios are copied unchanged.
                asset.Behavior = StructuralBehavior.Orthotropic;
                double YX = gm.Ex / MgtCompareBase.UnitFactor.StressRatio;
                double YY = gm.Ey / MgtCompareBase.UnitFactor.StressRatio;
                double YZ = gm.Ez / MgtCompareBase.UnitFactor.StressRatio;
                double SXY = gm.Sxy / MgtCompareBase.UnitFactor.AreaLoadRatio;
                double SXZ = gm.Sxz / MgtCompareBase.UnitFactor.AreaLoadRatio;
                double SYZ = gm.Syz / MgtCompareBase.UnitFactor.AreaLoadRatio;
                asset.YoungModulus = new XYZ(YX, YY, YZ);
                asset.ThermalExpansionCoefficient = new XYZ(gm.Tx, gm.Ty, gm.Tz);
                asset.ShearModulus = new XYZ(SXY, SXZ, SYZ);
                asset.PoissonRatio = new XYZ(gm.Pxy, gm.Pxz, gm.Pyz);
                asset.Density = gm.den / MgtCompareBase.UnitFactor.UnitWeightRatio;
            }

            // A new PropertySetElement is attached only when the material started without an
            // asset.
            if (null == rm.StructuralAssetId || rm.StructuralAssetId.IntegerValue == -1) {
                var pse = PropertySetElement.Create(RvtManager.Instance.RvtDoc, asset);
                rm.SetMaterialAspectByPropertySet(MaterialAspect.Structural, pse.Id);
            }
        }

        /// <summary>
        /// For basic walls, resolves each layer's material: a layer without its own material falls
        /// back to the wall subcategory material for its function, then to the Walls category
        /// material.
        /// </summary>
        public void GetWallLayerMaterial(Document document, Wall wall) {
            WallType type = wall.WallType;
            if (type.Kind == WallKind.Basic) {
                CompoundStructure cs = type.GetCompoundStructure();
                Categories categories = document.Settings.Categories;
                Material structtolMaterial = categories.get_Item(BuiltInCategory.OST_Walls).Material;

                IList<CompoundStructureLayer> layers = cs.GetLayers();
                foreach (CompoundStructureLayer layer in layers) {
                    Material material = document.GetElement(layer.MaterialId) as Material;
                    if (null == material) {
                        switch (layer.Function) {
                            case MaterialFunctionAssignment.Finish1:
                                material = categories.get_Item(BuiltInCategory.OST_WallsFinish1).Material;
                                break;
                            case MaterialFunctionAssignment.Finish2:
                                material = categories.get_Item(BuiltInCategory.OST_WallsFinish2).Material;
                                break;
                            case MaterialFunctionAssignment.Membrane:
                                material = categories.get_Item(BuiltInCategory.OST_WallsMembrane).Material;
                                break;
                            case MaterialFunctionAssignment.Structure:
                                material = categories.get_Item(BuiltInCategory.OST_WallsStructure).Material;
                                break;
                            case MaterialFunctionAssignment.Substrate:
                                material = categories.get_Item(BuiltInCategory.OST_WallsSubstrate).Material;
                                break;
                            case MaterialFunctionAssignment.Insulation:
                                material = categories.get_Item(BuiltInCategory.OST_WallsInsulation).Material;
                                break;
                        }
                        if (null == material) {
                            material = structtolMaterial;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Rebuilds ExCmdNgen2Rvt.Instance.usedSections, the section mapping that
        /// AddNewRevitGeometryMember looks up for every beam, column and brace, and applies it to
        /// Revit elements already listed in each result. A key is a section key plus a structural
        /// type, so a section used by both beams and columns gets two entries. Keys switched off in
        /// bSectAutomapping are left out. Always returns true.
        /// </summary>
        public bool UpdateSections() {
            Dictionary<SectionMappingKey, SectionMappingResult> UsedSectionMapping = ExCmdNgen2Rvt.Instance.usedSections;
            // Cleared in place, so every holder of this dictionary sees the rebuilt mapping.
            UsedSectionMapping.Clear();

            Dictionary<SectionMappingKey, bool> bSectAuto = ExCmdNgen2Rvt.Instance.bSectAutomapping;

            // Tracks which beam members got a mapping; beams still false after the main pass get
            // an Unmapped entry so AddNewRevitGeometryMember finds a key for them.
            Dictionary<MGeometryMember, bool> bMemMap = new Dictionary<MGeometryMember, bool>();
            foreach (DictionaryEntry de in ImptDatabase.GeomMembers.Originals) {
                var memb = (MGeometryMember)de.Value;
                if (memb.memberType == GeometryMemberType.BEAM) // analysis에서 column이 beam으로 setting되는 case가 있음.
                    bMemMap.Add(memb, false);
            }

            foreach (var pair in ImptDatabase.RevisedSections) {
                int key = pair.Key;
                Gen.Section gsec = pair.Value;
                GenSectEntry sectentry = new GenSectEntry();
                sectentry.code = gsec.DB;
                sectentry.shape = gsec.shape;
                sectentry.secname = gsec.name;

                foreach (DictionaryEntry entry in ImptDatabase.GeomMembers.Originals) {
                    var memb = (MGeometryMember)entry.Value;
                    if (memb.PropKey == key) {
                        // Walls, slabs and footings match no case below and keep keys.type at its
                        // default value.
                        SectionMappingKey keys = new SectionMappingKey();
                        keys.GenSectionKey = key;
                        switch (memb.memberType) {
                            case GeometryMemberType.BEAM:
                                keys.type = Autodesk.Revit.DB.Structure.StructuralType.Beam;
                                break;
                            case GeometryMemberType.COLUMN:
                                keys.type = Autodesk.Revit.DB.Structure.StructuralType.Column;
                                break;
                            case GeometryMemberType.BRACE:
                                keys.type = Autodesk.Revit.DB.Structure.StructuralType.Brace;
                                break;
                            case GeometryMemberType.NONE:
                                keys.type = memb.type == DALVITIX.DB.ElementType.COLUMN ? Autodesk.Revit.DB.Structure.StructuralType.Column : Autodesk.Revit.DB.Structure.StructuralType.Beam;
                                break;
                        }
                        // Keys seen for the first time default to automatic mapping; an existing
                        // false entry suppresses the mapping for that key.
                        if (!bSectAuto.ContainsKey(keys)) {
                            bSectAuto[keys] = true;
                        }

                        if (bSectAuto[keys]) {
                            SectionMappingResult result = new SectionMappingResult();
                            // An exact rule match is tried first; only if it fails is a match by
                            // section name tried, and the result is stored either way.
                            if( false == ExCmdNgen2Rvt.myMappingRule.FindSectMapping(sectentry, result))
                                ExCmdNgen2Rvt.myMappingRule.FindSectMappingByName(sectentry, result);
                            // Only the first result per key is stored; later members with the same
                            // key are still marked mapped.
                            if (!UsedSectionMapping.ContainsKey(keys)) {
                                UsedSectionMapping.Add(keys, result);
                            }
                            // The indexer also adds non-beam members to bMemMap, already marked
                            // true, so the fallback pass skips them.
                            bMemMap[memb] = true;
                        }
                    }
                }
            }
            // Fallback pass: a beam without a mapping gets an Unmapped result with section name
            // Unknown, and its property key gets a placeholder section in RevisedSections if it
            // had none, so the RevisedSections lookup in the loop below finds an entry.
            foreach (KeyValuePair<MGeometryMember, bool> kv in bMemMap) {
                if (false == kv.Value) {
                    var memb = kv.Key;
                    SectionMappingKey keys = new SectionMappingKey();
                    keys.GenSectionKey = memb.PropKey;
                    // The structural type follows the member type, so these members, all beams,
                    // get the Beam type.
                    keys.type = memb.memberType == GeometryMemberType.COLUMN ? Autodesk.Revit.DB.Structure.StructuralType.Column : Autodesk.Revit.DB.Structure.StructuralType.Beam;
                    if (!bSectAuto.ContainsKey(keys)) {
                        bSectAuto[keys] = true;
                    }
                    if (bSectAuto[keys]) {
                        SectionMappingResult result = new SectionMappingResult();
                        result.eMappedBy = MappedBy.Unmapped;
                        result.GenSection.secname = "Unknown";
                        if (!UsedSectionMapping.ContainsKey(keys)) {
                            UsedSectionMapping.Add(keys, result);
                        }
                        Gen.Section gs = new Gen.Section();
                        gs.sName = "Unknown";
                        if (!ImptDatabase.RevisedSections.ContainsKey(memb.PropKey)) {
                            ImptDatabase.RevisedSections.Add(memb.PropKey, gs);
                        }
                    }
                }
            }

            Trace.WriteLine(string.Format("{0:G} {1}", DateTime.Now.ToString(), RevitMgtText.StartModifyElement + " section:"));
            // Applies the mappings to elements already in the document: each family instance whose
            // material can be read gets the column or beam symbol of the result, and the material
            // read before the swap is written back afterwards. Instances whose material cannot be
            // read are left unchanged.
            foreach (var mapping in UsedSectionMapping) {
                var gsec = ImptDatabase.RevisedSections[mapping.Key.GenSectionKey];
                SectionMappingResult result = mapping.Value;
                foreach (ElementId id in result.members) {

                    var element = RvtManager.Instance.RvtDoc.GetElement(id);
                    if (null != element) {
                        var fi = element as FamilyInstance;
                        if (null != fi) {
                            Material m = null;
                            if (GetMaterial(element, ref m)) {
                                if (fi.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Column) {
                                    fi.Symbol = result.RvtSymbolColumn;
                                } else {
                                    fi.Symbol = result.RvtSymbolBeam;
                                }
                                ChangeMaterial(element, m);
                                Trace.WriteLine(string.Format("\t{0}", id.ToString()));
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Fills the second flange width and thickness of a channel symbol from the first pair when
        /// B2 or tf2 is zero, so a symbol sized by one flange gets two equal flanges; all four
        /// parameters are looked up by name.
        /// </summary>
        private void CheckChannelSize(Gen.Section GenSect, FamilySymbol sUser) {

            double dB1 = sUser.LookupParameter("B1").AsDouble(); //get revit value from family

            double dt1 = sUser.LookupParameter("tf1").AsDouble(); //get revit value from family

            if (sUser.LookupParameter("B2").AsDouble() == 0) {

                sUser.LookupParameter("B2").Set(dB1);
            }

            if (sUser.LookupParameter("tf2").AsDouble() == 0) {

                sUser.LookupParameter("tf2").Set(dt1);

            }

        }

        /// <summary>
        /// Writes D1, D2 and so on, in order, into the parameters named by Gen.Section.Params for
        /// the shape, leaving out the last name in the list; for example a shape with five names
        /// sets four parameters from D1 to D4.
        /// </summary>
        private void ApplySectionSize(Gen.Section sec, FamilySymbol sUser) {

            int index = Gen.Section.GetSectionIndex(sec.shape);

            int len = 1;

            double[] d = { sec.D1, sec.D2, sec.D3, sec.D4, sec.D5, sec.D6, sec.D7, sec.D8, sec.D9, sec.D10 };

            for (int i = 0; i < Gen.Section.Params[index].Length - len; i++) {

                sUser.LookupParameter(Gen.Section.Params[index][i]).Set(d[i]);

            }

        }

        /// <summary>
        /// Same rule as CheckChannelSize, but found by scanning all parameters; when B1 or tf1 is
        /// absent, the copied value is 0.
        /// </summary>
        private void CheckHbeamSize(Gen.Section GenSect, FamilySymbol sUser) {

            double dB1 = 0; double dt1 = 0;



            foreach (Parameter prm in sUser.Parameters) {



                if (prm.Definition.Name == "B1")

                    dB1 = prm.AsDouble();



                if (prm.Definition.Name == "tf1")

                    dt1 = prm.AsDouble();

            }



            foreach (Parameter prm in sUser.Parameters) {



                if (prm.Definition.Name == "B2" && prm.AsDouble() == 0)

                    prm.Set(dB1);



                if (prm.Definition.Name == "tf2" && prm.AsDouble() == 0)

                    prm.Set(dt1);

            }

        }



        /// <summary>
        /// Copies tf1 into tf2 when tf2 is zero, and sets C to one model length unit (1 /
        /// LengthRatio) when it is at most 1 in Revit units.
        /// </summary>
        private void CheckBoxSize(Gen.Section GenSect, FamilySymbol sUser) {

            double dGu = 0;



            foreach (Parameter prm in sUser.Parameters) {



                if (prm.Definition.Name == "tf1")

                    dGu = prm.AsDouble();

            }



            foreach (Parameter prm in sUser.Parameters) {



                if (prm.Definition.Name == "tf2" && prm.AsDouble() == 0)

                    prm.Set(dGu);



                if (prm.Definition.Name == "C" && prm.AsDouble() <= 1)

                    prm.Set(1 / MgtCompareBase.UnitFactor.LengthRatio);

            }



        }

        /// <summary>
        /// Sets C to one model length unit when it is at most 1, the same rule as the C check in
        /// CheckBoxSize.
        /// </summary>
        private void CheckDoubleAngleSize(Gen.Section GenSect, FamilySymbol sUser) {

            foreach (Parameter prm in sUser.Parameters) {



                if (prm.Definition.Name == "C" && prm.AsDouble() <= 1)

                    prm.Set(1 / MgtCompareBase.UnitFactor.LengthRatio);

            }

        }

        /// <summary>
        /// For each revised section that differs from its original, finds the Revit symbol recorded
        /// under the section key and writes D1 into its b parameter and D2 into its h parameter, in
        /// Revit units. Sections without an original, or whose recorded id is 1 or less, are
        /// skipped.
        /// </summary>
        private bool UpdateSections_Org() {
            foreach (int key in ImptDatabase.RevisedSections.Keys) {
                Gen.Section revSec = ImptDatabase.RevisedSections[key];
                if (ImptDatabase.OriginalSections.ContainsKey(key)) {
                    Gen.Section orgSec = ImptDatabase.OriginalSections[key];
                    if (revSec.CompareTo(orgSec) != 0) {
                        ElementId secID = IDMAP.GetRevitID(key, "section");
                        if (secID.IntegerValue > 1) {
                            FamilySymbol secty1 = RvtManager.Instance.RvtDoc.GetElement(secID) as FamilySymbol;
                            if (null != secty1) {
                                foreach (Parameter param in secty1.Parameters) {
                                    string propname = param.Definition.Name;
                                    if (propname == "b") {
                                        double val = param.AsDouble();
                                        param.Set(revSec.D1 / MgtCompareBase.UnitFactor.LengthRatio);
                                    }
                                    else if (propname == "h") {
                                        double val = param.AsDouble();
                                        param.Set(revSec.D2 / MgtCompareBase.UnitFactor.LengthRatio);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Does no work and always returns true, so Run's thickness step never stops the import.
        /// </summary>
        private bool UpdateThicknesses() {
            return true;
        }
        /// <summary>
        /// For each revised thickness that differs from its original, finds the floor type recorded
        /// under s-thickness and the wall type under w-thickness and assigns the new width, in
        /// Revit units, to the first layer in the list returned by GetLayers.
        /// </summary>
        private bool UpdateModelWithRevisedMGTThickness() {
            foreach (int key in ImptDatabase.RevisedThicknesses.Keys) {
                Gen.Thickness revTHK = ImptDatabase.RevisedThicknesses[key];
                if (ImptDatabase.OriginalThicknesses.ContainsKey(key)) {
                    Gen.Thickness orgTHK = ImptDatabase.OriginalThicknesses[key];
                    if (revTHK.CompareTo(orgTHK) != 0) {
                        ElementId secID1 = IDMAP.GetRevitID(key, "s-thickness");
                        if (secID1.IntegerValue > 1) {
                            FloorType ty1 = RvtManager.Instance.RvtDoc.GetElement(secID1) as FloorType;
                            if (null != ty1) {
                                CompoundStructure cs = ty1.GetCompoundStructure();
                                if (null != cs && cs.LayerCount > 0) {
                                    ty1.GetCompoundStructure().GetLayers()[0].Width = revTHK.dTHIK_IN / MgtCompareBase.UnitFactor.LengthRatio;
                                }
                            }
                        }
                        ElementId secID = IDMAP.GetRevitID(key, "w-thickness");
                        if (secID.IntegerValue > 1) {
                            WallType ty = RvtManager.Instance.RvtDoc.GetElement(secID) as WallType;
                            if (null != ty) {
                                CompoundStructure cs = ty.GetCompoundStructure();
                                if (null != cs && cs.LayerCount > 0) {
                                    ty.GetCompoundStructure().GetLayers()[0].Width = revTHK.dTHIK_IN / MgtCompareBase.UnitFactor.LengthRatio;
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }
        #endregion

        #region Converting Methods
        /// <summary>
        /// Writes the beam end elevations only when their magnitude exceeds 0.1 in model units,
        /// converted to Revit units; for example 0.05 leaves the parameter as it is while -2.0 is
        /// written. A missing parameter is skipped.
        /// </summary>
        private void setNewElevationParameter(FamilyInstance inst, ref double[] newElevation) {

            if (0.1 < newElevation[0] || -0.1 > newElevation[0]) {
                Parameter param = inst.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END0_ELEVATION);
                if (null != param) {
                    param.Set(newElevation[0] / MgtCompareBase.UnitFactor.LengthRatio);
                }
            }
            if (0.1 < newElevation[1] || -0.1 > newElevation[1]) {
                Parameter param = inst.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END1_ELEVATION);
                if (null != param) {
                    param.Set(newElevation[1] / MgtCompareBase.UnitFactor.LengthRatio);
                }
            }
        }
        /// <summary>
        /// Assigns the Revit material mapped for the imported material key to the first
        /// material-reference parameter of the instance. A key missing from RevisedMaterials
        /// throws, except 9999, which is replaced by the first key of RevisedMaterials. When no
        /// Revit material was recorded for the key, the instance is left as it is.
        /// </summary>
        private void SetRevisedMaterial(ref FamilyInstance fi, int iMat) {

            if (!ImptDatabase.RevisedMaterials.ContainsKey(iMat)) {
                // xml 파일과 mapping 매치하여 예상 못한 에러 발생하여 
                if (9999 == iMat)
                    iMat = ImptDatabase.RevisedMaterials.First().Key;
                else
                    throw new Exception("Can not find iMatKey in revised Material Map");
            }

            Material rvtmatl = null;
            // Linear scan over the material table; its keys are unique, so at most one entry
            // matches.
            foreach (DictionaryEntry d in ImptDatabase.Materials.revitMatl) {
                if ((int)d.Key == iMat) {
                    rvtmatl = d.Value as Material;
                }
            }
            if (null != rvtmatl) {
                foreach (Parameter param in fi.Parameters) {
                    if (param.Definition.GetDataType() == SpecTypeId.Reference.Material) {
                        var id = rvtmatl.Id;
                        param.Set(id);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Wall variant of the same lookup, without the 9999 substitution: any key missing from
        /// RevisedMaterials throws.
        /// </summary>
        private void SetRevisedMaterial(ref Wall wall, int iMat) {
            if (!ImptDatabase.RevisedMaterials.ContainsKey(iMat)) {
                throw new Exception("Can not find iMatKey in revised Material Map");
            }

            Material rvtmatl = null;
            foreach (DictionaryEntry d in ImptDatabase.Materials.revitMatl) {
                if ((int)d.Key == iMat) {
                    rvtmatl = d.Value as Material;
                }
            }
            if (null != rvtmatl) {
                foreach (Parameter param in wall.Parameters) {
                    if (param.Definition.GetDataType() == SpecTypeId.Reference.Material) {
                        var id = rvtmatl.Id;
                        param.Set(id);
                        break;
                    }
                }
            }

        }
        /// <summary>
        /// Floor variant of the same lookup, without the 9999 substitution: any key missing from
        /// RevisedMaterials throws.
        /// </summary>
        private void SetRevisedMaterial(ref Floor fl, int iMat) {
            if (!ImptDatabase.RevisedMaterials.ContainsKey(iMat)) {
                throw new Exception("Can not find iMatKey in revised Material Map");
            }

            Material rvtmatl = null;
            foreach (DictionaryEntry d in ImptDatabase.Materials.revitMatl) {
                if ((int)d.Key == iMat) {
                    rvtmatl = d.Value as Material;
                }
            }
            if (null != rvtmatl) {
                foreach (Parameter param in fl.Parameters) {
                    if (param.Definition.GetDataType() == SpecTypeId.Reference.Material) {
                        var id = rvtmatl.Id;
                        param.Set(id);
                        break;
                    }
                }
            }

        }

        #endregion

        #region Converting Methods for Sections and Floor
        /// <summary>
        /// Returns the first FloorType, in the ID map's enumeration order, that an s-thickness
        /// entry points to and that still exists in the document, or null when there is none.
        /// </summary>
        private FloorType getDefaultFloorTypeId()
        {
            foreach (DictionaryEntry ent in ImptDatabase.IDs.Mapping)
            {
                var elemid = (IDMAP)ent.Value;
                if (elemid.type == "s-thickness")
                {
                    var elemId = new ElementId(elemid.revit.IntegerValue);
                    var wty = RvtManager.Instance.RvtDoc.GetElement(elemId) as FloorType;
                    if (null != wty)
                    {
                        return wty;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Linear search over all floor types by exact name; null when absent.
        /// </summary>
        private FloorType getFloorTypeByName(string myName)
        {
            var shapes = new FilteredElementCollector(RvtManager.Instance.RvtDoc);
            var iclassFilter = shapes.OfClass(typeof(FloorType));
            var instanceShapes = iclassFilter.ToElements();

            foreach (FloorType bsi in instanceShapes)
            {
                if (bsi.Name == myName)
                {
                    return bsi;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns a floor type for the revised thickness of iPROP. A zero thickness gives null. A
        /// thickness with an original and a recorded type reuses that type, resizing its layer in
        /// place when its Default Thickness differs, which affects every floor of that type.
        /// Otherwise a type named FLOORTYPE plus the thickness is reused, or duplicated from the
        /// default s-thickness type; for example a thickness of 200 looks for FLOORTYPE 200.
        /// </summary>
        private FloorType GetFloorType(int iPROP) {

            Gen.Thickness gt = ImptDatabase.RevisedThicknesses[iPROP];

            if (gt.dTHIK_IN == 0)
                return null;

            double val = gt.dTHIK_IN / MgtCompareBase.UnitFactor.LengthRatio;

            string typename = string.Format("FLOORTYPE {0}", gt.dTHIK_IN);

            FloorType rvtType = null;
            ICollection<Element> collection;

            if (ImptDatabase.OriginalThicknesses.ContainsKey(iPROP)) {
                ElementId id0 = IDMAP.GetRevitID(iPROP, "s-thickness");
                if (id0.IntegerValue > 1) {
                    rvtType = RvtManager.Instance.RvtDoc.GetElement(id0) as FloorType;

                    double depth = 0;
                    foreach (Parameter p in rvtType.Parameters) {
                        if (p.Definition.Name == "Default Thickness") {
                            depth = p.AsDouble();
                        }
                    }

                    // Exact double comparison: any difference, however small, leads to the layer
                    // being rewritten.
                    if (depth == val) {
                        return rvtType;
                    }
                    else {
                        CompoundStructure cs = rvtType.GetCompoundStructure();
                        if (null != cs && cs.LayerCount > 0) {
                            IList<CompoundStructureLayer> layers = cs.GetLayers();
                            // Only the first layer with a positive width is resized; for example
                            // in layers of width 0, 0.5 and 0.1 the 0.5 layer gets the new width.
                            for (int i = 0; i < cs.LayerCount; i++) {
                                if (layers[i].Width > 0) {
                                    cs.SetLayerWidth(i, val);
                                    break;
                                }
                            }
                            rvtType.SetCompoundStructure(cs);
                        }
                        return rvtType;
                    }
                }
            }
            else {          // user 정의 thickness
                rvtType = getDefaultFloorTypeId();
            }

            var coll = new FilteredElementCollector(RvtManager.Instance.RvtDoc);
            collection = coll.OfClass(typeof(FloorType)).ToElements();

            // Without a base type, only an existing type of the expected name can be returned;
            // otherwise the result is null.
            if (null == rvtType) {
                foreach (FloorType ty in collection) {
                    if (ty.Name == typename) {
                        rvtType = ty;
                        return rvtType;
                    }
                }
            }

            // With a base type, an existing type of the expected name wins over duplicating the
            // base, so repeated thicknesses share one type.
            if (null != rvtType) {

                FloorType ty = getFloorTypeByName(typename);
                if (null == ty) {
                    rvtType = rvtType.Duplicate(typename) as FloorType;
                    CompoundStructure cs = rvtType.GetCompoundStructure();
                    if (null != cs && cs.LayerCount > 0) {
                        IList<CompoundStructureLayer> layers = cs.GetLayers();
                        for (int i = 0; i < cs.LayerCount; i++) {
                            if (layers[i].Width > 0) {
                                cs.SetLayerWidth(i, val);
                                break;
                            }
                        }
                        rvtType.SetCompoundStructure(cs);
                    }
                }
                else {
                    rvtType = ty;
                }
            }

            return rvtType;
        }
        private WallType getDefaultWallTypeId()
        {
            foreach (DictionaryEntry ent in ImptDatabase.IDs.Mapping)
            {
                var elemid = (IDMAP)ent.Value;
                if (elemid.type == "w-thickness")
                {
                    var elemId = new ElementId(elemid.revit.IntegerValue);
                    var wty = RvtManager.Instance.RvtDoc.GetElement(elemId) as WallType;
                    if (null != wty)
                    {
                        return wty;
                    }
                }
            }
            return null;
        }
        private WallType getWalltypeByName(string myName)
        {
            var shapes = new FilteredElementCollector(RvtManager.Instance.RvtDoc);
            var iclassFilter = shapes.OfClass(typeof(WallType));
            var instanceShapes = iclassFilter.ToElements();

            foreach (WallType bsi in instanceShapes)
            {
                if (bsi.Name == myName)
                {
                    return bsi;
                }
            }
            return null;
        }
        /// <summary>
        /// Wall counterpart of GetFloorType, comparing WallType.Width exactly and naming types
        /// WALLTYPE plus the thickness; a zero thickness is not rejected here. When neither a
        /// recorded type nor a default exists and no type has the expected name, the first basic
        /// wall type with positive width becomes the base.
        /// </summary>
        private WallType GetWallType(int iPROP)
        {
            Gen.Thickness gt = ImptDatabase.RevisedThicknesses[iPROP];
            double val = gt.dTHIK_IN / MgtCompareBase.UnitFactor.LengthRatio;

            string typename = string.Format("WALLTYPE {0}", gt.dTHIK_IN);

            WallType rvtType = null;
            ICollection<Element> collection;

            if (ImptDatabase.OriginalThicknesses.ContainsKey(iPROP)) {
                ElementId id0 = IDMAP.GetRevitID(iPROP, "w-thickness");
                if (id0.IntegerValue > 1) {
                    rvtType = RvtManager.Instance.RvtDoc.GetElement(id0) as WallType;
                    if (rvtType.Width == val) {
                        return rvtType;
                    }
                    CompoundStructure cs = rvtType.GetCompoundStructure();
                    if (null != cs && cs.LayerCount > 0) {
                        IList<CompoundStructureLayer> layers = cs.GetLayers();
                        for (int i = 0; i < cs.LayerCount; i++) {
                            if (layers[i].Width > 0) {
                                cs.SetLayerWidth(i, val);
                                break;
                            }
                        }
                        rvtType.SetCompoundStructure(cs);
                    }
                    return rvtType;
                }
            }
            else {
                rvtType = getDefaultWallTypeId();
            }

            var coll = new FilteredElementCollector(RvtManager.Instance.RvtDoc);
            collection = coll.OfClass(typeof(WallType)).ToElements();

            if (null == rvtType) {
                foreach (WallType ty in collection) {
                    if (ty.Name == typename) {
                        rvtType = ty;
                        return rvtType;
                    }
                }
            }
            if (null == rvtType) {
                foreach (WallType ty in collection) {
                    if (ty.Kind == WallKind.Basic && ty.Width > 0) {
                        rvtType = ty;
                        break;
                    }
                }
            }
            if (null != rvtType) {

                WallType ty = getWalltypeByName(typename);
                if (null == ty) {
                    rvtType = rvtType.Duplicate(typename) as WallType;

                    CompoundStructure cs = rvtType.GetCompoundStructure();
                    if (null != cs && cs.LayerCount > 0) {
                        IList<CompoundStructureLayer> layers = cs.GetLayers();
                        for (int i = 0; i < cs.LayerCount; i++) {
                            if (layers[i].Width > 0) {
                                cs.SetLayerWidth(i, val);
                                break;
                            }
                        }
                        rvtType.SetCompoundStructure(cs);
                    }
                }
                else {
                    rvtType = ty;
                }
            }

            return rvtType;
        }

        /// <summary>
        /// Resets the host records and type caches, then creates one Revit element per member whose
        /// category is enabled in modelInfo; member types not listed in the switch pass through
        /// unfiltered. A failing member is logged by AddNewRevitGeometryMember and the loop
        /// continues; the method returns true regardless.
        /// </summary>
        private bool MakeElements() {
            openingElemId = new Dictionary<int, ElementId>();
            rebarElemId = new Dictionary<int, ElementId>();

            dictFloorType = new Dictionary<(int, int), FloorType>();
            dictFoundationFloorType = new Dictionary<(int, int), FloorType>();
            walldictionary = new Dictionary<(int, int), WallType>();

            foreach (DictionaryEntry de in ImptDatabase.GeomMembers.Originals) {
                var psm = (MGeometryMember)de.Value;
                switch (psm.memberType) {
                    case GeometryMemberType.BEAM:
                        if (!ExCmdNgen2Rvt.Instance.modelInfo.bAnalBeam) continue;
                        break;
                    case GeometryMemberType.COLUMN:
                        if (!ExCmdNgen2Rvt.Instance.modelInfo.bAnalColumn) continue;
                        break;
                    case GeometryMemberType.BRACE:
                        if (!ExCmdNgen2Rvt.Instance.modelInfo.bAnalBrace) continue;
                        break;
                    case GeometryMemberType.WALL:
                        if (!ExCmdNgen2Rvt.Instance.modelInfo.bAnalWall) continue;
                        break;
                    case GeometryMemberType.SLAB:
                        if (!ExCmdNgen2Rvt.Instance.modelInfo.bAnalFloor) continue;
                        break;
                    case GeometryMemberType.FOOTING_ISO:
                    case GeometryMemberType.FOOTING_STRIP:
                    case GeometryMemberType.FOOTING_MAT:
                        if (!ExCmdNgen2Rvt.Instance.modelInfo.bAnalFoundation) continue;
                        break;
                }
                AddNewRevitGeometryMember(psm);
            }
            return true;
        }

        /// <summary>
        /// Finds or creates the base and top levels for a line member and picks the lower end as
        /// the start point. Elevations are keyed by rounding to whole Revit units, so ends at 0.2
        /// and 10.4 use keys 0 and 10, and equal keys make base and top the same level with end 1
        /// as start. A missing level is created at the exact elevation and named Level plus the
        /// table size plus one. Always returns true.
        /// </summary>
        private bool GetBaseTopLevelsByNodes(ref XYZ endP1, ref XYZ endP2, ref Level baseLevel, ref Level topLevel, ref XYZ startPoint) {
            bool bRet = true;

            int iElevP1 = (int)Math.Round(endP1.Z);
            Level level_P1 = (Level)RvtLevels[iElevP1];

            int iElevP2 = (int)Math.Round(endP2.Z);
            Level level_P2 = (Level)RvtLevels[iElevP2];

            if (iElevP1 == iElevP2) {
                if (null != level_P1) {
                    baseLevel = level_P1;
                }
                else {
                    baseLevel = Autodesk.Revit.DB.Level.Create(RvtManager.Instance.RvtDoc, endP1.Z);
                    baseLevel.Name = "Level " + (RvtLevels.Count + 1).ToString();
                    RvtLevels.Add((int)Math.Round(endP1.Z), baseLevel);
                }
                topLevel = baseLevel;
                startPoint = endP1;
            }
            else if (endP1.Z < endP2.Z) {
                if (null != level_P1) {
                    baseLevel = level_P1;
                }
                else {
                    baseLevel = Autodesk.Revit.DB.Level.Create(RvtManager.Instance.RvtDoc, endP1.Z);
                    baseLevel.Name = "Level " + (RvtLevels.Count + 1).ToString();
                    RvtLevels.Add((int)Math.Round(endP1.Z), baseLevel);
                }

                if (null != level_P2) {
                    topLevel = level_P2;
                }
                else {
                    topLevel = Autodesk.Revit.DB.Level.Create(RvtManager.Instance.RvtDoc, endP2.Z);
                    topLevel.Name = "Level " + (RvtLevels.Count + 1).ToString();
                    RvtLevels.Add((int)Math.Round(endP2.Z), topLevel);
                }
                startPoint = endP1;
            }
            else {
                if (null != level_P1) {
                    topLevel = level_P1;
                }
                else {
                    topLevel = Autodesk.Revit.DB.Level.Create(RvtManager.Instance.RvtDoc, endP1.Z);
                    topLevel.Name = "Level " + (RvtLevels.Count + 1).ToString();
                    RvtLevels.Add((int)Math.Round(endP1.Z), topLevel);
                }

                if (null != level_P2) {
                    baseLevel = level_P2;
                }
                else {
                    baseLevel = Autodesk.Revit.DB.Level.Create(RvtManager.Instance.RvtDoc, endP2.Z);
                    baseLevel.Name = "Level " + (RvtLevels.Count + 1).ToString();
                    RvtLevels.Add((int)Math.Round(endP2.Z), baseLevel);
                }
                startPoint = endP2;
            }
            return bRet;
        }
        private Level GetLevelsByNodes(XYZ endP1) {
            return GetLevelsByNodes(endP1.Z);
        }
        /// <summary>
        /// Same rounding and create-on-miss rule for a single elevation; for example 3.49 and 2.6
        /// both map to key 3, so the second call reuses the level created at 3.49.
        /// </summary>
        private Level GetLevelsByNodes(double dZ) {
            int iElevP1 = (int)Math.Round(dZ);
            Level level_P1 = (Level)RvtLevels[iElevP1];
            if (null == level_P1) {
                level_P1 = Autodesk.Revit.DB.Level.Create(RvtManager.Instance.RvtDoc, dZ);
                level_P1.Name = "Level " + (RvtLevels.Count + 1).ToString();
                RvtLevels.Add((int)Math.Round(dZ), level_P1);
            }
            return level_P1;
        }
        /// <summary>
        /// A slab counts as sloped when its normal deviates from +Z by more than the radian
        /// tolerance; a normal pointing straight down, at pi from +Z, also counts as sloped.
        /// </summary>
        private bool IsSlopedSlab(GeometryMemberType memberType, XYZ normal) {
            if (memberType != GeometryMemberType.SLAB)
                return false;
            if (Math.Abs(normal.AngleTo(XYZ.BasisZ) - 0) > RvtManager.Instance.CalcTolerance.Radian)
                return true;
            return false;
        }
        /// <summary>
        /// Returns the edge end with the lowest Z in Revit units, starting from the first edge's
        /// start; a candidate replaces the current point only when CompareDouble reports it lower.
        /// The list must not be empty.
        /// </summary>
        private XYZ GetStartSlopedArrow(List<EdgeInfo> edgeInfos) {
            double[] pos1 = edgeInfos.First().Pos1;
            XYZ startPoint = new XYZ(pos1[0] / MgtCompareBase.UnitFactor.LengthRatio, pos1[1] / MgtCompareBase.UnitFactor.LengthRatio, pos1[2] / MgtCompareBase.UnitFactor.LengthRatio);
            foreach (EdgeInfo edgeInfo in edgeInfos) {
                if (MathFunction.CompareDouble(startPoint.Z, edgeInfo.Pos1[2] / MgtCompareBase.UnitFactor.LengthRatio) == Compare_Result.Greater) {
                    startPoint = new XYZ(edgeInfo.Pos1[0] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Pos1[1] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Pos1[2] / MgtCompareBase.UnitFactor.LengthRatio);
                }
                if(MathFunction.CompareDouble(startPoint.Z, edgeInfo.Pos2[2] / MgtCompareBase.UnitFactor.LengthRatio) == Compare_Result.Greater) {
                    startPoint = new XYZ(edgeInfo.Pos2[0] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Pos2[1] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Pos2[2] / MgtCompareBase.UnitFactor.LengthRatio);
                }
            }
            return startPoint;
        }
        /// <summary>
        /// Computes the XY bounding box of all edge ends in Revit units, widening only when
        /// CompareDouble reports a difference. The list must not be empty; the result is always
        /// true.
        /// </summary>
        private bool GetMinMaxOfPlane(List<EdgeInfo> edgeInfos, out System.Windows.Point maxPoint, out System.Windows.Point minPoint) {
            double[] pos1 = edgeInfos.First().Pos1;
            maxPoint = new System.Windows.Point(pos1[0] / MgtCompareBase.UnitFactor.LengthRatio, pos1[1] / MgtCompareBase.UnitFactor.LengthRatio);
            minPoint = new System.Windows.Point(maxPoint.X, maxPoint.Y);

            foreach(EdgeInfo edge in edgeInfos) {
                if (MathFunction.CompareDouble(maxPoint.X, edge.Pos1[0] / MgtCompareBase.UnitFactor.LengthRatio) == Compare_Result.Less)
                    maxPoint = new System.Windows.Point(edge.Pos1[0] / MgtCompareBase.UnitFactor.LengthRatio, maxPoint.Y);
                if (MathFunction.CompareDouble(maxPoint.X, edge.Pos2[0] / MgtCompareBase.UnitFactor.LengthRatio) == Compare_Result.Less)
                    maxPoint = new System.Windows.Point(edge.Pos2[0] / MgtCompareBase.UnitFactor.LengthRatio, maxPoint.Y);

                if (MathFunction.CompareDouble(maxPoint.Y, edge.Pos1[1] / MgtCompareBase.UnitFactor.LengthRatio) == Compare_Result.Less)
                    maxPoint = new System.Windows.Point(maxPoint.X, edge.Pos1[1] / MgtCompareBase.UnitFactor.LengthRatio);
                if (MathFunction.CompareDouble(maxPoint.Y, edge.Pos2[1] / MgtCompareBase.UnitFactor.LengthRatio)  == Compare_Result.Less)
                    maxPoint = new System.Windows.Point(maxPoint.X, edge.Pos2[1] / MgtCompareBase.UnitFactor.LengthRatio);

                    if (MathFunction.CompareDouble(minPoint.X, edge.Pos1[0] / MgtCompareBase.UnitFactor.LengthRatio) == Compare_Result.Greater)
                    minPoint = new System.Windows.Point(edge.Pos1[0] / MgtCompareBase.UnitFactor.LengthRatio, minPoint.Y);
                if (MathFunction.CompareDouble(minPoint.X, edge.Pos2[0] / MgtCompareBase.UnitFactor.LengthRatio) == Compare_Result.Greater)
                    minPoint = new System.Windows.Point(edge.Pos2[0] / MgtCompareBase.UnitFactor.LengthRatio, minPoint.Y);

                if (MathFunction.CompareDouble(minPoint.Y, edge.Pos1[1] / MgtCompareBase.UnitFactor.LengthRatio) == Compare_Result.Greater)
                    minPoint = new System.Windows.Point(minPoint.X, edge.Pos1[1] / MgtCompareBase.UnitFactor.LengthRatio);
                if (MathFunction.CompareDouble(minPoint.Y, edge.Pos2[1] / MgtCompareBase.UnitFactor.LengthRatio) == Compare_Result.Greater)
                    minPoint = new System.Windows.Point(minPoint.X, edge.Pos2[1] / MgtCompareBase.UnitFactor.LengthRatio);
            }
            return true;
        }

        /// <summary>
        /// Creates the Revit element for one member. Area members are built from their edge loop,
        /// with levels from the lowest and highest edge Z and a height offset from the cardinal
        /// point; line members get levels from their first edge, a symbol from the section mapping,
        /// and justification, rotation and offsets from the offset record. The new id is recorded
        /// for openings and rebar. It returns false for an empty edge list, a wall or column whose
        /// ends share one level, a sloped slab with curved edges, or any exception, which is
        /// logged.
        /// </summary>
        private bool AddNewRevitGeometryMember(MGeometryMember memb) {

            if (memb.EdgeList.Count <= 0) return false;

            bool ret = true;
            ElementId newId = null;

            string clock = RevitMgtText.StartAddNewElement + memb.Key.ToString();
            string log = "{0:G} {1}";

            DateTime st = DateTime.Now;
            Trace.WriteLine(string.Format(log, st.ToString(), clock));

            // Only the first edge gives the member's two end points; area members read all edges
            // below.
            double[] pos1 = memb.EdgeList[0].Pos1;
            XYZ endP1 = new XYZ(pos1[0], pos1[1], pos1[2]);

            double[] pos2 = memb.EdgeList[0].Pos2;
            XYZ endP2 = new XYZ(pos2[0], pos2[1], pos2[2]);

            double scaledX1 = endP1.X / MgtCompareBase.UnitFactor.LengthRatio;
            double scaledY1 = endP1.Y / MgtCompareBase.UnitFactor.LengthRatio;
            double scaledZ1 = endP1.Z / MgtCompareBase.UnitFactor.LengthRatio;
            endP1 = new XYZ(scaledX1, scaledY1, scaledZ1);
            double scaledX2 = endP2.X / MgtCompareBase.UnitFactor.LengthRatio;
            double scaledY2 = endP2.Y / MgtCompareBase.UnitFactor.LengthRatio;
            double scaledZ2 = endP2.Z / MgtCompareBase.UnitFactor.LengthRatio;
            endP2 = new XYZ(scaledX2, scaledY2, scaledZ2);

            XYZ startPoint = endP1;

            Level levelP1 = null;
            Level levelP2 = null;
            try {
                // Offset data for the member by its key; both branches below read its cardinal
                // point.
                MOffset offset = ImptDatabase.Offsets.Originals[memb.Key] as MOffset;
                if (CommonFunction.Is2DMember(memb.memberType)) {
                    bool isWall = memb.memberType == GeometryMemberType.WALL;
                    double offLvl = 0;
                    if (isWall) {
                        // Walls shift across their thickness by cardinal point: top -0.5, centre
                        // 0, bottom +0.5 of the thickness; for example a 200 thick wall with a top
                        // cardinal point gets -100 before the added offset. Other cardinal values
                        // leave 0.
                        switch (offset.CardinalPt) {
                            case SECTOFFSET_CARDINALPOINT.T:      //Top,9
                                offLvl = -0.5;
                                break;
                            case SECTOFFSET_CARDINALPOINT.C:      //Center,5
                                offLvl = 0;
                                break;
                            case SECTOFFSET_CARDINALPOINT.B:           //Bottom,1
                                offLvl = 0.5;
                                break;
                        }
                        var thDB = ImptDatabase.RevisedThicknesses[memb.PropKey].dTHIK_IN;
                        offLvl *= thDB;
                    }

                    //Vector
                    double offSLDis = offset.AddOffYZ / MgtCompareBase.UnitFactor.LengthRatio;//접합면 위치 이동 길이
                    // Wall edges are moved along the member's local Y axis by the added offset
                    // plus the cardinal shift.
                    XYZ slabOffSet = new XYZ(memb.LocalVectorY[0] * (offSLDis + offLvl), memb.LocalVectorY[1] * (offSLDis + offLvl), memb.LocalVectorY[2] * (offSLDis + offLvl));

                    CurveArray curveArray = new CurveArray();

                    // Lowest and highest edge Z in Revit units, started from the first edge's
                    // start; they pick the levels for the element.
                    double min = memb.EdgeList[0].Pos1[2] / MgtCompareBase.UnitFactor.LengthRatio;
                    double max = memb.EdgeList[0].Pos1[2] / MgtCompareBase.UnitFactor.LengthRatio;
                    XYZ normalSlab = new XYZ(memb.LocalVectorZ[0], memb.LocalVectorZ[1], memb.LocalVectorZ[2]);
                    XYZ startArrowP = null;
                    XYZ endArrowP = null;
                    double angle = double.NaN;
                    bool isSlopedSlab = false;
                    // Sloped slabs are placed flat at the first edge's start height and tilted by
                    // a slope arrow, so every edge end is moved to that Z. This writes into the
                    // member's edge data in ImptDatabase, so later readers see the flattened
                    // heights. A curved edge ends the member with false.
                    if (IsSlopedSlab(memb.memberType, normalSlab)) {
                        double[] positions = memb.EdgeList.First().Pos1;
                        startArrowP = new XYZ(positions[0] / MgtCompareBase.UnitFactor.LengthRatio, positions[1] / MgtCompareBase.UnitFactor.LengthRatio, positions[2] / MgtCompareBase.UnitFactor.LengthRatio);

                        foreach (EdgeInfo edgeInfo in memb.EdgeList) {
                            if (edgeInfo.ShapeType == EdgeShapetype.ARC || edgeInfo.ShapeType == EdgeShapetype.CIRCLE || edgeInfo.ShapeType == EdgeShapetype.ELLIPSE) {
                                return false;
                            }
                            edgeInfo.Pos1[2] = startArrowP.Z * MgtCompareBase.UnitFactor.LengthRatio;
                            edgeInfo.Pos2[2] = startArrowP.Z * MgtCompareBase.UnitFactor.LengthRatio;
                        }

                        // The slope arrow follows the horizontal projection of the normal; for an
                        // upward normal the projection is reversed and the slope angle is the
                        // angle to it minus 90 degrees. For example a normal tilted 10 degrees
                        // from +Z makes 100 degrees with the reversed projection, giving 10
                        // degrees.
                        XYZ norm = new XYZ(normalSlab.X, normalSlab.Y, 0.0);
                        if (normalSlab.Z >= 0) {
                            norm *= -1;
                            angle = normalSlab.AngleTo(norm) - Math.PI / 2.0;
                        }
                        else {
                            angle = Math.PI / 2.0 - normalSlab.AngleTo(norm);
                        }
                        // The arrow ends at the start point plus 10 times the projected normal, at
                        // the same height; for a 10 degree tilt that is about 1.74 Revit units
                        // long.
                        endArrowP = new XYZ(norm.X * 10 + startArrowP.X, norm.Y * 10 + startArrowP.Y, startArrowP.Z);
                        isSlopedSlab = true;
                    }
                    List<XYZ> poses = new List<XYZ>();

                    foreach (EdgeInfo edgeInfo in memb.EdgeList) {
                        double[] strPos1 = edgeInfo.Pos1;
                        double[] strPos2 = edgeInfo.Pos2;

                        //Set Origin Point
                        if (min > strPos1[2] / MgtCompareBase.UnitFactor.LengthRatio) {
                            min = strPos1[2] / MgtCompareBase.UnitFactor.LengthRatio;
                        }
                        else if (min > strPos2[2] / MgtCompareBase.UnitFactor.LengthRatio) {
                            min = strPos2[2] / MgtCompareBase.UnitFactor.LengthRatio;
                        }

                        if (max < strPos1[2] / MgtCompareBase.UnitFactor.LengthRatio) {
                            max = strPos1[2] / MgtCompareBase.UnitFactor.LengthRatio;
                        }
                        else if (max < strPos2[2] / MgtCompareBase.UnitFactor.LengthRatio) {
                            max = strPos2[2] / MgtCompareBase.UnitFactor.LengthRatio;
                        }

                        ////Check Curve
                        XYZ startEdge = new XYZ(strPos1[0] / MgtCompareBase.UnitFactor.LengthRatio, strPos1[1] / MgtCompareBase.UnitFactor.LengthRatio, strPos1[2] / MgtCompareBase.UnitFactor.LengthRatio);
                        XYZ endEdge = new XYZ(strPos2[0] / MgtCompareBase.UnitFactor.LengthRatio, strPos2[1] / MgtCompareBase.UnitFactor.LengthRatio, strPos2[2] / MgtCompareBase.UnitFactor.LengthRatio);

                        // Wall edges get the thickness shift here; floors and footings keep their
                        // edge positions and are offset through a parameter after creation.
                        if (isWall) {
                            startEdge += slabOffSet;
                            endEdge += slabOffSet;
                        }

                        if (edgeInfo.ShapeType == EdgeShapetype.ARC) {
                            XYZ m_arcCenter = new XYZ(edgeInfo.Center[0] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Center[1] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Center[2] / MgtCompareBase.UnitFactor.LengthRatio);
                            XYZ arcnormal = new XYZ(edgeInfo.Normal[0], edgeInfo.Normal[1], edgeInfo.Normal[2]);
                            double rad = m_arcCenter.DistanceTo(startEdge);
                            var arcAdder = m_arcCenter + Transform.CreateRotation(arcnormal, Math.PI * 0.5).OfVector(((startEdge - endEdge).Normalize()).Multiply(rad));

                            // The arc's middle point is computed from the unshifted centre, so it
                            // gets the same shift as the wall ends.
                            if (isWall) {
                                arcAdder += slabOffSet;
                            }

                            Arc theArc = Arc.Create(startEdge, endEdge, arcAdder);
                            curveArray.Append(theArc);
                        }
                        else if (edgeInfo.ShapeType == EdgeShapetype.CIRCLE) {
                            XYZ m_arcCenter = new XYZ(edgeInfo.Center[0] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Center[1] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Center[2] / MgtCompareBase.UnitFactor.LengthRatio);
                            XYZ arcnormal = new XYZ(edgeInfo.Normal[0], edgeInfo.Normal[1], edgeInfo.Normal[2]);
                            // For member circles the temporary end lies opposite the RefDir
                            // direction, one radius from the centre.
                            XYZ xVec = new XYZ(edgeInfo.RefDir[0], edgeInfo.RefDir[1], edgeInfo.RefDir[2]);
                            double rad = m_arcCenter.DistanceTo(startEdge);
                            endEdge = xVec * -1 * rad + m_arcCenter;

                            var arcAdder = m_arcCenter + Transform.CreateRotation(arcnormal, Math.PI * 0.5).OfVector(((startEdge - endEdge).Normalize()).Multiply(rad));
                            Arc arc = Arc.Create(startEdge, endEdge, arcAdder); curveArray.Append(arc);
                            var arcAdderNeg = m_arcCenter + Transform.CreateRotation(arcnormal * -1, Math.PI * 0.5).OfVector(((startEdge - endEdge).Normalize()).Multiply(rad));
                            Arc theArc = Arc.Create(endEdge, startEdge, arcAdderNeg); curveArray.Append(theArc);
                        }
                        else if (edgeInfo.ShapeType == EdgeShapetype.ELLIPSE) {
                            XYZ m_elCenter = new XYZ(edgeInfo.Center[0] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Center[1] / MgtCompareBase.UnitFactor.LengthRatio, edgeInfo.Center[2] / MgtCompareBase.UnitFactor.LengthRatio);
                            XYZ m_elnormal = new XYZ(edgeInfo.Normal[0], edgeInfo.Normal[1], edgeInfo.Normal[2]);
                            XYZ m_xdir = new XYZ(edgeInfo.RefDir[0], edgeInfo.RefDir[1], edgeInfo.RefDir[2]);
                            XYZ m_ydir = null;
                            MathFunction.XYZNormalize(m_xdir, out m_xdir);
                            MathFunction.XYZNormalize(m_elnormal, out m_elnormal);
                            MathFunction.XYZCross(m_xdir, m_elnormal, out m_ydir);
                            m_ydir *= -1;

                            double vectorOthermajor = edgeInfo.ShapeType == EdgeShapetype.ELLIPSE ? edgeInfo.RadiusMinor : edgeInfo.RadiusMajor;

                            Curve elcurve1 = Ellipse.CreateCurve(m_elCenter, edgeInfo.RadiusMajor / MgtCompareBase.UnitFactor.LengthRatio, vectorOthermajor / MgtCompareBase.UnitFactor.LengthRatio, m_xdir, m_ydir, 0, Math.PI);
                            curveArray.Append(elcurve1);

                            Curve elcurve2 = Ellipse.CreateCurve(m_elCenter, edgeInfo.RadiusMajor / MgtCompareBase.UnitFactor.LengthRatio, vectorOthermajor / MgtCompareBase.UnitFactor.LengthRatio, m_xdir, m_ydir, Math.PI, 2 * Math.PI);
                            curveArray.Append(elcurve2);
                        }
                        else {
                            curveArray.Append((Curve)Line.CreateBound(startEdge, endEdge));
                        }
                    }

                    // Levels come from the rounded lowest and highest edge heights; floors and
                    // footings are placed on the lower one, walls use both.
                    levelP1 = GetLevelsByNodes(min);
                    levelP2 = GetLevelsByNodes(max);

                    switch (memb.memberType) {
                        case GeometryMemberType.SLAB:
                            (int, int) keys = (memb.PropKey, memb.MatlKey);
                            // Floor types are cached per (section, material) key; a new type
                            // duplicates the document's default floor type under a unique numeric
                            // name taken from the cache size, for example 0 for the first.
                            FloorType ft = null;
                            if (dictFloorType.ContainsKey(keys)) {
                                ft = dictFloorType[keys];
                            }
                            if (null == ft) {
                                ft = RvtManager.Instance.RvtDoc.GetElement(RvtManager.Instance.RvtDoc.GetDefaultElementTypeId(ElementTypeGroup.FloorType)) as FloorType;
                                int newfloorNum = dictFloorType.Count();
                                string name = newfloorNum.ToString();
                                name = GetUniqueFloorTypeName(name); 
                                ft = ft.Duplicate(name) as FloorType;

                                CompoundStructure cs = ft.GetCompoundStructure();
                                // A negative index means the structure has no structural layer, so
                                // material and width stay as in the default type.
                                if (cs.StructuralMaterialIndex >= 0) {
                                    if (ImptDatabase.Materials.revitMatl.ContainsKey(memb.MatlKey)) {
                                        var matlRvt = ImptDatabase.Materials.revitMatl[memb.MatlKey] as Material;
                                        cs.SetMaterialId(cs.StructuralMaterialIndex, matlRvt.Id);
                                    }
                                    if (ImptDatabase.RevisedThicknesses.ContainsKey(memb.PropKey)) {
                                        // The structural layer takes the revised thickness stored
                                        // for this property key.
                                        cs.SetLayerWidth(cs.StructuralMaterialIndex, ImptDatabase.RevisedThicknesses[memb.PropKey].dTHIK_IN);
                                    }
                                    ft.SetCompoundStructure(cs);
                                }
                                dictFloorType.Add(keys, ft);
                            }

                            // Sloped slabs use the slope arrow and angle computed above; others
                            // are placed flat on the lower level.
                            if (isSlopedSlab) {
                                newId = PlaceSlopedSlab(curveArray, levelP1, Line.CreateBound(startArrowP, endArrowP), angle, ft);
                            }
                            else {
                                newId = PlaceSlab(curveArray, levelP1, ft);
                            }
                            break;
                        case GeometryMemberType.WALL:
                            {
                                // A wall whose lowest and highest edges round to one level has the
                                // same base and top constraint, so it is not created and the
                                // member returns false.
                                if (levelP1 == levelP2)
                                    return false;

                                (int, int) key = (memb.PropKey, memb.MatlKey);
                                WallType wtp = null;
                                if (walldictionary.ContainsKey(key)) {
                                    wtp = walldictionary[key];
                                }
                                if (null == wtp) {
                                    // Wall types follow the same per-key cache and naming scheme
                                    // as floor types, starting from the default wall type; a null
                                    // structure is tolerated here.
                                    wtp = RvtManager.Instance.RvtDoc.GetElement(RvtManager.Instance.RvtDoc.GetDefaultElementTypeId(ElementTypeGroup.WallType)) as WallType;
                                    int newWallNum = walldictionary.Count();
                                    string name = newWallNum.ToString();

                                    name = GetUniqueWallTypeName(name);
                                    wtp = wtp.Duplicate(name) as WallType;
                                    CompoundStructure cs = wtp.GetCompoundStructure();
                                    if (null!=cs && cs.StructuralMaterialIndex >= 0) {
                                        if (ImptDatabase.Materials.revitMatl.ContainsKey(memb.MatlKey)) {
                                            var matlRvt = ImptDatabase.Materials.revitMatl[memb.MatlKey] as Material;
                                            cs.SetMaterialId(cs.StructuralMaterialIndex, matlRvt.Id);
                                        }
                                        if(ImptDatabase.RevisedThicknesses.ContainsKey(memb.PropKey)) {
                                            cs.SetLayerWidth(cs.StructuralMaterialIndex, ImptDatabase.RevisedThicknesses[memb.PropKey].dTHIK_IN);
                                        }
                                        wtp.SetCompoundStructure(cs);
                                    }
                                    walldictionary.Add(key, wtp);
                                }
                                newId = PlaceWall(curveArray, levelP1, levelP2, wtp);

                                break;
                            }
                        case GeometryMemberType.FOOTING_ISO:
                        case GeometryMemberType.FOOTING_STRIP:
                        case GeometryMemberType.FOOTING_MAT:
                            (int, int) foundationKeys = (memb.PropKey, memb.MatlKey);
                            FloorType foft = null;
                            if (dictFoundationFloorType.ContainsKey(foundationKeys)) {
                                foft = dictFoundationFloorType[foundationKeys];
                            }
                            if (null == foft) {
                                // Footings use the first foundation-slab floor type of the
                                // structural foundation category as their base; FirstOrDefault
                                // yields null when the document has none.
                                foft = new FilteredElementCollector(RvtManager.Instance.RvtDoc)
                                    .WherePasses(new ElementClassFilter(typeof(FloorType)))
                                    .WherePasses(new ElementCategoryFilter(BuiltInCategory.OST_StructuralFoundation))
                                    .Cast<FloorType>()
                                    .Where(e => e.IsFoundationSlab).FirstOrDefault();

                                int newfloorNum = dictFoundationFloorType.Count();
                                string name = newfloorNum.ToString();
                                name = GetUniqueFloorTypeName(name);
                                foft = foft.Duplicate(name) as FloorType;

                                CompoundStructure cs = foft.GetCompoundStructure();
                                if (cs.StructuralMaterialIndex >= 0) {
                                    if (ImptDatabase.Materials.revitMatl.ContainsKey(memb.MatlKey)) {
                                        var matlRvt = ImptDatabase.Materials.revitMatl[memb.MatlKey] as Material;
                                        cs.SetMaterialId(cs.StructuralMaterialIndex, matlRvt.Id);
                                    }
                                    if (ImptDatabase.RevisedThicknesses.ContainsKey(memb.PropKey)) {
                                        cs.SetLayerWidth(cs.StructuralMaterialIndex, ImptDatabase.RevisedThicknesses[memb.PropKey].dTHIK_IN);
                                    }
                                    foft.SetCompoundStructure(cs);
                                }
                                dictFoundationFloorType.Add(foundationKeys, foft);

                            }

                            XYZ normal = new XYZ(0, 0, 1);
                            CurveLoop curveLoop = new CurveLoop();
                            foreach (Curve curve in curveArray) {
                                curveLoop.Append(curve);
                            }
                            var curveLoops = new List<CurveLoop>();
                            curveLoops.Add(curveLoop);
                            // Footings are always placed flat on the lower level.
                            newId = Floor.Create(RvtManager.Instance.RvtDoc, curveLoops, foft.Id, levelP1.Id).Id;
                            break;
                    }
                    // Members with openings remember their host here for MakeOpening.
                    if (ImptDatabase.Openings.Originals.Contains(memb.Key)) {
                        openingElemId.Add(memb.Key, newId);
                    }

                    // Floors and footings get a height offset above their level from the cardinal
                    // point as a fraction of thickness, reversed when local Z points down:
                    // up-facing top 0, centre 0.5, bottom 1; down-facing top 1, centre 0.5, bottom
                    // 0. For example an up-facing 200 thick slab with a bottom cardinal point gets
                    // 200 plus the added offset.
                    if (!isWall) {
                        bool isMinus = memb.LocalVectorZ[2] < 0 ? true : false;
                        if (isMinus) {
                            switch (offset.CardinalPt) {   //Cardinal Point -> Offset Option
                                case SECTOFFSET_CARDINALPOINT.T:
                                    offLvl = 1;           //Top,9
                                    break;
                                case SECTOFFSET_CARDINALPOINT.C:   //Center,5
                                    offLvl = 0.5;
                                    break;
                                case SECTOFFSET_CARDINALPOINT.B:   //Bottom,1
                                    offLvl = 0.0;
                                    break;
                            }
                        }
                        else {
                            switch (offset.CardinalPt) {
                                case SECTOFFSET_CARDINALPOINT.T:
                                    offLvl = 0;
                                    break;
                                case SECTOFFSET_CARDINALPOINT.C:   
                                    offLvl = 0.5;
                                    break;
                                case SECTOFFSET_CARDINALPOINT.B:
                                    offLvl = 1;
                                    break;
                            }
                        }

                        double thDB = ImptDatabase.RevisedThicknesses[memb.PropKey].dTHIK_IN;
                        offLvl *= thDB;
                        double offSLAB = offset.AddOffYZ / MgtCompareBase.UnitFactor.LengthRatio;//접합면 위치 추가 이동길이

                        // The added offset is negated for down-facing members before the sum is
                        // written.
                        if (isMinus) {
                            offSLAB *= -1;
                        }

                        RvtManager.Instance.RvtDoc.GetElement(newId).get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).Set(offSLAB + offLvl);
                    }

                }
                else {
                    // Line members: levels and start point come from the first edge's two ends.
                    GetBaseTopLevelsByNodes(ref endP1, ref endP2, ref levelP1, ref levelP2, ref startPoint);

                    // A column needs distinct base and top levels; beams and braces may share one
                    // level.
                    if (levelP1 == levelP2 && memb.memberType == GeometryMemberType.COLUMN)
                        return false;

                    // The mapping key mirrors the one built in UpdateSections; a key missing from
                    // usedSections makes the indexer below throw, which the catch turns into
                    // false.
                    SectionMappingKey keys = new SectionMappingKey();
                    keys.GenSectionKey = memb.PropKey;

                    switch (memb.memberType) {
                        case GeometryMemberType.BEAM:
                            keys.type = Autodesk.Revit.DB.Structure.StructuralType.Beam;
                            break;
                        case GeometryMemberType.COLUMN:
                            keys.type = Autodesk.Revit.DB.Structure.StructuralType.Column;
                            break;
                        case GeometryMemberType.BRACE:
                            keys.type = Autodesk.Revit.DB.Structure.StructuralType.Brace;
                            break;
                    }

                    SectionMappingResult smr = ExCmdNgen2Rvt.Instance.usedSections[keys];

                    FamilySymbol sym = null;
                    // Custom parameter mapping: the first symbol of the mapped family is
                    // duplicated as New family N, and each symbol parameter named as Item1 in
                    // smr.parameters receives the section dimension at the position of Item2 in
                    // the shape's parameter list; for example Item2 equal to the second name there
                    // gives D2.
                    if (smr.eMappedBy == MappedBy.Custom_Param) {
                        Gen.Section gsec = ImptDatabase.RevisedSections[keys.GenSectionKey];
                        double[] sizes = { gsec.D1, gsec.D2, gsec.D3, gsec.D4, gsec.D5, gsec.D6, gsec.D7, gsec.D8, gsec.D9, gsec.D10 };
                        int midx = Array.FindIndex(Gen.Section.Shapes, i => i == smr.GenSection.shape);
                        string[] paramNames = Gen.Section.Params[midx];

                        var symbols = Rvt.Query.Family.GetAllFamilySymbols()[smr.RvtFamName];
                        if (symbols.Count > 0) {
                            string typename = string.Format("New family {0}", nNewFamilyNum++);
                            sym = symbols[0].Duplicate(typename) as FamilySymbol;
                            foreach (Parameter param in sym.Parameters) {
                                string pn = param.Definition.Name;
                                foreach (Tuple<string, string> param3 in smr.parameters) {
                                    if (param3.Item1 == pn) {
                                        int idx = Array.FindIndex(paramNames, i => i == param3.Item2);
                                        double val = param.AsDouble();
                                        val = sizes[idx];
                                        param.Set(val);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (smr.eMappedBy == MappedBy.Auto_Norbevia_fam || smr.eMappedBy == MappedBy.Automatic) {
                        Gen.Section gsec = ImptDatabase.RevisedSections[keys.GenSectionKey];
                        string shape = gsec.shape;
                        FamilySymbol symbol = null;
                        if (keys.type == Autodesk.Revit.DB.Structure.StructuralType.Column) {
                            symbol = Rvt.Query.Family.GetColumnFamilySymbol(shape);
                        }
                        else {
                            symbol = Rvt.Query.Family.GetBeamFamilySymbol(shape);
                        }
                        string typename = "Shape " + shape + " New Type";
                        typename = GetUniqueFamilyTypeName(typename);
                        int secIndex = Gen.Section.GetSectionIndex(shape);
                        // A shape unknown to Gen.Section ends the member here with true and no
                        // element, before any duplicate is made.
                        if (secIndex < 0)
                            return true;
                        symbol = symbol.Duplicate(typename) as FamilySymbol;
                        // Sections with a DB code keep the dimensions of the duplicated symbol.
                        if( gsec.DB == "") {
                            ApplySectionSize(gsec, symbol);
                        }
                        // The Check methods receive a fresh empty section; they only read and
                        // write the symbol's parameters.
                        Gen.Section sec = new Gen.Section();
                        if (shape == "C") {
                            CheckChannelSize(sec, symbol);   ///Double Channel
                        }
                        else if (shape == "H") {

                            CheckHbeamSize(sec, symbol); //Hbeam

                        }

                        else if (shape == "B") {

                            CheckBoxSize(sec, symbol);  //Checkbox for double Tube
                        }

                        else if (shape == "2L") {

                            CheckDoubleAngleSize(sec, symbol); //Double Angle
                        }
                        sym = symbol;
                    }
                    else {
                        // Any other mapping names a family and type directly.
                        sym = Rvt.Query.Family.GetFamilySymbol(smr.RvtFamName, smr.RvtTypeName);
                    }
                    ElementId revID = IDMAP.GetRevitID(memb.PropKey, "section");
                    FamilySymbol symlink = RvtManager.Instance.RvtDoc.GetElement(revID) as FamilySymbol;
                    
                    bool useDefaultSection = false;
                    // An inactive symbol is activated and the document regenerated before
                    // instances of it are placed.
                    if (null != sym && !sym.IsActive) {
                        sym.Activate();
                        RvtManager.Instance.RvtDoc.Regenerate();
                    }

                    // Placement needs a symbol with a category; otherwise the member fails with a
                    // message naming its key.
                    if (null != sym && null != sym.Category) {

                        // Rotation angle from the offset record in degrees; 0 when there is none.
                        double angle = (offset != null) ? offset.Angle : 0;
                        YJustification yj = YJustification.Left;
                        ZJustification zj = ZJustification.Top;

                        // Cardinal points map to Revit justification with left and right swapped:
                        // a left point gives YJustification.Right, a right point Left and a centre
                        // point Origin, while the bottom, centre or top part maps to the same Z
                        // justification. Other values keep Left and Top.
                        switch (offset.CardinalPt) {
                            case SECTOFFSET_CARDINALPOINT.LB: //left bottom
                                yj = YJustification.Right;
                                zj = ZJustification.Bottom;
                                break;
                            case SECTOFFSET_CARDINALPOINT.CB: //center bottom
                                yj = YJustification.Origin;
                                zj = ZJustification.Bottom;
                                break;
                            case SECTOFFSET_CARDINALPOINT.RB: //right bottom
                                yj = YJustification.Left;
                                zj = ZJustification.Bottom;
                                break;


                            case SECTOFFSET_CARDINALPOINT.LC: //left center 
                                yj = YJustification.Right;
                                zj = ZJustification.Center;
                                break;
                            case SECTOFFSET_CARDINALPOINT.CC: //center center
                                yj = YJustification.Origin;
                                zj = ZJustification.Center;
                                break;
                            case SECTOFFSET_CARDINALPOINT.RC: //right center
                                yj = YJustification.Left;
                                zj = ZJustification.Center;
                                break;


                            case SECTOFFSET_CARDINALPOINT.LT: //left top
                                yj = YJustification.Right;
                                zj = ZJustification.Top;
                                break;
                            case SECTOFFSET_CARDINALPOINT.CT: //center top
                                yj = YJustification.Origin;
                                zj = ZJustification.Top;
                                break;
                            case SECTOFFSET_CARDINALPOINT.RT: //right top
                                yj = YJustification.Left;
                                zj = ZJustification.Top;
                                break;
                        }

                        string s1 = sym.Category.Name;

                        switch (memb.memberType) {
                            case GeometryMemberType.COLUMN:
                                double WValue = 0;
                                double hValue = 0;

                                // Columns are shifted instead of justified: half widths of -0.5, 0
                                // or 0.5 by Y justification and 0.5, 0 or -0.5 by Z justification.
                                if (yj == YJustification.Left) {
                                    WValue = -0.5;
                                }
                                else if (yj == YJustification.Right) {
                                    WValue = 0.5;
                                }
                                else {
                                    WValue = 0;
                                }

                                if (zj == ZJustification.Bottom) {
                                    hValue = 0.5;
                                }
                                else if (zj == ZJustification.Top) {
                                    hValue = -0.5;
                                }
                                else {
                                    hValue = 0;
                                }

                                Options opt = new Options();
                                GeometryElement geometry = sym.get_Geometry(opt);
                                if (geometry != null) {
                                    // The symbol's bounding box Max.Y scales the Y shift and Max.X
                                    // the Z shift, each halved; for example Max.Y 0.4 with Left
                                    // justification gives -0.5 * 0.2 = -0.1. Without geometry both
                                    // shifts are 0.
                                    BoundingBoxXYZ boundingBoxXYZ = geometry.GetBoundingBox();
                                    double temp_h = boundingBoxXYZ.Max.Y;
                                    double temp_w = boundingBoxXYZ.Max.X;
                                    WValue *= (temp_h / 2);
                                    hValue *= (temp_w / 2);
                                }
                                else {
                                    WValue = hValue = 0;
                                }

                                // The cross offsets plus these shifts run along the member's local
                                // Y and Z axes, are divided by LengthRatio as a whole and then
                                // move the column's insertion point.
                                XYZ vec1 = new XYZ(memb.LocalVectorY[0] * (offset.CrossOffX + WValue), memb.LocalVectorY[1] * (offset.CrossOffX + WValue), memb.LocalVectorY[2] * (offset.CrossOffX + WValue));
                                XYZ vec2 = new XYZ(memb.LocalVectorZ[0] * (offset.CrossOffY + hValue), memb.LocalVectorZ[1] * (offset.CrossOffY + hValue), memb.LocalVectorZ[2] * (offset.CrossOffY + hValue));
                                vec1 /= MgtCompareBase.UnitFactor.LengthRatio;
                                vec2 /= MgtCompareBase.UnitFactor.LengthRatio;


                                startPoint += vec1 + vec2;

                                // Placed at the shifted point between the base and top levels
                                // found above.
                                newId = PlaceColumn(ref startPoint, sym, levelP1, levelP2, angle, useDefaultSection, memb.MatlKey);
                                break;
                            case GeometryMemberType.BEAM:
                                Curve curve = null;
                                // A curved beam uses its first edge's arc, built with the same
                                // third-point rule as the edge curves; any other shape becomes a
                                // straight line between the two ends. The beam is placed with
                                // levelP2 as its level.
                                if (memb.EdgeList[0].ShapeType == EdgeShapetype.ARC) {
                                    XYZ m_arcCenter = new XYZ(memb.EdgeList[0].Center[0] / MgtCompareBase.UnitFactor.LengthRatio, memb.EdgeList[0].Center[1] / MgtCompareBase.UnitFactor.LengthRatio, memb.EdgeList[0].Center[2] / MgtCompareBase.UnitFactor.LengthRatio);
                                    XYZ arcnormal = new XYZ(memb.EdgeList[0].Normal[0], memb.EdgeList[0].Normal[1], memb.EdgeList[0].Normal[2]);
                                    double rad = m_arcCenter.DistanceTo(endP1);
                                    var arcAdder = m_arcCenter + Transform.CreateRotation(arcnormal, Math.PI * 0.5).OfVector(((endP1 - endP2).Normalize()).Multiply(rad));

                                    curve = Arc.Create(endP1, endP2, arcAdder);
                                }
                                else {
                                    curve = Line.CreateBound(endP1, endP2);
                                }

                                newId = PlaceBeam(curve, levelP2, sym, useDefaultSection, memb.MatlKey);
                                break;
                            case GeometryMemberType.BRACE:
                                // The last bool passed tells PlaceBrace whether the two ends share
                                // Y within PRECISION.
                                newId = PlaceBrace(ref endP1, ref endP2, levelP1, levelP2, sym, System.Math.Abs(endP1.Y - endP2.Y) < PRECISION, useDefaultSection, memb.MatlKey);
                                break;
                        }

                        // Beams and braces take justification, rotation and offsets as instance
                        // parameters. The stored angle is reduced to [0, 360) and then reversed:
                        // for example 30 becomes 330 degrees and -30 becomes 330 then 30,
                        // converted to radians for the bend direction angle.
                        if (memb.memberType == GeometryMemberType.BEAM || memb.memberType == GeometryMemberType.BRACE) {

                            var element = RvtManager.Instance.RvtDoc.GetElement(newId);
                            element.get_Parameter(BuiltInParameter.Y_JUSTIFICATION).Set((int)yj);
                            element.get_Parameter(BuiltInParameter.Z_JUSTIFICATION).Set((int)zj);
                            angle = (offset != null) ? offset.Angle : 0;
                            angle = angle % 360;
                            if (angle < 0) {
                                angle = angle + 360;
                            }
                            double rotation = (angle > 0) ? (360.0 - angle) : angle;
                            double rotationRadian = (Math.PI / 180.0) * rotation;
                            element.get_Parameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE).Set(rotationRadian);
                            element.get_Parameter(BuiltInParameter.Y_OFFSET_VALUE).Set((offset.CrossOffX) / MgtCompareBase.UnitFactor.LengthRatio);
                            element.get_Parameter(BuiltInParameter.Z_OFFSET_VALUE).Set((offset.CrossOffY) / MgtCompareBase.UnitFactor.LengthRatio);
                        }
                    }
                    else {
                        // A symbol that cannot be found or has no category aborts this member with
                        // an exception that the catch below logs.
                        string strMsg = RevitMgtText.WrongTypeSection + ": " + memb.Key.ToString() + ";";
                        strMsg += RevitMgtText.CheckLogFile;
                        throw new Exception(strMsg);
                    }
                }

                // Members with rebar data remember their host for MakeRebar, for area and line
                // members alike.
                if (ImptDatabase.Rebars.Originals.Contains(memb.Key))
                    rebarElemId.Add(memb.Key, newId);
            }
            catch (Exception exp) {
                string strMsg = exp.ToString();
                Console.WriteLine(strMsg);
                clock = string.Format(log, DateTime.Now.ToString(), strMsg);
                Trace.WriteLine(clock);
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Returns a column symbol for a user-defined SB section: an existing symbol named as the
        /// section, or a duplicate of a reference column symbol with b set to D1 and h to D2 in
        /// Revit units. Any other section type or shape, or a missing key, gives null. The
        /// reference symbol is asked from the user once through a dialog listing column symbol
        /// names and kept in ColumnSymbolRef; a cancelled dialog yields null.
        /// </summary>
        private FamilySymbol GetNewColumnSection(int iSec) {

            if (!ImptDatabase.RevisedSections.ContainsKey(iSec)) {
                return null;
            }

            Gen.Section sec = ImptDatabase.RevisedSections[iSec];
            if (sec.type != Gen.SectionType.DBUSER || sec.shape != "SB") { //'type=0 when BEAM and COLUMN defnition is same
                return null;    // revit 라이브러리 내의 기존 column section으로 변개하기 위하여 Point는 제외 2016.12.01
            }

            FamilySymbol famSymb = null;
            FilteredElementCollector shapes = new FilteredElementCollector(RvtManager.Instance.RvtDoc);
            ICollection<Element> symbols = shapes.OfClass(typeof(FamilySymbol)).ToElements();
            foreach (FamilySymbol sym in symbols) {
                if (sym.Name == sec.sName) {
                    famSymb = sym;
                    break;
                }
            }

            if (famSymb == null) {

                //get one of the family shapes that accepts b and h because we may not find the correct square shape that accepts b & h
                if (null == ColumnSymbolRef) {
                    List<string> ls = new List<string>();
                    foreach (FamilySymbol sym in symbols) {
                        if (sym != null && sym.Category != null && sym.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralColumns) {
                            ls.Add(sym.Name);
                        }
                    }
                    {
                        SelectReferenceSymbolDlg controller = new SelectReferenceSymbolDlg("Select a rectangle FamilySymbol for new column section.", ls);
                        if (controller.ShowDialog() == DialogResult.OK) {
                            foreach (FamilySymbol sym in symbols) {
                                BuiltInCategory bic = (BuiltInCategory)sym.Category.Id.IntegerValue;
                                if (sym.Name == controller.SelectedName && bic == BuiltInCategory.OST_StructuralColumns) {
                                    ColumnSymbolRef = sym;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (ColumnSymbolRef == null) {
                    return null;
                }
                famSymb = ColumnSymbolRef.Duplicate(sec.sName) as FamilySymbol;
                foreach (Parameter param in famSymb.Parameters) {
                    if (param.Definition.Name == "h") {
                        param.Set(sec.D2 / MgtCompareBase.UnitFactor.LengthRatio);
                    }
                    else if (param.Definition.Name == "b") {
                        param.Set(sec.D1 / MgtCompareBase.UnitFactor.LengthRatio);
                    }
                }
            }
            return famSymb;
        }
        /// <summary>
        /// Framing counterpart of GetNewColumnSection, using BeamSymbolRef and the structural
        /// framing category for the user's reference pick.
        /// </summary>
        private FamilySymbol GetNewFrameSection(int iSec)
        {
            if (!ImptDatabase.RevisedSections.ContainsKey(iSec))
            {
                return null;
            }

            Gen.Section sec = ImptDatabase.RevisedSections[iSec];
            if (sec.type != Gen.SectionType.DBUSER || sec.shape != "SB")
            { //'type=0 when BEAM and COLUMN defnition is same
                return null;    // revit 라이브러리 내의 기존 column section으로 변개하기 위하여 Point는 제외 2016.12.01
            }

            FamilySymbol famSymb = null;
            FilteredElementCollector shapes = new FilteredElementCollector(RvtManager.Instance.RvtDoc);
            ICollection<Element> symbols = shapes.OfClass(typeof(FamilySymbol)).ToElements();
            foreach (FamilySymbol sym in symbols)
            {
                if (sym.Name == sec.sName)
                {
                    famSymb = sym;
                    break;
                }
            }

            if (famSymb == null)
            {

                //get one of the family shapes that accepts b and h because we may not find the correct square shape that accepts b & h
                if (null == BeamSymbolRef)
                {
                    List<string> ls = new List<string>();
                    foreach (FamilySymbol sym in symbols)
                    {
                        if (sym != null && sym.Category != null && sym.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming)
                        {
                            ls.Add(sym.Name);
                        }
                    }
                    {
                        SelectReferenceSymbolDlg controller = new SelectReferenceSymbolDlg("Select a rectangle FamilySymbol for new frame section.", ls);
                        if (controller.ShowDialog() == DialogResult.OK)
                        {
                            foreach (FamilySymbol sym in symbols)
                            {
                                BuiltInCategory bic = (BuiltInCategory)sym.Category.Id.IntegerValue;
                                if (sym.Name == controller.SelectedName && bic == BuiltInCategory.OST_StructuralFraming)
                                {
                                    BeamSymbolRef = sym;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (BeamSymbolRef == null)
                {
                    return null;
                }
                famSymb = BeamSymbolRef.Duplicate(sec.sName) as FamilySymbol;
                foreach (Parameter param in famSymb.Parameters)
                {
                    if (param.Definition.Name == "h")
                    {
                        param.Set(sec.D2 / MgtCompareBase.UnitFactor.LengthRatio);
                    }
                    else if (param.Definition.Name == "b")
                    {
                        param.Set(sec.D1 / MgtCompareBase.UnitFactor.LengthRatio);
                    }
                }
            }
            return famSymb;
        }

        /// <summary>
        /// True when at least two of the three coordinate differences are below PRECISION; for
        /// example ends (0,0,3) and (5,0,3) agree in Y and Z and count, while (0,0,0) and (5,5,3)
        /// do not.
        /// </summary>
        private bool IsBeam(ref XYZ endp1, ref XYZ endp2) {
            int nCnt = (Math.Abs(endp1.Z - endp2.Z) < PRECISION ? 1 : 0)
                     + (Math.Abs(endp1.X - endp2.X) < PRECISION ? 1 : 0)
                     + (Math.Abs(endp1.Y - endp2.Y) < PRECISION ? 1 : 0);
            if (nCnt <= 1)
                return false;
            return true;
        }
        /// <summary>
        /// True only when both X and Y differences are below PRECISION, that is when the member is
        /// vertical within 0.1.
        /// </summary>
        private bool IsColumn(ref XYZ endp1, ref XYZ endp2) {
            int nCnt = (Math.Abs(endp1.X - endp2.X) < PRECISION ? 1 : 0) + (Math.Abs(endp1.Y - endp2.Y) < PRECISION ? 1 : 0);
            if (nCnt <= 1)
                return false;
            return true;
        }
        /// <summary>
        /// Creates a column at the point on the top level, then sets base and top levels explicitly
        /// and clears both offsets so it spans exactly between the two levels. It is then turned
        /// about a vertical axis through the point by angle minus 90 degrees, for example -90
        /// degrees for an angle of 0, and gets the mapped material.
        /// </summary>
        private ElementId PlaceColumn(ref XYZ startpoint, FamilySymbol columnType, Level baseLevel, Level topLevel, double angle, bool useDefaultSection, int iMat) {
            var structuralTypy = Autodesk.Revit.DB.Structure.StructuralType.Column;
            var familyInstance = RvtManager.Instance.RvtDoc.Create.NewFamilyInstance(startpoint, columnType, topLevel, structuralTypy);

            if (null != familyInstance) {
                Parameter bottomLevel = familyInstance.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
                Parameter top_level_parameter = familyInstance.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
                Parameter bottomofst = familyInstance.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);
                Parameter topofst = familyInstance.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM);
                if (null != bottomLevel) {
                    ElementId bl = baseLevel.Id;
                    bottomLevel.Set(bl);
                }
                if (null != top_level_parameter) {
                    ElementId tl = topLevel.Id;
                    top_level_parameter.Set(tl);
                }

                //Skip bottom offset element
                if (null != bottomofst) {
                    bottomofst.Set(0);
                }

                //Skip top offset element
                if (null != topofst) {
                    topofst.Set(0);
                }

                XYZ endPoint = new XYZ(startpoint.X, startpoint.Y, startpoint.Z + 1);
                Line rotateLine = Line.CreateBound(startpoint, endPoint);
                double rotateAngle = (angle - 90) * Math.PI / 180;
                ElementTransformUtils.RotateElement(RvtManager.Instance.RvtDoc, familyInstance.Id, rotateLine, rotateAngle);
                SetRevisedMaterial(ref familyInstance, iMat);
            }
            return familyInstance.Id;
        }
        /// <summary>
        /// Creates the beam along the curve with the given level as its reference and assigns the
        /// mapped material.
        /// </summary>
        private ElementId PlaceBeam(Curve curve, Level topLevel, FamilySymbol beamType, bool useDefaultSection, int iMat) {
            var structuralType = Autodesk.Revit.DB.Structure.StructuralType.Beam;
            var familyInstance = RvtManager.Instance.RvtDoc.Create.NewFamilyInstance(curve, beamType, topLevel, (Autodesk.Revit.DB.Structure.StructuralType)structuralType);

            if (null != familyInstance) {
                SetRevisedMaterial(ref familyInstance, iMat);
            }

            return familyInstance.Id; ;
        }
        /// <summary>
        /// Creates a brace along the straight line between the two ends on the base level, sets its
        /// reference level parameter to the top level and assigns the mapped material; the end
        /// points are used as given.
        /// </summary>
        private ElementId PlaceBrace(ref XYZ endp1, ref XYZ endp2, Level baseLevel, Level topLevel, FamilySymbol braceType, bool isXDirection, bool useDefaultSection, int iMat) {
            double elv1 = topLevel.Elevation;
            double elv2 = baseLevel.Elevation;
            XYZ newEndp1;
            XYZ newEndp2;
            StructuralType structuralType = StructuralType.Brace;

            newEndp1 = endp1;
            newEndp2 = endp2;

            ElementId Level_id = topLevel.Id;
            Line bindingLine = Line.CreateBound(newEndp1, newEndp2);

            var familyInstance = RvtManager.Instance.RvtDoc.Create.NewFamilyInstance(bindingLine, braceType, baseLevel, structuralType);
            if (null != familyInstance) {
                Parameter level_id = familyInstance.get_Parameter(BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM);
                if (null != level_id) {
                    level_id.Set(Level_id);
                }
                SetRevisedMaterial(ref familyInstance, iMat);
            }

            return familyInstance.Id;
        }
        /// <summary>
        /// Joins the curves into one loop and creates a structural floor on the level, sloped along
        /// the arrow with a slope of tan(angle); for example 10 degrees gives about 0.176.
        /// CurveLoop.Append requires each curve to start where the previous one ended.
        /// </summary>
        private ElementId PlaceSlopedSlab(CurveArray curveAry, Level baseLevel, Line slopedArrow, double angle, FloorType floorType) {
            var getCurve = new List<Curve>();
            foreach (Curve curve in curveAry) {
                getCurve.Add(curve);
            }
            CurveLoop curveLoop = new CurveLoop();
            foreach (Curve curve in curveAry) {
                curveLoop.Append(curve);
            }
            var curveLoops = new List<CurveLoop>();
            curveLoops.Add(curveLoop);
            return Floor.Create(RvtManager.Instance.RvtDoc, curveLoops, floorType.Id, baseLevel.Id, true, slopedArrow, Math.Tan(angle)).Id;
        }
        /// <summary>
        /// Creates a flat floor from one loop of the curves on the level; the curves must be
        /// contiguous in order, as CurveLoop.Append demands.
        /// </summary>
        private ElementId PlaceSlab(CurveArray curveAry, Level baseLevel, FloorType floorType) {
            CurveLoop curveLoop = new CurveLoop();
            foreach (Curve curve in curveAry) {
                curveLoop.Append(curve);
            }
            var curveLoops = new List<CurveLoop>();
            curveLoops.Add(curveLoop);
            return Floor.Create(RvtManager.Instance.RvtDoc, curveLoops, floorType.Id, baseLevel.Id).Id;
        }
        /// <summary>
        /// Creates a structural wall from the curves as a profile on the base level, then sets its
        /// location line and makes the top level its top constraint.
        /// </summary>
        private ElementId PlaceWall(CurveArray curveAry, Level baseLevel, Level topLevel, WallType wallType) {
            var getCurve = new List<Curve>();
            foreach (Curve curve in curveAry) {
                getCurve.Add(curve);
            }
            Wall wall = Wall.Create(RvtManager.Instance.RvtDoc, getCurve, wallType.Id, baseLevel.Id, true);
            wall.get_Parameter(BuiltInParameter.WALL_KEY_REF_PARAM).Set(0);            // wall location line = wall centerline
            wall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE).Set(topLevel.Id); // top constraint = top level
            return wall.Id;
        }
        /// <summary>
        /// Indexes existing levels by rounded elevation, keeping the first level per key, then
        /// creates a level for each story whose key is missing, named after the story unless that
        /// name is taken, in which case it becomes Level plus the current level count. It also
        /// collects structural column and framing symbols and remembers the first of each as
        /// default. Any exception is logged and reported as false.
        /// </summary>
        private bool CollectLevelAndSymbol() {
            try {
                FilteredElementCollector levels = new FilteredElementCollector(RvtManager.Instance.RvtDoc);
                foreach (Level l in levels.OfClass(typeof(Level)).ToElements()) {
                    int depth = (int)Math.Round(l.Elevation);
                    if (false == RvtLevels.Contains(depth))
                        RvtLevels.Add(depth, l);
                }

                foreach (DictionaryEntry de in ImptDatabase.Stories.Originals) {
                    int depth = (int)de.Key;
                    var sty = (MStory)de.Value;
                    if (false == RvtLevels.Contains(depth)) {
                        var level = Autodesk.Revit.DB.Level.Create(RvtManager.Instance.RvtDoc, sty.level);
                        var qry = from x in new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(Level)).ToElements() where x.Name == sty.sName select x;
                        if (qry.Count() < 1) {
                            level.Name = sty.sName;
                        }
                        else {
                            level.Name = "Level " +  (new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(Level)).Count()).ToString();
                        }

                        RvtLevels.Add(depth, level);
                    }
                }

                // column
                var fltClmnType = new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfCategory(BuiltInCategory.OST_StructuralColumns).OfClass(typeof(FamilySymbol));
                foreach (FamilySymbol symbol in fltClmnType) {
                    RvtColumnSections.Add(symbol.Id, symbol);
                    if (DefaultColumnSection == null) {
                        DefaultColumnSection = symbol;
                    }
                }
                // beam
                var beamtype = new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfCategory(BuiltInCategory.OST_StructuralFraming).OfClass(typeof(FamilySymbol));
                foreach (FamilySymbol symbol in beamtype) {
                    RvtBeamSections.Add(symbol.Id, symbol);
                    if (DefaultBeamSection == null) {
                        DefaultBeamSection = symbol;
                    }
                }
            }
            catch (Exception exp) {
                string strMsg = exp.ToString();
                Console.WriteLine(strMsg);
                Trace.WriteLine(string.Format("{0:G} {1}", DateTime.Now.ToString(), strMsg));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Creates one grid per imported grid line at height 0 and names it with a unique variant
        /// of its stored name. With grids turned off the imported grid table is cleared first, so
        /// nothing is created and later readers of the table also find it empty. Always returns
        /// true.
        /// </summary>
        private bool MakeGrid() {
            if (!ExCmdNgen2Rvt.Instance.modelInfo.bGrid)
                ImptDatabase.Grides.Originals.Clear();

            foreach (DictionaryEntry de in ImptDatabase.Grides.Originals) {
                var mgrid = de.Value as MGridLine;
                var start = new XYZ(mgrid.StartPt.X / MgtCompareBase.UnitFactor.LengthRatio, mgrid.StartPt.Y / MgtCompareBase.UnitFactor.LengthRatio, 0);
                var end = new XYZ(mgrid.EndPt.X / MgtCompareBase.UnitFactor.LengthRatio, mgrid.EndPt.Y / MgtCompareBase.UnitFactor.LengthRatio, 0);
                Line curve = Line.CreateBound(start, end);
                var grid = Autodesk.Revit.DB.Grid.Create(RvtManager.Instance.RvtDoc, curve);
                Parameter pm = grid.get_Parameter(BuiltInParameter.DATUM_TEXT);
                pm.Set(GetUniqueGridName(mgrid.Name));
            }
            return true;
        }
        #endregion
    }
}
