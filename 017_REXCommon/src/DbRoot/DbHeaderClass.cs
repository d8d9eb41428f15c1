/*
 * Proxy exposing IDbHeader, created by passing the IDbRootLib DbHeaderClass GUID, in braced form,
 * twice to Create.
 */
using REX.Common;
using IDbRootLib;

namespace REX.Common.DbRoot
{
    public class DbHeaderClass : REXCOMProxyClass<IDbHeader>
    {
        public DbHeaderClass()
        {
            Create(typeof(IDbRootLib.DbHeaderClass).GUID.ToString("B"), typeof(IDbRootLib.DbHeaderClass).GUID.ToString("B"));
        }
    }
}
