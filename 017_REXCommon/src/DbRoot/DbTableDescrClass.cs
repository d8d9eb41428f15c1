/*
 * Proxy typed as IDbTableRow, created by passing the IDbRootLib DbTableDescrClass GUID, in braced
 * form, twice to Create.
 */
using REX.Common;
using IDbRootLib;

namespace REX.Common.DbRoot
{
    public class DbTableDescrClass : REXCOMProxyClass<IDbTableRow>
    {
        public DbTableDescrClass()
        {
            Create(typeof(IDbRootLib.DbTableDescrClass).GUID.ToString("B"), typeof(IDbRootLib.DbTableDescrClass).GUID.ToString("B"));
        }
    }
}
