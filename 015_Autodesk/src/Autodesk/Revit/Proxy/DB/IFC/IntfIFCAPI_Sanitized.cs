/*
 * Managed wrappers hold pointers to native objects, either owning them directly or reaching them
 * through weak-handle classes. Every owning proxy releases its pointer through one three-way rule.
 * On Dispose it runs a destroy call and then delete. On finalization it passes the pointer to a
 * DiscardedObjectsHospice when qdp() is non-null, or destroys it inline when qdo() is true, and
 * otherwise makes no native call. The field is then nulled, so any later release does nothing.
 * Proxies with a weak-ref partner fall back to that partner's pointer when they own nothing,
 * bridge creators register themselves under an interface type, and the trailing structs give
 * native value types a fixed size with a static destroy helper.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Autodesk.Revit;

namespace Autodesk.Revit.Proxy.DB.IFC {
/// <summary>
/// Owns one native geometry-info object from construction until the first release, after which
/// getNativeObject returns null.
/// </summary>
internal class IFCGeometryInfoProxy : System.IDisposable
{
	/// <summary>
	/// Pointer to the native object
	/// </summary>
	protected unsafe global::IFCAPIGeometryInfo* m_pOwnedObject;

	/// <summary>
	/// The field is assigned before the null check, so when the exception is thrown it already
	/// holds null, and the finalizer that still runs for a half-built object finds nothing to
	/// release.
	/// </summary>
	internal unsafe IFCGeometryInfoProxy(global::IFCAPIGeometryInfo* @object)
	{
		m_pOwnedObject = @object;
		if (@object == null)
		{
			throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\gensrc\\APIExporterIFCAPIProxy.cpp", 2767, "Autodesk::Revit::Proxy::DB::IFC::IFCGeometryInfoProxy::IFCGeometryInfoProxy"), "object");
		}
	}

	/// <summary>
	/// Runs on the finalizer thread only if Dispose() was never called, because Dispose()
	/// suppresses finalization; it always takes the non-disposing branch of the release logic.
	/// </summary>
	~IFCGeometryInfoProxy()
	{
		Dispose(disposing: false);
	}

	/// <summary>
	/// Fixes the disposing flag to true; ReleaseOnFinalize below fixes it to false, so the two give
	/// named entry points to the same release routine.
	/// </summary>
	private void ReleaseOnDispose()
	{
		ReleaseUnmanagedResources(disposing: true);
	}

	private void ReleaseOnFinalize()
	{
		ReleaseUnmanagedResources(disposing: false);
	}

	/// <summary>
	/// Picks how the native object is destroyed: on the disposing path unconditionally, and on the
	/// finalizer path according to qdp() and then qdo(). A null field skips every branch, which
	/// makes repeated calls harmless.
	/// </summary>
	internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		global::IFCAPIGeometryInfo* owned = m_pOwnedObject;
		if (owned != null)
		{
			global::IFCAPIGeometryInfo* toDelete;
			if (disposing)
			{
				global::IFCAPIGeometryInfo* target = owned;
				// poj runs on the object before its memory goes to delete; the qdo() branch
				// repeats the same pair with the same second argument to delete.
				global::Module1.poj(target);
				global::Module1.delete((void*)target, 96ul);
			}
			else if (global::Module1.qdp() != null)
			{
				// On the finalizer path with a non-null qdp(), the object is not destroyed here
				// but passed to mkf together with the hospice that pod returns for qdp().
				global::DiscardedObjectsHospice* hospice = global::Module1.pod(global::Module1.qdp());
				// Re-reading the field gives the same pointer as the local, since nothing in
				// between writes the field.
				owned = m_pOwnedObject;
				global::Module1.mkf(hospice, owned);
			}
			else if (global::Module1.qdo())
			{
				// Reached only when qdp() is null; the object is destroyed inline only if qdo()
				// returns true.
				owned = m_pOwnedObject;
				toDelete = owned;
				if (toDelete != null)
				{
					global::Module1.poj(toDelete);
					global::Module1.delete((void*)toDelete, 96ul);
				}
			}
			// Cleared in every branch, including the one where neither qdp() nor qdo() allowed any
			// native call, so the proxy no longer refers to the object afterwards.
			m_pOwnedObject = null;
		}
	}

	/// <summary>
	/// Returns the owned pointer as it stands, which is null once either release path has run;
	/// callers must not use it after Dispose.
	/// </summary>
	protected unsafe global::IFCAPIGeometryInfo* getNativeObject()
	{
		return m_pOwnedObject;
	}

	internal unsafe global::IFCAPIGeometryInfo* getNativeObjectAsIFCAPIGeometryInfo()
	{
		return m_pOwnedObject;
	}

	/// <summary>
	/// Both branches make the same call with the flag passed through; classes that also own a weak
	/// reference add a disposing-only step here.
	/// </summary>
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseUnmanagedResources(disposing: true);
			return;
		}
		ReleaseUnmanagedResources(disposing: false);
	}

	/// <summary>
	/// Releases first and then suppresses finalization, so the finalizer cannot run a second
	/// release. KeepAlive keeps the object reachable until both calls have finished.
	/// </summary>
	public void Dispose()
	{
		Dispose(disposing: true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
}
/// <summary>
/// Owns a native export-body-params object and follows the same release rule as
/// IFCGeometryInfoProxy, with pze as the destroy call and mkj as the hospice call.
/// </summary>
internal class IFCExtrusionCreationDataProxy : System.IDisposable
{
	/// <summary>
	/// Pointer to the native object
	/// </summary>
	protected unsafe global::IFCExportBodyParams* m_pOwnedObject;

	internal unsafe IFCExtrusionCreationDataProxy(global::IFCExportBodyParams* @object)
	{
		m_pOwnedObject = @object;
		if (@object == null)
		{
			throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\gensrc\\APIExporterIFCProxy.cpp", 46, "Autodesk::Revit::Proxy::DB::IFC::IFCExtrusionCreationDataProxy::IFCExtrusionCreationDataProxy"), "object");
		}
	}

	/// <summary>
	/// Takes a freshly made native object from lfa. Unlike the pointer-taking constructor, this one
	/// does not check for null.
	/// </summary>
	internal unsafe IFCExtrusionCreationDataProxy()
	{
		m_pOwnedObject = global::Module1.lfa();
		System.GC.KeepAlive(this);
	}

	~IFCExtrusionCreationDataProxy()
	{
		Dispose(disposing: false);
	}

	private void ReleaseOnDispose()
	{
		ReleaseUnmanagedResources(disposing: true);
	}

	private void ReleaseOnFinalize()
	{
		ReleaseUnmanagedResources(disposing: false);
	}

	/// <summary>
	/// Same three-way release as the other owning proxies. Both deleting branches pass 168 as the
	/// size argument, and mkj receives the pointer on the hospice path.
	/// </summary>
	internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		global::IFCExportBodyParams* owned = m_pOwnedObject;
		if (owned != null)
		{
			global::IFCExportBodyParams* toDelete;
			if (disposing)
			{
				global::IFCExportBodyParams* target = owned;
				global::Module1.pze(target);
				global::Module1.delete((void*)target, 168ul);
			}
			else if (global::Module1.qdp() != null)
			{
				global::DiscardedObjectsHospice* hospice = global::Module1.pod(global::Module1.qdp());
				owned = m_pOwnedObject;
				global::Module1.mkj(hospice, owned);
			}
			else if (global::Module1.qdo())
			{
				owned = m_pOwnedObject;
				toDelete = owned;
				if (toDelete != null)
				{
					global::Module1.pze(toDelete);
					global::Module1.delete((void*)toDelete, 168ul);
				}
			}
			m_pOwnedObject = null;
		}
	}

	protected unsafe global::IFCExportBodyParams* getNativeObject()
	{
		return m_pOwnedObject;
	}

	internal unsafe global::IFCExportBodyParams* getNativeObjectAsIFCExportBodyParams()
	{
		return m_pOwnedObject;
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseUnmanagedResources(disposing: true);
			return;
		}
		ReleaseUnmanagedResources(disposing: false);
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
}
}

namespace Autodesk.Revit {
/// <summary>
/// Holds a weak handle to a native level-info object instead of owning it, so disposing this class
/// frees only the handle.
/// </summary>
internal class LevelInfoWeakRef : System.IDisposable
{
	/// <summary>
	/// Pointer to the native object
	/// </summary>
	private unsafe LevelInfoWeakHandle* m_weakPtr;

	~LevelInfoWeakRef()
	{
		Dispose(disposing: false);
	}

	private void ReleaseOnDispose()
	{
		deleteWeakPointer();
	}

	private void ReleaseOnFinalize()
	{
		deleteWeakPointer();
	}

	/// <summary>
	/// Validates the handle itself first, then resolves it to the target through ppy and validates
	/// that result, so an expired or missing target is caught before the pointer is returned.
	/// </summary>
	internal unsafe IFCLevelInfo* getValidPtr()
	{
		Module1.validateManagedInstance(m_weakPtr);
		IFCLevelInfo* native = (IFCLevelInfo*)Module1.ppy((ProxyLink*)m_weakPtr);
		Module1.validateNativeInstance(native);
		System.GC.KeepAlive(this);
		return native;
	}

	/// <summary>
	/// The finally block clears the field even if lwv throws, so a failed release is never retried
	/// on the same handle. The returned pointer is not used.
	/// </summary>
	private unsafe void deleteWeakPointer()
	{
		try
		{
			LevelInfoWeakHandle* weakPtr = m_weakPtr;
			if (weakPtr != null)
			{
				void* released = Module1.lwv(weakPtr, 1u);
			}
		}
		finally
		{
			m_weakPtr = null;
		}
	}

	/// <summary>
	/// Both branches call deleteWeakPointer, because releasing a handle needs no distinction
	/// between dispose and finalize.
	/// </summary>
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			deleteWeakPointer();
			return;
		}
		deleteWeakPointer();
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
}
}

namespace Autodesk.Revit.Proxy.DB.IFC {
/// <summary>
/// Reaches a native level-info object either through an owned pointer or, when that is null,
/// through the weak reference in m_wpRefObject.
/// </summary>
internal class IFCLevelInfoProxy : System.IDisposable
{
	protected readonly Autodesk.Revit.LevelInfoWeakRef m_wpRefObject;

	/// <summary>
	/// Pointer to the native object
	/// </summary>
	protected unsafe global::IFCLevelInfo* m_pOwnedObject;

	~IFCLevelInfoProxy()
	{
		Dispose(disposing: false);
	}

	private void ReleaseOnDispose()
	{
		ReleaseUnmanagedResources(disposing: true);
	}

	private void ReleaseOnFinalize()
	{
		ReleaseUnmanagedResources(disposing: false);
	}

	internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		global::IFCLevelInfo* owned = m_pOwnedObject;
		if (owned != null)
		{
			global::IFCLevelInfo* toDelete;
			if (disposing)
			{
				global::IFCLevelInfo* target = owned;
				global::Module1.pok(target);
				global::Module1.delete((void*)target, 104ul);
			}
			else if (global::Module1.qdp() != null)
			{
				global::DiscardedObjectsHospice* hospice = global::Module1.pod(global::Module1.qdp());
				owned = m_pOwnedObject;
				global::Module1.mkn(hospice, owned);
			}
			else if (global::Module1.qdo())
			{
				owned = m_pOwnedObject;
				toDelete = owned;
				if (toDelete != null)
				{
					global::Module1.pok(toDelete);
					global::Module1.delete((void*)toDelete, 104ul);
				}
			}
			m_pOwnedObject = null;
		}
	}

	/// <summary>
	/// Whether the instance is valid
	/// </summary>
	/// <value>
	/// True if the instance is valid, false otherwise.
	/// </value>
	public unsafe bool IsValidObject
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool valid;
			// An owned pointer counts as valid without asking the weak reference; only a proxy
			// with no owned object defers to m_wpRefObject.isValid().
			if ((nint)m_pOwnedObject != 0L)
			{
				valid = true;
			}
			else
			{
				valid = m_wpRefObject.isValid();
			}
			System.GC.KeepAlive(this);
			return valid;
		}
	}

	/// <summary>
	/// The owned pointer takes precedence. Otherwise getValidPtr resolves the weak handle and runs
	/// its validation checks, so this call can fail when neither source is usable.
	/// </summary>
	protected unsafe global::IFCLevelInfo* getNativeObject()
	{
		global::IFCLevelInfo* owned = m_pOwnedObject;
		global::IFCLevelInfo* result;
		if (owned != null)
		{
			result = owned;
		}
		else
		{
			result = m_wpRefObject.getValidPtr();
		}
		System.GC.KeepAlive(this);
		return result;
	}

	internal unsafe global::IFCLevelInfo* getNativeObjectAsIFCLevelInfo()
	{
		return getNativeObject();
	}

	/// <summary>
	/// On the disposing path the finally block disposes the weak reference even if releasing the
	/// owned object throws. The finalizer path leaves the weak reference alone, since that object
	/// has its own finalizer.
	/// </summary>
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			try
			{
				ReleaseUnmanagedResources(disposing: true);
			}
			finally
			{
				m_wpRefObject.Dispose();
			}
			return;
		}
		ReleaseUnmanagedResources(disposing: false);
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
}
/// <summary>
/// Owns a native connected-wall-data object. Unlike the other proxies, its release makes no destroy
/// call before delete and passes 16 as the size argument.
/// </summary>
internal class IFCConnectedWallDataProxy : System.IDisposable
{
	/// <summary>
	/// Pointer to the native object
	/// </summary>
	protected unsafe global::IFCConnectedWallData* m_pOwnedObject;

	internal unsafe IFCConnectedWallDataProxy(global::IFCConnectedWallData* @object)
	{
		m_pOwnedObject = @object;
		if (@object == null)
		{
			throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\gensrc\\APIExporterIFCProxy.cpp", 921, "Autodesk::Revit::Proxy::DB::IFC::IFCConnectedWallDataProxy::IFCConnectedWallDataProxy"), "object");
		}
	}

	~IFCConnectedWallDataProxy()
	{
		Dispose(disposing: false);
	}

	private void ReleaseOnDispose()
	{
		ReleaseUnmanagedResources(disposing: true);
	}

	private void ReleaseOnFinalize()
	{
		ReleaseUnmanagedResources(disposing: false);
	}

	/// <summary>
	/// The disposing and qdo() branches call delete directly on the field, and the hospice branch
	/// hands the field to mkp.
	/// </summary>
	internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		global::IFCConnectedWallData* owned = m_pOwnedObject;
		if (owned != null)
		{
			if (disposing)
			{
				global::Module1.delete((void*)owned, 16ul);
			}
			else if (global::Module1.qdp() != null)
			{
				global::Module1.mkp(global::Module1.pod(global::Module1.qdp()), m_pOwnedObject);
			}
			else if (global::Module1.qdo())
			{
				global::Module1.delete((void*)m_pOwnedObject, 16ul);
			}
			m_pOwnedObject = null;
		}
	}

	/// <summary>
	/// Returns null after release, like the other owning proxies.
	/// </summary>
	protected unsafe global::IFCConnectedWallData* getNativeObject()
	{
		return m_pOwnedObject;
	}

	internal unsafe global::IFCConnectedWallData* getNativeObjectAsIFCConnectedWallData()
	{
		return m_pOwnedObject;
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseUnmanagedResources(disposing: true);
			return;
		}
		ReleaseUnmanagedResources(disposing: false);
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
}
}

namespace Autodesk.Revit {
/// <summary>
/// Weak-handle holder for a native exporter object. Its only operations are releasing the handle
/// through lwu and disposal.
/// </summary>
internal class ExporterIFCWeakRef : System.IDisposable
{
	/// <summary>
	/// Pointer to the native object
	/// </summary>
	private unsafe ExporterIFCWeakHandle* m_weakPtr;

	~ExporterIFCWeakRef()
	{
		Dispose(disposing: false);
	}

	private void ReleaseOnDispose()
	{
		deleteWeakPointer();
	}

	private void ReleaseOnFinalize()
	{
		deleteWeakPointer();
	}

	/// <summary>
	/// The field is cleared in the finally block whether or not lwu throws.
	/// </summary>
	private unsafe void deleteWeakPointer()
	{
		try
		{
			ExporterIFCWeakHandle* weakPtr = m_weakPtr;
			if (weakPtr != null)
			{
				void* released = Module1.lwu(weakPtr, 1u);
			}
		}
		finally
		{
			m_weakPtr = null;
		}
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			deleteWeakPointer();
			return;
		}
		deleteWeakPointer();
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
}
}

namespace Autodesk.Revit.Proxy.DB.IFC {
/// <summary>
/// Exporter proxy with the same owned-or-weak lookup as IFCLevelInfoProxy. Releasing it uses png
/// with a size argument of 512, and the hospice path goes through mkr.
/// </summary>
internal class ExporterIFCProxy : System.IDisposable
{
	protected readonly Autodesk.Revit.ExporterIFCWeakRef m_wpRefObject;

	/// <summary>
	/// Pointer to the native object
	/// </summary>
	protected unsafe global::ExporterIFC* m_pOwnedObject;

	~ExporterIFCProxy()
	{
		Dispose(disposing: false);
	}

	private void ReleaseOnDispose()
	{
		ReleaseUnmanagedResources(disposing: true);
	}

	private void ReleaseOnFinalize()
	{
		ReleaseUnmanagedResources(disposing: false);
	}

	/// <summary>
	/// The finalizer path hands the object to the hospice or destroys it inline, depending on qdp()
	/// and qdo(), exactly as in the other owning proxies.
	/// </summary>
	internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		global::ExporterIFC* owned = m_pOwnedObject;
		if (owned != null)
		{
			global::ExporterIFC* toDelete;
			if (disposing)
			{
				global::ExporterIFC* target = owned;
				global::Module1.png(target);
				global::Module1.delete((void*)target, 512ul);
			}
			else if (global::Module1.qdp() != null)
			{
				global::DiscardedObjectsHospice* hospice = global::Module1.pod(global::Module1.qdp());
				owned = m_pOwnedObject;
				global::Module1.mkr(hospice, owned);
			}
			else if (global::Module1.qdo())
			{
				owned = m_pOwnedObject;
				toDelete = owned;
				if (toDelete != null)
				{
					global::Module1.png(toDelete);
					global::Module1.delete((void*)toDelete, 512ul);
				}
			}
			m_pOwnedObject = null;
		}
	}

	/// <summary>
	/// Whether the instance is valid
	/// </summary>
	/// <value>
	/// True if the instance is valid, false otherwise.
	/// </value>
	public unsafe bool IsValidObject
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool valid;
			// A non-null owned pointer short-circuits to true; only otherwise is the weak
			// reference asked.
			if ((nint)m_pOwnedObject != 0L)
			{
				valid = true;
			}
			else
			{
				valid = m_wpRefObject.isValid();
			}
			System.GC.KeepAlive(this);
			return valid;
		}
	}

	/// <summary>
	/// Falls back to m_wpRefObject.getValidPtr() when nothing is owned.
	/// </summary>
	protected unsafe global::ExporterIFC* getNativeObject()
	{
		global::ExporterIFC* owned = m_pOwnedObject;
		global::ExporterIFC* result;
		if (owned != null)
		{
			result = owned;
		}
		else
		{
			result = m_wpRefObject.getValidPtr();
		}
		System.GC.KeepAlive(this);
		return result;
	}

	internal unsafe global::ExporterIFC* getNativeObjectAsExporterIFC()
	{
		return getNativeObject();
	}

	/// <summary>
	/// The weak reference is disposed in finally only when disposing; the finalizer path releases
	/// the owned object alone.
	/// </summary>
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			try
			{
				ReleaseUnmanagedResources(disposing: true);
			}
			finally
			{
				m_wpRefObject.Dispose();
			}
			return;
		}
		ReleaseUnmanagedResources(disposing: false);
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
}
/// <summary>
/// Registering works by constructing an instance: create() builds one, and the private constructor
/// adds it to MapOfBridgeCreators under IExporterIFCBase. The static field keeps the latest
/// instance referenced, and each call to create() repeats the add.
/// </summary>
internal class IExporterIFCBridgeCreator : InterfaceBridgeCreator
{
	private static IExporterIFCBridgeCreator s_bridgeCreator;

	public static void create()
	{
		s_bridgeCreator = new IExporterIFCBridgeCreator();
	}

	private IExporterIFCBridgeCreator()
	{
		MapOfBridgeCreators.add(typeof(IExporterIFCBase), this);
	}

	static IExporterIFCBridgeCreator()
	{
	}
}
/// <summary>
/// Wrapper with no unmanaged state of its own; its Dispose routes through the named release helpers
/// and always lets the base class dispose in finally.
/// </summary>
internal class IExporterIFCNativeWrapper : Autodesk.Revit.Proxy.DB.ExternalService.IExternalServerNativeWrapper, IExporterIFCBase
{
	private void ReleaseOnDispose()
	{
		ReleaseUnmanagedResources(disposing: true);
	}

	private void ReleaseOnFinalize()
	{
		ReleaseUnmanagedResources(disposing: false);
	}

	/// <summary>
	/// Empty here, so both release helpers do nothing unless a derived class overrides this method.
	/// </summary>
	protected virtual void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	/// <summary>
	/// Calls the release helper that matches the flag, then forwards the same flag to base.Dispose
	/// even if the helper throws.
	/// </summary>
	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			try
			{
				ReleaseOnDispose();
			}
			finally
			{
				base.Dispose(true);
			}
			return;
		}
		try
		{
			ReleaseOnFinalize();
		}
		finally
		{
			base.Dispose(false);
		}
	}
}
/// <summary>
/// Owns a native GUID-key object built by the lhk overloads, either from a string or from another
/// proxy.
/// </summary>
internal class IFCGuidKeyProxy : System.IDisposable
{
	/// <summary>
	/// Pointer to the native object
	/// </summary>
	protected unsafe global::IFCGuidKey* m_pOwnedObject;

	internal unsafe IFCGuidKeyProxy(string ifcGuid)
	{
		m_pOwnedObject = global::Module1.lhk(ifcGuid);
		System.GC.KeepAlive(this);
	}

	internal unsafe IFCGuidKeyProxy(IFCGuidKeyProxy other)
	{
		m_pOwnedObject = global::Module1.lhk(other);
		System.GC.KeepAlive(this);
	}

	~IFCGuidKeyProxy()
	{
		Dispose(disposing: false);
	}

	private void ReleaseOnDispose()
	{
		ReleaseUnmanagedResources(disposing: true);
	}

	private void ReleaseOnFinalize()
	{
		ReleaseUnmanagedResources(disposing: false);
	}

	/// <summary>
	/// Same release rule, with pow as the destroy call, 8 as the size argument to delete, and mlp
	/// on the hospice path.
	/// </summary>
	internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		global::IFCGuidKey* owned = m_pOwnedObject;
		if (owned != null)
		{
			global::IFCGuidKey* toDelete;
			if (disposing)
			{
				global::IFCGuidKey* target = owned;
				global::Module1.pow(target);
				global::Module1.delete((void*)target, 8ul);
			}
			else if (global::Module1.qdp() != null)
			{
				global::DiscardedObjectsHospice* hospice = global::Module1.pod(global::Module1.qdp());
				owned = m_pOwnedObject;
				global::Module1.mlp(hospice, owned);
			}
			else if (global::Module1.qdo())
			{
				owned = m_pOwnedObject;
				toDelete = owned;
				if (toDelete != null)
				{
					global::Module1.pow(toDelete);
					global::Module1.delete((void*)toDelete, 8ul);
				}
			}
			m_pOwnedObject = null;
		}
	}

	protected unsafe global::IFCGuidKey* getNativeObject()
	{
		return m_pOwnedObject;
	}

	internal unsafe global::IFCGuidKey* getNativeObjectAsIFCGuidKey()
	{
		return m_pOwnedObject;
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			ReleaseUnmanagedResources(disposing: true);
			return;
		}
		ReleaseUnmanagedResources(disposing: false);
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
}
}

namespace Autodesk.Revit {
/// <summary>
/// Weak-handle holder that, unlike the other weak-ref classes shown, can be pointed at a target
/// after construction through assign.
/// </summary>
internal class HybridImportWeakRef : System.IDisposable
{
	/// <summary>
	/// Pointer to the native object
	/// </summary>
	private unsafe HybridImportWeakHandle* m_weakPtr;

	/// <summary>
	/// Starts with no handle, so release is a no-op until assign succeeds.
	/// </summary>
	internal unsafe HybridImportWeakRef()
	{
		m_weakPtr = null;
	}

	~HybridImportWeakRef()
	{
		Dispose(disposing: false);
	}

	private void ReleaseOnDispose()
	{
		deleteWeakPointer();
	}

	private void ReleaseOnFinalize()
	{
		deleteWeakPointer();
	}

	internal unsafe void assign(IFCHybridImport* pObject)
	{
		deleteWeakPointer();
		HybridImportWeakHandle* handle = (HybridImportWeakHandle*)Module1.@new(8ul);
		bool constructed = false;
		HybridImportWeakHandle* result;
		try
		{
			if (handle != null)
			{
				ReferenceableClass* target;
				if (pObject != null)
				{
					target = Module1.pqf((ReferenceableClass*)pObject);
				}
				else
				{
					target = null;
				}
				Module1.pqg((ProxyLink*)handle, target);
				result = handle;
			}
			else
			{
				result = null;
			}
			// The flag is set only after linking succeeds. If pqf or pqg throws, the finally block
			// deletes the new handle, and m_weakPtr stays null because deleteWeakPointer already
			// cleared it.
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				Module1.delete((void*)handle, 8ul);
			}
		}
		m_weakPtr = result;
		System.GC.KeepAlive(this);
	}

	/// <summary>
	/// Validates the handle, resolves it through ppy, and validates the result before returning it,
	/// the same as LevelInfoWeakRef.
	/// </summary>
	internal unsafe IFCHybridImport* getValidPtr()
	{
		Module1.validateManagedInstance(m_weakPtr);
		IFCHybridImport* native = (IFCHybridImport*)Module1.ppy((ProxyLink*)m_weakPtr);
		Module1.validateNativeInstance(native);
		System.GC.KeepAlive(this);
		return native;
	}

	/// <summary>
	/// lws releases the handle; the field is cleared in finally even if that call throws.
	/// </summary>
	private unsafe void deleteWeakPointer()
	{
		try
		{
			HybridImportWeakHandle* weakPtr = m_weakPtr;
			if (weakPtr != null)
			{
				void* released = Module1.lws(weakPtr, 1u);
			}
		}
		finally
		{
			m_weakPtr = null;
		}
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			deleteWeakPointer();
			return;
		}
		deleteWeakPointer();
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
}
}

namespace Autodesk.Revit.Proxy.DB.IFC {
/// <summary>
/// Hybrid-import proxy with the owned-or-weak pattern. It destroys through pox with a size argument
/// of 16 and uses mlr on the hospice path.
/// </summary>
internal class IFCHybridImportProxy : System.IDisposable
{
	protected readonly Autodesk.Revit.HybridImportWeakRef m_wpRefObject;

	/// <summary>
	/// Pointer to the native object
	/// </summary>
	protected unsafe global::IFCHybridImport* m_pOwnedObject;

	~IFCHybridImportProxy()
	{
		Dispose(disposing: false);
	}

	private void ReleaseOnDispose()
	{
		ReleaseUnmanagedResources(disposing: true);
	}

	private void ReleaseOnFinalize()
	{
		ReleaseUnmanagedResources(disposing: false);
	}

	/// <summary>
	/// Same three-way release rule as the other owning proxies.
	/// </summary>
	internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		global::IFCHybridImport* owned = m_pOwnedObject;
		if (owned != null)
		{
			global::IFCHybridImport* toDelete;
			if (disposing)
			{
				global::IFCHybridImport* target = owned;
				global::Module1.pox(target);
				global::Module1.delete((void*)target, 16ul);
			}
			else if (global::Module1.qdp() != null)
			{
				global::DiscardedObjectsHospice* hospice = global::Module1.pod(global::Module1.qdp());
				owned = m_pOwnedObject;
				global::Module1.mlr(hospice, owned);
			}
			else if (global::Module1.qdo())
			{
				owned = m_pOwnedObject;
				toDelete = owned;
				if (toDelete != null)
				{
					global::Module1.pox(toDelete);
					global::Module1.delete((void*)toDelete, 16ul);
				}
			}
			m_pOwnedObject = null;
		}
	}

	/// <summary>
	/// Whether the instance is valid
	/// </summary>
	/// <value>
	/// True if the instance is valid, false otherwise.
	/// </value>
	public unsafe bool IsValidObject
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool valid;
			if ((nint)m_pOwnedObject != 0L)
			{
				valid = true;
			}
			else
			{
				valid = m_wpRefObject.isValid();
			}
			System.GC.KeepAlive(this);
			return valid;
		}
	}

	/// <summary>
	/// The owned pointer wins; otherwise the weak reference is resolved and validated.
	/// </summary>
	protected unsafe global::IFCHybridImport* getNativeObject()
	{
		global::IFCHybridImport* owned = m_pOwnedObject;
		global::IFCHybridImport* result;
		if (owned != null)
		{
			result = owned;
		}
		else
		{
			result = m_wpRefObject.getValidPtr();
		}
		System.GC.KeepAlive(this);
		return result;
	}

	internal unsafe global::IFCHybridImport* getNativeObjectAsIFCHybridImport()
	{
		return getNativeObject();
	}

	/// <summary>
	/// Disposing also disposes m_wpRefObject in finally; finalization does not.
	/// </summary>
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			try
			{
				ReleaseUnmanagedResources(disposing: true);
			}
			finally
			{
				m_wpRefObject.Dispose();
			}
			return;
		}
		ReleaseUnmanagedResources(disposing: false);
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
}
/// <summary>
/// Registers itself in MapOfBridgeCreators under IIFCImporterServerBase when create() builds an
/// instance; the static field keeps the latest instance referenced.
/// </summary>
internal class IIFCImporterServerBridgeCreator : InterfaceBridgeCreator
{
	private static IIFCImporterServerBridgeCreator s_bridgeCreator;

	public static void create()
	{
		s_bridgeCreator = new IIFCImporterServerBridgeCreator();
	}

	private IIFCImporterServerBridgeCreator()
	{
		MapOfBridgeCreators.add(typeof(IIFCImporterServerBase), this);
	}

	static IIFCImporterServerBridgeCreator()
	{
	}
}
/// <summary>
/// Same empty release hooks and base-forwarding Dispose as IExporterIFCNativeWrapper.
/// </summary>
internal class IIFCImporterServerNativeWrapper : Autodesk.Revit.Proxy.DB.ExternalService.IExternalServerNativeWrapper, IIFCImporterServerBase
{
	private void ReleaseOnDispose()
	{
		ReleaseUnmanagedResources(disposing: true);
	}

	private void ReleaseOnFinalize()
	{
		ReleaseUnmanagedResources(disposing: false);
	}

	protected virtual void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	/// <summary>
	/// base.Dispose always runs in finally with the same flag, even if the helper throws.
	/// </summary>
	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			try
			{
				ReleaseOnDispose();
			}
			finally
			{
				base.Dispose(true);
			}
			return;
		}
		try
		{
			ReleaseOnFinalize();
		}
		finally
		{
			base.Dispose(false);
		}
	}
}
}

namespace Autodesk.Revit {
/// <summary>
/// Weak-handle holder for a native importer object; it only releases its handle, through lwr.
/// </summary>
internal class ImporterIFCWeakRef : System.IDisposable
{
	/// <summary>
	/// Pointer to the native object
	/// </summary>
	private unsafe ImporterIFCWeakHandle* m_weakPtr;

	~ImporterIFCWeakRef()
	{
		Dispose(disposing: false);
	}

	private void ReleaseOnDispose()
	{
		deleteWeakPointer();
	}

	private void ReleaseOnFinalize()
	{
		deleteWeakPointer();
	}

	/// <summary>
	/// The field is cleared in finally whether or not lwr throws.
	/// </summary>
	private unsafe void deleteWeakPointer()
	{
		try
		{
			ImporterIFCWeakHandle* weakPtr = m_weakPtr;
			if (weakPtr != null)
			{
				void* released = Module1.lwr(weakPtr, 1u);
			}
		}
		finally
		{
			m_weakPtr = null;
		}
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			deleteWeakPointer();
			return;
		}
		deleteWeakPointer();
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
}
}

namespace Autodesk.Revit.Proxy.DB.IFC {
/// <summary>
/// Importer proxy with the owned-or-weak pattern. It destroys through ppd with a size argument of
/// 360 and uses mno on the hospice path.
/// </summary>
internal class ImporterIFCProxy : System.IDisposable
{
	protected readonly Autodesk.Revit.ImporterIFCWeakRef m_wpRefObject;

	/// <summary>
	/// Pointer to the native object
	/// </summary>
	protected unsafe global::ImporterIFC* m_pOwnedObject;

	~ImporterIFCProxy()
	{
		Dispose(disposing: false);
	}

	private void ReleaseOnDispose()
	{
		ReleaseUnmanagedResources(disposing: true);
	}

	private void ReleaseOnFinalize()
	{
		ReleaseUnmanagedResources(disposing: false);
	}

	/// <summary>
	/// Same three-way release rule; a null field skips every branch.
	/// </summary>
	internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		global::ImporterIFC* owned = m_pOwnedObject;
		if (owned != null)
		{
			global::ImporterIFC* toDelete;
			if (disposing)
			{
				global::ImporterIFC* target = owned;
				global::Module1.ppd(target);
				global::Module1.delete((void*)target, 360ul);
			}
			else if (global::Module1.qdp() != null)
			{
				global::DiscardedObjectsHospice* hospice = global::Module1.pod(global::Module1.qdp());
				owned = m_pOwnedObject;
				global::Module1.mno(hospice, owned);
			}
			else if (global::Module1.qdo())
			{
				owned = m_pOwnedObject;
				toDelete = owned;
				if (toDelete != null)
				{
					global::Module1.ppd(toDelete);
					global::Module1.delete((void*)toDelete, 360ul);
				}
			}
			m_pOwnedObject = null;
		}
	}

	/// <summary>
	/// Whether the instance is valid
	/// </summary>
	/// <value>
	/// True if the instance is valid, false otherwise.
	/// </value>
	public unsafe bool IsValidObject
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool valid;
			// An owned pointer alone makes the proxy valid; otherwise the weak reference decides.
			if ((nint)m_pOwnedObject != 0L)
			{
				valid = true;
			}
			else
			{
				valid = m_wpRefObject.isValid();
			}
			System.GC.KeepAlive(this);
			return valid;
		}
	}

	/// <summary>
	/// Falls back to the weak reference only when no object is owned.
	/// </summary>
	protected unsafe global::ImporterIFC* getNativeObject()
	{
		global::ImporterIFC* owned = m_pOwnedObject;
		global::ImporterIFC* result;
		if (owned != null)
		{
			result = owned;
		}
		else
		{
			result = m_wpRefObject.getValidPtr();
		}
		System.GC.KeepAlive(this);
		return result;
	}

	internal unsafe global::ImporterIFC* getNativeObjectAsImporterIFC()
	{
		return getNativeObject();
	}

	/// <summary>
	/// Disposes the weak reference in finally on the disposing path only.
	/// </summary>
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			try
			{
				ReleaseUnmanagedResources(disposing: true);
			}
			finally
			{
				m_wpRefObject.Dispose();
			}
			return;
		}
		ReleaseUnmanagedResources(disposing: false);
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
}
}

/// <summary>
/// The layout reserves 16 bytes, but managed code sees only the first 8 through m_value; the rest
/// is padding that StructLayout's Size adds.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct IFCAnyHandle
{
	private long m_value;

	/// <summary>
	/// Forwards the handle's address to pmk; the struct's storage itself is not freed by this call.
	/// </summary>
	[SpecialName]
	public unsafe static void DestroyNativeAnyHandle(IFCAnyHandle* handle)
	{
		Module1.pmk(handle);
	}
}

/// <summary>
/// An 8-byte layout that matches its single long field exactly.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ForgeTypeId
{
	private long m_value;

	/// <summary>
	/// Passes the address to pmf; the caller keeps the storage.
	/// </summary>
	[SpecialName]
	public unsafe static void DestroyNativeForgeTypeId(ForgeTypeId* typeId)
	{
		Module1.pmf(typeId);
	}
}

/// <summary>
/// A 16-byte layout of which managed code reads only the leading 4-byte int.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
[UnsafeValueType]
internal struct FailureDefinitionId
{
	private int m_value;

	/// <summary>
	/// Passes the address to pmd; the struct's memory stays with the caller.
	/// </summary>
	[SpecialName]
	public unsafe static void DestroyNativeFailureDefinitionId(FailureDefinitionId* definitionId)
	{
		Module1.pmd(definitionId);
	}
}
