/*
 * Proxy exposing syspathsLib's IREP, created from the REPClass GUID.
 */
using syspathsLib;

namespace REX.Common.Syspaths
{
    public class REP : REXCOMProxyClass<IREP>
    {
        public REP()
        {
            Create(typeof(REPClass).GUID.ToString("B"), typeof(REPClass).GUID.ToString("B"));
        }
    }
}
