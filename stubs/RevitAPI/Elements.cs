// Stand-in for the CAD host's API (Autodesk.Revit.DB): the kinds of elements; each reads its data from the
// element's Values, so that what the document opens is what it saved.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ElementType : Element
    {
    }

    public class Family : Element
    {
    }

    public class FamilySymbol : ElementType
    {
        public Family Family => Document.GetElement(Get<ElementId>("Family")) as Family;
    }

    public class FamilyInstance : Element
    {
        public FamilySymbol Symbol => Document.GetElement(GetTypeId()) as FamilySymbol;
        public Location Location => Values.TryGetValue("Location", out object l) ? (l is Curve c ? (Location)new LocationCurve(c) : new LocationPoint((XYZ)l)) : null;

        /// <summary>
        /// The instance's solid: the symbol's profile (points u, v of its section) swept along the instance's
        /// line, or up from its point by its Height.
        /// </summary>
        public GeometryElement get_Geometry(Options options)
        {
            var geometry = new GeometryElement();
            List<XYZ> profile = Symbol?.Get<List<XYZ>>("Profile");
            if (profile == null || Location == null)
                return geometry;
            XYZ origin, u, v, path;
            if (Location is LocationCurve lc)
            {
                origin = lc.Curve.GetEndPoint(0);
                path = lc.Curve.GetEndPoint(1) - origin;
                XYZ x = path.Normalize();
                u = (System.Math.Abs(x.Z) > 0.999 ? XYZ.BasisX : XYZ.BasisZ.CrossProduct(x)).Normalize();
                v = x.CrossProduct(u);
            }
            else
            {
                origin = ((LocationPoint)Location).Point;
                path = XYZ.BasisZ * Get<double>("Height");
                u = XYZ.BasisX;
                v = XYZ.BasisY;
            }
            var section = profile.ConvertAll(p => origin + u * p.X + v * p.Y);
            geometry.Objects.Add(Solid.Extrusion(section, path));
            return geometry;
        }
    }

    public class Material : Element
    {
        public ElementId StructuralAssetId => Get<ElementId>("StructuralAsset") ?? ElementId.InvalidElementId;
    }

    public class PropertySetElement : Element
    {
        public StructuralAsset GetStructuralAsset() => Values.ContainsKey("StructuralAssetClass") ? new StructuralAsset(Name, (StructuralAssetClass)Get<int>("StructuralAssetClass")) : null;
    }

    public class StructuralAsset
    {
        public StructuralAsset(string name, StructuralAssetClass assetClass) { Name = name; StructuralAssetClass = assetClass; }
        public string Name { get; set; }
        public StructuralAssetClass StructuralAssetClass { get; }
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
        internal LocationCurve(Curve curve) { Curve = curve; }
        public Curve Curve { get; }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public class RebarBarType : ElementType
    {
    }

    public class Rebar : Element
    {
    }
}
