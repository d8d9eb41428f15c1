/*
 * Proxy exposing IXHTMLTable, created by passing the ROHTMLLib class GUID, in braced form, twice
 * to Create.
 */
using ROHTMLLib;

namespace REX.Common.ROHTML
{
    public class XHTMLTableClass : REXCOMProxyClass<IXHTMLTable>
    {
        public XHTMLTableClass()
        {
            Create(typeof(ROHTMLLib.XHTMLTableClass).GUID.ToString("B"), typeof(ROHTMLLib.XHTMLTableClass).GUID.ToString("B"));
        }
    }
}
