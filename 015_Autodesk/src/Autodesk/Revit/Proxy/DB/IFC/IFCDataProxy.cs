using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Autodesk;
using Autodesk.Revit;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB.IFC
{
    //RVT_INTF_IFCAPI_DATAPROXY_IDIDATAPROXY_BEGIN
#region IDIDataProxy

    internal partial class IFCDataProxy : IDisposable
    {
        /// <summary>
        /// Owned native variant; it is null only if the copy constructor below received a null from
        /// Module1.lhs, because the pointer constructor rejects null.
        /// </summary>
        protected unsafe SDAIVariant* m_pOwnedObject;

        /// <summary>
        /// The pointer is stored before the null check, so a null argument throws after assignment
        /// and leaves the field null for the finalizer.
        /// </summary>
        internal unsafe IFCDataProxy(SDAIVariant* 
      @object)
        {
            m_pOwnedObject = 
      @object;

            if (
      @object == null)
            {
                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\gensrc\\APIIFCToolkitWrapperProxy.cpp", 40, "Autodesk::Revit::Proxy::DB::IFC::IFCDataProxy::IFCDataProxy"), "object");
            }
        }
        internal unsafe IFCDataProxy(IFCDataProxy from)
        {
      // The new native object comes from Module1.lhs applied to the source wrapper; this wrapper
      // owns the result separately from the source.
      m_pOwnedObject = Module1.lhs(from);
      // Keeps this instance reachable until the field is assigned, so the finalizer cannot run
      // against a partly built object.
      GC.KeepAlive(this);
    }

        ~IFCDataProxy()
        {
            Dispose(false);
        }

        protected unsafe SDAIVariant* getNativeObject()
        {
            return m_pOwnedObject;
        }

        internal unsafe SDAIVariant* getNativeObjectAsSDAIVariant()
        {
            return m_pOwnedObject;
        }
        /// <summary>
        /// Serves to destroy an instance of the Autodesk.Revit.Proxy.DB.IFC.IFCDataProxy class.
        /// </summary>
        /// <param name="A_0">True for normal disposing or False if called from Destructor (finalizer).</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // Both branches call ReleaseUnmanagedResources, which this partial class expects
            // another part to supply; the flag only chooses immediate or finalizer-style release.
            if (A_0)
            {
                // Explicit Dispose case
                // managed objects are safe to access here
                // here it is safe to walk other managed objects and call their Dispose if they hold unmanaged resources is safe
                // because we are sure that these managed objects are alive now.
                ReleaseUnmanagedResources(true);
            }
            else
            {
                // Finalizer case; we are not sure that if the managed objects in this class are still alive now
                // because Finalizer was called for all objects in random order.
                // The Dispose for parent object might be called before or after the finalizer of this class/member
                // and thus all managed objects may come to the point where their respective Finalizer method
                // is called while the managed objects they may have were garbage collected already!
                // DO NOT touch any managed objects in the above case.
                ReleaseUnmanagedResources(false);
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // The native object is already released, so the finalizer is suppressed to avoid a
            // second release attempt.
            GC.SuppressFinalize(this);
            // Prevents the GC from treating this as dead before Dispose returns.
            GC.KeepAlive(this);
        }
    }
#endregion
    //RVT_INTF_IFCAPI_DATAPROXY_IDIDATAPROXY_END
}
