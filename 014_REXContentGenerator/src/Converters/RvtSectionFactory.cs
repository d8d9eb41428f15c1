/*
 * Sorts Revit structural families and their types into a tree and passes conversion work to one of
 * two inner factories, one for parametric sections and one for database sections. The tree has two
 * element-type nodes, Beam and Column, and each has Parametric, DataBase and Unknown category
 * nodes. Families hang below the category nodes, and family types hang below their family. The
 * constructor builds this skeleton, hands the same tree to both inner factories and routes their
 * generation events to GenerationStep. InitList rebuilds the skeleton, AddElement2FamList fills
 * it, and OnClose closes both inner factories and then empties the tree.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;

using REX.Common;
using REX.ContentGenerator.Families;

namespace REX.ContentGenerator.Converters
{
    class RVTSectionFactory : RVTFamilyFactory
    {
        #region class fields

        //Complex family structure
        protected CompositeLevel Families;

        //Factory for every kind of elements
        private RVTDBSectionFactory DBFactory;
        /// <summary>
        /// Built with a reference to DBFactory, so it must be created after DBFactory.
        /// </summary>
        private RVTSectionParamFactory ParamFactory;

        #endregion class fields

        #region constructors

        /// <summary>
        /// The tree is built before the inner factories because both of them receive Families in
        /// their constructors.
        /// </summary>
        public RVTSectionFactory( RvtConversionSettings Settings )
            : base( Settings )
        {
            //Complex family structure
            Families = new CompositeLevel( null, "", "" );

            CompositeLevel Type = new CompositeLevel( Families, "", "Beam" );
            Families.AddChild( Type );
            CompositeLevel BeamPar = new CompositeLevel( Type, "", "Parametric" );
            Type.AddChild( BeamPar );
            CompositeLevel BeamDB = new CompositeLevel( Type, "", "DataBase" );
            Type.AddChild( BeamDB );
            CompositeLevel BeamUnk = new CompositeLevel( Type, "", "Unknown" );
            Type.AddChild( BeamUnk );
            CompositeLevel Type1 = new CompositeLevel( Families, "", "Column" );
            Families.AddChild( Type1 );
            CompositeLevel ColumnPar = new CompositeLevel( Type1, "", "Parametric" );
            Type1.AddChild( ColumnPar );
            CompositeLevel ColumnDB = new CompositeLevel( Type1, "", "DataBase" );
            Type1.AddChild( ColumnDB );
            CompositeLevel ColumnUnk = new CompositeLevel( Type1, "", "Unknown" );
            Type1.AddChild( ColumnUnk );

            //Converter for every type of element
            DBFactory = new RVTDBSectionFactory( Settings, Families );
            ParamFactory = new RVTSectionParamFactory( Settings, Families, DBFactory );

            // Both inner factories report each generated element id through one handler. That
            // handler forwards the id to the base GenerationStep, so progress from either factory
            // is reported the same way.
            DBFactory.EventElementGenerated += new ElementGenerated(EventElementGeneratedFunction);
            ParamFactory.EventElementGenerated += new ElementGenerated(EventElementGeneratedFunction);
        }
        void EventElementGeneratedFunction(string id)
        {
            GenerationStep(id);
        }

        #endregion constructors

        #region methods
        /// <summary>
        /// Clear removes the Beam and Column nodes too, so the same skeleton as in the constructor
        /// is built again before base.InitList runs. GetLevel finds nodes only by these exact
        /// names, so the names here, in the constructor and in GetLevel must stay in step.
        /// </summary>
        public override void InitList()
        {
            Families.Clear();

            CompositeLevel Type = new CompositeLevel(Families, "", "Beam");
            Families.AddChild(Type);
            CompositeLevel BeamPar = new CompositeLevel(Type, "", "Parametric");
            Type.AddChild(BeamPar);
            CompositeLevel BeamDB = new CompositeLevel(Type, "", "DataBase");
            Type.AddChild(BeamDB);
            CompositeLevel BeamUnk = new CompositeLevel(Type, "", "Unknown");
            Type.AddChild(BeamUnk);

            CompositeLevel Type1 = new CompositeLevel(Families, "", "Column");
            Families.AddChild(Type1);
            CompositeLevel ColumnPar = new CompositeLevel(Type1, "", "Parametric");
            Type1.AddChild(ColumnPar);
            CompositeLevel ColumnDB = new CompositeLevel(Type1, "", "DataBase");
            Type1.AddChild(ColumnDB);
            CompositeLevel ColumnUnk = new CompositeLevel(Type1, "", "Unknown");
            Type1.AddChild(ColumnUnk);

            base.InitList();
        }
        /// <summary>
        /// These two types match the two cases that AddElement2FamList accepts: a Family or a
        /// FamilySymbol.
        /// </summary>
        public override System.Type[] GetRevitTypesForInit()
        {
            System.Type[] Types = new System.Type[] 
            {
                typeof(FamilySymbol)
                ,typeof(Family)
            };

            return Types;
        }

        /// <summary>
        /// Each inner factory keeps its own buffer, so both are reset.
        /// </summary>
        public override void ResetFamilyBufor() 
        {
            DBFactory.ResetFamilyBufor();
            ParamFactory.ResetFamilyBufor();
        }

        /// <summary>
        /// The database factory also serves GetName4Mapping and GetElement4ParamIdentity, and it
        /// alone answers ValidateElement.
        /// </summary>
        public override RVTFamilyFactory GetFactoryForGeneral()
        {
            return DBFactory;
        }

        public override string GetName4Mapping( Element elem )
        {
            return DBFactory.GetName4Mapping( elem );
        }

        /// <summary>
        /// When type is false, the loops walk three levels (element type, category, family) and
        /// collect every family name from all six category nodes. The same name can appear more
        /// than once if it sits under both Beam and Column. When type is true, the call goes to the
        /// factory that matches obj.CategoryType.
        /// </summary>
        public override List<string> GetExistingNames( REXFamilyType obj, bool type )
        {
            List<string> Res = new List<string>();

            if (!type)
            {
                foreach (CompositeLevel elType in Families)
                {
                    foreach (CompositeLevel elCat in elType)
                    {
                        foreach (CompositeLevel elFam in elCat)
                        {
                            Res.Add(elFam.name);
                        }
                    }
                }

                return Res;
            }
            else
            {
                // GetFactory maps only SECTION_PARAM and SECTION_DB to a factory and returns null
                // for any other category, so the next call would then throw
                // NullReferenceException.
                RVTFamilyFactory Factory = GetFactory(obj.CategoryType);
                return Factory.GetExistingNames(obj, type);
            }
        }

        public override Element GetElement4ParamIdentity( Element el )
        {
            return DBFactory.GetElement4ParamIdentity( el );
        }

        public override bool ValidateElement( Element el )
        {
            return DBFactory.ValidateElement( el ); //use just kind of limit to distinguish between family types of PARAM and DB
        }

        public override bool AddElement2FamList( Element el )
        {
            Family family = el as Family;

            if (family != null)
            {
                // Returns true even when AddFamily2List adds nothing because of the family's
                // category or its symbols.
                this.AddFamily2List(family);
                return true;
            }

            FamilySymbol fSymbol = el as FamilySymbol;

            if (fSymbol == null)
            {
                return false;
            }

            if (fSymbol.Category == null)
            {
                return false;
            }

            // The integer id of the category is cast straight to BuiltInCategory. Only structural
            // framing and structural columns go any further.
            BuiltInCategory Category_id = (BuiltInCategory)fSymbol.Category.Id.IntegerValue;

            if (Category_id != BuiltInCategory.OST_StructuralFraming
                && Category_id != BuiltInCategory.OST_StructuralColumns)
            {
                return false; //not beam nor column
            }

            //Param or Data base?
            ECategoryType Cat = GetCategory(el);

            REXFamilyType FamType = null;

            // For any category other than SECTION_PARAM or SECTION_DB, FamType stays null.
            // GetLevel then puts the symbol under the Unknown node.
            if (Cat == ECategoryType.SECTION_PARAM)
            {
                FamType = ParamFactory.GetFamily(fSymbol, ECategoryType.SECTION_PARAM);
            }
            else if (Cat == ECategoryType.SECTION_DB)
            {
                FamType = DBFactory.GetFamily(fSymbol, ECategoryType.SECTION_DB);
            }

            EElementType type;

            if (Category_id == BuiltInCategory.OST_StructuralFraming)
            {
                type = EElementType.BEAM;
            }
            else //OST_StructuralColumns
            {
                type = EElementType.COLUMN;
            }

            // Finds the family node by the family's name under the chosen Beam or Column category.
            // For example, a column symbol of a database family named F goes to Column, then
            // DataBase, then F.
            CompositeLevel Family = GetLevel(type, Cat, fSymbol.Family.Name);
            if (Family == null)
            {
                //no family with this name in tree, probably new family
                CompositeLevel Category = GetLevel(type, Cat);
                // The family node is created on demand, so families that have symbols get their
                // tree node here and not in AddFamily2List.
                Family = new CompositeLevel(Category, "", fSymbol.Family.Name);
                Category.AddChild(Family);
            }

            // The leaf node holds the symbol together with its REXFamilyType, which may be null.
            RVTFamilyCompositeLevel<FamilySymbol> prom = new RVTFamilyCompositeLevel<FamilySymbol>(Family, "", fSymbol.Name, new REXFamilyRvtFamily<FamilySymbol>(fSymbol, FamType));
            Family.AddChild(prom);

            // Only certified types are registered, in the project dictionary of the factory that
            // matches their category. Uncertified symbols appear in the tree only.
            if ((FamType != null) && FamType.Certified)
            {
                if (Cat == ECategoryType.SECTION_PARAM)
                {
                    ParamFactory.AddFamily2ProjectDictionary(el, el, FamType);
                }
                else
                {
                    DBFactory.AddFamily2ProjectDictionary(el, el, FamType);
                }
            }

            // Returns true for every beam or column symbol, whether or not a REXFamilyType was
            // found for it.
            return true;
        }

        /// <summary>
        /// Adds only families in the framing or column category that have no types, and puts them
        /// under that element type's Unknown node. Families that have types return early because
        /// their nodes come from their symbols.
        /// </summary>
        private void AddFamily2List( Family f )
        {
            if (f.FamilyCategory == null)
            {
                return;
            }

            BuiltInCategory catId = (BuiltInCategory)f.FamilyCategory.Id.IntegerValue;
            EElementType type = EElementType.UNKNOWN;

            if (catId == BuiltInCategory.OST_StructuralFraming)
            {
                type = EElementType.BEAM;
            }
            else if (catId == BuiltInCategory.OST_StructuralColumns)
            {
                type = EElementType.COLUMN;
            }
            else
            {
				return;
            }

            if (f.GetFamilySymbolIds().Count > 0)
            {
                return;
            }

            // Passing UNKNOWN reaches the default branch of GetLevel, which looks up the Unknown
            // child.
            CompositeLevel Category = GetLevel(type, ECategoryType.UNKNOWN); // "Unknown"
            CompositeLevel el = new CompositeLevel(Category, "", f.Name);
            Category.AddChild(el);
        }

        /// <summary>
        /// Every delegating method below (IsElementSupported, GetFamily, GetElement, GetElements)
        /// uses this result without a null check.
        /// </summary>
        public override RVTFamilyFactory GetFactory( ECategoryType type )
        {
            switch ( type )
            {
                case ECategoryType.SECTION_PARAM:
                    return ParamFactory;

                case ECategoryType.SECTION_DB:
                    return DBFactory;
            }
            return null;
        }

        public override bool IsElementSupported( REXFamilyType fam, ECategoryType category )
        {
            RVTFamilyFactory Fact = GetFactory( category );
            return Fact.IsElementSupported( fam, category );
        }

        public override REXFamilyType GetFamily( Element obj, ECategoryType desc, bool recalculate = true )
        {
            RVTFamilyFactory Fact = GetFactory( desc );
            return Fact.GetFamily( obj, desc, recalculate );
        }

        public override Element GetElement( REXFamilyType obj, ECategoryType desc, bool copyFamily, bool recalculate = true )
        {
            RVTFamilyFactory Fact = GetFactory( desc );
            return Fact.GetElement( obj, desc, copyFamily, recalculate );
        }

        public override List<Element> GetElements( List<REXFamilyType> list, ECategoryType desc, bool recalculate = true )
        {
            RVTFamilyFactory Fact = GetFactory( desc );
            return Fact.GetElements(list, desc, recalculate);
        }

        /// <summary>
        /// Returns null when the category node is missing. Otherwise it returns whatever
        /// GetChildOfName gives for the family name.
        /// </summary>
        protected CompositeLevel GetLevel( EElementType cat, ECategoryType type, string family )
        {
            CompositeLevel Category = GetLevel( cat, type );

            if ( Category == null )
            {
                return null;
            }

            return Category.GetChildOfName( family );
        }
        /// <summary>
        /// Any category other than SECTION_PARAM or SECTION_DB maps to the Unknown child. For
        /// example, (BEAM, SECTION_DB) resolves to Beam, then DataBase. The element-type node is
        /// not checked for null before GetChildOfName is called on it.
        /// </summary>
        protected CompositeLevel GetLevel( EElementType cat, ECategoryType type )
        {
            CompositeLevel Category = GetLevel( cat );

            CompositeLevel Result;

            switch ( type )
            {
                case ECategoryType.SECTION_PARAM:
                    Result = Category.GetChildOfName( "Parametric" );
                    break;
                case ECategoryType.SECTION_DB:
                    Result = Category.GetChildOfName( "DataBase" );
                    break;
                default:
                    Result = Category.GetChildOfName( "Unknown" );
                    break;
            }

            return Result;
        }
        /// <summary>
        /// The constructor and InitList create only Beam and Column as children of the root, so
        /// only BEAM and COLUMN find a node built there.
        /// </summary>
        protected CompositeLevel GetLevel( EElementType cat )
        {
            CompositeLevel Category;

            switch ( cat )
            {
                case EElementType.BEAM:
                    Category = Families.GetChildOfName( "Beam" );
                    break;
                case EElementType.COLUMN:
                    Category = Families.GetChildOfName( "Column" );
                    break;
                default:
                    Category = Families.GetChildOfName( "Unknown" );
                    break;
            }

            return Category;
        }

        public override bool AddElement2FamList( Autodesk.Revit.DB.Element el, REXFamilyType ft, bool addToDict )
        {
            throw new Exception( "The method or operation is not implemented." );
        }

        protected override string GetFamilyName( Element obj )
        {
            throw new Exception( "The method or operation is not implemented." );
        }

        protected override REXFamilyType CreateNewREXFamily()
        {
            throw new Exception( "The method or operation is not implemented." );
        }

        protected override ECategoryType GetCategory()
        {
            throw new Exception( "The method or operation is not implemented." );
        }

        protected override EMaterial GetMaterial( Element re )
        {
            throw new Exception( "The method or operation is not implemented." );
        }

        protected override REXDescription GetCertifiedDescription( REXDBParams source, Element el )
        {
            throw new Exception( "The method or operation is not implemented." );
        }

        protected override REXDescription GetUnCertifiedDescription( Element el )
        {
            throw new Exception( "The method or operation is not implemented." );
        }

        public override REXDescription Recalculate( REXDescription DBdesc, bool fromInterface, ECategoryType category, bool create_new )
        {
            throw new Exception( "The method or operation is not implemented." );
        }

        protected override Element CreateElementInProject( REXFamilyType obj, Element pattern )
        {
            throw new Exception( "The method or operation is not implemented." );
        }

        protected override Element FindElementInProject( REXFamilyType obj )
        {
            throw new Exception( "The method or operation is not implemented." );
        }

        protected override bool IfNameExist( string Name )
        {
            throw new Exception( "The method or operation is not implemented." );
        }

        /// <summary>
        /// The inner factories are closed before the shared tree is cleared. After that the tree is
        /// empty until InitList rebuilds it, and the method returns true every time.
        /// </summary>
        public override bool OnClose()
        {
            DBFactory.OnClose();
            ParamFactory.OnClose();

            Families.Clear();

            base.OnClose();

            return true;
        }
        #endregion methods
    }
}
