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
    //RVT_INTF_IFCAPI_DATAPROXY_IFCTRANSACTIONPROXY_BEGIN
#region IFCTransactionProxy

    internal class IFCTransactionProxy : IDisposable
    {
        /// <summary>
        /// Owned native transaction; freed as a 16-byte allocation.
        /// </summary>
        protected unsafe IFCTransaction* m_pOwnedObject;

        internal unsafe IFCTransactionProxy(IFCTransaction* 
      @object)
        {
            // Assigned before the check, so a null argument leaves a null field and releasing it
            // later does nothing.
            m_pOwnedObject = 
      @object;

            if (
      @object == null)
            {
                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\gensrc\\APIIFCToolkitWrapperProxy.cpp", 2219, "Autodesk::Revit::Proxy::DB::IFC::IFCTransactionProxy::IFCTransactionProxy"), "object");
            }
        }
        /// <summary>
        /// Starts a native transaction on the given file through Module1.lio; this wrapper owns the
        /// transaction, not the file.
        /// </summary>
        internal unsafe IFCTransactionProxy(IFCFileProxy 
      file)
        {
      // The file proxy must still resolve to a live native file at this point.
      m_pOwnedObject = Module1.lio(file);
      // Keeps this reachable until the transaction pointer is stored.
      GC.KeepAlive(this);
    }

        ~IFCTransactionProxy()
        {
            Dispose(false);
        }

        /// <summary>
        /// Idempotent: does nothing once the pointer is null.
        /// </summary>
        internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool 
      disposing)
        {
            if (m_pOwnedObject != null)
            {
                if (disposing)
                {
                        // Disposing: destroy through Module1.prr, then free 16 bytes; destruction
                        // here ends the native transaction at a known point.
                        Module1.prr(m_pOwnedObject);
                        Module1.delete((void*)m_pOwnedObject, 16ul);
                }
                else if (Module1.qdp() != null)
                {
                    // Finalizer with a queue: the transaction is handed to Module1.mnf, so it ends
                    // at a time the queue chooses.
                    Module1.mnf(Module1.pod(Module1.qdp()), m_pOwnedObject);
                }
                else if (Module1.qdo())
                {
                    {
                        // No queue: the transaction is freed inline only if Module1.qdo allows it;
                        // otherwise it stays allocated.
                        IFCTransaction* 
            intPtr = m_pOwnedObject;
                        IFCTransaction* 
            value = intPtr;
                        if (value != null)
                        {
                            Module1.prr(value);
                            Module1.delete((void*)value, 16ul);
                        }
                    }
                }

                // Cleared on every path to prevent a double free.
                m_pOwnedObject = null;
            }
        }

        protected unsafe IFCTransaction* getNativeObject()
        {
            return m_pOwnedObject;
        }

        internal unsafe IFCTransaction* getNativeObjectAsIFCTransaction()
        {
            return m_pOwnedObject;
        }
        /// <summary>
        /// Serves to destroy an instance of the Autodesk.Revit.Proxy.DB.IFC.IFCTransactionProxy class.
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
    //RVT_INTF_IFCAPI_DATAPROXY_IFCTRANSACTIONPROXY_END
}
