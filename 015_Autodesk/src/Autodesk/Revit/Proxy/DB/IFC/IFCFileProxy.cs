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
    //RVT_INTF_IFCAPI_DATAPROXY_IFCFILEPROXY_BEGIN
#region IFCFileProxy

    internal class IFCFileProxy : IDisposable
    {
        /// <summary>
        /// Weak link used when this wrapper does not own the file; it is consulted only while
        /// m_pOwnedObject is null.
        /// </summary>
        protected readonly IFCFileOwnerWeakReference m_wpRefObject;
        /// <summary>
        /// Owned file object, freed as 40 bytes; null means the wrapper is non-owning or already
        /// released.
        /// </summary>
        protected unsafe IFCFileOwner* m_pOwnedObject;

        ~IFCFileProxy()
        {
            Dispose(false);
        }

        /// <summary>
        /// Frees only the owned pointer; the weak link is released separately in Dispose(true).
        /// </summary>
        internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool 
      disposing)
        {
            if (m_pOwnedObject != null)
            {
                if (disposing)
                {
                        // Disposing: destroy through Module1.qdw, then free 40 bytes.
                        Module1.qdw(m_pOwnedObject);
                        Module1.delete((void*)m_pOwnedObject, 40ul);
                }
                else if (Module1.qdp() != null)
                {
                    // Finalizer with a queue: the object is deferred through Module1.mna.
                    Module1.mna(Module1.pod(Module1.qdp()), m_pOwnedObject);
                }
                else if (Module1.qdo())
                {
                    {
                        // No queue: the object is freed inline only when Module1.qdo permits.
                        IFCFileOwner* 
            intPtr = m_pOwnedObject;
                        IFCFileOwner* 
            value = intPtr;
                        if (value != null)
                        {
                            Module1.qdw(value);
                            Module1.delete((void*)value, 40ul);
                        }
                    }
                }

                // Reset so that later getNativeObject calls fall through to the weak link.
                m_pOwnedObject = null;
            }
        }

        public unsafe bool IsValidObject
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                // Valid if the file is owned, or else if the weak link still resolves.
                bool value = (m_pOwnedObject != null) ? true : (m_wpRefObject.isValid() ? true : false);
                GC.KeepAlive(this);
                return value;
            }
        }

        protected unsafe IFCFileOwner* getNativeObject()
        {
            IFCFileOwner* value = m_pOwnedObject;
            if (value == null)
            {
                // Non-owning case: getValidPtr runs validation on the weak pointer and the result
                // before returning it.
                value = m_wpRefObject.getValidPtr();
            }

            GC.KeepAlive(this);
            return value;
        }

        internal unsafe IFCFileOwner* getNativeObjectAsIFCFileOwner()
        {
            return getNativeObject();
        }
        /// <summary>
        /// Serves to destroy an instance of the Autodesk.Revit.Proxy.DB.IFC.IFCFileProxy class.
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
                try
                {
                  ReleaseUnmanagedResources(true);
                }
                finally
                {
                  // Runs in finally so the weak link is released even when native release throws;
                  // the finalizer path skips it, since the weak reference finalizes on its own.
                  m_wpRefObject.Dispose();
                }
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
    //RVT_INTF_IFCAPI_DATAPROXY_IFCFILEPROXY_END
}
