// Stand-in for the report document library (ROHTMLLib), written from its callers in 017_REXCommon (ROHTML/*:
// proxies that name these objects and create them by CLSID; REXExtension, which sets a document's language):
// the interfaces of the document, a table and an element, and the table and element types alone.
using System.Runtime.InteropServices;

namespace ROHTMLLib
{
    public interface IXHTMLDocument
    {
        short Language { get; set; }
    }

    public interface IXHTMLTable
    {
    }

    public interface IXHTMLElement
    {
    }

    [Guid("D52A80A9-6B2A-4C07-B3C8-A1CEEA44039F")]
    public class XHTMLTableClass : IXHTMLTable
    {
    }

    [Guid("C16A01D9-0D0D-4F91-8F9A-560C2760FB2F")]
    public class XHTMLElementClass : IXHTMLElement
    {
    }
}
