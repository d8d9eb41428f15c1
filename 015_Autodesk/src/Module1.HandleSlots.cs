/*
 * Converts between managed proxy objects and native pointers, and manages the lifetimes of native
 * objects held in single 8-byte pointer slots. The ManagedToNative converters write a proxy's
 * native pointer, or apply a null policy. The NativeToManaged converters read a slot, clear it and
 * wrap the pointer in a new proxy. The Delete methods destroy an object and free it when the flags
 * ask for it. The slot helpers move pointers out of or into slots (Take, Set, Move), read them in
 * place (Peek) or free what they hold (Release). GC handle and weak-link helpers use the same
 * one-word slot layout for managed references and linked native objects.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.IFC;
using Autodesk.Revit.Proxy.Exceptions;
using Autodesk.Revit.Proxy.Internal;
using NativeLayouts;
using NativeBridge;

internal partial class Module1
{
	/// <summary>
	/// A non-null proxy writes its native DBView pointer into the slot. A null proxy is handled by
	/// convParam: if it is null, the slot is left untouched; if its option is Nullable, the slot is
	/// set to zero; otherwise an ArgumentNullExceptionProxy naming the argument is thrown. Every
	/// ManagedToNative converter in this class applies this same three-way rule.
	/// </summary>
	internal unsafe static void ManagedDBViewToNative(ViewProxy managedObj, DBView** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj != null)
		{
			*nativeObj = managedObj.getNativeObjectAsDBView();
			return;
		}
		// With no conversion parameters there is no policy to apply, so the caller's existing slot
		// value stays as it was.
		if (convParam == null)
		{
			return;
		}
		// Nullable lets a null proxy become a null native pointer instead of an error.
		if (convParam.Option == ManagedProxyToNativeOption.Nullable)
		{
			*(long*)nativeObj = 0L;
			return;
		}
		// The function id carries a source location, a line number and the converter's name, which
		// go into the exception raised for the rejected null argument.
		FunctionIdProxy functionId = new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIDBViewProxyTypeConverter.h", 76, "APIDBViewProxyTypeConverter::ManagedToNative");
		throw new ArgumentNullExceptionProxy(functionId, convParam.ArgName, convParam.ToString());
	}

	/// <summary>
	/// Reinterprets the buffer as a PointerSlot and resets it through the same routine that
	/// DisposeAxqHandle uses.
	/// </summary>
	internal unsafe static void DisposeAuvHandle(AlignedBuffer* h)
	{
		ResetPointerSlot((PointerSlot*)h);
	}

	internal static void CreateExporterIFCBridgeCreator()
	{
		IExporterIFCBridgeCreator.create();
	}

	/// <summary>
	/// Runs the same creator registration as CreateExporterIFCBridgeCreator and returns h
	/// unchanged, so it can be used where an initialized object address is expected.
	/// </summary>
	internal unsafe static IExporterIFCBridgeCreatorConstructor* InitExporterIFCBridgeCreator(IExporterIFCBridgeCreatorConstructor* h)
	{
		IExporterIFCBridgeCreator.create();
		return h;
	}

	/// <summary>
	/// Reads the iterator pointer from the slot. A zero slot yields a null proxy and leaves the
	/// slot as it is. Otherwise the slot is cleared before the proxy is built, so only the proxy
	/// refers to the object. For example, a slot holding 0x2000 ends at 0, and the new proxy wraps
	/// 0x2000.
	/// </summary>
	internal unsafe static void NativeToManagedIFCAggregateIterator(NativeHandleAux* nativeObj, ref IFCAggregateIteratorProxy managedObj)
	{
		long handle = *(long*)nativeObj;
		if (handle == 0L)
		{
			managedObj = null;
			return;
		}
		// The slot must be zeroed here; a later Release on it would otherwise destroy an object
		// that the proxy still uses.
		IFCAggregateIterator* native = (IFCAggregateIterator*)handle;
		*(long*)nativeObj = 0L;
		managedObj = new IFCAggregateIteratorProxy(native);
	}

	/// <summary>
	/// Follows the same take-and-wrap steps as the iterator converter above, for an IFCAggregate
	/// held in a NativeHandleAuy slot.
	/// </summary>
	internal unsafe static void NativeToManagedIFCAggregate(NativeHandleAuy* nativeObj, ref IFCAggregateProxy managedObj)
	{
		long handle = *(long*)nativeObj;
		if (handle == 0L)
		{
			managedObj = null;
			return;
		}
		IFCAggregate* native = (IFCAggregate*)handle;
		*(long*)nativeObj = 0L;
		managedObj = new IFCAggregateProxy(native);
	}

	internal unsafe static void ManagedToNativeIFCAggregate(IFCAggregateProxy managedObj, IFCAggregate** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj != null)
		{
			*nativeObj = managedObj.getNativeObjectAsIFCAggregate();
			return;
		}
		if (convParam == null)
		{
			return;
		}
		if (convParam.Option == ManagedProxyToNativeOption.Nullable)
		{
			*(long*)nativeObj = 0L;
			return;
		}
		FunctionIdProxy functionId = new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\inc\\APIIFCAggregateProxyTypeConverter.h", 80, "APIIFCAggregateProxyTypeConverter::ManagedToNative");
		throw new ArgumentNullExceptionProxy(functionId, convParam.ArgName, convParam.ToString());
	}

	/// <summary>
	/// Applies the shared null policy; only the accessor and the reported converter name differ
	/// from the other converters.
	/// </summary>
	internal unsafe static void ManagedToNativeIFCFileModelOptions(IFCFileModelOptionsProxy managedObj, IFCFileModelOptions** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj != null)
		{
			*nativeObj = managedObj.getNativeObjectAsIFCFileModelOptions();
			return;
		}
		if (convParam == null)
		{
			return;
		}
		if (convParam.Option == ManagedProxyToNativeOption.Nullable)
		{
			*(long*)nativeObj = 0L;
			return;
		}
		FunctionIdProxy functionId = new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\inc\\APIIFCFileModelOptionsProxyTypeConverter.h", 80, "APIIFCFileModelOptionsProxyTypeConverter::ManagedToNative");
		throw new ArgumentNullExceptionProxy(functionId, convParam.ArgName, convParam.ToString());
	}

	internal unsafe static void ManagedToNativeIFCFileReadOptions(IFCFileReadOptionsProxy managedObj, IFCFileReadOptions** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj != null)
		{
			*nativeObj = managedObj.getNativeObjectAsIFCFileReadOptions();
			return;
		}
		if (convParam == null)
		{
			return;
		}
		if (convParam.Option == ManagedProxyToNativeOption.Nullable)
		{
			*(long*)nativeObj = 0L;
			return;
		}
		FunctionIdProxy functionId = new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\inc\\APIIFCFileReadOptionsProxyTypeConverter.h", 80, "APIIFCFileReadOptionsProxyTypeConverter::ManagedToNative");
		throw new ArgumentNullExceptionProxy(functionId, convParam.ArgName, convParam.ToString());
	}

	internal unsafe static void ManagedToNativeIFCFileWriteOptions(IFCFileWriteOptionsProxy managedObj, IFCFileWriteOptions** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj != null)
		{
			*nativeObj = managedObj.getNativeObjectAsIFCFileWriteOptions();
			return;
		}
		if (convParam == null)
		{
			return;
		}
		if (convParam.Option == ManagedProxyToNativeOption.Nullable)
		{
			*(long*)nativeObj = 0L;
			return;
		}
		FunctionIdProxy functionId = new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\inc\\APIIFCFileWriteOptionsProxyTypeConverter.h", 80, "APIIFCFileWriteOptionsProxyTypeConverter::ManagedToNative");
		throw new ArgumentNullExceptionProxy(functionId, convParam.ArgName, convParam.ToString());
	}

	/// <summary>
	/// Hands the work to NativeToManagedIFCGuidKeyCore. Unlike the slot-based converters, it
	/// receives the IFCGuidKey pointer itself, so no slot is cleared here.
	/// </summary>
	internal unsafe static void NativeToManagedIFCGuidKey(IFCGuidKey* nativeObj, ref IFCGuidKeyProxy managedObj)
	{
		Module1.NativeToManagedIFCGuidKeyCore(nativeObj, ref managedObj);
	}

	internal unsafe static void ManagedToNativeIFCGuidKey(IFCGuidKeyProxy managedObj, IFCGuidKey** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj != null)
		{
			*nativeObj = managedObj.getNativeObjectAsIFCGuidKey();
			return;
		}
		if (convParam == null)
		{
			return;
		}
		if (convParam.Option == ManagedProxyToNativeOption.Nullable)
		{
			*(long*)nativeObj = 0L;
			return;
		}
		FunctionIdProxy functionId = new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\inc\\APIIFCGuidKeyProxyTypeConverter.h", 67, "APIIFCGuidKeyProxyTypeConverter::ManagedToNative");
		throw new ArgumentNullExceptionProxy(functionId, convParam.ArgName, convParam.ToString());
	}

	/// <summary>
	/// Always runs the destructor. Memory is freed only when bit 0 of flags is set. With flags 0
	/// the 8-byte object is torn down but its storage is kept; with flags 1 the storage is also
	/// deleted. Either way h is returned.
	/// </summary>
	internal unsafe static void* DeleteIFCGuidKey(IFCGuidKey* h, uint flags)
	{
		Module1.DestroyIFCGuidKey(h);
		if ((flags & 1U) != 0U)
		{
			delete((void*)h, 8UL);
		}
		return (void*)h;
	}

	/// <summary>
	/// Follows the same destroy-then-optionally-free rule; the size passed to delete is the
	/// object's block size, 16 bytes here. The other single-allocator Delete methods differ only in
	/// that size and in the destroy routine.
	/// </summary>
	internal unsafe static void* DeleteIFCHybridImport(IFCHybridImport* h, uint flags)
	{
		Module1.DestroyIFCHybridImport(h);
		if ((flags & 1U) != 0U)
		{
			delete((void*)h, 16UL);
		}
		return (void*)h;
	}

	/// <summary>
	/// Wraps an SDAIVariant in an IFCDataProxy. The slot is cleared first, so ownership passes to
	/// the proxy, as in the aggregate converters.
	/// </summary>
	internal unsafe static void NativeToManagedIFCData(NativeRecord67* nativeObj, ref IFCDataProxy managedObj)
	{
		long handle = *(long*)nativeObj;
		if (handle == 0L)
		{
			managedObj = null;
			return;
		}
		SDAIVariant* native = (SDAIVariant*)handle;
		*(long*)nativeObj = 0L;
		managedObj = new IFCDataProxy(native);
	}

	/// <summary>
	/// The converter is named after the native SDAIVariant type, but its proxy parameter is an
	/// IFCDataProxy.
	/// </summary>
	internal unsafe static void ManagedToNativeSDAIVariant(IFCDataProxy managedObj, SDAIVariant** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj != null)
		{
			*nativeObj = managedObj.getNativeObjectAsSDAIVariant();
			return;
		}
		if (convParam == null)
		{
			return;
		}
		if (convParam.Option == ManagedProxyToNativeOption.Nullable)
		{
			*(long*)nativeObj = 0L;
			return;
		}
		FunctionIdProxy functionId = new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\inc\\APISDAIVariantProxyTypeConverter.h", 80, "APISDAIVariantProxyTypeConverter::ManagedToNative");
		throw new ArgumentNullExceptionProxy(functionId, convParam.ArgName, convParam.ToString());
	}

	/// <summary>
	/// Writes a null pointer into the 8-byte slot and returns it, giving an empty handle. Anything
	/// the slot held before is overwritten, not freed. The other Zero methods do the same for their
	/// slot types.
	/// </summary>
	internal unsafe static FixedHandle8A* ZeroAvgHandle(FixedHandle8A* h)
	{
		*(long*)h = 0L;
		return h;
	}

	internal unsafe static void* DeleteIFCAggregateIterator(IFCAggregateIterator* h, uint flags)
	{
		Module1.DestroyIFCAggregateIterator(h);
		if ((flags & 1U) != 0U)
		{
			delete((void*)h, 24UL);
		}
		return (void*)h;
	}

	internal unsafe static void* DeleteIFCAggregate(IFCAggregate* h, uint flags)
	{
		Module1.DestroyIFCAggregate(h);
		if ((flags & 1U) != 0U)
		{
			delete((void*)h, 16UL);
		}
		return (void*)h;
	}

	internal unsafe static void* DeleteIFCAnyHandle(IFCAnyHandle* h, uint flags)
	{
		Module1.DestroyIFCAnyHandle(h);
		if ((flags & 1U) != 0U)
		{
			delete((void*)h, 16UL);
		}
		return (void*)h;
	}

	internal unsafe static CopyHandle* ZeroAtiHandle(CopyHandle* h)
	{
		*(long*)h = 0L;
		return h;
	}

	internal unsafe static EmptyableHandle* ZeroAvhHandle(EmptyableHandle* h)
	{
		*(long*)h = 0L;
		return h;
	}

	internal unsafe static void* DeleteIFCFileModelOptions(IFCFileModelOptions* h, uint flags)
	{
		Module1.DestroyIFCFileModelOptions(h);
		if ((flags & 1U) != 0U)
		{
			delete((void*)h, 24UL);
		}
		return (void*)h;
	}

	internal unsafe static void* DeleteIFCFileWriteOptions(IFCFileWriteOptions* h, uint flags)
	{
		Module1.DestroyIFCFileWriteOptions(h);
		if ((flags & 1U) != 0U)
		{
			delete((void*)h, 16UL);
		}
		return (void*)h;
	}

	internal unsafe static void* DeleteIFCFileReadOptions(IFCFileReadOptions* h, uint flags)
	{
		Module1.DestroyIFCFileReadOptions(h);
		if ((flags & 1U) != 0U)
		{
			delete((void*)h, 16UL);
		}
		return (void*)h;
	}

	/// <summary>
	/// An IFCFileOwner occupies a 40-byte block, and ReleaseIFCFileOwnerHandle frees it with the
	/// same size.
	/// </summary>
	internal unsafe static void* DeleteIFCFileOwner(IFCFileOwner* h, uint flags)
	{
		Module1.DestroyIFCFileOwner(h);
		if ((flags & 1U) != 0U)
		{
			delete((void*)h, 40UL);
		}
		return (void*)h;
	}

	internal unsafe static void* DeleteIFCTransaction(IFCTransaction* h, uint flags)
	{
		Module1.DestroyIFCTransaction(h);
		if ((flags & 1U) != 0U)
		{
			delete((void*)h, 16UL);
		}
		return (void*)h;
	}

	internal unsafe static NativeRecord22* ZeroAvnHandle(NativeRecord22* h)
	{
		*(long*)h = 0L;
		return h;
	}

	/// <summary>
	/// UniqueHandle slots also hold GCurve pointers, which TakeGCurveHandle, PeekGCurveHandle and
	/// MoveUniqueHandle read.
	/// </summary>
	internal unsafe static UniqueHandle* ZeroAqoHandle(UniqueHandle* h)
	{
		*(long*)h = 0L;
		return h;
	}

	/// <summary>
	/// Treats both warning strings as AString and assigns the contents of other into h, returning h
	/// so that calls can be chained.
	/// </summary>
	internal unsafe static IFCWarningAString* CopyIFCWarningAString(IFCWarningAString* h, IFCWarningAString* other)
	{
		Module1.AssignAString((AString*)h, (AString*)other);
		return h;
	}

	/// <summary>
	/// Destroys the string contents in place; the memory at h itself is not freed.
	/// </summary>
	internal unsafe static void DisposeIFCWarningAString(IFCWarningAString* h)
	{
		Module1.DestroyAString((AString*)h);
	}

	/// <summary>
	/// An ImporterIFC occupies a 360-byte block, the largest size freed in this class.
	/// </summary>
	internal unsafe static void* DeleteImporterIFC(ImporterIFC* h, uint flags)
	{
		Module1.DestroyImporterIFC(h);
		if ((flags & 1U) != 0U)
		{
			delete((void*)h, 360UL);
		}
		return (void*)h;
	}

	/// <summary>
	/// Takes the native pointer directly and passes false to the proxy constructor. Nothing is
	/// zeroed, unlike the slot-based converters, and a null pointer gives a null proxy.
	/// </summary>
	internal unsafe static void NativeToManagedImporterIFC(ImporterIFC* nativeObj, ref ImporterIFCProxy managedObj)
	{
		if (nativeObj == null)
		{
			managedObj = null;
			return;
		}
		managedObj = new ImporterIFCProxy(nativeObj, false);
	}

	internal unsafe static void ManagedToNativeImporterIFC(ImporterIFCProxy managedObj, ImporterIFC** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj != null)
		{
			*nativeObj = managedObj.getNativeObjectAsImporterIFC();
			return;
		}
		if (convParam == null)
		{
			return;
		}
		if (convParam.Option == ManagedProxyToNativeOption.Nullable)
		{
			*(long*)nativeObj = 0L;
			return;
		}
		FunctionIdProxy functionId = new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\inc\\APIImporterIFCProxyTypeConverter.h", 72, "APIImporterIFCProxyTypeConverter::ManagedToNative");
		throw new ArgumentNullExceptionProxy(functionId, convParam.ArgName, convParam.ToString());
	}

	internal static void CreateIFCImporterServerBridgeCreator()
	{
		IIFCImporterServerBridgeCreator.create();
	}

	/// <summary>
	/// Performs the same registration as CreateIFCImporterServerBridgeCreator and returns h
	/// unchanged.
	/// </summary>
	internal unsafe static IIFCImporterServerBridgeCreatorConstructor* InitIFCImporterServerBridgeCreator(IIFCImporterServerBridgeCreatorConstructor* h)
	{
		IIFCImporterServerBridgeCreator.create();
		return h;
	}

	internal unsafe static void* DeleteIFCExtrusionData(IFCExtrusionData* h, uint flags)
	{
		Module1.DestroyIFCExtrusionData(h);
		if ((flags & 1U) != 0U)
		{
			delete((void*)h, 56UL);
		}
		return (void*)h;
	}

	internal unsafe static ResettableHandle* ZeroAtrHandle(ResettableHandle* h)
	{
		*(long*)h = 0L;
		return h;
	}

	/// <summary>
	/// Destroys and frees the 64-byte style object only when the slot is non-null, but always
	/// zeroes the slot afterward. A second call therefore finds zero, skips the destroy, and just
	/// writes zero again.
	/// </summary>
	internal unsafe static void ReleaseImportObjectStyleHandle(NativeRecord22* h)
	{
		ImportObjectStyle* ptr = (ImportObjectStyle*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroyImportObjectStyle(ptr);
			delete((void*)ptr, 64UL);
		}
		*(long*)h = 0L;
	}

	/// <summary>
	/// Returns the stored pointer and zeroes the slot, so the caller now owns the variant and a
	/// later Release on this slot does nothing.
	/// </summary>
	internal unsafe static SDAIVariant* TakeSDAIVariantHandle(NativeRecord67* h)
	{
		SDAIVariant* result = (SDAIVariant*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	/// <summary>
	/// Overwrites the slot without destroying any pointer already in it, so a previous value must
	/// already have been taken or released.
	/// </summary>
	internal unsafe static NativeRecord67* SetSDAIVariantHandle(NativeRecord67* h, SDAIVariant* p)
	{
		*(long*)h = (long)p;
		return h;
	}

	internal unsafe static IFCGuidKey* TakeIFCGuidKeyHandle(NativeRecord08* h)
	{
		IFCGuidKey* result = (IFCGuidKey*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	/// <summary>
	/// Destroys and frees the 8-byte key, the same size that DeleteIFCGuidKey uses, then clears the
	/// slot.
	/// </summary>
	internal unsafe static void ReleaseIFCGuidKeyHandle(NativeRecord08* h)
	{
		IFCGuidKey* ptr = (IFCGuidKey*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroyIFCGuidKey(ptr);
			delete((void*)ptr, 8UL);
		}
		*(long*)h = 0L;
	}

	internal unsafe static IFCAggregate* TakeIFCAggregateHandle(NativeHandleAuy* h)
	{
		IFCAggregate* result = (IFCAggregate*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	/// <summary>
	/// Frees the object with the same 16-byte size as DeleteIFCAggregate, so both paths treat the
	/// block alike.
	/// </summary>
	internal unsafe static void ReleaseIFCAggregateHandle(NativeHandleAuy* h)
	{
		IFCAggregate* ptr = (IFCAggregate*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroyIFCAggregate(ptr);
			delete((void*)ptr, 16UL);
		}
		*(long*)h = 0L;
	}

	internal unsafe static NativeHandleAuy* SetIFCAggregateHandle(NativeHandleAuy* h, IFCAggregate* p)
	{
		*(long*)h = (long)p;
		return h;
	}

	internal unsafe static IFCAggregateIterator* TakeIFCAggregateIteratorHandle(NativeHandleAux* h)
	{
		IFCAggregateIterator* result = (IFCAggregateIterator*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	/// <summary>
	/// Iterator blocks are 24 bytes here, matching DeleteIFCAggregateIterator.
	/// </summary>
	internal unsafe static void ReleaseIFCAggregateIteratorHandle(NativeHandleAux* h)
	{
		IFCAggregateIterator* ptr = (IFCAggregateIterator*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroyIFCAggregateIterator(ptr);
			delete((void*)ptr, 24UL);
		}
		*(long*)h = 0L;
	}

	/// <summary>
	/// The slot stores a GCHandle's IntPtr as a 64-bit integer. This rebuilds the handle and
	/// returns its target without freeing it, so the slot stays valid.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static object GetGCHandleTarget(SimpleHandle* h)
	{
		GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(long*)h));
		return gchandle.Target;
	}

	/// <summary>
	/// Frees the handle and then zeroes the slot so it no longer refers to the freed handle.
	/// Calling this again on the zeroed slot passes IntPtr.Zero to GCHandle.FromIntPtr, which
	/// throws InvalidOperationException.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeGCHandle(SimpleHandle* h)
	{
		GCHandle gchandle = GCHandle.FromIntPtr(new IntPtr(*(long*)h));
		gchandle.Free();
		*(long*)h = 0L;
	}

	/// <summary>
	/// Allocates a new handle to the same target as r instead of copying r's handle value. h and r
	/// then each own a distinct handle, and each must be freed on its own. Any handle already in h
	/// is overwritten.
	/// </summary>
	internal unsafe static SimpleHandle* CopyGCHandle(SimpleHandle* h, SimpleHandle* r)
	{
		GCHandle source = GCHandle.FromIntPtr(new IntPtr(*(long*)r));
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(source.Target));
		*(long*)h = handle.ToInt64();
		return h;
	}

	/// <summary>
	/// GCHandle.Alloc with no type makes a normal handle, which keeps t reachable until
	/// FreeGCHandle is called on this slot.
	/// </summary>
	internal unsafe static SimpleHandle* AllocGCHandle(SimpleHandle* h, object t)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(t));
		*(long*)h = handle.ToInt64();
		return h;
	}

	internal unsafe static void DisposeAxqHandle(PointerSlot* h)
	{
		ResetPointerSlot(h);
	}

	/// <summary>
	/// Uses FreeSpecialParameterValue rather than delete, matching the path
	/// DeleteSpecialParameterValue takes when flag bit 4 is clear.
	/// </summary>
	internal unsafe static void ReleaseSpecialParameterValueHandle(NativeRecord78* h)
	{
		SpecialParameterValue* ptr = (SpecialParameterValue*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroySpecialParameterValue(ptr);
			Module1.FreeSpecialParameterValue((void*)ptr);
		}
		*(long*)h = 0L;
	}

	internal unsafe static void ReleaseDoubleParameterValueHandle(NativeHandleAye* h)
	{
		DoubleParameterValue* ptr = (DoubleParameterValue*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroyDoubleParameterValue(ptr);
			Module1.FreeDoubleParameterValue((void*)ptr);
		}
		*(long*)h = 0L;
	}

	/// <summary>
	/// Takes no action, so the slot's contents are left as they are.
	/// </summary>
	internal unsafe static void ReleaseAyuHandle(NativeLayout.Opaque16Struct09* h)
	{
	}

	internal unsafe static void ReleaseAusHandle(NativeLayout.ReservedSlot* h)
	{
	}

	/// <summary>
	/// Take clears the slot and transfers ownership; Peek below returns the same pointer and leaves
	/// ownership in the slot.
	/// </summary>
	internal unsafe static IFCFileOwner* TakeIFCFileOwnerHandle(NativeRecord05* h)
	{
		IFCFileOwner* result = (IFCFileOwner*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	internal unsafe static IFCFileOwner* PeekIFCFileOwnerHandle(NativeRecord05* h)
	{
		return (IFCFileOwner*)(*(long*)h);
	}

	internal unsafe static void ReleaseIFCFileOwnerHandle(NativeRecord05* h)
	{
		IFCFileOwner* ptr = (IFCFileOwner*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroyIFCFileOwner(ptr);
			delete((void*)ptr, 40UL);
		}
		*(long*)h = 0L;
	}

	internal unsafe static RoofComponents* TakeRoofComponentsHandle(NativeRecord64* h)
	{
		RoofComponents* result = (RoofComponents*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	internal unsafe static RoofComponents* PeekRoofComponentsHandle(NativeRecord64* h)
	{
		return (RoofComponents*)(*(long*)h);
	}

	/// <summary>
	/// Destroys and frees the 64-byte roof components only when present, then always clears the
	/// slot.
	/// </summary>
	internal unsafe static void ReleaseRoofComponentsHandle(NativeRecord64* h)
	{
		RoofComponents* ptr = (RoofComponents*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroyRoofComponents(ptr);
			delete((void*)ptr, 64UL);
		}
		*(long*)h = 0L;
	}

	internal unsafe static void ReleaseAzuHandle(NativeLayout.Opaque16Struct24* h)
	{
	}

	/// <summary>
	/// For IFCOpeningData slots only Take and Peek are provided here.
	/// </summary>
	internal unsafe static IFCOpeningData* TakeIFCOpeningDataHandle(NativeRecord14* h)
	{
		IFCOpeningData* result = (IFCOpeningData*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	internal unsafe static IFCOpeningData* PeekIFCOpeningDataHandle(NativeRecord14* h)
	{
		return (IFCOpeningData*)(*(long*)h);
	}

	internal unsafe static IFCLevelInfo* TakeIFCLevelInfoHandle(NativeRecord12* h)
	{
		IFCLevelInfo* result = (IFCLevelInfo*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	internal unsafe static IFCLevelInfo* PeekIFCLevelInfoHandle(NativeRecord12* h)
	{
		return (IFCLevelInfo*)(*(long*)h);
	}

	/// <summary>
	/// Level info blocks are 104 bytes.
	/// </summary>
	internal unsafe static void ReleaseIFCLevelInfoHandle(NativeRecord12* h)
	{
		IFCLevelInfo* ptr = (IFCLevelInfo*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroyIFCLevelInfo(ptr);
			delete((void*)ptr, 104UL);
		}
		*(long*)h = 0L;
	}

	internal unsafe static IFCLegacyStairOrRamp* TakeIFCLegacyStairOrRampHandle(NativeRecord11* h)
	{
		IFCLegacyStairOrRamp* result = (IFCLegacyStairOrRamp*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	internal unsafe static void ReleaseIFCLegacyStairOrRampHandle(NativeRecord11* h)
	{
		IFCLegacyStairOrRamp* ptr = (IFCLegacyStairOrRamp*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroyIFCLegacyStairOrRamp(ptr);
			delete((void*)ptr, 80UL);
		}
		*(long*)h = 0L;
	}

	internal unsafe static IFCExtrusionData* TakeIFCExtrusionDataHandle(NativeRecord02* h)
	{
		IFCExtrusionData* result = (IFCExtrusionData*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	internal unsafe static void ReleaseIFCExtrusionDataHandle(NativeRecord02* h)
	{
		IFCExtrusionData* ptr = (IFCExtrusionData*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroyIFCExtrusionData(ptr);
			delete((void*)ptr, 56UL);
		}
		*(long*)h = 0L;
	}

	/// <summary>
	/// Stores p without releasing the previous pointer; take or release the old value first.
	/// </summary>
	internal unsafe static NativeRecord02* SetIFCExtrusionDataHandle(NativeRecord02* h, IFCExtrusionData* p)
	{
		*(long*)h = (long)p;
		return h;
	}

	internal unsafe static IFCExportBodyParams* TakeIFCExportBodyParamsHandle(NativeRecord01* h)
	{
		IFCExportBodyParams* result = (IFCExportBodyParams*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	internal unsafe static void ReleaseIFCExportBodyParamsHandle(NativeRecord01* h)
	{
		IFCExportBodyParams* ptr = (IFCExportBodyParams*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroyIFCExportBodyParams(ptr);
			// Export body parameter blocks are 168 bytes.
			delete((void*)ptr, 168UL);
		}
		*(long*)h = 0L;
	}

	internal unsafe static NativeRecord01* SetIFCExportBodyParamsHandle(NativeRecord01* h, IFCExportBodyParams* p)
	{
		*(long*)h = (long)p;
		return h;
	}

	internal unsafe static IFCConnectedWallData* TakeIFCConnectedWallDataHandle(NativeHandleAsq* h)
	{
		IFCConnectedWallData* result = (IFCConnectedWallData*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	internal unsafe static void ReleaseIFCConnectedWallDataHandle(NativeHandleAsq* h)
	{
		delete((void*)(*(long*)h), 16UL);
		*(long*)h = 0L;
	}

	internal unsafe static NativeHandleAsq* SetIFCConnectedWallDataHandle(NativeHandleAsq* h, IFCConnectedWallData* p)
	{
		*(long*)h = (long)p;
		return h;
	}

	internal unsafe static IFCAPITmpTrfSetter* TakeIFCAPITmpTrfSetterHandle(NativeHandleAsp* h)
	{
		IFCAPITmpTrfSetter* result = (IFCAPITmpTrfSetter*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	internal unsafe static IFCAPITmpTrfSetter* PeekIFCAPITmpTrfSetterHandle(NativeHandleAsp* h)
	{
		return (IFCAPITmpTrfSetter*)(*(long*)h);
	}

	/// <summary>
	/// Transform setter blocks are 32 bytes. The same object type can also be reached through
	/// TransformSetterWeakHandle links, via PeekIFCAPITmpTrfSetterLink.
	/// </summary>
	internal unsafe static void ReleaseIFCAPITmpTrfSetterHandle(NativeHandleAsp* h)
	{
		IFCAPITmpTrfSetter* ptr = (IFCAPITmpTrfSetter*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroyIFCAPITmpTrfSetter(ptr);
			delete((void*)ptr, 32UL);
		}
		*(long*)h = 0L;
	}

	internal unsafe static IFCAPIProductWrapper* TakeIFCAPIProductWrapperHandle(NativeHandleAso* h)
	{
		IFCAPIProductWrapper* result = (IFCAPIProductWrapper*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	internal unsafe static IFCAPIProductWrapper* PeekIFCAPIProductWrapperHandle(NativeHandleAso* h)
	{
		return (IFCAPIProductWrapper*)(*(long*)h);
	}

	/// <summary>
	/// Product wrapper blocks are 80 bytes; weak links to this type go through the Link helpers at
	/// the end of this class.
	/// </summary>
	internal unsafe static void ReleaseIFCAPIProductWrapperHandle(NativeHandleAso* h)
	{
		IFCAPIProductWrapper* ptr = (IFCAPIProductWrapper*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroyIFCAPIProductWrapper(ptr);
			delete((void*)ptr, 80UL);
		}
		*(long*)h = 0L;
	}

	internal unsafe static IFCAPIGeometryInfo* TakeIFCAPIGeometryInfoHandle(NativeHandleAsn* h)
	{
		IFCAPIGeometryInfo* result = (IFCAPIGeometryInfo*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	/// <summary>
	/// Geometry info blocks are 96 bytes.
	/// </summary>
	internal unsafe static void ReleaseIFCAPIGeometryInfoHandle(NativeHandleAsn* h)
	{
		IFCAPIGeometryInfo* ptr = (IFCAPIGeometryInfo*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroyIFCAPIGeometryInfo(ptr);
			delete((void*)ptr, 96UL);
		}
		*(long*)h = 0L;
	}

	internal unsafe static IFCAnyHandle* TakeIFCAnyHandle(NativeHandleAsm* h)
	{
		IFCAnyHandle* result = (IFCAnyHandle*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	internal unsafe static void ReleaseIFCAnyHandle(NativeHandleAsm* h)
	{
		IFCAnyHandle* ptr = (IFCAnyHandle*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroyIFCAnyHandle(ptr);
			delete((void*)ptr, 16UL);
		}
		*(long*)h = 0L;
	}

	/// <summary>
	/// Writes p over the slot without freeing its old value.
	/// </summary>
	internal unsafe static NativeHandleAsm* SetIFCAnyHandle(NativeHandleAsm* h, IFCAnyHandle* p)
	{
		*(long*)h = (long)p;
		return h;
	}

	internal unsafe static HostObjectSubcomponentInfo* TakeHostObjectSubcomponentInfoHandle(NativeHandleAsi* h)
	{
		HostObjectSubcomponentInfo* result = (HostObjectSubcomponentInfo*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	internal unsafe static HostObjectSubcomponentInfo* PeekHostObjectSubcomponentInfoHandle(NativeHandleAsi* h)
	{
		return (HostObjectSubcomponentInfo*)(*(long*)h);
	}

	/// <summary>
	/// Destroys the vector in place; the memory at h itself is not freed.
	/// </summary>
	internal unsafe static void DisposeBboHandle(ObjectVector* h)
	{
		Module1.DestroyObjectVector(h);
	}

	/// <summary>
	/// Moves the pointer from o to h. The source is read, then zeroed, then written to h. That
	/// order keeps a self-move intact: with h == o holding P, the slot is briefly zero and then
	/// receives P again. The old content of h is overwritten, not released.
	/// </summary>
	internal unsafe static JfHandle* MoveArxHandle(JfHandle* h, JfHandle* o)
	{
		NativeLayout.FileRecord* ptr = (NativeLayout.FileRecord*)(*(long*)o);
		*(long*)o = 0L;
		*(long*)h = (long)ptr;
		return h;
	}

	internal unsafe static void DisposeBdiHandle(ValueVector* h)
	{
		Module1.DestroyValueVector(h);
	}

	/// <summary>
	/// FailureMessage blocks are 184 bytes, the same size DeleteFailureMessage uses.
	/// </summary>
	internal unsafe static void ReleaseFailureMessageHandle(FailureMessageHandle* h)
	{
		FailureMessage* ptr = (FailureMessage*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroyFailureMessage(ptr);
			delete((void*)ptr, 184UL);
		}
		*(long*)h = 0L;
	}

	/// <summary>
	/// Follows the same read, zero-source, store order as MoveArxHandle, so after the call o is
	/// empty and h owns the message.
	/// </summary>
	internal unsafe static FailureMessageHandle* MoveFailureMessageHandle(FailureMessageHandle* h, FailureMessageHandle* o)
	{
		FailureMessage* ptr = (FailureMessage*)(*(long*)o);
		*(long*)o = 0L;
		*(long*)h = (long)ptr;
		return h;
	}

	internal unsafe static Plane* TakePlaneHandle(NativeRecord56* h)
	{
		Plane* result = (Plane*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	internal unsafe static Plane* PeekPlaneHandle(NativeRecord56* h)
	{
		return (Plane*)(*(long*)h);
	}

	/// <summary>
	/// Planes are returned through FreePlane rather than a sized delete, after their destructor has
	/// run.
	/// </summary>
	internal unsafe static void ReleasePlaneHandle(NativeRecord56* h)
	{
		Plane* ptr = (Plane*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroyPlane(ptr);
			Module1.FreePlane((void*)ptr);
		}
		*(long*)h = 0L;
	}

	/// <summary>
	/// Passes the stored pointer straight to FreeBlock8B, then zeroes the slot.
	/// </summary>
	internal unsafe static void ReleaseArbHandle(Block8B* h)
	{
		Module1.FreeBlock8B((void*)(*(long*)h));
		*(long*)h = 0L;
	}

	internal unsafe static void ReleaseBdzHandle(NativeLayout.Opaque16Struct22* h)
	{
	}

	/// <summary>
	/// Zeroes h before assigning, so AssignCopyHandle starts from an empty destination rather than
	/// from whatever bytes were there.
	/// </summary>
	internal unsafe static CopyHandle* CopyAtiHandle(CopyHandle* h, CopyHandle* other)
	{
		*(long*)h = 0L;
		Module1.AssignCopyHandle(h, other);
		return h;
	}

	internal unsafe static NativeTransform* TakeTrfHandle(NativeRecord89* h)
	{
		NativeTransform* result = (NativeTransform*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	internal unsafe static NativeTransform* PeekTrfHandle(NativeRecord89* h)
	{
		return (NativeTransform*)(*(long*)h);
	}

	/// <summary>
	/// Hands the stored transform pointer to FreeNativeTransform, then clears the slot.
	/// </summary>
	internal unsafe static void ReleaseTrfHandle(NativeRecord89* h)
	{
		Module1.FreeNativeTransform((NativeTransform*)(*(long*)h));
		*(long*)h = 0L;
	}

	internal unsafe static NativeRecord89* SetTrfHandle(NativeRecord89* h, NativeTransform* p)
	{
		*(long*)h = (long)p;
		return h;
	}

	internal unsafe static CurveLoop* TakeCurveLoopHandle(NativeHandleAqp* h)
	{
		CurveLoop* result = (CurveLoop*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	internal unsafe static CurveLoop* PeekCurveLoopHandle(NativeHandleAqp* h)
	{
		return (CurveLoop*)(*(long*)h);
	}

	/// <summary>
	/// Curve loops are destroyed and then released with FreeCurveLoop, matching the path
	/// DeleteCurveLoop takes when flag bit 4 is clear.
	/// </summary>
	internal unsafe static void ReleaseCurveLoopHandle(NativeHandleAqp* h)
	{
		CurveLoop* ptr = (CurveLoop*)(*(long*)h);
		if (ptr != null)
		{
			Module1.DestroyCurveLoop(ptr);
			Module1.FreeCurveLoop((void*)ptr);
		}
		*(long*)h = 0L;
	}

	internal unsafe static GCurve* TakeGCurveHandle(UniqueHandle* h)
	{
		GCurve* result = (GCurve*)(*(long*)h);
		*(long*)h = 0L;
		return result;
	}

	internal unsafe static GCurve* PeekGCurveHandle(UniqueHandle* h)
	{
		return (GCurve*)(*(long*)h);
	}

	internal unsafe static GCurve* PeekGCurveHandleRaw(UniqueHandle* h)
	{
		return (GCurve*)(*(long*)h);
	}

	/// <summary>
	/// Moves a GCurve pointer between UniqueHandle slots, using the same order as the other Move
	/// methods.
	/// </summary>
	internal unsafe static UniqueHandle* MoveUniqueHandle(UniqueHandle* h, UniqueHandle* o)
	{
		GCurve* ptr = (GCurve*)(*(long*)o);
		*(long*)o = 0L;
		*(long*)h = (long)ptr;
		return h;
	}

	/// <summary>
	/// Passes the same address as both storage and deleter, so the 16-byte block holds the pointer
	/// and its deleter together.
	/// </summary>
	internal unsafe static void DisposeAdeHandle(Block16Bytes19* h)
	{
		Module1.DestroyUniquePointer((UniquePointerStorage*)h, (UniquePointerDeleter*)h);
	}

	/// <summary>
	/// Stores the source buffer pointer into this record, then increments the reference count held
	/// 16 bytes before that pointer. The count header sits just ahead of the data, so a buffer at
	/// 0x1010 has its counter at 0x1000. The increment gives this copy its own reference, so the
	/// buffer stays alive until every record sharing it has released it.
	/// </summary>
	internal unsafe static CounterRecord* AssignBkuBuffer(CounterRecord* h, CounterRecord* source)
	{
		long buffer = *(long*)source;
		*(long*)h = buffer;
		// Interlocked keeps increments made on other threads at the same time from being lost. For
		// example, two threads copying a buffer whose count is 1 leave it at 3. ReleaseBkuBuffer
		// performs the matching decrement.
		Interlocked.Increment(ref *(int*)(buffer - 16L));
		return h;
	}

	/// <summary>
	/// Moves an AString pointer out of o into h, leaving o empty; h's previous pointer is
	/// overwritten.
	/// </summary>
	internal unsafe static OwnedStringPointer* MoveHeHandle(OwnedStringPointer* h, OwnedStringPointer* o)
	{
		AString* ptr = (AString*)(*(long*)o);
		*(long*)o = 0L;
		*(long*)h = (long)ptr;
		return h;
	}

	/// <summary>
	/// The second argument is ignored; the slot is always set to null and returned.
	/// </summary>
	internal unsafe static OwnedStringPointer* ClearHeHandle(OwnedStringPointer* h, void* unused)
	{
		*(long*)h = 0L;
		return h;
	}

	internal unsafe static void* DeleteImportObjectStyle(ImportObjectStyle* h, uint flags)
	{
		Module1.DestroyImportObjectStyle(h);
		if ((flags & 1U) != 0U)
		{
			delete((void*)h, 64UL);
		}
		return (void*)h;
	}

	/// <summary>
	/// Bit 0 of flags asks for the memory to be freed, and bit 2 (value 4) chooses how. Flags 1
	/// uses FreeSpecialParameterValue, flags 5 uses a 32-byte delete, and flags 0 or 4 only run the
	/// destructor.
	/// </summary>
	internal unsafe static void* DeleteSpecialParameterValue(SpecialParameterValue* h, uint flags)
	{
		Module1.DestroySpecialParameterValue(h);
		if ((flags & 1U) != 0U)
		{
			if ((flags & 4U) == 0U)
			{
				Module1.FreeSpecialParameterValue((void*)h);
			}
			else
			{
				delete((void*)h, 32UL);
			}
		}
		return (void*)h;
	}

	/// <summary>
	/// Uses the same flag decoding as DeleteSpecialParameterValue: bit 4 clear frees through
	/// FreeDoubleParameterValue, bit 4 set deletes 32 bytes.
	/// </summary>
	internal unsafe static void* DeleteDoubleParameterValue(DoubleParameterValue* h, uint flags)
	{
		Module1.DestroyDoubleParameterValue(h);
		if ((flags & 1U) != 0U)
		{
			if ((flags & 4U) == 0U)
			{
				Module1.FreeDoubleParameterValue((void*)h);
			}
			else
			{
				delete((void*)h, 32UL);
			}
		}
		return (void*)h;
	}

	/// <summary>
	/// Treats both guards as ProxyLinkRef and assigns other's link into h, returning h.
	/// </summary>
	internal unsafe static ProxyLinkGuard* AssignArnHandle(ProxyLinkGuard* h, ProxyLinkGuard* other)
	{
		Module1.AssignProxyLinkRef((ProxyLinkRef*)h, (ProxyLinkRef*)other);
		return h;
	}

	internal unsafe static void* DeleteFailureMessage(FailureMessage* h, uint flags)
	{
		Module1.DestroyFailureMessage(h);
		if ((flags & 1U) != 0U)
		{
			delete((void*)h, 184UL);
		}
		return (void*)h;
	}

	/// <summary>
	/// Uses the same two-allocator rule as the parameter values, with a 40-byte delete when bit 4
	/// is set.
	/// </summary>
	internal unsafe static void* DeleteCurveLoop(CurveLoop* h, uint flags)
	{
		Module1.DestroyCurveLoop(h);
		if ((flags & 1U) != 0U)
		{
			if ((flags & 4U) == 0U)
			{
				Module1.FreeCurveLoop((void*)h);
			}
			else
			{
				delete((void*)h, 40UL);
			}
		}
		return (void*)h;
	}

	/// <summary>
	/// Copies count elements of 24 bytes each, so 3 elements move 72 bytes. memmove allows the
	/// source and destination ranges to overlap, and the bool argument is not read.
	/// </summary>
	internal unsafe static void CopyElements24Bytes(void* toObj, void* fromObj, ulong count, bool unused)
	{
		Module1.memmove(toObj, fromObj, count * 24UL);
	}

	/// <summary>
	/// Takes no action for any count or buffer.
	/// </summary>
	internal unsafe static void ReleaseBuffer(ulong count, void* buffer)
	{
	}

	internal unsafe static void CopyElements8Bytes(void* toObj, void* fromObj, ulong count, bool unused)
	{
		Module1.memmove(toObj, fromObj, count * 8UL);
	}

	/// <summary>
	/// Pointer elements are 8 bytes, so this copies count * 8 bytes, like CopyElements8Bytes.
	/// </summary>
	internal unsafe static void CopyPointerElements(void* toObj, void* fromObj, ulong count, bool unused)
	{
		Module1.memmove(toObj, fromObj, count * 8UL);
	}

	/// <summary>
	/// Copies 4 bytes per element; 10 elements move 40 bytes.
	/// </summary>
	internal unsafe static void CopyElements4Bytes(void* toObj, void* fromObj, ulong count, bool unused)
	{
		Module1.memmove(toObj, fromObj, count * 4UL);
	}

	/// <summary>
	/// Decrements the shared counter that AssignBkuBuffer incremented, ending one record's share of
	/// the buffer.
	/// </summary>
	internal unsafe static void ReleaseBkuBuffer(CounterRecord.Buffer* h)
	{
		Module1.DecrementRefCount((OdRefCounter*)h);
	}

	/// <summary>
	/// Reads the object linked through the ProxyLink and casts it back to IFCFileOwner; the link
	/// itself is not changed.
	/// </summary>
	internal unsafe static IFCFileOwner* PeekIFCFileOwnerLink(NativeWeakPointer* h)
	{
		return (IFCFileOwner*)Module1.GetLinkedReferenceable((ProxyLink*)h);
	}

	/// <summary>
	/// A null pointer clears the link. A non-null one is first converted to its ReferenceableClass
	/// form by DowncastReferenceable, because ResetLinkedReference takes that type. The three Set
	/// Link methods below follow the same steps.
	/// </summary>
	internal unsafe static NativeWeakPointer* SetIFCFileOwnerLink(NativeWeakPointer* h, IFCFileOwner* ptr)
	{
		ReferenceableClass* ptr2;
		if (ptr != null)
		{
			ptr2 = Module1.DowncastReferenceable((ReferenceableClass*)ptr);
		}
		else
		{
			ptr2 = null;
		}
		Module1.ResetLinkedReference((ProxyLink*)h, ptr2);
		return h;
	}

	/// <summary>
	/// Reads the linked export scope without changing the link, as PeekIFCFileOwnerLink does.
	/// </summary>
	internal unsafe static IFCLinkDocumentExportScope* PeekIFCLinkDocumentExportScopeLink(NativeWeakLink* h)
	{
		return (IFCLinkDocumentExportScope*)Module1.GetLinkedReferenceable((ProxyLink*)h);
	}

	internal unsafe static NativeWeakLink* SetIFCLinkDocumentExportScopeLink(NativeWeakLink* h, IFCLinkDocumentExportScope* ptr)
	{
		ReferenceableClass* ptr2;
		if (ptr != null)
		{
			ptr2 = Module1.DowncastReferenceable((ReferenceableClass*)ptr);
		}
		else
		{
			ptr2 = null;
		}
		Module1.ResetLinkedReference((ProxyLink*)h, ptr2);
		return h;
	}

	/// <summary>
	/// Returns the transform setter reached through the weak handle;
	/// ReleaseIFCAPITmpTrfSetterHandle is for owning slots, not these links.
	/// </summary>
	internal unsafe static IFCAPITmpTrfSetter* PeekIFCAPITmpTrfSetterLink(TransformSetterWeakHandle* h)
	{
		return (IFCAPITmpTrfSetter*)Module1.GetLinkedReferenceable((ProxyLink*)h);
	}

	internal unsafe static TransformSetterWeakHandle* SetIFCAPITmpTrfSetterLink(TransformSetterWeakHandle* h, IFCAPITmpTrfSetter* ptr)
	{
		ReferenceableClass* ptr2;
		if (ptr != null)
		{
			ptr2 = Module1.DowncastReferenceable((ReferenceableClass*)ptr);
		}
		else
		{
			ptr2 = null;
		}
		Module1.ResetLinkedReference((ProxyLink*)h, ptr2);
		return h;
	}

	/// <summary>
	/// Returns the linked product wrapper; SetIFCAPIProductWrapperLink changes the target, and null
	/// clears it.
	/// </summary>
	internal unsafe static IFCAPIProductWrapper* PeekIFCAPIProductWrapperLink(ProductWrapperWeakHandle* h)
	{
		return (IFCAPIProductWrapper*)Module1.GetLinkedReferenceable((ProxyLink*)h);
	}

	internal unsafe static ProductWrapperWeakHandle* SetIFCAPIProductWrapperLink(ProductWrapperWeakHandle* h, IFCAPIProductWrapper* ptr)
	{
		ReferenceableClass* ptr2;
		if (ptr != null)
		{
			ptr2 = Module1.DowncastReferenceable((ReferenceableClass*)ptr);
		}
		else
		{
			ptr2 = null;
		}
		Module1.ResetLinkedReference((ProxyLink*)h, ptr2);
		return h;
	}
}
