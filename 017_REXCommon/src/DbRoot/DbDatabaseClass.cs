/*
 * Proxy exposing IDbDatabase, created by passing the IDbRootLib DbDatabaseClass GUID, in braced
 * form, twice to Create.
 */
using REX.Common;
using IDbRootLib;

namespace REX.Common.DbRoot
{
    public class DbDatabaseClass : REXCOMProxyClass<IDbDatabase>
    {
        public DbDatabaseClass()
        {
            Create(typeof(IDbRootLib.DbDatabaseClass).GUID.ToString("B"), typeof(IDbRootLib.DbDatabaseClass).GUID.ToString("B"));
        }
    }
}
