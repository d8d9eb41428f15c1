// Stand-in for the CAD host's API: the document's creation side, its settings and views, and unit identifiers.
// Structural elements get their analytical counterparts when they are made, as in the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    public class Document
    {
        private readonly DB.Document document;
        internal Document(DB.Document document) { this.document = document; }

        public FamilyInstance NewFamilyInstance(Curve curve, FamilySymbol symbol, Level level, StructuralType structuralType)
        {
            FamilyInstance instance = New(symbol, level, structuralType);
            instance.Values["Location"] = curve;
            return instance;
        }

        public FamilyInstance NewFamilyInstance(XYZ point, FamilySymbol symbol, Level level, StructuralType structuralType)
        {
            FamilyInstance instance = New(symbol, level, structuralType);
            instance.Values["Location"] = point;
            instance.AddParameter("FAMILY_BASE_LEVEL_PARAM", level.Id);
            instance.AddParameter("FAMILY_BASE_LEVEL_OFFSET_PARAM", point.Z - level.Elevation);
            instance.AddParameter("FAMILY_TOP_LEVEL_PARAM", level.Id);
            instance.AddParameter("FAMILY_TOP_LEVEL_OFFSET_PARAM", 10.0);
            return instance;
        }

        private FamilyInstance New(FamilySymbol symbol, Level level, StructuralType structuralType)
        {
            var instance = document.Add(new FamilyInstance());
            instance.Name = symbol.Name;
            instance.Values["Type"] = symbol.Id;
            instance.Values["StructuralType"] = (int)structuralType;
            instance.Values["Category"] = structuralType == StructuralType.Column ? BuiltInCategory.OST_StructuralColumns : BuiltInCategory.OST_StructuralFraming;
            instance.AddParameter("INSTANCE_REFERENCE_LEVEL_PARAM", level?.Id ?? ElementId.InvalidElementId);
            instance.AddParameter("STRUCTURAL_MATERIAL_PARAM", ElementId.InvalidElementId, ParameterType.Material);
            foreach (string name in new[] { "Y_OFFSET_VALUE", "Z_OFFSET_VALUE", "STRUCTURAL_BEND_DIR_ANGLE", "STRUCTURAL_BEAM_END0_ELEVATION", "STRUCTURAL_BEAM_END1_ELEVATION" })
                instance.AddParameter(name, 0.0);
            instance.AddParameter("Y_JUSTIFICATION", (int)YJustification.Center);
            instance.AddParameter("Z_JUSTIFICATION", (int)ZJustification.Top);
            instance.AddParameter("YZ_JUSTIFICATION", 0);
            foreach (string cover in new[] { "CLEAR_COVER_TOP", "CLEAR_COVER_BOTTOM", "CLEAR_COVER_OTHER" })
                instance.AddParameter(cover, ElementId.InvalidElementId);
            AnalyticalElement.Attach(instance, new AnalyticalMember(), structuralType == StructuralType.Column ? AnalyticalStructuralRole.StructuralRoleColumn
                : structuralType == StructuralType.Brace ? AnalyticalStructuralRole.StructuralRoleBrace : AnalyticalStructuralRole.StructuralRoleBeam);
            return instance;
        }

        public Opening NewOpening(Element host, CurveArray profile, bool perpendicularFace) => NewOpening(host, profile.Curves);

        public Opening NewOpening(Wall wall, XYZ corner, XYZ oppositeCorner)
        {
            XYZ a = corner, c = oppositeCorner, b = new XYZ(c.X, c.Y, a.Z), d = new XYZ(a.X, a.Y, c.Z);
            return NewOpening(wall, new List<Curve> { Line.CreateBound(a, b), Line.CreateBound(b, c), Line.CreateBound(c, d), Line.CreateBound(d, a) });
        }

        private Opening NewOpening(Element host, List<Curve> profile)
        {
            var opening = document.Add(new Opening());
            opening.Values["Host"] = host.Id;
            opening.Values["Profile"] = new List<List<Curve>> { profile.ToList() };
            return opening;
        }
    }
}

namespace Autodesk.Revit.DB
{
    public enum ElementTypeGroup { WallType, FloorType }

    public class Settings
    {
        private readonly Document document;
        internal Settings(Document document) { this.document = document; }
        public Categories Categories => new Categories(document);
    }

    /// <summary>
    /// The document's categories: one for each BuiltInCategory.
    /// </summary>
    public class Categories : IEnumerable
    {
        private readonly Document document;
        internal Categories(Document document) { this.document = document; }

        public Category get_Item(BuiltInCategory category) => new Category(category) { Document = document };
        [System.Runtime.CompilerServices.IndexerName("Of")]
        public Category this[BuiltInCategory category] => get_Item(category);

        public IEnumerator GetEnumerator() => Enum.GetValues(typeof(BuiltInCategory)).Cast<BuiltInCategory>()
            .Where(c => c != BuiltInCategory.INVALID).Select(get_Item).ToList().GetEnumerator();
    }

    public partial class View : Element
    {
    }

    public enum ViewFamily { Invalid, ThreeDimensional, FloorPlan }

    public class ViewFamilyType : ElementType
    {
        public ViewFamily ViewFamily => (ViewFamily)Get<int>("ViewFamily");
    }

    public class View3D : View
    {
        public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId)
        {
            View3D view = document.Add(new View3D());
            view.AddParameter("VIEW_DETAIL_LEVEL", (int)ViewDetailLevel.Medium);
            return view;
        }
    }

    public partial class SketchPlane : Element
    {
    }

    public static class ElementTransformUtils
    {
        public static void RotateElement(Document document, ElementId elementId, Line axis, double angle)
        {
            Element element = document.GetElement(elementId);
            element.Values["Rotation"] = element.Get<double>("Rotation") + angle;
        }
    }

    /// <summary>
    /// An identifier of a unit or a kind of value.
    /// </summary>
    public class ForgeTypeId : IEquatable<ForgeTypeId>
    {
        public ForgeTypeId() : this("") { }
        public ForgeTypeId(string typeId) { TypeId = typeId; }
        public string TypeId { get; }
        public bool Equals(ForgeTypeId other) => !(other is null) && other.TypeId == TypeId;
        public override bool Equals(object obj) => Equals(obj as ForgeTypeId);
        public override int GetHashCode() => TypeId.GetHashCode();
        public static bool operator ==(ForgeTypeId a, ForgeTypeId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ForgeTypeId a, ForgeTypeId b) => !(a == b);
    }

    public static class UnitTypeId
    {
        public static ForgeTypeId Feet => new ForgeTypeId("unit:feet");
        public static ForgeTypeId Millimeters => new ForgeTypeId("unit:millimeters");
        public static ForgeTypeId Newtons => new ForgeTypeId("unit:newtons");
        public static ForgeTypeId Kilonewtons => new ForgeTypeId("unit:kilonewtons");
        public static ForgeTypeId InverseKilonewtons => new ForgeTypeId("unit:inverseKilonewtons");
        public static ForgeTypeId Kips => new ForgeTypeId("unit:kips");
        public static ForgeTypeId InverseKips => new ForgeTypeId("unit:inverseKips");
        public static ForgeTypeId KilogramsForce => new ForgeTypeId("unit:kilogramsForce");
        public static ForgeTypeId TonnesForce => new ForgeTypeId("unit:tonnesForce");
        public static ForgeTypeId PoundsForce => new ForgeTypeId("unit:poundsForce");
    }

    public static class SpecTypeId
    {
        public static class Reference
        {
            public static ForgeTypeId Material => new ForgeTypeId("spec:reference.material");
        }
    }

    /// <summary>
    /// Converts between the units the files name; internal lengths are feet and internal forces are newton-feet based
    /// (kg·ft/s²), as in the host.
    /// </summary>
    public static partial class UnitUtils
    {
        private static readonly Dictionary<string, double> PerInternal = new Dictionary<string, double>
        {
            ["unit:feet"] = 1, ["unit:millimeters"] = 304.8,
            ["unit:newtons"] = 0.3048, ["unit:kilonewtons"] = 0.0003048, ["unit:kips"] = 0.3048 / 4448.2216152605,
            ["unit:kilogramsForce"] = 0.3048 / 9.80665, ["unit:tonnesForce"] = 0.3048 / 9806.65, ["unit:poundsForce"] = 0.3048 / 4.4482216152605,
        };

        public static double Convert(double value, ForgeTypeId from, ForgeTypeId to) => value / PerInternal[from.TypeId] * PerInternal[to.TypeId];
    }
}
