/*
 * Proxy for the NUMERICSLib EsopModel2D COM class; SetMesh passes the mesh proxy's raw COM object
 * through Obj.
 */
using System;
using NUMERICSLib;

namespace REX.Common.Numerics
{
    public class EsopModel2DClass : REXCOMProxyClass<IEsopModel2D>
    {
        public EsopModel2DClass()
        {
            Create(typeof(NUMERICSLib.EsopModel2DClass).GUID.ToString("B"), typeof(NUMERICSLib.EsopModel2DClass).GUID.ToString("B"));
        }

        public void SetMesh(EsopMesh2DClass Mesh)
        {
            Obj.Invoke("SetMesh", Mesh.Object);
        }
    }
}
