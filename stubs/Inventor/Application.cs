// Stand-in for the mechanical CAD host's COM API (namespace Inventor), written from its callers in
// 017_REXCommon (InventorAccess): the application and its locale.
using System.Globalization;
using System.Runtime.InteropServices;

namespace Inventor
{
    public interface Application
    {
        int Locale { get; }
    }

    /// <summary>
    /// The application. Its locale (a Windows locale id) is the one it is given; it starts with the current
    /// culture's.
    /// </summary>
    [Guid("E3D73DAB-8D8B-4395-823B-A9667DFF9F63")]
    [ProgId("Inventor.Application")]
    public class ApplicationClass : Application
    {
        public ApplicationClass()
        {
            Locale = CultureInfo.CurrentCulture.LCID;
        }

        public int Locale { get; set; }
    }
}
