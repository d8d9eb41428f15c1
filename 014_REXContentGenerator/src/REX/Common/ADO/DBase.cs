/*
 * Manages one OleDb connection per instance. The connection is created on the first getConnection
 * call and reopened if it has been closed. closeConnection leaves it open while the static
 * KeepConnectionOpened flag is set. openTable reads every row of a named table into a DataTable
 * and returns null, after tracing the error, if that fails. DBAccess fills in a Jet OLE DB
 * connection string for an Access database path.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace REX.Common.ADO
{
	public abstract class DBase
	{
        /// <summary>
        /// Static, so it applies to every DBase instance: while true, closeConnection does nothing
        /// and later getConnection calls reuse the open connection.
        /// </summary>
        public static bool KeepConnectionOpened = false;
		protected OleDbConnection _conn;
        protected string _connectionName;

		/// <summary>
		/// Returns the cached connection, opened. It is built from _connectionName on the first
		/// call only, so changing _connectionName afterwards has no effect.
		/// </summary>
		public OleDbConnection getConnection()
		{
			if(_conn != null)
			{
				if(_conn.State == System.Data.ConnectionState.Closed)
					_conn.Open();
			}
			else
			{
				// Mono has no OleDb: its connection throws, and throws again when finalized, which ends the process.
				if (Type.GetType("Mono.Runtime") != null)
					throw new ExceptionDBase("OleDb is not available on this runtime.");
				_conn = new OleDbConnection(_connectionName);		
				if(_conn.State == System.Data.ConnectionState.Closed)
					_conn.Open();
			}
			return _conn;
		}

		public void closeConnection()
		{
			if(_conn != null && _conn.State==System.Data.ConnectionState.Open && !KeepConnectionOpened)
				_conn.Close();
		}

		/// <summary>
		/// Only the first table of the filled DataSet is returned. A failed connection or query
		/// gives null rather than an exception.
		/// </summary>
		public DataTable openTable(string tableName)
		{
			DataTable table = null;
			DataSet ds =new DataSet("mydata");		
			try
			{
				OleDbConnection conn = getConnection();
				OleDbDataAdapter dataAdapter = new OleDbDataAdapter("Select * from " + tableName, conn);
				dataAdapter.Fill(ds);
				table = ds.Tables[0];
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.TraceError("Cannot open table " + tableName + ": " + ex);
			}
			return table;
		}





	}

	public class DBAccess : DBase
	{
		public DBAccess(string in_dbName)
		{			
			// in_dbName becomes the Data Source, so it is the path of the Access database file.
			_connectionName = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + in_dbName;
		}
	}

	public class ExceptionDBase : Exception
	{
		public ExceptionDBase(string in_msg) : base(in_msg)
		{
		}
	}


}
