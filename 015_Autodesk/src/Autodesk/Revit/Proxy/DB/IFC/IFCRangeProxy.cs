/*
 * Owns a native IFCRange and deletes it on disposal or finalization. The range is either adopted
 * from a pointer or created by one of the Module1.ldb overloads: from another proxy, from start
 * and end values, or with no arguments. There is no weak-reference fallback, so both accessors
 * return the stored pointer unchecked, and it is null once released.
 */
using System;
using System.Runtime.InteropServices;


namespace Autodesk.Revit.Proxy.DB.IFC
{
  internal class IFCRangeProxy : IDisposable 
  {

    protected unsafe IFCRange* m_pOwnedObject;
    internal unsafe IFCRangeProxy (global::IFCRange* @object)
    {
	// The field is set before the null check, so if this throws, the finalizer that still runs
	// sees null and frees nothing.
	m_pOwnedObject = @object;
	if (@object == null)
		throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\gensrc\\APIExporterIFCAPIProxy.cpp",159,"Autodesk::Revit::Proxy::DB::IFC::IFCRangeProxy::IFCRangeProxy"),"object");
    }

    internal unsafe IFCRangeProxy (IFCRangeProxy from)
    {
	// Only the pointer-taking constructor rejects null. Whatever Module1.ldb returns here is
	// stored as owned without a check, so this proxy's release path will delete it.
	m_pOwnedObject = global::Module1.ldb(from);
	GC.KeepAlive((object)this);
    }

    internal unsafe IFCRangeProxy (double start,double end)
    {
	// start and end are passed straight to Module1.ldb with no ordering or range check in this
	// code.
	m_pOwnedObject = global::Module1.ldb(start,end);
	GC.KeepAlive((object)this);
    }

    internal unsafe IFCRangeProxy ()
    {
	m_pOwnedObject = global::Module1.ldb();
	GC.KeepAlive((object)this);
    }

    ~IFCRangeProxy() {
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

    internal virtual unsafe void ReleaseUnmanagedResources(
          [MarshalAs(UnmanagedType.U1)] bool disposing)
    {
	    IFCRange* h = m_pOwnedObject;

	    if ( h != null )
	    {
		    if ( disposing )
		    {
			    // Explicit disposal calls Module1.delete with 16U; no other Module1 call comes
			    // before it.
			    global::Module1.delete( h, 16U );
		    }
		    else if ( global::Module1.qdp( ) != null )
		    {
			    // While Module1.qdp returns non-null, the finalizer hands the range to the hospice
			    // via Module1.mgw. Otherwise it deletes the range only if Module1.qdo is true.
			    DiscardedObjectsHospice* hospice = global::Module1.pod( global::Module1.qdp( ) );
			    h = m_pOwnedObject;
			    global::Module1.mgw( hospice, h );
		    }
		    else if ( global::Module1.qdo( ) )
		    {
			    IFCRange* pointer2 = m_pOwnedObject;
			    if ( pointer2 != null )
			    {
				    global::Module1.delete( pointer2, 16U );
			    }
		    }

		    // The field is cleared after any branch, so a second release does nothing.
		    m_pOwnedObject = null;
	    }
    }

    protected unsafe IFCRange* getNativeObject()
    {
                // The result is unchecked and becomes null after Dispose.
                return m_pOwnedObject;
    }
    internal unsafe IFCRange* getNativeObjectAsIFCRange()
    {
                return m_pOwnedObject;
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
	    if (disposing)
	    {
		    ReleaseUnmanagedResources(true);
	    }
	    else
	    {
		    ReleaseUnmanagedResources(false);
	    }
    }

    public void Dispose()
    {
	    Dispose(true);
	    // After an explicit Dispose the finalizer is suppressed, so the range is not released
	    // twice.
	    GC.SuppressFinalize(this);
	    GC.KeepAlive(this);
    }
  }
}
