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
    //RVT_INTF_IFCAPI_DATAPROXY_IFCANYHANDLEPROXY_BEGIN
#region IFCAnyHandleProxy

    internal class IFCAnyHandleProxy : IDisposable
    {
        /// <summary>
        /// Owned native handle; the release path frees it as a 16-byte allocation.
        /// </summary>
        protected unsafe IFCAnyHandle* m_pOwnedObject;

        internal unsafe IFCAnyHandleProxy(IFCAnyHandle* 
      @object)
        {
            // Assigned before the check, so a null argument leaves a null field and releasing it
            // later does nothing.
            m_pOwnedObject = 
      @object;

            if (
      @object == null)
            {
                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\gensrc\\APIIFCToolkitWrapperProxy.cpp", 873, "Autodesk::Revit::Proxy::DB::IFC::IFCAnyHandleProxy::IFCAnyHandleProxy"), "object");
            }
        }

        ~IFCAnyHandleProxy()
        {
            Dispose(false);
        }

        /// <summary>
        /// Safe to call more than once; only the first call with a non-null pointer does any work.
        /// </summary>
        internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool 
      disposing)
        {
            if (m_pOwnedObject != null)
            {
                // Disposing: destroy through Module1.pmk, then free 16 bytes right away.
                if (disposing)
                {
                        Module1.pmk(m_pOwnedObject);
                        Module1.delete((void*)m_pOwnedObject, 16ul);
                }
                else if (Module1.qdp() != null)
                {
                    // Finalizer path: the handle is queued via Module1.mmm when Module1.qdp gives
                    // a queue, instead of being destroyed inline.
                    Module1.mmm(Module1.pod(Module1.qdp()), m_pOwnedObject);
                }
                else if (Module1.qdo())
                {
                    {
                        // No queue: the handle is freed inline only when Module1.qdo permits;
                        // otherwise it stays allocated.
                        IFCAnyHandle* 
            intPtr = m_pOwnedObject;
                        IFCAnyHandle* 
            value = intPtr;
                        if (value != null)
                        {
                            Module1.pmk(value);
                            Module1.delete((void*)value, 16ul);
                        }
                    }
                }

                // Cleared whichever branch ran, so no later call frees it again.
                m_pOwnedObject = null;
            }
        }

        protected unsafe IFCAnyHandle* getNativeObject()
        {
            return m_pOwnedObject;
        }

        internal unsafe IFCAnyHandle* getNativeObjectAsIFCAnyHandle()
        {
            return m_pOwnedObject;
        }
        /// <summary>
        /// Serves to destroy an instance of the Autodesk.Revit.Proxy.DB.IFC.IFCAnyHandleProxy class.
        /// </summary>
        /// <param name="A_0">True for normal disposing or False if called from Destructor (finalizer).</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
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
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
#endregion
    //RVT_INTF_IFCAPI_DATAPROXY_IFCANYHANDLEPROXY_END
}
