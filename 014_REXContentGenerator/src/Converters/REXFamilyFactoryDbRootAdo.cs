/*
 * Turns rows of section or material databases into REX family types and database descriptions.
 * Every public entry point first checks the database name with ValidateDB, then branches on
 * _Settings.DatabaseAccess. The ADO branch reads an .mdb file through the shared _DBaseFactory and
 * _TableManager. The DbRoot branch opens database objects that are cached per file path in
 * DbRootDictionary under locker2, and releases them after each action or in Close. Unit settings
 * per database are cached in PropertiesDictionary. Searches over many databases can run on one
 * thread per processor; each thread takes a strided slice of the name list and merges its results
 * into one shared list under locker.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using DAO;
using REX.Common.ADO;
using REX.Common.DbRoot;
using REX.ContentGenerator;
using REX.ContentGenerator.Families;

using EDataBaseAccess = REX.ContentGenerator.Converters.EDBAccess;
using ELogicOperator = REX.ContentGenerator.Converters.REXContentLogicFilter.ELogicOperator;

namespace REX.ContentGenerator.Converters
{
    /// <summary>
    /// Derived classes supply the hooks that build empty descriptions and families, turn a
    /// description into query criteria, and copy row values into descriptions and family
    /// properties. This base class owns database access, query construction and threading.
    /// </summary>
    abstract class REXFamilyFactoryDbRootAdo : REXFamilyFactory
    {
        /// <summary>
        /// Reinitialised with InitAccessBase(dbPath) before each ADO query, so _TableManager always
        /// reads the file that was initialised last.
        /// </summary>
        protected DBaseFactory _DBaseFactory;
        /// <summary>
        /// Bound to the Table name and to _DBaseFactory in the constructor, so every ADO query
        /// reads that one table of whichever file the factory points at.
        /// </summary>
        protected DTableMng _TableManager;
        /// <summary>
        /// Opened DbRoot databases keyed by the exact full path string. It is created lazily in
        /// GetDBRootDB, accessed under locker2 there and in ReleaseDBRootDB, and its values are
        /// released in Close.
        /// </summary>
        protected Dictionary<string, DbDatabaseClass> DbRootDictionary;
        /// <summary>
        /// Unit parameters per database path, filled on first request by GetProperties and emptied
        /// by Close so they are read again afterwards.
        /// </summary>
        protected Dictionary<string, REXDBParams> PropertiesDictionary;

        /// <summary>
        /// Table name used in the table manager and in every DbRoot SELECT statement, and to find
        /// column indexes and the table index.
        /// </summary>
        protected string Table;
        /// <summary>
        /// locker serialises the merge of per-thread results into the shared result list in
        /// GetDBList(object). locker2 guards DbRootDictionary.
        /// </summary>
        protected object locker;
        protected object locker2;
        protected object locker3;
        #region abstract
        public abstract REXDBDescription GetNewDescription();
        public abstract REXDBDescription GetNewDescription(string dir, string dbName, DTableDataObjectCollection objCol);
        public abstract REXFamilyType GetNewFamily();
        /// <summary>
        /// Must match a description against a DbRoot row, using ColumnDict to find column positions
        /// by name.
        /// </summary>
        public abstract bool CompareRows(bool certified, REXDescription ft, IDbRootLib.IDbTableRow row, IDbRootLib.DbDatabase db, Dictionary<string, int> ColumnDict);

        /// <summary>
        /// Copies one DbRoot row into dbd. The recalc flag is true when building families and false
        /// when only listing matching descriptions.
        /// </summary>
        public abstract void FillDBDescription(IDbRootLib.IDbDatabase db, IDbRootLib.IDbTableRow row, REXDBDescription dbd, string dir, string dbname, bool recalc, int tableIndex, Dictionary<string, int> ColumnDict, bool forMapping);

        public abstract void RecalculatDBDesc(REXDBDescription secdbd, string DBPath, string DBName, bool fromInterface);

        /// <summary>
        /// Turns the description db into query criteria in col. Every caller skips querying when ok
        /// comes back false.
        /// </summary>
        public abstract void FillDBObjectCollection(bool certified, REXDescription db, DTableDataObjectCollection col, out bool ok);

        public abstract void FillFamilyTypeProperties(REXFamilyType fam, DTableDataObjectCollection col, string path, string dbName);
        public abstract void FillFamilyTypeProperties(REXFamilyType fam, IDbRootLib.IDbTableRow row, string path, string dbName);

        /// <summary>
        /// Name-level check. Every public lookup calls it before touching any file, so a rejected
        /// name never opens a database.
        /// </summary>
        public abstract bool ValidateDB(string dbName);
        #endregion

        /// <summary>
        /// The base class receives settings and category. The table name is stored both in the
        /// table manager and in Table for the DbRoot queries.
        /// </summary>
        public REXFamilyFactoryDbRootAdo(string TableName, RexConversionSettings Settings, ECategoryType category) : base(Settings,category)
        {
            _DBaseFactory = new DBaseFactory();
            _TableManager = new DTableMng(TableName, _DBaseFactory);
            _Settings = Settings;
            Table = TableName;
            locker = new object();
            locker2 = new object();
            locker3 = new object();
        }
        /// <summary>
        /// Accepts only an opened database whose header category equals DBRootCategory. For any
        /// category other than SECTION_DB or MATERIAL that value is an empty string, so only
        /// headers with an empty category pass.
        /// </summary>
        public virtual bool ValidateDB(IDbRootLib.IDbDatabase db)
        {
            if (db != null && db.Header.Category == DBRootCategory)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Convenience overload that fixes forMapping to false. Single-family and list lookups use
        /// it, while GetAllFamiliesDbRoot passes the caller's flag to the full overload.
        /// </summary>
        public virtual void FillDBDescription(IDbRootLib.IDbDatabase db, IDbRootLib.IDbTableRow row, REXDBDescription dbd, string dir, string dbname, bool recalc, int tableIndex, Dictionary<string, int> ColumnDict)
        {
            FillDBDescription(db, row, dbd, dir, dbname, recalc, tableIndex, ColumnDict, false);
        }


        /// <summary>
        /// Header category string that ValidateDB(db) expects for this factory's category.
        /// </summary>
        protected string DBRootCategory
        {
            get
            {
                switch (myCategory)
                {
                    case ECategoryType.SECTION_DB: return "Profiles";
                    case ECategoryType.MATERIAL: return "Materials";
                    default: return "";
                }
            }
        }

        /// <summary>
        /// Two-stage check. After the name test, ADO validates by name only, while DbRoot opens the
        /// file to compare its header category. It returns false when the DbRoot file does not
        /// exist, because GetDBRootDB then yields null.
        /// </summary>
        public virtual bool ValidateDB(string dbName, string directory)
        {
            if (!ValidateDB(dbName))
            {
                return false;
            }
            else
            {
                if (_Settings.DatabaseAccess == EDataBaseAccess.ADO)
                {
                    return ValidateDBADO(dbName);
                }
                else
                {
                    // Opening here also caches the database in DbRootDictionary; this method does
                    // not release it.
                    IDbRootLib.IDbDatabase db = GetDBRootDB(directory, dbName);
                    if (db != null)
                    {
                        return ValidateDB(db);
                    }
                }

            }
            return false;
        }
        /// <summary>
        /// The default accepts every name. The ADO methods call it after confirming that the .mdb
        /// file exists, so overrides can reject a database by name.
        /// </summary>
        public virtual bool ValidateDBADO(string dbName)
        {
            return true;
        }
        public override object GetProperty(string dir, string dbName, string name)
        {
            // Builds the same path string that GetProperties uses as its cache key, so repeated
            // calls for one database hit the cache.
            string dbPath = System.IO.Path.Combine(dir, dbName + GetExt());
            REXDBParams par = GetProperties(dbPath, dbName);
            if (par != null)
            {
                // A property name is looked up in the cached unit parameters, for example a unit
                // key or "material".
                return par.GetObject(name);
            }
            return null;
        }
        /// <summary>
        /// Releases every cached DbRoot database without removing the entries from the dictionary,
        /// and empties the unit cache so the next lookup reads properties again.
        /// </summary>
        public override void Close()
        {
            if (DbRootDictionary != null)
            {
                foreach (var item in DbRootDictionary.Values)
                {
                    item.Release();
                }
            }
            if (PropertiesDictionary != null)
            {
                PropertiesDictionary.Clear();
            }
        }
        /// <summary>
        /// Return list of possible REXDBDescriptions
        /// </summary>
        /// <param name="obj">Family instance</param>
        /// <returns></returns>
        public override List<REXDBDescription> GetDBList(REXFamilyType obj, List<string> dbnameList, string dir)
        {

            // One worker thread per logical processor. With 8 processors there are 8 workers,
            // however many databases there are.
            int count = Environment.ProcessorCount;
            // Names failing ValidateDB are dropped here, so neither the sequential nor the
            // threaded path sees them.
            List<string> allDBs = GetValidatedDBList(dbnameList);
            // Threads are used only with DbRoot access, at least two processors and MultiThread
            // enabled. Otherwise the base class searches sequentially over the validated names.
            if (count < 2 || _Settings.DatabaseAccess == EDataBaseAccess.ADO || !_Settings.MultiThread)
            {
                return base.GetDBList(obj, allDBs, dir);

            }
            List<REXDBDescription> res = new List<REXDBDescription>();
            // A family without a description, or with one that is not a REXDBDescription, yields
            // an empty list and no thread is started.
            if (obj.Description == null)
            {
                return res;
            }
            REXDBDescription DBDesc = obj.Description as REXDBDescription;
            if (DBDesc == null)
            {
                return res;
            }
            // The database named in the family's own description is searched first, on this
            // thread. If it matches and MultiSearch is off, no other database is searched.
            if (DBDesc.DBName != "" && allDBs.Contains(DBDesc.DBName))
            {
                List<REXDBDescription> l = GetDBList(obj, DBDesc.DBName, dir);
                if (l != null && l.Count > 0)
                {
                    res.AddRange(l);
                    if (!_Settings.MultiSearch)
                    {
                        return res;
                    }
                }

            }
            // A copy without the preferred database keeps the threads from searching it again.
            // Remove does nothing when DBName is empty or is not in the list.
            List<string> newDbList = new List<string>(allDBs);
            newDbList.Remove(DBDesc.DBName);
            List<Thread> threadList = new List<Thread>();
            // Worker i takes names at i, i+count, i+2·count and so on. With 4 workers and 10
            // names, worker 0 gets 0,4,8, worker 1 gets 1,5,9, worker 2 gets 2,6 and worker 3 gets
            // 3,7. All of them append to res.
            for (int i = 0; i < count; i++)
            {
                MultiThreadSearch o = new MultiThreadSearch(obj, newDbList, dir, res, i, count, MultiThreadSearch.EMode.DBListFromFamily);
                Thread t = new Thread(new ParameterizedThreadStart(GetDBList));
                threadList.Add(t);
                t.Start(o);

            }
            // Joining every worker guarantees res is complete before it is returned. The order of
            // entries follows the order in which threads merged their results.
            foreach (var item in threadList)
            {
                item.Join();
            }
            return res;
        }
        /// <summary>
        /// The same thread split for many families at once, with no preferred database. In this
        /// mode the workers never stop early, even when MultiSearch is off.
        /// </summary>
        public override List<REXDBDescription> GetDBList(List<REXFamilyType> obj, List<string> dbnameList, string dir)
        {
            int count = Environment.ProcessorCount;
            List<string> allDBs = GetValidatedDBList(dbnameList);
            if (count < 2 || _Settings.DatabaseAccess == EDataBaseAccess.ADO || !_Settings.MultiThread)
            {
                return base.GetDBList(obj, allDBs, dir);
            }
            List<REXDBDescription> res = new List<REXDBDescription>();
            List<string> newDbList = new List<string>(allDBs);
            List<Thread> threadList = new List<Thread>();
            for (int i = 0; i < count; i++)
            {
                // Every worker shares newDbList and res. The id and count arguments define each
                // worker's stride through the names.
                MultiThreadSearch o = new MultiThreadSearch(obj, newDbList, dir, res, i, count, MultiThreadSearch.EMode.DBListFromMultiFamily);
                Thread t = new Thread(new ParameterizedThreadStart(GetDBList));
                threadList.Add(t);
                t.Start(o);

            }
            foreach (var item in threadList)
            {
                item.Join();
            }
            return res;
        }


        /// <summary>
        /// Return Specific FamilyType based on description.
        /// Return null if Not any Xref found
        /// </summary>
        /// <param name="DBdesc">objDescrition</param>
        /// <param name="el">Type of element</param>
        /// <param name="mat">Material of element</param>
        /// <returns></returns>
        public override REXFamilyType GetFamily(REXDBDescription DBdesc, EElementType el, EMaterial mat)
        {
            // An invalid name returns null without opening anything. Otherwise the access mode
            // picks the ADO or the DbRoot lookup.
            if (!ValidateDB(DBdesc.DBName))
            {
                return null;
            }

            if (_Settings.DatabaseAccess == EDataBaseAccess.ADO)
            {
                return GetFamilyADO(DBdesc, el, mat);
            }
            else
            {
                return GetFamilyDbRoot(DBdesc, el, mat);
            }



        }
        /// <summary>
        ///  Return List Of All REXFamilyTypes in one DB
        /// </summary>
        /// <param name="dir">Path to DBFile</param>
        /// <param name="dbname">name of DbFile</param>
        /// <returns></returns>
        /// 
        public override List<REXFamilyType> GetAllFamilies(string dir, string dbname, REXContentFilter filter, bool forMapping)
        {

            // An invalid name gives an empty list. The ADO branch can still return null (missing
            // file or no rows), while the DbRoot branch always returns a list.
            if (!ValidateDB(dbname))
            {
                return new List<REXFamilyType>();
            }
            if (_Settings.DatabaseAccess == EDataBaseAccess.ADO)
            {
                return GetAllFamiliesADO(dir, dbname, filter, forMapping);
            }
            return GetAllFamiliesDbRoot(dir, dbname, filter, forMapping);


        }
        public override List<REXDBDescription> GetDBList(REXFamilyType obj, string dbname, string dir)
        {

            // An invalid name gives an empty list. Both underlying variants can return null when
            // the file is missing or cannot be opened.
            if (!ValidateDB(dbname))
            {
                return new List<REXDBDescription>();
            }
            if (_Settings.DatabaseAccess == EDataBaseAccess.ADO)
            {
                return GetDBListADO(obj, dbname, dir);

            }
            return GetDBListDbRoot(obj, dbname, dir);
        }


        public override List<REXDBDescription> GetDBList(List<REXFamilyType> obj, string dbname, string dir)
        {

            // List variant of the same dispatch. Here the ADO branch returns an empty list for a
            // missing file, while the DbRoot branch returns null when the database cannot be
            // opened.
            if (!ValidateDB(dbname))
            {
                return new List<REXDBDescription>();
            }
            if (_Settings.DatabaseAccess == EDataBaseAccess.ADO)
            {
                return GetDBListADO(obj, dbname, dir);
            }
            return GetDBListDbRoot(obj, dbname, dir);
        }


        /// <summary>
        /// Recursively turns a filter tree into a WHERE condition without the keyword. Any filter
        /// that is not a REXContentParamFilter is cast to REXContentLogicFilter, and that cast
        /// throws InvalidCastException for other filter types.
        /// </summary>
        protected string GetSQLCondition(REXContentFilter filter, string dbPath, string dbName, bool caseSensitive)
        {
            if (filter is REXContentParamFilter)
            {
                return GetSQLConditionParamFilter((REXContentParamFilter)filter, dbPath, dbName, caseSensitive);                
            }
            else
            {
                return GetSQLConditionLigicFilter((REXContentLogicFilter)filter, dbPath, dbName, caseSensitive);
            }            
        }
        /// <summary>
        /// Joins the non-empty child conditions, each in parentheses, with the filter's operator.
        /// Children "A", "" and "B" under Or give "(A) OR (B)". If every child is empty the result
        /// is "", and callers then query without a WHERE clause.
        /// </summary>
        private string GetSQLConditionLigicFilter(REXContentLogicFilter logicFilter, string dbPath, string dbName, bool caseSensitive)
        {
            string res = "";
            foreach (REXContentFilter filter in logicFilter.Filters)
            {
                string conStr = GetSQLCondition(filter, dbPath, dbName, caseSensitive);
                if (!string.IsNullOrEmpty(conStr))
                {
                    if (!string.IsNullOrEmpty(res))
                    {
                        // Any operator other than Or is joined as AND.
                        if(logicFilter.LogicOperator == ELogicOperator.Or)
                        {
                            res += " OR ";
                        }
                        else
                        {
                            res += " AND ";
                        }
                    }
                    res += "(" + conStr + ")";
                }
            }

            return res;
        }
        /// <summary>
        /// Builds one comparison for a single parameter. It returns "" when the constraint is null,
        /// the field has no FieldParams, the database parameters are null, the data type is
        /// unhandled or the double conversion throws; an empty result means no restriction.
        /// </summary>
        private string GetSQLConditionParamFilter(REXContentParamFilter filter, string dbPath, string dbName, bool caseSensitive)
        {
            if (filter.ConstraintValue != null)
            {
                FieldParams fPar = _Settings.GetParamsForField(filter.ParamName,myCategory);
                if (fPar != null)
                {
                        // The data type comes from the field's unit name and decides how the
                        // constraint value is written into SQL.
                        EnumDataTypes dataType = GeneralFunctions.GetDataType(fPar.unitName);                       

                    REXDBParams dbParams = GetProperties(dbPath, dbName);
                    if (dbParams != null)
                    {
                        string val = "";
                        switch (dataType)
                        {
                            case EnumDataTypes.eString:
                                {
                                  // Single quotes are doubled inside a quoted literal, so O'Neil
                                  // becomes 'O''Neil'.
                                  val = "'" + filter.ConstraintValue.ToString().Replace("'", "''") + "'";
                                    break;
                                }
                            case EnumDataTypes.eInt:
                                {
                                   val = filter.ConstraintValue.ToString();
                                    break;
                                }
                            case EnumDataTypes.eDbl:
                                {
                                   
                                    // The number is converted with the database's unit for this
                                    // field and the field's power before
                                    // GeneralFunctions.GetDouble formats it. Any exception leaves
                                    // val empty, which drops the condition.
                                    try
                                    {
                                        double fil = Convert.ToDouble(filter.ConstraintValue);
                                        string name = dbParams.GetString(fPar.unitName);
                                        fil = GetInterfaceFromBase(filter.ParamName, fil, dbPath, dbName, dbParams, fPar);
                                        val = GeneralFunctions.GetDouble(fil);
                                    }
                                    catch (Exception) { }

                                    break;
                                }
                            default:
                                break;
                        }
                        if (!string.IsNullOrEmpty(val))
                        {
                            // FormatSQL receives the formatted value, an empty second argument,
                            // the case flag and the type, and builds the actual comparison text.
                            return filter.FormatSQL(val, "", caseSensitive, dataType);
                        }
                    }

                }
            }
            return "";
        }
        /// <summary>
        /// Keeps the input order and any duplicates, and uses only the name-level ValidateDB.
        /// </summary>
        public List<string> GetValidatedDBList(List<string> dbnames)
        {
            List<string> res = new List<string>();
            foreach (string item in dbnames)
            {
                if (ValidateDB(item))
                {
                    res.Add(item);
                }
            }
            return res;
        }
        /// <summary>
        /// Maps each field name of Table to its position in the table descriptor. For duplicate
        /// names the first position wins, and lookups are case-sensitive with the default string
        /// comparer.
        /// </summary>
        public Dictionary<string, int> GetIndexColumns(IDbRootLib.IDbDatabase db)
        {
            IDbRootLib.DbTableDescr descr = db.TableDescrByName(Table);
            Dictionary<string, int> dict = new Dictionary<string, int>(descr.FieldsCount);
            for (int j = 0; j < descr.FieldsCount; j++)
            {
                string name = ((IDbRootLib.DbFieldDescr)descr.FieldByIndex(j)).Name;
                if (!dict.ContainsKey(name))
                {
                    dict.Add(name, j);
                }
            }
            return dict;
        }
        /// <summary>
        /// Returns -1 when dict is null or has no such column. FillDescription skips negative
        /// indexes.
        /// </summary>
        public int GetIndexOfColumn(IDbRootLib.IDbDatabase db, string columnName, Dictionary<string, int> dict)
        {
            if (dict != null)
            {

                if (dict.ContainsKey(columnName))
                {
                    return dict[columnName];
                }

            }
            return -1;
        }



        /// <summary>
        /// ADO lookup. It always uses the .mdb extension, builds criteria from DBdesc with
        /// certified=true, and uses only the first matching row. It returns null when the file is
        /// missing, validation fails, criteria cannot be built or no row matches.
        /// </summary>
        public REXFamilyType GetFamilyADO(REXDBDescription DBdesc, EElementType el, EMaterial mat)
        {
            REXFamilyType fam = GetNewFamily();
            fam.ElementType = el;
            string dbPath = System.IO.Path.Combine(DBdesc.Directory, DBdesc.DBName + ".mdb");
            if (System.IO.File.Exists(dbPath) && ValidateDBADO(DBdesc.DBName))
            {
                // Points the shared factory at this file. This must happen before any
                // _TableManager query, or the query reads the previously initialised database.
                _DBaseFactory.InitAccessBase(dbPath);
                DTableDataObjectCollection col = new DTableDataObjectCollection(false);
                bool ok;
                this.FillDBObjectCollection(true, DBdesc, col, out ok);
                if (ok)
                {
                    // Only the first row returned is used, so further matches are ignored.
                    List<System.Data.DataRow> res = _TableManager.GetObjectsSQL(col.GetSQLQuestion(false,true, false));
                    if (res.Count > 0)
                    {
                        System.Data.DataRow item = res[0];
                        // Two collections are built from the same row: one feeds the new
                        // description, the other the family properties.
                        DTableDataObjectCollection col2 = new DTableDataObjectCollection(item);
                        REXDBParams dbParams = new REXDBParams();
                        // The directory is passed as an empty string, and DBName is assigned from
                        // the caller's description after unit recalculation.
                        REXDBDescription desc = GetNewDescription("", DBdesc.DBName, new DTableDataObjectCollection(item));
                        this.RecalculatDBDesc(desc, dbPath, DBdesc.DBName, true); // recalculate units
                        desc.DBName = DBdesc.DBName;
                        fam.Description = desc;
                        fam.Certified = true;
                        fam.Material = mat;
                        this.FillFamilyTypeProperties(fam, col2, dbPath,DBdesc.DBName);
                        return fam;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Builds a family for every row, optionally filtered. It returns null rather than an empty
        /// list when the file is missing, validation fails or no row is found, so callers must
        /// handle null.
        /// </summary>
        public List<REXFamilyType> GetAllFamiliesADO(string dir, string dbname, REXContentFilter filter, bool forMapping)
        {
            List<REXFamilyType> res = new List<REXFamilyType>();
            string dbPath = System.IO.Path.Combine(dir, dbname + ".mdb");
            if (System.IO.File.Exists(dbPath) && ValidateDBADO(dbname))
            {
                _DBaseFactory.InitAccessBase(dbPath);
                List<System.Data.DataRow> datarows;
                // No filter, or a filter that yields no condition, reads the whole table.
                if (filter == null)
                {
                    datarows = _TableManager.GetObjectsSQL();
                }
                else
                {
                    string condit = GetSQLCondition(filter, dbPath, dbname, true);
                    if (string.IsNullOrEmpty(condit))
                    {
                        datarows = _TableManager.GetObjectsSQL();
                    }
                    else
                    {
                        // A condition such as "(A) AND (B)" becomes the clause "WHERE (A) AND
                        // (B)".
                        string sql = "WHERE " + condit;
                        datarows = _TableManager.GetObjectsSQL(sql);
                    }
                }

                if (datarows.Count > 0)
                {
                    foreach (System.Data.DataRow item in datarows)
                    {
                        REXFamilyType fam = GetNewFamily();
                        // Rows read in bulk carry no element type or material. Both are set to
                        // UNKNOWN, and every family is marked certified.
                        fam.ElementType =  EElementType.UNKNOWN;
                        
                        DTableDataObjectCollection col2 = new DTableDataObjectCollection(item);
                        REXDBParams dbParams = new REXDBParams();
                        REXDBDescription desc = GetNewDescription("", dbname, new DTableDataObjectCollection(item));
                        this.RecalculatDBDesc(desc, dbPath, dbname, true); // recalculate units
                        desc.DBName = dbname;
                        fam.Description = desc;
                        fam.Certified = true;
                        fam.Material = EMaterial.UNKNOWN;
                        this.FillFamilyTypeProperties(fam, col2, dbPath, dbname);
                        res.Add(fam);
                    }
                    return res;


                }
            }
            return null;
        }
        /// <summary>
        /// Returns descriptions in this database that match the family's criteria, built with the
        /// family's GetDbCertifyIdentity as the certified flag. It returns null when the family has
        /// no description, the file is missing or criteria cannot be built.
        /// </summary>
        public List<REXDBDescription> GetDBListADO(REXFamilyType obj, string dbname, string dir)
        {
            REXFamilyType fam = (REXFamilyType)obj;
            if (fam.Description != null)
            {
                string dbPath = System.IO.Path.Combine(dir, dbname + ".mdb");
                if (System.IO.File.Exists(dbPath) && ValidateDBADO(dbname))
                {
                    _DBaseFactory.InitAccessBase(dbPath);
                    DTableDataObjectCollection col = new DTableDataObjectCollection(false);
                    bool ok;
                    this.FillDBObjectCollection(obj.GetDbCertifyIdentity(), fam.Description, col, out ok);
                    if (ok)
                    {
                        List<System.Data.DataRow> objs = _TableManager.GetObjectsSQL(col);
                        List<REXDBDescription> desc = new List<REXDBDescription>();
                        foreach (System.Data.DataRow item in objs)
                        {
                            // Each matching row becomes a description carrying dir and dbname.
                            // Unless MultiSearch is on, only the first is kept.
                            desc.Add(GetNewDescription(dir, dbname, new DTableDataObjectCollection(item)));
                            if (!_Settings.MultiSearch)
                            {
                                break;
                            }
                        }
                        return desc;
                    }

                }
            }
            return null;
        }
        /// <summary>
        /// Combines all families into a single query: each family's criteria in parentheses, joined
        /// by OR. Families A and B give " WHERE (A) OR (B)". Families whose criteria fail are
        /// skipped, and if none succeed an empty list is returned without querying.
        /// </summary>
        public List<REXDBDescription> GetDBListADO(List<REXFamilyType> list, string dbname, string dir)
        {
            string dbPath = System.IO.Path.Combine(dir, dbname + ".mdb");
            if (System.IO.File.Exists(dbPath) && ValidateDBADO(dbname))
            {
                _DBaseFactory.InitAccessBase(dbPath);
                string SQLquestion = " WHERE ";
                bool SQLq = false;

                for (int j = 0; j < list.Count; j++)
                {
                    REXFamilyType fam = list[j];
                    DTableDataObjectCollection col = new DTableDataObjectCollection(false);
                    bool ok;
                    this.FillDBObjectCollection(fam.GetDbCertifyIdentity(), fam.Description, col, out ok);
                    if (ok)
                    {
                        if (SQLq)
                        {
                            SQLquestion += " OR ";
                        }
                        SQLquestion += "(";
                        // The three GetSQLQuestion flags here differ from the DbRoot list variant,
                        // which passes true as the last one.
                        SQLquestion += col.GetSQLQuestion(false, false, false) + ")";
                        SQLq = true;
                    }
                }
                List<REXDBDescription> desc = new List<REXDBDescription>();
                if (!SQLq)
                {
                    return desc;
                }
                List<System.Data.DataRow> objs = _TableManager.GetObjectsSQL(SQLquestion);
                foreach (System.Data.DataRow item in objs)
                {
                    desc.Add(GetNewDescription(dir, dbname, new DTableDataObjectCollection(item)));
                    if (!_Settings.MultiSearch)
                    {
                        break;
                    }
                }
                return desc;

            }
            // Unlike the single-family ADO variant, a missing file gives an empty list here, not
            // null.
            return new List<REXDBDescription>();
        }

        /// <summary>
        /// Case-insensitive linear search by table name. It returns null when no table matches.
        /// </summary>
        public IDbRootLib.DbTableData GetTable(string name, IDbRootLib.DbDatabase db)
        {
            string lowerCase = name.ToLower();
            for (int j = 0; j < db.TablesCount; j++)
            {
                if (lowerCase == db.TableName(j).ToLower())
                {
                    return db.TableDataByIndex(j);
                }
            }
            return null;
        }

        /// <summary>
        /// Same case-insensitive search, but returns the index, or -1 when not found. It is used
        /// with result-table names that db.Query hands back.
        /// </summary>
        public int GetTableIndex(string name, IDbRootLib.IDbDatabase db)
        {
            string lowerCase = name.ToLower();
            for (int j = 0; j < db.TablesCount; j++)
            {
                if (lowerCase == db.TableName(j).ToLower())
                {
                    return j;
                }
            }
            return -1;
        }
        /// <summary>
        /// Enumerates desc as PropertyInfo items and copies the same-named column value into each
        /// property. A value is skipped when its text is empty or equals any entry in
        /// forbiddenToString. Exceptions are swallowed per property, so a failed assignment leaves
        /// only that property unchanged.
        /// </summary>
        protected void FillDescription(IDbRootLib.IDbDatabase db, IDbRootLib.IDbTableRow row, REXDescription desc, int tableIndex, List<string> forbiddenToString, Dictionary<string, int> dict)
        {

            foreach (object item in desc)
            {
                System.Reflection.PropertyInfo pInfo = item as System.Reflection.PropertyInfo;

                int index = GetIndexOfColumn(db, pInfo.Name, dict);
                if (index >= 0)
                {
                    IDbRootLib.DbFieldValue fVal = row.FieldByIndex(index);
                    if (fVal != null)
                    {
                        try
                        {
                            bool ok = true;
                            string fValString = fVal.Value.ToString();
                            if (forbiddenToString != null)
                            {
                                foreach (string item3 in forbiddenToString)
                                {
                                    if (fValString == item3)
                                    {
                                        ok = false;
                                        break;
                                    }
                                }
                            }
                            // With forbiddenToString = {"-"}, a field holding "-" leaves the
                            // property at its previous value, and so does an empty field.
                            if (fValString != "" & ok)
                            {
                                // The raw field value is assigned, not its string form. A type
                                // that does not fit the property throws, and the catch below
                                // ignores it.
                                pInfo.SetValue(desc, fVal.Value, null);
                            }
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Return Specific FamilyType based on description.
        /// Return null if Not any Xref found
        /// </summary>
        /// <param name="DBdesc">objDescrition</param>
        /// <param name="el">Type of element</param>
        /// <param name="mat">Material of element</param>
        /// <returns></returns>
        public REXFamilyType GetFamilyDbRoot(REXDBDescription DBdesc, EElementType el, EMaterial mat)
        {
            // newDesc is created once and filled from the first result row only, because the loop
            // returns on its first pass.
            REXDBDescription newDesc = GetNewDescription();
            REXFamilyType fam = GetNewFamily();
            fam.ElementType = el;
            // A database that cannot be opened (missing file, rejected path or failed creation)
            // gives null before anything is released.
            IDbRootLib.IDbDatabase db = GetDBRootDB(DBdesc.Directory, DBdesc.DBName);
            if (db == null)
                return null;

            try
            {
                if (ValidateDB(db))
                {
                    var dict = GetIndexColumns(db);
                    string dbPath = System.IO.Path.Combine(DBdesc.Directory, DBdesc.DBName + GetExt());
                    DTableDataObjectCollection col = new DTableDataObjectCollection(false);
                    bool ok;
                    FillDBObjectCollection(true, DBdesc, col, out ok);
                    if (ok)
                    {
                        // Name starts as the SQL text and is passed by ref, so Query can hand back
                        // the name under which the result table is stored. That name is then used
                        // to fetch the rows and the table index.
                        string SQLquestion = ("SELECT * FROM " + Table + " " + col.GetSQLQuestion());
                        string Name = SQLquestion;
                        db.Query(SQLquestion, ref Name);
                        IDbRootLib.DbTableData tableData = db.TableDataByName(Name);
                        for (int j = 0; j < tableData.RowsCount; j++)
                        {
                            // recalc is true here. The column dictionary comes from the base
                            // Table, while the table index comes from the query result.
                            FillDBDescription(db, tableData.Row(j), newDesc, DBdesc.Directory, DBdesc.DBName, true, GetTableIndex(Name, db), dict);
                            // recalculate units
                            fam.Description = newDesc;
                            fam.Certified = true;
                            this.FillFamilyTypeProperties(fam, tableData.Row(j), dbPath, DBdesc.DBName);
                            // A known material from the caller overrides whatever
                            // FillFamilyTypeProperties set. UNKNOWN keeps the filled-in value.
                            if (mat != EMaterial.UNKNOWN)
                            {
                                fam.Material = mat;
                            }
                            // The success path releases before returning. Failures reach the
                            // release below, after any exception has been reported through
                            // _Settings.Error.
                            if (_Settings.ReleaseDBAfterEachAction)
                            {
                                ReleaseDBRootDB(DBdesc.Directory, DBdesc.DBName);
                            }
                            return fam;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _Settings.Error(ex.Message);
            }
            if (_Settings.ReleaseDBAfterEachAction)
            {
                ReleaseDBRootDB(DBdesc.Directory, DBdesc.DBName);
            }
            return null;
        }
        /// <summary>
        /// Builds a certified family for every row, optionally filtered. It returns an empty list
        /// when the database cannot be opened, the category does not match or an exception occurs.
        /// </summary>
        public List<REXFamilyType> GetAllFamiliesDbRoot(string dir, string dbname, REXContentFilter filter, bool forMapping)
        {
            List<REXFamilyType> flist;
            IDbRootLib.IDbDatabase db = GetDBRootDB(dir, dbname);
            if (db == null)

                return new List<REXFamilyType>();
            try
            {
                if (ValidateDB(db))
                {
                    var dict = GetIndexColumns(db);
                    string dbPath = System.IO.Path.Combine(dir, dbname + GetExt());

                    IDbRootLib.DbTableData tData;
                    // indx refers to the base table even when a filtered query result supplies the
                    // rows.
                    int indx = GetTableIndex(Table, db);
                    if (filter == null)
                    {
                        tData = db.TableDataByName(Table);
                    }
                    else
                    {
                        string condit = GetSQLCondition(filter, dbPath, dbname, true);
                        if (string.IsNullOrEmpty(condit))
                        {
                            tData = db.TableDataByName(Table);
                        }
                        else
                        {
                            // Produces, for example, "SELECT * FROM <Table> WHERE (A) OR (B)",
                            // with the result fetched by the name that Query returns.
                            string sql = ("SELECT * FROM " + Table + " WHERE " + condit);
                            string name = sql;
                            db.Query(sql, ref name);
                            tData = db.TableDataByName(name);
                        }

                    }

                    // The list capacity is preset to the row count, and every row produces exactly
                    // one family.
                    flist = new List<REXFamilyType>(tData.RowsCount);
                    for (int j = 0; j < tData.RowsCount; j++)
                    {
                        REXDBDescription newDesc = GetNewDescription();
                        REXFamilyType fam = GetNewFamily();
                        // forMapping is passed through only here; the other DbRoot lookups use the
                        // overload that fixes it to false.
                        FillDBDescription(db, tData.Row(j), newDesc, dir, dbname, true, indx, dict, forMapping);
                        // recalculate units
                        fam.Description = newDesc;
                        fam.Certified = true;
                        fam.Material = EMaterial.UNKNOWN;
                        this.FillFamilyTypeProperties(fam, tData.Row(j), dbPath, dbname);
                        flist.Add(fam);

                    }
                    if (_Settings.ReleaseDBAfterEachAction)
                    {
                        ReleaseDBRootDB(dir, dbname);

                    }
                    return flist;

                }
            }
            catch (Exception ex)
            {
                _Settings.Error(ex.Message);
            }
            if (_Settings.ReleaseDBAfterEachAction)
            {
                ReleaseDBRootDB(dir, dbname);
            }
            return new List<REXFamilyType>();
        }
        /// <summary>
        /// Returns matching descriptions from one DbRoot database, filled with recalc=false. It
        /// returns null only when the database cannot be opened. Category mismatch, missing
        /// description or an exception give an empty or partial list.
        /// </summary>
        public List<REXDBDescription> GetDBListDbRoot(REXFamilyType obj, string dbname, string dir)
        {
            List<REXDBDescription> res = new List<REXDBDescription>();
            IDbRootLib.IDbDatabase db = GetDBRootDB(dir, dbname);
            REXFamilyType fam = (REXFamilyType)obj;

            if (db == null)
            {
                return null;
            }
            try
            {
                if (ValidateDB(db))
                {
                    // A null family or a family without a description skips the query, and the
                    // list is returned empty.
                    if (fam != null && fam.Description != null)
                    {
                        var dict = GetIndexColumns(db);
                        DTableDataObjectCollection col = new DTableDataObjectCollection(false);
                        bool ok;
                        FillDBObjectCollection(obj.GetDbCertifyIdentity(), fam.Description, col, out ok);
                        if (ok)
                        {
                            string SQLquestion = ("SELECT * FROM " + Table + " " + col.GetSQLQuestion());
                            string Name = SQLquestion;
                            db.Query(SQLquestion, ref Name);
                            IDbRootLib.DbTableData tableData = db.TableDataByName(Name);


                            int indx = GetTableIndex(Name, db);
                            for (int j = 0; j < tableData.RowsCount; j++)
                            {
                                REXDBDescription newDesc = GetNewDescription();
                                FillDBDescription(db, tableData.Row(j), newDesc, dir, dbname, false, indx, dict);
                                res.Add(newDesc);
                                // Without MultiSearch only the first matching row is kept.
                                if (!_Settings.MultiSearch)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _Settings.Error(ex.Message);
            }
            // Release happens on every path after the database was opened, including after an
            // exception.
            if (_Settings.ReleaseDBAfterEachAction)
            {
                ReleaseDBRootDB(dir, dbname);
            }
            return res;
        }
        /// <summary>
        /// List variant. It ORs the criteria of all families into one query and limits it with TOP
        /// 1 when MultiSearch is off. It returns null only when the database cannot be opened.
        /// </summary>
        public List<REXDBDescription> GetDBListDbRoot(List<REXFamilyType> list, string dbname, string dir)
        {
            List<REXDBDescription> res = new List<REXDBDescription>();
            IDbRootLib.IDbDatabase db = GetDBRootDB(dir, dbname);
            if (db == null)
            {
                return null;
            }
            try
            {
                if (ValidateDB(db))
                {
                    var dict = GetIndexColumns(db);


                    // Starting from " WHERE ", each usable family adds "(criteria)" with " OR "
                    // between them. Two families give " WHERE (A) OR (B)".
                    string SQLquestion = " WHERE ";
                    bool SQLq = false;

                    for (int j = 0; j < list.Count; j++)
                    {
                        REXFamilyType fam = list[j];
                        DTableDataObjectCollection col = new DTableDataObjectCollection(false);
                        bool ok;
                        this.FillDBObjectCollection(fam.GetDbCertifyIdentity(), fam.Description, col, out ok);
                        if (ok)
                        {
                            if (SQLq)
                            {
                                SQLquestion += " OR ";
                            }
                            SQLquestion += "(";
                            SQLquestion += col.GetSQLQuestion(false, false, true) + ")";
                            SQLq = true;
                        }
                    }
                    // No family produced usable criteria, so the query is skipped and the empty
                    // list is returned.
                    if (!SQLq)
                    {
                        return res;
                    }
                    string question = "";
                    if (_Settings.MultiSearch)
                    {
                        question = "SELECT * FROM " + Table + " " + SQLquestion;
                    }
                    else
                    {
                        // TOP 1 limits the query itself, and the break below keeps a single result
                        // as well.
                        question = "SELECT TOP 1 * FROM " + Table + " " + SQLquestion;
                    }

                    string Name = question;
                    db.Query(question, ref Name);
                    IDbRootLib.DbTableData tableData = db.TableDataByName(Name);


                    int indx = GetTableIndex(Name, db);
                    for (int j = 0; j < tableData.RowsCount; j++)
                    {
                        REXDBDescription newDesc = GetNewDescription();
                        FillDBDescription(db, tableData.Row(j), newDesc, dir, dbname, false, indx, dict);
                        res.Add(newDesc);
                        if (!_Settings.MultiSearch)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _Settings.Error(ex.Message);
            }
            if (_Settings.ReleaseDBAfterEachAction)
            {
                ReleaseDBRootDB(dir, dbname);
            }
            return res;
        }

        /// <summary>
        /// Cache keyed by the exact path string. The first request reads the properties through ADO
        /// or DbRoot according to the current access mode, and that result is kept even when it is
        /// empty.
        /// </summary>
        public virtual REXDBParams GetProperties(string dbpath, string dbname)
        {
            if (PropertiesDictionary == null)
            {
                PropertiesDictionary = new Dictionary<string, REXDBParams>();
            }
            if (PropertiesDictionary.ContainsKey(dbpath))
            {
                return PropertiesDictionary[dbpath];
            }
            else
            {

                REXDBParams par;
                if (_Settings.DatabaseAccess == EDataBaseAccess.ADO)
                {
                    par = GetPropertiesADO(dbpath, dbname);
                }
                else
                {
                    par = GetPropertiesDBRoot(dbpath, dbname);
                }
                PropertiesDictionary.Add(dbpath, par);
                return par;
            }
        }
        /// <summary>
        /// Opens the file with the DAO engine and reads selected named database properties into
        /// parameters. unit_sect fills both section unit keys, unit_weight fills the mass unit and
        /// material is stored under its own name. Any exception leaves the parameters filled only
        /// as far as reading got.
        /// </summary>
        public virtual REXDBParams GetPropertiesADO(string dbpath, string dbname)
        {
            REXDBParams dbParam = new REXDBParams();
            Database db = null;
            DBEngine dbEngine = new DBEngine();
            string unitDim = "";
            string unitWeight = "";
            string unitLength = "";
            string material = "";
            try
            {
                db = dbEngine.OpenDatabase(dbpath);

                material = "";
                for (int i = 0; i < db.Properties.Count; i++)
                {

                    // Property names are compared case-sensitively, and properties with other
                    // names are ignored.
                    if (db.Properties[i].Name == "unit_sect")
                    {

                        unitDim = (string)db.Properties[i].Value;
                        dbParam.SetParam("UC_SectionDim", unitDim);
                        dbParam.SetParam("UC_SectionChar", unitDim);
                    }
                    else if (db.Properties[i].Name == "unit_long")
                    {

                        unitLength = (string)db.Properties[i].Value;
                    }
                    else if (db.Properties[i].Name == "unit_weight")
                    {
                        unitWeight = (string)db.Properties[i].Value;
                        dbParam.SetParam("UC_Mass", unitWeight);
                    }
                    else if (db.Properties[i].Name == "material")
                    {
                        material = (string)db.Properties[i].Value;
                        dbParam.SetParam("material", material);
                    }

                }

            }
            catch
            {

            }
            // Runs after the try, so an opened database is closed whether or not reading threw.
            if (db != null) { db.Close(); }

            return dbParam;
        }
        /// <summary>
        /// Reads units from row 0 of the table at index 1, with field names taken from the
        /// descriptor at the same index. A database that cannot be opened gives empty parameters.
        /// The opened database stays cached here.
        /// </summary>
        public virtual REXDBParams GetPropertiesDBRoot(string dbpath, string dbname)
        {
            REXDBParams dbParam = new REXDBParams();
            IDbRootLib.IDbDatabase db = GetDBRootDB(dbpath);
            if (db == null)
            {
                return dbParam;
            }
            
            string unitDim = "";
            string unitWeight = "";
            string unitLength = "";
            string material = "";

            for (int i = 0; i < ((IDbRootLib.IDbTableRow)((IDbRootLib.IDbTableData)db.TableData((object)1)).Row(0)).FieldsCount; i++)
            {
                // Field i of the descriptor at index 1 is assumed to line up with field i of row 0
                // in the same table.
                string fieldName = ((IDbRootLib.IDbFieldDescr)((IDbRootLib.IDbTableDescr)db.TableDescrByIndex(1)).FieldByIndex(i)).Name;

                if (fieldName == "unit_sect")
                {
                    unitDim = ((object)((IDbRootLib.IDbFieldValue)((IDbRootLib.IDbTableRow)((IDbRootLib.IDbTableData)db.TableData((object)1)).Row(0)).FieldByIndex(i)).Value).ToString();
                    dbParam.SetParam("UC_SectionDim", unitDim);
                    dbParam.SetParam("UC_SectionChar", unitDim);
                    dbParam.SetParam("UC_Surface", unitDim);
                    dbParam.SetParam("UC_SectionArea", unitDim);
                    // The power is appended after "@", so a section unit "cm" gives "cm@4" here.
                    dbParam.SetParam("UC_MomentOfInertia", unitDim + "@4");
                    // This second assignment to UC_SectionArea follows the one above, so for "cm"
                    // the stored value is "cm@2".
                    dbParam.SetParam("UC_SectionArea", unitDim + "@2");
                }
                else if (fieldName == "unit_long")
                {

                    unitLength = ((object)((IDbRootLib.IDbFieldValue)((IDbRootLib.IDbTableRow)((IDbRootLib.IDbTableData)db.TableData((object)1)).Row(0)).FieldByIndex(i)).Value).ToString();
                }
                else if (fieldName == "unit_weight")
                {
                    unitWeight = ((object)((IDbRootLib.IDbFieldValue)((IDbRootLib.IDbTableRow)((IDbRootLib.IDbTableData)db.TableData((object)1)).Row(0)).FieldByIndex(i)).Value).ToString();
                    dbParam.SetParam("UC_Mass", unitWeight);
                }
                else if (fieldName == "material")
                {
                    material = ((object)((IDbRootLib.IDbFieldValue)((IDbRootLib.IDbTableRow)((IDbRootLib.IDbTableData)db.TableData((object)1)).Row(0)).FieldByIndex(i)).Value).ToString();
                    dbParam.SetParam(fieldName, material);
                }
            }
            // Always set, even when fields are missing. "kg" and "m" give "kg/m", and a missing
            // weight field gives "/m".
            dbParam.SetParam("UC_MassDistLen", unitWeight + "/" + unitLength);

            return dbParam;
        }

        /// <summary>
        /// The extension comes from the static GetExt for the current access mode. The resulting
        /// path must match the one used later to release the entry.
        /// </summary>
        public IDbRootLib.IDbDatabase GetDBRootDB(string dir, string dbname)
        {

            string path = System.IO.Path.Combine(dir, dbname + REXFamilyFactory.GetExt(_Settings.DatabaseAccess));
            return GetDBRootDB(path);

        }

        /// <summary>
        /// Nastavi databazi na Release. a odstrani z dictionary
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="dbname"></param>
        public void ReleaseDBRootDB(string dir, string dbname)
        {

            // Builds the path the same way as GetDBRootDB(dir, dbname), because release looks the
            // entry up by that exact string.
            string path = System.IO.Path.Combine(dir, dbname + REXFamilyFactory.GetExt(_Settings.DatabaseAccess));
            ReleaseDBRootDB(path);

        }
        /// <summary>
        /// Nastavi databazi na Release. a odstrani z dictionary
        /// </summary>
        /// <param name="path"></param>
        public void ReleaseDBRootDB(string path)
        {
            // Holding locker2 keeps release and cache creation in GetDBRootDB from interleaving. A
            // path that is not cached is a no-op.
            lock (locker2)
            {
                if (DbRootDictionary != null && DbRootDictionary.ContainsKey(path))
                {
                    DbRootDictionary[path].Release();
                    DbRootDictionary.Remove(path);
                }
            }
        }
        /// <summary>
        /// Return DbRoot Database associated with given path. Object is stored in dictionary
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public IDbRootLib.IDbDatabase GetDBRootDB(string path)
        {
            // Paths containing this marker are rejected before any file check, and the caller
            // receives null.
            if (path.Contains("RUSERPRO"))
            {
                return null;
            }

            // A missing file gives null without creating or caching anything.
            if (!System.IO.File.Exists(path))
            {
                return null;
            }
            // The whole check-create-add sequence runs under locker2, so worker threads asking for
            // the same path share one cached instance.
            lock (locker2)
            {
                if (DbRootDictionary != null)
                {
                    if (DbRootDictionary.ContainsKey(path))
                    {
                        return DbRootDictionary[path].Interface;
                    }
                }
                if (DbRootDictionary == null)
                {
                    DbRootDictionary = new Dictionary<string, DbDatabaseClass>();
                }
                // If the instance cannot be created, the failure goes to _Settings.Error and
                // nothing is cached, so a later call tries again.
                DbDatabaseClass db = new DbDatabaseClass();
                if (db.Interface == null)
                {
                    _Settings.Error("IDbDatabase instance not created.");


                    return null;
                }
                IDbRootLib.IDbDatabase iDb = db.Interface;
                iDb.Source.FilePath = path;
                // The source is configured with the file path and non-sequential access before the
                // database is cached and returned. The interface object comes from the cached
                // DbDatabaseClass.
                iDb.Source.SequentialAccess = false;
                DbRootDictionary.Add(path, db);
                return iDb;
            }
        }
        /// <summary>
        /// Return Number based on nonbase units
        /// </summary>
        /// <param name="paramName">param name</param>
        /// <param name="val">value</param>
        /// <param name="dbPath">path to db</param>
        /// <param name="dbName">name of the DB</param>
        /// <param name="dbParams">REXDBParams if they are already existing. Use null if they are not existing</param>
        /// <param name="fieldParams">FieldParams if they are already existing. Use null if they are not existing</param>
        /// <returns></returns>
        public virtual double GetInterfaceFromBase(string paramName, double val, string dbPath, string dbName, REXDBParams dbParams, FieldParams fieldParams)
        {
            // Passing both dbParams and fieldParams avoids the cache lookup and the field lookup,
            // as the filter conversion does.
            REXDBParams dbPar = dbParams != null ? dbParams : GetProperties(dbPath, dbName);
            FieldParams fPar = fieldParams != null ? fieldParams : _Settings.GetParamsForField(paramName,myCategory);
            var name = dbPar.GetString(fPar.unitName);
            // The database's unit for the field and the field's power drive the conversion done by
            // _Settings.
            return _Settings.GetInterfaceFromBase(name, val, fPar.power);
        }
        /// <summary>
        /// Return Number based on base units
        /// </summary>
        /// <param name="paramName">param name</param>
        /// <param name="val">value</param>
        /// <param name="dbPath">path to db</param>
        /// <param name="dbName">name of the DB</param>
        /// <param name="dbParams">REXDBParams if they are already existing. Use null if they are not existing</param>
        /// <param name="fieldParams">FieldParams if they are already existing. Use null if they are not existing</param>
        /// <returns></returns>
        public virtual double GetBaseFromInterface(string paramName, double val, string dbPath, string dbName, REXDBParams dbParams, FieldParams fieldParams)
        {
            // Mirror of GetInterfaceFromBase: the same unit and power lookup, but the opposite
            // conversion call on _Settings.
            REXDBParams dbPar = dbParams != null ? dbParams : GetProperties(dbPath, dbName);
            FieldParams fPar = fieldParams != null ? fieldParams : _Settings.GetParamsForField(paramName, myCategory);
            var name = dbPar.GetString(fPar.unitName);
            return _Settings.GetBaseFromInterface(name, val, fPar.power);
        }


        /// <summary>
        /// Worker body for the threaded searches. It walks its strided slice of names, collects
        /// results locally and merges them once at the end under locker.
        /// </summary>
        public void GetDBList(object o)
        {
            List<REXDBDescription> possibleDBDescriptions = new List<REXDBDescription>();
            MultiThreadSearch mD = o as MultiThreadSearch;
            if (mD != null)
            {

                int t = mD.id;
                // Starts at the worker's id and steps by the worker count. With id 1 and count 4
                // it visits 1, 5, 9 and so on.
                while (t < mD.dbnames.Count)
                {
                    string dbname = mD.dbnames[t];

                    List<REXDBDescription> possibleDBDescriptions2;
                    if (mD.Mode == MultiThreadSearch.EMode.DBListFromFamily)
                    {
                        possibleDBDescriptions2 = GetDBListDbRoot(mD.obj, dbname, mD.dir);
                    }
                    else
                    {
                        possibleDBDescriptions2 = GetDBListDbRoot(mD.objList, dbname, mD.dir);
                    }

                    if (possibleDBDescriptions2 != null)
                    {

                        possibleDBDescriptions.AddRange(possibleDBDescriptions2);
                    }

                    // In single-family mode without MultiSearch, a worker stops once it or any
                    // other worker has results. Multi-family mode always searches its whole slice.
                    if (!_Settings.MultiSearch && (possibleDBDescriptions.Count > 0 || mD.l.Count > 0) && mD.Mode != MultiThreadSearch.EMode.DBListFromMultiFamily)
                    {
                        break;
                    }
                    t += mD.count;

                }
                if (possibleDBDescriptions.Count > 0)
                {

                    // Merging under locker keeps concurrent AddRange calls on the shared list
                    // apart.
                    lock (this.locker)
                    {
                        // In single-family mode without MultiSearch, a worker that finds the list
                        // already filled discards its own results, so only the first worker to
                        // merge contributes.
                        if (mD.l.Count > 0 && !_Settings.MultiSearch && mD.Mode != MultiThreadSearch.EMode.DBListFromMultiFamily)
                        {
                            return;
                        }
                        mD.l.AddRange(possibleDBDescriptions);
                    }
                }

            }
            return;
        }

        /// <summary>
        /// Work item for one thread. dbnames and l are shared by all workers, id is the start index
        /// and count the stride. Only one of obj and objList is set, and Mode selects the matching
        /// GetDBListDbRoot overload.
        /// </summary>
        class MultiThreadSearch
        {
            public enum EMode { DBListFromFamily, DBListFromMultiFamily }
            public REXFamilyType obj;
            public List<string> dbnames;
            public string dir;
            public List<REXDBDescription> l;
            public int id;
            public int count;
            public List<REXFamilyType> objList;
            public EMode Mode;
            public MultiThreadSearch(REXFamilyType obj, List<string> dbnames, string dir, List<REXDBDescription> l, int id, int count, EMode mode)
            {
                this.obj = obj;
                this.dbnames = dbnames;
                this.dir = dir;
                this.l = l;
                this.id = id;
                this.count = count;
                Mode = mode;
            }
            public MultiThreadSearch(List<REXFamilyType> obj, List<string> dbnames, string dir, List<REXDBDescription> l, int id, int count, EMode mode)
            {
                this.objList = obj;
                this.dbnames = dbnames;
                this.dir = dir;
                this.l = l;
                this.id = id;
                this.count = count;
                Mode = mode;
            }
        }
    }
}
