// Stand-in for the bar norm database COM library (ROBarNormDbLib), written from its callers in 017_REXCommon
// (DbNorm/BarNormDbAccessClass, a proxy that names the object and creates it by CLSID): the type alone.
using System.Runtime.InteropServices;

namespace ROBarNormDbLib
{
    public interface IBarNormDbAccess
    {
    }

    [Guid("AF4B4116-84F5-41A9-A10A-DF5B38A05578")]
    public class BarNormDbAccessClass : IBarNormDbAccess
    {
    }
}
