/*
 * Abstract base for converters that turn Revit elements into REXFamilyType descriptions and turn
 * those descriptions back into elements. Reading goes through GetFamily. It resolves an identity
 * element and checks the FamiliesDict cache by UniqueId. It reads the element's parameters plus an
 * identity string stored in extensible storage or a shared parameter, then certifies by signature
 * or falls back to user or default mapping and an uncertified description. Writing goes through
 * GetElement and GetElements: they stamp cloned types, find matching elements or have the subclass
 * create them, and raise EventElementGenerated per step. The family-editing helpers work on
 * FamilyDocument, which must be opened by OpenFamilyDocument and closed by CloseFamilyDocument.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using REX.Common.Geometry;
using REX.Common;
using REX.Common.Revit.Geometry;
using REX.Common.ADO;
using REX.ContentGenerator.Families;
using System.IO;
using REX.ContentGenerator.Geometry;

using EElementType = REX.ContentGenerator.Families.EElementType;
using ContourElem = REX.ContentGenerator.Geometry.ContourElem;
using EContElemType = REX.ContentGenerator.Geometry.EContElemType;
using ContourArc = REX.ContentGenerator.Geometry.ContourArc;
using ContourLine = REX.ContentGenerator.Geometry.ContourLine;
using ContourCircle = REX.ContentGenerator.Geometry.ContourCircle;

namespace REX.ContentGenerator.Converters
{
    /// <summary>
    /// Signature of EventElementGenerated; the argument is the UniqueID of the REXFamilyType being
    /// handled at that step of GetElements.
    /// </summary>
    public delegate void ElementGenerated(string id);

    /// <summary>
    /// Subclasses supply everything category-specific: category, material, descriptions, project
    /// lookup and element creation. This class supplies caching, mapping, certification,
    /// identity-data storage and family-document geometry helpers.
    /// </summary>
    internal abstract class RVTFamilyFactory
    {
        
        #region Static Params

        /// <summary>
        /// near zero value
        /// </summary>
        protected static double eps = 1e-10;

        #endregion Static Params

        #region Class Variables

        /// <summary>
        /// Supplies the project document, mapping tables, field definitions and flags such as
        /// BufferElements, CreateNewElement and Labels. Most methods dereference it without a null
        /// check, so working factories need settings.
        /// </summary>
        protected RvtConversionSettings _Settings;

        /// <summary>
        /// Project document; OpenFamilyDocument resets it to the settings document.
        /// </summary>
        protected Document ActiveDocument;

        /// <summary>
        /// Family document opened by OpenFamilyDocument. AddParameter, the reference plane,
        /// extrusion, sweep and material helpers all edit it and need it open.
        /// </summary>
        protected Document FamilyDocument;

        /// <summary>
        /// Started when the family document is opened and committed in CloseFamilyDocument, so
        /// every family edit in between runs inside this one transaction.
        /// </summary>
        protected Transaction FamilyDocumentTransaction;

        /// <summary>
        /// Set by BindParameters(bool) once the parameter file is found; later calls return at
        /// once, so binding is attempted at most once per factory instance.
        /// </summary>
        protected bool binded = false;

        #endregion Class Variables

        /// <summary>
        /// Cache of converted families keyed by the UniqueId of the identity element
        /// (GetElement4ParamIdentity). GetFamily fills it, ResetFamilyBufor and OnClose clear it,
        /// and SetMapElement drops an entry when its mapping changes.
        /// </summary>
        protected Dictionary<string, REXFamilyType> FamiliesDict;
        /// <summary>
        /// Label types GetMapElement may return; a mapped label is accepted only when an entry
        /// comparing equal (CompareTo == 0) is already here.
        /// </summary>
        public List<REXFamilyType_Label> Labels;

        /// <summary>
        /// Raised by GenerationStep for each type GetElements finds or creates, so callers can
        /// report progress.
        /// </summary>
        public event ElementGenerated EventElementGenerated;

        #region Class Constructors

        /// <summary>
        /// The null-conditional read lets null settings give a null ActiveDocument instead of
        /// throwing during construction.
        /// </summary>
        public RVTFamilyFactory(RvtConversionSettings Settings)
        {
            _Settings = Settings;
            ActiveDocument = _Settings?.RevitDocument;
            FamiliesDict = new Dictionary<string, REXFamilyType>();
            Labels = new List<REXFamilyType_Label>();
        }

        /// <summary>
        /// Chains to the main constructor with null settings.
        /// </summary>
        public RVTFamilyFactory()
            : this(null)
        {
        }

        #endregion Class Constructors

        #region Class Methods

        /// <summary>
        /// Clears both the cache and the label list and reports success; overrides may release
        /// more.
        /// </summary>
        public virtual bool OnClose()
        {
            FamiliesDict.Clear();
            Labels.Clear();
            return true;
        }
        #endregion Class Methods

        /// <summary>
        /// method filtering document
        /// </summary>
        public virtual void InitList()
        {

            // The subclass names the Revit types to look for; REXGeometryRvt filters the settings
            // document by them and each element is offered to AddElement2FamList, whose result is
            // ignored.
            foreach (Element el in REXGeometryRvt.FilterElements(_Settings.RevitDocument, GetRevitTypesForInit()))
            {
                AddElement2FamList(el);
            }
        }

        /// <summary>
        /// Revit element types InitList collects from the project.
        /// </summary>
        public abstract Type[] GetRevitTypesForInit();

        /// <summary>
        /// Methods adding element do List for export
        /// </summary>
        /// <returns></returns>
        public abstract bool AddElement2FamList(Element el);

        /// <summary>
        /// Overload used right after an element is created in GetElement and GetElements, passing
        /// the type it was built from; those callers pass addToDict false.
        /// </summary>
        public abstract bool AddElement2FamList(Element el, REXFamilyType ft, bool addToDict);

        /// <summary>
        /// The base accepts every family and category.
        /// </summary>
        public virtual bool IsElementSupported(REXFamilyType fam, ECategoryType category)
        {
            return true;
        }

        /// <summary>
        /// Clears only the family cache; Labels stay, unlike in OnClose.
        /// </summary>
        public virtual void ResetFamilyBufor()
        {
            FamiliesDict.Clear();
        }

        /// <summary>
        /// Returns this factory; overrides may route to another one.
        /// </summary>
        public virtual RVTFamilyFactory GetFactoryForGeneral()
        {
            return this;
        }

        /// <summary>
        /// Returns this factory for any category unless overridden.
        /// </summary>
        public virtual RVTFamilyFactory GetFactory(ECategoryType cat)
        {
            return this;
        }

        /// <summary>
        /// Tries the user mapping table first (user true) and falls back to the default table only
        /// when the user table gives null.
        /// </summary>
        public REXFamilyType GetMapElement(Element elem)
        {
            REXFamilyType ret = GetMapElement(true, elem);
            if (ret != null)
                return ret;
            else
            {
                ret = GetMapElement(false, elem);
                return ret;
            }
        }

        /// <summary>
        /// Family name stored in FamilyName by GetFamily.
        /// </summary>
        protected abstract string GetFamilyName(Element obj);

        #region Abstract methods

        /// <summary>
        /// Produces the subclass-specific empty type used by GetFamily, Certify and GetMapElement.
        /// </summary>
        protected abstract REXFamilyType CreateNewREXFamily();

        /// <summary>
        /// The one category this factory handles. Certify compares it with the decoded signature,
        /// and it keys the mapping, subcategory and parameter-file lookups.
        /// </summary>
        protected abstract ECategoryType GetCategory();

        /// <summary>
        /// Material stored in the Material field by GetFamily.
        /// </summary>
        protected abstract EMaterial GetMaterial(Element re);

        /// <summary>
        /// Builds a description from stored parameters after Certify has renamed and converted
        /// them.
        /// </summary>
        protected abstract REXDescription GetCertifiedDescription(REXDBParams source, Element el);

        /// <summary>
        /// Builds a description from the element itself when it carries no matching signature.
        /// </summary>
        protected abstract REXDescription GetUnCertifiedDescription(Element el);

        /// <summary>
        /// recalculatin description
        /// </summary>
        /// <param name="DBdesc"></param>
        /// <returns></returns>
        public abstract REXDescription Recalculate(REXDescription DBdesc, bool fromInterface, ECategoryType category, bool create_new);

        /// <summary>
        /// method creating revit element
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        protected abstract Element CreateElementInProject(REXFamilyType obj, Element pattern);

        /// <summary>
        /// Public check on an element; not called from this class.
        /// </summary>
        public abstract bool ValidateElement(Element el);

        /// <summary>
        /// Lookup GetElement and GetElements use before creating anything; a non-null result means
        /// no new element is made.
        /// </summary>
        protected abstract Element FindElementInProject(REXFamilyType obj);
        /// <summary>
        /// Queried repeatedly by VerifyName while it searches for a free name.
        /// </summary>
        protected abstract bool IfNameExist(string Name);

        /// <summary>
        /// Subclasses may build this on the protected GetExistingNames&lt;T&gt; helper.
        /// </summary>
        public abstract List<string> GetExistingNames(REXFamilyType obj, bool type);

        #endregion Abstract methods

        #region OldMapping
        /// <summary>
        /// Element whose UniqueId keys the cache, whose name keys mappings and whose identity data
        /// is read. The base uses the element itself; if an override returns null, GetFamily
        /// returns null.
        /// </summary>
        public virtual Element GetElement4ParamIdentity(Element el)
        {
            return el;
        }

        /// <summary>
        /// The mapping key is the identity element's Name; "" when there is no identity element,
        /// which makes SetMapElement do nothing.
        /// </summary>
        public virtual string GetName4Mapping(Element elem)
        {
            Element el = GetElement4ParamIdentity(elem);

            if (el != null)
                return el.Name;
            return "";
        }

        /// <summary>
        /// Walks two levels of the tree, the root's children and then their children. It collects
        /// the Revit element names only from grandchildren whose type is
        /// RVTFamilyCompositeLevel&lt;T&gt;; other nodes are skipped.
        /// </summary>
        protected List<string> GetExistingNames<T>(CompositeLevel elements)
        {
            List<string> exist_names = new List<string>();
            foreach (CompositeLevel symbol in elements)
            {
                foreach (CompositeLevel family in symbol)
                {
                    RVTFamilyCompositeLevel<T> f_s = family as RVTFamilyCompositeLevel<T>;
                    if (f_s != null)
                    {
                        Element el = f_s.FamilyRvtREX.RvtElement as Element;
                        exist_names.Add(el.Name);
                    }
                }
            }
            return exist_names;
        }

        /// <summary>
        /// Looks up a mapping composite by category, table (user or default) and element name. A
        /// composite with a "label" attribute yields a label type only when the Labels setting is
        /// on and an equal label is listed; otherwise the result is null. Any other composite
        /// yields a new subclass type flagged ismapped, whose description identity is filled from
        /// the composite.
        /// </summary>
        public virtual REXFamilyType GetMapElement(bool user, Element elem)
        {
            string elem_name = GetName4Mapping(elem);
            CompositeLevel mapped = _Settings.GetMapElement(GetCategory(), user, elem_name);
            if (mapped != null)
            {
                if (mapped.Attributes.ContainsKey("label"))
                {
                    if (_Settings.Labels)
                    {
                        REXFamilyType_Label ret = new REXFamilyType_Label();
                        // Identity and category are filled before IsLabelOnList, so the comparison
                        // sees a complete label.
                        ret.Description.FillIdentityComposite(mapped);
                        ret.Parameters.Category = GetCategory();
                        if (IsLabelOnList(ret))
                            return ret;
                        else
                            return null;
                    }
                    else
                        return null;

                }
                else
                {
                    REXFamilyType f = CreateNewREXFamily();
                    f.ismapped = true;
                    f.Description.FillIdentityComposite(mapped);
                    return f;
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Does nothing for elements without a mapping name. The cache entry is dropped first so
        /// the next GetFamily rebuilds from the new mapping instead of returning the buffered type.
        /// A null fam deletes the mapping.
        /// </summary>
        public void SetMapElement(bool user, Element elem, REXFamilyType fam)
        {
            string elem_name = GetName4Mapping(elem);
            if (elem_name != "")
            {
                Element idelem = GetElement4ParamIdentity(elem);
                RemoveFamilyFromProjectDictionary(idelem);

                if (fam != null)
                    _Settings.SetMapElement(GetCategory(), user, elem_name, fam.Description.GetIdentityComposite());
                else
                    _Settings.RemoveMapElement(GetCategory(), user, elem_name);
            }
        }
        #endregion

        /// <summary>
        /// Linear scan using CompareTo equality; an empty list accepts no label.
        /// </summary>
        protected bool IsLabelOnList(REXFamilyType_Label label)
        {
            foreach (REXFamilyType_Label temp in Labels)
            {
                if (temp.CompareTo(label) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Base grouping puts every type directly under the root as a node named "Pattern" with ids
        /// "0", "1", "2" and so on, and gives none of them children. GetElements therefore creates
        /// each type on its own; overrides can nest types under a pattern so they are created from
        /// it as a template.
        /// </summary>
        protected virtual CompositeLevel SortFamilyTypes(List<REXFamilyType> families)
        {
            CompositeLevel root = new CompositeLevel(null, "", "");
            int i = 0;
            
            foreach (REXFamilyType r in families)
            {
                // The Revit side is null because the element has not been created yet.
                RVTFamilyCompositeLevel<Element> temp = new RVTFamilyCompositeLevel<Element>(root, "Pattern", i.ToString(), new REXFamilyRvtFamily<Element>(null, r));
                root.AddChild(temp);
                i++;
            }
            return root;
        }

        #region Family Dictionary

        /// <summary>
        /// Cache lookup by UniqueId; null when absent.
        /// </summary>
        protected virtual REXFamilyType FindFamilyInProject(Element el)
        {
            if (FamiliesDict.ContainsKey(el.UniqueId))
                return FamiliesDict[el.UniqueId];
            return null;
        }

        /// <summary>
        /// Inserts or overwrites, so a later conversion of the same identity element replaces the
        /// cached type.
        /// </summary>
        public virtual void AddFamily2ProjectDictionary(Element el, Element idElement, REXFamilyType fam)
        {
            if (!FamiliesDict.ContainsKey(idElement.UniqueId))
                FamiliesDict.Add(idElement.UniqueId, fam);
            else
                FamiliesDict[idElement.UniqueId] = fam;
            return;
        }

        /// <summary>
        /// Removing a missing key is a no-op.
        /// </summary>
        public virtual void RemoveFamilyFromProjectDictionary(Element idElement)
        {
            if (FamiliesDict.ContainsKey(idElement.UniqueId))
                FamiliesDict.Remove(idElement.UniqueId);
        }

        #endregion end Family Dictionary

        #region parameter binding

        /// <summary>
        /// Base returns no names, so BindParameters inserts nothing unless overridden; element
        /// selects the element set over the project set.
        /// </summary>
        protected virtual List<string> GetParameters4Binding(bool element)
        {
            return new List<string>();
        }

        /// <summary>
        /// Categories the instance binding is attached to; empty in the base.
        /// </summary>
        protected virtual List<BuiltInCategory> GetCategories4Binding(bool element)
        {
            return new List<BuiltInCategory>();
        }

        /// <summary>
        /// Parameter-based store of the identity string, read by GetIdentityDataString(Element) and
        /// written by SetIdentityData. The first parameter named "REX.Content.Identity" wins; null
        /// when none.
        /// </summary>
        protected virtual Parameter GetIdentityDataParameter(Element el)
        {
            var param = el.GetParameters("REX.Content.Identity");
            if (param.Count > 0)
                return param[0];
            return null;
        }

        #endregion parameter binding

        /// <summary>
        /// Converts an element to a cloned REXFamilyType. If BufferElements is on and a cached
        /// entry exists, that entry's clone is returned without any rereading. Otherwise a new type
        /// is built. If certification succeeds, its lang, version, description and templateValid
        /// are copied. Names, category, material and the certified flag always come from the
        /// identity element.
        /// </summary>
        public virtual REXFamilyType GetFamily(Element obj, ECategoryType desc, bool recalculate = true)
        {
            Element idElement = GetElement4ParamIdentity(obj);
            if (idElement is null)
                return null;

            REXFamilyType fam2 = FindFamilyInProject(idElement);
            if (fam2 != null && _Settings.BufferElements)
                return (REXFamilyType)fam2.Clone();

            REXFamilyType fam = CreateNewREXFamily();
            REXDBParams source = GetParams(idElement);
            // Certify gets the original element while the parameters come from the identity
            // element.
            REXFamilyType certFam = Certify(source, obj);
            bool certified = false;
            if (certFam != null)
            {
                certified = true;
                fam.lang = certFam.lang;
                fam.version_created = certFam.version_created;
                fam.Description = certFam.Description;
            }
            fam.ElementType = GetCategoryOfElement(idElement);
            fam.FamilyName = GetFamilyName(idElement);
            fam.TypeName = idElement.Name;
            fam.Certified = (certified);
            fam.Material = GetMaterial(idElement);
            if (certFam != null )
                fam.templateValid = certFam.templateValid;
            // The cleared names are derived only after FamilyName and TypeName are set.
            fam.SetClearedFamilyName();
            fam.SetClearedName();
            // Uncertified path: a mapping wins over the element's own description. A label mapping
            // is returned at once as a clone, skipping recalculation and caching. Any other
            // mapping supplies the description, and FillMappedDescWithUncertDesc can merge element
            // values into it.
            if (!certified)
            {
                REXFamilyType family = GetMapElement(obj);                          //musi zostac wynikiem mapowania
                // Computed before the mapping check because the merge hook needs it even when a
                // mapping is found.
                REXDescription uncert = GetUnCertifiedDescription(obj);
                if (family != null)
                {
                    if (family is REXFamilyType_Label)
                    {
                        return (REXFamilyType)family.Clone();
                    }
                    fam.Description = family.Description;
                    fam.ismapped = true;
                    FillMappedDescWithUncertDesc(fam, uncert);
                }
                else
                    fam.Description = uncert;
            }
            // Recalculates the description in place when asked; the returned description is
            // discarded here, unlike in GetElement. A type with no description gives null and is
            // never cached.
            if (fam.Description != null & recalculate)
            {
                Recalculate(fam.Description, true, GetCategory(), false);
            }
            else if (fam.Description == null)
                return null;
            // Only certified types, or any type when buffering is on, enter the cache.
            if(certified || _Settings.BufferElements)
                AddFamily2ProjectDictionary(obj, idElement, fam);
            // A clone is returned so callers cannot alter the cached instance.
            return (REXFamilyType)fam.Clone();
        }

        /// <summary>
        /// Merge hook for mapped types; empty in the base.
        /// </summary>
        public virtual void FillMappedDescWithUncertDesc(REXFamilyType mappedType, REXDescription uncertified)
        { }

        /// <summary>
        /// The element's own parameters are added first and the identity-data pairs after them, so
        /// both end up in one parameter set.
        /// </summary>
        protected virtual REXDBParams GetParams(Element el)
        {
            REXDBParams dbpar = new REXDBParams();
            FillDBDesc(el, dbpar);
            FillParamsFromIdentityData(el, dbpar);
            return dbpar;
        }

        /// <summary>
        /// Extensible storage is preferred; the identity parameter is read only when the entity
        /// gives nothing. Pairs are split on ";".
        /// </summary>
        protected virtual void FillParamsFromIdentityData(Element el, REXDBParams dbpar)
        {
            Element idelem = GetElement4ParamIdentity(el);
            string data = "";

            data = GetIdentityDataStringFromEntity(idelem);
            if (string.IsNullOrEmpty(data))
                data = GetIdentityDataString(idelem);
            if (data != "")
                FillParamsFromString(data, dbpar, ";");
        }

        /// <summary>
        /// Each item between separator characters becomes one string-valued parameter, split at the
        /// last "=". For example "a=1;b=x=y" gives a with value "1" and "b=x" with value "y". An
        /// item without "=" keeps its whole text as the name and gets "" as value. An empty string
        /// adds nothing.
        /// </summary>
        protected void FillParamsFromString(string s, REXDBParams dbpar, string separator)
        {
            if (s != "")
            {
                foreach (string item in s.Split(separator.ToCharArray()))
                {
                    object value = "";
                    string name = item;
                    if (item.Contains("="))
                    {
                        int pos = item.LastIndexOf("=");
                        value = item.Substring(pos + 1);
                        name = item.Substring(0, pos);
                    }
                    DTableDataObject data = new DTableDataObject(value, name, false);
                    dbpar.AddParam(data);
                }
            }
        }

        /// <summary>
        /// Writes every parameter of desc onto the element through SetParam2Elem; per-parameter
        /// failures are ignored.
        /// </summary>
        protected void ApplyParams2CertifyFamily(Element el, REXDBParams desc)
        {
            foreach (DTableDataObject data in desc.ParamsCollection.DataList)
            {
                SetParam2Elem(el, data);
            }
        }

        /// <summary>
        /// By default the only candidate for database matching is the type name.
        /// </summary>
        protected virtual List<string> GetDBMappingList(REXFamilyType obj)
        {
            return new List<string>() { obj.TypeName };
        }

        /// <summary>
        /// Inverse of FormatData. Each parameter whose column matches a display name in the field
        /// table for this subcategory is renamed to the field name and converted to the field's
        /// type. Strings stay strings, integers go through Convert.ToInt32 (non-numeric text
        /// throws), and doubles are kept if already double or parsed by GeneralFunctions.GetDouble.
        /// Unknown columns and null or empty values are left as they are.
        /// </summary>
        protected virtual void RenameAndConvertParams(REXDBParams desc)
        {
            foreach (DTableDataObject dbdata in desc.ParamsCollection.DataList)
            {
                FieldParams fp = _Settings.GetParamsForDisplayName(dbdata.column, GetSubCategory());
                if (fp != null)
                {
                    dbdata.column = fp.name;
                    EnumDataTypes dataType = GeneralFunctions.GetDataType(fp.unitName);
                    if (dbdata.data != null && dbdata.data.ToString() != "")
                    {
                        switch (dataType)
                        {
                            case EnumDataTypes.eString:
                                dbdata.data = dbdata.data.ToString();
                                break;
                            case EnumDataTypes.eInt:
                                dbdata.data = Convert.ToInt32(dbdata.data);
                                break;
                            case EnumDataTypes.eDbl:
                                if (dbdata.data is double)
                                {
                                    dbdata.data = Convert.ToDouble(dbdata.data);
                                }
                                else
                                {
                                    dbdata.data = GeneralFunctions.GetDouble(dbdata.data.ToString());
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unitless fields (empty unit, text, coefficient, number, percent) and unknown fields get
        /// INVALID; any other unit puts the new family parameter in the construction group. Used by
        /// AddParameter.
        /// </summary>
        protected virtual BuiltInParameterGroup GetParameterGroup(string column)
        {
            FieldParams fp = _Settings.GetParamsForField(column, GetSubCategory());
            if (fp != null)
            {
                if (fp.unitName == "" || fp.unitName == "UC_Text" || fp.unitName == "UC_Coefficient" ||
                    fp.unitName == "UC_Number" || fp.unitName == "UC_Percent")
                    return BuiltInParameterGroup.INVALID;
                else
                    return BuiltInParameterGroup.PG_CONSTRUCTION;
            }
            else
                return BuiltInParameterGroup.INVALID;
        }

        /// <summary>
        /// Hook for the one-argument GetParameterType; every double is a plain number by default.
        /// </summary>
        protected virtual ParameterType GetDblParameterType(string column_name)
        {
            return ParameterType.Number;
        }

        /// <summary>
        /// Reads only the identity data, not the element's own parameters. A missing, empty or
        /// non-integer signature, or any exception while decoding it, yields UNKNOWN.
        /// </summary>
        public virtual ECategoryType GetCategory(Element el)
        {
            REXDBParams dbpar = new REXDBParams();
            FillParamsFromIdentityData(el, dbpar);
            string signature;
            if (dbpar.GetString("signature", out signature) && signature != "")
            {
                try
                {
                    return GeneralFunctions.GetDescType(Convert.ToInt32(signature));
                }
                catch { }
            }
            return ECategoryType.UNKNOWN;
        }

        /// <summary>
        /// Raises the progress event only when someone has subscribed.
        /// </summary>
        protected virtual void GenerationStep(string id)
        {
            if (EventElementGenerated != null)
                EventElementGenerated(id);
        }

        /// <summary>
        /// With copyFamily the type is cloned and stamped: original names kept, cleared names
        /// recomputed, current language, version 2, same id, and the description recalculated into
        /// a new object (create_new true). Without copyFamily the given type is used untouched. An
        /// existing project element is returned if found. Otherwise one is created without template
        /// only when CreateNewElement is set, then registered through AddElement2FamList. The
        /// result is null if neither happens.
        /// </summary>
        public virtual Element GetElement(REXFamilyType obj, ECategoryType desc, bool copyFamily, bool recalculate = true)
        {
            REXFamilyType used_type;
            if (copyFamily)
            {
                used_type = (REXFamilyType)obj.Clone();
                used_type.origFamilyName = obj.FamilyName;
                used_type.origTypeName = obj.TypeName;
                used_type.SetClearedName();
                used_type.SetClearedFamilyName();
                used_type.lang = ConversionSettings.Language;
                used_type.version_created = 2;
                used_type.id = obj.id;
                if (obj.Description != null & recalculate)
                {
                    used_type.Description = Recalculate(obj.Description, false, GetCategory(), true);
                }
            }
            else
                used_type = obj;
            Element ret = FindElementInProject(used_type);
            if (ret == null && _Settings.CreateNewElement)
            {
                ret = CreateElementInProject(used_type, null);
                if (ret != null)
                    AddElement2FamList(ret, used_type, false);
            }
            return ret;
        }

        /// <summary>
        /// Two passes. First, every type is cloned and stamped as in GetElement with copyFamily,
        /// and types already in the project are collected with a progress step each. Second, the
        /// remaining types are grouped by SortFamilyTypes. Each top-level type is obtained through
        /// GetElement, and its children are created from it. The result holds found, template and
        /// newly created elements; types that could not be created are left out, so its length and
        /// order can differ from the input.
        /// </summary>
        public virtual List<Element> GetElements(List<REXFamilyType> list, ECategoryType desc, bool recalculate = true)
        {

            List<REXFamilyType> toCreate = new List<REXFamilyType>();
            List<Element> ret = new List<Element>();
            foreach (REXFamilyType fam_used in list)
            {
                REXFamilyType used_type = (REXFamilyType)fam_used.Clone();
                used_type.origFamilyName = fam_used.FamilyName;
                used_type.origTypeName = fam_used.TypeName;
                used_type.SetClearedName();
                used_type.SetClearedFamilyName();
                used_type.lang = ConversionSettings.Language;
                used_type.version_created = 2;
                used_type.id = fam_used.id;
                if (fam_used.Description != null & recalculate)
                {
                    used_type.Description = Recalculate(fam_used.Description, false, GetCategory(), true);
                }

                Element temp = FindElementInProject(used_type);
                if (temp != null)
                {
                    // Progress is reported with the UniqueID of the caller's type, not the stamped
                    // clone.
                    GenerationStep(fam_used.UniqueID);
                    ret.Add(temp);
                }
                else
                {
                    toCreate.Add(used_type);
                }
            }
            CompositeLevel root = SortFamilyTypes(toCreate);
            foreach (CompositeLevel symbol in root)
            {
                RVTFamilyCompositeLevel<Element> fam_symbol = symbol as RVTFamilyCompositeLevel<Element>;

                if (fam_symbol != null)
                {
                    // The type was already stamped in the first pass, so copyFamily is false; with
                    // that, the recalculate argument has no effect.
                    Element template = GetElement(fam_symbol.FamilyRvtREX.FamilyREX, GetCategory(), false, true);
                    GenerationStep(fam_symbol.FamilyRvtREX.FamilyREX.UniqueID);
                    // Children get the template only when Certify marked it templateValid;
                    // otherwise they are created from scratch.
                    Element templateValid = fam_symbol.FamilyRvtREX.FamilyREX.templateValid ? template : null;
                    if (template != null)
                        ret.Add(template);
                    // The base SortFamilyTypes gives no node children, so this loop runs only with
                    // overriding groupings.
                    if (symbol.Count > 0)
                    {
                        foreach (CompositeLevel family in symbol)
                        {
                            RVTFamilyCompositeLevel<Element> fam = family as RVTFamilyCompositeLevel<Element>;
                            GenerationStep(fam.FamilyRvtREX.FamilyREX.UniqueID);
                            Element new_element = CreateElementInProject(fam.FamilyRvtREX.FamilyREX, templateValid);
                            if (new_element != null)
                            {
                                AddElement2FamList(new_element, fam.FamilyRvtREX.FamilyREX, false);
                                ret.Add(new_element);
                            }
                        }
                    }
                }
            }
            return ret;
        }

        #region Certify

        /// <summary>
        /// Needs a "signature" parameter whose integer value decodes to this factory's category;
        /// otherwise the result is null. On a match, parameters are renamed and converted before
        /// the certified description is built from them. Language and version are copied from the
        /// stored "lang" and "ver" values. A null description also gives null.
        /// </summary>
        protected virtual REXFamilyType Certify(REXDBParams desc, Element el)
        {
            object value = desc.GetObject("signature");
            if (value != null)
            {
                int signature = Convert.ToInt32(value);
                if (GeneralFunctions.GetDescType(signature) == GetCategory())
                {
                    RenameAndConvertParams(desc);
                    REXFamilyType fam = CreateNewREXFamily();
                    // The signature's sign is the only source of templateValid here: a positive
                    // value sets it, zero or negative leaves the default.
                    if (signature > 0)
                        fam.templateValid = true;
                    fam.lang = desc.GetString("lang");
                    fam.version_created = desc.GetInt("ver");

                    fam.Description = GetCertifiedDescription(desc,el);
                    if (fam.Description != null)
                        return fam;
                }
            }
            return null;
        }


        #endregion

        #region Identity Data

        /// <summary>
        /// Extra pairs written into every identity string ahead of the description; none in the
        /// base.
        /// </summary>
        protected virtual REXDBParams GetIdentityData()
        {
            return new REXDBParams();
        }

        /// <summary>
        /// Appends addChar while the name is taken, for up to RvtConversionSettings.repeat
        /// candidates. Example: if N and N+c exist and repeat is 3, the third candidate N+c+c is
        /// returned; with repeat 2 the result is "". An empty result means no free name was found.
        /// </summary>
        protected string VerifyName(string name)
        {
            for (int i = 0; i < RvtConversionSettings.repeat; i++)
            {
                if (IfNameExist(name))
                {
                    name = string.Concat(name, RvtConversionSettings.addChar);
                }
                else
                    return name;

            }
            return "";
        }

        /// <summary>
        /// Builds "ver=2;signature=&lt;n&gt;;lang=&lt;lang&gt;" followed by ";display=value" pairs
        /// from GetIdentityData and desc. An empty type language falls back to the current
        /// language. The layout matches what FillParamsFromString splits and what Certify and
        /// GetCategory(Element) read back.
        /// </summary>
        protected string GetIdentityDataString(REXDBParams desc, REXFamilyType fam, bool templateValid)
        {
            string lang = (fam.lang == "" ? ConversionSettings.Language : fam.lang);
            string main = "ver=" + 2.ToString() + ";signature=" + GeneralFunctions.GetDescType(GetCategory(), templateValid).ToString() +
                ";lang=" + lang;
            main += FormatData(GetIdentityData());
            main += FormatData(desc);
            return main;
        }

        /// <summary>
        /// Writes only columns that have a field definition for this subcategory, under their
        /// display names. Doubles are formatted by GeneralFunctions.GetDouble and null data becomes
        /// an empty value. Every pair starts with ";" so the result appends directly to the header;
        /// null desc gives "".
        /// </summary>
        protected string FormatData(REXDBParams desc)
        {
            string ret = "";
            if (desc == null)
                return "";
            foreach (DTableDataObject data in desc.ParamsCollection.DataList)
            {
                FieldParams fp = _Settings.GetParamsForField(data.column, GetSubCategory());
                if (fp == null)
                    continue;
                string dataValue;
                if (GeneralFunctions.GetDataType(fp.unitName) == EnumDataTypes.eDbl)
                    dataValue = data.data != null? GeneralFunctions.GetDouble(data.GetDouble()) : "";
                else
                    dataValue = (data.data != null ? data.data.ToString() : "");
                ret += ";";
                ret = ret + fp.display + "=" + dataValue;
            }
            return ret;
        }

        /// <summary>
        /// The parameter must hold a string. Its text is REXSerialization output, and one string is
        /// read back from it. Decoding failure, a missing parameter or null text all give "".
        /// </summary>
        protected string GetIdentityDataString(Element el)
        {
            Parameter param = GetIdentityDataParameter(el);
            if (param != null && param.StorageType == StorageType.String)
            {
                string t = param.AsString();
                if (t != null)
                {
                    try
                    {
                        string[] value = new string[] { t };
                        BinaryReader bw = REXSerialization.CreateBinaryReader(ref value);
                        t = bw.ReadString();
                        bw.Close();
                    }
                    catch
                    {
                        return "";
                    }
                    return t;
                }
            }
            return "";
        }

        /// <summary>
        /// Looks the schema up without creating it, so reading an element never registers the
        /// schema. Only an entity of this schema with an "Identity" value is decoded, the same way
        /// as the parameter variant; anything else gives "".
        /// </summary>
        protected string GetIdentityDataStringFromEntity(Element el)
        {
            var pShema = GetCGSchema(false);
            if (pShema is null)
                return "";
            var par = el.GetEntity(pShema);
            if (par != null && par.SchemaGUID == pShema.GUID)
            {
                var t = par.Get<string>("Identity");
                if (t != null)
                {
                    try
                    {
                        string[] value = new string[] { t };
                        BinaryReader bw = REXSerialization.CreateBinaryReader(ref value);
                        t = bw.ReadString();
                        bw.Close();
                    }
                    catch
                    {
                        return "";
                    }
                    return t;
                }
            }
            return "";
        }

        /// <summary>
        /// Serializes the identity string into a single stored string and writes it to the identity
        /// parameter when that exists and is writable. A serialization failure leaves the element
        /// unchanged. As with any Revit change, an open transaction on the element's document is
        /// needed.
        /// </summary>
        protected void SetIdentityData(Element el, REXFamilyType fam, REXDBParams desc, bool templateValid)
        {
            string data = GetIdentityDataString(desc, fam, templateValid);
            string[] toStore = new string[1];
            try
            {
                BinaryWriter bw = REXSerialization.CreateBinaryWriter();
                bw.Write(data);
                REXSerialization.SaveToString(ref toStore, bw);
                bw.Close();
            }
            catch
            {
                return;
            } 
            
            Parameter par = GetIdentityDataParameter(el);
            if (par != null && !par.IsReadOnly)
                par.Set(toStore[0]);
        }

        /// <summary>
        /// Same encoding as SetIdentityData, but stored in extensible storage; a serialization
        /// failure returns before the element is touched.
        /// </summary>
        protected void SetIdentityDataToEntity(Element el, REXFamilyType fam, REXDBParams desc, bool templateValid)
        {
            string data = GetIdentityDataString(desc, fam, templateValid);
            string[] toStore = new string[1];
            try
            {
                BinaryWriter bw = REXSerialization.CreateBinaryWriter();
                bw.Write(data);
                REXSerialization.SaveToString(ref toStore, bw);
                bw.Close();
            }
            catch
            {
                return;
            }
            SetIdentityDataToEntity(el, toStore[0]);
        }

        /// <summary>
        /// Creates the schema on first use and replaces the element's entity of this schema with
        /// one holding the new string.
        /// </summary>
        protected virtual void SetIdentityDataToEntity(Element element, string data)
        {
            Entity entity = new Entity(GetCGSchema(true));
            entity.Set<string>("Identity", data);
            element.SetEntity(entity);
        }

        /// <summary>
        /// Fixed-GUID schema with a single string field "Identity". Readers pass false and get null
        /// before anything was written; writers pass true so it is built on demand.
        /// </summary>
        protected Schema GetCGSchema(bool createIfNull)
        {
            Guid schemaGuid = new Guid("4C817959-0028-4A83-B3E7-CD1E832A459A");
            Schema schema = Schema.Lookup(schemaGuid);
            if (schema == null && createIfNull)
            {
                SchemaBuilder builder = new SchemaBuilder(schemaGuid);
                builder.AddSimpleField("Identity", typeof(string));
                builder.SetSchemaName("AREXContentGenerator");
                schema = builder.Finish();
            }
            return schema;
        }
        #endregion Identity Data

        /// <summary>
        /// Copies every parameter that has a definition and integer, double or string storage,
        /// keyed by definition name; other storage types are skipped. Doubles come from AsDouble,
        /// so they are in Revit internal units.
        /// </summary>
        protected void FillDBDesc(Element el, REXDBParams desc)
        {
            foreach (Parameter param in el.Parameters)
            {
                if (param.Definition == null)
                    continue;
                switch (param.StorageType)
                {
                    case StorageType.Integer:
                        desc.SetParam(param.Definition.Name, param.AsInteger());
                        break;
                    case StorageType.Double:
                        desc.SetParam(param.Definition.Name, param.AsDouble());
                        break;
                    case StorageType.String:
                        desc.SetParam(param.Definition.Name, param.AsString());
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Like FillDBDesc but restricted to names in filter; a null filter copies everything, and
        /// a new set is always returned.
        /// </summary>
        protected REXDBParams GetDBDesc(Element el, List<string> filter)
        {
            REXDBParams dbpar = null;

            dbpar = new REXDBParams();

            foreach (Parameter param in el.Parameters)
            {
                if (filter == null || filter.Contains(param.Definition.Name))
                {
                    switch (param.StorageType)
                    {
                        case StorageType.Integer:
                            dbpar.SetParam(param.Definition.Name, param.AsInteger());
                            break;
                        case StorageType.Double:
                            dbpar.SetParam(param.Definition.Name, param.AsDouble());
                            break;
                        case StorageType.String:
                            dbpar.SetParam(param.Definition.Name, param.AsString());
                            break;
                        default:
                            break;
                    }

                }
            }
            return dbpar;
        }

        /// <summary>
        /// Settings key for this factory's category, used in every field-definition lookup.
        /// </summary>
        public virtual string GetSubCategory()
        {
            return _Settings.GetCategory(GetCategory());
        }

        /// <summary>
        /// Writes by the field's display name through REXGeometryRvt.SetParameter and returns its
        /// result. A NaN double is refused with false, as is any type other than double, integer or
        /// string.
        /// </summary>
        protected bool SetParam2Elem(Element el, DTableDataObject data)
        {
            FieldParams fp = _Settings.GetParamsForField(data.column, GetSubCategory());
            switch (data.typ)
            {
                case EnumDataTypes.eDbl:
                    double value = data.GetDouble();
                    if (Double.IsNaN(value))
                        return false;
                    return REXGeometryRvt.SetParameter(el, fp.display, value);
                case EnumDataTypes.eInt:
                    return REXGeometryRvt.SetParameter(el, fp.display, data.GetInt());
                case EnumDataTypes.eString:
                    return REXGeometryRvt.SetParameter(el, fp.display, data.GetString());
                default:
                    return false;
            }
        }

        /// <summary>
        /// Binds the project parameter set (element false).
        /// </summary>
        protected void BindParameter2Project()
        {
            BindParameters(false);
        }

        /// <summary>
        /// Binds the element parameter set (element true).
        /// </summary>
        protected void BindParameter2Element()
        {
            BindParameters(true);
        }

        /// <summary>
        /// Returns early when already bound. A missing parameter file returns without setting
        /// binded, so a later call retries. Once the file is found, binded is set before binding
        /// runs, so the attempt is not repeated even if it fails.
        /// </summary>
        protected void BindParameters(bool element)
        {
            if (binded)
                return;

            string path = _Settings.GetParamFile(GetCategory(), true);
            if (!File.Exists(path))
                return;

            binded = true;

            BindParameters(GetCategories4Binding(element), GetParameters4Binding(element), path);
        }

        /// <summary>
        /// Temporarily points the application at the given shared parameter file and reads group
        /// "Extensions.Content.2010". One instance binding is built over the listed categories that
        /// exist in the project. Each listed definition not yet bound is inserted, and on the
        /// normal path the previous file name is restored. Changing ParameterBindings needs an open
        /// project transaction.
        /// </summary>
        protected bool BindParameters(List<BuiltInCategory> bicList, List<string> paramList, string path)
        {
            if (!File.Exists(path))
                return false;

            string def = _Settings.RevitDocument.Application.SharedParametersFilename;
            Application application = _Settings.RevitDocument.Application;

            _Settings.RevitDocument.Application.SharedParametersFilename = path;

            DefinitionFile myDefinitionFile = application.OpenSharedParameterFile();
            DefinitionGroup myDefinitionGroup = myDefinitionFile.Groups["Extensions.Content.2010"];

            CategorySet myCategories = application.Create.NewCategorySet();

            foreach (BuiltInCategory bic in bicList)
            {
                Category category = _Settings.RevitDocument.Settings.Categories[bic];
                if (category != null)
                    myCategories.Insert(category);
            }

            // Create an instance of InstanceBinding
            InstanceBinding MyIB = application.Create.NewInstanceBinding(myCategories);

            // Get the BingdingMap of current Document. 
            foreach (string tx in paramList)
            {
                Definition myDefinition = myDefinitionGroup.Definitions[tx];
                if (!_Settings.RevitDocument.ParameterBindings.Contains(myDefinition))
                {
                    _Settings.RevitDocument.ParameterBindings.Insert(myDefinition, MyIB);
                }
            }
            _Settings.RevitDocument.Application.SharedParametersFilename = def;
            return true;
        }

        #region Various functions

        /// <summary>
        /// Works only with an open family document and a visible field definition. An existing
        /// family parameter with the field's display name is removed and re-added as a type
        /// parameter (isInstance false). The group comes from GetParameterGroup and the type from
        /// GetParameterType, so values tied to the old parameter do not carry over.
        /// </summary>
        protected bool AddParameter(DTableDataObject data)
        {
            if (FamilyDocument != null)
            {
                FieldParams fp = _Settings.GetParamsForField(data.column, GetSubCategory());
                if (fp != null && fp.visible)
                {
                    FamilyParameter param = FamilyDocument.FamilyManager.get_Parameter(fp.display);
                    BuiltInParameterGroup ipg = GetParameterGroup(data.column);
                    ParameterType type = GetParameterType(data, fp);
                    if (param != null)
                        FamilyDocument.FamilyManager.RemoveParameter(param);
                    param = FamilyDocument.FamilyManager.AddParameter(fp.display, ipg, type, false);
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a family parameter for each entry of desc in turn.
        /// </summary>
        protected void AddParameters(REXDBParams desc)
        {
            foreach (DTableDataObject data in desc.ParamsCollection.DataList)
            {
                AddParameter(data);
            }
        }

        /// <summary>
        /// Integers map to Integer, doubles to the GetDblParameterType hook, everything else to
        /// Text.
        /// </summary>
        protected ParameterType GetParameterType(DTableDataObject data)
        {
            switch (data.typ)
            {
                case EnumDataTypes.eInt:
                    return ParameterType.Integer;
                case EnumDataTypes.eDbl:
                    return GetDblParameterType(data.column);
                default:
                    return ParameterType.Text;
            }
        }

        /// <summary>
        /// Like the one-argument form, but doubles are typed from the field's unit with Number as
        /// fallback.
        /// </summary>
        protected ParameterType GetParameterType(DTableDataObject data, FieldParams fp)
        {
            switch (data.typ)
            {
                case EnumDataTypes.eInt:
                    return ParameterType.Integer;
                case EnumDataTypes.eDbl:
                    return GetParameterType(fp, ParameterType.Number);
                default:
                    return ParameterType.Text;
            }
        }

        /// <summary>
        /// Unit names map to Revit parameter types; several length-like units all become Length,
        /// and any unknown unit returns defaultParam.
        /// </summary>
        protected ParameterType GetParameterType(FieldParams fp, ParameterType defaultParam)
        {
            switch (fp.unitName)
            {
                case "UC_Length":
                case "UC_SectionDim":
                case "UC_StructureDim":
                case "UC_SectionChar":
                case "UC_SectionDiam":
                case "UC_Displacement":
                case "UC_SecDimDistLen":
                case "UC_DispDistLen":
                case "UC_AngleLen":
                case "UC_ConnectionDim":
                case "UC_CoverChar":
                case "UC_Spacing":
                    return ParameterType.Length;
                case "UC_Angle":
                    return ParameterType.Angle;
                case "UC_Surface":
                    return ParameterType.Area;
                case "UC_Volume":
                    return ParameterType.Volume;
                case "UC_Force":
                    return ParameterType.Force;
                case "UC_ForceDistLen":
                    return ParameterType.LinearForce;
                case "UC_ForceDistSurf":
                    return ParameterType.AreaForce;
                case "UC_Moment":
                    return ParameterType.Moment;
                case "UC_Percent":
                case "UC_Coefficient":
                case "UC_Number":
                    return ParameterType.Number;
                case "UC_MomentOfInertia":
                    return ParameterType.MomentOfInertia;
                case "UC_SectionArea":
                    return ParameterType.Area;
                case "UC_MassDistLen":
                    return ParameterType.MassPerUnitLength;
                default:
                    return defaultParam;
            }
        }

        /// <summary>
        /// Reference of the first extrusion face lying entirely in the plane at lev; null when none
        /// does.
        /// </summary>
        protected Reference GetReferenceExtrusion(Extrusion ex, ECoords coords, double lev)
        {
            Face f = GetFaceOfLevel(lev, ex, coords);
            if (f != null)
                return f.Reference;
            return null;
        }


        /// <summary>
        /// Unit normal of the chosen coordinate plane; XYZ and unknown values have no single plane
        /// and give null.
        /// </summary>
        protected XYZ GetNormal(ECoords coords)
        {
            switch (coords)
            {
                case ECoords.XY:
                    return new XYZ(0, 0, 1);
                case ECoords.XZ:
                    return new XYZ(0, 1, 0);
                case ECoords.YZ:
                    return new XYZ(1, 0, 0);
                case ECoords.XYZ:
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Compares only the coordinate across the plane with lev, within EpsilonLength: Z for XY,
        /// Y for XZ, X for YZ. For example, in XZ a point with Y equal to lev is on the level
        /// whatever its X and Z. XYZ and unknown values are never on a level.
        /// </summary>
        protected bool IsPointOnLevel(double lev, ECoords coords, XYZ pt)
        {
            switch (coords)
            {
                case ECoords.XY:
                    if (Math.Abs(pt.Z - lev) < REXGeometry.EpsilonLength)
                        return true;
                    else
                        return false;
                case ECoords.XZ:
                    if (Math.Abs(pt.Y - lev) < REXGeometry.EpsilonLength)
                        return true;
                    else
                        return false;
                case ECoords.YZ:
                    if (Math.Abs(pt.X - lev) < REXGeometry.EpsilonLength)
                        return true;
                    else
                        return false;
                case ECoords.XYZ:
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The face's origin must lie on the level and its normal must be parallel or antiparallel
        /// to the plane normal.
        /// </summary>
        protected bool IsPlanarFaceOnLevel(PlanarFace ed, double lev, ECoords coords)
        {
            if (!IsPointOnLevel(lev, coords, ed.Origin))
                return false;
            double angle = REXGeometryRvt.DotProduct(GetNormal(coords), ed.FaceNormal);
            if (Math.Abs(Math.Abs(angle) - 1) < REXGeometry.EpsilonLength) //okolo 1 gdy kat miedzy wektorami jest f. bliski 0 lub pi radianow
                return true;
            return false;
        }

        /// <summary>
        /// Tessellates the edge and requires every point on the level; a two-point edge whose
        /// points coincide is rejected as degenerate.
        /// </summary>
        protected bool IsEdgeOnLevel(Edge ed, double lev, ECoords coords)
        {
            XYZArray arr = new XYZArray(ed.Tessellate());
            if (arr.Size == 2 && REXGeometryRvt.PointsAreAlmostEqual(arr[0], arr[1]))
            { return false; }
            foreach (XYZ pt in arr)
            {
                if (!IsPointOnLevel(lev, coords, pt))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Geometry is requested at medium detail with references computed, so the returned face
        /// carries a Reference for GetReferenceExtrusion. Solids are checked in order and the first
        /// matching face wins.
        /// </summary>
        protected Face GetFaceOfLevel(double lev, Extrusion ex, ECoords coords)
        {
            Options opt = _Settings.RevitDocument.Application.Create.NewGeometryOptions();
            opt.DetailLevel = ViewDetailLevel.Medium;
            opt.ComputeReferences = true;
            foreach (GeometryObject obj in ex.get_Geometry(opt))
            {
                Solid sol = obj as Solid;
                if (sol != null)
                {
                    Face f = GetFaceOfLevel(lev, sol, coords);
                    if (f != null)
                        return f;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search over ready geometry; whether faces have references depends on how the caller
        /// obtained gel.
        /// </summary>
        protected Face GetFaceOfLevel(double lev, GeometryElement gel, ECoords coords)
        {
            foreach (GeometryObject obj in gel)
            {
                Solid sol = obj as Solid;
                if (sol == null)
                    continue;
                Face f = GetFaceOfLevel(lev, sol, coords);
                if (f != null)
                    return f;

            }
            return null;
        }

        /// <summary>
        /// A face qualifies when every vertex of its triangulation is on the level, and the first
        /// such face is returned. A triangulation with no vertices never qualifies because the flag
        /// starts false.
        /// </summary>
        protected Face GetFaceOfLevel(double lev, Solid sol, ECoords coords)
        {
            Face retFace = null;
            foreach (Face f in sol.Faces)
            {

                XYZArray arr = new XYZArray(f.Triangulate().Vertices);
                retFace = f;
                bool allPointOnLevel = false;
                foreach (XYZ pt in arr)
                {
                    allPointOnLevel = true;
                    if (!IsPointOnLevel(lev, coords, pt))
                    {
                        allPointOnLevel = false;
                        break;

                    }
                }
                if (!allPointOnLevel)
                    retFace = null;
                else return retFace;
            }
            return null;
        }

        /// <summary>
        /// Searches each solid in turn for the first face matching the point list.
        /// </summary>
        protected Face GetFaceOfPoint(List<XYZ> PtList, GeometryElement gel)
        {
            foreach (GeometryObject obj in gel)
            {
                Solid sol = obj as Solid;
                if (sol == null)
                    continue;
                Face rf = GetFaceOfPoint(PtList, sol);
                if (rf != null)
                    return rf;
            }
            return null;
        }

        /// <summary>
        /// A face matches when its triangulation has exactly as many vertices as PtList and each
        /// listed point is almost equal to some vertex. Each listed point is checked on its own,
        /// and an empty list never matches. For example, a rectangle triangulated to its 4 corners
        /// matches a list of those 4 corners; a face with 5 vertices is skipped.
        /// </summary>
        protected Face GetFaceOfPoint(List<XYZ> PtList, Solid sol)
        {
            Face retFace = null;
            foreach (Face f in sol.Faces)
            {

                XYZArray arr = new XYZArray(f.Triangulate().Vertices);
                if (arr.Size == PtList.Count)
                {
                    foreach (XYZ pt1 in PtList)
                    {
                        bool found = false;
                        foreach (XYZ pt2 in arr)
                        {
                            if (REXGeometryRvt.PointsAreAlmostEqual(pt1, pt2))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (found == false)
                        {
                            retFace = null;
                            break;
                        }
                        else
                            retFace = f;
                    }
                    if (retFace != null)
                        return retFace;
                }
            }
            return null;
        }
        /// <summary>
        /// / method opening new revit family document
        /// </summary>
        /// <param name="path"></param>
        protected void OpenFamilyDocument(string path)
        {
            // The project document is reread here so it is current while a family document is
            // open.
            ActiveDocument = _Settings.RevitDocument;
            FamilyDocument = _Settings.RevitDocument.Application.OpenDocumentFile(path);

            // Named with a fresh GUID and started at once, so every family edit until
            // CloseFamilyDocument goes into this transaction; the two calls must be paired.
            string name = Guid.NewGuid().ToString();
            FamilyDocumentTransaction = new Transaction(FamilyDocument, name);
            FamilyDocumentTransaction.Start();
        }


        /// <summary>
        /// close family document
        /// </summary>
        /// <param name="path"></param>
        protected void CloseFamilyDocument(string path)
        {
            // Runs only when a family document and its transaction exist. The commit comes before
            // SaveAs, and Close(false) does not save again. With an empty path the committed
            // changes are never written to disk. The fields are cleared afterwards, so the family
            // helpers see no open document.
            if (FamilyDocument != null && FamilyDocumentTransaction != null)
            {
                FamilyDocumentTransaction.Commit();
                if (path != "")
                    FamilyDocument.SaveAs(path);
                FamilyDocument.Close(false);
                FamilyDocument = null;
                FamilyDocumentTransaction = null;
            }
        }

        /// <summary>
        /// Turns each contour of the compound into one Revit CurveArray: lines via
        /// Line.CreateBound, arcs through start, end and middle points, circles as full ellipses
        /// with equal radii. Points are mapped for coords and translated by trans. Each line's and
        /// arc's Start and each circle's Center are appended to point_list for GetReferencePlanes.
        /// Non-empty arrays are stored in the contour's Tag for the extrusion and sweep helpers;
        /// empty ones are left out of the result.
        /// </summary>
        protected CurveArrArray GetCurveArray(Contour_Compound2D cont_desc, ECoords coords, XYZ trans, List<REXxyz> point_list)
        {
            CurveArrArray curveArrArray = new CurveArrArray();

            foreach (ContourCont cont in cont_desc.Shape)
            {
                CurveArray curveArray = new CurveArray();
                ContourCont compound_ref = cont as ContourCont;

                if (compound_ref != null)
                {
                    foreach (ContourElem element in compound_ref.ElemList)
                    {
                        EContElemType ty = element.ElemType;

                        switch (ty)
                        {
                            case EContElemType.arc:
                                ContourArc arc = element as ContourArc;
                                if (arc != null)
                                {
                                    REXxyz s = arc.GetStart(coords);
                                    REXxyz f = arc.GetEnd(coords);
                                    REXxyz m = arc.GetMiddlePoint(coords);
                                    // The points are already taken for coords, so converting with
                                    // ECoords.XYZ only adds trans and keeps z.
                                    XYZ s1 = GetXYZ(s, ECoords.XYZ, trans);
                                    XYZ f1 = GetXYZ(f, ECoords.XYZ, trans);
                                    XYZ m1 = GetXYZ(m, ECoords.XYZ, trans);
                                    // The untransformed Start is recorded, not the translated
                                    // point.
                                    point_list.Add(arc.Start);
                                    Autodesk.Revit.DB.Arc r_arc = Autodesk.Revit.DB.Arc.Create(s1, f1, m1);
                                    curveArray.Append(r_arc);
                                }
                                break;
                            case EContElemType.line:
                                {
                                    ContourLine line = element as ContourLine;
                                    if (line != null)
                                    {
                                        REXxyz s = line.GetStart(coords);
                                        REXxyz f = line.GetEnd(coords);
                                        XYZ s1 = GetXYZ(s, ECoords.XYZ, trans);
                                        XYZ f1 = GetXYZ(f, ECoords.XYZ, trans);
                                        point_list.Add(line.Start);
                                        Line r_line = Line.CreateBound(s1, f1);
                                        curveArray.Append(r_line);
                                    }
                                    break;
                                }
                            case EContElemType.circle:
                                {

                                    ContourCircle circle = element as ContourCircle;
                                    if (circle != null)
                                    {
                                        REXxyz s = circle.GetStart(coords);
                                        point_list.Add(circle.Center);
                                        // Angles 0 to 2π with both radii R give a full circle. The
                                        // axes are unit X and Y mapped into the plane without
                                        // translation: for XZ, (1,0,0) and (0,0,1); for YZ,
                                        // (0,1,0) and (0,0,1).
                                        Curve c = Autodesk.Revit.DB.Ellipse.CreateCurve(
                                            GetXYZ(s, ECoords.XYZ, trans),
                                            circle.R, circle.R,
                                            GetXYZ(new REXxyz(1.0, 0.0, 0.0), coords, new XYZ()),
                                            GetXYZ(new REXxyz(0.0, 1.0, 0.0), coords, new XYZ()),
                                            0, 2 * Math.PI);
                                        curveArray.Append(c);
                                    }
                                    break;
                                }
                        }
                    }
                }
                if (curveArray.Size > 0)
                {
                    compound_ref.Tag = curveArray;
                    curveArrArray.Append(curveArray);
                }
            }
            return curveArrArray;
        }

        /// <summary>
        /// Collects distinct x values (vertical planes) and y values (horizontal planes), merging
        /// values closer than eps, and writes the 2D bounding box into min and max. Example: points
        /// (0,0), (2,0), (2,1) give vertical {0,2}, horizontal {0,1}, min (0,0) and max (2,1). An
        /// empty list gives 0 for all four bounds; z is not touched.
        /// </summary>
        protected void GetReferencePlanes(List<REXxyz> pt_list, List<double> horizontal, List<double> vertical, REXxyz min, REXxyz max)
        {
            // Flags whether the bounds have been seeded from a first point yet.
            bool first = false;
            horizontal.Clear();
            vertical.Clear();
            double max_x = 0;
            double max_y = 0;
            double min_x = 0;
            double min_y = 0;
            foreach (REXxyz pt in pt_list)
            {
                if (!DoesListContains(pt.x, vertical))
                    vertical.Add(pt.x);
                if (!DoesListContains(pt.y, horizontal))
                    horizontal.Add(pt.y);
                if (!first)
                {
                    max_x = pt.x;
                    max_y = pt.y;
                    min_x = pt.x;
                    min_y = pt.y;
                    first = true;
                }
                else
                {
                    if (pt.x > max_x)
                        max_x = pt.x;
                    if (pt.y > max_y)
                        max_y = pt.y;

                    if (pt.x < min_x)
                        min_x = pt.x;
                    if (pt.y < min_y)
                        min_y = pt.y;
                }
            }
            min.x = min_x;
            min.y = min_y;
            max.x = max_x;
            max.y = max_y;
        }

        /// <summary>
        /// Draws one reference plane per horizontal value across the full width, extended by dx on
        /// each side, and one per vertical value across the height, extended by dy. Example: min.x
        /// 0, max.x 2, dx 0.5, h 1 gives a plane from (-0.5,1) to (2.5,1) before mapping. The
        /// points are mapped into the family plane and translated; this needs the family document
        /// and its transaction.
        /// </summary>
        protected void DrawReferenceLevels(List<double> horizontal, List<double> vertical,
            REXxyz min, REXxyz max, View v, ECoords coords, double dx, double dy, XYZ cutVec, XYZ transVec)
        {
            foreach (double h in horizontal)
            {
                REXxyz p1 = new REXxyz(min.x - dx, h);
                REXxyz p2 = new REXxyz(max.x + dx, h);

                XYZ x1 = GetXYZ(p1, coords, transVec);
                XYZ x2 = GetXYZ(p2, coords, transVec);

                FamilyDocument.FamilyCreate.NewReferencePlane(x1, x2, cutVec, v);

            }

            foreach (double h in vertical)
            {
                REXxyz p1 = new REXxyz(h, min.y - dy);
                REXxyz p2 = new REXxyz(h, max.y + dy);

                XYZ x1 = GetXYZ(p1, coords, transVec);
                XYZ x2 = GetXYZ(p2, coords, transVec);

                FamilyDocument.FamilyCreate.NewReferencePlane(x1, x2, cutVec, v);
            }
        }

        /// <summary>
        /// First material-typed parameter of the element; null for a null element or when there is
        /// none.
        /// </summary>
        protected Parameter GetMaterialParam(Element el)
        {
            if (el == null)
                return null;

            foreach (Parameter param in el.Parameters)
            {
                if (param.Definition.ParameterType == ParameterType.Material)
                    return param;
            }
            return null;
        }

        /// <summary>
        /// Matches a family parameter by both material type and exact name.
        /// </summary>
        protected FamilyParameter GetMaterialTypeParam(string matType)
        {
            foreach (FamilyParameter fparam in FamilyDocument.FamilyManager.Parameters)
            {
                if ((fparam.Definition.ParameterType == ParameterType.Material) && fparam.Definition.Name == matType)
                    return fparam;
            }
            return null;
        }

        /// <summary>
        /// Adds an instance-level material parameter in the general group.
        /// </summary>
        protected FamilyParameter AddMaterialTypeParam(string matType)
        {
            return FamilyDocument.FamilyManager.AddParameter(matType, BuiltInParameterGroup.PG_GENERAL, ParameterType.Material, true);
        }

        /// <summary>
        /// Acts only when the element has a material parameter. Any family parameter named
        /// "Material" is removed first. Then the matType parameter is found or, when matType is not
        /// null, created, and associated with the element's material parameter. If matType is
        /// "Material" it is therefore recreated fresh. Association errors are swallowed.
        /// </summary>
        protected void SetMaterial2Element(Element el, string matType)
        {
            Parameter parMat = GetMaterialParam(el);
            if (parMat != null)
            {
                FamilyParameter fp = GetMaterialTypeParam("Material");
                if (fp != null)
                    FamilyDocument.FamilyManager.RemoveParameter(fp);

                FamilyParameter fp1 = GetMaterialTypeParam(matType);
                if ((fp1 == null) && (matType != null))
                    fp1 = AddMaterialTypeParam(matType);
                if (fp1 != null)
                {
                    try
                    {
                        FamilyDocument.FamilyManager.AssociateElementParameterToFamilyParameter(parMat, fp1);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Draw an extrusion from a contour.
        /// </summary>
        /// <param name="cont">Contour</param>
        /// <param name="sketchPlane">Extrusion plane</param>
        protected Extrusion DrawExtrusionFromContour(ContourCont cont, bool isSolid, SketchPlane sketchPlane, double end)
        {


            // Needs the CurveArray that GetCurveArray left in Tag. On success Tag is replaced by
            // the extrusion, so a second call on the same contour returns null.
            CurveArray arr = cont.Tag as CurveArray;
            // Holes, and everything when isSolid is false, become voids because NewExtrusion gets
            // the negation.
            bool extVal = cont.Hole || !isSolid;
            if (arr != null)
            {
                CurveArrArray xArr = new CurveArrArray();
                xArr.Append(arr);
                Extrusion ext = FamilyDocument.FamilyCreate.NewExtrusion(!extVal, xArr, sketchPlane, end);
                cont.Tag = ext;
                return ext;
            }
            return null;
        }

        /// <summary>
        /// Same Tag contract and solid/void choice as the extrusion helper, with the profile placed
        /// at the start of the path.
        /// </summary>
        protected Sweep DrawSweepFromContour(ContourCont cont, bool isSolid, CurveArray path, SketchPlane sketchPlane)
        {


            CurveArray arr = cont.Tag as CurveArray;
            if (arr != null)
            {
                CurveArrArray xArr = new CurveArrArray();
                xArr.Append(arr);
                CurveLoopsProfile profile = _Settings.RevitDocument.Application.Create.NewCurveLoopsProfile(xArr);
                bool extVal = cont.Hole || !isSolid;
                Sweep swe = FamilyDocument.FamilyCreate.NewSweep(!extVal, path, sketchPlane, profile, 0, ProfilePlaneLocation.Start);
                cont.Tag = swe;
                return swe;
            }
            return null;
        }

        /// <summary>
        /// Combines only when both objects are combinable elements; otherwise nothing happens.
        /// </summary>
        protected void CombineElements(object host, object extrusion)
        {
            if (host is CombinableElement && extrusion is CombinableElement)
            {
                CombinableElementArray cea = new CombinableElementArray();
                cea.Append(host as CombinableElement);
                cea.Append(extrusion as CombinableElement);
                FamilyDocument.CombineElements(cea);
            }
        }

        /// <summary>
        /// Linear search with tolerance eps, so values differing by less than eps count as one
        /// plane.
        /// </summary>
        private bool DoesListContains(double val, List<double> val_list)
        {
            foreach (double h in val_list)
            {
                if (Math.Abs(val - h) < eps)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the three coordinates without any plane mapping or translation.
        /// </summary>
        private XYZ GetXYZ(REXxyz pt)
        {
            double x = pt.x;
            double y = pt.y;
            double z = pt.z;
            return new XYZ(x, y, z);
        }

        /// <summary>
        /// Places a 2D point in the chosen plane and then translates it: XY puts x,y on X,Y; XZ
        /// puts x on X and y on Z; YZ puts x on Y and y on Z. The remaining axis takes only the
        /// translation. Example: XZ point (2,3) with translation (0,1,0) becomes (2,1,3). Any other
        /// value uses all three coordinates.
        /// </summary>
        private XYZ GetXYZ(REXxyz pt, ECoords coords, XYZ transVec)
        {
            switch (coords)
            {
                case ECoords.XY:
                    return new XYZ(pt.x + transVec.X, pt.y + transVec.Y, transVec.Z);
                case ECoords.XZ:
                    return new XYZ(pt.x + transVec.X, 0 + transVec.Y, pt.y + transVec.Z);
                case ECoords.YZ:
                    return new XYZ(0 + transVec.X, pt.x + transVec.Y, pt.y + transVec.Z);
                default:
                    return new XYZ(pt.x + transVec.X, pt.y + transVec.Y, pt.z + transVec.Z);
            }
        }

        #endregion Various functions

        /// <summary>
        /// Structural columns map to COLUMN and structural framing to BEAM; any other category, or
        /// none, gives UNKNOWN.
        /// </summary>
        public EElementType GetCategoryOfElement(Element el)
        {
            if (el.Category != null)
            {
                BuiltInCategory bic = (BuiltInCategory)(el.Category.Id.IntegerValue);
                switch(bic)
                {
                    case BuiltInCategory.OST_StructuralColumns:
                        return EElementType.COLUMN;
                    case BuiltInCategory.OST_StructuralFraming:
                        return EElementType.BEAM;
                }
            }
            return EElementType.UNKNOWN;
        }
    }
}
