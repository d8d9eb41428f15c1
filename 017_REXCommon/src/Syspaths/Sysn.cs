/*
 * Proxy exposing syspathsLib's ISysn, created from the SysnClass GUID.
 */
using syspathsLib;

namespace REX.Common.Syspaths
{
    public class Sysn : REXCOMProxyClass<ISysn>
    {
        public Sysn()
        {
            Create(typeof(SysnClass).GUID.ToString("B"), typeof(SysnClass).GUID.ToString("B"));
        }
    }
}
