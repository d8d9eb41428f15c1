/*
 * Converts DB-section family types between REX descriptions and Revit project elements, covering
 * naming, classification, lookup, creation and unit recalculation. CreateElementInProject tries
 * three routes in order: a loaded template family, then an existing project element matched with
 * the type and family names cleared, then a family generated from the section contour.
 * FindElementInProject and FindTemplateInProject walk two levels of the CompositeLevel tree
 * returned by GetLevel. SortFamilyTypes builds a similar tree that groups types under a matching
 * earlier type. Recalculate converts dimensions and characteristics between interface and base
 * units, and repairs degenerate dimensions first when the values come from base.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

using REX.ContentGenerator.Families;
using Autodesk.Revit.DB;
using RFG = REX.ContentGenerator.Geometry;


namespace REX.ContentGenerator.Converters
{
    /// <summary>
    /// Specialises the common section factory for the SECTION_DB category by overriding its
    /// template, lookup, creation and description hooks.
    /// </summary>
    class RVTDBSectionFactory : RVTCommonSectionFactory
    {
        public RVTDBSectionFactory( RvtConversionSettings Settings, CompositeLevel Families )
            : base( Settings, Families )
        {

        }
        protected override bool VersionTemplateFit( REXFamilyType template )
        {
            // Templates with version_created of 1 or lower are rejected, so 0 or 1 returns false
            // and 2 returns true.
            if ( template.version_created <= 1 )
                return false;
            return true;
        }
        protected override CompositeLevel SortFamilyTypes( List<REXFamilyType> families )
        {
            // The root level has no parent and empty names; it only holds the grouped children.
            CompositeLevel cl = new CompositeLevel( null, "", "" );

            // The counter grows on both branches, so every created level gets a unique sequential
            // name ("0", "1", ...) whether it hangs under the root or under a template.
            int num = 0;

            foreach ( REXFamilyType type2 in families )
            {
                // Only the root's direct children are searched. The first type of a group becomes
                // a root child, and later matching types attach beneath it, so the tree is at most
                // two levels deep.
                CompositeLevel template = FindTemplateInComposite( type2, cl );

                if ( template == null )
                {
                    // The Revit element is null because these types are only being grouped and
                    // nothing has been created in the project yet.
                    RVTFamilyCompositeLevel<Element> cl2 = new RVTFamilyCompositeLevel<Element>( cl, "Element", num.ToString(), new REXFamilyRvtFamily<Element>( null, type2 ) );
                    cl.AddChild( cl2 );
                    num++;
                }
                else
                {
                    RVTFamilyCompositeLevel<Element> cl2 = new RVTFamilyCompositeLevel<Element>( template, "Element", num.ToString(), new REXFamilyRvtFamily<Element>( null, type2 ) );
                    template.AddChild( cl2 );
                    num++;
                }
            }
            return cl;
        }
        protected override string GetTranslatedName( REXFamilyType obj )
        {
            REXFamilyType_DBSection fam = obj as REXFamilyType_DBSection;

            // Types other than DB sections get an empty name.
            if ( fam == null )
                return "";

            EDBSectionType stype = fam.Parameters.GetSectionType();
            string dbMask = "";

            // Double channels placed back to back reuse the parallel double-channel description.
            // Text from the last "(" onward is dropped and the remainder is trimmed.
            if ( stype == EDBSectionType.C_DOUBLE_BACK )
            {
                stype = EDBSectionType.C_DOUBLE_PAR;
                string s = _Settings.GetDesc4DBSection( stype );

                int idx = s.LastIndexOf( "(" );
                dbMask = s.Substring( 0, idx ).Trim();
            }
            else if ( stype == EDBSectionType.I_ASYM )
            {
                dbMask = _Settings.GetDesc4ParamSection( ESectionType.IASYM );
            }
            else
                dbMask = _Settings.GetDesc4DBSection( stype );

            // The result is the section NAME, a hyphen, then the description. For example, NAME
            // "HEA" becomes "HEA-" followed by the description text.
            dbMask = fam.Parameters.NAME + "-" + dbMask;

            return dbMask;
        }
        protected override ECategoryType GetCategory()
        {
            return ECategoryType.SECTION_DB;
        }
        protected override REXFamilyType CreateNewREXFamily()
        {
            return new REXFamilyType_DBSection();
        }
        protected override REXDescription GetCertifiedDescription( REXDBParams source, Element el )
        {
            object sgn = source.GetObject( "signature" );

            // Without a signature, or when the signature maps to another category, no certified
            // description is produced.
            if ( sgn == null )
                return null;

            if ( GeneralFunctions.GetDescType( Convert.ToInt32( sgn ) ) != ECategoryType.SECTION_DB )
                return null;

            object objDesc = source.GetObject( "db" );

            REXSectionDBDescription desc = null;

            // A non-empty "db" value seeds the description; otherwise defaults are used.
            if ( objDesc != null && objDesc.ToString() != "" )
                desc = new REXSectionDBDescription( objDesc.ToString() );
            else
                desc = new REXSectionDBDescription();

            // Each stored column goes to Dimensions first and falls back to Description only when
            // Dimensions.SetValue rejects it. A column known to both therefore lands only in
            // Dimensions.
            foreach ( REX.Common.ADO.DTableDataObject dt in source.ParamsCollection.DataList )
            {
                if ( !desc.Dimensions.SetValue( dt.column, dt.data ) )
                    desc.Description.SetValue( dt.column, dt.data );
            }

            return desc;

        }
        protected override Element CreateElementInProject( REXFamilyType obj, Element pattern )
        {
            REXFamilyType_DBSection fam = obj as REXFamilyType_DBSection;

            // The template-based route is tried first and returns null when no template symbol is
            // available.
            Element el = CreateDBElInProjTemplateBased( fam, pattern );

            if ( el == null )
            {
                // Empty names act as wildcards in FindElementInProject, so clearing them widens
                // the search to any element with matching section data. If an element is found,
                // the names stay cleared.
                obj.TypeName = "";
                obj.FamilyName = "";
                el = FindElementInProject( obj );

                if ( el == null )
                {
                    // The original names are restored before the contour route, because that route
                    // uses TypeName for the new family's name.
                    obj.TypeName = obj.origTypeName;
                    obj.FamilyName = obj.origFamilyName;
                    el = CreateDBElInProjContourBased( obj );
                }
            }

            if ( el != null )
            {
                FamilySymbol fs = el as FamilySymbol;
                SetMaterialCategory2Element( fs, obj.Material );
                // Material category is applied, and the type is flagged as updated, only when one
                // of the three routes produced an element.
                obj.updated = true;
            }

            return el;
        }
        protected override Element FindElementInProject( REXFamilyType obj )
        {
            // The level holds family groups, and each group holds per-symbol levels, hence the two
            // nested loops below.
            CompositeLevel cl = GetLevel( obj.ElementType, ECategoryType.SECTION_DB );

            REXSectionDBDescription desref = obj.Description as REXSectionDBDescription;

            // A description of any other type cannot be compared, so it is treated as an error
            // rather than a miss.
            if ( desref == null )
                throw new ExceptionContentGenerator( typeof( REXSectionDBDescription ) );

            foreach ( CompositeLevel deft in cl )
            {
                foreach ( CompositeLevel def in deft )
                {
                    RVTFamilyCompositeLevel<FamilySymbol> lv = def as RVTFamilyCompositeLevel<FamilySymbol>;

                    if ( lv != null )
                    {
                        REXFamilyRvtFamily<FamilySymbol> rexf = lv.FamilyRvtREX;

                        if ( rexf.FamilyREX.Description == null )
                            continue;

                        REXSectionDBDescription cldes = rexf.FamilyREX.Description as REXSectionDBDescription;

                        if ( cldes == null )
                            continue;

                        // A candidate must match NAME and DIM1 to DIM3 exactly before the name,
                        // section-type and language checks are applied. The first candidate in
                        // traversal order that passes them all is returned.
                        if ( desref.Description.NAME == cldes.Description.NAME
                                && desref.Description.DIM1 == cldes.Description.DIM1
                                && desref.Description.DIM2 == cldes.Description.DIM2
                                && desref.Description.DIM3 == cldes.Description.DIM3 )
                        {
                            // An empty TypeName or FamilyName skips the corresponding name
                            // comparison.
                            if ( obj.TypeName == "" || rexf.FamilyREX.ClearedName == obj.ClearedName )
                            {
                                if ( obj.FamilyName == "" || rexf.FamilyREX.ClearedFamilyName == obj.ClearedFamilyName )
                                {
                                    if ( desref.GetSectionType() == cldes.GetSectionType() )
                                    {
                                        // The language check is bypassed entirely when the
                                        // settings ignore family-name language.
                                        if ( _Settings.IgnoreFamilyNameLanguage || obj.lang == rexf.FamilyREX.lang )
                                            return rexf.RvtElement;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
        protected override Element FindTemplateInProject( REXFamilyType obj )
        {
            REXFamilyType_DBSection fam = obj as REXFamilyType_DBSection;

            if ( fam == null )
                return null;

            CompositeLevel cl = GetLevel( obj.ElementType, ECategoryType.SECTION_DB );

            foreach ( CompositeLevel deft in cl )
            {
                foreach ( CompositeLevel def in deft )
                {
                    RVTFamilyCompositeLevel<FamilySymbol> cleft = def as RVTFamilyCompositeLevel<FamilySymbol>;

                    if ( cleft == null )
                        continue;

                    // Only families already marked as valid templates are considered.
                    if ( !cleft.FamilyRvtREX.FamilyREX.templateValid )
                        continue;

                    if ( cleft.FamilyRvtREX.FamilyREX.Description == null )
                        continue;

                    // Descriptions of another type give a null cldes here.
                    REXSectionDBDescription cldes = cleft.FamilyRvtREX.FamilyREX.Description as REXSectionDBDescription;

                    if ( obj.ClearedFamilyName == "" || cleft.FamilyRvtREX.FamilyREX.ClearedFamilyName == obj.ClearedFamilyName )
                    {
                        if ( cldes.GetSectionType() == fam.Parameters.GetSectionType() )
                        {

                            // The language is compared with the global conversion language,
                            // whereas FindTemplateInComposite compares with obj.lang.
                            if ( _Settings.IgnoreFamilyNameLanguage || ConversionSettings.Language == cleft.FamilyRvtREX.FamilyREX.lang )
                            {
                                if ( VersionTemplateFit( cleft.FamilyRvtREX.FamilyREX ) )
                                {
                                    if ( cldes.NAME == fam.Parameters.NAME )
                                    {
                                        // The template's language is copied onto obj, so later
                                        // lookups that compare obj.lang agree with the chosen
                                        // template.
                                        obj.lang = cleft.FamilyRvtREX.FamilyREX.lang;
                                        return cleft.FamilyRvtREX.RvtElement;
                                    }
                                } // end if version
                            } // end if lang
                        } // end if type equal
                    } // end if family name
                } // end def
            } // end deft
            return null;
        }
        /// <summary>
        /// Scans only the direct children of cl and returns the matching level itself, so
        /// SortFamilyTypes can attach children to it. Unlike the project search, it also requires
        /// an equal ElementType.
        /// </summary>
        protected CompositeLevel FindTemplateInComposite( REXFamilyType obj, CompositeLevel cl )
        {
            REXFamilyType_DBSection fam = obj as REXFamilyType_DBSection;

            if ( fam == null )
                return null;

            foreach ( CompositeLevel def in cl )
            {
                RVTFamilyCompositeLevel<Element> cleft = def as RVTFamilyCompositeLevel<Element>;

                if ( cleft == null )
                    continue;

                if ( cleft.FamilyRvtREX.FamilyREX.Description == null )
                    continue;

                REXSectionDBDescription cldes = cleft.FamilyRvtREX.FamilyREX.Description as REXSectionDBDescription;

                if ( obj.ElementType == cleft.FamilyRvtREX.FamilyREX.ElementType )
                {
                    if ( obj.ClearedFamilyName == "" || cleft.FamilyRvtREX.FamilyREX.ClearedFamilyName == obj.ClearedFamilyName )
                    {
                        if ( cldes.GetSectionType() == fam.Parameters.GetSectionType() )
                        {

                            if ( _Settings.IgnoreFamilyNameLanguage || obj.lang == cleft.FamilyRvtREX.FamilyREX.lang )
                            {
                                if ( cldes.NAME == fam.Parameters.NAME )
                                {
                                    obj.lang = cleft.FamilyRvtREX.FamilyREX.lang;

                                    return def;
                                }

                            } // end if lang
                        } // end if type equal
                    } // end if family name
                } // end if elem
            } // end cl
            return null;





        }
        public override REXDescription Recalculate( REXDescription DBdesc, bool fromInterface, ECategoryType category, bool create_new )
        {
            REXSectionDBDescription desNew;
            REXSectionDBDescription desInit = DBdesc as REXSectionDBDescription;

            // With create_new the conversion works on a copy; otherwise the caller's description
            // is changed in place.
            if ( create_new )
                desNew = new REXSectionDBDescription( desInit );
            else
                desNew = DBdesc as REXSectionDBDescription;


            // Repair runs only on values coming from base units, before they are converted for the
            // interface.
            if ( !fromInterface )
                RepairDimensions( desNew );

            if ( desNew != null )
            {

                // Power is the converted size of one length unit, and it is handed to
                // RecalculateParameters for scaling.
                double power = 1.0;
                // The angle is read from desInit, which is the same object as desNew when
                // create_new is false.
                double angle = desInit.Dimensions.GAMMA;
                if ( fromInterface )
                {
                    power = _Settings.GetBaseFromInterface( 1, 1, "UC_SectionDim" );
                    angle = _Settings.GetBaseFromInterface( angle, 1, "UC_Angle" );
                }
                else
                {
                    power = _Settings.GetInterfaceFromBase( 1.0, 1.0, "UC_SectionDim" );
                    angle = _Settings.GetInterfaceFromBase( angle, 1, "UC_Angle" );
                }



                // Each characteristic is handled as a PropertyInfo. Fields without FieldParams for
                // SECTION_DB keep their value unchanged.
                foreach ( object o in desNew.Characteristics )
                {
                    System.Reflection.PropertyInfo pro = o as System.Reflection.PropertyInfo;

                    FieldParams fp = _Settings.GetParamsForField( pro.Name, ECategoryType.SECTION_DB );
                    if ( fp != null )
                    {
                    }
                    else
                        continue;

                    double dimNew = (double)pro.GetValue( desNew.Characteristics, null );

                    // fp.power is passed as the unit exponent, just as 1 is passed above for plain
                    // dimensions and the angle.
                    int pup = fp.power;

                    if ( fromInterface )
                        dimNew = _Settings.GetBaseFromInterface( dimNew, pup, fp.unitName );
                    else
                        dimNew = _Settings.GetInterfaceFromBase( dimNew, pup, fp.unitName );

                    desNew.Characteristics.SetValue( pro.Name, dimNew );
                }

                desNew.Dimensions.RecalculateParameters( power );
                // GAMMA is assigned after RecalculateParameters, so its separately converted angle
                // is the final value.
                desNew.Dimensions.GAMMA = angle;
            }
            return desNew;
        }
        protected override ParameterType GetDblParameterType( string column_name )
        {
            // Only "angle" and "GAMMA" become angle parameters; every other double column is typed
            // as a length.
            if ( column_name == "angle" || column_name == "GAMMA" )
                return ParameterType.Angle;
            return ParameterType.Length;
        }
        protected override REXDescription GetUnCertifiedDescription( Element el )
        {
            string db = "";
            // The element name is looked up as an alias; an empty type means the name is unknown
            // and no description is made.
            string t = _Settings.GetTypeForAlias( el.Name, ECategoryType.SECTION_DB, out db );

            if ( t == "" )
                return null;

            // The result carries only the Revit name and the database name, and everything else
            // keeps its default.
            REXSectionDBDescription fdesc = new REXSectionDBDescription();
            fdesc.Description.NAME_REVIT = t;
            fdesc.DBName = db;

            return fdesc;
        }

        #region Support
        public override bool IsElementSupported( REXFamilyType fam, ECategoryType category )
        {
            REXFamilyType_DBSection obj = fam as REXFamilyType_DBSection;

            if ( obj == null )
                return false;

            string path;
            string family;
            string type;

            // Support depends only on whether the settings give a family path for this element
            // type, material and shape; the path, family and type outputs are discarded.
            bool ret = _Settings.GetPath2SectDbRVTFamily( fam.ElementType, fam.Material, obj.Parameters.Description.SHAPE_TYPE, out path, out family, out type );

            return ret;
        }
        #endregion

        /// <summary>
        /// Keeps thicknesses and radii above the minimum and consistent with the section shape.
        /// </summary>
        /// <param name="sp"></param>
        private void RepairDimensions( REXSectionDBDescription sp )
        {
            // Every thickness is floored at 1E-3, the tolerance used throughout this method.
            if ( sp.Dimensions.EA < 1E-3 )
                sp.Dimensions.EA = 1E-3;

            if ( sp.Dimensions.ES < 1E-3 )
                sp.Dimensions.ES = 1E-3;

            if ( sp.Dimensions.ES_2 < 1E-3 )
                sp.Dimensions.ES_2 = 1E-3;

            // When RS is below the minimum, it is also pulled to at least 1E-3 under EA and under
            // ES.
            if ( sp.Dimensions.RS < 1E-3 )
            {
                if ( sp.Dimensions.EA - sp.Dimensions.RS < 1E-3 )
                    sp.Dimensions.RS = sp.Dimensions.EA - 1E-3;
                if ( sp.Dimensions.ES - sp.Dimensions.RS < 1E-3 )
                    sp.Dimensions.RS = sp.Dimensions.ES - 1E-3;
            }

            // An RS within 1E-3 of ES is nudged down, for example RS 0.010 and ES 0.010 give RS
            // 0.009. The same applies against EA below.
            if ( Math.Abs( sp.Dimensions.RS - sp.Dimensions.ES ) < 1E-3 )
                sp.Dimensions.RS -= 1E-3; // note that some sections like upn have simir ers as es

            if ( Math.Abs( sp.Dimensions.RS - sp.Dimensions.EA ) < 1E-3 )
                sp.Dimensions.RS -= 1E-3; // note that some sections like upn have simir ers as es

            if ( sp.Dimensions.RA < 1E-3 )
                sp.Dimensions.RA = 1E-3;

            // The final floor runs after the nudges, so RS never leaves this step below 1E-3.
            if ( sp.Dimensions.RS < 1E-3 )
                sp.Dimensions.RS = 1E-3;

            if ( sp.Description.SHAPE_TYPE == (int)ESectionDBQType.L_BFLG )
            {
                // The leg width must exceed both thicknesses plus both root radii. For example,
                // B=0.1, EA=0.01 and RA=0.045 give 0.1-0.02-0.09<1E-3, so RA becomes
                // 0.04-0.001=0.039.
                if ( sp.Dimensions.B - 2 * sp.Dimensions.EA - sp.Dimensions.RA * 2 < 1E-3 )
                {
                    sp.Dimensions.RA = ( sp.Dimensions.B - 2 * sp.Dimensions.EA ) / 2.0 - 1E-3;
                }

                if ( sp.Dimensions.B - sp.Dimensions.RS * 2 < 1E-3 )
                {
                    // RS is also kept under half of B.
                    sp.Dimensions.RS = sp.Dimensions.B / 2.0 - 1E-3;
                }
            }
            else if ( sp.Description.SHAPE_TYPE == (int)ESectionDBQType.Z_LIP )
            {
                // The lip length P1_L is lengthened to exceed ES+RA by 1E-3.
                if ( sp.Dimensions.P1_L - sp.Dimensions.ES - sp.Dimensions.RA < 1E-3 )
                {
                    sp.Dimensions.P1_L = sp.Dimensions.ES + sp.Dimensions.RA + 1E-3;
                }
            }
            else if ( sp.Description.SHAPE_TYPE == (int)ESectionDBQType.T )
            {
                // For T shapes, H must leave room for two radii and 2.2 times the stem thickness,
                // otherwise RA is shrunk to fit.
                if ( sp.Dimensions.H - 2 * sp.Dimensions.RA - 2.2 * sp.Dimensions.ES < 1E-3 )
                {
                    sp.Dimensions.RA = ( sp.Dimensions.H - 2.2 * sp.Dimensions.ES ) / 2.0 - 1E-3;
                }
            }
            else if ( sp.Description.SHAPE_TYPE == (int)ESectionDBQType.U_LIP )
            {
                // For lipped channels, H must exceed twice EA plus twice RA, otherwise RA is
                // shrunk.
                if ( sp.Dimensions.H - 2 * sp.Dimensions.RA - 2 * sp.Dimensions.EA < 1E-3 )
                {
                    sp.Dimensions.RA = ( sp.Dimensions.H - 2 * sp.Dimensions.EA ) / 2.0 - 1E-3;
                }
            }
            else if ( sp.Description.SHAPE_TYPE == (int)ESectionDBQType.I )
            {
                // For example, ES=0.01, B=0.2 and RS=0.012 give
                // maxWork=0.01-(0.05-0.012)*0.07=0.00734. Since maxWork-RS is below 1E-3, RS
                // becomes 0.00634.
                double maxWork = sp.Dimensions.ES - ( sp.Dimensions.B / 4 - sp.Dimensions.RS ) * 0.07;

                if ( maxWork - sp.Dimensions.RS < 1E-3 )
                {
                    sp.Dimensions.RS = maxWork - 1E-3;

                    // If the reduced radius falls under the minimum, RS is pinned to 1E-3 and ES
                    // is thickened by 1E-3 instead.
                    if ( sp.Dimensions.RS < 1E-3 )
                    {
                        sp.Dimensions.RS = 1E-3;
                        sp.Dimensions.ES += 1E-3;
                    }
                }
            }
            else if ( sp.Description.SHAPE_TYPE == (int)ESectionDBQType.I_ASYM )
            {
                // B_2 is grown to exceed RS plus each flange thickness. The second check runs
                // after the first, so B_2 ends up covering the larger of ES and ES_2.
                if ( sp.Dimensions.B_2 - sp.Dimensions.RS - sp.Dimensions.ES < 1E-3 )
                {
                    sp.Dimensions.B_2 = sp.Dimensions.RS + sp.Dimensions.ES + 1E-3;
                }

                if ( sp.Dimensions.B_2 - sp.Dimensions.RS - sp.Dimensions.ES_2 < 1E-3 )
                {
                    sp.Dimensions.B_2 = sp.Dimensions.RS + sp.Dimensions.ES_2 + 1E-3;
                }
            }
            else if ( sp.Description.SHAPE_TYPE == (int)ESectionDBQType.U
                        | sp.Description.SHAPE_TYPE == (int)ESectionDBQType.U_BACK
                        | sp.Description.SHAPE_TYPE == (int)ESectionDBQType.C_DOUBLE_BACK )
            {
                // For these channel shapes, H is increased by the larger thickness
                // unconditionally, on every call.
                sp.Dimensions.H += Math.Max( sp.Dimensions.ES, sp.Dimensions.ES_2 );
            }
        }

        /// <summary>
        /// Fixes instanceOnly and forceRaw to false and takes the shape type from the parameters
        /// before delegating to the base overload.
        /// </summary>
        protected FamilySymbol CreateElInProjTemplateBased( REXFamilyType_DBSection obj, out bool newLoaded, Element pattern )
        {
            newLoaded = false;
            bool instanceOnly = false;
            bool forceRaw = false;

            int type = obj.Parameters.Description.SHAPE_TYPE;

            return CreateElInProjTemplateBased( obj, out newLoaded, instanceOnly, forceRaw, type, pattern );
        }


        protected Element CreateDBElInProjTemplateBased( REXFamilyType_DBSection obj, Element pattern )
        {
            bool newLoaded = false;

            // Without a type name, the name built from the section parameters is used.
            string elname = obj.TypeName;
            if ( obj.TypeName == "" )
                elname = obj.Parameters.GetName();

            // The first parameter set is applied to the symbol; the second is written as identity
            // data.
            REXDBParams paramsInit = obj.Description.GetDBParams( false, true );
            REXDBParams paramsReserve = obj.Description.GetDBParams( true, false );

            var _fs = CreateElInProjTemplateBased( obj, out newLoaded, pattern ); // return familysymbol

            if ( _fs == null )
                return null;

            // Reaching this point means a template symbol exists, so the type is marked as
            // template-valid for later template lookups.
            obj.templateValid = true;

            FamilySymbol el = null;

            string name = VerifyCertifyTypeName( elname, obj.FamilyName, obj.ElementType );

            // A freshly loaded symbol is renamed in place. An existing one is duplicated under the
            // new name, which leaves the template type itself unchanged.
            if ( newLoaded )
            {
                el = _fs;
                el.Name = name;
            }
            else
            {
                el = (FamilySymbol)_fs.Duplicate( name );
            }

            ApplyParams2CertifyFamily( el, paramsInit );

            SetIdentityData( el, obj, paramsReserve, true );

            return el;
        }
        protected Element CreateDBElInProjContourBased( REXFamilyType obj )
        {
            REXFamilyType_DBSection objdefin = obj as REXFamilyType_DBSection;
            REXSectionDBDescription objSection = obj.Description as REXSectionDBDescription;

            REXDBParams paramsInit = obj.Description.GetDBParams( false, true );
            REXDBParams paramsReserve = obj.Description.GetDBParams( true, false );

            string elname = obj.TypeName;
            if ( obj.TypeName == "" )
                elname = objdefin.Parameters.GetName();

            // Slashes and backslashes become dots, for example "L 50/5" becomes "L 50.5", before
            // the name is passed to SetFamilyName.
            elname = elname.Replace( "\\", "." );
            elname = elname.Replace( "/", "." );

            // The section outline is built from the dimensions and the shape type.
            RFG.Contour_Section contour = new RFG.Contour_Section( objSection.Dimensions, (int)objSection.Description.SHAPE_TYPE );

            string fileName = SetFamilyName( objdefin, elname, false );

            // An empty file name from SetFamilyName aborts the contour route with null.
            if ( fileName == "" )
                return null;

            FamilySymbol el = CreateElInProjContourBased( contour, paramsInit, obj.ElementType, obj.Material, fileName, elname, true );

            if ( el == null )
                return null;

            // Parameters are applied again to the created symbol, and then identity data is set
            // with the template-based flag false.
            ApplyParams2CertifyFamily( el, paramsInit );

            SetIdentityData( el, obj, paramsReserve, false );

            return el;
        }



    }




}
