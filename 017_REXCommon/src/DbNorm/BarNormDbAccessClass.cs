/*
 * Proxy exposing IBarNormDbAccess, created by passing the ROBarNormDbLib class GUID, in braced
 * form, twice to Create.
 */
using ROBarNormDbLib;

namespace REX.Common.DbNorm
{
    public class BarNormDbAccessClass : REXCOMProxyClass<IBarNormDbAccess>
    {
        public BarNormDbAccessClass()
        {
            Create(typeof(ROBarNormDbLib.BarNormDbAccessClass).GUID.ToString("B"), typeof(ROBarNormDbLib.BarNormDbAccessClass).GUID.ToString("B"));
        }
    }
}
