/*
 * Proxy typed as IDbTableRow, created by passing the IDbRootLib DbFieldValueClass GUID, in braced
 * form, twice to Create.
 */
using REX.Common;
using IDbRootLib;

namespace REX.Common.DbRoot
{
    public class DbFieldValueClass : REXCOMProxyClass<IDbTableRow>
    {
        public DbFieldValueClass()
        {
            Create(typeof(IDbRootLib.DbFieldValueClass).GUID.ToString("B"), typeof(IDbRootLib.DbFieldValueClass).GUID.ToString("B"));
        }
    }
}
