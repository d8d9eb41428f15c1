/*
 * Proxy exposing IDbFieldDescr, created by passing the IDbRootLib DbFieldDescrClass GUID, in
 * braced form, twice to Create.
 */
using REX.Common;
using IDbRootLib;

namespace REX.Common.DbRoot
{
    public class DbFieldDescrClass : REXCOMProxyClass<IDbFieldDescr>
    {
        public DbFieldDescrClass()
        {
            Create(typeof(IDbRootLib.DbFieldDescrClass).GUID.ToString("B"), typeof(IDbRootLib.DbFieldDescrClass).GUID.ToString("B"));
        }
    }
}
