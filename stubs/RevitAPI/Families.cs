// Stand-in for the CAD host's API: family documents, written from the callers in 014_REXContentGenerator
// (RVTFamilyFactory, RVTCommonSectionFactory). A family document is a document that holds a Family and its types
// (FamilySymbols); its family manager keeps the family's parameters on the Family element and on every type, so
// that a type made later gets them and a project that loads the family file gets the types with their parameters.
// Extrusions and sweeps keep their profile loops and their extent, and give a solid of them; reference planes,
// alignments and joins are kept as elements with no further effect.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        public FamilyManager FamilyManager => new FamilyManager(this);
        public Creation.FamilyItemFactory FamilyCreate => new Creation.FamilyItemFactory(this);

        public void SaveAs(string path) => SaveAs(path, new SaveAsOptions());

        /// <summary>
        /// Loads the family file and gives its type of that name.
        /// </summary>
        public bool LoadFamilySymbol(string path, string name, out FamilySymbol symbol)
        {
            LoadFamily(path, out Family family);
            symbol = family?.GetFamilySymbolIds().Select(GetElement).OfType<FamilySymbol>().FirstOrDefault(s => s.Name == name);
            return symbol != null;
        }

        public GeomCombination CombineElements(CombinableElementArray members) => Add(new GeomCombination());
    }

    public class FamilyManager
    {
        private readonly Document document;
        internal FamilyManager(Document document) { this.document = document; }

        private Family Family => document.Elements.OfType<Family>().First();
        private IEnumerable<FamilySymbol> Symbols => document.Elements.OfType<FamilySymbol>();

        public IList<FamilyParameter> Parameters => Family.ParameterList.Select(p => new FamilyParameter(p.Definition)).ToList();
        public FamilyTypeSet Types => new FamilyTypeSet(Symbols.Select(s => new FamilyType(s)).ToList());
        public FamilyType CurrentType => Types.Cast<FamilyType>().FirstOrDefault();

        public FamilyParameter get_Parameter(string name) => Parameters.FirstOrDefault(p => p.Definition.Name == name);

        public FamilyParameter AddParameter(string name, BuiltInParameterGroup group, ParameterType type, bool isInstance)
        {
            foreach (Element element in Symbols.Cast<Element>().Prepend(Family))
                element.AddParameter(name, null, type);
            return get_Parameter(name);
        }

        public void RemoveParameter(FamilyParameter parameter)
        {
            foreach (Element element in Symbols.Cast<Element>().Prepend(Family))
                element.ParameterList.RemoveAll(p => p.Definition.Name == parameter.Definition.Name);
        }

        public FamilyType NewType(string name)
        {
            var symbol = document.Add(new FamilySymbol());
            symbol.Name = name;
            symbol.Values["Family"] = Family.Id;
            foreach (Parameter parameter in Family.ParameterList)
                symbol.AddParameter(parameter.Definition.Name, null, parameter.Definition.ParameterType);
            return new FamilyType(symbol);
        }

        public void RenameCurrentType(string name) => CurrentType.Symbol.Name = name;

        public void AssociateElementParameterToFamilyParameter(Parameter elementParameter, FamilyParameter familyParameter)
        {
            elementParameter.Element.Values["Associated " + elementParameter.Definition.Name] = familyParameter.Definition.Name;
        }
    }

    public class FamilyParameter
    {
        internal FamilyParameter(Definition definition) { Definition = definition; }
        public Definition Definition { get; }
    }

    public class FamilyType
    {
        internal FamilyType(FamilySymbol symbol) { Symbol = symbol; }
        internal FamilySymbol Symbol { get; }
        public string Name => Symbol.Name;
    }

    public class FamilyTypeSet : IEnumerable
    {
        private readonly List<FamilyType> types;
        internal FamilyTypeSet(List<FamilyType> types) { this.types = types; }
        public int Size => types.Count;
        public IEnumerator GetEnumerator() => types.GetEnumerator();
    }

    public abstract class CombinableElement : Element
    {
    }

    public class CombinableElementArray : IEnumerable
    {
        private readonly List<CombinableElement> elements = new List<CombinableElement>();
        public void Append(CombinableElement element) => elements.Add(element);
        public IEnumerator GetEnumerator() => elements.GetEnumerator();
    }

    public class GeomCombination : Element
    {
    }

    /// <summary>
    /// A solid form: its profile loops (the first one the outline) swept along its extent.
    /// </summary>
    public abstract class GenericForm : CombinableElement
    {
        public bool IsSolid => Get<int>("Solid") != 0;

        public override GeometryElement get_Geometry(Options options)
        {
            var geometry = new GeometryElement();
            geometry.Objects.Add(Solid.Extrusion(Get<List<List<Curve>>>("Profile").Select(l => l.Select(c => c.GetEndPoint(0)).ToList()).ToList(), Get<XYZ>("Extent")));
            return geometry;
        }

        internal T Made<T>(bool solid, CurveArrArray profile, XYZ extent) where T : GenericForm
        {
            Values["Solid"] = solid ? 1 : 0;
            Values["Profile"] = profile.Arrays.Select(a => a.Curves.ToList()).ToList();
            Values["Extent"] = extent;
            AddParameter("Material", ElementId.InvalidElementId, ParameterType.Material);
            return (T)this;
        }
    }

    public class Extrusion : GenericForm
    {
    }

    public class Sweep : GenericForm
    {
    }

    public class ReferencePlane : Element
    {
        public Reference GetReference() => new Reference(null);
        public XYZ Normal => Get<XYZ>("Normal");
    }

    public class Dimension : Element
    {
    }

    /// <summary>
    /// A reference to a face of an element's geometry.
    /// </summary>
    public class Reference
    {
        internal Reference(Face face) { Face = face; }
        internal Face Face { get; }
    }

    public abstract partial class Face
    {
        public Reference Reference => new Reference(this);
    }

    public partial class Plane
    {
        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
        {
            XYZ x = (Math.Abs(normal.Z) < 0.9 ? XYZ.BasisZ : XYZ.BasisX).CrossProduct(normal).Normalize();
            return new Plane(origin, x, normal.CrossProduct(x).Normalize());
        }
    }

    public partial class SketchPlane
    {
        public static SketchPlane Create(Document document, Plane plane)
        {
            SketchPlane sketch = document.Add(new SketchPlane());
            sketch.Values["Origin"] = plane.Origin;
            sketch.Values["Normal"] = plane.Normal;
            return sketch;
        }
    }

    public class SweepProfile
    {
    }

    public class CurveLoopsProfile : SweepProfile
    {
        internal CurveLoopsProfile(CurveArrArray profile) { Profile = profile; }
        internal CurveArrArray Profile { get; }
    }

    public enum ProfilePlaneLocation { Start, End }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class Application
    {
        public CurveLoopsProfile NewCurveLoopsProfile(CurveArrArray profile) => new CurveLoopsProfile(profile);
    }

    /// <summary>
    /// Makes the elements of a family document.
    /// </summary>
    public class FamilyItemFactory
    {
        private readonly DB.Document document;
        internal FamilyItemFactory(DB.Document document) { this.document = document; }

        // The profile swept along the sketch plane's normal, from the plane to end.
        public Extrusion NewExtrusion(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, double end) =>
            document.Add(new Extrusion()).Made<Extrusion>(isSolid, profile, sketchPlane.Get<XYZ>("Normal") * end);

        // The profile swept along the path (its curves taken as one straight run from its first start to its last end).
        public Sweep NewSweep(bool isSolid, CurveArray path, SketchPlane sketchPlane, SweepProfile profile, int profileLocationCurveIndex, ProfilePlaneLocation profilePlaneLocation) =>
            document.Add(new Sweep()).Made<Sweep>(isSolid, ((CurveLoopsProfile)profile).Profile, path.Curves.Last().GetEndPoint(1) - path.Curves[0].GetEndPoint(0));

        public ReferencePlane NewReferencePlane(XYZ bubbleEnd, XYZ freeEnd, XYZ cutVec, View pView)
        {
            ReferencePlane plane = document.Add(new ReferencePlane());
            plane.Values["Normal"] = (freeEnd - bubbleEnd).CrossProduct(cutVec).Normalize();
            return plane;
        }

        public Dimension NewAlignment(View view, Reference reference1, Reference reference2) => document.Add(new Dimension());
    }
}
