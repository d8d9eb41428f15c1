/*
 * Proxy exposing IXHTMLElement, created by passing the ROHTMLLib class GUID, in braced form, twice
 * to Create.
 */
using ROHTMLLib;

namespace REX.Common.ROHTML
{
    public class XHTMLElementClass : REXCOMProxyClass<IXHTMLElement>
    {
        public XHTMLElementClass()
        {
            Create(typeof(ROHTMLLib.XHTMLElementClass).GUID.ToString("B"), typeof(ROHTMLLib.XHTMLElementClass).GUID.ToString("B"));
        }
    }
}
