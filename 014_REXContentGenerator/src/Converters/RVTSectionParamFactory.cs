/*
 * Converts between parametric steel-section family descriptions and Revit family symbols.
 * RVTSectionParamFactory builds descriptions in two ways: from certified parameter records, or by
 * analysing the profile geometry of uncertified elements. When that analysis gives no known
 * section type, it maps a certified database section, supplied by the injected
 * RVTDBSectionFactory, onto the parametric form. To place a family, it first tries a template
 * family, then an existing matching symbol, and finally a family built from the section contour.
 * Recalculate moves dimensions, the angle and the characteristics between interface and base
 * units. The FieldParams attribute carries the per-field unit name and power that drive that
 * conversion.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using Autodesk.Revit.DB;

using REX.ContentGenerator.Families;
using REX.Common.Geometry;
using REX.ContentGenerator.Geometry;

namespace REX.ContentGenerator.Converters
{
    internal class RVTSectionParamFactory : RVTCommonSectionFactory
    {

        Common.Revit.Geometry.REXAnalyseElement _ElemAnalyzer;
        REXSectionAnalyzer _SectionAnalyzer;
        /// <summary>
        /// Database-section factory passed in by the constructor; only
        /// GetParamDescriptionBasedOnDBDescription uses it, to read a certified database family for
        /// an element.
        /// </summary>
        private RVTDBSectionFactory DBSectionFactory;

        /// <summary>
        /// Created on first use from the Revit document held in the settings, so no analyzer is
        /// built unless profiles are actually read through GetProfiles.
        /// </summary>
        private Common.Revit.Geometry.REXAnalyseElement ElementAnylyzer
        {
            get
            {
                if (_ElemAnalyzer == null)
                {
                    _ElemAnalyzer = new Common.Revit.Geometry.REXAnalyseElement(_Settings.RevitDocument);
                }
                return _ElemAnalyzer;
            }
        }

        /// <summary>
        /// Created on first use; the same instance serves both AnalyzeSection overloads and
        /// RepairShape in GetUnCertifiedDescription.
        /// </summary>
        private REXSectionAnalyzer SectionAnalyzer
        {
            get
            {
                if (_SectionAnalyzer == null)
                {
                    _SectionAnalyzer = new REXSectionAnalyzer();
                }
                return _SectionAnalyzer;
            }
        }

        public RVTSectionParamFactory(RvtConversionSettings Settings, CompositeLevel Families, RVTDBSectionFactory factoryDB)
            : base(Settings, Families)
        {
            DBSectionFactory = factoryDB;
        }

        /// <summary>
        /// Only REXFamilyType_ParamSection is supported; support then depends on whether the
        /// settings can resolve a family path for the element type, material, section type, taper
        /// and turned flag. The three resolved paths are discarded here.
        /// </summary>
        public override bool IsElementSupported(REXFamilyType fam, ECategoryType category)
        {
            REXFamilyType_ParamSection f = fam as REXFamilyType_ParamSection;
            if (f == null)
                return false;
            string fn, fnt, fmj;
            return _Settings.GetPath2SectParamRVTFamily(f.ElementType, f.Material, f.Parameters.SectionType, f.Parameters.Tapered,f.Parameters.IsTurned, out fn, out fnt, out fmj);
        }

        /// <summary>
        /// FindTemplateInProject checks this last when matching a template, so templates whose
        /// version_created is 1 or lower are skipped there.
        /// </summary>
        protected override bool VersionTemplateFit(REXFamilyType template)
        {
            if (template.version_created <= 1)
                return false;
            return true;
        }

        /// <summary>
        /// A certified family is registered whatever the element is; an uncertified one is
        /// registered only when the element is a FamilyInstance, so a bare uncertified FamilySymbol
        /// is left out.
        /// </summary>
        public override void AddFamily2ProjectDictionary(Autodesk.Revit.DB.Element el, Autodesk.Revit.DB.Element idElement, REXFamilyType fam)
        {
            if ((el is FamilyInstance) || fam.Certified)
            {
                base.AddFamily2ProjectDictionary(el, idElement, fam);
            }
        }

        /// <summary>
        /// Builds the name from the section-type and material descriptions. For example,
        /// descriptions "I" and "Steel" give "I(Steel)", and a tapered section gives "I(Steel)_T".
        /// Any other family type yields an empty string.
        /// </summary>
        protected override string GetTranslatedName(REXFamilyType obj)
        {
            REXFamilyType_ParamSection r = obj as REXFamilyType_ParamSection;
            if (r == null)
            {
                return "";
            }
            string ret = _Settings.GetDesc4ParamSection(r.Parameters.SectionType);
            ret += "(" + _Settings.GetDesc4Material(r.Material) + ")";
            if (r.Parameters.Tapered)
                ret += "_T";
            return ret;
        }


        protected override REXFamilyType CreateNewREXFamily()
        {
            return new REXFamilyType_ParamSection();
        }

        /// <summary>
        /// Only a record whose "signature" maps to SECTION_PARAM produces a description; any other
        /// record, or one with no signature, returns null.
        /// </summary>
        protected override REXDescription GetCertifiedDescription(REXDBParams source, Autodesk.Revit.DB.Element el)
        {
            object oSign = source.GetObject("signature");
            if (oSign != null && GeneralFunctions.GetDescType(Convert.ToInt32(oSign)) == ECategoryType.SECTION_PARAM)
            {
                REXSectionParamDescription desc = REXSectionParamDescription.GetParamSectionFromParamCertified(source);
                // With an UNKNOWN section type the shape has to come from a contour. It is taken
                // from the contour string stored in the record, or, when that string is missing or
                // empty, from the first profile read off the element.
                if (desc.SectionType == ESectionType.UNKNOWN)
                {
                    string cnt = source.GetString("REX.Content.Contour");
                    if (string.IsNullOrEmpty(cnt))
                    {
                        REXCompoundSectionProfile[] cps = GetProfiles(el);
                        if (cps != null)
                        {
                            if (cps.Length > 0)
                            {
                                desc.Contour = new Contour_Compound2D(cps[0]);
                            }
                        }
                    }
                    else
                    {
                        // A contour string that fails to load leaves Contour null instead of
                        // partly filled; the description is still returned.
                        try
                        {
                            desc.Contour = new Contour_Compound2D();
                            desc.Contour.LoadFromString(cnt);
                        }
                        catch
                        {
                            desc.Contour = null;
                        }
                    }
                }

                return desc;
            }
            return null;
        }

        /// <summary>
        /// Accepts a FamilyInstance, whose Symbol is analysed, or a FamilySymbol directly; any
        /// other element, or null, gives null.
        /// </summary>
        protected REXCompoundSectionProfile[] GetProfiles(Autodesk.Revit.DB.Element el)
        {
            FamilyInstance fi = el as FamilyInstance;
            FamilySymbol s = el as FamilySymbol;
            if (fi != null)
                s = fi.Symbol;
            if (s != null)
                return ElementAnylyzer.GetProfiles(s);
            return null;
        }

        /// <summary>
        /// Tries these steps in order: the two profiles analysed as a pair, if there are exactly
        /// two; then the first profile alone; then a description built from the repaired first
        /// profile with the element's material and category. If the result is still null or
        /// UNKNOWN, a mapped database description replaces it. A null element returns null.
        /// </summary>
        protected override REXDescription GetUnCertifiedDescription(Autodesk.Revit.DB.Element el)
        {
            if (el != null)
            {
                EMaterial m = GetMaterial(el);
                REXSectionParamDescription ret = null;
                REXCompoundSectionProfile[] cps = GetProfiles(el);
                if (cps != null)
                {
                    if (cps.Length == 2)
                    {
                        // A recognised pair result is returned at once; a null result falls
                        // through to single-profile analysis of cps[0].
                        ret = SectionAnalyzer.AnalyzeSection(cps[0], cps[1]);
                        if (ret != null)
                            return ret;
                    }
                }
                if (cps != null)
                {
                    if (cps.Length > 0)
                    {
                        ret = SectionAnalyzer.AnalyzeSection(cps[0]);
                        if (ret == null)
                        {
                            ret = new REXSectionParamDescription(SectionAnalyzer.RepairShape(cps[0]),m,GeneralFunctions.GetCategory(el.Category));
                        }
                    }
                }
                // This fallback also fires when the repaired-shape description has an UNKNOWN
                // type. In that case the database mapping wins, and if no mapping exists, the
                // UNKNOWN description is returned.
                if (ret == null || ret.SectionType == ESectionType.UNKNOWN)
                {
                    REXSectionParamDescription paramSection = GetParamDescriptionBasedOnDBDescription(el);
                    if (paramSection != null)
                    {
                        // With create_new false the mapped description is converted in place from
                        // base to interface units and returned itself.
                        Recalculate(paramSection, false, ECategoryType.SECTION_PARAM, false);
                        return paramSection;
                    }
                }
                return ret;
            }
            return null;
        }

        protected override Autodesk.Revit.DB.Element CreateElementInProject(REXFamilyType obj, Autodesk.Revit.DB.Element pattern)
        {
            REXFamilyType_ParamSection con = obj as REXFamilyType_ParamSection;
            Autodesk.Revit.DB.Element newElement = null;
            // Template creation is attempted only for a known section type; UNKNOWN goes straight
            // to the project lookup and then to contour building.
            if (con.Parameters.SectionType != ESectionType.UNKNOWN)
                newElement = CreateParamElInProjTemplateBased(con, pattern);
            if (newElement == null)
            {
                // Before falling back, FamilyName is cleared and TypeName is restored from
                // origTypeName. FindElementInProject therefore accepts any family name, and the
                // contour family takes the original type name. These changes stay on obj after the
                // call.
                obj.FamilyName = "";
                obj.TypeName = obj.origTypeName;
                newElement = FindElementInProject(obj);
                if (newElement == null)
                {
                    newElement = CreateParamElInProjContourBased(obj);
                }
            }
            if (newElement != null)
            {
                Autodesk.Revit.DB.FamilySymbol nes = newElement as Autodesk.Revit.DB.FamilySymbol;
                // The material category is applied only to a non-null result, and obj is then
                // flagged as updated.
                SetMaterialCategory2Element(nes, obj.Material);
                obj.updated = true;
            }
            return newElement;
        }

        /// <summary>
        /// Scans the two nested levels of the SECTION_PARAM composite for this element type. A
        /// symbol matches when section type, taper, turned flag, material, cleared type name and
        /// (unless ignored) language all agree with obj. When obj has a family name, the cleared
        /// family name must also equal the Revit family name. Returns null when the description is
        /// not a param description.
        /// </summary>
        protected override Autodesk.Revit.DB.Element FindElementInProject(REXFamilyType obj)
        {
            CompositeLevel col = GetLevel(obj.ElementType, ECategoryType.SECTION_PARAM);
            REXSectionParamDescription cfamPar = obj.Description as REXSectionParamDescription;
            Autodesk.Revit.DB.FamilySymbol projFam = null;
            if (cfamPar != null)
            {
                foreach (CompositeLevel subCol in col)
                {
                    foreach (CompositeLevel per in subCol)
                    {
                        RVTFamilyCompositeLevel<Autodesk.Revit.DB.FamilySymbol> fsl = per as RVTFamilyCompositeLevel<Autodesk.Revit.DB.FamilySymbol>;
                        if (fsl.FamilyRvtREX.FamilyREX.Description != null)
                        {
                            REXSectionParamDescription pf = fsl.FamilyRvtREX.FamilyREX.Description as REXSectionParamDescription;
                            if (pf != null)
                            {
                                if ((pf.SectionType == cfamPar.SectionType) &&
                                    pf.Tapered == cfamPar.Tapered &&
                                    pf.IsTurned == cfamPar.IsTurned &&
                                    (obj.FamilyName == "" || (obj.ClearedFamilyName == fsl.FamilyRvtREX.RvtElement.Family.Name)) &&
                                    (fsl.FamilyRvtREX.FamilyREX.Material == obj.Material) &&
                                    (_Settings.IgnoreFamilyNameLanguage || obj.lang == fsl.FamilyRvtREX.FamilyREX.lang) &&
                                    ( fsl.FamilyRvtREX.FamilyREX.ClearedName == obj.ClearedName ) )
                                {
                                    Autodesk.Revit.DB.FamilySymbol fs = fsl.FamilyRvtREX.RvtElement;
                                    projFam = fs;
                                    // On a match, obj takes over the matched family's language,
                                    // which matters when IgnoreFamilyNameLanguage let the
                                    // languages differ.
                                    obj.lang = fsl.FamilyRvtREX.FamilyREX.lang;
                                    // In update mode, the first time a family is matched its
                                    // parameters are rewritten from obj and its description is
                                    // replaced. The updated flag stops the parameters being
                                    // applied again on later lookups.
                                    if (_Settings.Update && !fsl.FamilyRvtREX.FamilyREX.updated)
                                    {
                                        REXDBParams fpf = cfamPar.GetDBParams(false, true);
                                        ApplyParams2CertifyFamily(projFam, fpf);
                                        fsl.FamilyRvtREX.FamilyREX.updated = true;
                                        fsl.FamilyRvtREX.FamilyREX.Description = cfamPar;
                                    }
                                    // break leaves only the inner loop, so later subCol groups are
                                    // still scanned and a later match replaces projFam.
                                    break;
                                }
                            }
                            else
                                throw new ExceptionContentGenerator(typeof(REXSectionParamDescription));
                        }
                    }
                }
            }
            return projFam;
        }

        /// <summary>
        /// Returns the first template-valid symbol whose family name matches (any name when obj's
        /// cleared family name is empty) and whose section type, material and taper match. The
        /// language must equal the global ConversionSettings.Language unless that check is ignored,
        /// and VersionTemplateFit must accept the template. Unlike FindElementInProject, the turned
        /// flag is not compared here.
        /// </summary>
        protected override Autodesk.Revit.DB.Element FindTemplateInProject(REXFamilyType obj)
        {
            REXFamilyType_ParamSection cfam = obj as REXFamilyType_ParamSection;
            if (cfam == null)
            {
                return null;
            }
            CompositeLevel col = GetLevel(obj.ElementType, ECategoryType.SECTION_PARAM);
            foreach (CompositeLevel subCol in col)
            {
                foreach (CompositeLevel per in subCol)
                {
                    RVTFamilyCompositeLevel<Autodesk.Revit.DB.FamilySymbol> fsl = per as RVTFamilyCompositeLevel<Autodesk.Revit.DB.FamilySymbol>;
                    if (fsl != null)
                    {
                        if (fsl.FamilyRvtREX.FamilyREX.templateValid && fsl.FamilyRvtREX.FamilyREX.Description != null)
                        {
                            REXSectionParamDescription pf = fsl.FamilyRvtREX.FamilyREX.Description as REXSectionParamDescription;
                            if (obj.ClearedFamilyName == "" || fsl.FamilyRvtREX.FamilyREX.ClearedFamilyName == obj.ClearedFamilyName)
                            {
                                if ((pf.SectionType == cfam.Parameters.SectionType) &&
                                    fsl.FamilyRvtREX.FamilyREX.Material == obj.Material &&
                                    (pf.Tapered == cfam.Parameters.Tapered)&&
                                    ( _Settings.IgnoreFamilyNameLanguage || ConversionSettings.Language == fsl.FamilyRvtREX.FamilyREX.lang) && 
                                    VersionTemplateFit(fsl.FamilyRvtREX.FamilyREX) )
                                    {
                                        return fsl.FamilyRvtREX.RvtElement;
                                    }
                            }
                        }
                    }
                }
            }
            return null;
        }

        protected override ECategoryType GetCategory()
        {
            return ECategoryType.SECTION_PARAM;
        }

        /// <summary>
        /// The length factor dim is the conversion of 1.0, so every dimension and contour length is
        /// scaled by the same factor; if one base unit equals 1000 interface units, dim is 1000.
        /// With create_new, a copy is converted and DBdesc stays as it was; otherwise res and sp
        /// are the same object and DBdesc changes in place.
        /// </summary>
        public override REXDescription Recalculate(REXDescription DBdesc, bool fromInterface, ECategoryType category, bool create_new)
        {
            REXSectionParamDescription sp = DBdesc as REXSectionParamDescription;
            REXSectionParamDescription res;
            if (create_new)
            {
                res = new REXSectionParamDescription(sp);
            }
            else
                res = DBdesc as REXSectionParamDescription;
            if (res != null)
            {
                Contour_Compound2D shape = null;
                double dim = 1.0;
                if (fromInterface)
                {
                    dim = _Settings.GetBaseFromInterface(1.0, 1.0, "UC_SectionDim");
                    // The angle is read from sp, which is the source object in both branches, and
                    // is converted with power 1 under the angle unit.
                    res.Angle = _Settings.GetBaseFromInterface(sp.Angle, 1, "UC_Angle");
                }
                else
                {
                    dim = _Settings.GetInterfaceFromBase(1.0, 1.0, "UC_SectionDim");
                    res.Angle = _Settings.GetInterfaceFromBase(sp.Angle, 1, "UC_Angle");
                }
                // The contour is scaled on a fresh copy and assigned at the end; when sp.Contour
                // is null, res.Contour ends up null.
                if (sp.Contour != null)
                {
                    shape = new Contour_Compound2D(sp.Contour);
                    shape.MultiplyLengthDim(dim);
                }
                res.Dimensions.RecalculateParameters(dim);
                RecalculateCharacteristics(fromInterface, res.Characteristics);
                // End dimensions and end characteristics exist only for tapered sections, so only
                // those are converted.
                if (res.Tapered)
                {
                    res.DimensionsEnd.RecalculateParameters(dim);
                    RecalculateCharacteristics(fromInterface, res.CharacteristicsEnd);
                }
                res.Contour = shape;
            }
            return res;
        }

        /// <summary>
        /// Walks the properties of the characteristics object. Each property with FieldParams
        /// settings for SECTION_PARAM is converted using that field's power and unitName;
        /// properties without settings are left unchanged. The value is cast to double, so every
        /// configured property must hold a double.
        /// </summary>
        private void RecalculateCharacteristics(bool fromInterface, REXSectionParamCharacteristics sp)
        {
            foreach (System.Reflection.PropertyInfo pi in sp)
            {
                FieldParams fld = this._Settings.GetParamsForField(pi.Name, ECategoryType.SECTION_PARAM);
                if (fld != null)
                {
                    double value = (double) pi.GetValue(sp,null);
                    int power = fld.power;
                    if (fromInterface)
                    {
                        value = _Settings.GetBaseFromInterface(value, power, fld.unitName);
                    }
                    else
                    {
                        value = _Settings.GetInterfaceFromBase(value, power, fld.unitName);
                    }
                    sp.SetValue(pi.Name, value);
                }
            }
        }

        protected override Autodesk.Revit.DB.ParameterType GetDblParameterType(string column_name)
        {
            // Only the "angle" and "GAMMA" columns are angle parameters; every other double column
            // is created as a length.
            if (column_name == "angle" || column_name == "GAMMA")
                return ParameterType.Angle;
            return ParameterType.Length;
        }

        /// <summary>
        /// Maps a certified database section onto a parametric one, mostly B to b, H to h, ES to
        /// flange thickness and EA to web thickness. Uncertified families and section types not
        /// listed return null.
        /// </summary>
        private REXSectionParamDescription GetParamDescriptionBasedOnDBDescription(Autodesk.Revit.DB.Element familyInstance)
        {
            REXFamilyType_DBSection dbFamily = DBSectionFactory.GetFamily(familyInstance, ECategoryType.SECTION_DB, true) as REXFamilyType_DBSection;
            if (dbFamily != null)
            {
                if (dbFamily.Certified)
                {
                    REXSectionParamDescription pfsd = new REXSectionParamDescription();
                    switch (dbFamily.Parameters.GetSectionType())
                    {
                        case EDBSectionType.ANGLE_EQ_LEG:
                        case EDBSectionType.ANGLE_UNEQ_LEG:
                        case EDBSectionType.ANGLE_EQ_LEG_MAIN:
                        case EDBSectionType.ANGLE_UNEQ_LEG_MAIN:
                            {
                                pfsd.SectionType = ESectionType.L;
                                // Angle legs keep the full height H, because no flange thickness
                                // is subtracted for this section type.
                                pfsd.Dimensions.b = dbFamily.Parameters.Dimensions.B;
                                pfsd.Dimensions.h = dbFamily.Parameters.Dimensions.H;
                                pfsd.Dimensions.tf = dbFamily.Parameters.Dimensions.ES;
                                pfsd.Dimensions.tw = dbFamily.Parameters.Dimensions.EA;
                                return pfsd;
                            }
                        case EDBSectionType.I_WIDE:
                        case EDBSectionType.I_WIDE_WELDED:
                        case EDBSectionType.I_PAR:
                        case EDBSectionType.I_NORM:
                            {
                                pfsd.SectionType = ESectionType.I;
                                pfsd.Dimensions.b = dbFamily.Parameters.Dimensions.B;
                                // The parametric height excludes both flanges; for example, H 300
                                // with ES 10.7 gives h = 300 − 2·10.7 = 278.6.
                                pfsd.Dimensions.h = dbFamily.Parameters.Dimensions.H - 2 * dbFamily.Parameters.Dimensions.ES;
                                pfsd.Dimensions.tf = dbFamily.Parameters.Dimensions.ES;
                                pfsd.Dimensions.tw = dbFamily.Parameters.Dimensions.EA;
                                return pfsd;
                            }
                        case EDBSectionType.I_ASYM:
                            {
                                // Each flange gets its own width and thickness, but h still
                                // subtracts twice ES, the first flange's thickness.
                                pfsd.SectionType = ESectionType.IASYM;
                                pfsd.Dimensions.b1 = dbFamily.Parameters.Dimensions.B;
                                pfsd.Dimensions.b2 = dbFamily.Parameters.Dimensions.B_2;
                                pfsd.Dimensions.h = dbFamily.Parameters.Dimensions.H - 2 * dbFamily.Parameters.Dimensions.ES;
                                pfsd.Dimensions.tf1 = dbFamily.Parameters.Dimensions.ES;
                                pfsd.Dimensions.tf2 = dbFamily.Parameters.Dimensions.ES_2;
                                pfsd.Dimensions.tw = dbFamily.Parameters.Dimensions.EA;
                                return pfsd;
                            }
                        case EDBSectionType.T_WIDE:
                        case EDBSectionType.T_PAR:
                        case EDBSectionType.T_NORM:
                            {
                                pfsd.SectionType = ESectionType.T;
                                pfsd.Dimensions.b = dbFamily.Parameters.Dimensions.B;
                                // A T section has a single flange, so ES is subtracted once; for
                                // example, H 100 with ES 8 gives h 92.
                                pfsd.Dimensions.h = dbFamily.Parameters.Dimensions.H - dbFamily.Parameters.Dimensions.ES;
                                pfsd.Dimensions.tf = dbFamily.Parameters.Dimensions.ES;
                                pfsd.Dimensions.tw = dbFamily.Parameters.Dimensions.EA;
                                return pfsd;
                            }
                        case EDBSectionType.C_PAR:
                        case EDBSectionType.C_NORM:
                        case EDBSectionType.C_COLD:
                            {
                                pfsd.SectionType = ESectionType.C;
                                pfsd.Dimensions.b = dbFamily.Parameters.Dimensions.B;
                                pfsd.Dimensions.h = dbFamily.Parameters.Dimensions.H - 2 * dbFamily.Parameters.Dimensions.ES;
                                pfsd.Dimensions.tf = dbFamily.Parameters.Dimensions.ES;
                                pfsd.Dimensions.tw = dbFamily.Parameters.Dimensions.EA;
                                return pfsd;
                            }
                        case EDBSectionType.HEX_PIPE:
                            {
                                // For the hexagonal pipe, H becomes the size d and EA the wall
                                // thickness t.
                                pfsd.SectionType = ESectionType.POLYG_HOLLOW;
                                pfsd.Dimensions.d = dbFamily.Parameters.Dimensions.H;
                                pfsd.Dimensions.t = dbFamily.Parameters.Dimensions.EA;
                                return pfsd;
                            }
                        case EDBSectionType.RECT_PIPE:
                        case EDBSectionType.RECT_PIPE_ROUND:
                            {
                                pfsd.SectionType = ESectionType.BOX1;
                                pfsd.Dimensions.b = dbFamily.Parameters.Dimensions.B;
                                pfsd.Dimensions.h = dbFamily.Parameters.Dimensions.H - 2 * dbFamily.Parameters.Dimensions.ES;
                                pfsd.Dimensions.tf = dbFamily.Parameters.Dimensions.ES;
                                pfsd.Dimensions.tw = dbFamily.Parameters.Dimensions.EA;
                                return pfsd;
                            }
                        case EDBSectionType.RECT:
                            {
                                pfsd.SectionType = ESectionType.RECT;
                                pfsd.Dimensions.b = dbFamily.Parameters.Dimensions.B;
                                pfsd.Dimensions.h = dbFamily.Parameters.Dimensions.H;
                                return pfsd;
                            }
                        case EDBSectionType.ROUND:
                            {
                                pfsd.SectionType = ESectionType.ROUND;
                                // Solid round and round pipe both take H as the diameter; only the
                                // pipe also gets the wall thickness EA.
                                pfsd.Dimensions.d = dbFamily.Parameters.Dimensions.H;
                                return pfsd;
                            }
                        case EDBSectionType.ROUND_PIPE:
                            {
                                pfsd.SectionType = ESectionType.TUBE;
                                pfsd.Dimensions.d = dbFamily.Parameters.Dimensions.H;
                                pfsd.Dimensions.t = dbFamily.Parameters.Dimensions.EA;
                                return pfsd;
                            }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Unpacks the section type (as an int), the taper flag and the turned flag for the base
        /// overload that locates or loads the template.
        /// </summary>
        protected FamilySymbol CreateElInProjTemplateBased(REXFamilyType_ParamSection obj, out bool newLoaded, Autodesk.Revit.DB.Element pattern)
        {
            newLoaded = false;
            bool isTapered = false;
            bool isTurned = false;
            int shapeType = (int)obj.Parameters.SectionType;
            isTapered = obj.Parameters.Tapered;
            isTurned = obj.Parameters.IsTurned;

            return CreateElInProjTemplateBased(obj, out newLoaded, isTapered, isTurned, shapeType, pattern);
        }

        /// <summary>
        /// Throws when the description is not a param description, and returns null when no
        /// template symbol is available. fpf supplies the parameter values and fsf the identity
        /// data.
        /// </summary>
        protected Autodesk.Revit.DB.Element CreateParamElInProjTemplateBased(REXFamilyType_ParamSection obj, Autodesk.Revit.DB.Element pattern)
        {
            bool newLoaded = false;
            REXSectionParamDescription fpdesc = obj.Description as REXSectionParamDescription;
            if (fpdesc == null)
            {
                throw new ExceptionContentGenerator(typeof(REXSectionParamDescription));
            }
            REXDBParams fpf = fpdesc.GetDBParams(false, true);
            REXDBParams fsf = fpdesc.GetDBParams(true, false);

            FamilySymbol fs = CreateElInProjTemplateBased(obj, out newLoaded, pattern);
            if (fs == null)
                return null;
            // Set once a template symbol is found, before the new type is created and filled.
            obj.templateValid = true;
            FamilySymbol fsNew;
            string typeName = VerifyCertifyTypeName(obj.TypeName, obj.FamilyName, obj.ElementType);
            // A freshly loaded template symbol is renamed and used directly. An existing one is
            // duplicated under the verified type name, so the template's own type keeps its name
            // and values.
            if (newLoaded)
            {
                fsNew = fs;
                fsNew.Name = typeName;
            }
            else
                fsNew = fs.Duplicate(typeName) as FamilySymbol;

            ApplyParams2CertifyFamily(fsNew, fpf);
            SetIdentityData(fsNew, obj, fsf, true);
            fs = fsNew;
            return fsNew;
        }

        /// <summary>
        /// Builds a new family from the section contour. Throws when the description is not a param
        /// description. An UNKNOWN section with no contour shapes returns null, since nothing could
        /// be drawn.
        /// </summary>
        protected Autodesk.Revit.DB.Element CreateParamElInProjContourBased(REXFamilyType obj)
        {
            REXFamilyType_ParamSection con = obj as REXFamilyType_ParamSection;

            REXSectionParamDescription fpdesc = obj.Description as REXSectionParamDescription;
            if (fpdesc == null)
            {
                throw new ExceptionContentGenerator(typeof(REXSectionParamDescription));
            }
            if (fpdesc.SectionType == ESectionType.UNKNOWN)
            {
                if (fpdesc.Contour == null || fpdesc.Contour.Shape.Count < 1)
                {
                    return null;
                }
            }

            REXDBParams fpf = fpdesc.GetDBParams(false, true);
            REXDBParams fsf = fpdesc.GetDBParams(true, false);

            string typeName = obj.TypeName;
            // Slashes and backslashes become dots before the name is used; for example, "HEA
            // 200/S" becomes "HEA 200.S".
            typeName = typeName.Replace("\\", ".");
            typeName = typeName.Replace("/", ".");

            Contour_Compound2D shape = null;
            // The contour is generated from the description, and the last argument below tells the
            // builder whether the section type is UNKNOWN.
            shape = new Contour_Section(fpdesc, true);
            string fn = SetFamilyName(con, typeName, false);
            // An empty family name from SetFamilyName aborts creation with null.
            if (fn == "")
                return null;
            FamilySymbol nfs = CreateElInProjContourBased(shape, fpf, obj.ElementType, obj.Material, fn, typeName, fpdesc.SectionType==ESectionType.UNKNOWN);
            if (nfs == null)
                return null;
            ApplyParams2CertifyFamily(nfs, fpf);
            SetIdentityData(nfs, obj, fsf, false);
            return nfs;
        }
    }

    /// <summary>
    /// Per-field metadata attribute; RecalculateCharacteristics reads its power and unitName from
    /// the settings to convert characteristic values.
    /// </summary>
    public class FieldParams : Attribute
    {
        public string name { get; set; }
        public string unitName { get; set; }
        public int power { get; set; }
        public bool visible { get; set; }
        public string display { get; set; }
        internal string defaultString { get; set; }
        internal Dictionary<string, string> defaultStrings { get; set; }
        public bool identity { get; set; }
        public string database { get; set; }
        public bool template { get; set; }

        /// <summary>
        /// identity and template start false, database is left null and defaultStrings starts
        /// empty.
        /// </summary>
        public FieldParams(string name, string unit_name, int pow, bool vis, string dis, string def)
        {
            this.name = name;
            this.unitName = unit_name;
            this.power = pow;
            this.visible = vis;
            this.display = dis;
            this.defaultString = def;
            this.defaultStrings = new Dictionary<string, string>();
            this.identity = false;
            this.template = false;
        }

        public object GetDefaultValue()
        {
            return GeneralFunctions.Convert2ProperValue(unitName, defaultString);
        }

        /// <summary>
        /// A key not in defaultStrings falls back to converting an empty string with the field's
        /// unit name.
        /// </summary>
        public object GetDefaultValue(string key)
        {
            string ds = "";
            if (defaultStrings.ContainsKey(key))
                ds = defaultStrings[key];
            return GeneralFunctions.Convert2ProperValue(unitName, ds);
        }
    }

}
