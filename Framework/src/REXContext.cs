using System.Collections.Generic;

namespace Autodesk.REX.Framework
{
    /// <summary>
    /// The context handed from the engine to an extension: what runs it, the product it runs in and
    /// the extension's own data.
    /// </summary>
    public class REXContext
    {
        public REXExtensionContext Extension = new REXExtensionContext();
    }

    /// <summary>
    /// The extension's part of a context; References carries named objects between the extension and its caller.
    /// </summary>
    public class REXExtensionContext
    {
        public string Name = "";
        public Dictionary<string, object> References = new Dictionary<string, object>();
    }
}
