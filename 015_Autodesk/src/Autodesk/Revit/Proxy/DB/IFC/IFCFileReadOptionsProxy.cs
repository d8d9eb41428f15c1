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
    //RVT_INTF_IFCAPI_DATAPROXY_IFCFILEREADOPTIONSPROXY_BEGIN
#region IFCFileReadOptionsProxy

    internal class IFCFileReadOptionsProxy : IDisposable
    {
        /// <summary>
        /// Owned native read options; freed as a 16-byte allocation.
        /// </summary>
        protected unsafe IFCFileReadOptions* m_pOwnedObject;

        internal unsafe IFCFileReadOptionsProxy(IFCFileReadOptions* 
      @object)
        {
            // Assigned before the check, so a null argument leaves a null field and releasing it
            // later does nothing.
            m_pOwnedObject = 
      @object;

            if (
      @object == null)
            {
                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\gensrc\\APIIFCToolkitWrapperProxy.cpp", 1780, "Autodesk::Revit::Proxy::DB::IFC::IFCFileReadOptionsProxy::IFCFileReadOptionsProxy"), "object");
            }
        }
        /// <summary>
        /// Creates a new native read-options object through Module1.lik; this wrapper owns it.
        /// </summary>
        internal unsafe IFCFileReadOptionsProxy()
        {
      m_pOwnedObject = Module1.lik();
      // Keeps the instance alive until the field is set, blocking early finalization.
      GC.KeepAlive(this);
    }

        ~IFCFileReadOptionsProxy()
        {
            Dispose(false);
        }

        /// <summary>
        /// Idempotent release guarded by the null check and the reset at the end.
        /// </summary>
        internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool 
      disposing)
        {
            if (m_pOwnedObject != null)
            {
                if (disposing)
                {
                        // Disposing: destroy through Module1.ppb, then free 16 bytes.
                        Module1.ppb(m_pOwnedObject);
                        Module1.delete((void*)m_pOwnedObject, 16ul);
                }
                else if (Module1.qdp() != null)
                {
                    // Finalizer with a queue: the object is handed to Module1.mmz for later
                    // cleanup.
                    Module1.mmz(Module1.pod(Module1.qdp()), m_pOwnedObject);
                }
                else if (Module1.qdo())
                {
                    {
                        // No queue: the object is freed inline only when Module1.qdo returns true.
                        IFCFileReadOptions* 
            intPtr = m_pOwnedObject;
                        IFCFileReadOptions* 
            value = intPtr;
                        if (value != null)
                        {
                            Module1.ppb(value);
                            Module1.delete((void*)value, 16ul);
                        }
                    }
                }

                // Cleared on all paths, preventing a second free.
                m_pOwnedObject = null;
            }
        }

        protected unsafe IFCFileReadOptions* getNativeObject()
        {
            return m_pOwnedObject;
        }

        internal unsafe IFCFileReadOptions* getNativeObjectAsIFCFileReadOptions()
        {
            return m_pOwnedObject;
        }
        /// <summary>
        /// Serves to destroy an instance of the Autodesk.Revit.Proxy.DB.IFC.IFCFileReadOptionsProxy class.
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
    //RVT_INTF_IFCAPI_DATAPROXY_IFCFILEREADOPTIONSPROXY_END
}
