/*
 * Wraps a native weak handle to an IFCOpeningData object and turns it into a checked native
 * pointer for IFCOpeningDataProxy when that proxy owns no object of its own. The handle is
 * released once, through Dispose or the finalizer; after that the field is null and further
 * release calls do nothing.
 */
using System;
using System.Runtime.InteropServices;


namespace Autodesk.Revit
{
  internal class OpeningDataWeakRef : IDisposable
  {
    private unsafe OpeningDataWeakHandle* m_weakPtr;

    ~OpeningDataWeakRef() {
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

    internal unsafe IFCOpeningData* getValidPtr()
    {
	// The handle is validated before Module1.ppy resolves it, and the resolved pointer is
	// validated again, so the caller only gets a pointer that has been through both checks.
	global::Module1.validateManagedInstance(m_weakPtr);
	IFCOpeningData* pNative = (IFCOpeningData*)global::Module1.ppy((ProxyLink*)m_weakPtr);
	global::Module1.validateNativeInstance(pNative);
	// Keeps this wrapper reachable until the native calls finish, so its finalizer cannot release
	// the handle in the middle of the lookup.
	GC.KeepAlive((object)this);
	return pNative;
    }

    private unsafe void deleteWeakPointer()
    {
	try
	{
		OpeningDataWeakHandle* pWeak = m_weakPtr;
		if (pWeak != null)
		{
			// The 1u argument is passed through unchanged; the field is then cleared in the
			// finally block.
			global::Module1.lww(pWeak, 1u);
		}
	}
	finally
	{
		m_weakPtr = null;
	}
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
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
