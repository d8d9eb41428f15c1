/*
 * Proxy exposing IXHTMLDocument, created by passing the ROHTMLLib class GUID, in braced form,
 * twice to Create.
 */
using ROHTMLLib;

namespace REX.Common.ROHTML
{
    public class XHTMLDocumentClass : REXCOMProxyClass<IXHTMLDocument>
    {
        public XHTMLDocumentClass()
        {
            Create(typeof(ROHTMLLib.XHTMLDocumentClass).GUID.ToString("B"), typeof(ROHTMLLib.XHTMLDocumentClass).GUID.ToString("B"));
        }
    }
}
