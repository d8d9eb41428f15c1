/*
 * Owns a native IFCFamilyInstanceExtrusionExportResults object handed to its constructor and frees
 * it when the proxy is disposed or finalized. There is no weak-reference fallback, so both
 * accessors return the stored pointer unchecked, and that pointer is null after release. Explicit
 * disposal calls Module1.poe and then Module1.delete. The finalizer either hands the object to a
 * DiscardedObjectsHospice or deletes it, depending on Module1.qdp and Module1.qdo.
 */
using System;
using System.Runtime.InteropServices;


namespace Autodesk.Revit.Proxy.DB.IFC
{
  internal class IFCFamilyInstanceExtrusionExportResultsProxy : IDisposable 
  {
    protected unsafe IFCFamilyInstanceExtrusionExportResults* m_pOwnedObject;
    internal unsafe IFCFamilyInstanceExtrusionExportResultsProxy (global::IFCFamilyInstanceExtrusionExportResults* @object)
    {
	// The field is assigned before the null check. If the constructor throws, the finalizer still
	// runs on the partly built object, finds a null pointer and frees nothing.
	m_pOwnedObject = @object;
	if (@object == null)
		throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\gensrc\\APIExporterIFCAPIProxy.cpp",783,"Autodesk::Revit::Proxy::DB::IFC::IFCFamilyInstanceExtrusionExportResultsProxy::IFCFamilyInstanceExtrusionExportResultsProxy"),"object");
    }

    ~IFCFamilyInstanceExtrusionExportResultsProxy() {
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
	    IFCFamilyInstanceExtrusionExportResults* h = m_pOwnedObject;

	    if ( h != null )
	    {
		    if ( disposing )
		    {
			    // Module1.poe is called before Module1.delete, which gets the constant 56U.
			    global::Module1.poe( h );
			    global::Module1.delete( h, 56U );
		    }
		    else if ( global::Module1.qdp( ) != null )
		    {
			    // While Module1.qdp returns non-null, the finalizer passes the object to the
			    // hospice via Module1.mhr instead of deleting it. Only otherwise, and only if
			    // Module1.qdo is true, is it deleted directly.
			    DiscardedObjectsHospice* hospice = global::Module1.pod( global::Module1.qdp( ) );
			    h = m_pOwnedObject;
			    global::Module1.mhr( hospice, h );
		    }
		    else if ( global::Module1.qdo( ) )
		    {
			    IFCFamilyInstanceExtrusionExportResults* pointer2 = m_pOwnedObject;
			    if ( pointer2 != null )
			    {
				    global::Module1.poe( pointer2 );
				    global::Module1.delete( pointer2, 56U );
			    }
		    }

		    // The field is cleared after every branch, including the one that frees nothing, so a
		    // second call sees null and returns at once.
		    m_pOwnedObject = null;
	    }
    }

    protected unsafe IFCFamilyInstanceExtrusionExportResults* getNativeObject()
    {
                // No validation happens here, so callers must not use the result after Dispose,
                // when it is null.
                return m_pOwnedObject;
    }
    internal unsafe IFCFamilyInstanceExtrusionExportResults* getNativeObjectAsIFCFamilyInstanceExtrusionExportResults()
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
	    // Without this, the finalizer would call ReleaseUnmanagedResources(false) again on an
	    // already cleared field.
	    GC.SuppressFinalize(this);
	    GC.KeepAlive(this);
    }
  }
}
