// Stand-in for the CAD host's API (Autodesk.Revit.DB): family documents. A family file opened as a document holds
// its Family, its types (FamilySymbols), levels, views and reference planes; the family manager adds parameters to
// its types and makes and renames types; solid forms (extrusions and sweeps of closed loops) are made in it and
// their faces can be referred to. Saved with SaveAs, the file is loaded into a project (Document.LoadFamily).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        public FamilyManager FamilyManager => new FamilyManager(this);
        public Creation.FamilyItemFactory FamilyCreate => new Creation.FamilyItemFactory(this);

        /// <summary>
        /// Joins the forms: each after the first keeps the first's id as "CombinedWith".
        /// </summary>
        public void CombineElements(CombinableElementArray members)
        {
            foreach (CombinableElement member in members.Members.Skip(1))
                member.Values["CombinedWith"] = members.Members[0].Id;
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

    public class FamilyTypeSet
    {
        private readonly List<FamilySymbol> types;
        internal FamilyTypeSet(List<FamilySymbol> types) { this.types = types; }
        public int Size => types.Count;
    }

    /// <summary>
    /// The parameters and types of a family document. Its types are the document's FamilySymbols, the current one the
    /// last made (the file's last at first); the family's parameters are those of its types, which all have them.
    /// </summary>
    public class FamilyManager
    {
        private readonly Document document;
        internal FamilyManager(Document document) { this.document = document; }

        private List<FamilySymbol> Symbols => document.Elements.OfType<FamilySymbol>().ToList();
        public FamilyTypeSet Types => new FamilyTypeSet(Symbols);
        public FamilyType CurrentType => Symbols.Count == 0 ? null : new FamilyType(Symbols.Last());
        public IList<FamilyParameter> Parameters => (CurrentType?.Symbol.ParameterList ?? new List<Parameter>()).Select(p => new FamilyParameter(p.Definition)).ToList();

        public FamilyParameter get_Parameter(string name) => Parameters.FirstOrDefault(p => p.Definition.Name == name);

        // A new parameter's value is nothing, zero or no material.
        public FamilyParameter AddParameter(string name, BuiltInParameterGroup group, ParameterType type, bool isInstance)
        {
            object value = type == ParameterType.Text ? "" : type == ParameterType.Integer ? 0 : type == ParameterType.Material ? ElementId.InvalidElementId : (object)0.0;
            Symbols.ForEach(s => s.AddParameter(name, value, type));
            return get_Parameter(name);
        }

        public void RemoveParameter(FamilyParameter parameter) => Symbols.ForEach(s => s.ParameterList.RemoveAll(p => p.Definition.Name == parameter.Definition.Name));

        public void RenameCurrentType(string name) => CurrentType.Symbol.Name = name;

        /// <summary>
        /// A new type: a copy of the current one, or the family's first.
        /// </summary>
        public FamilyType NewType(string name)
        {
            if (CurrentType != null)
                return new FamilyType((FamilySymbol)CurrentType.Symbol.Duplicate(name));
            Family family = document.Elements.OfType<Family>().First();
            var type = document.Add(new FamilySymbol());
            type.Name = name;
            type.Values["Family"] = family.Id;
            type.Values["Category"] = family.Values["Category"];
            return new FamilyType(type);
        }

        /// <summary>
        /// The element's parameter follows the family parameter: the element keeps its name as "Associated.<parameter>".
        /// </summary>
        public void AssociateElementParameterToFamilyParameter(Parameter elementParameter, FamilyParameter familyParameter)
        {
            elementParameter.Element.Values["Associated." + elementParameter.Definition.Name] = familyParameter.Definition.Name;
        }
    }

    /// <summary>
    /// A reference to an element, or to a face of its geometry.
    /// </summary>
    public class Reference
    {
        internal Reference(Element element) { ElementId = element.Id; }
        public ElementId ElementId { get; }
    }

    public abstract partial class Face
    {
        public Reference Reference { get; internal set; }
    }

    /// <summary>
    /// A plane through the line from its Values "BubbleEnd" to "FreeEnd" and along "CutVector".
    /// </summary>
    public class ReferencePlane : Element
    {
        public XYZ Normal => (Get<XYZ>("FreeEnd") - Get<XYZ>("BubbleEnd")).CrossProduct(Get<XYZ>("CutVector")).Normalize();
        public XYZ BubbleEnd => Get<XYZ>("BubbleEnd");
        public Reference GetReference() => new Reference(this);
    }

    /// <summary>
    /// A dimension; an alignment keeps its view and the two elements it refers to.
    /// </summary>
    public class Dimension : Element
    {
    }

    public enum ProfilePlaneLocation { Start }

    public class SweepProfile
    {
    }

    public class CurveLoopsProfile : SweepProfile
    {
        internal CurveLoopsProfile(CurveArrArray loops) { Loops = loops.Arrays.Select(a => a.Curves.ToList()).ToList(); }
        internal List<List<Curve>> Loops { get; }
    }

    /// <summary>
    /// A solid (or void) form of a family: closed loops ("Profile") swept along its path, the solid's faces referring
    /// to the form.
    /// </summary>
    public abstract class CombinableElement : Element
    {
        internal bool IsSolid => Get<bool>("IsSolid");
        internal List<List<Curve>> Profile => Get<List<List<Curve>>>("Profile");

        // The first loop's points in the profile's plane.
        internal List<XYZ> Outline() => Face.LoopPoints(Profile)[0];

        internal abstract Solid Swept();

        public override GeometryElement get_Geometry(Options options)
        {
            var geometry = new GeometryElement();
            Solid solid = Swept();
            foreach (Face face in solid.Faces)
                face.Reference = new Reference(this);
            geometry.Objects.Add(solid);
            return geometry;
        }
    }

    /// <summary>
    /// Loops in a sketch plane swept along the plane's normal ("Path", a vector).
    /// </summary>
    public class Extrusion : CombinableElement
    {
        internal override Solid Swept() => Solid.Extrusion(Face.LoopPoints(Profile), Get<XYZ>("Path"));
    }

    /// <summary>
    /// Loops in a profile's own plane (X, Y) swept along a line ("Path", the path's first): the profile stands at its start, its
    /// X across the line horizontally (the model's X for a vertical line) and its Y square to both.
    /// </summary>
    public class Sweep : CombinableElement
    {
        internal override Solid Swept()
        {
            Curve path = Get<Curve>("Path");
            XYZ start = path.GetEndPoint(0), x = (path.GetEndPoint(1) - start).Normalize();
            XYZ across = (Math.Abs(x.Z) > 0.999 ? XYZ.BasisX : XYZ.BasisZ.CrossProduct(x)).Normalize(), up = x.CrossProduct(across);
            return Solid.Extrusion(Face.LoopPoints(Profile).Select(l => l.ConvertAll(p => start + across * p.X + up * p.Y)).ToList(), path.GetEndPoint(1) - start);
        }
    }

    public class CombinableElementArray
    {
        internal readonly List<CombinableElement> Members = new List<CombinableElement>();
        public void Append(CombinableElement element) => Members.Add(element);
    }

    public partial class Plane
    {
        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
        {
            XYZ x = (Math.Abs(normal.Z) < 0.9 ? XYZ.BasisZ : XYZ.BasisX).CrossProduct(normal).Normalize();
            return new Plane(origin, x, normal.CrossProduct(x).Normalize());
        }
    }

    /// <summary>
    /// A plane to sketch in: its Values "Origin" and "Normal".
    /// </summary>
    public partial class SketchPlane
    {
        internal XYZ Normal => Get<XYZ>("Normal");

        public static SketchPlane Create(Document document, Plane plane)
        {
            SketchPlane sketch = document.Add(new SketchPlane());
            sketch.Values["Origin"] = plane.Origin;
            sketch.Values["Normal"] = plane.Normal;
            return sketch;
        }
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class Application
    {
        public CurveLoopsProfile NewCurveLoopsProfile(CurveArrArray profile) => new CurveLoopsProfile(profile);
    }

    /// <summary>
    /// The creation side of a family document: forms, reference planes and alignments. A form has a material parameter.
    /// </summary>
    public class FamilyItemFactory
    {
        private readonly DB.Document document;
        internal FamilyItemFactory(DB.Document document) { this.document = document; }

        public Extrusion NewExtrusion(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, double end)
        {
            Extrusion extrusion = Form(new Extrusion(), isSolid, profile.Arrays.Select(a => a.Curves.ToList()).ToList());
            extrusion.Values["Path"] = sketchPlane.Normal * end;
            return extrusion;
        }

        public Sweep NewSweep(bool solid, CurveArray path, SketchPlane sketchPlane, SweepProfile profile, int profileLocationCurveIndex, ProfilePlaneLocation profilePlaneLocation)
        {
            Sweep sweep = Form(new Sweep(), solid, ((CurveLoopsProfile)profile).Loops);
            sweep.Values["Path"] = path.Curves[0];
            return sweep;
        }

        private T Form<T>(T form, bool isSolid, List<List<Curve>> loops) where T : CombinableElement
        {
            document.Add(form);
            form.Values["IsSolid"] = isSolid;
            form.Values["Profile"] = loops;
            form.AddParameter("Material", ElementId.InvalidElementId, ParameterType.Material);
            return form;
        }

        public ReferencePlane NewReferencePlane(XYZ bubbleEnd, XYZ freeEnd, XYZ cutVec, View pView)
        {
            var plane = document.Add(new ReferencePlane());
            plane.Values["BubbleEnd"] = bubbleEnd;
            plane.Values["FreeEnd"] = freeEnd;
            plane.Values["CutVector"] = cutVec;
            return plane;
        }

        public Dimension NewAlignment(View view, Reference reference1, Reference reference2)
        {
            var alignment = document.Add(new Dimension());
            alignment.Values["View"] = view.Id;
            alignment.Values["Reference1"] = reference1.ElementId;
            alignment.Values["Reference2"] = reference2.ElementId;
            return alignment;
        }
    }
}
