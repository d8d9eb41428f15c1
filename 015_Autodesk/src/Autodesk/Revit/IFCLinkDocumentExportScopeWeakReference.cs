/*
 * Keeps a native weak link to an IFCLinkDocumentExportScope. assign drops any previous link,
 * allocates an 8-byte NativeWeakLink and passes it to Module1.pqg together with the object, or
 * with null. getValidPtr validates the link, resolves the target and validates that as well before
 * returning it. Dispose and the finalizer both end in deleteWeakPointer, which releases the link
 * and nulls the field.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Autodesk;
using Autodesk.Revit;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit
{
    internal class IFCLinkDocumentExportScopeWeakReference : IDisposable
    {
        private unsafe NativeWeakLink* m_weakPtr;

        internal unsafe IFCLinkDocumentExportScopeWeakReference()
        {
            m_weakPtr = null;
        }

        ~IFCLinkDocumentExportScopeWeakReference()
        {
            Dispose(false);
        }

        internal unsafe void assign(IFCLinkDocumentExportScope* pObject)
        {
            // Releases the earlier link first so that reassigning does not leak it; m_weakPtr
            // stays null while the new one is built.
            deleteWeakPointer();
            NativeWeakLink* obj = (NativeWeakLink*)Module1.@new(8ul);
            bool constructed = false;
            NativeWeakLink* weakPtr;
            try
            {
                if (obj != null)
                {
                    // A null pObject is passed on as a null ReferenceableClass, so a link is still
                    // created, but with no target.
                    Module1.pqg((ProxyLink*)obj, (pObject != null) ? Module1.pqf((ReferenceableClass*)pObject) : (ReferenceableClass*)null);
                    weakPtr = obj;
                }
                else
                {
                    weakPtr = null;
                }
                constructed = true;
            }
            finally
            {
                // constructed stays false only if the call above threw; the finally then frees the
                // 8-byte block before the exception propagates, and m_weakPtr stays null.
                if (!constructed)
                {
                    Module1.delete((void*)obj, 8ul);
                }
            }

            m_weakPtr = weakPtr;
            GC.KeepAlive(this);
        }

        internal unsafe IFCLinkDocumentExportScope* getValidPtr()
        {
            Module1.validateManagedInstance((void*)m_weakPtr);
            IFCLinkDocumentExportScope* value = (IFCLinkDocumentExportScope*)Module1.ppy((ProxyLink*)m_weakPtr);
            Module1.validateNativeInstance((void*)value);
            GC.KeepAlive(this);
            return value;
        }

        private unsafe void deleteWeakPointer()
        {
            try
            {
                if (m_weakPtr != null)
                {
                    Module1.lxb(m_weakPtr, 1u);
                }
            }
            finally
            {
                // Nulling the field in finally stops the finalizer from retrying a release that
                // failed.
                m_weakPtr = null;
            }
        }
        /// <summary>
        /// Serves to destroy an instance of the Autodesk.Revit.IFCLinkDocumentExportScopeWeakReference class.
        /// </summary>
        /// <param name="A_0">True for normal disposing or False if called from Destructor (finalizer).</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if (A_0)
            {
                deleteWeakPointer();
            }
            else
            {
                deleteWeakPointer();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
