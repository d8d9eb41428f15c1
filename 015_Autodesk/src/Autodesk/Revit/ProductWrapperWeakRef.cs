/*
 * Wraps a native weak handle to an IFCAPIProductWrapper for IFCProductWrapperProxy. getValidPtr
 * resolves the handle through Module1.ppy between two validation calls. deleteWeakPointer releases
 * it through Module1.lwz, and both Dispose and the finalizer use that same release path.
 */
using System;
using System.Runtime.InteropServices;


namespace Autodesk.Revit
{
  internal class ProductWrapperWeakRef : IDisposable
  {
    private unsafe ProductWrapperWeakHandle* m_weakPtr;

    ~ProductWrapperWeakRef() {
       Dispose(false);
    }

    private void DeleteOnDispose()
    {
           deleteWeakPointer();
    }

    private void DeleteOnFinalize()
    {
           deleteWeakPointer();
    }

    internal unsafe IFCAPIProductWrapper* getValidPtr()
    {
	// Validation runs on the handle first and on the resolved pointer second, both before the
	// pointer is handed back.
	global::Module1.validateManagedInstance(m_weakPtr);
	IFCAPIProductWrapper* pNative = (IFCAPIProductWrapper*)global::Module1.ppy((ProxyLink*)m_weakPtr);
	global::Module1.validateNativeInstance(pNative);
	GC.KeepAlive((object)this);
	return pNative;
    }

    private unsafe void deleteWeakPointer()
    {
	try
	{
		ProductWrapperWeakHandle* pWeak = m_weakPtr;
		if (pWeak != null)
		{
			global::Module1.lwz(pWeak, 1u);
		}
	}
	finally
	{
		// The field is cleared in finally, so a release that throws still leaves it null. A later
		// Dispose or finalizer run therefore never passes the same handle to Module1.lwz a second
		// time.
		m_weakPtr = null;
	}
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
	    // Both branches do the same work because releasing the handle touches no other managed
	    // object, so the finalizer can run it too.
	    if (disposing)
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
