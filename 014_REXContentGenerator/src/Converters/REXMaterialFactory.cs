/*
 * Supplies material families from a DbRoot/ADO database, reading the MATERIALS table through the
 * base factory. FillDBDescription copies each row column by column into a
 * REXMaterialDBDescription, filling Characteristics first and Description second, and then
 * optionally rescales the characteristics with RecalculatDBDesc using the unit set that
 * GetPropertiesADO chooses per database name. Families found through aliases come from the
 * settings' alias map and are marked uncertified, and defaults come from the settings per material
 * name. ValidateDB screens databases by name and by their columns, and GetMaterial turns the
 * integer TYPE column into an EMaterial.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using REX.ContentGenerator.Families;
using REX.Common.ADO;
using IDbRootLib;

namespace REX.ContentGenerator.Converters
{
    /// <summary>
    /// All material data lives in the MATERIALS table, named in the constructor.
    /// </summary>
    class REXMaterialFactory : REXFamilyFactoryDbRootAdo
    {
        #region Constructor
        public REXMaterialFactory(RexConversionSettings Settings)
            : base("MATERIALS", Settings, ECategoryType.MATERIAL)
        { }
        #endregion

        #region Object Creation
        protected override REXFamilyType CreateNewREXFamily()
        {
            return new REXFamilyType_Material();
        }
        #endregion


        #region GET Rex Family/Rexdescription

        public override REXFamilyType GetFamilyTemplate(EElementType el
            , EMaterial mat)
        {
            return new REXFamilyType_Material("", "", el, true, mat);
        }
        public override REXFamilyType GetFamilyOfAlias(EElementType el
            , string alias
            , out bool found
            )
        {
            // Only NAME and DBName are filled in, from the alias map; Certified is false.
            REXFamilyType_Material ft = new REXFamilyType_Material();
            ft.Certified = false;
            string db;
            ft.Parameters.Description.NAME = _Settings.GetTypeForAlias(alias,
                ECategoryType.MATERIAL, out db);
            // found depends only on whether the alias map returned a non-empty type name.
            found = !string.IsNullOrEmpty(ft.Parameters.Description.NAME);
            ft.Parameters.DBName = db;
            return ft;
        }
        public override List<REXFamilyType> GetFamiliesOfAlias(EElementType el
            , string alias
            , out bool found
            )
        {
            List<REXFamilyType> families = new List<REXFamilyType>();
            List<string> db;

            // db comes back alongside the type names; inside the loop families.Count equals the
            // current position, so db[families.Count] is the database of the current name.
            foreach (string s in _Settings.GetTypesForAlias(alias,
                  ECategoryType.MATERIAL, out db, false))
            {
                REXFamilyType_Material ft = new REXFamilyType_Material();
                ft.Certified = false;
                ft.Parameters.Description.NAME = s;
                found = !string.IsNullOrEmpty(ft.Parameters.Description.NAME);
                ft.Parameters.DBName = db[families.Count];
                families.Add(ft);
            }
            // The final found is true exactly when at least one family was produced.
            found = families.Count > 0;
            return families;
        }
        public override REXFamilyType GetFamilyDefault(EElementType el,
            EMaterial mat, string type)
        {
            REXFamilyType_Material ft = new REXFamilyType_Material("", "", el, true, mat);
            // We take always the defaults of steel
            EMaterial eMat = mat == EMaterial.GENERIC ? EMaterial.STEEL : mat;

            // Each Characteristics and Description property with material field parameters is set
            // through reflection to that parameter's default for the chosen material name.
            foreach (var x in ft.Parameters.Characteristics)
            {
                PropertyInfo pi = x as PropertyInfo;

                FieldParams prm = _Settings.GetParamsForField(pi.Name, ECategoryType.MATERIAL);
                if (prm != null)
                {
                    pi.SetValue(ft.Parameters.Characteristics,
                        prm.GetDefaultValue(_Settings.GetMaterialName(eMat)), null);
                }
            }
            foreach (var x in ft.Parameters.Description)
            {
                PropertyInfo pi = x as PropertyInfo;

                FieldParams prm = _Settings.GetParamsForField(pi.Name, ECategoryType.MATERIAL);
                if (prm != null)
                {
                    pi.SetValue(ft.Parameters.Description,
                        prm.GetDefaultValue(_Settings.GetMaterialName(eMat)), null);
                }
            }
            // A non-empty type overrides NAME after the defaults are applied.
            if (type != "")
                ft.Parameters.Description.NAME = type;

            return ft;
        }
        #endregion

        #region Unitform proportions
        /// <summary>
        /// Gets the factors to modify the properties values
        /// </summary>
        /// <param name="dbpath">The database path</param>
        /// <param name="dbname">The database name</param>
        /// <returns>The DbParams object containing the basic units</returns>
        public override REXDBParams GetPropertiesADO(string dbpath, string dbname)
        {
            REXDBParams p = new REXDBParams();

            // The comparison ignores case, so "rmat001" is treated like "RMAT001"; any unlisted
            // database falls back to "Pa" for both units.
            if (string.Compare(dbname, "RMAT001", true) == 0)
            {
                p.SetParam("UC_Stress", "kip/in2");
                p.SetParam("UC_ForceDistVol", "kip/in3");
            }
            else if (string.Compare(dbname, "RMATC070", true) == 0)
            {
                p.SetParam("UC_Stress", "MN");
                p.SetParam("UC_ForceDistVol", "MN");
            }
            else
            {
                p.SetParam("UC_Stress", "Pa");
                p.SetParam("UC_ForceDistVol", "Pa");
            }
            return p;
        }
        /// <summary>
        /// Gets the factors to modify the properties values
        /// </summary>
        /// <param name="dbpath">The database path</param>
        /// <param name="dbname">The database name</param>
        /// <returns>The DbParams object containing the basic units</returns>
        public override REXDBParams GetPropertiesDBRoot(string dbpath, string dbname)
        {
            // The DbRoot path shares the same name-based unit table as the ADO path.
            return GetPropertiesADO(dbpath, dbname);
        }
        public override void RecalculatDBDesc(REXDBDescription db, string DBPath, string DBName, bool fromInterface)
        {
            REXMaterialDBDescription desc = db as REXMaterialDBDescription;
            if (desc != null)
            {
                REXDBParams p = GetProperties(DBPath, DBName);

                foreach (var x in desc.Characteristics)
                {
                    PropertyInfo pi = x as PropertyInfo;
                    FieldParams prm = _Settings.GetParamsForField(pi.Name, ECategoryType.MATERIAL);

                    // Each characteristic is unboxed as double, so each must hold a double.
                    double v = (double)desc.Characteristics.GetValue(pi.Name);
                    double f = 1.0;

                    if (prm != null)
                    {
                        string unit = p.GetString(prm.unitName);
                        // f is the interface value of one base unit in this database's unit; with
                        // f = 1000, a stored 210000 becomes 210 when fromInterface is true, and
                        // 210 becomes 210000 when it is false.
                        f = _Settings.GetInterfaceFromBase(unit, 1, 1);

                        if (fromInterface)
                        {
                            v = v / f;
                        }
                        else
                        {
                            v = v * f;
                        }

                        // Characteristics without field parameters are skipped and keep their
                        // values.
                        desc.Characteristics.SetValue(pi.Name, v);
                    }
                }
            }
        }
        public override bool GetAliasName(REXDBDescription DBdesc, out string type, out List<string> alias)
        {
            // On failure alias stays null, not an empty list.
            alias = null;
            type = "";
            REXMaterialDBDescription desc = DBdesc as REXMaterialDBDescription;
            if (desc == null)
                return false;

            if (desc.Description.NAME != "")
            {
                type = desc.Description.NAME;
                alias = new List<string>();
                // SECOND_NAME is trimmed, and a blank second name gives an empty alias list while
                // the result is still true.
                string secondname = desc.Description.SECOND_NAME.Trim();
                if (secondname != "")
                {
                    alias.Add(secondname);
                }
                return true;
            }
            return false;
        }

        #endregion


        #region AbstractNewfunctions
        //New function has been added to make it compatible with the different conectors being implemented actually
        //This way functionalities are substituted in each possibility
        public override void FillDBDescription(IDbDatabase db, IDbTableRow row, REXDBDescription desc, string dir, string dbname, bool recalc, int tableIndex, Dictionary<string, int> ColumnDict, bool forMapping)
        {
            REXMaterialDBDescription mat = desc as REXMaterialDBDescription;
            for (int j = 0; j < row.FieldsCount; j++)
            {
                // Column names are taken by index from the table description of Table, so row
                // fields and table columns are expected in the same order.
                string FieldName = ((IDbFieldDescr)((IDbTableDescr)db.TableDescrByName(Table)).FieldByIndex(j)).Name;
                object value = ((IDbFieldValue)row.FieldByIndex(j)).Value;
                if (forMapping)
                {
                    // For mapping, every column goes to Description and Characteristics stay
                    // untouched.
                    mat.Description.SetValue(FieldName, value);
                }
                else if (!mat.Characteristics.SetValue(FieldName, value))
                {
                    mat.Description.SetValue(FieldName, value);
                }
            }
            // Set before the recalculation so the description already knows its source.
            mat.DBName = dbname;
            mat.Directory = dir;
            string DBPath = Path.Combine(dir, dbname) + GetExt();
            // Rescaling uses fromInterface true and is skipped for mapping, which keeps the raw
            // database values.
            if (recalc && !forMapping)
            {
                RecalculatDBDesc(mat, DBPath, dbname, true);
            }
        }
        public override REXDBDescription GetNewDescription()
        {
            return new REXMaterialDBDescription();
        }
        public override REXFamilyType GetNewFamily()
        {
            return new REXFamilyType_Material();
        }
        public override bool CompareRows(bool certified, REXDescription ft, IDbTableRow row, DbDatabase db, Dictionary<string, int> ColumnDict)
        {
            REXMaterialDBDescription desc = ft as REXMaterialDBDescription;
            // Rows match on NAME alone; certified is not used.
            return (((IDbFieldValue)row.FieldByIndex(GetIndexOfColumn(db, "NAME", ColumnDict))).Value).ToString() == desc.Description.NAME;
        }
        public override REXDBDescription GetNewDescription(string dir, string dbName, DTableDataObjectCollection objCol)
        {
            return new REXMaterialDBDescription(dir, dbName, objCol);
        }
        public override void FillDBObjectCollection(bool certified, REXDescription db, DTableDataObjectCollection dtdoc, out bool ok)
        {
            // ok stays false, and nothing is added, when the description is not a material or has
            // no NAME.
            ok = false;
            REXMaterialDBDescription material = db as REXMaterialDBDescription;
            if (material == null) return;
            if (string.IsNullOrEmpty(material.Description.NAME)) return;
            ok = true;
            // Adds an equality criterion on the NAME column only.
            dtdoc.AddItem2Collection(material.Description.NAME, "NAME", false, DataTypesComparer.NewEqual(), "");
        }

        public override void FillFamilyTypeProperties(REXFamilyType fam, DTableDataObjectCollection col, string path, string dbName)
        {
            // A missing TYPE entry leaves the family's Material unchanged.
            DTableDataObject el = col.GetObject("TYPE");
            if (el != null)
            {
                fam.Material = GetMaterial(el.GetInt());
            }
        }
        public override void FillFamilyTypeProperties(REXFamilyType fam, IDbTableRow row, string path, string dbName)
        {
            // A null TYPE value likewise leaves Material unchanged; otherwise it is converted to
            // int and mapped by GetMaterial.
            object o = ((IDbFieldValue)row.FieldByName("TYPE")).Value;
            if (o != null)
            {
                fam.Material = GetMaterial(System.Convert.ToInt32(o));
            }
        }

        public override bool ValidateDB(string dbName)
        {
            // An exact, case-sensitive comparison: these four database names are always rejected.
            if ((dbName == "PNBETMAT")
                ||
            (dbName == "mprots")
                ||
            (dbName == "Joist001")
                ||
                (dbName == "Rmsnr048")
                )
                return false;
            return true;
        }

        public override bool ValidateDB(IDbDatabase db)
        {
            // The base checks run first, then the table must have NAME, E, NU and SECOND_NAME
            // columns, or the database is rejected.
            if (!base.ValidateDB(db))
                return false;
            Dictionary<string, int> dict = GetIndexColumns(db);

            if (dict == null
                || !(dict.ContainsKey("NAME") && dict.ContainsKey("E") && dict.ContainsKey("NU") && dict.ContainsKey("SECOND_NAME")))
                return false;
            return true;
        }
        #endregion

        //Try to get the material from a number

        public EMaterial GetMaterial(int i)
        {
            // Codes 1 and 3 both give STEEL, 2 gives CONCRETE and 4 gives WOOD; every other
            // number, including 0 and negatives, gives GENERIC.
            switch (i)
            {
                case 1:
                    {
                        return EMaterial.STEEL;
                    }
                case 2:
                    {
                        return EMaterial.CONCRETE;

                    }
                case 3:
                    {
                        return EMaterial.STEEL;

                    }
                case 4:
                    {
                        return EMaterial.WOOD;

                    }
                default:
                    {
                        return EMaterial.GENERIC;

                    }
            }
        }
        
    }
}
