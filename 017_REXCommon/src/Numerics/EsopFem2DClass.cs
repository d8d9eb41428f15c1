/*
 * Proxy for the NUMERICSLib EsopFem2D COM class, created from its GUID. SetModel and SetMesh hand
 * over the raw COM objects wrapped by the model and mesh proxies.
 */
using System;
using NUMERICSLib;

namespace REX.Common.Numerics
{
    public class EsopFem2DClass : REXCOMProxyClass<IEsopFem2D>
    {
        public EsopFem2DClass()
        {
            Create(typeof(NUMERICSLib.EsopFem2DClass).GUID.ToString("B"), typeof(NUMERICSLib.EsopFem2DClass).GUID.ToString("B"));
        }

        public void SetModel(EsopModel2DClass Model)
        {
            Obj.Invoke("SetModel", Model.Object);
        }

        public void SetMesh(EsopMesh2DClass Mesh)
        {
            Obj.Invoke("SetMesh", Mesh.Object);
        }
    }
}
