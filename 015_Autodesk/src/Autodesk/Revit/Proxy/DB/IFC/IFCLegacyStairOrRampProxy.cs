/*
 * Owns a native IFCLegacyStairOrRamp given to its constructor and frees it once, on Dispose or in
 * the finalizer. The accessors return the raw stored pointer with no validation or weak fallback.
 * How the release works depends on the path: explicit disposal always deletes, while finalization
 * defers to a DiscardedObjectsHospice when Module1.qdp returns one.
 */
using System;
using System.Runtime.InteropServices;


namespace Autodesk.Revit.Proxy.DB.IFC
{
  internal class IFCLegacyStairOrRampProxy : IDisposable 
  {
    protected unsafe IFCLegacyStairOrRamp* m_pOwnedObject;
    internal unsafe IFCLegacyStairOrRampProxy (global::IFCLegacyStairOrRamp* @object)
    {
	// Storing the pointer before the null check means a rejected null leaves the field null, so
	// the finalizer that still runs after the throw does nothing.
	m_pOwnedObject = @object;
	if (@object == null)
		throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\gensrc\\APIExporterIFCAPIProxy.cpp",905,"Autodesk::Revit::Proxy::DB::IFC::IFCLegacyStairOrRampProxy::IFCLegacyStairOrRampProxy"),"object");
    }

    ~IFCLegacyStairOrRampProxy() {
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
	    IFCLegacyStairOrRamp* h = m_pOwnedObject;

	    if ( h != null )
	    {
		    if ( disposing )
		    {
			    // Module1.pof runs on the object before Module1.delete is called with 80U.
			    global::Module1.pof( h );
			    global::Module1.delete( h, 80U );
		    }
		    else if ( global::Module1.qdp( ) != null )
		    {
			    // Finalizer path: the object is handed to the hospice through Module1.mhv rather
			    // than deleted here. The direct delete below happens only when there is no hospice
			    // and Module1.qdo is true.
			    DiscardedObjectsHospice* hospice = global::Module1.pod( global::Module1.qdp( ) );
			    h = m_pOwnedObject;
			    global::Module1.mhv( hospice, h );
		    }
		    else if ( global::Module1.qdo( ) )
		    {
			    IFCLegacyStairOrRamp* pointer2 = m_pOwnedObject;
			    if ( pointer2 != null )
			    {
				    global::Module1.pof( pointer2 );
				    global::Module1.delete( pointer2, 80U );
			    }
		    }

		    // The pointer is cleared whatever branch ran, so releasing twice is harmless, and when
		    // neither finalizer condition holds the object is simply dropped.
		    m_pOwnedObject = null;
	    }
    }

    protected unsafe IFCLegacyStairOrRamp* getNativeObject()
    {
                // Returns the stored pointer as is, which is null after release.
                return m_pOwnedObject;
    }
    internal unsafe IFCLegacyStairOrRamp* getNativeObjectAsIFCLegacyStairOrRamp()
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
	    // KeepAlive holds this object reachable until Dispose has fully returned.
	    GC.SuppressFinalize(this);
	    GC.KeepAlive(this);
    }
  }
}
