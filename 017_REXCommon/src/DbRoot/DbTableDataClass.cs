/*
 * Proxy typed as IDbTableRow, created by passing the IDbRootLib DbTableDataClass GUID, in braced
 * form, twice to Create.
 */
using REX.Common;
using IDbRootLib;

namespace REX.Common.DbRoot
{
    public class DbTableDataClass : REXCOMProxyClass<IDbTableRow>
    {
        public DbTableDataClass()
        {
            Create(typeof(IDbRootLib.DbTableDataClass).GUID.ToString("B"), typeof(IDbRootLib.DbTableDataClass).GUID.ToString("B"));
        }
    }
}
