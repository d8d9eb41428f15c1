/*
 * Proxy typed as IDbTableRow, created by passing the IDbRootLib DbSourceClass GUID, in braced
 * form, twice to Create.
 */
using REX.Common;
using IDbRootLib;

namespace REX.Common.DbRoot
{
    public class DbSourceClass : REXCOMProxyClass<IDbTableRow>
    {
        public DbSourceClass()
        {
            Create(typeof(IDbRootLib.DbSourceClass).GUID.ToString("B"), typeof(IDbRootLib.DbSourceClass).GUID.ToString("B"));
        }
    }
}
