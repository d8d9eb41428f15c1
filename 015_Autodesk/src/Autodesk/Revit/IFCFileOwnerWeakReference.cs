/*
 * Holds a native weak pointer to an IFCFileOwner and returns its target only after checks.
 * getValidPtr validates the stored pointer, resolves it through Module1.ppy, then validates the
 * result. Dispose, whether explicit or from the finalizer, goes through deleteWeakPointer, which
 * clears the field, so a second call does nothing.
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
    internal class IFCFileOwnerWeakReference : IDisposable
    {
        private unsafe NativeWeakPointer* m_weakPtr;

        ~IFCFileOwnerWeakReference()
        {
            Dispose(false);
        }

        internal unsafe IFCFileOwner* getValidPtr()
        {
            Module1.validateManagedInstance((void*)m_weakPtr);
            IFCFileOwner* value = (IFCFileOwner*)Module1.ppy((ProxyLink*)m_weakPtr);
            Module1.validateNativeInstance((void*)value);
            // Keeps this object, and so its finalizer, alive until the native pointer has been
            // read.
            GC.KeepAlive(this);
            return value;
        }

        private unsafe void deleteWeakPointer()
        {
            try
            {
                if (m_weakPtr != null)
                {
                    Module1.lxc(m_weakPtr, 1u);
                }
            }
            finally
            {
                // Clearing in finally leaves the field null even if the release throws, so a later
                // Dispose or finalizer cannot release it twice.
                m_weakPtr = null;
            }
        }
        /// <summary>
        /// Serves to destroy an instance of the Autodesk.Revit.IFCFileOwnerWeakReference class.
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
