/*
 * Exposes a native RoofComponents object to managed code, either through an owned pointer or, when
 * none is owned, through a RoofComponentsWeakRef. Lookups check the owned pointer first and fall
 * back to the weak reference's validated pointer. Dispose releases the owned object and then
 * disposes the weak reference. Finalization releases only the owned object, deferring it to a
 * DiscardedObjectsHospice when Module1.qdp returns non-null.
 */
using System;
using System.Runtime.InteropServices;


namespace Autodesk.Revit.Proxy.DB.IFC
{
  internal class RoofComponentsProxy : IDisposable
  {    
    protected readonly Autodesk.Revit.RoofComponentsWeakRef m_wpRefObject;
    protected unsafe RoofComponents* m_pOwnedObject;

    ~RoofComponentsProxy() {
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
	    RoofComponents* pPointer = m_pOwnedObject;

	    if (pPointer != null) {  
			if (disposing) 
			{
				RoofComponents* pointer2 = pPointer;
				// Explicit disposal calls Module1.poh and then Module1.delete with 64U.
				global::Module1.poh( pointer2 );
				global::Module1.delete( (RoofComponents *)pointer2, 64U );
			}
			else if (global::Module1.qdp() != null)
			{
				// The finalizer does not delete the object while Module1.qdp returns non-null.
				// Module1.mih hands it to the hospice obtained from Module1.pod.
				DiscardedObjectsHospice* hospice = global::Module1.pod(global::Module1.qdp());
				pPointer = m_pOwnedObject;
				global::Module1.mih( hospice, pPointer );
			}
			else if (global::Module1.qdo()) {
			    RoofComponents* pointer2 = pPointer;
			    if (pointer2 != null) {
				global::Module1.poh( pointer2 );
				global::Module1.delete( pointer2, 64U );
			    }
			}

	        // The field is nulled after any branch so a repeated release exits early. With no
	        // hospice and a false Module1.qdo, the object is left unfreed.
	        m_pOwnedObject = (RoofComponents *)null;
	} // if (pPointer != NULL) 
}
    
    public unsafe bool IsValidObject
    {
       [return: MarshalAs(UnmanagedType.U1)]
       get {
 	bool flag;
	    RoofComponents* pOwnedObject = m_pOwnedObject;

	    if ( pOwnedObject != null )
	    {
		    flag = true;
	    }
	    else
	    {
		    // Without an owned object, the weak reference alone decides validity.
		    flag = m_wpRefObject.isValid( );
	    }

            GC.KeepAlive((object)this);
		    return flag;
          }
    }
    
    protected unsafe RoofComponents* getNativeObject()
    {
	RoofComponents* pOwnedObject = m_pOwnedObject;
	RoofComponents* pResult;

	// The owned pointer is used as is. Otherwise the weak reference must supply one that passes
	// its validation calls.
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
    internal unsafe RoofComponents* getNativeObjectAsRoofComponents()
    {
	return getNativeObject();
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
	    if (disposing)
	    {
		    // The weak reference is disposed in finally, so its handle is released even if freeing
		    // the owned object throws.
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
	    // This keeps the finalizer from running a second release after Dispose.
	    GC.SuppressFinalize(this);
	    GC.KeepAlive(this);
    }

  }
}
