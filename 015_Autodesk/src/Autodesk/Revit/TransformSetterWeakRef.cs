/*
 * Wraps a native weak handle to an IFCAPITmpTrfSetter for IFCTransformSetterProxy. getValidPtr
 * validates the handle, resolves it through Module1.ppy and validates the result.
 * deleteWeakPointer releases the handle via Module1.lxa and nulls the field, making later Dispose
 * or finalizer calls no-ops.
 */
using System;
using System.Runtime.InteropServices;


namespace Autodesk.Revit
{
  internal class TransformSetterWeakRef : IDisposable
  {
    private unsafe TransformSetterWeakHandle* m_weakPtr;

    ~TransformSetterWeakRef() {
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

    internal unsafe IFCAPITmpTrfSetter* getValidPtr()
    {
	// The handle is validated before resolution and the resolved pointer after it, so neither
	// unchecked value reaches the caller.
	global::Module1.validateManagedInstance(m_weakPtr);
	IFCAPITmpTrfSetter* pNative = (IFCAPITmpTrfSetter*)global::Module1.ppy((ProxyLink*)m_weakPtr);
	global::Module1.validateNativeInstance(pNative);
	GC.KeepAlive((object)this);
	return pNative;
    }

    private unsafe void deleteWeakPointer()
    {
	try
	{
		TransformSetterWeakHandle* pWeak = m_weakPtr;
		if (pWeak != null)
		{
			global::Module1.lxa(pWeak, 1u);
		}
	}
	finally
	{
		// The finally block guarantees the field is null after the first release attempt, whether
		// or not Module1.lxa throws.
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
	    // After an explicit Dispose, SuppressFinalize stops the finalizer from calling
	    // deleteWeakPointer again.
	    GC.SuppressFinalize(this);
	    GC.KeepAlive(this);
    }
  }
}
