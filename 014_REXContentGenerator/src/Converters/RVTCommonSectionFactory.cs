/*
 * Builds Revit family types for structural beam and column sections, either by loading a prepared
 * .rfa file or by drawing a new family from a 2D contour. It also keeps a tree of known families
 * so that names can be checked against it. The tree passed to the constructor is walked by element
 * type (Beam, Column, Unknown), then section kind (Parametric, DataBase, Unknown), then family
 * name, then type name. The GetLevel overloads walk that path, AddElement2FamList adds to it, and
 * the name checks read it. Template-based creation first takes a given pattern, then asks
 * FindTemplateInProject, then loads from a library path. Contour-based creation opens a family
 * template, draws solids, saves the family to a temp file, loads it into the active document and
 * renames it.
 */
using System;
using REX.ContentGenerator.Families;
using System.Windows.Forms;
using REX.ContentGenerator.Geometry;
using REX.Common;
using REX.Common.Geometry;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB;
using REX.Common.Revit.Geometry;
using System.Collections.Generic;
using REX.ContentGenerator;
using System.Data.OleDb;
using System.IO;

using EElementType = REX.ContentGenerator.Families.EElementType;

namespace REX.ContentGenerator.Converters
{
    /// <summary>
    /// Base for section factories. FindTemplateInProject, GetTranslatedName and VersionTemplateFit
    /// are virtual hooks, and their defaults here return null, an empty string and true.
    /// </summary>
    class RVTCommonSectionFactory : RVTFamilyFactory
    {
        /// <summary>
        /// Root of the family tree that every GetLevel overload starts from.
        /// </summary>
        protected CompositeLevel Families;

        public RVTCommonSectionFactory(RvtConversionSettings Settings, CompositeLevel Fams)
            : base(Settings)
        {
            Families = Fams;
        }

        /// <summary>
        /// Element classes collected for this factory: family types and the families that own them.
        /// </summary>
        public override Type[] GetRevitTypesForInit()
        {
            return new Type[] { typeof(Autodesk.Revit.DB.FamilySymbol), typeof(Autodesk.Revit.DB.Family) };
        }

        /// <summary>
        /// Hook for rejecting a template; this default accepts every template.
        /// </summary>
        protected virtual Boolean VersionTemplateFit(REXFamilyType template) { return true; }

        /// <summary>
        /// The mapping key is "Family:Type". For example, type W310x39 in family W-Wide Flange maps
        /// to "W-Wide Flange:W310x39". Elements that resolve to no FamilySymbol fall back to the
        /// base naming.
        /// </summary>
        public override string GetName4Mapping(Element elem)
        {
            FamilySymbol famSymb = this.GetElement4ParamIdentity(elem) as FamilySymbol;
            if (famSymb != null)
                return famSymb.Family.Name + ":" + famSymb.Name;
            return base.GetName4Mapping(elem);
        }

        /// <summary>
        /// Lists the type names of the family that holds the element FindTemplateInProject finds.
        /// The list is empty when nothing is found or the found element is not a FamilySymbol. The
        /// type argument is not read.
        /// </summary>
        public override List<string> GetExistingNames(REXFamilyType obj, Boolean type)
        {
            Element fam = FindTemplateInProject(obj);
            List<string> names = new List<string>();
            if (fam != null)
            {
                if (fam is FamilySymbol)
                {
                    ICollection<ElementId> c = ((FamilySymbol)fam).Family.GetFamilySymbolIds();
                    foreach (ElementId elid in c)
                    {
                        // Ids are resolved in the symbol's own document, and ids that don't
                        // resolve to a FamilySymbol are skipped.
                        FamilySymbol el = ((FamilySymbol)fam).Document.GetElement(elid) as FamilySymbol;
                        if (el != null)
                            names.Add(el.Name);
                    }
                }
            }
            return names;
        }

        /// <summary>
        /// With this default, CreateElInProjTemplateBased skips the project search and goes to
        /// library loading unless a pattern is given.
        /// </summary>
        protected virtual Element FindTemplateInProject(REXFamilyType obj)
        { return null; }
        /// <summary>
        /// With this default, SetFamilyName builds names that start with "-", such as "-Beam".
        /// </summary>
        protected virtual string GetTranslatedName(REXFamilyType obj)
        {
            return "";
        }
        /// <summary>
        /// Funcion generica para crear un FamilySymbol desde las plantillas de familias
        /// especificas para la categoria de la seccion. Antes de crear la nueva seccion
        /// verifica que no exista ya una seccion con el mismo nombre en la misma plantilla.
        /// Orden de evaluacion para la creacion dela seccion: 
        /// 1.Búsqueda en el Proyecto; 2.-Carga desde Biblioteca.
        /// </summary>
        protected FamilySymbol CreateElInProjTemplateBased(REXFamilyType_Section obj, out bool newLoaded, bool taper, bool inv, int code, Element pattern)
        {
            // Set before any early return, so callers can tell a freshly loaded family from one
            // that already existed.
            newLoaded = false;

            int type_cat = code;

            // A caller-supplied pattern takes precedence over the project search. Either one is
            // returned as a FamilySymbol without loading anything.
            Element elem = pattern;
            if (elem == null)
                elem = this.FindTemplateInProject(obj);

            if (elem == null)
            {
                string path, groupName, famName;
                // Resolves the library .rfa path, the symbol name to load from it and the family
                // name stored in it. The inputs are element type, material, this factory's
                // category, the code and the taper and inverted flags. A false result means there
                // is no library entry, and the method returns null.
                if (_Settings.GetPath2SectRVTFamily(obj.ElementType, obj.Material, this.GetCategory(), type_cat, taper, inv, out path, out groupName, out famName))
                {
                    FamilySymbol res = null;
                    // The name to give the loaded family. Passing template=true leaves off the
                    // type suffix. An empty name aborts before any file is touched.
                    string name = this.SetFamilyName(obj, "", true);
                    if (name == "")
                        return null;
                    // If the library family's name is already a family in the tree, the file is
                    // copied to a GUID-named file in the temp directory, and that copy is loaded
                    // instead of the library file.
                    if (IfNameExist(famName))
                    {
                        var newGuid = Guid.NewGuid();
                        var tmpDir = _Settings.getTempDir();
                        tmpDir = tmpDir + "\\" + newGuid.ToString() + "REX.rfa";
                        File.Copy(path, tmpDir, true);
                        GeneralFunctions.ChangeFileReadOnlyAttribute(tmpDir, true);
                        path = tmpDir;
                    }
                    // On success the family is renamed to the generated name and newLoaded is set.
                    // On failure the method falls through and returns null.
                    if (_Settings.RevitDocument.LoadFamilySymbol(path, groupName, out res))
                    {
                        res.Family.Name = name;
                        newLoaded = true;
                        return res;
                    }
                }
            }
            else
            {
                return (FamilySymbol)elem;
            }
            return null;
        }
        /// <summary>
        /// Se crea una familia instalcia de la familia prototipo para obtener la geometria. La idea es eliminarla 
        /// despues de prepara el RevitShape.
        /// </summary>
        protected FamilyInstance CreateFamilyInstance4Geometry(FamilyInstance pattern)
        {
            try
            {
                if (pattern.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Beam
                    || pattern.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Column)
                {
                    Parameter level = pattern.get_Parameter(BuiltInParameter.LEVEL_PARAM);
                    if (level != null)
                    {
                        ElementId levelId = level.AsElementId();
                        Level param_level = this._Settings.RevitDocument.GetElement(levelId) as Level;
                        XYZ p1 = new XYZ(10000000000, 10000000000, param_level.Elevation);
                        XYZ p2 = new XYZ(10000000000 + 1, 10000000000, param_level.Elevation);

                        Line l = Autodesk.Revit.DB.Line.CreateBound(p1, p2);
                        // In the Revit API a type must be active before instances of it can be
                        // placed, so activation comes before NewFamilyInstance.
                        pattern.Symbol.Activate();
                        FamilyInstance fi = _Settings.RevitDocument.Create.NewFamilyInstance(p1, pattern.Symbol, param_level, pattern.StructuralType);
                        ((Autodesk.Revit.DB.LocationCurve)fi.Location).Curve = l;
                        // Regenerates after the location curve is set, so the returned instance's
                        // geometry reflects the new line.
                        _Settings.RevitDocument.Regenerate();
                        return fi;
                    }
                }
                else if (pattern.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Footing)
                {
                    // Footings read their level from the schedule base level parameter instead of
                    // LEVEL_PARAM.
                    Parameter level = pattern.get_Parameter(BuiltInParameter.SCHEDULE_BASE_LEVEL_PARAM);
                    if (level != null)
                    {
                        ElementId levelId = level.AsElementId();
                        Level param_level = this._Settings.RevitDocument.GetElement(levelId) as Level;
                        XYZ p1 = new XYZ(10000000000, 10000000000, param_level.Elevation);

                        pattern.Symbol.Activate();
                        FamilyInstance fi = _Settings.RevitDocument.Create.NewFamilyInstance(p1, pattern.Symbol, param_level, pattern.StructuralType);
                        _Settings.RevitDocument.Regenerate();
                        return fi;
                    }

                }
            }
            catch { return null; }
            return null;
        }

        #region IRVTFamilyFactory members

        /// <summary>
        /// Resolves the element that carries the type parameters: a FamilySymbol is returned as is,
        /// and an instance gives its symbol. Anything else gives null.
        /// </summary>
        public override Element GetElement4ParamIdentity(Element el)
        {
            FamilyInstance fi = el as FamilyInstance;
            FamilySymbol fs = el as FamilySymbol;
            if (fs != null)
                return fs;
            if (fi != null)
                return fi.Symbol;
            return null;
        }
        /// <summary>
        /// Accepts family types and family instances only.
        /// </summary>
        public override Boolean ValidateElement(Element el)
        {
            FamilyInstance fi = el as FamilyInstance;
            if (el is FamilySymbol)
                return true;
            if (fi != null)
                return true;
            return false;
        }
        /// <summary>
        /// Returns the family name for an instance or a type, and an empty string for other
        /// elements.
        /// </summary>
        protected override string GetFamilyName(Element obj)
        {
            if (obj is FamilyInstance)
                return ((FamilyInstance)obj).Symbol.Family.Name;
            if (obj is FamilySymbol)
                return ((FamilySymbol)obj).Family.Name;
            return "";
        }
        /// <summary>
        /// Files a family type in the tree under element type, then Parametric, then family name,
        /// creating the family node when it is missing. It then adds a type-name node that wraps
        /// the symbol together with ft. Elements that are not FamilySymbols return false and change
        /// nothing.
        /// </summary>
        public override Boolean AddElement2FamList(Element el, REXFamilyType ft, bool addToDict)
        {
            // no se comprueba validez del elemento antes
            FamilySymbol fs = el as FamilySymbol;
            if (fs != null)
            {
                CompositeLevel fam = this.GetLevel(ft.ElementType, this.GetCategory(), fs.Family.Name);
                if (fam == null)
                {
                    // catF is used without a check, so the element-type and Parametric nodes must
                    // already exist at this point.
                    CompositeLevel catF = this.GetLevel(ft.ElementType, this.GetCategory());
                    fam = new CompositeLevel(catF, "", fs.Family.Name);
                    catF.AddChild(fam);
                }
                RVTFamilyCompositeLevel<FamilySymbol> nByFloor = new RVTFamilyCompositeLevel<FamilySymbol>(fam, "", fs.Name, new REXFamilyRvtFamily<FamilySymbol>(fs, ft));
                fam.AddChild(nByFloor);
                // When addToDict is set, the element is also recorded in the project dictionary,
                // passed as both element arguments.
                if (addToDict)
                    this.AddFamily2ProjectDictionary(el, el, ft);
                return true;
            }
            return false;
        }
        protected override ECategoryType GetCategory()
        {
            return ECategoryType.SECTION_PARAM;
        }

        /// <summary>
        /// Reads the family's structural material type, from a type or from an instance's type, and
        /// converts it. A family without that parameter gives UNKNOWN. An element that is neither a
        /// type nor an instance gives the conversion of Undefined.
        /// </summary>
        protected override EMaterial GetMaterial(Element re)
        {
            FamilySymbol fam = re as FamilySymbol;
            StructuralMaterialType struc_mat_ex = StructuralMaterialType.Undefined;
            FamilyInstance fi = re as FamilyInstance;
            if (fi != null)
            {
                fam = fi.Symbol;
            }
            if (fam != null)
            {
                Parameter mat = fam.Family.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_TYPE);
                if (mat != null)
                    struc_mat_ex = (StructuralMaterialType)mat.AsInteger();
                else
                {
                    return EMaterial.UNKNOWN;
                }
            }

            return GeneralFunctions.GetMaterial(struc_mat_ex);            
        }
        /// <summary>
        /// Finds a type name that is unused under the family in both the Parametric and the
        /// DataBase branches. After each clash it appends addChar, trying up to repeat times. For
        /// example, with addChar "_" and "IPE200" taken, "IPE200_" is tried next. It returns an
        /// empty string if every attempt clashes. A family that is missing from a branch counts as
        /// no clash there.
        /// </summary>
        protected string VerifyCertifyTypeName(string name, string familyName, EElementType cat)
        {
            CompositeLevel subFam1 = GetLevel(cat, ECategoryType.SECTION_PARAM, familyName);
            CompositeLevel subFam2 = GetLevel(cat, ECategoryType.SECTION_DB, familyName);
            for (int i = 0; i < RvtConversionSettings.repeat; i++)
            {
                CompositeLevel param1 = null;
                CompositeLevel param2 = null;
                if (subFam2 != null)
                    param1 = subFam2.GetChildOfName(name);
                if (subFam1 != null)
                    param2 = subFam1.GetChildOfName(name);
                if (param1 == null && param2 == null)
                    return name;
                name += RvtConversionSettings.addChar;
            }
            return "";
        }

        /// <summary>
        /// Looks the family up in the Unknown, Parametric and DataBase branches of the element
        /// type, in that order, and returns the first hit or null.
        /// </summary>
        protected CompositeLevel GetFamilyOfName(string familyName, EElementType cat)
        {
            CompositeLevel subFam = GetLevel(cat, ECategoryType.UNKNOWN, familyName);
            if (subFam != null)
                return subFam;
            subFam = GetLevel(cat, ECategoryType.SECTION_PARAM, familyName);
            if (subFam != null)
                return subFam;
            subFam = GetLevel(cat, ECategoryType.SECTION_DB, familyName);
            return subFam;
        }

        /// <summary>
        /// A non-empty FamilyName is used as is. Otherwise the name is the translated name + "-" +
        /// the category description, plus "-" + famType when template is false. For example, "HEB"
        /// and "Beam" give "HEB-Beam", or "HEB-Beam-300" for famType "300". Either form then passes
        /// through VerifyName.
        /// </summary>
        protected string SetFamilyName(REXFamilyType_Section fam, string famType, Boolean template)
        {
            string family_name = fam.FamilyName;
            if (fam.FamilyName == "")
            {
                string ElementTypeStr = _Settings.GetDesc4Category(fam.ElementType);
                family_name = GetTranslatedName(fam);
                family_name = family_name + "-" + ElementTypeStr;
                if (!template)
                    family_name = family_name + "-" + famType;
            }
            family_name = VerifyName(family_name);///Para dar otro nombre por si acaso ya existe
            return family_name;
        }

        /// <summary>
        /// Opens the template for the category and material and finds its reference levels, views
        /// and planes by name. It draws each contour as a column extrusion between the two levels
        /// or as a beam sweep between the member planes. It then adds the parameters and the named
        /// type, saves to a temp file, loads the file into the active document and renames the
        /// family. It returns the type named type_name, or null if there is no template path, the
        /// document fails to open, or any step throws; on a throw the family document is closed.
        /// </summary>
        protected FamilySymbol CreateElInProjContourBased(Contour_Compound2D cnt, REXDBParams desc,
            EElementType category, EMaterial mat, string fam_name, string type_name, bool saveContour)
        {
            string path, groupName;
            if (this._Settings.GetPath2SectRVTFamilyTemplate(category, mat, out path, out groupName))
            {
                try
                {
                    this.OpenFamilyDocument(path);
                    if (this.FamilyDocument == null)
                        return null;
                    if (saveContour)
                    {
                        // Adds a text parameter so that the serialized contour can later be
                        // written onto the loaded type.
                        FamilyDocument.FamilyManager.AddParameter("REX.Content.Contour", BuiltInParameterGroup.PG_GENERAL, ParameterType.Text, false);
                    }
                    // Names are matched literally in the loop below, so the template must contain
                    // levels, views and reference planes with exactly these names.
                    IList<Element> families = REXGeometryRvt.FilterElements(FamilyDocument, new Type[] { typeof(Level), typeof(Autodesk.Revit.DB.View), typeof(ReferencePlane) });
                    Level level1 = null;
                    Level level2 = null;
                    Autodesk.Revit.DB.View front = null;
                    Autodesk.Revit.DB.View right = null;
                    ReferencePlane leftRp = null;
                    ReferencePlane rightRp = null;
                    Reference left_r = null;
                    Reference right_r = null;

                    XYZ normal;
                    double distance;
                    ECoords cords;
                    double d0, d1;
                    XYZ origin;
                    XYZ normal2;
                    List<REXxyz> curves;
                    List<double> lefts;
                    List<double> rights;
                    REXxyz max;
                    REXxyz min;
                    foreach (Element e in families)
                    {
                        Level l = e as Level;
                        if (l != null)
                        {
                            if (l.Name == "Upper Ref Level")
                                level2 = l;
                            if (l.Name == "Lower Ref Level")
                                level1 = l;
                        }
                        else
                        {
                            Autodesk.Revit.DB.View v = e as Autodesk.Revit.DB.View;
                            if (v != null)
                            {
                                View3D v3d = v as View3D;
                                if (v3d == null)
                                {
                                    // For beams, the view named Left becomes front and the view
                                    // named Front becomes right. For columns, the Lower Ref Level
                                    // plan becomes front and the Right view becomes right.
                                    if (v.Name == "Left" && category == EElementType.BEAM)
                                        front = v;
                                    if (v.Name == "Lower Ref Level" && category == EElementType.COLUMN)
                                        front = v;
                                    if (v.Name == "Front" && category == EElementType.BEAM)
                                        right = v;
                                    if (v.Name == "Right" && category == EElementType.COLUMN)
                                        right = v;
                                }
                            }
                            else
                            {
                                ReferencePlane rp = e as ReferencePlane;
                                if (rp != null)
                                {
                                    if (category == EElementType.BEAM)
                                    {
                                        if (rp.Name == "Member Left")
                                            leftRp = rp;
                                        if (rp.Name == "Member Right")
                                            rightRp = rp;
                                    }
                                    else if (category == EElementType.COLUMN)
                                    {
                                        if (rp.Name == "Upper Ref")
                                            rightRp = rp;
                                        if (rp.Name == "Lower Ref")
                                            leftRp = rp;
                                    }
                                }
                            }
                        }
                    }
                    XYZ normal3 = new XYZ();
                    // A column extrudes along Z from the lower level and works in XY. For example,
                    // levels at 0 and 3 give d0=0, d1=3 and distance 3. Its references come from
                    // the Lower Ref and Upper Ref planes.
                    if (category == EElementType.COLUMN)
                    {
                        normal = new XYZ(0, 0, 1);
                        normal2 = new XYZ(0, 0, 1);

                        origin = new XYZ(0, 0, level1.Elevation);
                        d0 = level1.Elevation;
                        d1 = level2.Elevation;
                        distance = level2.Elevation - level1.Elevation;
                        cords = ECoords.XY;
                        left_r = leftRp.GetReference();
                        right_r = rightRp.GetReference();
                    }
                    else
                    {
                        // A beam runs along X between the bubble ends of the member planes and
                        // works in YZ. For example, bubble ends at X=-1 and X=4 give origin
                        // (-1,0,0), d0=-1, d1=4 and distance 5. The sketch plane normal stays Z
                        // for both categories.
                        normal = new XYZ(1, 0, 0);
                        normal2 = new XYZ(0, 0, 1);

                        origin = new XYZ(leftRp.BubbleEnd.X, 0, 0);

                        distance = rightRp.BubbleEnd.X - leftRp.BubbleEnd.X;
                        cords = ECoords.YZ;
                        d0 = leftRp.BubbleEnd.X;
                        d1 = rightRp.BubbleEnd.X;

                        left_r = leftRp.GetReference();
                        right_r = rightRp.GetReference();
                    }
                    curves = new List<REXxyz>();
                    // The contour points are collected in XY with a zero normal, and their extents
                    // and left and right positions are gathered into lefts, rights, max and min.
                    // These values are passed to DrawReferenceLevels in the front view.
                    GetCurveArray(cnt, ECoords.XY, normal3, curves);
                    lefts = new List<double>();
                    rights = new List<double>();
                    max = new REXxyz();
                    min = new REXxyz();
                    GetReferencePlanes(curves, lefts, rights, max, min);
                    DrawReferenceLevels(lefts, rights, max, min, front, cords, 2, 2, normal, origin);
                    Plane plane = Plane.CreateByNormalAndOrigin(normal2, origin);
                    if (plane != null)
                    {
                        SketchPlane sketch = SketchPlane.Create(FamilyDocument, plane);
                        // Each contour gets its own solid. A solid whose contour's parent has a
                        // Tag is combined with that Tag.
                        foreach (ContourCont c in cnt.Shape)
                        {
                            ContourCont c1 = c as ContourCont;
                            CombinableElement solid = null;
                            if (c1 != null)
                            {
                                if (category == EElementType.COLUMN)
                                {
                                    // The extrusion spans distance from the sketch plane at the
                                    // lower level. After regeneration, its faces at d0 and d1 are
                                    // aligned in the right view to the lower and upper reference
                                    // planes, but only when every reference and the view were
                                    // found.
                                    Extrusion ext = this.DrawExtrusionFromContour(c1, true, sketch, distance);
                                    FamilyDocument.Regenerate();
                                    if (ext != null)
                                    {
                                        Reference top = GetReferenceExtrusion(ext, cords, d0);
                                        Reference bot = GetReferenceExtrusion(ext, cords, d1);

                                        if (top != null && bot != null && left_r != null && right_r != null && right != null)
                                        {
                                            FamilyDocument.FamilyCreate.NewAlignment(right, left_r, top);
                                            FamilyDocument.FamilyCreate.NewAlignment(right, right_r, bot);
                                        }
                                        solid = ext;
                                    }
                                }
                                else
                                {
                                    CurveArray ca = new CurveArray();

                                    // The beam sweep path is a straight line along X from d0 to
                                    // d1.
                                    Line l = Line.CreateBound(new XYZ(d0, 0, 0), new XYZ(d1, 0, 0));
                                    ca.Append(l);
                                    solid = DrawSweepFromContour(c1, true, ca, sketch);
                                }
                                if (solid != null)
                                {
                                    // Every solid gets the material through the name "Structural
                                    // Material" before any combining.
                                    SetMaterial2Element(solid, "Structural Material");
                                    if (c1.Parent != null && c1.Parent.Tag != null)
                                        CombineElements(c1.Parent.Tag, solid);
                                }
                            }
                        }
                    }

                    AddParameters(desc);
                    string tmpDir = _Settings.getTempDir();
                    Guid newGuid = Guid.NewGuid();
                    path = System.IO.Path.Combine(tmpDir, newGuid.ToString() + "REX.rfa");
                    // The family must end with a current type named type_name. An existing current
                    // type is renamed if its name differs; otherwise a new type is created.
                    if (FamilyDocument.FamilyManager.Types.Size > 0)
                    {
                        if (FamilyDocument.FamilyManager.CurrentType.Name != type_name)// se renombra el tipo si no es igual
                            FamilyDocument.FamilyManager.RenameCurrentType(type_name);
                    }
                    else
                    {
                        FamilyDocument.FamilyManager.NewType(type_name);
                    }
                    // The family document is closed with the temp path, and the file at that path
                    // is then loaded into the active document.
                    this.CloseFamilyDocument(path);
                    Family f;

                    ActiveDocument.LoadFamily(path, out f);
                    f.Name = fam_name;
                    FamilySymbol current = null;
                    // Searches the loaded family's types for type_name. On a match, the contour
                    // string is written into its REX.Content.Contour parameter when saveContour is
                    // set.
                    foreach (ElementId el in f.GetFamilySymbolIds())
                    {
                        FamilySymbol r = ((f).Document.GetElement(el)) as FamilySymbol;
                        if (r != null && ((Element)r).Name == type_name)
                        {
                            current = r;
                            if (saveContour)
                            {
                                string st = cnt.SaveToString();
                                var prs = ((Element)current).GetParameters("REX.Content.Contour");
                                Parameter pv = null;
                                if (prs.Count > 0)
                                    pv = prs[0];
                                if (pv != null)
                                    pv.Set(st);
                            }
                            break;
                        }
                    }

                    // The whole temp directory returned by getTempDir is removed recursively, and
                    // any failure to delete it is ignored.
                    if (!String.IsNullOrEmpty(tmpDir))
                    {
                        try
                        {
                            Directory.Delete(tmpDir, true);
                        }
                        catch { }
                    }
                    return current;

                }
                catch { this.CloseFamilyDocument(""); }
            }

            return null;
        }
        /// <summary>
        /// Writes the structural material type onto the family only when it differs from the
        /// current value. A null type, or a family without that parameter, is left unchanged.
        /// </summary>
        protected void SetMaterialCategory2Element(FamilySymbol fs, EMaterial mat)
        {
            if (fs != null)
            {
                Parameter p = fs.Family.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_TYPE);
                if (p != null)
                {
                    int currentMat = p.AsInteger();
                    StructuralMaterialType structMat = GeneralFunctions.GetMaterial(mat);
                    if (currentMat != (int)structMat)
                        p.Set((int)structMat);
                }
            }
        }
        /// <summary>
        /// Walks element type, then section kind, then family name, and returns null when the
        /// section node is missing.
        /// </summary>
        protected CompositeLevel GetLevel(EElementType cat, ECategoryType type, string family)
        {
            CompositeLevel catL = GetLevel(cat, type);
            if (catL == null)
                return null;
            return catL.GetChildOfName(family);
        }

        /// <summary>
        /// Maps SECTION_PARAM to the Parametric child, SECTION_DB to DataBase, and every other kind
        /// to Unknown.
        /// </summary>
        protected CompositeLevel GetLevel(EElementType cat, ECategoryType type)
        {
            CompositeLevel fams = GetLevel(cat);
            CompositeLevel section;
            switch (type)
            {
                case ECategoryType.SECTION_PARAM:
                    section = fams.GetChildOfName("Parametric");
                    break;
                case ECategoryType.SECTION_DB:
                    section = fams.GetChildOfName("DataBase");
                    break;
                default:
                    section = fams.GetChildOfName("Unknown");
                    break;
            }
            return section;
        }

        /// <summary>
        /// Maps BEAM and COLUMN to the Beam and Column children of Families, and every other
        /// element type to Unknown.
        /// </summary>
        protected CompositeLevel GetLevel(EElementType cat)
        {
            CompositeLevel fams;
            switch (cat)
            {
                case EElementType.BEAM:
                    fams = Families.GetChildOfName("Beam"); break;
                case EElementType.COLUMN:
                    fams = Families.GetChildOfName("Column"); break;
                default:
                    fams = Families.GetChildOfName("Unknown"); break;
            }
            return fams;
        }
        /// <summary>
        /// A name counts as existing if it is a family under any of the six Beam or Column ×
        /// DataBase, Parametric or Unknown branches.
        /// </summary>
        protected override Boolean IfNameExist(string Name)
        {
            CompositeLevel ch = GetLevel(EElementType.BEAM, ECategoryType.SECTION_DB, Name);
            if (ch != null)
                return true;
            ch = GetLevel(EElementType.COLUMN, ECategoryType.SECTION_DB, Name);
            if (ch != null)
                return true;
            ch = GetLevel(EElementType.BEAM, ECategoryType.SECTION_PARAM, Name);
            if (ch != null)
                return true;
            ch = GetLevel(EElementType.COLUMN, ECategoryType.SECTION_PARAM, Name);
            if (ch != null)
                return true;
            ch = GetLevel(EElementType.BEAM, ECategoryType.UNKNOWN, Name);
            if (ch != null)
                return true;
            ch = GetLevel(EElementType.COLUMN, ECategoryType.UNKNOWN, Name);
            if (ch != null)
                return true;

            return false;
        }
        #endregion
        #region Implements

        public override bool AddElement2FamList(Element el)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override REXFamilyType CreateNewREXFamily()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override REXDescription GetCertifiedDescription(REXDBParams source, Element el)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override REXDescription GetUnCertifiedDescription(Element el)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override REXDescription Recalculate(REXDescription DBdesc, bool fromInterface, ECategoryType category, bool create_new)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override Element CreateElementInProject(REXFamilyType obj, Element pattern)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected override Element FindElementInProject(REXFamilyType obj)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
        
        /// <summary>
        /// Returns true and releases nothing.
        /// </summary>
        public override bool OnClose()
        {
            return true;
        }
    }
}
