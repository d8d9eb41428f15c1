// Stand-in for the bar shape database COM library (ROBarShapeDbLib), written from its callers in 017_REXCommon
// (DbShape/ROBarShapeDbAccessClass, a proxy that names the object and creates it by CLSID): the type alone.
using System.Runtime.InteropServices;

namespace ROBarShapeDbLib
{
    public interface IROBarShapeDbAccess
    {
    }

    [Guid("1956EECD-736F-4FAB-BBF9-8E6B3E274D9D")]
    public class ROBarShapeDbAccessClass : IROBarShapeDbAccess
    {
    }
}
