/*
 * Lets managed code reach a native IFCOpeningData, either through an owned pointer it frees itself
 * or, when that pointer is null, through an OpeningDataWeakRef. getNativeObject returns the owned
 * pointer if set; otherwise it asks the weak reference for a validated pointer. IsValidObject
 * reports true for an owned object and otherwise defers to the weak reference. Dispose frees the
 * owned object and then disposes the weak reference, while finalization handles only the owned
 * object.
 */
using System;
using System.Runtime.InteropServices;


namespace Autodesk.Revit.Proxy.DB.IFC
{
  internal class IFCOpeningDataProxy : IDisposable
  {    
    protected readonly Autodesk.Revit.OpeningDataWeakRef m_wpRefObject;
    protected unsafe IFCOpeningData* m_pOwnedObject;

    ~IFCOpeningDataProxy() {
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
	    IFCOpeningData* pPointer = m_pOwnedObject;

	    if (pPointer != null) {  
			if (disposing) 
			{
				IFCOpeningData* pointer2 = pPointer;
				// Explicit disposal passes the object to Module1.poi and then calls Module1.delete
				// with 48U.
				global::Module1.poi( pointer2 );
				global::Module1.delete( (IFCOpeningData *)pointer2, 48U );
			}
			else if (global::Module1.qdp() != null)
			{
				// When finalizing with a non-null Module1.qdp, the object goes to the
				// DiscardedObjectsHospice from Module1.pod via Module1.mik and is not deleted on
				// this thread.
				DiscardedObjectsHospice* hospice = global::Module1.pod(global::Module1.qdp());
				pPointer = m_pOwnedObject;
				global::Module1.mik( hospice, pPointer );
			}
			else if (global::Module1.qdo()) {
			    IFCOpeningData* pointer2 = pPointer;
			    if (pointer2 != null) {
				global::Module1.poi( pointer2 );
				global::Module1.delete( pointer2, 48U );
			    }
			}

	        // The field is cleared after every branch, so any later release is a no-op. The object
	        // is left unfreed only when Module1.qdp is null and Module1.qdo is false.
	        m_pOwnedObject = (IFCOpeningData *)null;
	} // if (pPointer != NULL) 
}
    
    public unsafe bool IsValidObject
    {
       [return: MarshalAs(UnmanagedType.U1)]
       get {
 	bool flag;
	    IFCOpeningData* pOwnedObject = m_pOwnedObject;

	    if ( pOwnedObject != null )
	    {
		    flag = true;
	    }
	    else
	    {
		    // A proxy without an owned object is valid only as far as its weak reference says.
		    flag = m_wpRefObject.isValid( );
	    }

            GC.KeepAlive((object)this);
		    return flag;
          }
    }
    
    protected unsafe IFCOpeningData* getNativeObject()
    {
	IFCOpeningData* pOwnedObject = m_pOwnedObject;
	IFCOpeningData* pResult;

	// The owned pointer wins. The weak reference is consulted only after the owned object is gone
	// or was never set.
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
    internal unsafe IFCOpeningData* getNativeObjectAsIFCOpeningData()
    {
	return getNativeObject();
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
	    if (disposing)
	    {
		    // try/finally keeps the weak reference's handle from being left behind when the owned
		    // release throws.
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
	    // Suppressing finalization stops the finalizer from repeating the owned-object release
	    // after Dispose.
	    GC.SuppressFinalize(this);
	    GC.KeepAlive(this);
    }

  }
}
