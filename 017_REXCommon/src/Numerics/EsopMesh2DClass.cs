/*
 * Proxy for the NUMERICSLib EsopMesh2D COM class; SetModel passes the model proxy's raw COM object
 * through Obj.
 */
using System;
using NUMERICSLib;

namespace REX.Common.Numerics
{
    public class EsopMesh2DClass : REXCOMProxyClass<IEsopMesh2D>
    {
        public EsopMesh2DClass()
        {
            Create(typeof(NUMERICSLib.EsopMesh2DClass).GUID.ToString("B"), typeof(NUMERICSLib.EsopMesh2DClass).GUID.ToString("B"));
        }

        public void SetModel(EsopModel2DClass Model)
        {
            Obj.Invoke("SetModel", Model.Object);
        }
    }
}
