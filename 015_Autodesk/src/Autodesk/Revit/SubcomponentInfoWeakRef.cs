/*
 * Wraps a native SubcomponentHandle that HostObjectSubcomponentInfoProxy falls back to when it
 * owns no object. getValidPtr resolves the handle into a HostObjectSubcomponentInfo pointer
 * through Module1.ppy, validating before and after. deleteWeakPointer releases the handle via
 * Module1.lwy and clears it, so only the first release reaches native code.
 */
using System;
using System.Runtime.InteropServices;


namespace Autodesk.Revit
{
  internal class SubcomponentInfoWeakRef : IDisposable
  {
    private unsafe SubcomponentHandle* m_weakPtr;

    ~SubcomponentInfoWeakRef() {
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

    internal unsafe HostObjectSubcomponentInfo* getValidPtr()
    {
	// Two checks surround the lookup: one on the stored handle and one on the pointer Module1.ppy
	// returns.
	global::Module1.validateManagedInstance(m_weakPtr);
	HostObjectSubcomponentInfo* pNative = (HostObjectSubcomponentInfo*)global::Module1.ppy((ProxyLink*)m_weakPtr);
	global::Module1.validateNativeInstance(pNative);
	GC.KeepAlive((object)this);
	return pNative;
    }

    private unsafe void deleteWeakPointer()
    {
	try
	{
		SubcomponentHandle* pWeak = m_weakPtr;
		if (pWeak != null)
		{
			global::Module1.lwy(pWeak, 1u);
		}
	}
	finally
	{
		// Cleared even if Module1.lwy throws, so the handle is never released a second time.
		m_weakPtr = null;
	}
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
	    // Disposing and finalizing take identical steps, since the release involves no other
	    // managed object.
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
