// Stand-in for the CAD host's API (Autodesk.Revit.DB): the kinds of elements; each reads its data from the
// element's Values, so that what the document opens is what it saved.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
    public class ProjectInfo : Element
    {
        internal override BuiltInCategory KindCategory => BuiltInCategory.OST_ProjectInformation;
    }

    public class ElementType : Element
    {
        public virtual ElementType Duplicate(string name)
        {
            ElementType copy = (ElementType)Document.Copy(this);
            copy.Name = name;
            return copy;
        }
    }

    public class Family : Element
    {
        public Category FamilyCategory => Values.TryGetValue("Category", out object c) ? new Category((BuiltInCategory)c) : null;
        public ISet<ElementId> GetFamilySymbolIds() => new HashSet<ElementId>(Document.Elements.OfType<FamilySymbol>().Where(s => s.Get<ElementId>("Family") == Id).Select(s => s.Id));
    }

    public partial class FamilySymbol : ElementType
    {
        public Family Family => Document.GetElement(Get<ElementId>("Family")) as Family;
        public string FamilyName => Family?.Name ?? "";
        public bool IsActive => Get<int>("Active") != 0;
        public void Activate() => Values["Active"] = 1;

        /// <summary>
        /// The type's solid: its profile swept one foot along the family's axis (see Sweep).
        /// </summary>
        public override GeometryElement get_Geometry(Options options)
        {
            var geometry = new GeometryElement();
            List<XYZ> profile = Get<List<XYZ>>("Profile");
            if (profile != null)
                geometry.Objects.Add(Sweep(profile, Category?.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming, 1));
            return geometry;
        }
    }

    public partial class FamilyInstance : Element
    {
        public FamilySymbol Symbol { get => Document.GetElement(GetTypeId()) as FamilySymbol; set => Values["Type"] = value.Id; }
        public StructuralType StructuralType => (StructuralType)Get<int>("StructuralType");
        public ElementId StructuralMaterialId => get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM)?.AsElementId() ?? ElementId.InvalidElementId;

        /// <summary>
        /// The instance's axis: its line, or for a column placed at a point, up from the point to its top level and offset.
        /// </summary>
        internal Curve Axis()
        {
            if (Location is LocationCurve lc)
                return lc.Curve;
            XYZ bottom = ((LocationPoint)Location).Point;
            var top = Document.GetElement(get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM)?.AsElementId() ?? ElementId.InvalidElementId) as Level;
            double height = (top?.Elevation ?? bottom.Z) + (get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM)?.AsDouble() ?? 0) - bottom.Z;
            return Line.CreateBound(bottom, bottom + XYZ.BasisZ * height);
        }

        /// <summary>
        /// The instance's solid: the symbol's profile (points Y, Z of its axis's frame) swept along the instance's axis.
        /// </summary>
        public override GeometryElement get_Geometry(Options options)
        {
            var geometry = new GeometryElement();
            List<XYZ> profile = Symbol?.Get<List<XYZ>>("Profile");
            if (profile == null || Location == null)
                return geometry;
            Transform frame = Frame();
            var section = profile.ConvertAll(p => frame.Origin + frame.BasisY * p.X + frame.BasisZ * p.Y);
            geometry.Objects.Add(Solid.Extrusion(section, Axis().GetEndPoint(1) - frame.Origin));
            return geometry;
        }
    }

    public class Color
    {
        public Color(byte red, byte green, byte blue) { Red = red; Green = green; Blue = blue; }
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
    }

    public enum MaterialAspect { Appearance, Structural, Thermal }

    public class Material : Element
    {
        public ElementId StructuralAssetId => Get<ElementId>("StructuralAsset") ?? ElementId.InvalidElementId;
        public ElementId ThermalAssetId => Get<ElementId>("ThermalAsset") ?? ElementId.InvalidElementId;
        public string MaterialClass { get => Get<string>("MaterialClass") ?? ""; set => Values["MaterialClass"] = value; }
        public string MaterialCategory { get => Get<string>("MaterialCategory") ?? ""; set => Values["MaterialCategory"] = value; }
        public Color Color
        {
            get { var c = Get<XYZ>("Color") ?? new XYZ(128, 128, 128); return new Color((byte)c.X, (byte)c.Y, (byte)c.Z); }
            set { Values["Color"] = new XYZ(value.Red, value.Green, value.Blue); }
        }
        public ElementId CutForegroundPatternId { get => Get<ElementId>("CutPattern") ?? ElementId.InvalidElementId; set => Values["CutPattern"] = value; }
        public ElementId SurfaceForegroundPatternId { get => Get<ElementId>("SurfacePattern") ?? ElementId.InvalidElementId; set => Values["SurfacePattern"] = value; }
        public ElementId CutBackgroundPatternId { get => Get<ElementId>("CutBackgroundPattern") ?? ElementId.InvalidElementId; set => Values["CutBackgroundPattern"] = value; }
        public ElementId SurfaceBackgroundPatternId { get => Get<ElementId>("SurfaceBackgroundPattern") ?? ElementId.InvalidElementId; set => Values["SurfaceBackgroundPattern"] = value; }
        public Color CutForegroundPatternColor { get => Colour("CutForegroundColor"); set => Colour("CutForegroundColor", value); }
        public Color CutBackgroundPatternColor { get => Colour("CutBackgroundColor"); set => Colour("CutBackgroundColor", value); }
        public Color SurfaceForegroundPatternColor { get => Colour("SurfaceForegroundColor"); set => Colour("SurfaceForegroundColor", value); }
        public Color SurfaceBackgroundPatternColor { get => Colour("SurfaceBackgroundColor"); set => Colour("SurfaceBackgroundColor", value); }
        public int Transparency { get => Get<int>("Transparency"); set => Values["Transparency"] = value; }

        private Color Colour(string key) { var c = Get<XYZ>(key) ?? new XYZ(0, 0, 0); return new Color((byte)c.X, (byte)c.Y, (byte)c.Z); }
        private void Colour(string key, Color value) => Values[key] = new XYZ(value.Red, value.Green, value.Blue);

        public static ElementId Create(Document document, string name)
        {
            if (document.Elements.OfType<Material>().Any(m => m.Name == name))
                throw new ArgumentException("The name is already used by a material: " + name);
            var material = document.Add(new Material());
            material.Name = name;
            material.Values["Category"] = BuiltInCategory.OST_Materials;
            return material.Id;
        }

        public void SetMaterialAspectByPropertySet(MaterialAspect aspect, ElementId propertySetId)
        {
            Values[aspect == MaterialAspect.Thermal ? "ThermalAsset" : "StructuralAsset"] = propertySetId;
        }
    }

    public enum StructuralBehavior { Isotropic, Orthotropic, TransverseIsotropic }

    /// <summary>
    /// The structural values of a material; a property set element keeps them in its Values under "Asset.".
    /// </summary>
    public class StructuralAsset
    {
        public StructuralAsset(string name, StructuralAssetClass assetClass) { Name = name; StructuralAssetClass = assetClass; }
        public string Name { get; set; }
        public StructuralAssetClass StructuralAssetClass { get; }
        public StructuralBehavior Behavior { get; set; }
        public XYZ YoungModulus { get; set; } = XYZ.Zero;
        public XYZ PoissonRatio { get; set; } = XYZ.Zero;
        public XYZ ShearModulus { get; set; } = XYZ.Zero;
        public XYZ ThermalExpansionCoefficient { get; set; } = XYZ.Zero;
        public double Density { get; set; }
        public double ConcreteCompression { get; set; }
        public double MinimumYieldStress { get; set; }
        public double MinimumTensileStrength { get; set; }

        public void SetYoungModulus(double value) => YoungModulus = new XYZ(value, value, value);
        public void SetPoissonRatio(double value) => PoissonRatio = new XYZ(value, value, value);
        public void SetThermalExpansionCoefficient(double value) => ThermalExpansionCoefficient = new XYZ(value, value, value);
    }

    public class ThermalAsset
    {
        public double SpecificHeat { get; set; }
        public double ThermalConductivity { get; set; }
    }

    /// <summary>
    /// A structural asset kept in its Values; its class and values are also parameters of it (those of an XYZ show its X).
    /// </summary>
    public class PropertySetElement : Element
    {
        private static readonly string[] AssetValues = { "Behavior", "YoungModulus", "PoissonRatio", "ShearModulus", "ThermalExpansionCoefficient", "Density", "ConcreteCompression", "MinimumYieldStress", "MinimumTensileStrength" };
        private static readonly BuiltInParameter[] AssetParameters = { BuiltInParameter.STRUCTURAL_ASSET_BEHAVIOR, BuiltInParameter.STRUCTURAL_ASSET_YOUNG_MODULUS, BuiltInParameter.STRUCTURAL_ASSET_POISSON_RATIO,
            BuiltInParameter.STRUCTURAL_ASSET_SHEAR_MODULUS, BuiltInParameter.STRUCTURAL_ASSET_THERMAL_EXPANSION, BuiltInParameter.STRUCTURAL_ASSET_DENSITY,
            BuiltInParameter.STRUCTURAL_ASSET_CONCRETE_COMPRESSION, BuiltInParameter.STRUCTURAL_ASSET_YIELD_STRESS, BuiltInParameter.STRUCTURAL_ASSET_TENSILE_STRENGTH };

        internal PropertySetElement()
        {
            AddParameter(BuiltInParameter.STRUCTURAL_ASSET_CLASS.ToString(), null, ParameterType.Integer).Key = "StructuralAssetClass";
            for (int i = 0; i < AssetValues.Length; i++)
                AddParameter(AssetParameters[i].ToString(), null, i == 0 ? ParameterType.Integer : ParameterType.Number).Key = "Asset." + AssetValues[i];
        }

        public static PropertySetElement Create(Document document, StructuralAsset asset)
        {
            var set = document.Add(new PropertySetElement());
            set.Name = asset.Name;
            set.Values["StructuralAssetClass"] = (int)asset.StructuralAssetClass;
            foreach (string name in AssetValues)
            {
                object value = typeof(StructuralAsset).GetProperty(name).GetValue(asset);
                set.Values["Asset." + name] = value is StructuralBehavior b ? (object)(int)b : value;
            }
            return set;
        }

        public StructuralAsset GetStructuralAsset()
        {
            if (!Values.ContainsKey("StructuralAssetClass"))
                return null;
            var asset = new StructuralAsset(Name, (StructuralAssetClass)Get<int>("StructuralAssetClass"));
            foreach (string name in AssetValues.Where(n => Values.ContainsKey("Asset." + n)))
            {
                object value = Values["Asset." + name];
                typeof(StructuralAsset).GetProperty(name).SetValue(asset, name == "Behavior" ? (StructuralBehavior)(int)value : value);
            }
            return asset;
        }

        public ThermalAsset GetThermalAsset() => Values.ContainsKey("Thermal.SpecificHeat")
            ? new ThermalAsset { SpecificHeat = Get<double>("Thermal.SpecificHeat"), ThermalConductivity = Get<double>("Thermal.ThermalConductivity") } : null;
    }

    public class FillPatternElement : Element
    {
        public FillPattern GetFillPattern() => new FillPattern(Get<int>("Solid") != 0);
    }

    public class FillPattern
    {
        internal FillPattern(bool solid) { IsSolidFill = solid; }
        public bool IsSolidFill { get; }
    }

    public class GraphicsStyle : Element
    {
        public Category GraphicsStyleCategory => Category;
    }

    public abstract class Location
    {
    }

    public class LocationPoint : Location
    {
        internal LocationPoint(XYZ point) { Point = point; }
        public XYZ Point { get; }
    }

    public class LocationCurve : Location
    {
        private readonly Element element;
        private Curve curve;
        internal LocationCurve(Curve curve, Element element = null) { this.curve = curve; this.element = element; }
        public Curve Curve { get => curve; set => element.Values["Location"] = curve = value; }
    }
}
