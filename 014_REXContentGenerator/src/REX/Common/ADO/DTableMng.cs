/*
 * Runs record operations on one named table through the factory's current DBase. Most methods load
 * the whole table with SELECT * into a local DataSet, with key schema so Rows.Find works. They
 * then change or filter the rows in memory and write them back through an OleDbCommandBuilder. The
 * SQL variants instead send INSERT, UPDATE or filtered SELECT text built by a
 * DTableDataObjectCollection. Errors inside each operation are caught and reported as -1, false,
 * null or an empty result. Each operation ends with closeConnection, which respects
 * DBase.KeepConnectionOpened.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;

namespace REX.Common.ADO
{
	public class DTableMng
	{
		/// <summary>
		/// A factory passed to the constructor can be shared with other DTableMng objects, so they
		/// all use the same DBase connection.
		/// </summary>
		protected DBaseFactory _DBaseFactory;
		private string _TableName;

		public DTableMng(string in_TableName, DBaseFactory in_DBaseFactory)
		{
			_TableName = in_TableName;
			_DBaseFactory = in_DBaseFactory;
		}

        /// <summary>
        /// Creates a private factory bound to the given Access database path.
        /// </summary>
        public DTableMng(string in_TableName, string in_AccessConn)
        {
            _TableName = in_TableName;
            _DBaseFactory = new DBaseFactory();
            _DBaseFactory.InitAccessBase(in_AccessConn);
        }

        /// <summary>
		/// add object into database table
		/// </summary>
		/// <param name="in_objColl">aditional data for 2 workspace</param>
		/// <returns>adding object new incremetn ID</returns>
		public virtual int AddObject(DTableDataObjectCollection in_objColl)
		{
			DataRow row;
			DataSet ds = new DataSet();
			int Incr = -1;
						
			try
			{
				OleDbConnection conn = _DBaseFactory.getBase().getConnection();
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter("SELECT * FROM " + _TableName, conn);
				OleDbCommandBuilder bld =  new OleDbCommandBuilder(dataAdapter);							
				// AddWithKey loads the primary key and AutoIncrement flags, which the column check
				// below and Rows.Find in other methods depend on.
				dataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
				dataAdapter.Fill(ds, _TableName);
				row = ds.Tables[_TableName].NewRow();
							
				//set value for row                
				foreach (DTableDataObject dao in in_objColl.DataList)
                {
					// An unknown column name yields a null column and throws here, so nothing is
					// inserted and -1 is returned.
					if (!ds.Tables[_TableName].Columns[dao.column].AutoIncrement) // if not an autoincre ple
						row[dao.column]=dao.data;
                }
				
				ds.Tables[_TableName].Rows.Add(row);
				dataAdapter.Update(ds,_TableName);
				// try to get autoincrement index because Jet engine doesn't contain @@IDENTITY as Ms SQL
				DTableDataObject primColum = in_objColl.GetPrimaryKey();
				if (primColum != null)
				{
					if (primColum.typ == EnumDataTypes.eInt && primColum.automat==true)
					{
						// The refill merges by primary key into the same table, and the new id is
						// read from its last row.
						dataAdapter.Fill(ds, _TableName);
						row = ds.Tables[_TableName].Rows[ds.Tables[_TableName].Rows.Count - 1];
						// The cast needs the column to come back as Int32; any other type throws
						// after the insert and leaves -1.
						Incr = (int)row[primColum.column];
					}
					else //if is not a primary key
						Incr = 1;
				}			
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
			}
			_DBaseFactory.getBase().closeConnection();
			return Incr;
		}

		/// <summary>
		/// add object into database table SQL INSERT
		/// </summary>
		/// <param name="in_objColl">aditional data for insert (works only with AccessDB)</param>
		/// <returns>adding object new incremetn ID</returns>
		public virtual int AddObjectSQL(DTableDataObjectCollection in_objColl)
		{
			DataSet ds = new DataSet();
			int Incr = -1;

            try
			{
				OleDbConnection conn = _DBaseFactory.getBase().getConnection();
				string SQL = "INSERT INTO " + _TableName + " " + in_objColl.GetSQLInsert();
				OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = conn;
                cmd.CommandText = SQL;
                cmd.ExecuteNonQuery();

                // try to get autoincrement index because Jet engine doesn't contain @@IDENTITY as Ms SQL
                DTableDataObject primColum = in_objColl.GetPrimaryKey();
				if (primColum != null)
				{
					if (primColum.typ == EnumDataTypes.eInt && primColum.automat==true)
					{
						cmd.CommandText = "SELECT MAX(" + primColum.column + ") FROM " + _TableName;
						Incr = (int)cmd.ExecuteScalar();
					}
					else //if not primary index
						Incr = 1;
				}	
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
			}
			_DBaseFactory.getBase().closeConnection();
			return Incr;
		}

		/// <summary>
		/// Delete object
		/// </summary>
		/// <param name="in_id">Primarny key of deleting object</param>
		public bool DeleteObject(object in_id)
		{
			DataRow row;
			DataSet ds = new DataSet();
			bool result = false;

			try
			{
				OleDbConnection conn = _DBaseFactory.getBase().getConnection();
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter("SELECT * FROM " + _TableName , conn);
				OleDbCommandBuilder bld =  new OleDbCommandBuilder(dataAdapter);				
				dataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
				dataAdapter.Fill(ds,_TableName);
				row = ds.Tables[_TableName].Rows.Find(in_id);
				if (row != null)
				{
					row.Delete();
					dataAdapter.Update(ds, _TableName);
					result = true;
				}
			}
			catch(Exception)
			{
			}
			_DBaseFactory.getBase().closeConnection();
			return result;
		}
		
		/// <summary>
		/// Delete all object
		/// </summary>
		public bool DeleteAll()
		{
			DataSet ds = new DataSet();
			bool result = false;

			try
			{
				OleDbConnection conn = _DBaseFactory.getBase().getConnection();
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter("SELECT * FROM " + _TableName, conn);
				OleDbCommandBuilder bld =  new OleDbCommandBuilder(dataAdapter);				
				dataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
				// After Update, the rows stay marked Deleted in the local DataSet instead of being
				// accepted and removed.
				dataAdapter.AcceptChangesDuringUpdate = false;
				dataAdapter.Fill(ds,_TableName);
				// Every loaded row is marked Deleted, and the single Update below sends a DELETE
				// for each one. An empty table still returns true.
				for (int i = ds.Tables[_TableName].Rows.Count - 1; i >= 0; i--)
				{	
					ds.Tables[_TableName].Rows[i].Delete();
				}
				dataAdapter.Update(ds, _TableName);
				result = true;
			}
			catch(Exception)
			{
			}
			_DBaseFactory.getBase().closeConnection();
			return result;
		}

        /// <summary>
        /// The WHERE clause comes from the collection's primary key entry; key ID with data 5 gives
        /// "WHERE ID =  5 ". A missing key entry throws and returns false. Success does not depend
        /// on how many rows were changed.
        /// </summary>
        public virtual bool EditObjectSQL(object in_key, DTableDataObjectCollection in_objColl)
        {
            DataSet ds = new DataSet();

            try
            {
                OleDbConnection conn = _DBaseFactory.getBase().getConnection();
                DTableDataObject primColum = in_objColl.GetPrimaryKey();
                string SQL = "UPDATE " + _TableName + " " + in_objColl.GetSQLUpdate()
                    + " WHERE " + primColum.column + " = " + primColum.GetSQLDataFormat();
                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = conn;
                cmd.CommandText = SQL;
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                _DBaseFactory.getBase().closeConnection();
                return false;
            }
            _DBaseFactory.getBase().closeConnection();
            return true;
        }

        /// <summary>
        /// Edit object
        /// </summary>
        /// <param name="in_key">Primarny key of editing object</param>
        /// <returns>has it been edited?</returns>
        public virtual bool EditObject(object in_key, DTableDataObjectCollection in_objColl)
		{
			DataRow row;
			DataSet ds = new DataSet();
			bool result = false;

            try
            {
                OleDbConnection conn = _DBaseFactory.getBase().getConnection();
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter("SELECT * FROM " + _TableName, conn);
                OleDbCommandBuilder bld =  new OleDbCommandBuilder(dataAdapter);				
                dataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
				dataAdapter.Fill(ds, _TableName);
				row = ds.Tables[_TableName].Rows.Find(in_key);
				if (row != null)
				{
					//set value of row                 
					foreach (DTableDataObject dao in in_objColl.DataList)
                    {			
						if (!ds.Tables[_TableName].Columns[dao.column].AutoIncrement && dao.data != null)
							row[dao.column] = dao.data;
                    }

                    dataAdapter.Update(ds, _TableName);
					result = true;
				}
			}
			catch(Exception)
			{
			}
			_DBaseFactory.getBase().closeConnection();
			return result;
		}

		/// <summary>
		/// Filters in memory with Compare2DataRow after loading every row. The returned rows belong
		/// to a DataSet local to this call.
		/// </summary>
		public List<DataRow> GetObjects(DTableDataObjectCollection in_pattern)
		{
			DataSet ds = new DataSet();
			List<DataRow> searchedObj = new List<DataRow>();

			try
			{
				OleDbConnection conn = _DBaseFactory.getBase().getConnection();
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter("SELECT * FROM " + _TableName, conn);
				OleDbCommandBuilder bld =  new OleDbCommandBuilder(dataAdapter);				
				dataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
				dataAdapter.Fill(ds, _TableName);
				foreach (DataRow dr in ds.Tables[_TableName].Rows)
				{
					if (in_pattern.Compare2DataRow(dr))
						searchedObj.Add(dr);
				}
			}
			catch(Exception)
			{
			}
			_DBaseFactory.getBase().closeConnection();
			return searchedObj;
		}

		public DTableDataObjectCollection GetColumns()
		{
			DataSet ds = new DataSet();
			DTableDataObjectCollection result = new DTableDataObjectCollection();
			try
			{
				OleDbConnection conn = _DBaseFactory.getBase().getConnection();
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter("SELECT * FROM " + _TableName, conn);
				OleDbCommandBuilder bld =  new OleDbCommandBuilder(dataAdapter);				
				dataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
				// A maxRecords of 0 fetches all rows from record 0; only the column schema is read
				// from the result.
				dataAdapter.Fill(ds, 0, 0, _TableName);
				foreach (DataColumn dr in ds.Tables[_TableName].Columns)
				{
					result.AddItem2Collection(dr.DataType, dr.ColumnName, dr.AutoIncrement);
				}
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.TraceError(ex.ToString());
			}
			_DBaseFactory.getBase().closeConnection();

			return result;
		}

		public List<DataRow> GetObjectsSQL(DTableDataObjectCollection in_pattern)
		{
			DataSet ds = new DataSet();
			List<DataRow> searchedObj = new List<DataRow>();

			try
			{
				OleDbConnection conn = _DBaseFactory.getBase().getConnection();
				// An empty condition means nothing can match, so no query runs. "*" selects every
				// row. Any other text follows the table name, so it must carry its own WHERE.
				string SQLWhere = in_pattern.GetSQLQuestion();
				if (SQLWhere == "") // all parameter compare to false
				{
					_DBaseFactory.getBase().closeConnection();
					return searchedObj;
				}

                if (SQLWhere == "*")// all parameter compare to true (*2 workspace)
					SQLWhere = ""; 
				
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter("SELECT * FROM " + _TableName + " " + SQLWhere, conn);
				OleDbCommandBuilder bld =  new OleDbCommandBuilder(dataAdapter);
				dataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
				dataAdapter.Fill(ds, _TableName);
				foreach (DataRow dr in ds.Tables[_TableName].Rows)
				{
					searchedObj.Add(dr);					
				}
			}
			catch(Exception)
			{
			}
			_DBaseFactory.getBase().closeConnection();
			return searchedObj;
		}			
		
		/// <summary>
		/// Selects from several tables at once. The FROM list is the pattern's table names joined
		/// by commas, for example "A,B". The rows are read back under _TableName because Fill names
		/// the result table that way.
		/// </summary>
		public List<DataRow> GetMultiTableObjectsSQL(DTableDataObjectCollection in_pattern)
		{
			DataSet ds = new DataSet();
			List<DataRow> searchedObj = new List<DataRow>();

			try
			{
				OleDbConnection conn = _DBaseFactory.getBase().getConnection();
				string SQLWhere = in_pattern.GetSQLQuestion(true);
				if (SQLWhere == "")
				{
					_DBaseFactory.getBase().closeConnection();
					return searchedObj;
				}

                if (SQLWhere == "*")
					SQLWhere = ""; 			

				string TableNames = in_pattern.GetStringTableName(",");
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter("SELECT * FROM " + TableNames + " " + SQLWhere, conn);
				OleDbCommandBuilder bld =  new OleDbCommandBuilder(dataAdapter);				
				dataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
				dataAdapter.Fill(ds, _TableName);
				foreach (DataRow dr in ds.Tables[_TableName].Rows)
				{
					searchedObj.Add(dr);					
				}
			}
			catch(Exception)
			{
			}
			_DBaseFactory.getBase().closeConnection();
			return searchedObj;
		}	

		/// <summary>
		/// "*" selects the whole table with no condition.
		/// </summary>
		public List<DataRow> GetObjectsSQL()
		{
			return GetObjectsSQL("*");		
		}

		/// <summary>
		/// in_condition is appended as given, for example "WHERE ID &gt; 3"; an empty string
		/// returns an empty list.
		/// </summary>
		public List<DataRow> GetObjectsSQL(string in_condition)
		{
			DataSet ds = new DataSet();
			List<DataRow> searchedObj = new List<DataRow>();

			try
			{
				OleDbConnection conn = _DBaseFactory.getBase().getConnection();
				if (in_condition == "") // all parameter compare to false
				{
					_DBaseFactory.getBase().closeConnection();
					return searchedObj;
				}

                if (in_condition == "*")
					in_condition = ""; 
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter("SELECT * FROM " + _TableName + " " + in_condition, conn);
				OleDbCommandBuilder bld =  new OleDbCommandBuilder(dataAdapter);				
				dataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
				dataAdapter.Fill(ds, _TableName);
				foreach (DataRow dr in ds.Tables[_TableName].Rows)
				{
					searchedObj.Add(dr);					
				}
			}
			catch(Exception)
			{
			}
			_DBaseFactory.getBase().closeConnection();
			return searchedObj;
		}

		/// <summary>
		/// Names are joined with commas, so [Name, Age] gives "SELECT Name,Age FROM T". An empty
		/// list selects *, and a null list returns an empty result.
		/// </summary>
		public List<DataRow> GetColumns(List<string> columns)
		{
			DataSet ds = new DataSet();
			List<DataRow> searchedObj = new List<DataRow>();

			try
			{
				OleDbConnection conn = _DBaseFactory.getBase().getConnection();
				string cols = "";
				for (int i = 0; i < columns.Count; i++)
				{
					if (i > 0)
						cols += ",";
					cols += columns[i];
				}
				if (cols == "")
					cols = "*";

                OleDbDataAdapter dataAdapter = new OleDbDataAdapter("SELECT " + cols + " FROM " + _TableName, conn);
				OleDbCommandBuilder bld =  new OleDbCommandBuilder(dataAdapter);				
				dataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
				dataAdapter.Fill(ds, _TableName);
				foreach (DataRow dr in ds.Tables[_TableName].Rows)
				{
					searchedObj.Add(dr);					
				}
			}
			catch(Exception)
			{
			}
			_DBaseFactory.getBase().closeConnection();
			return searchedObj;
		}

		/// <summary>
		/// Returns null when no row has the key or when loading fails.
		/// </summary>
		public DataRow GetObjectOfKey(object in_key)
		{
			DataRow searchedObj=null;
			DataSet ds = new DataSet();

			try
			{
				OleDbConnection conn = _DBaseFactory.getBase().getConnection();
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter("SELECT * FROM " + _TableName, conn);
				OleDbCommandBuilder bld =  new OleDbCommandBuilder(dataAdapter);				
				dataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
				dataAdapter.Fill(ds, _TableName);
				searchedObj = ds.Tables[_TableName].Rows.Find(in_key);
			}
			catch(Exception)
			{
			}
			_DBaseFactory.getBase().closeConnection();
			return searchedObj;
		}


	}
}
