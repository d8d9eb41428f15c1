/*
 * Reads cross-section records from section databases and turns them into family types and back.
 * FillDBDescription fills a REXSectionDBDescription from a table row: dimensions, characteristics,
 * description fields and the numbered NAME columns. RecalculatDBDesc then converts dimensions and
 * characteristics between database and interface units, using unit names stored in the database
 * parameters. FillDBObjectCollection and CompareRows use the same key fields: DIM1, DIM2, DIM3 and
 * NAME for certified descriptions, and NAME_REVIT otherwise. The alias methods map alias names to
 * NAME_REVIT through the conversion settings, and the ValidateDB overloads decide which databases
 * and tables this factory accepts.
 */
using System;
using System.Collections.Generic;
using IDbRootLib;
using System.IO;
using System.Reflection;
using REX.Common.ADO;
using REX.Common.Forms;
using REX.ContentGenerator.Families;
using DataAccess = REX.ContentGenerator.Converters.EDBAccess;

namespace REX.ContentGenerator.Converters
{
    class REXDBSectionFactory : REXFamilyFactoryDbRootAdo
    {
        /// <summary>
        /// Passes "Shape" and the SECTION_DB category to the base constructor; every settings
        /// lookup in this class also uses SECTION_DB.
        /// </summary>
        public REXDBSectionFactory( RexConversionSettings Settings ) : base( "Shape", Settings, ECategoryType.SECTION_DB ) { }

        protected override REXFamilyType CreateNewREXFamily()
        {
            return new REXFamilyType_DBSection();
        }

        override public REXFamilyType GetFamilyTemplate( EElementType el, EMaterial mat )
        {
            REXSectionDBDescription t = new REXSectionDBDescription();
            return new REXFamilyType_DBSection( "", "", el, true, mat );
        }

        /// <summary>
        /// Builds an uncertified family whose NAME_REVIT is the type the settings map the alias to;
        /// found is false when the settings return null or an empty name, and the family is
        /// returned in either case.
        /// </summary>
        override public REXFamilyType GetFamilyOfAlias( EElementType el, string alias, out bool found )
        {
            REXFamilyType_DBSection fam = new REXFamilyType_DBSection();
            fam.Certified = false;
            string dbname;
            fam.Parameters.Description.NAME_REVIT = this._Settings.GetTypeForAlias( alias, ECategoryType.SECTION_DB, out dbname );
            found = !string.IsNullOrEmpty( fam.Parameters.Description.NAME_REVIT );
            fam.Parameters.DBName = dbname;
            return fam;
        }

        /// <summary>
        /// Pairs each returned type name with the database name at the same position: names
        /// ["A","B"] with dbnames ["d1","d2"] give A with d1 and B with d2, because list.Count
        /// equals the index of the name being processed.
        /// </summary>
        override public List<REXFamilyType> GetFamiliesOfAlias( EElementType el, string alias, out bool found )
        {
            List<REXFamilyType> list = new List<REXFamilyType>();
            List<string> dbnames;
            foreach (var name in this._Settings.GetTypesForAlias(alias, ECategoryType.SECTION_DB, out dbnames, false))
            {
                var fam = new REXFamilyType_DBSection();
                fam.Certified = false;
                fam.Parameters.Description.NAME_REVIT = name;
                found = !string.IsNullOrEmpty(fam.Parameters.Description.NAME_REVIT);
                fam.Parameters.DBName = dbnames[list.Count];
                list.Add(fam);
            }
            // The final result only reflects whether any family was built, so it replaces the
            // value set inside the loop.
            found = list.Count > 0;
            return list;
        }

        /// <summary>
        /// Uses reflection to give each dimension and description property the default from its
        /// field parameters; properties that have no parameters in the settings keep the values set
        /// by the constructor.
        /// </summary>
        override public REXFamilyType GetFamilyDefault( EElementType el, EMaterial mat, string type )
        {
            REXFamilyType_DBSection fam = new REXFamilyType_DBSection( "", "", el, true, mat );

            foreach( PropertyInfo info in fam.Parameters.Dimensions )
            {
                FieldParams param = _Settings.GetParamsForField( info.Name, ECategoryType.SECTION_DB );
                if (param != null)
                {
                    info.SetValue( fam.Parameters.Dimensions, param.GetDefaultValue(), null );
                }
            }
            
            foreach( PropertyInfo info in fam.Parameters.Description )
            {
                FieldParams param = _Settings.GetParamsForField( info.Name, ECategoryType.SECTION_DB );
                if (param != null)
                {
                    info.SetValue(fam.Parameters.Description, param.GetDefaultValue(), null);
                }
            }
           
            return fam;
        }

        public override bool GetAliasName(REXDBDescription DBdesc, out string type, out List<string> alias)
        {
            string path;
            return this.GetAliasName(DBdesc, out type, out alias, out path);
        }

        /// <summary>
        /// Fails, with an empty type and pattern and a null alias list, when the description is not
        /// a section description or has no NAME_REVIT. Otherwise the aliases are NAME1 followed by
        /// every entry of Names.
        /// </summary>
        public override bool GetAliasName(REXDBDescription DBdesc, out string type, out List<string> alias, out string pattern)
        {
            alias = null;
            type = "";
            pattern = "";

            REXSectionDBDescription desc = DBdesc as REXSectionDBDescription;

            if( desc == null )
            {
                return false;
            }

            if( string.IsNullOrEmpty( desc.Description.NAME_REVIT ) )
            {
                return false;
            }

            type = desc.Description.NAME_REVIT;

            alias = new List<string>();

            if( !string.IsNullOrEmpty( desc.Description.NAME1 ) )
            {
                alias.Add( desc.Description.NAME1 );
            }

            if( desc.Description.Names != null )
            {
                alias.AddRange( desc.Description.Names );
            }

            // The pattern joins NAME and the three dimensions with "@": NAME "IPE" and dimensions
            // formatted as a, b and c give "IPE@a@b@c".
            pattern = desc.Description.NAME + "@" + GeneralFunctions.GetDouble( desc.Description.DIM1 ) + "@" + GeneralFunctions.GetDouble( desc.Description.DIM2 );
            pattern += "@" + GeneralFunctions.GetDouble( desc.Description.DIM3 );
            return true;
        }

        /// <summary>
        /// In mapping mode only the description fields and names are read, and no unit
        /// recalculation runs. Otherwise the numeric groups are also filled, and when recalc is set
        /// they are converted using the database file built from dir, dbname and GetExt().
        /// </summary>
        override public void FillDBDescription( IDbDatabase db, IDbTableRow row, REXDBDescription desc, string dir, string dbname, bool recalc, int tableIndex, Dictionary<string, int> ColumnDict, bool forMapping )
        {
            REXSectionDBDescription secDesc = desc as REXSectionDBDescription;

            // Dimensions and characteristics receive a one-element list holding "0" as the extra
            // table-index argument, while the description fill receives null.
            List<string> zeroTableIndex = new List<string>() { "0" };

            if (!forMapping)
            {
                this.FillDescription(db, row, secDesc.Dimensions, tableIndex, zeroTableIndex, ColumnDict);
                this.FillDescription( db, row, secDesc.Characteristics, tableIndex, zeroTableIndex, ColumnDict );
            }            
                        
            this.FillDescription(db, row, secDesc.Description, tableIndex, null, ColumnDict);            

            this.FillNames( secDesc, db, row, ColumnDict );

            secDesc.DBName = dbname;
            secDesc.Directory = dir;

            if( recalc && !forMapping)
            {
              RecalculatDBDesc(secDesc, Path.Combine(dir, dbname) + GetExt(), dbname, true);
            }
        }

        /// <summary>
        /// Reads columns NAME1, NAME2 and so on until GetIndexOfColumn reports a missing column, so
        /// a table with NAME1 and NAME2 stops at NAME3. Empty values are skipped, and any exception
        /// raised while reading a value is ignored for that column.
        /// </summary>
        void FillNames( REXSectionDBDescription desc, IDbDatabase db, IDbTableRow row, Dictionary<string, int> ColumnDict )
        {
            desc.Description.Names = new List<string>();
            int i = 1;

            while( true )
            {
                string s = "NAME" + i.ToString();

                int col = GetIndexOfColumn( db, s, ColumnDict );
             
                if (col < 0)
                {
                    break;
                }

                DbFieldValue fv = row.FieldByIndex( col ) as DbFieldValue;

                if( fv != null )
                {
                    try
                    {
                        string str = fv.Value.ToString();

                        if( !string.IsNullOrEmpty( str ) )
                        {
                            desc.Description.Names.Add( str );
                        }
                    }
                    catch
                    {

                    }
                }

                ++i;
            }
        }

        override public REXDBDescription GetNewDescription()
        {
            return new REXSectionDBDescription();
        }

        override public REXFamilyType GetNewFamily()
        {
            return new REXFamilyType_DBSection();
        }
              
        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, certified rows match when DIM1, DIM2, DIM3 and
        /// NAME are all exactly equal, and uncertified rows match on NAME_REVIT alone. The
        /// dimensions are compared with exact double equality.
        /// </summary>
        override public bool CompareRows(bool certified, REXDescription ft, IDbTableRow row, DbDatabase db, Dictionary<string, int> ColumnDict)
        {
            REXSectionDBDescription currDes = ft as REXSectionDBDescription;
            double DIM1 = Convert.ToDouble(((IDbFieldValue)row.FieldByIndex(this.GetIndexOfColumn(db, "DIM1", ColumnDict))).Value);
            double DIM2 = Convert.ToDouble(((IDbFieldValue)row.FieldByIndex(this.GetIndexOfColumn(db, "DIM2", ColumnDict))).Value);
            double DIM3 = Convert.ToDouble(((IDbFieldValue)row.FieldByIndex(this.GetIndexOfColumn(db, "DIM3", ColumnDict))).Value);
            string NAME = ((IDbFieldValue)row.FieldByIndex(this.GetIndexOfColumn(db, "NAME", ColumnDict))).Value.ToString();
            string NAME_REVIT = ((IDbFieldValue)row.FieldByIndex(this.GetIndexOfColumn(db, "NAME_REVIT", ColumnDict))).Value.ToString();
            
            
            return certified && DIM1 == currDes.Description.DIM1 && DIM2 == currDes.Description.DIM2 && DIM3 == currDes.Description.DIM3 && NAME == currDes.Description.NAME || !certified && NAME_REVIT == currDes.Description.NAME_REVIT;
            
        }

        /// <summary>
        /// Converts both ways: with fromInterface set it calls GetBaseFromInterface, and otherwise
        /// GetInterfaceFromBase. Nothing changes if the database parameters or the section
        /// description are missing.
        /// </summary>
        public override void RecalculatDBDesc(REXDBDescription sec, string DBPath, string DBName, bool fromInterface)
        {
            REXSectionDBDescription rexDBDesc = sec as REXSectionDBDescription;

            REXDBParams DBParameters = this.GetProperties(DBPath, DBName);

            if (DBParameters != null && rexDBDesc != null)
            {
                double multiplier = 1.0;
    
                // The dimension multiplier is the conversion of the value 1 at power 1 in the unit
                // named by UC_SectionDim, so all dimensions share one scale factor.
                string unitName = DBParameters.GetString("UC_SectionDim");
                if (fromInterface)
                    multiplier = _Settings.GetBaseFromInterface(unitName, 1, 1);
                else
                    multiplier = _Settings.GetInterfaceFromBase(unitName, 1, 1);

                // GAMMA is read before scaling and then set to that value in radians, so any
                // scaling applied to it is replaced. For example, 90 becomes 90·π/180 ≈ 1.5708, in
                // both conversion directions.
                double gamma = rexDBDesc.Dimensions.GAMMA;

                rexDBDesc.Dimensions.RecalculateParameters(multiplier);

                rexDBDesc.Dimensions.GAMMA = (gamma* Math.PI) / 180;

                // Each characteristic with field parameters uses its own unit name from the
                // database parameters and its own power. Characteristics whose unit name is empty
                // are left unchanged. The cast requires the property to hold a double.
                foreach (PropertyInfo info in rexDBDesc.Characteristics)
                {
                    FieldParams param = _Settings.GetParamsForField(info.Name, ECategoryType.SECTION_DB);
                    if (param != null)
                    {
                        unitName = DBParameters.GetString(param.unitName);

                        if (unitName != "")
                        {
                            double val = (double)info.GetValue(rexDBDesc.Characteristics, null);
                            
                            int power = param.power;

                            if (fromInterface)
                                val = _Settings.GetBaseFromInterface(unitName, val, power);
                            else
                                val = _Settings.GetInterfaceFromBase(unitName, val, power);

                            rexDBDesc.Characteristics.SetValue(info.Name, val);
                        }
                    }
                }
            }
        }

        override public REXDBDescription GetNewDescription( string dir, string dbName, DTableDataObjectCollection dtdoc )
        {
            return new REXSectionDBDescription( dir, dbName, dtdoc );
        }


        /// <summary>
        /// ok stays false, and nothing is added, unless the key field for the chosen mode (NAME
        /// when certified, NAME_REVIT otherwise) is set.
        /// </summary>
        override public void FillDBObjectCollection( bool certified, REXDescription db, DTableDataObjectCollection dtdoc, out bool ok )
        {
            REXSectionDBDescription desc = db as REXSectionDBDescription;

            ok = false;

            if (desc == null)
            {
                return;
            }

            if (certified)
            {
                if (string.IsNullOrEmpty(desc.Description.NAME))
                {
                    return;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(desc.Description.NAME_REVIT))
                {
                    return;
                }
            }

            ok = true;

            if ( certified )
            {
                dtdoc.AddItem2Collection( desc.Description.DIM1, "DIM1", false, DataTypesComparer.NewEqual(), "" );
                dtdoc.AddItem2Collection( desc.Description.DIM2, "DIM2", false, DataTypesComparer.NewEqual(), "" );
                dtdoc.AddItem2Collection( desc.Description.DIM3, "DIM3", false, DataTypesComparer.NewEqual(), "" );
                dtdoc.AddItem2Collection( desc.Description.NAME, "NAME", false, DataTypesComparer.NewEqual(), "" );
            }
            else
            {
                // The uncertified query turns on Agregation and adds NAME_REVIT, plus one case
                // variant when dBase is used.
                dtdoc.Agregation = true;
                dtdoc.AddItem2Collection(desc.Description.NAME_REVIT, "NAME_REVIT", false, DataTypesComparer.NewEqual(), "");
               
                //dirty hack - dbase profiles are spelled sometimes with x in lower case, sometimes with X
                if (_Settings.DatabaseAccess == DataAccess.DBase)
                {
                    // Only one direction is applied: a name that contains any "X" has every "X"
                    // lowered, for example "100X50" adds "100x50"; an "x" is raised only when the
                    // name has no "X".
                    if (desc.Description.NAME_REVIT.Contains("X"))
                    {
                        string nm = desc.Description.NAME_REVIT.Replace("X", "x");
                        dtdoc.AddItem2Collection(nm, "NAME_REVIT", false, DataTypesComparer.NewEqual(), "");
                    }
                    else
                        if (desc.Description.NAME_REVIT.Contains("x"))
                        {
                            string nm = desc.Description.NAME_REVIT.Replace("x", "X");
                            dtdoc.AddItem2Collection(nm, "NAME_REVIT", false, DataTypesComparer.NewEqual(), "");
                        }                            
                }                
            }
        }

        /// <summary>
        /// Both overloads set the material only from the database parameter "material": "wood"
        /// gives WOOD, and any other value, or no parameters at all, gives STEEL. The collection or
        /// row argument is not read.
        /// </summary>
        override public void FillFamilyTypeProperties( REXFamilyType fam, DTableDataObjectCollection col, string path, string dbName )
        {
            REXDBParams DBParameters = GetProperties(path, dbName);
            string str = DBParameters != null ? DBParameters.GetString("material") : null;
            if (str == "wood")
            {
                fam.Material = EMaterial.WOOD;
            }
            else
            {
                fam.Material = EMaterial.STEEL;
            }
        }

        override public void FillFamilyTypeProperties(REXFamilyType fam, IDbTableRow row, string path, string dbName)
        {
            REXDBParams DBParameters = GetProperties(path, dbName);
            string str = DBParameters != null ? DBParameters.GetString("material") : null;
            if (str == "wood")
            {
                fam.Material = EMaterial.WOOD;
            }
            else
            {
                fam.Material = EMaterial.STEEL;
            }
        }

        /// <summary>
        /// Accepts names that end in "pro" in any letter case and have at least one character
        /// before it, and the exact name "SJIJST". "EUROPRO" gives j = 4 = 7 − 3 and passes, while
        /// "pro" alone gives j = 0 and fails.
        /// </summary>
        public override bool ValidateDB(string dbName)
        {            
            int j = dbName.ToLower().LastIndexOf("pro");
            
            if (j > 0 && j == (dbName.Length - 3) || dbName == "SJIJST")
            {
                return true;    
            }            
            return false;            
        }


        /// <summary>
        /// After the base check passes, the table must also have the columns NAME, DIM1, DIM2, DIM3
        /// and H.
        /// </summary>
        public override bool ValidateDB(IDbDatabase db)
        {
            if (!base.ValidateDB(db))
            {
                return false;
            }

            Dictionary<string, int> dict = this.GetIndexColumns(db);                     
            
            return dict != null && (dict.ContainsKey("NAME") && dict.ContainsKey("DIM1") && dict.ContainsKey("DIM2") && dict.ContainsKey("DIM3") && dict.ContainsKey("H"));
        }


        /// <summary>
        /// This is looser than the name check above: "pro" may appear anywhere, so "PROFILES_X"
        /// passes here but fails ValidateDB(string), where LastIndexOf returns 0.
        /// </summary>
        public override bool ValidateDBADO(string dbName)
        {
            if (dbName.ToLower().Contains("pro") || dbName == "SJIJST")
            {
                return true;
            }

            return false;
        }
    }
}
