/*
 * Reads family types for a custom category from an XML database file and answers lookups over
 * them. A path is built from directory and database name, the file is accepted only when its
 * Database element's category is empty or equals m_CategoryName, and each child of the Families
 * element becomes a T_REXFamilyType. Each record's attributes and child elements are mapped
 * through the settings' field parameters, type-converted by ConvertValue, and then brought to base
 * units by Recalculate using the file's Units section. Lookups such as GetFamily and GetDBList
 * reload the whole file on every call and match families with IsOfSameIdentity. The alias methods
 * return nothing.
 */
using REX.ContentGenerator.Families;
using REX.Common.ADO;

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace REX.ContentGenerator.Converters
{
    class REXCustomFactory<T_REXFamilyType, T_REXDescription> : REXFamilyFactory
         where T_REXFamilyType : new()
         where T_REXDescription : new()
    {
        #region Fields
        /// <summary>
        /// Selects which field parameters the settings return, and which XML databases LoadXML
        /// accepts through their category attribute.
        /// </summary>
        protected string m_CategoryName = "";
        #endregion

        #region Constructor
        /// <summary>
        /// The base gets ECategoryType.UNKNOWN, so the custom category is identified only by
        /// categoryName.
        /// </summary>
        public REXCustomFactory(
            string categoryName,
            RexConversionSettings settings)
            : base(settings, ECategoryType.UNKNOWN)
        {
            m_CategoryName = categoryName;
        }
        #endregion

        #region GET Rex Family/Rexdescription

        public override REXFamilyType GetFamily(REXDBDescription DBdesc
            , EElementType el
            , EMaterial mat
            )
        {
            // Reloads the description's database file, then returns the first family whose
            // description has the same identity, or null when none does.
            List<REXFamilyType> families = GetAllFamilies(DBdesc.Directory, DBdesc.DBName, null);
            if (families == null)
                return null;
            REXCustomDescription desc = DBdesc as REXCustomDescription;
            return GetFamilyOfDescription(families, desc, _Settings);
        }
        public override List<REXFamilyType> GetAllFamilies(string dir, string dbname, REXContentFilter filter, bool forMapping)
        {
            // Returns null rather than an empty list, and GetFamily and GetDBList check for that
            // null.
            if (string.IsNullOrEmpty(dir) || string.IsNullOrEmpty(dbname))
                return null;
            string xmlPath = Path.Combine(dir, dbname);
            // Adds the extension only when it is missing, so dbname "beams" in dir "d" reads
            // "d\beams.xml", while "beams.xml" is used as given.
            if (!xmlPath.EndsWith(".xml"))
                xmlPath = xmlPath + ".xml";
            CompositeLevel cl = LoadXML(xmlPath);
            if (cl != null)
            {
                List<REXFamilyType> families = GetAllFamilies(cl, dbname, dir);
                FilterList(families, filter);
                return families;
            }
            // A file whose category does not match gives an empty list, not null.
            return new List<REXFamilyType>();
        }
        public override REXFamilyType GetFamilyTemplate(EElementType el, EMaterial mat)
        {
            // The as cast yields null unless T_REXFamilyType derives from REXFamilyType.
            REXFamilyType f = new T_REXFamilyType() as REXFamilyType;
            f.ElementType = el;
            f.Material = mat;
            f.Certified = true;
            return f;
        }

        public override REXFamilyType GetFamilyDefault(EElementType el, EMaterial mat, string type)
        {
            REXFamilyType f = new T_REXFamilyType() as REXFamilyType;
            f.ElementType = el;
            f.Material = mat;
            f.TypeName = type;
            f.Certified = true;

            // Each Description property that has field parameters for this category gets the
            // parameter's default string, converted to the field's data type; other properties
            // keep the values set by the constructor.
            foreach (var x in f.Description)
            {
                PropertyInfo pi = x as PropertyInfo;
                FieldParams prm = _Settings.GetParamsForField(pi.Name, m_CategoryName);
                if (prm != null)
                {
                    object def = ConvertValue(prm, prm.defaultString);
                    f.Description.SetValue(pi.Name, def);
                }
            }

            return f;
        }


        public override List<REXDBDescription> GetDBList(REXFamilyType obj, string dbname, string dir)
        {
            // Matches against the family's own description in the named database and returns at
            // most one entry, because abortIfOneFound is true.
            REXDBDescription rdb = obj.Description as REXDBDescription;
            List<REXFamilyType> families = GetAllFamilies(dir, dbname, null);
            if (families == null)
                return new List<REXDBDescription>();
            REXCustomDescription desc = rdb as REXCustomDescription;
            return GetDescriptionsOfDescription(families, desc, _Settings, true);
        }
        public override List<REXDBDescription> GetDBList(List<REXFamilyType> obj, string dbname, string dir)
        {
            List<REXDBDescription> descs = new List<REXDBDescription>();
            // Results are concatenated per family, so a family with no match adds nothing and
            // duplicates are not removed.
            foreach (REXFamilyType fam in obj)
            {
                List<REXDBDescription> l = GetDBList(fam, dbname, dir);
                descs.AddRange(l);
            }
            return descs;
        }

        public override bool GetAliasName(REXDBDescription DBdesc, out string type, out List<string> alias)
        {
            // Custom categories have no aliases: type is empty, alias is an empty list and the
            // result is false.
            alias = new List<string>();
            type = "";
            return false;
        }

        public override REXFamilyType GetFamilyOfAlias(EElementType el
                , string alias
                , out bool found)
        {
            //not needed 
            found = false;
            return null;
        }
        public override List<REXFamilyType> GetFamiliesOfAlias(EElementType el
            , string alias
            , out bool found)
        {
            //not needed 
            found = false;
            return null;
        }

        public override void Close()
        {

        }

        #endregion

        #region Empty
        protected override REXFamilyType CreateNewREXFamily()
        {
            //not needed     
            return null;
        }

        #endregion

        #region Implementation of loading families
        private CompositeLevel LoadXML(string path)
        {
            // Only the Database element's category attribute is checked here; the returned level
            // is still the whole document, from which Families and Units are read.
            CompositeLevel result = XMLCompositeLevel.ReadXml(path);
            CompositeLevel xdatabase = result.GetChildOfLevel("Database");
            if (xdatabase != null)
            {
                string cat = xdatabase.GetAttributeString("category");
                if (string.IsNullOrEmpty(cat) || cat == m_CategoryName)
                {
                    return result;
                }
            }
            return null;
        }

        private List<REXFamilyType> GetAllFamilies(CompositeLevel database, string dbName, string dir)
        {
            // A database without a Families element gives an empty list.
            CompositeLevel xfamilies = database.GetChildOfLevel("Families");
            if (xfamilies == null)
                return new List<REXFamilyType>();

            // May be null, in which case Recalculate leaves every value in the units of the file.
            CompositeLevel xunits = database.GetChildOfLevel("Units");

            List<REXFamilyType> result = new List<REXFamilyType>();

            // One family per child of Families, in file order, with no filtering or
            // de-duplication.
            foreach (CompositeLevel xRecord in xfamilies)
            {
                REXFamilyType fam = CreateFamilyTypeCompositeBased(xRecord, xunits, dbName, dir);
                result.Add(fam);
            }

            return result;
        }
        private REXFamilyType CreateFamilyTypeCompositeBased(CompositeLevel xmlRecord, CompositeLevel units, string dbName, string dir)
        {
            REXFamilyType f = new T_REXFamilyType() as REXFamilyType;
            if (f != null)
            {
                // The record's element name is stored in whichever field the settings map to the
                // xmlName key.
                FieldParams prm = _Settings.GetParamsForDatabaseName(CompositeLevel.xmlName, m_CategoryName);
                if (prm != null)
                    f.Description.SetValue(prm.name, xmlRecord.name);
                //Attribute Values
                foreach (string key in xmlRecord.Attributes.Keys)
                {
                    // Attributes are applied before child elements, so when both map to the same
                    // field the child element's value wins.
                    string value = xmlRecord.Attributes[key];
                    prm = _Settings.GetParamsForDatabaseName(key, m_CategoryName);
                    if (prm != null)
                    {
                        object obj = ConvertValue(prm, value);
                        // fromInterface is true, so values read from the file are converted from
                        // the unit symbols in the file to base units.
                        obj = Recalculate(prm, obj, true, units);
                        f.Description.SetValue(prm.name, obj);
                    }
                }
                //Values
                foreach (CompositeLevel xdata in xmlRecord)
                {
                    // A child without a value passes null on, and ConvertValue returns that null
                    // unchanged.
                    string value = xdata.value != null ? xdata.value.ToString() : null;
                    prm = _Settings.GetParamsForDatabaseName(xdata.level, m_CategoryName);
                    if (prm != null)
                    {
                        object obj = ConvertValue(prm, value);
                        obj = Recalculate(prm, obj, true, units);
                        f.Description.SetValue(prm.name, obj);
                    }
                }

                //Path for external content
                REXDBDescription rdb = f.Description as REXDBDescription;
                // Stores where the family came from, so that GetFamily and GetDBList can later
                // reload the same file from the description alone.
                rdb.DBName = dbName;
                rdb.Directory = dir;
            }
            return f;
        }


        protected object ConvertValue(FieldParams param, object value)
        {
            // The target type comes from the parameter's unit name, not from the value itself.
            EnumDataTypes type = GeneralFunctions.GetDataType(param.unitName);

            // Null and empty values skip conversion and are returned as they are.
            if (value != null && value.ToString() != "")
            {
                switch (type)
                {
                    case EnumDataTypes.eString:
                        return value.ToString();
                    case EnumDataTypes.eInt:
                        // For example, "12" on an integer field becomes the int 12; a text that is
                        // not a number makes Convert.ToInt32 throw.
                        return Convert.ToInt32(value);
                    case EnumDataTypes.eDbl:
                        if (value is Double)
                            return Convert.ToDouble(value);
                        else
                            return GeneralFunctions.GetDouble(value.ToString());
                }
            }
            // Data types other than string, int and double also end up here, with the value
            // unchanged.
            return value;
        }
        protected object Recalculate(FieldParams param, object value, bool fromInterface, CompositeLevel units)
        {
            EnumDataTypes type = GeneralFunctions.GetDataType(param.unitName);

            // Only double fields are rescaled; strings, integers and null values pass through
            // untouched.
            if (units != null && value != null && type == EnumDataTypes.eDbl)
            {
                double v = Convert.ToDouble(value);

                // Looks for the Units child whose type attribute equals the field's unit name; the
                // unit symbol is that child's text, or failing that its symbol attribute.
                CompositeLevel xunit = units.GetChildOfAttribute("type", param.unitName);
                if (xunit != null)
                {
                    string symbol = "";

                    if (xunit.value != null)
                    {
                        symbol = xunit.value.ToString();
                    }
                    else
                    {
                        symbol = xunit.GetAttributeString("symbol");
                    }

                    if (!string.IsNullOrEmpty(symbol))
                    {
                        if (fromInterface)
                        {
                            // Converts from the file's unit symbol to base units; the other branch
                            // does the reverse.
                            return _Settings.GetBaseFromInterface(symbol, v, param.power, param.unitName);
                        }
                        else
                        {
                            return _Settings.GetInterfaceFromBase(symbol, v, param.power, param.unitName);
                        }
                    }
                }

                // Without a matching unit entry or with an empty symbol, the double is returned
                // unscaled.
                return value;
            }

            return value;
        }
        protected void FilterList(List<REXFamilyType> families, REXContentFilter filter)
        {
            // A null filter keeps every family.
            if (filter != null)
            {
                // Walks backwards so that RemoveAt does not shift elements that have not been
                // checked yet.
                for (int i = families.Count - 1; i >= 0; i--)
                {
                    if (!filter.ValidateDescription(families[i].Description))
                    {
                        families.RemoveAt(i);
                    }
                }
            }
        }
        /// <summary>
        /// Keeps only families with the same identity as description, removing the others in place.
        /// </summary>
        protected void FilterList(List<REXFamilyType> families, REXCustomDescription description, ConversionSettings settings)
        {
            for (int i = families.Count - 1; i >= 0; i--)
            {
                if (!description.IsOfSameIdentity((REXCustomDescription)families[i].Description, settings, m_CategoryName))
                {
                    families.RemoveAt(i);
                }
            }
        }


        protected REXFamilyType GetFamilyOfDescription(List<REXFamilyType> families, REXCustomDescription description, ConversionSettings settings)
        {
            // Returns the first match in list order, so with duplicates the earliest record in the
            // file wins.
            for (int i = 0; i < families.Count; i++)
            {
                if (description.IsOfSameIdentity((REXCustomDescription)families[i].Description, settings, m_CategoryName))
                {
                    return families[i];
                }
            }
            return null;
        }

        protected List<REXDBDescription> GetDescriptionsOfDescription(List<REXFamilyType> families, REXCustomDescription description, ConversionSettings settings, bool abortIfOneFound)
        {
            List<REXDBDescription> found = new List<REXDBDescription>();

            for (int i = 0; i < families.Count; i++)
            {
                if (description.IsOfSameIdentity((REXCustomDescription)families[i].Description, settings, m_CategoryName))
                {
                    found.Add(families[i].Description as REXDBDescription);
                }
                // Tested after every family, so when abortIfOneFound is true the loop returns as
                // soon as the first match is added.
                if (found.Count > 0 && abortIfOneFound)
                {
                    return found;
                }
            }
            return found;
        }
        #endregion
    }
}
