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
    //RVT_INTF_IFCAPI_DATAPROXY_IFCFILEMODELOPTIONSPROXY_BEGIN
#region IFCFileModelOptionsProxy

    internal class IFCFileModelOptionsProxy : IDisposable
    {
        /// <summary>
        /// Owned native model options; freed as a 24-byte allocation.
        /// </summary>
        protected unsafe IFCFileModelOptions* m_pOwnedObject;

        internal unsafe IFCFileModelOptionsProxy(IFCFileModelOptions* 
      @object)
        {
            // Assigned before the check, so a null argument leaves a null field and releasing it
            // later does nothing.
            m_pOwnedObject = 
      @object;

            if (
      @object == null)
            {
                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\gensrc\\APIIFCToolkitWrapperProxy.cpp", 1438, "Autodesk::Revit::Proxy::DB::IFC::IFCFileModelOptionsProxy::IFCFileModelOptionsProxy"), "object");
            }
        }
        /// <summary>
        /// Creates a fresh native options object through Module1.lig that this wrapper owns from
        /// the start.
        /// </summary>
        internal unsafe IFCFileModelOptionsProxy()
        {
      m_pOwnedObject = Module1.lig();
      // Keeps this reachable until construction finishes so the finalizer cannot race the
      // assignment.
      GC.KeepAlive(this);
    }

        ~IFCFileModelOptionsProxy()
        {
            Dispose(false);
        }

        /// <summary>
        /// Idempotent: a null pointer means already released or never set, and nothing happens.
        /// </summary>
        internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool 
      disposing)
        {
            if (m_pOwnedObject != null)
            {
                if (disposing)
                {
                        // Disposing: destroy through Module1.poz, then free 24 bytes; destroy and
                        // free sizes must stay paired.
                        Module1.poz(m_pOwnedObject);
                        Module1.delete((void*)m_pOwnedObject, 24ul);
                }
                else if (Module1.qdp() != null)
                {
                    // Finalizer with a queue: the object is handed to Module1.mmv for deferred
                    // cleanup.
                    Module1.mmv(Module1.pod(Module1.qdp()), m_pOwnedObject);
                }
                else if (Module1.qdo())
                {
                    {
                        // No queue: the object is freed inline only when Module1.qdo is true;
                        // otherwise it is left unfreed.
                        IFCFileModelOptions* 
            intPtr = m_pOwnedObject;
                        IFCFileModelOptions* 
            value = intPtr;
                        if (value != null)
                        {
                            Module1.poz(value);
                            Module1.delete((void*)value, 24ul);
                        }
                    }
                }

                // Reset on every path to rule out a double free between Dispose and the finalizer.
                m_pOwnedObject = null;
            }
        }

        protected unsafe IFCFileModelOptions* getNativeObject()
        {
            return m_pOwnedObject;
        }

        internal unsafe IFCFileModelOptions* getNativeObjectAsIFCFileModelOptions()
        {
            return m_pOwnedObject;
        }
        /// <summary>
        /// Serves to destroy an instance of the Autodesk.Revit.Proxy.DB.IFC.IFCFileModelOptionsProxy class.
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
    //RVT_INTF_IFCAPI_DATAPROXY_IFCFILEMODELOPTIONSPROXY_END
}
