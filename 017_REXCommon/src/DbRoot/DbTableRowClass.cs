/*
 * Proxy typed as IDbTableRow, created by passing the IDbRootLib DbTableRowClass GUID, in braced
 * form, twice to Create.
 */
using REX.Common;
using IDbRootLib;

namespace REX.Common.DbRoot
{
    public class DbTableRowClass : REXCOMProxyClass<IDbTableRow>
    {
        public DbTableRowClass()
        {
            Create(typeof(IDbRootLib.DbTableRowClass).GUID.ToString("B"), typeof(IDbRootLib.DbTableRowClass).GUID.ToString("B"));
        }
    }
}
