// Stand-in for the CAD host's API (Autodesk.Revit.DB): levels, grids, walls, floors and their types,
// openings, transactions and the document's creation side. All keep their data in the element's Values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
    public partial class Level : Element
    {
        public double Elevation => Get<double>("Elevation");

        public static Level Create(Document document, double elevation)
        {
            var level = document.Add(new Level());
            level.Values["Elevation"] = elevation;
            level.Values["Category"] = BuiltInCategory.OST_Levels;
            level.Name = "Level " + document.Elements.OfType<Level>().Count();
            level.AddParameter("LEVEL_ELEV", elevation);
            return level;
        }
    }

    public class Grid : Element
    {
        public Curve Curve => Get<Curve>("Curve");
        public bool IsCurved => !(Curve is Line);

        /// <summary>
        /// A datum's name is its DATUM_TEXT parameter.
        /// </summary>
        public override string Name
        {
            get => get_Parameter(BuiltInParameter.DATUM_TEXT)?.AsString() ?? base.Name;
            set { base.Name = value; get_Parameter(BuiltInParameter.DATUM_TEXT)?.Set(value); }
        }

        public static Grid Create(Document document, Curve curve)
        {
            var grid = document.Add(new Grid());
            grid.Values["Curve"] = curve;
            grid.Values["Category"] = BuiltInCategory.OST_Grids;
            grid.Name = (document.Elements.OfType<Grid>().Count()).ToString();
            grid.AddParameter("DATUM_TEXT", grid.Name);
            return grid;
        }
    }

    public class HostObject : Element
    {
    }

    /// <summary>
    /// A type of a wall or a floor, with its layers.
    /// </summary>
    public class HostObjAttributes : ElementType
    {
        public CompoundStructure GetCompoundStructure() => CompoundStructure.Read(this);
        public void SetCompoundStructure(CompoundStructure structure) => structure.Write(this);
    }

    public enum WallKind { Unknown = -1, Basic, Curtain, Stacked }

    public partial class Wall : HostObject
    {
        public WallType WallType => Document.GetElement(GetTypeId()) as WallType;

        /// <summary>
        /// A wall of the given vertical outline: its location is the outline's lowest edge, its height the outline's.
        /// </summary>
        public static Wall Create(Document document, IList<Curve> profile, ElementId wallTypeId, ElementId levelId, bool structural)
        {
            var wall = document.Add(new Wall());
            Curve bottom = profile.OrderBy(c => c.GetEndPoint(0).Z + c.GetEndPoint(1).Z).First();
            var points = profile.SelectMany(c => new[] { c.GetEndPoint(0), c.GetEndPoint(1) }).ToList();
            wall.Values["Type"] = wallTypeId;
            wall.Values["Location"] = bottom;
            wall.Values["Profile"] = new List<List<Curve>> { profile.ToList() };
            wall.Values["Category"] = BuiltInCategory.OST_Walls;
            wall.Name = document.GetElement(wallTypeId)?.Name ?? "";
            wall.AddParameter("WALL_KEY_REF_PARAM", 0);
            wall.AddParameter("WALL_BASE_CONSTRAINT", levelId);
            wall.AddParameter("WALL_HEIGHT_TYPE", ElementId.InvalidElementId);
            wall.AddParameter("WALL_USER_HEIGHT_PARAM", points.Max(p => p.Z) - points.Min(p => p.Z));
            foreach (string cover in new[] { "CLEAR_COVER_EXTERIOR", "CLEAR_COVER_INTERIOR", "CLEAR_COVER_OTHER" })
                wall.AddParameter(cover, ElementId.InvalidElementId);
            AnalyticalElement.Attach(wall, new AnalyticalPanel(), AnalyticalStructuralRole.StructuralRoleWall);
            return wall;
        }
    }

    public class WallType : HostObjAttributes
    {
        public WallKind Kind => (WallKind)Get<int>("Kind");
        public double Width => GetCompoundStructure().GetLayers().Sum(l => l.Width);
        public override ElementType Duplicate(string name) => base.Duplicate(name);
    }

    public partial class Floor : HostObject
    {
        public FloorType FloorType => Document.GetElement(GetTypeId()) as FloorType;

        public static Floor Create(Document document, IList<CurveLoop> profile, ElementId floorTypeId, ElementId levelId)
        {
            var floor = document.Add(new Floor());
            floor.Values["Type"] = floorTypeId;
            floor.Values["Profile"] = profile.Select(l => l.ToList()).ToList();
            floor.Values["Category"] = BuiltInCategory.OST_Floors;
            floor.Name = document.GetElement(floorTypeId)?.Name ?? "";
            floor.AddParameter("LEVEL_PARAM", levelId);
            floor.AddParameter("FLOOR_HEIGHTABOVELEVEL_PARAM", 0.0);
            foreach (string cover in new[] { "CLEAR_COVER_TOP", "CLEAR_COVER_BOTTOM", "CLEAR_COVER_OTHER" })
                floor.AddParameter(cover, ElementId.InvalidElementId);
            AnalyticalElement.Attach(floor, new AnalyticalPanel(), (document.GetElement(floorTypeId) as FloorType)?.IsFoundationSlab == true
                ? AnalyticalStructuralRole.StructuralRoleFoundation : AnalyticalStructuralRole.StructuralRoleFloor);
            return floor;
        }

        public static Floor Create(Document document, IList<CurveLoop> profile, ElementId floorTypeId, ElementId levelId, bool isStructural, Line slopeArrow, double slope)
        {
            Floor floor = Create(document, profile, floorTypeId, levelId);
            floor.Values["Slope"] = slope;
            return floor;
        }
    }

    public class FloorType : HostObjAttributes
    {
        public bool IsFoundationSlab => Get<int>("IsFoundationSlab") != 0;
    }

    public class WallFoundation : HostObject
    {
    }

    public partial class Opening : Element
    {
        public Element Host => Document.GetElement(Get<ElementId>("Host"));
    }

    public enum MaterialFunctionAssignment { None, Structure, Substrate, Insulation, Finish1, Finish2, Membrane, StructuralDeck, Finish = Finish1 }

    public class CompoundStructureLayer
    {
        public CompoundStructureLayer(double width, MaterialFunctionAssignment function, ElementId materialId) { Width = width; Function = function; MaterialId = materialId; }
        public double Width { get; set; }
        public MaterialFunctionAssignment Function { get; set; }
        public ElementId MaterialId { get; set; }
    }

    /// <summary>
    /// The layers of a wall or floor type; a type keeps them in its Values as "Layers" (width, function,
    /// material of each layer).
    /// </summary>
    public class CompoundStructure
    {
        private readonly List<CompoundStructureLayer> layers;
        private CompoundStructure(List<CompoundStructureLayer> layers) { this.layers = layers; }

        public int LayerCount => layers.Count;
        public int StructuralMaterialIndex => layers.FindIndex(l => l.Function == MaterialFunctionAssignment.Structure);
        public IList<CompoundStructureLayer> GetLayers() => layers;
        public ElementId GetMaterialId(int index) => index >= 0 && index < layers.Count ? layers[index].MaterialId : ElementId.InvalidElementId;
        public void SetMaterialId(int index, ElementId id) => layers[index].MaterialId = id;
        public void SetLayerWidth(int index, double width) => layers[index].Width = width;
        public double GetLayerWidth(int index) => index >= 0 && index < layers.Count ? layers[index].Width : 0;

        internal static CompoundStructure Read(Element type) => new CompoundStructure(Copy(type.Get<List<CompoundStructureLayer>>("Layers") ?? new List<CompoundStructureLayer>()));
        internal void Write(Element type) => type.Values["Layers"] = Copy(layers);
        private static List<CompoundStructureLayer> Copy(IEnumerable<CompoundStructureLayer> layers) => layers.Select(l => new CompoundStructureLayer(l.Width, l.Function, l.MaterialId)).ToList();
    }

    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> curves = new List<Curve>();
        public void Append(Curve curve) => curves.Add(curve);
        public IEnumerator<Curve> GetEnumerator() => curves.GetEnumerator();

        // The loop's signed area in plan, and whether a point in plan lies inside it.
        internal double Area()
        {
            var p = curves.Select(c => c.GetEndPoint(0)).ToList();
            return p.Select((a, i) => a.X * p[(i + 1) % p.Count].Y - p[(i + 1) % p.Count].X * a.Y).Sum() / 2;
        }

        internal bool Contains(XYZ point)
        {
            bool inside = false;
            foreach (Curve c in curves)
            {
                XYZ a = c.GetEndPoint(0), b = c.GetEndPoint(1);
                if ((a.Y > point.Y) != (b.Y > point.Y) && point.X < a.X + (point.Y - a.Y) * (b.X - a.X) / (b.Y - a.Y))
                    inside = !inside;
            }
            return inside;
        }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class CurveArray : IEnumerable
    {
        internal readonly List<Curve> Curves = new List<Curve>();
        public void Append(Curve curve) => Curves.Add(curve);
        public int Size => Curves.Count;
        public IEnumerator GetEnumerator() => Curves.GetEnumerator();
    }

    public partial class CurveArrArray : IEnumerable
    {
        internal readonly List<CurveArray> Arrays = new List<CurveArray>();
        public void Append(CurveArray curves) => Arrays.Add(curves);
        public int Size => Arrays.Count;
        public IEnumerator GetEnumerator() => Arrays.GetEnumerator();
    }

    public partial class ElementSet : IEnumerable
    {
        private readonly List<Element> elements = new List<Element>();
        public void Insert(Element element) => elements.Add(element);
        public IEnumerator GetEnumerator() => elements.GetEnumerator();
    }

    /// <summary>
    /// Changes to a document between Start and Commit; RollBack restores the elements as they were at Start.
    /// Committing a transaction (not a sub-transaction, which is part of one) that changed elements runs the
    /// updaters and raises DocumentChanged.
    /// </summary>
    public class Transaction : IDisposable
    {
        private readonly Document document;
        private object saved;
        public Transaction(Document document, string name) { this.document = document; }
        public TransactionStatus Start() { saved = document.Snapshot(); return TransactionStatus.Started; }

        public TransactionStatus Commit()
        {
            object before = saved;
            saved = null;
            if (before != null && !(this is SubTransaction))
                document.Committed(before);
            return TransactionStatus.Committed;
        }

        public TransactionStatus RollBack() { document.Restore(saved); saved = null; return TransactionStatus.RolledBack; }
        public void Dispose() { }
    }

    public class SubTransaction : Transaction
    {
        public SubTransaction(Document document) : base(document, "") { }
    }

    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed }

    public class SaveAsOptions
    {
        public bool OverwriteExistingFile { get; set; }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural, Beam, Brace, Column, Footing, UnknownFraming }

    public class RebarHookType : ElementType
    {
        public RebarStyle Style => (RebarStyle)Get<int>("Style");
    }

    public class RebarShape : ElementType
    {
        public RebarStyle RebarStyle => (RebarStyle)Get<int>("RebarStyle");
    }

    public class RebarCoverType : ElementType
    {
        public double CoverDistance => Get<double>("CoverDistance");

        public static RebarCoverType Create(Document document, string name, double coverDistance)
        {
            var cover = document.Add(new RebarCoverType());
            cover.Name = name;
            cover.Values["CoverDistance"] = coverDistance;
            return cover;
        }
    }

    public class RebarBarType : ElementType
    {
        public double BarModelDiameter { get => Get<double>("BarModelDiameter"); set => Values["BarModelDiameter"] = value; }
        public double StandardBendDiameter { get => Get<double>("StandardBendDiameter"); set => Values["StandardBendDiameter"] = value; }
        public double StandardHookBendDiameter { get => Get<double>("StandardHookBendDiameter"); set => Values["StandardHookBendDiameter"] = value; }
        public double StirrupTieBendDiameter { get => Get<double>("StirrupTieBendDiameter"); set => Values["StirrupTieBendDiameter"] = value; }

        public static RebarBarType Create(Document document)
        {
            var type = document.Add(new RebarBarType());
            type.Name = "Bar " + type.Id;
            return type;
        }

        public void SetHookPermission(ElementId hookId, bool permission) => Values["HookPermission." + hookId] = permission ? 1 : 0;
        public void SetAutoCalcHookLengths(ElementId hookId, bool autoCalculated) => Values["HookAutoLength." + hookId] = autoCalculated ? 1 : 0;
    }

    public enum RebarHookOrientation { Right = -1, Left = 1 }

    public enum RebarStyle { Standard, StirrupTie }

    /// <summary>
    /// A bar (or a set of bars) in a host: its curves, shape, type and hooks.
    /// </summary>
    public class Rebar : Element
    {
        public IList<Curve> GetCenterlineCurves() => Get<List<List<Curve>>>("Curves")[0];
        public ElementId GetHostId() => Get<ElementId>("Host") ?? ElementId.InvalidElementId;
        public RebarShapeDrivenAccessor GetShapeDrivenAccessor() => new RebarShapeDrivenAccessor(this);

        public static bool RebarShapeMatchesCurvesAndHooks(RebarShape shape, RebarBarType barType, XYZ normal, IList<Curve> curves, RebarHookType startHook, RebarHookType endHook, RebarHookOrientation startHookOrientation, RebarHookOrientation endHookOrientation)
            => shape != null && barType != null && curves.Count > 0 && curves.Count == (shape.Get<int>("Segments") > 0 ? shape.Get<int>("Segments") : curves.Count);

        public static Rebar CreateFromCurvesAndShape(Document document, RebarShape shape, RebarBarType barType, RebarHookType startHook, RebarHookType endHook, Element host, XYZ normal, IList<Curve> curves, RebarHookOrientation startHookOrientation, RebarHookOrientation endHookOrientation)
        {
            var rebar = document.Add(new Rebar());
            rebar.Values["Type"] = barType.Id;
            rebar.Values["Shape"] = shape.Id;
            rebar.Values["Host"] = host.Id;
            rebar.Values["Normal"] = normal;
            rebar.Values["Curves"] = new List<List<Curve>> { curves.ToList() };
            rebar.Values["Category"] = BuiltInCategory.OST_Rebar;
            rebar.AddParameter("REBAR_ELEM_BAR_TYPE", barType.Id);
            rebar.AddParameter("REBAR_ELEM_HOOK_START_TYPE", startHook?.Id ?? ElementId.InvalidElementId);
            rebar.AddParameter("REBAR_ELEM_HOOK_END_TYPE", endHook?.Id ?? ElementId.InvalidElementId);
            rebar.AddParameter("REBAR_ELEM_HOOK_START_ROTATION", 0.0);
            rebar.AddParameter("REBAR_ELEM_HOOK_END_ROTATION", 0.0);
            return rebar;
        }
    }

    public class RebarShapeDrivenAccessor
    {
        private readonly Rebar rebar;
        internal RebarShapeDrivenAccessor(Rebar rebar) { this.rebar = rebar; }

        public void SetLayoutAsMaximumSpacing(double spacing, double arrayLength, bool barsOnNormalSide, bool includeFirstBar, bool includeLastBar)
        {
            rebar.Values["Spacing"] = spacing;
            rebar.Values["ArrayLength"] = arrayLength;
            rebar.Values["Quantity"] = (int)Math.Floor(arrayLength / spacing) + 1 - (includeFirstBar ? 0 : 1) - (includeLastBar ? 0 : 1);
        }
    }

    public class ReinforcementSettings : Element
    {
        public bool RebarShapeDefinesHooks { get => Get<int>("RebarShapeDefinesHooks") != 0; set => Values["RebarShapeDefinesHooks"] = value ? 1 : 0; }
    }

    public enum AnalyticalStructuralRole { StructuralRoleUnassigned, StructuralRoleBeam, StructuralRoleColumn, StructuralRoleBrace, StructuralRoleFloor, StructuralRoleWall, StructuralRoleFoundation }

    /// <summary>
    /// The analytical counterpart of a physical structural element (Values "Physical"); it follows the physical element.
    /// </summary>
    public class AnalyticalElement : Element
    {
        internal Element Physical => Document.GetElement(Get<ElementId>("Physical"));
        public AnalyticalStructuralRole StructuralRole => (AnalyticalStructuralRole)Get<int>("Role");
        public virtual ElementId MaterialId => Physical?.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM)?.AsElementId() ?? ElementId.InvalidElementId;

        public Curve GetCurve() => (Physical as FamilyInstance)?.Axis();

        internal static void Attach(Element physical, AnalyticalElement analytical, AnalyticalStructuralRole role)
        {
            physical.Document.Add(analytical);
            analytical.Values["Physical"] = physical.Id;
            analytical.Values["Role"] = (int)role;
            analytical.Values["Category"] = role == AnalyticalStructuralRole.StructuralRoleFloor ? BuiltInCategory.OST_FloorAnalytical
                : role == AnalyticalStructuralRole.StructuralRoleFoundation ? BuiltInCategory.OST_FoundationSlabAnalytical : physical.Values["Category"];
            physical.Values["Analytical"] = analytical.Id;
        }
    }

    public class AnalyticalMember : AnalyticalElement
    {
        public ElementId SectionTypeId => Physical?.GetTypeId() ?? ElementId.InvalidElementId;
    }

    public class AnalyticalSurfaceBase : AnalyticalElement
    {
    }

    /// <summary>
    /// The analytical face of a wall or floor: its outline with the openings cut in its host.
    /// </summary>
    public partial class AnalyticalPanel : AnalyticalSurfaceBase
    {
        private CompoundStructure Layers => (Document.GetElement(Physical.GetTypeId()) as HostObjAttributes)?.GetCompoundStructure();
        public double Thickness => Layers?.GetLayers().Sum(l => l.Width) ?? 0;
        public override ElementId MaterialId => Layers?.GetMaterialId(Layers.StructuralMaterialIndex) ?? ElementId.InvalidElementId;

        public override GeometryElement get_Geometry(Options options)
        {
            var geometry = new GeometryElement();
            List<List<Curve>> loops = Loops(Physical);
            if (loops.Count > 0)
                geometry.Objects.Add(Solid.Sheet(loops));
            return geometry;
        }
    }

    public class AnalyticalToPhysicalAssociationManager
    {
        private readonly Document document;
        private AnalyticalToPhysicalAssociationManager(Document document) { this.document = document; }

        public static AnalyticalToPhysicalAssociationManager GetAnalyticalToPhysicalAssociationManager(Document document) => new AnalyticalToPhysicalAssociationManager(document);

        public ElementId GetAssociatedElementId(ElementId id)
        {
            Element element = document.GetElement(id);
            return element?.Get<ElementId>(element is AnalyticalElement ? "Physical" : "Analytical") ?? ElementId.InvalidElementId;
        }
    }

    public class BoundaryConditions : Element
    {
    }

    public class PointLoad : Element
    {
        public static PointLoad Create(Document document, XYZ point, XYZ force, XYZ moment, PointLoadType symbol, SketchPlane plane)
        {
            var load = document.Add(new PointLoad());
            load.Values["Location"] = point;
            load.AddParameter("FORCE_UNIT", 0);
            return load;
        }
    }

    public class PointLoadType : ElementType
    {
    }
}

namespace Autodesk.Revit.DB.IFC
{
    public static class ExporterIFCUtils
    {
        /// <summary>
        /// Groups closed loops into outer loops, each followed by the loops that lie inside it.
        /// </summary>
        public static IList<IList<CurveLoop>> SortCurveLoops(IList<CurveLoop> loops)
        {
            var sorted = new List<IList<CurveLoop>>();
            foreach (CurveLoop loop in loops.OrderByDescending(l => Math.Abs(l.Area())))
            {
                IList<CurveLoop> outer = sorted.FirstOrDefault(g => g[0].Contains(loop.First().GetEndPoint(0)));
                if (outer != null)
                    outer.Add(loop);
                else
                    sorted.Add(new List<CurveLoop> { loop });
            }
            return sorted;
        }
    }
}
