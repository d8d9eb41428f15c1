/*
 * Wraps a native weak handle to a RoofComponents object for RoofComponentsProxy. getValidPtr
 * resolves the handle through Module1.ppy, with a validation call before and after.
 * deleteWeakPointer releases the handle through Module1.lwx, once, from either Dispose or the
 * finalizer.
 */
using System;
using System.Runtime.InteropServices;


namespace Autodesk.Revit
{
  internal class RoofComponentsWeakRef : IDisposable
  {
    private unsafe RoofComponentsWeakHandle* m_weakPtr;

    ~RoofComponentsWeakRef() {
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

    internal unsafe RoofComponents* getValidPtr()
    {
	// The weak handle is checked before being cast to ProxyLink* and resolved. The resulting
	// pointer is checked again before it is returned.
	global::Module1.validateManagedInstance(m_weakPtr);
	RoofComponents* pNative = (RoofComponents*)global::Module1.ppy((ProxyLink*)m_weakPtr);
	global::Module1.validateNativeInstance(pNative);
	GC.KeepAlive((object)this);
	return pNative;
    }

    private unsafe void deleteWeakPointer()
    {
	try
	{
		RoofComponentsWeakHandle* pWeak = m_weakPtr;
		if (pWeak != null)
		{
			global::Module1.lwx(pWeak, 1u);
		}
	}
	finally
	{
		// Nulling in finally means even a throwing release is never repeated by a later Dispose or
		// finalizer run.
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
	    // KeepAlive keeps the wrapper reachable until Dispose has returned, so its finalizer
	    // cannot overlap the release.
	    GC.KeepAlive(this);
    }
  }
}
