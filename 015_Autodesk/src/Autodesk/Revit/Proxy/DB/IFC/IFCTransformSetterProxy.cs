/*
 * Gives managed code access to a native IFCAPITmpTrfSetter through an owned pointer, or, when that
 * is null, through a TransformSetterWeakRef that validates on each lookup. IsValidObject and
 * getNativeObject both check the owned pointer before the weak reference. Dispose frees the owned
 * setter and then disposes the weak reference. The finalizer deals only with the owned setter,
 * routing it to a DiscardedObjectsHospice when Module1.qdp returns one.
 */
using System;
using System.Runtime.InteropServices;


namespace Autodesk.Revit.Proxy.DB.IFC
{
  internal class IFCTransformSetterProxy : IDisposable
  {    
    protected readonly Autodesk.Revit.TransformSetterWeakRef m_wpRefObject;
    protected unsafe IFCAPITmpTrfSetter* m_pOwnedObject;

    ~IFCTransformSetterProxy() {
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
	    IFCAPITmpTrfSetter* pPointer = m_pOwnedObject;

	    if (pPointer != null) {  
			if (disposing) 
			{
				IFCAPITmpTrfSetter* pointer2 = pPointer;
				// Module1.qdg is called on the setter, then Module1.delete with 32U.
				global::Module1.qdg( pointer2 );
				global::Module1.delete( (IFCAPITmpTrfSetter *)pointer2, 32U );
			}
			else if (global::Module1.qdp() != null)
			{
				// When finalizing with a non-null Module1.qdp, Module1.mha gives the setter to the
				// hospice instead of deleting it here. The direct delete below needs both a null
				// Module1.qdp and a true Module1.qdo.
				DiscardedObjectsHospice* hospice = global::Module1.pod(global::Module1.qdp());
				pPointer = m_pOwnedObject;
				global::Module1.mha( hospice, pPointer );
			}
			else if (global::Module1.qdo()) {
			    IFCAPITmpTrfSetter* pointer2 = pPointer;
			    if (pointer2 != null) {
				global::Module1.qdg( pointer2 );
				global::Module1.delete( pointer2, 32U );
			    }
			}

	        // Clearing the field after every branch turns any later release into a no-op, even
	        // when no branch freed the setter.
	        m_pOwnedObject = (IFCAPITmpTrfSetter *)null;
	} // if (pPointer != NULL) 
}
    
    public unsafe bool IsValidObject
    {
       [return: MarshalAs(UnmanagedType.U1)]
       get {
 	bool flag;
	    IFCAPITmpTrfSetter* pOwnedObject = m_pOwnedObject;

	    if ( pOwnedObject != null )
	    {
		    flag = true;
	    }
	    else
	    {
		    // Validity of an unowned proxy is delegated wholly to the weak reference.
		    flag = m_wpRefObject.isValid( );
	    }

            GC.KeepAlive((object)this);
		    return flag;
          }
    }
    
    protected unsafe IFCAPITmpTrfSetter* getNativeObject()
    {
	IFCAPITmpTrfSetter* pOwnedObject = m_pOwnedObject;
	IFCAPITmpTrfSetter* pResult;

	// An owned setter is returned unchecked. Otherwise the weak reference resolves and validates
	// the pointer.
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
    internal unsafe IFCAPITmpTrfSetter* getNativeObjectAsIFCAPITmpTrfSetter()
    {
	return getNativeObject();
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
	    if (disposing)
	    {
		    // The finally block releases the weak handle even if the owned release throws. The
		    // finalizer branch skips it because the weak reference finalizes itself.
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
	    // SuppressFinalize prevents ReleaseUnmanagedResources(false) from running later on an
	    // already released proxy.
	    GC.SuppressFinalize(this);
	    GC.KeepAlive(this);
    }

  }
}
