/*
 * Holds the current DBase. InitAccessBase closes any previous base's connection and replaces that
 * base, and getBase throws until a base has been set.
 */
using System.Data.OleDb;

namespace REX.Common.ADO
{
	public class DBaseFactory
	{
		private DBase _DBase;

		public DBase getBase()
		{
			if(_DBase != null)
				return _DBase;
			throw new ExceptionDBase("Base is not initialized"); 
		}


		public DBase InitAccessBase(string in_conn)
		{
			if (_DBase != null)
				_DBase.closeConnection();

			_DBase = new DBAccess(in_conn);
            return _DBase;
		}
	}
}
