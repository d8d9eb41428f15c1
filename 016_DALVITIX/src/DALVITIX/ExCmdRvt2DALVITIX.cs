/*
 * Turns the analytical elements of the active Revit document into member, section, material and
 * thickness records held by Gen.ExptDatabase. Execute first calls Initialize to bind the command
 * context and reset the mapping state. It then reads the document's default units into modelInfo
 * and switches on the include flags before calling Gen.ExptDatabase.Export. MakeData rebuilds the
 * static ListMember from the analytical elements and resolves section, material and thickness
 * mappings in that order, each writing table indexes back onto the members, before calling
 * Gen.ExptDatabase.Convert. Most working state sits in static fields and in the singleton's
 * dictionaries, so MakeData depends on Initialize and on modelInfo's unit and target fields having
 * been set first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DALVITIX.R2G;
using DALVITIX.DB;
using Rvt;
using Autodesk.Revit.DB.Structure;
using Autodesk.REX.Framework;
using Application = System.Windows.Forms.Application;
using System.Reflection;


namespace DALVITIX
{
    /// <summary>
    /// Single shared exporter reached through Instance; its static fields and instance dictionaries
    /// carry state from one command step to the next.
    /// </summary>
    public class ExCmdRvt2DALVITIX
    {
        #region Properties
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the one instance on first access to Instance in
        /// a thread-safe way, which is why the constructor can stay private.
        /// </summary>
        private static readonly Lazy<ExCmdRvt2DALVITIX> _instance = new Lazy<ExCmdRvt2DALVITIX>(() => new ExCmdRvt2DALVITIX());
        /// <summary>
        /// Export options (target scope, units, include flags) plus result counters, kept together
        /// in one value type stored in the modelInfo field.
        /// </summary>
        public struct ModelSumInfo
        {
            /// <summary>
            /// 0 collects from the whole document; any other value limits collection to the active
            /// view, as GetElementCollector and CollectAnalyticalModels both test.
            /// </summary>
            public int nExTarget;
            /// <summary>
            /// Holds an int cast of a ForceUnitItems value as written by ConvertUnit; getForceUnit
            /// turns it back into a symbol when MakeData builds UnitFactor.
            /// </summary>
            public int nUnitForce;
            /// <summary>
            /// Holds an int cast of a LengthUnitItems value, read back by getLengthUnit in
            /// MakeData.
            /// </summary>
            public int nUnitLength;

            /// <summary>
            /// Include flags; Execute sets each of them to true except bRebar, which is left as it
            /// was.
            /// </summary>
            public bool bLevel;
            public bool bLoads;
            public bool bGrid;
            public bool bBndrConditions;
            public bool bAnalBeam;
            public bool bAnalColumn;
            public bool bAnalBrace;
            public bool bAnalWall;
            public bool bAnalFloor;
            public bool bAnalFoundation;
            public bool bOpening;
            public bool bRebar;

            /// <summary>
            /// Per-category counters; InitResult zeroes them before each MakeData run.
            /// </summary>
            public int nCountLevel;
            public int nCountLoads;
            public int nCountGrid;
            public int nCountBndrConditions;
            public int nCountAnalBeam;
            public int nCountAnalColumn;
            public int nCountAnalBrace;
            public int nCountAnalWall;
            public int nCountAnalFloor;
            public int nCountAnalFoundation;
            public int nCountOpening;
            public int nCountRebar;

            /// <summary>
            /// nMatlOK and nMatlNG are raised once per member in FindMaterialMapping depending on
            /// whether a material was found; nSectOK is raised once per member that gets a section
            /// index.
            /// </summary>
            public int nMatlOK;
            public int nMatlNG;
            public int nSectOK;
            public int nSectNG;

            /// <summary>
            /// Clears only the counters and leaves the target, unit and flag fields alone, so
            /// settings survive into the next run. Because modelInfo is a field rather than a
            /// property, Instance.modelInfo.InitResult() changes the stored struct and not a copy
            /// of it.
            /// </summary>
            public void InitResult()
            {
                nCountLevel = 0;
                nCountLoads = 0;
                nCountGrid = 0;
                nCountBndrConditions = 0;
                nCountAnalBeam = 0;
                nCountAnalColumn = 0;
                nCountAnalBrace = 0;
                nCountAnalWall = 0;
                nCountAnalFloor = 0;
                nCountAnalFoundation = 0;
                nCountOpening = 0;
                nCountRebar = 0;

                nMatlOK = 0;
                nMatlNG = 0;
                nSectOK = 0;
                nSectNG = 0;
            }
        }
        /// <summary>
        /// Maps an element kind name to its material reader; filled by the constructor with four
        /// entries.
        /// </summary>
        private Dictionary<string, MaterialGetDelegator> Delegators2 = new Dictionary<string, MaterialGetDelegator>();
        /// <summary>
        /// Signature shared by the material readers: true when a material is found, with the result
        /// returned through m.
        /// </summary>
        private delegate bool MaterialGetDelegator(Element e, ref Material m);
        /// <summary>
        /// Analytical element id to its position in ListMember; CreateMemberList uses it to keep
        /// each analytical element in the list once.
        /// </summary>
        private Dictionary<ElementId, int> amID2ListMemberIdx;

        /// <summary>
        /// Static member list rebuilt by each CreateMemberList call; the mapping steps and the
        /// export database read and update it in place.
        /// </summary>
        internal static List<Member> ListMember = null;
        /// <summary>
        /// Keyed by the analytical panel's integer element id; each value holds the inner boundary
        /// loops (openings) of that panel's face.
        /// </summary>
        internal static Dictionary<int, CurveArrArray> memberOpening = null;
        internal ModelSumInfo modelInfo;

        /// <summary>
        /// Shared transaction slot; Execute and MakeData each replace it with a new Transaction
        /// before using it.
        /// </summary>
        internal static Transaction myTransaction = null;
        /// <summary>
        /// Built and loaded in Initialize; FindSectionMapping and FindMaterialMapping query it for
        /// rule-based matches.
        /// </summary>
        internal static MappingRule myMappingRule = null;

        internal static string JsonFileName = "";
        internal static string LogFileName = "";
        internal static string DisplayUnitType = "";
        /// <summary>
        /// Created in MakeData from the unit codes in modelInfo; its LengthRatio scales Revit
        /// lengths for section offsets and dimensions.
        /// </summary>
        internal static UnitConvFactors UnitFactor;

        /// <summary>
        /// One entry per section family symbol used by members, with the members that use it;
        /// compared with MyElementComparer.
        /// </summary>
        public Dictionary<FamilySymbol, SectionMappingResult> usedSections;
        /// <summary>
        /// One entry per Revit material used by members, with the members that use it.
        /// </summary>
        public Dictionary<Material, MaterialMappingResult> usedMaterials;
        /// <summary>
        /// Per section family symbol, whether it takes part in section mapping. FindSectionMapping
        /// adds new symbols as true, and both of its loops skip symbols set to false.
        /// </summary>
        public Dictionary<FamilySymbol, bool> bSectAutomapping;
        #endregion

        /// <summary>
        /// Private so that instances come only from the lazy singleton; registers the material
        /// readers under their kind names.
        /// </summary>
        private ExCmdRvt2DALVITIX()
        {
            // Initialize the dictionary and add the delegate methods
            Delegators2.Clear();
            Delegators2.Add("Wall", GetWallMaterial);
            Delegators2.Add("WallFoundation", GetWallFoundationMaterial);
            Delegators2.Add("FamilyInstance", GetFamilyInstanceMaterial);
            Delegators2.Add("Floor", GetFloorMaterial);
        }
        #region Static (Functions)
        /// <summary>
        /// Thread-safe lazily created singleton accessor.
        /// </summary>
        public static ExCmdRvt2DALVITIX Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>
        /// Returns null when no document is bound yet. Otherwise it returns a collector over the
        /// whole document or over the active view, chosen by modelInfo.nExTarget.
        /// </summary>
        internal static FilteredElementCollector GetElementCollector()
        {
            if (RvtManager.Instance.RvtDoc == null) return null;
            FilteredElementCollector collector = null;
            if (Instance.modelInfo.nExTarget == 0)
                collector = new FilteredElementCollector(RvtManager.Instance.RvtDoc);
            else
                collector = new FilteredElementCollector(RvtManager.Instance.RvtDoc, RvtManager.Instance.RvtDoc.ActiveView.Id);
            return collector;
        }
        #endregion

        /// <summary>
        /// Builds the export data from scratch. It resets the counters, sets UnitFactor from the
        /// stored unit codes, rebuilds the member list, runs the mappings, and then calls Convert.
        /// It returns Failed with a message box if collection or mapping reports false, and
        /// Succeeded otherwise.
        /// </summary>
        public Autodesk.Revit.UI.Result MakeData(bool bMakeData)
        {
            // Counters must be cleared before mapping, because FindSectionMapping and
            // FindMaterialMapping only add to them.
            Instance.modelInfo.InitResult();
            myTransaction = new Transaction(RvtManager.Instance.RvtDoc, "Send Revit To norbevia nGen");

            /// Collect all AMs
            /// Make a common member property
            UnitFactor = new UnitConvFactors(getLengthUnit(modelInfo.nUnitLength), getForceUnit(modelInfo.nUnitForce));

            #region Find out the Revit AMs
            // Scope follows modelInfo.nExTarget, so the same run can cover the whole model or only
            // the active view.
            ICollection<Element> AnalyticalModels;
            AnalyticalModels = CollectAnalyticalModels();
            // A false result means an exception was caught while building members; ListMember may
            // then hold only part of the model.
            if (!CreateMemberList(AnalyticalModels))
            {
                System.Windows.Forms.MessageBox.Show("Failed to collect analytical models.");
                return Autodesk.Revit.UI.Result.Failed;
            }
            #endregion

            // bMakeData doubles as the re-initialise flag. When it is true, the used section and
            // material lists are rebuilt and matched again. When it is false, the existing mapping
            // results are kept and only the Gen command tables and member indexes are regenerated.
            if (!FindMappings(bMakeData))
            {
                System.Windows.Forms.MessageBox.Show("Failed to find mappings.");
                return Autodesk.Revit.UI.Result.Failed;
            }
            // Runs only after the members carry section, material and thickness indexes.
            Gen.ExptDatabase.Convert(bMakeData);
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Entry point for the external command. It binds context, reads units, enables the include
        /// flags and triggers the export. It returns Succeeded whether or not Export reports
        /// success; only the message box depends on that result.
        /// </summary>
        public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData RvtExtCmdData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            // Must run first; every later step reads RvtManager.Instance.RvtDoc and the mapping
            // rule it sets up.
            Initialize(RvtExtCmdData);

            /// Get Unit Information
            myTransaction = new Transaction(RvtManager.Instance.RvtDoc, "Get Unit System");
            // The unit query runs inside a transaction that is rolled back right after, so
            // whatever the query touches is not kept in the document.
            myTransaction.Start();
            // Expected to return the force unit at index 0 and the length unit at index 1, which
            // is the order ConvertUnit reads.
            string[] sUnits = Rvt.Query.Unit.getDefaultUnit(RvtManager.Instance.RvtCmdContext.Application.ActiveUIDocument);
            myTransaction.RollBack();

            // Index 0 receives the force code and index 1 the length code; unknown strings come
            // back as NONE codes.
            int[] nUnits = new int[2];
            ConvertUnit(sUnits, nUnits);
            Instance.modelInfo.nUnitForce = nUnits[0];
            Instance.modelInfo.nUnitLength = nUnits[1];

            #region Set modelInfo property
            // Turns on each include flag except bRebar; none of these values is read inside this
            // class.
            Instance.modelInfo.bLevel = true;
            Instance.modelInfo.bLoads = true;

            Instance.modelInfo.bGrid = true;
            Instance.modelInfo.bBndrConditions = true;
            Instance.modelInfo.bAnalBeam = true;
            Instance.modelInfo.bAnalColumn = true;
            Instance.modelInfo.bAnalBrace = true;
            Instance.modelInfo.bAnalWall = true;
            Instance.modelInfo.bAnalFloor = true;
            Instance.modelInfo.bAnalFoundation = true;
            Instance.modelInfo.bOpening = true;
            #endregion

            // Make data to NORBEVIA gen
            if (Gen.ExptDatabase.Export())
                System.Windows.Forms.MessageBox.Show("Sending Revit Model to norbevia nGen has been done.");

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Prepares a fresh run. It hooks assembly resolution, binds the active document, empties
        /// the mapping dictionaries, resets the export database and loads the mapping rules.
        /// </summary>
        private void Initialize(Autodesk.Revit.UI.ExternalCommandData RvtExtCmdData)
        {
            if (System.AppDomain.CurrentDomain != null)
            {
                // Removing before adding keeps exactly one handler attached, even when the command
                // runs many times in the same session.
                System.AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(OnAssemblyResolve);
                System.AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
            }

            // Set before anything reads the active UI document or document through RvtManager.
            RvtManager.Instance.RvtCmdContext = RvtExtCmdData;

            /// Regional Language resources should be initialized first.	
            LocalizationUtilities.setUICulturePerRegistrySetting();
            // Runs after the UI culture has been set, so the loaded strings match the chosen
            // region.
            LocalizationUtilities.initializeRevitString();

            // Both the UI document and its Document come from the active UI document of the
            // command's application.
            RvtManager.Instance.RvtUIDoc = RvtManager.Instance.RvtCmdContext.Application.ActiveUIDocument;
            RvtManager.Instance.RvtDoc = RvtManager.Instance.RvtCmdContext.Application.ActiveUIDocument.Document;

            // reset
            usedSections = new Dictionary<FamilySymbol, SectionMappingResult>(new Rvt.MyElementComparer());
            // New per run. Unlike the two dictionaries around it, it is built with the default
            // equality comparer instead of MyElementComparer.
            bSectAutomapping = new Dictionary<FamilySymbol, bool>();
            usedMaterials = new Dictionary<Material, MaterialMappingResult>(new Rvt.MyElementComparer());

            // Clears the export database so tables left from a previous run do not mix with this
            // one.
            Gen.ExptDatabase.instance.Initialize();
            myMappingRule = new MappingRule();
            // Rules are loaded before the automatic rule is made from them; FindSectMapping and
            // FindMatlMapping later use both.
            myMappingRule.LoadMappingRules();
            myMappingRule.MakeAutomaticRule();
        }

        /// <summary>
        /// Returns every placed family instance in the given document, excluding element types.
        /// </summary>
        public List<FamilyInstance> GetFamilyInstance(Autodesk.Revit.DB.Document revitDoc)
        {
            return new FilteredElementCollector(revitDoc)
                .OfClass(typeof(FamilyInstance))
                .WhereElementIsNotElementType()
                .Cast<FamilyInstance>()
                .ToList();
        }
        #region Create Member List
        /// <summary>
        /// Gathers AnalyticalElement instances from the whole document when nExTarget is 0, or from
        /// the active view otherwise.
        /// </summary>
        private ICollection<Element> CollectAnalyticalModels()
        {
            ICollection<Element> AnalyticalModels = null;
            if (modelInfo.nExTarget == 0) // whole model
                AnalyticalModels = new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(AnalyticalElement)).ToElements();
            else // active view
            {
                FilteredElementCollector fe = new FilteredElementCollector(RvtManager.Instance.RvtDoc, RvtManager.Instance.RvtDoc.ActiveView.Id);
                AnalyticalModels = fe.OfClass(typeof(AnalyticalElement)).ToElements();
            }
            return AnalyticalModels;
        }

        /// <summary>
        /// Assembly resolve hook; it passes the request to REXAssemblies.Resolve with the executing
        /// assembly and a fixed version string.
        /// </summary>
        static System.Reflection.Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            System.Reflection.Assembly MyAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            return REXAssemblies.Resolve(sender, args, "2023", MyAssembly);
        }
        #endregion
        #region Create member list
        /// <summary>
        /// Builds one Member per usable analytical element. Surfaces become Member2D with a
        /// boundary and openings taken from their first face; curves become Member1D with a single
        /// curve. Elements without an associated physical element are left out. It returns false
        /// and shows the message when any exception occurs.
        /// </summary>
        private bool CreateMemberList(ICollection<Element> AnalyticalModels)
        {
            // Default geometry options, used to read analytical panel geometry.
            Options Opc = new Options();

            // All three containers are replaced on every call, so members and openings from an
            // earlier run are dropped.
            amID2ListMemberIdx = new Dictionary<ElementId, int>();
            ListMember = new List<Member>();
            memberOpening = new Dictionary<int, CurveArrArray>();
            try
            {
                #region Collect Analytical Models
                foreach (Autodesk.Revit.DB.Element e1 in AnalyticalModels)
                {
                    AnalyticalElement ae = e1 as AnalyticalElement;

                    // Analytical nodes are also AnalyticalElements, but they do not become
                    // members.
                    if (ae.Category.Id.IntegerValue == (int)BuiltInCategory.OST_AnalyticalNodes)
                        continue;

                    // Create member   
                    Member myMemb;
                    // Surface-type analytical elements go down the 2D path, where only
                    // AnalyticalPanel is supported.
                    bool isSurface = e1 is Autodesk.Revit.DB.Structure.AnalyticalSurfaceBase;
                    AnalyticalPanel ap = e1 as AnalyticalPanel;

                    if (isSurface)
                    {
                        // A surface that is not an AnalyticalPanel produces no member.
                        if (ap == null)
                            continue;
                        myMemb = new Member2D();
                        myMemb.ams = ap;
                        myMemb.SetAsSurface();

                        // Walks the panel geometry until the first Solid that yields a face has
                        // been processed; the breaks below leave this loop after that.
                        IEnumerator<GeometryObject> geoItor = myMemb.ams.get_Geometry(Opc).GetEnumerator();
                        while (geoItor.MoveNext())
                        {
                            GeometryObject geomObj = geoItor.Current;
                            Type objType = geomObj.GetType();
                            Solid mySolid = geomObj as Solid;
                            if (null != mySolid)
                            {
                                FaceArray faces = mySolid.Faces;
                                foreach (Face face in faces)
                                {
                                    // Only the first face of the solid is used as the member's
                                    // surface.
                                    myMemb.amFace = face;
                                    break; // at this version, one face
                                }
                                // A solid with no faces is skipped, and the next geometry object
                                // is tried.
                                if (myMemb.amFace == null)
                                    continue;
                                List<CurveLoop> curveLoops = new List<CurveLoop>();
                                CurveArrArray cAA = new CurveArrArray();

                                #region Process Opening
                                // Each edge loop of the face becomes one CurveLoop. Curves are
                                // taken with AsCurveFollowingFace so that their direction follows
                                // the face.
                                for (int ii = 0; ii < myMemb.amFace.EdgeLoops.Size; ii++)
                                {
                                    EdgeArray edgeArr = myMemb.amFace.EdgeLoops[ii];
                                    CurveLoop cLoop = new CurveLoop();
                                    XYZ firstPoint = new XYZ();

                                    foreach (Edge edge in edgeArr)
                                    {
                                        Curve curveCur = edge.AsCurveFollowingFace(myMemb.amFace);
                                        cLoop.Append(curveCur);
                                    }
                                    curveLoops.Add(cLoop);
                                }

                                // SortCurveLoops groups the loops into outer boundaries with their
                                // inner loops. Only the first group is used: its first loop is the
                                // boundary and any further loops are openings.
                                var newCurveLoops = Autodesk.Revit.DB.IFC.ExporterIFCUtils.SortCurveLoops(curveLoops);

                                if (newCurveLoops.Count > 0)
                                {
                                    // Example: a slab face with one outer edge and two holes gives
                                    // a first group of 3 loops. kk = 0 sets amCurves, and kk = 1
                                    // and 2 add two CurveArrays, so cAA.Size is 2.
                                    for (int kk = 0; kk < newCurveLoops.First().Count; kk++)
                                    {
                                        if (kk == 0)
                                        {
                                            List<Curve> curves = new List<Curve>();
                                            foreach (var crv in newCurveLoops.First()[kk])
                                            {
                                                curves.Add(crv);
                                            }
                                            myMemb.amCurves = curves;
                                            continue;
                                        }

                                        CurveArray cA = new CurveArray();
                                        foreach (var crv in newCurveLoops.First()[kk])
                                        {
                                            cA.Append(crv);
                                        }
                                        cAA.Append(cA);
                                    }
                                }
                                else
                                {
                                    // Used when sorting gives no groups. The face's own EdgeLoops
                                    // order is taken instead: loop 0 is the boundary and the rest
                                    // are openings, with curves from plain AsCurve.
                                    for (int ii = 0; ii < myMemb.amFace.EdgeLoops.Size; ii++)
                                    {
                                        EdgeArray edgeArr = myMemb.amFace.EdgeLoops[ii];
                                        if (ii == 0)
                                        {
                                            IList<Curve> curves = new List<Curve>();
                                            foreach (Edge edge in edgeArr)
                                            {
                                                Curve curveCur = edge.AsCurve();
                                                curves.Add(curveCur);
                                            }
                                            myMemb.amCurves = curves;
                                            continue;
                                        }

                                        CurveArray cA = new CurveArray();
                                        foreach (Edge edge in edgeArr)
                                        {
                                            Curve curveCur = edge.AsCurve();
                                            cA.Append(curveCur);
                                        }
                                        cAA.Append(cA);
                                    }
                                }
                                // No inner loops means no openings entry; the break still ends the
                                // geometry walk, since the boundary is already set.
                                if (cAA.Size == 0)
                                    break;
                                // Dictionary.Add throws on a repeated id; the exception lands in
                                // the outer catch and makes the whole call return false.
                                memberOpening.Add(ae.Id.IntegerValue, cAA);
                                break;
                                #endregion
                            }
                        }
                        // A panel whose geometry gave no face produces no member.
                        if (myMemb.amFace == null)
                            continue;
                    }
                    else
                    {
                        // Curve members have no surface or face; their geometry is a single curve
                        // in amCurves.
                        myMemb = new Member1D();
                        myMemb.ams = null;
                        myMemb.amFace = null;
                        myMemb.SetAsCurve();

                        // The associated physical element is needed to read the placed location;
                        // without one, the analytical element produces no member.
                        myMemb.pe = RvtManager.Instance.RvtDoc.GetElement(AnalyticalToPhysicalAssociationManager.GetAnalyticalToPhysicalAssociationManager(RvtManager.Instance.RvtDoc).GetAssociatedElementId(e1.Id));
                        if (myMemb.pe == null)
                            continue;

                        // The curve is read inside a transaction that is always rolled back, so
                        // the document is left unchanged.
                        using (Transaction lineTransaction = new Transaction(RvtManager.Instance.RvtDoc, "Get Arc Curve"))
                        {
                            lineTransaction.Start();
                            myMemb.amCurves = new List<Curve>();

                            // The physical element's LocationCurve is preferred; the analytical
                            // curve is used only when the physical element has no curve location.
                            LocationCurve myLc = myMemb.pe.Location as LocationCurve;
                            if (myLc != null)
                            {
                                myMemb.amCurves.Add(myLc.Curve);
                            }
                            else
                            {
                                myMemb.amCurves.Add(ae.GetCurve());
                            }
                            lineTransaction.RollBack();
                        }
                    }
                    // Set for both paths before the shared bookkeeping below.
                    myMemb.ae = ae;
                    // Get the Structural element.
                    ElementId idPhysicalBeamElem = AnalyticalToPhysicalAssociationManager.GetAnalyticalToPhysicalAssociationManager(RvtManager.Instance.RvtDoc).GetAssociatedElementId(ae.Id);

                    // For surfaces this is the first lookup of the physical element; for curves it
                    // looks up the same association again. A null result leaves the member out of
                    // ListMember.
                    myMemb.pe = RvtManager.Instance.RvtDoc.GetElement(idPhysicalBeamElem);

                    if (null != myMemb.pe)
                    {
                        // Integer ids of the analytical and physical elements, kept on the member
                        // for later steps.
                        myMemb.AMID = myMemb.ae.Id.IntegerValue;
                        myMemb.PMID = myMemb.pe.Id.IntegerValue;
                        DALVITIX.DB.ElementType eElemType = DALVITIX.DB.ElementType.NONE;
                        GeometryMemberType MemberType = GeometryMemberType.NONE;

                        // Derives the element type and geometry member type from the analytical
                        // structural role.
                        Gen.ExptDatabase.cmdGeomMember.CountAndGetMemberType(ae.StructuralRole, ref eElemType, ref MemberType);
                        myMemb.eElemType = eElemType;
                        myMemb.MemberType = MemberType;

                        // A repeated analytical id keeps the first member; amID2ListMemberIdx
                        // records the new member's position in ListMember.
                        if (!amID2ListMemberIdx.ContainsKey(myMemb.ae.Id))
                        {
                            amID2ListMemberIdx.Add(myMemb.ae.Id, ListMember.Count);
                            ListMember.Add(myMemb);
                        }
                    }
                }
                #endregion
            }
            catch (Exception exc)
            {
                // Any failure while building members is shown to the user and reported as false;
                // members added before the exception stay in ListMember.
                System.Windows.Forms.MessageBox.Show(exc.Message);
                return false;
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Runs section, then material, then thickness mapping, and stops at the first false. Each
        /// of the three, as written here, ends by returning true, so errors reach the caller as
        /// exceptions rather than as false.
        /// </summary>
        private bool FindMappings(bool bInitMappingList = true)
        {
            if (!FindSectionMapping(bInitMappingList))
                return false;
            if (!FindMaterialMapping(bInitMappingList))
                return false;
            if (!FindThicknessMapping())
                return false;
            return true;
        }

        #region Find section mapping
        /// <summary>
        /// Links each curve member to a section and writes its index into mem.iSect. When
        /// isInitMappingList is true, it first rebuilds usedSections and tries rule-based and
        /// name-based matching. In every case it then clears and refills the Gen section table from
        /// usedSections.
        /// </summary>
        public bool FindSectionMapping(bool isInitMappingList = true)
        {
            if (isInitMappingList)
            {
                // Re-initialising throws away earlier mapping results, including manual ones
                // stored in the old dictionary.
                usedSections = new Dictionary<FamilySymbol, SectionMappingResult>(new Rvt.MyElementComparer());

                foreach (var mem in ListMember)
                {
                    // Only AnalyticalMember curve elements carry a section type; surface members
                    // are handled by thickness mapping.
                    if (mem.IsSurface) continue;
                    AnalyticalMember am = mem.ae as AnalyticalMember;
                    if (am == null) continue;
                    // The member's section type must be a FamilySymbol; members whose type is
                    // anything else get no section here.
                    FamilySymbol fs = RvtManager.Instance.RvtDoc.GetElement(am.SectionTypeId) as FamilySymbol;
                    if (fs == null) continue;

                    // A symbol seen for the first time takes part in automatic mapping; a value
                    // already set to false is kept.
                    if (!bSectAutomapping.ContainsKey(fs)) bSectAutomapping[fs] = true;

                    if (bSectAutomapping[fs])
                    {
                        if (usedSections.ContainsKey(fs))
                        {
                            // Members are grouped per symbol, with no member listed twice for the
                            // same symbol.
                            if (!usedSections[fs].members.Contains(mem))
                                usedSections[fs].members.Add(mem);
                        }
                        else
                        {
                            SectionMappingResult smr = new SectionMappingResult();
                            smr.GenSection = new GenExpt.GenSectEntry();
                            smr.members.Add(mem);
                            usedSections.Add(fs, smr);
                        }
                    }
                }

                // bCompareSDB turns on name matching against the section database when no mapping
                // rule matches; basecode limits the database entries that are compared.
                bool bMappingSec = MappingRule.autoSectConfig.bCompareSDB;
                // The basecode value "All" makes every database entry a candidate, whatever its
                // code.
                bool isAllType = MappingRule.autoSectConfig.basecode == "All" ? true : false;
                List<GenExpt.GenSectEntry> gsecs = new List<GenExpt.GenSectEntry>();
                // The full section database list is loaded once and reused for every symbol.
                GenExpt.SectionUtil.Instance.GetSectionAll(gsecs);

                foreach (KeyValuePair<FamilySymbol, SectionMappingResult> kp in usedSections)
                {
                    FamilySymbol fs = kp.Key;
                    if (bSectAutomapping[fs])
                    {
                        SectionMappingResult smr = kp.Value;
                        // Mapping rules win; name comparison runs only when FindSectMapping
                        // returns false.
                        if (!myMappingRule.FindSectMapping(fs, smr))
                        {
                            if (bMappingSec)
                            {
                                string name = fs.Name;
                                // DelegateConvSect normalises the Revit type name and each
                                // database name the same way before they are compared.
                                MappingRule.DelegateConvSect(ref name);
                                foreach (var gs in gsecs)
                                {
                                    if (isAllType || MappingRule.autoSectConfig.basecode == gs.code)
                                    {
                                        string gsName = gs.secname;
                                        MappingRule.DelegateConvSect(ref gsName);

                                        // The first database entry whose normalised name equals
                                        // the type's wins, and the symbol is marked as
                                        // automatically mapped.
                                        if (name == gsName)
                                        {
                                            smr.eMappedBy = MappedBy.Automatic;
                                            smr.GenSection = gs;
                                            break;
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }

            // Analytical element id to section table index, filled below and copied back onto the
            // members.
            Dictionary<ElementId, int> amID2SectIdx = new Dictionary<ElementId, int>();
            // The section table is cleared before regenerating, so indexes from an earlier run do
            // not carry over.
            Gen.ExptDatabase.cmdSection.Clear();

            foreach (KeyValuePair<FamilySymbol, SectionMappingResult> kp in usedSections)
            {
                FamilySymbol fs = kp.Key;
                if (!bSectAutomapping[fs]) continue;
                
                SectionMappingResult smr = kp.Value;
                // A Gen.Section is built for each member, because offsets depend on the placed
                // instance. Identical sections fall back to one index through getSection.
                foreach (var mem in smr.members)
                {
                    Gen.Section sect = new Gen.Section();

                    //extra
                    if (smr.eMappedBy == MappedBy.Automatic || smr.eMappedBy == MappedBy.Custom_Name || smr.eMappedBy == MappedBy.Manual)
                    {
                        // Database-mapped sections carry the database code and section name, and
                        // their dimensions are zeroed.
                        sect.sName = Utils.GetMgtSectionName(fs.Family.Name, fs.Name);
                        GetSectionOffset(mem, sect);
                        sect.shape = smr.GenSection.shape;
                        sect.DB = smr.GenSection.code;
                        sect.name = smr.GenSection.secname;
                        sect.D1 = sect.D2 = sect.D3 = sect.D4 = sect.D5 = sect.D6 = sect.D7 = sect.D8 = sect.D9 = sect.D10 = 0;
                    }
                    else
                    {
                        // Sections not mapped by Automatic, Custom_Name or Manual take their
                        // dimensions from the family parameters listed in smr.parameters.
                        sect.sName = Utils.GetMgtSectionName(fs.Family.Name, fs.Name);
                        GetSectionOffset(mem, sect);
                        sect.shape = smr.GenSection.shape;
                        GetSectionDimension(fs, smr, sect);
                    }

                    // Looks for an equal existing section first and adds a new one only when none
                    // is found, so shared sections reuse one index.
                    int nSectIdx = Gen.ExptDatabase.cmdSection.getSection(sect);
                    if (nSectIdx < 0)
                    {
                        nSectIdx = Gen.ExptDatabase.cmdSection.addSection(sect) ;
                    }
                    // A failed add leaves -1 on the member, and that member is not counted as OK.
                    mem.iSect = nSectIdx;

                    if (nSectIdx != -1)
                    {
                        Instance.modelInfo.nSectOK++;
                        amID2SectIdx.Add(mem.ae.Id, nSectIdx);
                    }
                }
            }
            // Copies the collected indexes back onto members of ListMember by analytical id;
            // members absent from the map keep their current iSect.
            foreach (var mem in ListMember)
            {
                int nSectIdx = 0;
                if (amID2SectIdx.TryGetValue(mem.ae.Id, out nSectIdx))
                    mem.iSect = nSectIdx;
            }
            return true;
        }
        /// <summary>
        /// Sets a section's offset code and user offsets. Columns get centre-centre with zeros.
        /// Other members take the code from their Y and Z justification parameters, and user
        /// offsets from the Y and Z offset values.
        /// </summary>
        private void GetSectionOffset(Member mb, Gen.Section s)
        {
            FamilyInstance fi = mb.pe as FamilyInstance;
            //C: Center Line, T: Top Line, B: Bottom Line, L: Left Line, R: Right Line
            if (mb.eElemType == DALVITIX.DB.ElementType.COLUMN)
            {
                // Column sections are fixed at centre-centre with every offset flag and value at
                // zero.
                s.offset = "CC";
                s.iCent = 0;
                s.iRef = 0;
                s.iHorz = 0;
                s.hUser = 0;
                s.iVert = 0;
                s.vUser = 0;
                return;
            }

            // The justification parameters are read from the physical element as a FamilyInstance.
            int nCOffs = fi.get_Parameter(BuiltInParameter.YZ_JUSTIFICATION).AsInteger();
            YJustification nYJustif = (YJustification)fi.get_Parameter(BuiltInParameter.Y_JUSTIFICATION).AsInteger();
            ZJustification nZJustif = (ZJustification)fi.get_Parameter(BuiltInParameter.Z_JUSTIFICATION).AsInteger();

            // The first letter comes from Y justification (C, L or R) and the second from Z
            // justification (C, T or B). Origin maps to C with iCent = 1. Example: Left with Top
            // gives "LT" and iCent 0; Origin with Bottom gives "CB" and iCent 1.
            switch (nYJustif)
            {
                case YJustification.Center:
                    switch (nZJustif)
                    {
                        case ZJustification.Center:
                            s.offset = "CC";
                            s.iCent = 0;
                            break;
                        case ZJustification.Top:
                            s.offset = "CT";
                            s.iCent = 0;
                            break;
                        case ZJustification.Origin:
                            s.offset = "CC";
                            s.iCent = 1;
                            break;
                        case ZJustification.Bottom:
                            s.offset = "CB";
                            s.iCent = 0;
                            break;
                    }
                    break;

                case YJustification.Left:
                    switch (nZJustif)
                    {
                        case ZJustification.Center:
                            s.offset = "LC";
                            s.iCent = 0;
                            break;
                        case ZJustification.Top:
                            s.offset = "LT";
                            s.iCent = 0;
                            break;
                        case ZJustification.Origin:
                            s.offset = "LC";
                            s.iCent = 1;
                            break;
                        case ZJustification.Bottom:
                            s.offset = "LB";
                            s.iCent = 0;
                            break;
                    }
                    break;

                case YJustification.Origin:
                    switch (nZJustif)
                    {
                        case ZJustification.Center:
                            s.offset = "CC";
                            s.iCent = 1;
                            break;
                        case ZJustification.Top:
                            s.offset = "CT";
                            s.iCent = 1;
                            break;
                        case ZJustification.Origin:
                            s.offset = "CC";
                            s.iCent = 1;
                            break;
                        case ZJustification.Bottom:
                            s.offset = "CB";
                            s.iCent = 1;
                            break;
                    }
                    break;

                case YJustification.Right:
                    switch (nZJustif)
                    {
                        case ZJustification.Center:
                            s.offset = "RC";
                            s.iCent = 0;
                            break;
                        case ZJustification.Top:
                            s.offset = "RT";
                            s.iCent = 0;
                            break;
                        case ZJustification.Origin:
                            s.offset = "RC";
                            s.iCent = 1;
                            break;
                        case ZJustification.Bottom:
                            s.offset = "RB";
                            s.iCent = 0;
                            break;
                    }
                    break;
            }

            // Offsets within Member.ZERO_TOL of zero are ignored, and the iRef, iHorz, iVert,
            // hUser and vUser fields then keep their Gen.Section defaults.
            double offsetCY = fi.get_Parameter(BuiltInParameter.Y_OFFSET_VALUE).AsDouble(); ;
            double offsetCZ = fi.get_Parameter(BuiltInParameter.Z_OFFSET_VALUE).AsDouble();

            if (Math.Abs(offsetCY) > Member.ZERO_TOL)
            {
                s.iRef = 1;
                s.iHorz = 1;
                // Scaled by LengthRatio; with a ratio of 2, an offset of 0.25 becomes 0.5.
                s.hUser = offsetCY * UnitFactor.LengthRatio;
            }

            if (Math.Abs(offsetCZ) > Member.ZERO_TOL)
            {
                s.iRef = 1;
                s.iVert = 1;
                s.vUser = offsetCZ * UnitFactor.LengthRatio;
            }
        }

        /// <summary>
        /// Fills D1 to D10 from family parameters. It finds the Gen shape's parameter name list,
        /// sends each mapped family parameter to the slot whose name matches, and scales each slot
        /// by LengthRatio.
        /// </summary>
        private void GetSectionDimension(FamilySymbol fs, SectionMappingResult smr, Gen.Section s)
        {
            int nIdx = 0;
            // Finds the position of the mapped shape in Gen.Section.Shapes; if no shape matches,
            // position 0 is used.
            for (int ii = 0; ii < Gen.Section.Num; ii++)
            {
                string shape = Gen.Section.Shapes[ii];
                if (smr.GenSection.shape == shape)
                {
                    nIdx = ii;
                    break;
                }
            }

            string[] paras = Gen.Section.Params[nIdx];
            // Ten slots start at 0.0; slots with no mapped parameter stay 0.
            double[] v = new double[10].Select(x => 0.0).ToArray();

            // Each pair holds a family parameter name and the Gen parameter name it maps to; pairs
            // marked "Ignore" are skipped.
            foreach (Tuple<string, string> tp in smr.parameters)
            {
                Parameter p = fs.ParametersMap[tp.Item1.Trim()];
                string t = tp.Item2;
                if (t == "Ignore") continue;
                int n = 0;
                // A target name not found in the shape's list leaves n at 0, so its value goes
                // into slot 0. Example: with a list of A, B, C, a pair mapped to B fills v[1],
                // which becomes D2.
                for (int ii = 0; ii < paras.Length; ii++)
                {
                    if (paras[ii] == t)
                    {
                        n = ii;
                        break;
                    }
                }
                v[n] = p.AsDouble();
            }
            s.D1 = v[0] * UnitFactor.LengthRatio;
            s.D2 = v[1] * UnitFactor.LengthRatio;
            s.D3 = v[2] * UnitFactor.LengthRatio;
            s.D4 = v[3] * UnitFactor.LengthRatio;
            s.D5 = v[4] * UnitFactor.LengthRatio;
            s.D6 = v[5] * UnitFactor.LengthRatio;
            s.D7 = v[6] * UnitFactor.LengthRatio;
            s.D8 = v[7] * UnitFactor.LengthRatio;
            s.D9 = v[8] * UnitFactor.LengthRatio;
            s.D10 = v[9] * UnitFactor.LengthRatio;

        }
        #endregion

        /// <summary>
        /// Reads the material set on the analytical element itself; FindMaterialMapping uses this
        /// reader for every member.
        /// </summary>
        public bool GetMaterial(Element e, ref Material m)
        {
            AnalyticalElement ae = e as AnalyticalElement;
            m = RvtManager.Instance.RvtDoc.GetElement(ae.MaterialId) as Material;
            return m != null;
        }

        /// <summary>
        /// A material counts as structural when it has a valid structural asset id.
        /// </summary>
        private bool ValidStructuralMaterial(Material material)
        {
            ElementId structuralAssetId = material.StructuralAssetId;
            if (structuralAssetId != ElementId.InvalidElementId)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Searches for a structural material in a fixed order and stops at the first one with a
        /// structural asset. The order is instance parameters in the Materials group that hold a
        /// material reference, then StructuralMaterialId, then the same kind of parameters on the
        /// element type, then the category material.
        /// </summary>
        private bool GetFamilyInstanceMaterial(Element e, ref Material m)
        {
            FamilyInstance famInst = e as FamilyInstance;
            try
            {
                if (famInst == null)
                    return false;
                // The element must be both a FamilyInstance and an AnalyticalElement; otherwise it
                // returns false before any lookup.
                if (!(e is AnalyticalElement))
                    return false;

                foreach (Parameter parameter in famInst.Parameters)
                {
                    Definition v = parameter.Definition;
                    // Only ElementId-valued parameters can hold a material reference.
                    if (parameter.StorageType != StorageType.ElementId)
                        continue;
                    if (v.ParameterGroup == BuiltInParameterGroup.PG_MATERIALS &&
                        v.GetDataType() == SpecTypeId.Reference.Material)
                    {
                        ElementId elementId = parameter.AsElementId();
                        if (elementId != ElementId.InvalidElementId)
                            m = RvtManager.Instance.RvtDoc.GetElement(elementId) as Material;
                        if (m != null && ValidStructuralMaterial(m))
                            return true;
                    }
                }
            }
            catch (Exception)
            {
                // Any exception while reading instance parameters reports no material.
                return false;
            }

            if (m != null && ValidStructuralMaterial(m))
                return true;

            // Second choice: the instance's own structural material id.
            m = RvtManager.Instance.RvtDoc.GetElement(famInst.StructuralMaterialId) as Material;
            if (m != null && ValidStructuralMaterial(m))
                return true;

            // Third choice: material parameters on the element's type.
            Autodesk.Revit.DB.ElementType type = RvtManager.Instance.RvtDoc.GetElement(e.GetTypeId()) as Autodesk.Revit.DB.ElementType;
            foreach (Parameter parameter in type.Parameters)
            {
                Definition v = parameter.Definition;
                if (parameter.StorageType != StorageType.ElementId)
                    continue;
                if (v.ParameterGroup == BuiltInParameterGroup.PG_MATERIALS &&
                    v.GetDataType() == SpecTypeId.Reference.Material)
                {
                    ElementId elementId = parameter.AsElementId();
                    if (elementId != ElementId.InvalidElementId)
                        m = RvtManager.Instance.RvtDoc.GetElement(elementId) as Material;
                    if (m != null && ValidStructuralMaterial(m))
                        return true;
                }
            }

            // Last choice: the material of the element's category.
            m = e.Category.Material;
            if (m != null && ValidStructuralMaterial(m))
                return true;

            return false;
        }

        /// <summary>
        /// Takes the material of the wall type's structural layer. If that layer has no material,
        /// it takes the material of the first graphics style whose category matches the element's.
        /// It returns true once an id is chosen, so callers still test m for null.
        /// </summary>
        private bool GetWallMaterial(Element e, ref Material m)
        {
            Autodesk.Revit.DB.Wall rWall = e as Autodesk.Revit.DB.Wall;
            if (rWall == null)
                return false;
            if (!(e is AnalyticalElement))
                return false;

            CompoundStructure compound = rWall.WallType.GetCompoundStructure();
            // A negative StructuralMaterialIndex means the compound structure has no structural
            // layer.
            if (compound.StructuralMaterialIndex < 0)
                return false;

            ElementId materialId = compound.GetMaterialId(compound.StructuralMaterialIndex);
            if (materialId == ElementId.InvalidElementId)
            {
                // Add variation for when the selected structural material is null

                var graphicsStyles = new FilteredElementCollector(RvtManager.Instance.RvtDoc)
                                                    .OfClass(typeof(GraphicsStyle))
                                                    .ToElements().Cast<GraphicsStyle>()
                                                    .Where(x => x.GraphicsStyleCategory.Id == e.Category.Id && !(x.GraphicsStyleCategory.Material is null))
                                                    .ToList();

                if (!graphicsStyles.Any())
                    return false;

                materialId = graphicsStyles.First().GraphicsStyleCategory.Material.Id;
            }

            m = RvtManager.Instance.RvtDoc.GetElement(materialId) as Material;
            return true;
        }

        /// <summary>
        /// Uses the first id from GetMaterialIds(false), which leaves out paint materials. An
        /// invalid id falls back to the category graphics style material, as for walls.
        /// </summary>
        private bool GetWallFoundationMaterial(Element e, ref Material m)
        {
            var rWallFoundation = e as WallFoundation;
            if (rWallFoundation == null)
                return false;
            if (!(e is AnalyticalElement))
                return false;

            var materialIds = e.GetMaterialIds(false);
            // An element with no materials reports false.
            if (!materialIds.Any())
                return false;

            var materialId = materialIds.First();
            if (materialId == ElementId.InvalidElementId)
            {
                // Add variation for when the selected structural material is null

                var graphicsStyles = new FilteredElementCollector(RvtManager.Instance.RvtDoc)
                                                    .OfClass(typeof(GraphicsStyle))
                                                    .ToElements().Cast<GraphicsStyle>()
                                                    .Where(x => x.GraphicsStyleCategory.Id == e.Category.Id && !(x.GraphicsStyleCategory.Material is null))
                                                    .ToList();

                if (!graphicsStyles.Any())
                    return false;

                materialId = graphicsStyles.First().GraphicsStyleCategory.Material.Id;
            }

            m = RvtManager.Instance.RvtDoc.GetElement(materialId) as Material;
            return true;
        }

        /// <summary>
        /// Same lookup as walls, applied to the floor type's structural layer.
        /// </summary>
        private bool GetFloorMaterial(Element e, ref Material m)
        {
            Autodesk.Revit.DB.Floor floor = e as Autodesk.Revit.DB.Floor;
            if (floor == null)
                return false;
            if (!(e is AnalyticalElement))
                return false;
            CompoundStructure compStructure = floor.FloorType.GetCompoundStructure();
            if (compStructure.StructuralMaterialIndex < 0)
                return false;
            ElementId materialId = compStructure.GetMaterialId(compStructure.StructuralMaterialIndex);
            if (materialId == ElementId.InvalidElementId)
            {
                // Add variation for when the selected structural material is null

                var graphicsStyles = new FilteredElementCollector(RvtManager.Instance.RvtDoc)
                                                    .OfClass(typeof(GraphicsStyle))
                                                    .ToElements().Cast<GraphicsStyle>()
                                                    .Where(x => x.GraphicsStyleCategory.Id == e.Category.Id && !(x.GraphicsStyleCategory.Material is null))
                                                    .ToList();

                if (!graphicsStyles.Any())
                    return false;

                materialId = graphicsStyles.First().GraphicsStyleCategory.Material.Id;
            }

            m = RvtManager.Instance.RvtDoc.GetElement(materialId) as Material;
            return true;
        }

        #region Find Material Mapping
        /// <summary>
        /// Links members to materials and writes the table index into mem.iMatl. When
        /// isInitMappingList is true, it first rebuilds usedMaterials from each member's analytical
        /// material and applies the mapping rules. It then clears and refills the Gen material
        /// table.
        /// </summary>
        public bool FindMaterialMapping(bool isInitMappingList = true)
        {
            if (isInitMappingList)
            {
                usedMaterials = new Dictionary<Material, MaterialMappingResult>(new Rvt.MyElementComparer());

                foreach (var mem in ListMember)
                {
                    Material m = null;
                    // Each member is looked up once; members without a material raise nMatlNG and
                    // join no group.
                    if (GetMaterial(mem.ae, ref m))
                    {
                        if (m == null) 
                            Instance.modelInfo.nMatlNG++;
                        else
                        {
                            if (usedMaterials.ContainsKey(m))
                            {
                                usedMaterials[m].members.Add(mem);
                            }
                            else
                            {
                                MaterialMappingResult mmr = new MaterialMappingResult();
                                mmr.GenMaterial = new GenExpt.GenMatlEntry();
                                mmr.members.Add(mem);
                                usedMaterials.Add(m, mmr);
                            }
                            Instance.modelInfo.nMatlOK++;
                        }
                    }
                    else
                        Instance.modelInfo.nMatlNG++;
                }

                foreach (KeyValuePair<Material, MaterialMappingResult> kp in usedMaterials)
                {
                    Material m = kp.Key;
                    MaterialMappingResult mmr = kp.Value;
                    // FindMatlMapping fills the mapping result for each material, including
                    // eMappedBy and GenMaterial.
                    myMappingRule.FindMatlMapping(m, mmr);
                }
            }

            // Fallback index given to members whose iMatl is still negative at the end.
            int def = 9999;
            Dictionary<ElementId, int> amID2MatlIdx = new Dictionary<ElementId, int>();

            // The material table is cleared so indexes are rebuilt from scratch.
            Gen.ExptDatabase.cmdMaterial.ClearCmdData();

            foreach (KeyValuePair<Material, MaterialMappingResult> kp in usedMaterials)
            {
                Material m = kp.Key;
                MaterialMappingResult mmr = kp.Value;
                int nMtrlIdx = -1;

                // Starting property values; the asset-based branch below replaces some of them,
                // and the database branch keeps them.
                Gen.Material matl = new Gen.Material() { spHeat = 1, heatCo = 1, elast = 0.3048, poisn = 1, thermal = 1, den = 0.0028864875826492811478562892874817, mass = 1 };
                // Default type from the mapped database type string; the asset class can override
                // it below.
                matl.type = GetMaterialType(mmr.GenMaterial.type);
                // Automatically mapped materials are exported as user-defined materials built from
                // the Revit structural and thermal assets; other mappings refer to a database
                // material.
                if (mmr.eMappedBy == MappedBy.Automatic)
                {
                    // The Revit material name is prefixed with USER_ before being passed through
                    // GetMgtMaterialName.
                    matl.mName = Utils.GetMgtMaterialName("USER_" + m.Name);

                    // IntegerValue -1 is the value of an invalid element id, so this branch runs
                    // only when a structural asset is assigned.
                    if (m.StructuralAssetId != null && m.StructuralAssetId.IntegerValue != -1)
                    {
                        StructuralAsset sa = null;
                        PropertySetElement pse_structural = RvtManager.Instance.RvtDoc.GetElement(m.StructuralAssetId) as PropertySetElement;
                        if (pse_structural != null)
                        {
                            sa = pse_structural.GetStructuralAsset();
                        }
                        ThermalAsset ta = null;
                        PropertySetElement pse_thermal = RvtManager.Instance.RvtDoc.GetElement(m.ThermalAssetId) as PropertySetElement;
                        if (pse_thermal != null)
                        {
                            ta = pse_thermal.GetThermalAsset();
                        }

                        // Metal maps to STEEL, Concrete to CONC, and any other class to USER.
                        switch (sa.StructuralAssetClass)
                        {
                            case StructuralAssetClass.Metal: matl.type = Gen.MaterialType.STEEL; break;
                            case StructuralAssetClass.Concrete: matl.type = Gen.MaterialType.CONC; break;
                            default: matl.type = Gen.MaterialType.USER; break;
                        }

                        // Isotropic and transverse isotropic behaviour use data option 2 with the
                        // X components only; every other behaviour uses option 3 with the full X,
                        // Y and Z set.
                        if (sa.Behavior == StructuralBehavior.Isotropic || sa.Behavior == StructuralBehavior.TransverseIsotropic)
                        {
                            matl.dataOption = 2;
                            if (sa != null)
                            {
                                matl.elast = sa.YoungModulus.X;
                                matl.poisn = sa.PoissonRatio.X;
                                matl.thermal = sa.ThermalExpansionCoefficient.X;
                                matl.den = sa.Density;
                            }
                            if (ta != null)
                            {
                                matl.spHeat = ta.SpecificHeat;
                                matl.heatCo = ta.ThermalConductivity;
                            }
                        }
                        else
                        {
                            // Option 3 maps the ShearModulus components to Sxy, Sxz and Syz, and
                            // the PoissonRatio components to Pxy, Pxz and Pyz.
                            matl.dataOption = 3;
                            if (sa != null)
                            {
                                matl.Ex = sa.YoungModulus.X;
                                matl.Ey = sa.YoungModulus.Y;
                                matl.Ez = sa.YoungModulus.Z;

                                matl.Tx = sa.ThermalExpansionCoefficient.X;
                                matl.Ty = sa.ThermalExpansionCoefficient.Y;
                                matl.Tz = sa.ThermalExpansionCoefficient.Z;

                                matl.Sxy = sa.ShearModulus.X;
                                matl.Sxz = sa.ShearModulus.Y;
                                matl.Syz = sa.ShearModulus.Z;

                                matl.Pxy = sa.PoissonRatio.X;
                                matl.Pxz = sa.PoissonRatio.Y;
                                matl.Pyz = sa.PoissonRatio.Z;

                                matl.den = sa.Density;
                            }
                            if (ta != null)
                            {
                                matl.spHeat = ta.SpecificHeat;
                                matl.heatCo = ta.ThermalConductivity;
                            }
                        }
                    }

                }
                else
                {
                    // Database-mapped materials carry the standard, code and database name from
                    // the mapping instead of property values.
                    matl.dataOption = 1;
                    matl.DB = mmr.GenMaterial.standard;
                    matl.name = mmr.GenMaterial.code;
                    matl.mName = mmr.GenMaterial.db;
                }
                // An equal existing material is reused. Otherwise the name is made unique in the
                // table before adding, so two materials with the same name and different data both
                // get entries.
                nMtrlIdx = Gen.ExptDatabase.cmdMaterial.getMaterial(matl);

                if (nMtrlIdx < 0)
                {
                    matl.mName = Gen.ExptDatabase.cmdMaterial.GetUniqueName(matl.mName);
                    nMtrlIdx = Gen.ExptDatabase.cmdMaterial.addMaterial(matl);
                }

                // Every member grouped under this material gets the same index.
                foreach (Member mem in mmr.members)
                {
                    mem.iMatl = nMtrlIdx;
                    amID2MatlIdx.Add(mem.ae.Id, nMtrlIdx);
                }
            }
            // Members without an entry keep their iMatl, and any member still negative gets the
            // fallback index.
            foreach (var mem in ListMember)
            {
                int nMatlIdx = 0;
                if (amID2MatlIdx.TryGetValue(mem.ae.Id, out nMatlIdx))
                    mem.iMatl = nMatlIdx;
                if (mem.iMatl < 0) mem.iMatl = def;
            }
            return true;
        }

        /// <summary>
        /// Maps a database type string to a Gen material type. "Steel" gives STEEL, and any other
        /// string, including null, gives CONC.
        /// </summary>
        private Gen.MaterialType GetMaterialType(string matlType)
        {
            Gen.MaterialType type = Gen.MaterialType.CONC;
            switch (matlType)
            {
                case "Steel": type = Gen.MaterialType.STEEL; break;
                case "Concrete": type = Gen.MaterialType.CONC; break;
            }
            return type;
        }
        #endregion

        /// <summary>
        /// Reads the width of the floor type's structural layer; it returns false for non-floors,
        /// non-analytical elements, or types without a structural layer.
        /// </summary>
        private bool GetFloorThickness(Element e, ref double t)
        {
            var floor = e as Autodesk.Revit.DB.Floor;
            if (floor == null)
                return false;
            if (!(e is AnalyticalElement))
                return false;
            var compoundStructure = floor.FloorType.GetCompoundStructure();
            if (compoundStructure.StructuralMaterialIndex < 0)
                return false;
            t = compoundStructure.GetLayerWidth(compoundStructure.StructuralMaterialIndex);
            return true;
        }

        #region FindThickness
        /// <summary>
        /// Gives each analytical panel member a thickness table index in mem.iThik, based on panel
        /// thickness, structural role and, for floors, the height offset. The thickness table is
        /// cleared first.
        /// </summary>
        private bool FindThicknessMapping()
        {
            Gen.ExptDatabase.cmdThickness.ClearCmdData();

            // Offsets whose magnitude is within this limit, about 1e-4 in the parameter's units,
            // count as zero.
            double zeroOffsetLimit = 1.0e-3 / 10.01;

            foreach (var mem in ListMember)
            {
                // Fallback index, used when the table cannot add a thickness.
                int nThickIdx = 9999;
                AnalyticalPanel ap = mem.ae as AnalyticalPanel;
                if (ap != null)
                {
                    Gen.Thickness thick = new Gen.Thickness();
                    // Panel thickness is stored as read from the analytical panel.
                    thick.dTHIK_IN = ap.Thickness;

                    AnalyticalStructuralRole role = ap.StructuralRole;
                    switch (role)
                    {
                        case AnalyticalStructuralRole.StructuralRoleWall:
                            thick.type = Gen.ThicknessType.Wall;
                            break;
                        case AnalyticalStructuralRole.StructuralRoleFloor:
                            // Floors may carry a height offset above level; it is read only for
                            // the floor role.
                            Parameter wallOffsetParam = ap.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);

                            if (wallOffsetParam != null)
                            {
                                double dOffs = wallOffsetParam.AsDouble();
                                if (Math.Abs(dOffs) > zeroOffsetLimit)
                                {
                                    thick.bOffs = true;
                                    thick.iOffsType = 1;
                                    // The stored offset is measured to mid-thickness. Example:
                                    // offset 1.0 and thickness 0.5 give dOffs = 1.0 − 0.25 = 0.75.
                                    dOffs -= thick.dTHIK_IN * 0.5;
                                    thick.dOffs = dOffs;
                                }
                            }
                            thick.type = Gen.ThicknessType.Slab;
                            break;
                        // Foundations are stored as slabs, with no offset.
                        case AnalyticalStructuralRole.StructuralRoleFoundation:
                            thick.type = Gen.ThicknessType.Slab;
                            break;
                    }
                    // Only panels typed as Slab or Wall get an index; other members keep their
                    // current iThik.
                    if (thick.type == Gen.ThicknessType.Slab || thick.type == Gen.ThicknessType.Wall)
                    {
                        // Equal thickness records share one index; a new record is added only when
                        // getThickness returns -1.
                        nThickIdx = Gen.ExptDatabase.cmdThickness.getThickness(thick);
                        if (nThickIdx == -1)
                        {
                            nThickIdx = Gen.ExptDatabase.cmdThickness.addThickness(thick);
                            if (nThickIdx == -1)
                            {
                                nThickIdx = 9999;
                            }
                        }
                        mem.iThik = nThickIdx;
                    }
                }
            }

            return true;
        }
        #endregion

        #region (Log file)
        /// <summary>
        /// Returns the stored log file name without building or checking a path.
        /// </summary>
        internal static string getLogFilePath()
        {
            return LogFileName;
        }
        #endregion

        #region (convert functions)
        /// <summary>
        /// Turns a stored LengthUnitItems code into its symbol; unknown codes give an empty string.
        /// </summary>
        public string getLengthUnit(int nLength)
        {
            string sR;
            switch ((LengthUnitItems)nLength)
            {
                case LengthUnitItems.m: sR = "m"; break;
                case LengthUnitItems.mm: sR = "mm"; break;
                case LengthUnitItems.cm: sR = "cm"; break;
                case LengthUnitItems.ft: sR = "ft"; break;
                case LengthUnitItems.IN: sR = "in"; break;
                default: sR = ""; break;
            }
            return sR;
        }
        /// <summary>
        /// Turns a stored ForceUnitItems code into its symbol; unknown codes give an empty string.
        /// </summary>
        public string getForceUnit(int nForce)
        {
            string sR;
            switch ((ForceUnitItems)nForce)
            {
                case ForceUnitItems.kgf: sR = "kgf"; break;
                case ForceUnitItems.kips: sR = "kips"; break;
                case ForceUnitItems.kN: sR = "kN"; break;
                case ForceUnitItems.lbf: sR = "lbf"; break;
                case ForceUnitItems.N: sR = "N"; break;
                case ForceUnitItems.tonf: sR = "tonf"; break;
                default: sR = ""; break;
            }
            return sR;
        }


        /// <summary>
        /// Converts the force and length unit strings into enum codes. Both take a null treated as
        /// "" and are matched without regard to case. Example: "kN" becomes "kn" and maps to
        /// ForceUnitItems.kN.
        /// </summary>
        public void ConvertUnit(string[] sUnits, int[] nUnits)
        {
            // Both arrays must hold at least two items; index 0 is force and index 1 is length.
            string a0 = sUnits[0]; if (a0 == null) a0 = "";
            string a1 = sUnits[1]; if (a1 == null) a1 = "";

            #region Unit Force
            switch (a0.ToLower())
            {
                case "kgf": nUnits[0] = (int)ForceUnitItems.kgf ; break;
                case "kn": nUnits[0] = (int)ForceUnitItems.kN; break;
                case "kips": nUnits[0] = (int)ForceUnitItems.kips; break;
                case "lbf": nUnits[0] = (int)ForceUnitItems.lbf; break;
                case "n": nUnits[0] = (int)ForceUnitItems.N; break;
                case "tonf": nUnits[0] = (int)ForceUnitItems.tonf; break;
                default: nUnits[0] = (int)ForceUnitItems.NONE ; break; // Error
            }
            #endregion

            #region Unit Length
            // Unmatched length strings, such as an empty one, go to the default branch marked
            // Error.
            switch (a1.ToLower())
            {
                case "cm": nUnits[1] = (int)LengthUnitItems.cm ; break;
                case "ft": nUnits[1] = (int)LengthUnitItems.ft; break;
                case "in": nUnits[1] = (int)LengthUnitItems.IN; break;
                case "m": nUnits[1] = (int)LengthUnitItems.m; break;
                case "mm": nUnits[1] = (int)LengthUnitItems.mm; break;
                default: nUnits[1] = (int)ForceUnitItems.NONE; break; // Error
            }
            #endregion
        }

        #endregion
    }
}
