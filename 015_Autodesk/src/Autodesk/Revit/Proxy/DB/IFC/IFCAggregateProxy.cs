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
    //RVT_INTF_IFCAPI_DATAPROXY_IFCAGGREGATEPROXY_BEGIN
#region IFCAggregateProxy

    internal class IFCAggregateProxy : IDisposable
    {
        /// <summary>
        /// Owned native aggregate; the release path frees it as a 16-byte allocation.
        /// </summary>
        protected unsafe IFCAggregate* m_pOwnedObject;

        internal unsafe IFCAggregateProxy(IFCAggregate* 
      @object)
        {
            // Assigned before the check, so a null argument leaves a null field and releasing it
            // later does nothing.
            m_pOwnedObject = 
      @object;

            if (
      @object == null)
            {
                throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\gensrc\\APIIFCToolkitWrapperProxy.cpp", 699, "Autodesk::Revit::Proxy::DB::IFC::IFCAggregateProxy::IFCAggregateProxy"), "object");
            }
        }

        ~IFCAggregateProxy()
        {
            Dispose(false);
        }

        /// <summary>
        /// Idempotent release: the pointer is checked first and cleared at the end, whichever
        /// branch runs.
        /// </summary>
        internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool 
      disposing)
        {
            if (m_pOwnedObject != null)
            {
                // Disposing: destroy through Module1.poy, then free 16 bytes; the size must match
                // the native type.
                if (disposing)
                {
                        Module1.poy(m_pOwnedObject);
                        Module1.delete((void*)m_pOwnedObject, 16ul);
                }
                else if (Module1.qdp() != null)
                {
                    // Finalizer with an available queue: handing the object off avoids destroying
                    // native state from the finalizer thread.
                    Module1.mmj(Module1.pod(Module1.qdp()), m_pOwnedObject);
                }
                else if (Module1.qdo())
                {
                    {
                        // Fallback when there is no queue; freeing happens only if Module1.qdo
                        // returns true.
                        IFCAggregate* 
            intPtr = m_pOwnedObject;
                        IFCAggregate* 
            value = intPtr;
                        if (value != null)
                        {
                            Module1.poy(value);
                            Module1.delete((void*)value, 16ul);
                        }
                    }
                }

                // Reset on all paths, so the finalizer and Dispose cannot both free the object.
                m_pOwnedObject = null;
            }
        }

        protected unsafe IFCAggregate* getNativeObject()
        {
            return m_pOwnedObject;
        }

        internal unsafe IFCAggregate* getNativeObjectAsIFCAggregate()
        {
            return m_pOwnedObject;
        }
        /// <summary>
        /// Serves to destroy an instance of the Autodesk.Revit.Proxy.DB.IFC.IFCAggregateProxy class.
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
    //RVT_INTF_IFCAPI_DATAPROXY_IFCAGGREGATEPROXY_END
}
