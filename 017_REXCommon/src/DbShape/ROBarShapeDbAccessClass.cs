/*
 * Proxy for the ROBarShapeDbLib access class, created through CreateAsServer with a single GUID;
 * Release only defers to the base implementation.
 */
using ROBarShapeDbLib;

namespace REX.Common.DbShape
{
    public class ROBarShapeDbAccessClass : REXCOMProxyClass<IROBarShapeDbAccess>
    {
        public ROBarShapeDbAccessClass()
        {
            CreateAsServer(typeof(ROBarShapeDbLib.ROBarShapeDbAccessClass).GUID.ToString("B"));
        }

        public override void Release()
        {
            base.Release();
        }

        public static void ReleaseStatic()
        {
        }
    }
}
