/*
 * Gives managed code access to a native HostObjectSubcomponentInfo in one of two ways: through an
 * owned pointer that the proxy deletes itself, or, when that pointer is null, through a
 * SubcomponentInfoWeakRef that resolves and validates the object on each use. getNativeObject and
 * IsValidObject both check the owned pointer first. On Dispose the owned object is freed and the
 * weak reference is disposed. On finalization only the owned pointer is handled, and where it goes
 * depends on Module1.qdp and Module1.qdo.
 */
using System;
using System.Runtime.InteropServices;


namespace Autodesk.Revit.Proxy.DB.IFC
{
  internal class HostObjectSubcomponentInfoProxy : IDisposable
  {    
    protected readonly Autodesk.Revit.SubcomponentInfoWeakRef m_wpRefObject;
    protected unsafe HostObjectSubcomponentInfo* m_pOwnedObject;

    ~HostObjectSubcomponentInfoProxy() {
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
	    HostObjectSubcomponentInfo* pPointer = m_pOwnedObject;

	    if (pPointer != null) {  
			if (disposing) 
			{
				HostObjectSubcomponentInfo* pointer2 = pPointer;
				// On explicit disposal the object is passed to Module1.pog, then Module1.delete is
				// called on it with the constant 176U.
				global::Module1.pog( pointer2 );
				global::Module1.delete( (HostObjectSubcomponentInfo *)pointer2, 176U );
			}
			else if (global::Module1.qdp() != null)
			{
				// On the finalizer path, while Module1.qdp returns non-null, the object is not
				// deleted here. Module1.pod yields a DiscardedObjectsHospice and Module1.mid hands
				// the pointer to it.
				DiscardedObjectsHospice* hospice = global::Module1.pod(global::Module1.qdp());
				pPointer = m_pOwnedObject;
				global::Module1.mid( hospice, pPointer );
			}
			else if (global::Module1.qdo()) {
			    HostObjectSubcomponentInfo* pointer2 = pPointer;
			    if (pointer2 != null) {
				global::Module1.pog( pointer2 );
				global::Module1.delete( pointer2, 176U );
			    }
			}

	        // The field is cleared after whichever branch ran, so a repeated release skips
	        // everything. If Module1.qdp is null and Module1.qdo is false, the pointer is cleared
	        // without being freed.
	        m_pOwnedObject = (HostObjectSubcomponentInfo *)null;
	} // if (pPointer != NULL) 
}
    
    public unsafe bool IsValidObject
    {
       [return: MarshalAs(UnmanagedType.U1)]
       get {
 	bool flag;
	    HostObjectSubcomponentInfo* pOwnedObject = m_pOwnedObject;

	    if ( pOwnedObject != null )
	    {
		    flag = true;
	    }
	    else
	    {
		    // With no owned pointer, validity is whatever the weak reference reports.
		    flag = m_wpRefObject.isValid( );
	    }

            GC.KeepAlive((object)this);
		    return flag;
          }
    }
    
    protected unsafe HostObjectSubcomponentInfo* getNativeObject()
    {
	HostObjectSubcomponentInfo* pOwnedObject = m_pOwnedObject;
	HostObjectSubcomponentInfo* pResult;

	// An owned pointer is returned as is. Otherwise the weak reference's getValidPtr supplies a
	// pointer that has passed its validation calls.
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
    internal unsafe HostObjectSubcomponentInfo* getNativeObjectAsHostObjectSubcomponentInfo()
    {
	return getNativeObject();
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
	    if (disposing)
	    {
		    // The finally block disposes the weak reference even if releasing the owned object
		    // throws. The finalizer branch leaves the weak reference alone, because that object
		    // has its own finalizer.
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
	    // SuppressFinalize keeps the finalizer from running the release again after an explicit
	    // Dispose.
	    GC.SuppressFinalize(this);
	    GC.KeepAlive(this);
    }

  }
}
