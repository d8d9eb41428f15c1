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
    //RVT_INTF_IFCAPI_DATAPROXY_IFCLINKDOCUMENTEXPORTSCOPEPROXY_BEGIN
#region IFCLinkDocumentExportScopeProxy

    internal class IFCLinkDocumentExportScopeProxy : IDisposable
    {
        /// <summary>
        /// Weak link used when this wrapper does not own the scope; it is read only while
        /// m_pOwnedObject is null.
        /// </summary>
        protected readonly IFCLinkDocumentExportScopeWeakReference m_wpRefObject;
        /// <summary>
        /// Owned export scope, freed as 24 bytes; null means the wrapper is non-owning or already
        /// released.
        /// </summary>
        protected unsafe IFCLinkDocumentExportScope* m_pOwnedObject;

        ~IFCLinkDocumentExportScopeProxy()
        {
            Dispose(false);
        }

        /// <summary>
        /// Releases only the owned scope; the weak link is released in Dispose(true).
        /// </summary>
        internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool 
      disposing)
        {
            if (m_pOwnedObject != null)
            {
                if (disposing)
                {
                        // Disposing: destroy through Module1.qdn, then free 24 bytes.
                        Module1.qdn(m_pOwnedObject);
                        Module1.delete((void*)m_pOwnedObject, 24ul);
                }
                else if (Module1.qdp() != null)
                {
                    // Finalizer with a queue: the scope is handed to Module1.mgu for deferred
                    // cleanup.
                    Module1.mgu(Module1.pod(Module1.qdp()), m_pOwnedObject);
                }
                else if (Module1.qdo())
                {
                    {
                        // No queue: the scope is freed inline only when Module1.qdo is true.
                        IFCLinkDocumentExportScope* 
            intPtr = m_pOwnedObject;
                        IFCLinkDocumentExportScope* 
            value = intPtr;
                        if (value != null)
                        {
                            Module1.qdn(value);
                            Module1.delete((void*)value, 24ul);
                        }
                    }
                }

                // Reset so that later lookups go through the weak link and no second free happens.
                m_pOwnedObject = null;
            }
        }

        public unsafe bool IsValidObject
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                // True while the scope is owned, or else if the weak link still points to a live
                // scope.
                bool value = (m_pOwnedObject != null) ? true : (m_wpRefObject.isValid() ? true : false);
                GC.KeepAlive(this);
                return value;
            }
        }

        protected unsafe IFCLinkDocumentExportScope* getNativeObject()
        {
            IFCLinkDocumentExportScope* value = m_pOwnedObject;
            if (value == null)
            {
                // Non-owning path: getValidPtr validates the weak pointer and the resolved scope
                // before returning it.
                value = m_wpRefObject.getValidPtr();
            }

            GC.KeepAlive(this);
            return value;
        }

        internal unsafe IFCLinkDocumentExportScope* getNativeObjectAsIFCLinkDocumentExportScope()
        {
            return getNativeObject();
        }
        /// <summary>
        /// Serves to destroy an instance of the Autodesk.Revit.Proxy.DB.IFC.IFCLinkDocumentExportScopeProxy class.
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
                  // In finally so the weak link is freed even if the native release throws.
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
    //RVT_INTF_IFCAPI_DATAPROXY_IFCLINKDOCUMENTEXPORTSCOPEPROXY_END
}
