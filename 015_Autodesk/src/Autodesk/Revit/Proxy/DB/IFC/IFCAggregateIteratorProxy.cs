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
    //RVT_INTF_IFCAPI_DATAPROXY_IFCAGGREGATEITERATORPROXY_BEGIN
#region IFCAggregateIteratorProxy

    internal class IFCAggregateIteratorProxy : IDisposable
    {
        /// <summary>
        /// Owned native iterator; the release path frees it as a 24-byte allocation.
        /// </summary>
        protected unsafe IFCAggregateIterator* m_pOwnedObject;

        internal unsafe IFCAggregateIteratorProxy(IFCAggregateIterator* 
      @object)
        {
            // Assigned before the check, so a null argument leaves a null field and releasing it
            // later does nothing.
            m_pOwnedObject = 
      @object;

            if (
      @object == null)
            {
                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\gensrc\\APIIFCToolkitWrapperProxy.cpp", 598, "Autodesk::Revit::Proxy::DB::IFC::IFCAggregateIteratorProxy::IFCAggregateIteratorProxy"), "object");
            }
        }

        ~IFCAggregateIteratorProxy()
        {
            Dispose(false);
        }

        /// <summary>
        /// Releases at most once: the null check and the reset at the end make repeated calls do
        /// nothing.
        /// </summary>
        internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool 
      disposing)
        {
            if (m_pOwnedObject != null)
            {
                // Explicit disposal runs on the caller's thread, so the native object is destroyed
                // and freed at once.
                if (disposing)
                {
                        Module1.ptm(m_pOwnedObject);
                        Module1.delete((void*)m_pOwnedObject, 24ul);
                }
                else if (Module1.qdp() != null)
                {
                    // On the finalizer thread, when Module1.qdp yields a queue, the object is
                    // handed over for later cleanup instead of being destroyed here.
                    Module1.mmh(Module1.pod(Module1.qdp()), m_pOwnedObject);
                }
                else if (Module1.qdo())
                {
                    {
                        // No queue: the object is freed inline only if Module1.qdo allows it;
                        // otherwise it is left unfreed but still detached below.
                        IFCAggregateIterator* 
            intPtr = m_pOwnedObject;
                        IFCAggregateIterator* 
            value = intPtr;
                        if (value != null)
                        {
                            Module1.ptm(value);
                            Module1.delete((void*)value, 24ul);
                        }
                    }
                }

                // Cleared on every path so that Dispose after finalization, or a second Dispose,
                // never frees twice.
                m_pOwnedObject = null;
            }
        }

        protected unsafe IFCAggregateIterator* getNativeObject()
        {
            return m_pOwnedObject;
        }

        internal unsafe IFCAggregateIterator* getNativeObjectAsIFCAggregateIterator()
        {
            return m_pOwnedObject;
        }
        /// <summary>
        /// Serves to destroy an instance of the Autodesk.Revit.Proxy.DB.IFC.IFCAggregateIteratorProxy class.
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
    //RVT_INTF_IFCAPI_DATAPROXY_IFCAGGREGATEITERATORPROXY_END
}
