// Stand-in for the numerics COM library (NUMERICSLib), written from its callers in 017_REXCommon (Numerics/*:
// proxies that create these objects by CLSID and hand a model its mesh, a mesh its model, a finite-element
// solver its model and mesh): the three objects, which keep what they are handed. Nothing is computed.
using System.Runtime.InteropServices;

namespace NUMERICSLib
{
    public interface IEsopModel2D
    {
        void SetMesh(IEsopMesh2D Mesh);
    }

    public interface IEsopMesh2D
    {
        void SetModel(IEsopModel2D Model);
    }

    public interface IEsopFem2D
    {
        void SetModel(IEsopModel2D Model);
        void SetMesh(IEsopMesh2D Mesh);
    }

    /// <summary>
    /// A plane model; it keeps the mesh it is handed.
    /// </summary>
    [Guid("FBDD8BA5-B2AA-4F53-BF17-5F8D6FD40577")]
    public class EsopModel2DClass : IEsopModel2D
    {
        private IEsopMesh2D mesh;

        public void SetMesh(IEsopMesh2D Mesh)
        {
            mesh = Mesh;
        }
    }

    /// <summary>
    /// A plane mesh; it keeps the model it is handed.
    /// </summary>
    [Guid("E91F5B20-D8F9-45B2-A087-88000F845BDD")]
    public class EsopMesh2DClass : IEsopMesh2D
    {
        private IEsopModel2D model;

        public void SetModel(IEsopModel2D Model)
        {
            model = Model;
        }
    }

    /// <summary>
    /// A plane finite-element solver; it keeps the model and mesh it is handed.
    /// </summary>
    [Guid("C52CA981-DB10-43B7-9CF7-179C230060DE")]
    public class EsopFem2DClass : IEsopFem2D
    {
        private IEsopModel2D model;
        private IEsopMesh2D mesh;

        public void SetModel(IEsopModel2D Model)
        {
            model = Model;
        }

        public void SetMesh(IEsopMesh2D Mesh)
        {
            mesh = Mesh;
        }
    }
}
