/*
 * Proxy exposing IDbProperties, created by passing the IDbRootLib DbPropertiesClass GUID, in
 * braced form, twice to Create.
 */
using REX.Common;
using IDbRootLib;

namespace REX.Common.DbRoot
{
    public class DbPropertiesClass : REXCOMProxyClass<IDbProperties>
    {
        public DbPropertiesClass()
        {
            Create(typeof(IDbRootLib.DbPropertiesClass).GUID.ToString("B"), typeof(IDbRootLib.DbPropertiesClass).GUID.ToString("B"));
        }
    }
}
