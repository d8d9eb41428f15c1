/*
 * Bridges managed code to a native IFCAPIProductWrapper through either an owned pointer or a
 * ProductWrapperWeakRef used when nothing is owned. Accessors and IsValidObject look at the owned
 * pointer first. Dispose frees the owned wrapper and then always disposes the weak reference. The
 * finalizer releases only the owned wrapper, deferring it to a DiscardedObjectsHospice when
 * Module1.qdp returns non-null.
 */
using System;
using System.Runtime.InteropServices;


namespace Autodesk.Revit.Proxy.DB.IFC
{
  internal class IFCProductWrapperProxy : IDisposable
  {    
    protected readonly Autodesk.Revit.ProductWrapperWeakRef m_wpRefObject;
    protected unsafe IFCAPIProductWrapper* m_pOwnedObject;

    ~IFCProductWrapperProxy() {
       Dispose(false);
    }
    
    private void ReleaseOnDispose()
    {
           ReleaseUnmanagedResources( true );
    }

    
    private void ReleaseOnFinalize()
    {
           ReleaseUnmanagedResources( false );
    }
	
    internal virtual unsafe void ReleaseUnmanagedResources (
					[MarshalAs(UnmanagedType.U1)] bool disposing) {
	    IFCAPIProductWrapper* pPointer = m_pOwnedObject;

	    if (pPointer != null) {  
			if (disposing) 
			{
				IFCAPIProductWrapper* pointer2 = pPointer;
				// Module1.pnn is called on the wrapper ahead of Module1.delete, which receives
				// 80U.
				global::Module1.pnn( pointer2 );
				global::Module1.delete( (IFCAPIProductWrapper *)pointer2, 80U );
			}
			else if (global::Module1.qdp() != null)
			{
				// On finalization the wrapper is parked with the hospice through Module1.mhh. It
				// is deleted directly only when there is no hospice and Module1.qdo returns true.
				DiscardedObjectsHospice* hospice = global::Module1.pod(global::Module1.qdp());
				pPointer = m_pOwnedObject;
				global::Module1.mhh( hospice, pPointer );
			}
			else if (global::Module1.qdo()) {
			    IFCAPIProductWrapper* pointer2 = pPointer;
			    if (pointer2 != null) {
				global::Module1.pnn( pointer2 );
				global::Module1.delete( pointer2, 80U );
			    }
			}

	        // The field is nulled no matter which branch ran, which is what makes a repeated
	        // release return without touching native memory.
	        m_pOwnedObject = (IFCAPIProductWrapper *)null;
	} // if (pPointer != NULL) 
}
    
    public unsafe bool IsValidObject
    {
       [return: MarshalAs(UnmanagedType.U1)]
       get {
 	bool flag;
	    IFCAPIProductWrapper* pOwnedObject = m_pOwnedObject;

	    if ( pOwnedObject != null )
	    {
		    flag = true;
	    }
	    else
	    {
		    // With no owned wrapper, the answer comes entirely from the weak reference.
		    flag = m_wpRefObject.isValid( );
	    }

            GC.KeepAlive((object)this);
		    return flag;
          }
    }
    
    protected unsafe IFCAPIProductWrapper* getNativeObject()
    {
	IFCAPIProductWrapper* pOwnedObject = m_pOwnedObject;
	IFCAPIProductWrapper* pResult;

	// Falls back to the weak reference's getValidPtr, which validates both the handle and the
	// resolved pointer before returning.
	if ( pOwnedObject != null )
	{
		pResult = pOwnedObject;
	}
	else
	{
		pResult = m_wpRefObject.getValidPtr( );
	}

	GC.KeepAlive((object)this);
	return pResult;
    }
    internal unsafe IFCAPIProductWrapper* getNativeObjectAsIFCAPIProductWrapper()
    {
	return getNativeObject();
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
	    if (disposing)
	    {
		    // The weak reference is disposed in finally, so it is released even when freeing the
		    // owned wrapper throws.
		    try
		    {
			    ReleaseUnmanagedResources(true);
		    }
		    finally
		    {
			    m_wpRefObject.Dispose();
		    }
	    }
	    else
	    {
		    ReleaseUnmanagedResources(false);
	    }
    }

    public void Dispose()
    {
	    Dispose(true);
	    // SuppressFinalize prevents a second, finalizer-driven release after this explicit one.
	    GC.SuppressFinalize(this);
	    GC.KeepAlive(this);
    }

  }
}
