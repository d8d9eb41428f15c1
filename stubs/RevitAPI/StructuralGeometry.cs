// Stand-in for the CAD host's API (Autodesk.Revit.DB): the structural elements as their analysis reads them. A family
// instance has a coordinate system on its axis and its family's geometry in it; walls and floors have solids (a wall's
// outline across its width, a floor's outline and holes down through its thickness; hosted openings are elements of
// their own and are not cut from them); the older analytical model gives a member's axis and a wall's or floor's loops
// with the openings in it.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
    public partial class FamilySymbol
    {
        /// <summary>
        /// A family's solid of the given length in the family's own coordinates: a framing member's profile in the YZ
        /// plane swept along X, another's (a column's) in the XY plane swept up.
        /// </summary>
        internal static Solid Sweep(List<XYZ> profile, bool framing, double length) => framing
            ? Solid.Extrusion(profile.ConvertAll(p => new XYZ(0, p.X, p.Y)), XYZ.BasisX * length)
            : Solid.Extrusion(profile, XYZ.BasisZ * length);
    }

    public class Profile
    {
        internal Profile(CurveArray curves) { Curves = curves; }
        public CurveArray Curves { get; }
    }

    /// <summary>
    /// The profile of a swept member (its type's outline in its own plane) and the curve it is swept along.
    /// </summary>
    public class SweptProfile
    {
        private readonly Profile profile;
        private readonly Curve drivingCurve;
        internal SweptProfile(Profile profile, Curve drivingCurve) { this.profile = profile; this.drivingCurve = drivingCurve; }
        public Profile GetSweptProfile() => profile;
        public Curve GetDrivingCurve() => drivingCurve;
    }

    public class Sketch : Element
    {
        public CurveArrArray Profile
        {
            get
            {
                var profile = new CurveArrArray();
                foreach (List<Curve> loop in Get<List<List<Curve>>>("Profile") ?? new List<List<Curve>>())
                {
                    var curves = new CurveArray();
                    loop.ForEach(curves.Append);
                    profile.Append(curves);
                }
                return profile;
            }
        }
    }

    public partial class FamilyInstance
    {
        public Element Host => Document.GetElement(Get<ElementId>("Host"));
        public bool IsSlantedColumn => StructuralType == StructuralType.Column && Math.Abs(Frame().BasisX.Z) < 0.999;

        // The stand-in's families nest no others.
        public ICollection<ElementId> GetSubComponentIds() => new List<ElementId>();

        /// <summary>
        /// The frame of the instance's axis: its origin at the axis's start, X along the axis, Y across it
        /// horizontally (the model's X for a vertical axis), Z = X × Y.
        /// </summary>
        internal Transform Frame()
        {
            Curve axis = Axis();
            XYZ origin = axis.GetEndPoint(0), x = (axis.GetEndPoint(1) - origin).Normalize();
            XYZ y = (Math.Abs(x.Z) > 0.999 ? XYZ.BasisX : XYZ.BasisZ.CrossProduct(x)).Normalize();
            return new Transform { Origin = origin, BasisX = x, BasisY = y, BasisZ = x.CrossProduct(y) };
        }

        /// <summary>
        /// The instance's coordinate system: a framing member's X runs along its axis, a column's Z.
        /// </summary>
        public Transform GetTransform()
        {
            Transform frame = Frame();
            return StructuralType == StructuralType.Column ? new Transform { Origin = frame.Origin, BasisX = frame.BasisY, BasisY = frame.BasisZ, BasisZ = frame.BasisX } : frame;
        }

        /// <summary>
        /// The family's solid as long as the instance, in the instance's coordinate system (see GetTransform).
        /// </summary>
        public GeometryElement GetOriginalGeometry(Options options)
        {
            var geometry = new GeometryElement();
            List<XYZ> profile = Symbol?.Get<List<XYZ>>("Profile");
            if (profile != null && Location != null)
                geometry.Objects.Add(FamilySymbol.Sweep(profile, StructuralType != StructuralType.Column, Axis().Length));
            return geometry;
        }

        public SweptProfile GetSweptProfile()
        {
            List<XYZ> outline = Symbol?.Get<List<XYZ>>("Profile");
            if (outline == null || Location == null)
                throw new InvalidOperationException("The instance is not swept from a profile.");
            var curves = new CurveArray();
            for (int i = 0; i < outline.Count; i++)
                curves.Append(Line.CreateBound(outline[i], outline[(i + 1) % outline.Count]));
            return new SweptProfile(new Profile(curves), Axis());
        }
    }

    public partial class Wall
    {
        /// <summary>
        /// The wall's solid: its outline moved back half its width, swept across the width.
        /// </summary>
        public override GeometryElement get_Geometry(Options options)
        {
            var geometry = new GeometryElement();
            Curve location = (Location as LocationCurve)?.Curve;
            List<List<Curve>> profile = Get<List<List<Curve>>>("Profile");
            double width = WallType?.Width ?? 0;
            if (location == null || profile == null || width <= 0)
                return geometry;
            XYZ across = XYZ.BasisZ.CrossProduct(location.GetEndPoint(1) - location.GetEndPoint(0)).Normalize() * width;
            geometry.Objects.Add(Solid.Extrusion(Face.LoopPoints(profile).Select(l => l.ConvertAll(p => p - across / 2)).ToList(), across));
            return geometry;
        }
    }

    public partial class Floor
    {
        public double SpanDirectionAngle => Get<double>("SpanDirectionAngle");

        /// <summary>
        /// The floor's solid: its outline and holes swept down through its type's layers.
        /// </summary>
        public override GeometryElement get_Geometry(Options options)
        {
            var geometry = new GeometryElement();
            List<List<Curve>> profile = Get<List<List<Curve>>>("Profile");
            double thickness = FloorType?.GetCompoundStructure().GetLayers().Sum(l => l.Width) ?? 0;
            if (profile != null && thickness > 0)
                geometry.Objects.Add(Solid.Extrusion(Face.LoopPoints(profile), XYZ.BasisZ * -thickness));
            return geometry;
        }
    }

    public partial class Level
    {
        public double ProjectElevation => Elevation;
    }

    public partial class Opening
    {
        /// <summary>
        /// Two opposite corners of a rectangular opening (a loop of four lines), else null.
        /// </summary>
        public IList<XYZ> BoundaryRect
        {
            get
            {
                List<Curve> loop = Get<List<List<Curve>>>("Profile")?[0];
                return loop != null && loop.Count == 4 && loop.All(c => c is Line) ? new List<XYZ> { loop[0].GetEndPoint(0), loop[2].GetEndPoint(0) } : null;
            }
        }
    }

    public partial class Element : IDisposable
    {
        // An element of the in-memory model holds nothing to release.
        public void Dispose() { }

        /// <summary>
        /// The element's level: the level parameter of a floor, wall or family instance.
        /// </summary>
        public ElementId LevelId => new[] { BuiltInParameter.LEVEL_PARAM, BuiltInParameter.WALL_BASE_CONSTRAINT, BuiltInParameter.FAMILY_BASE_LEVEL_PARAM, BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM }
            .Select(get_Parameter).FirstOrDefault(p => p != null)?.AsElementId() ?? ElementId.InvalidElementId;

        /// <summary>
        /// The analytical model of a structural element (one that has an analytical counterpart), else null.
        /// </summary>
        public AnalyticalModel GetAnalyticalModel() => Document.GetElement(Get<ElementId>("Analytical")) != null ? new AnalyticalModel(this) : null;
    }

    public class LogicalAndFilter : ElementFilter
    {
        private readonly List<ElementFilter> filters;
        public LogicalAndFilter(ElementFilter filter1, ElementFilter filter2) { filters = new List<ElementFilter> { filter1, filter2 }; }
        internal override bool Passes(Element element) => filters.All(f => f.Passes(element));
    }

    public partial class CurveArray
    {
        public Curve this[int index] => Curves[index];
    }

    public partial class CurveArrArray
    {
        public CurveArray this[int index] => Arrays[index];
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum AnalyticalCurveType { RawCurves, ActiveCurves }

    /// <summary>
    /// The analytical model of a structural element in the older form: a member's axis, or the loops of a wall or a
    /// floor (its outline, its holes and the openings it hosts), loop after loop, each curve following the one before.
    /// </summary>
    public class AnalyticalModel
    {
        private readonly Element physical;
        internal AnalyticalModel(Element physical) { this.physical = physical; }

        public Curve GetCurve() => (physical as FamilyInstance)?.Axis();

        // The point of an element placed at a point (an isolated foundation).
        public XYZ GetPoint() => (physical.Location as LocationPoint)?.Point ?? throw new InvalidOperationException("The analytical model is not a point.");

        public IList<Curve> GetCurves(AnalyticalCurveType type) => physical is FamilyInstance member ? new List<Curve> { member.Axis() }
            : AnalyticalPanel.Loops(physical).SelectMany(l => l).ToList();
    }

    public partial class AnalyticalPanel
    {
        // A wall's or floor's loops: its outline (with its holes), then the openings it hosts.
        internal static List<List<Curve>> Loops(Element physical) => (physical?.Get<List<List<Curve>>>("Profile") ?? new List<List<Curve>>())
            .Concat(physical.Document.Elements.OfType<Opening>().Where(o => o.Get<ElementId>("Host") == physical.Id).SelectMany(o => o.Get<List<List<Curve>>>("Profile"))).ToList();
    }
}

namespace Autodesk.Revit.Creation
{
    public partial class Application
    {
        public DB.Options NewGeometryOptions() => new DB.Options();
    }
}
