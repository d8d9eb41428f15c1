/*
 * Static helpers convert values between native IFC import/export structures and their managed
 * proxy counterparts, and manage the native containers behind them. The ToManaged helpers read a
 * native value or pointer and produce a proxy, a collection or null. The ToNative helpers hand the
 * managed value, the target slot and the ManagedProxyToNativeParameter to a converter of matching
 * shape. A default-valued tag (owner, arr, map, set, refclass, implicit) often chooses which
 * converter overload runs. The lower helpers allocate, destroy, cast or read native nodes, and
 * many treat the first 8 bytes of a handle as a pointer slot that may be read, cleared or
 * overwritten.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.ExternalService;
using Autodesk.Revit.Proxy.DB.IFC;

internal partial class Module1
{
	/// <summary>
	/// The three MoveAssignPointer helpers call this with the address 16 bytes before the pointer
	/// they copy, and they ignore the int it returns.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int DecrementRefCount(OdRefCounter* p0);

	/// <summary>
	/// The Bsv, Buh, Bto, Btm, Btk, Bth and Btf allocation helpers all call this with a count, an
	/// element size of 16 and a hint pointer, then cast the void* result to their node type.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* qex(ulong p0, ulong p1, void* p2);

	/// <summary>
	/// Produces a geometry-info proxy from a native handle by passing it to the converter overload
	/// that takes an owner tag.
	/// </summary>
	internal unsafe static void MarshalGeometryInfoToManaged(NativeHandleAsn* nativeObj, ref IFCGeometryInfoProxy managedObj)
	{
		// The tag carries no data and is not read here; its type only decides which
		// MarshalGeometryInfoFromNative overload the call binds to.
		_api_proxytype_tag_owner tag = default(_api_proxytype_tag_owner);

		MarshalGeometryInfoFromNative(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// Builds a list of handle collections from a native nested container through the array-tag
	/// converter. The ref parameter lets the converter replace or fill the caller's list.
	/// </summary>
	internal unsafe static void MarshalNestedHandleListToManaged(auf* nativeObj, [In][Out] ref IList<ICollection<IFCAnyHandleProxy>> managedObj)
	{
		_api_proxytype_tag_arr tag = default(_api_proxytype_tag_arr);
		MarshalNestedHandleListFromNative(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// The U1 attribute marshals the result as a single byte. The second parameter is never read.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNullPointer(NativeRecord05* x, void* unused)
	{
		// The handle counts as null only when its first 8 bytes, read as a pointer-sized slot, are
		// zero. No other fields are checked.
		return *(long*)x == 0;
	}

	/// <summary>
	/// Enum conversions like this one reinterpret the native value as a 4-byte int and cast it.
	/// This only works while both enums use the same numbers. No range check is done, so an unknown
	/// native value passes through as an undefined proxy value.
	/// </summary>
	internal unsafe static void MarshalExtrusionAxesToManaged(IFCDirectionsToTry.Enum* nativeObj, ref IFCExtrusionAxesProxy managedObj)
	{
		managedObj = (IFCExtrusionAxesProxy)(*(int*)nativeObj);
	}

	/// <summary>
	/// Mirror of MarshalExtrusionAxesToManaged: the proxy's int value is written straight into the
	/// native enum slot, and convParam is not used.
	/// </summary>
	internal unsafe static void MarshalExtrusionAxesToNative([In][Out] ref IFCExtrusionAxesProxy managedObj, IFCDirectionsToTry.Enum* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	/// <summary>
	/// Forwards to ExtrusionDataToNative, which fills the native pointer slot. This wrapper keeps
	/// the shared (ref managed, native, convParam) signature.
	/// </summary>
	internal unsafe static void MarshalExtrusionDataToNative([In][Out] ref IFCExtrusionDataProxy managedObj, IFCExtrusionData** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		ExtrusionDataToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Uses the same owner-tag pattern as MarshalGeometryInfoToManaged, applied to a level-info
	/// record.
	/// </summary>
	internal unsafe static void MarshalLevelInfoToManaged(NativeRecord12* nativeObj, ref IFCLevelInfoProxy managedObj)
	{
		_api_proxytype_tag_owner tag = default(_api_proxytype_tag_owner);

		MarshalLevelInfoFromNative(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// Direct int reinterpretation, like the other enum conversions. The two enums must keep
	/// matching numeric values.
	/// </summary>
	internal unsafe static void MarshalWallDataLocationToManaged(IFCConnectedWallDataLocation.Enum* nativeObj, ref IFCConnectedWallDataLocationProxy managedObj)
	{
		managedObj = (IFCConnectedWallDataLocationProxy)(*(int*)nativeObj);
	}

	/// <summary>
	/// Copies the IFC version value across by its int representation, with no validation.
	/// </summary>
	internal unsafe static void MarshalIfcVersionToManaged(IFCVersion.Enum* nativeObj, ref IFCVersionProxy managedObj)
	{
		managedObj = (IFCVersionProxy)(*(int*)nativeObj);
	}

	/// <summary>
	/// A null native pointer gives a null proxy instead of a wrapper around null. Otherwise a new
	/// IFCFileProxy wraps the pointer, and the second constructor argument is false, the same as
	/// for the level-info, exporter and importer wrappers.
	/// </summary>
	internal unsafe static void MarshalIfcFileToManaged(IFCFileOwner* nativeObj, ref IFCFileProxy managedObj)
	{
		if (nativeObj != null)
		{
			managedObj = new IFCFileProxy(nativeObj, false);
		}
		else
		{
			managedObj = null;
		}
	}

	/// <summary>
	/// Delegates to IfcFileOwnerToNative, which writes into the double-pointer slot.
	/// </summary>
	internal unsafe static void MarshalIfcFileToNative([In][Out] ref IFCFileProxy managedObj, IFCFileOwner** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		IfcFileOwnerToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Fills a string-to-string dictionary from a native map through the map-tag converter
	/// overload.
	/// </summary>
	internal unsafe static void MarshalStringMapToManaged(NativeLayout.auh* nativeObj, [In][Out] ref IDictionary<string, string> managedObj)
	{
		_api_proxytype_tag_map tag = default(_api_proxytype_tag_map);
		MarshalStringMapFromNative(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// Converts a native container into a list of element-id-to-handle dictionaries; the array tag
	/// selects the converter.
	/// </summary>
	internal unsafe static void MarshalElementHandleMapListToManaged(aui* nativeObj, [In][Out] ref IList<IDictionary<ElementIdProxy, IFCAnyHandleProxy>> managedObj)
	{
		_api_proxytype_tag_arr tag = default(_api_proxytype_tag_arr);
		MarshalElementHandleMapListFromNative(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// Same null-to-null rule as MarshalIfcFileToManaged, but this version takes a raw IFCLevelInfo
	/// pointer instead of a record.
	/// </summary>
	internal unsafe static void MarshalLevelInfoPointerToManaged(IFCLevelInfo* nativeObj, ref IFCLevelInfoProxy managedObj)
	{
		if (nativeObj != null)
		{
			managedObj = new IFCLevelInfoProxy(nativeObj, false);
		}
		else
		{
			managedObj = null;
		}
	}

	/// <summary>
	/// Map-tag conversion that keys level-info proxies by element id.
	/// </summary>
	internal unsafe static void MarshalLevelInfoMapToManaged(NativeLayout.auj* nativeObj, [In][Out] ref IDictionary<ElementIdProxy, IFCLevelInfoProxy> managedObj)
	{
		_api_proxytype_tag_map tag = default(_api_proxytype_tag_map);
		MarshalLevelInfoMapFromNative(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// Despite the "Array" in its name, this overload handles a single FaceProxy and forwards it to
	/// FaceToNative. The list version is MarshalFaceListToNative.
	/// </summary>
	internal unsafe static void MarshalFaceArrayToNative([In][Out] ref FaceProxy managedObj, GFace** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		FaceToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// The native color is a single uint slot, and ColorToNative fills it.
	/// </summary>
	internal unsafe static void MarshalColorToNative([In][Out] ref ColorProxy managedObj, uint* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		ColorToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Map-tag conversion producing string keys mapped to lists of handles.
	/// </summary>
	internal unsafe static void MarshalStringHandleListMapToManaged(NativeLayout.auk* nativeObj, [In][Out] ref IDictionary<string, IList<IFCAnyHandleProxy>> managedObj)
	{
		_api_proxytype_tag_map tag = default(_api_proxytype_tag_map);
		MarshalStringHandleListMapFromNative(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// Moves ownership: the pointer is read from o, then o's slot is cleared, then the pointer is
	/// stored in h. After the call only h holds it, so the value cannot be freed twice through both
	/// holders. It returns h so calls can chain.
	/// </summary>
	internal unsafe static NativeRecord50* MoveDoubleParameterValue(NativeRecord50* h, NativeHandleAye* o, void* unused)
	{
		DoubleParameterValue* ptr = (DoubleParameterValue*)(*(long*)o);
		*(long*)o = 0L;
		*(long*)h = (long)ptr;
		return h;
	}

	/// <summary>
	/// Same three steps as MoveDoubleParameterValue, applied to a special parameter value. The
	/// clear must happen before the store to leave o empty.
	/// </summary>
	internal unsafe static NativeRecord50* MoveSpecialParameterValue(NativeRecord50* h, NativeRecord78* o, void* unused)
	{
		SpecialParameterValue* ptr = (SpecialParameterValue*)(*(long*)o);
		*(long*)o = 0L;
		*(long*)h = (long)ptr;
		return h;
	}

	/// <summary>
	/// Forwards directly to NativeToManagedDocument; no null check happens at this level.
	/// </summary>
	internal unsafe static void MarshalDocumentToManaged(ADocument* nativeObj, [In][Out] ref DocumentProxy managedObj)
	{
		NativeToManagedDocument(nativeObj, ref managedObj);
	}

	/// <summary>
	/// A null exporter pointer gives null; otherwise the pointer is wrapped with the constructor
	/// flag set to false.
	/// </summary>
	internal unsafe static void MarshalExporterToManaged(ExporterIFC* nativeObj, ref ExporterIFCProxy managedObj)
	{
		if (nativeObj != null)
		{
			managedObj = new ExporterIFCProxy(nativeObj, false);
		}
		else
		{
			managedObj = null;
		}
	}

	/// <summary>
	/// Forwards directly to NativeToManagedDBView.
	/// </summary>
	internal unsafe static void MarshalViewToManaged(DBView* nativeObj, ref ViewProxy managedObj)
	{
		NativeToManagedDBView(nativeObj, ref managedObj);
	}

	/// <summary>
	/// The Guid goes by ref to ManagedToNativeGuid, which writes the native GUIDvalue.
	/// </summary>
	internal unsafe static void MarshalGuidToNative([In][Out] ref Guid managedObj, GUIDvalue* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		ManagedToNativeGuid(ref managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Delegates to ManagedToNativeExternalServiceId with the conversion parameter.
	/// </summary>
	internal unsafe static void MarshalExternalServiceIdToNative([In][Out] ref ExternalServiceIdProxy managedObj, ExternalServiceId* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		ManagedToNativeExternalServiceId(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Reverse direction of MarshalViewToManaged: the converter writes the native view into the
	/// double-pointer slot.
	/// </summary>
	internal unsafe static void MarshalViewToNative([In][Out] ref ViewProxy managedObj, DBView** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		ManagedDBViewToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Same first-8-bytes zero test as IsNullPointer, here for aggregate-iterator handles. The
	/// second argument is ignored.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNullPointerAux(NativeHandleAux* x, void* unused)
	{
		return *(long*)x == 0;
	}

	/// <summary>
	/// Same zero test for aggregate handles, as read by GetAggregatePointer.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNullPointerAuy(NativeHandleAuy* x, void* unused)
	{
		return *(long*)x == 0;
	}

	/// <summary>
	/// Forwards the GUID key to ManagedToNativeIFCGuidKey.
	/// </summary>
	internal unsafe static void MarshalGuidKeyToNative([In][Out] ref IFCGuidKeyProxy managedObj, IFCGuidKey** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		ManagedToNativeIFCGuidKey(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Array-tag conversion from a native element-id container to a managed list.
	/// </summary>
	internal unsafe static void MarshalElementIdListToManaged(ProxyAqa* nativeObj, [In][Out] ref IList<ElementIdProxy> managedObj)
	{
		_api_proxytype_tag_arr tag = default(_api_proxytype_tag_arr);
		MarshalElementIdListFromNative(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// Reverse of MarshalElementIdListToManaged. ConvertElementIdListToNative also takes convParam
	/// and the tag.
	/// </summary>
	internal unsafe static void MarshalElementIdListToNative([In][Out] ref IList<ElementIdProxy> managedObj, ProxyAqa* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		_api_proxytype_tag_arr tag = default(_api_proxytype_tag_arr);
		ConvertElementIdListToNative(ref managedObj, nativeObj, convParam, tag);
	}

	/// <summary>
	/// Builds a dictionary keyed by GUID key proxies, with element ids as values.
	/// </summary>
	internal unsafe static void MarshalGuidKeyMapToManaged(NativeLayout.ave* nativeObj, [In][Out] ref IDictionary<IFCGuidKeyProxy, ElementIdProxy> managedObj)
	{
		_api_proxytype_tag_map tag = default(_api_proxytype_tag_map);
		MarshalGuidKeyMapFromNative(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// Zero test for the record that GetSdaiVariantPointer reads as an SDAIVariant pointer.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNullPointerAvf(NativeRecord67* x, void* unused)
	{
		return *(long*)x == 0;
	}

	/// <summary>
	/// The managed IFC data value becomes a native SDAIVariant through the double-pointer slot.
	/// </summary>
	internal unsafe static void MarshalIfcDataToNative([In][Out] ref IFCDataProxy managedObj, SDAIVariant** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		ManagedToNativeSDAIVariant(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Primitive-type enum copied by its int value, with no validation.
	/// </summary>
	internal unsafe static void MarshalPrimitiveTypeToManaged(IFCDataPrimitiveType.Enum* nativeObj, ref IFCDataPrimitiveTypeProxy managedObj)
	{
		managedObj = (IFCDataPrimitiveTypeProxy)(*(int*)nativeObj);
	}

	/// <summary>
	/// Writes the proxy's int value into the native enum; convParam is unused.
	/// </summary>
	internal unsafe static void MarshalPrimitiveTypeToNative([In][Out] ref IFCDataPrimitiveTypeProxy managedObj, IFCDataPrimitiveType.Enum* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	/// <summary>
	/// Owner-tag conversion of the same record type that IsNullPointerAvf tests.
	/// </summary>
	internal unsafe static void MarshalIfcDataToManaged(NativeRecord67* nativeObj, ref IFCDataProxy managedObj)
	{
		_api_proxytype_tag_owner tag = default(_api_proxytype_tag_owner);

		// The owner tag selects MarshalDataFromNative's owner overload, not the raw SDAIVariant
		// path used by MarshalSdaiVariantToManaged.
		MarshalDataFromNative(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// Writes the logical proxy's int value into the native enum slot.
	/// </summary>
	internal unsafe static void MarshalLogicalToNative([In][Out] ref IFCLogicalProxy managedObj, IFCLogical.Enum* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	/// <summary>
	/// Forwards to ManagedToNativeIFCAggregate.
	/// </summary>
	internal unsafe static void MarshalAggregateToNative([In][Out] ref IFCAggregateProxy managedObj, IFCAggregate** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		ManagedToNativeIFCAggregate(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Array-tag conversion of a string list into the fixed native handle type.
	/// MarshalStringListToManaged reads back from the same type.
	/// </summary>
	internal unsafe static void MarshalStringListToNative([In][Out] ref IList<string> managedObj, FixedHandle8A* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		_api_proxytype_tag_arr tag = default(_api_proxytype_tag_arr);
		ConvertStringListToNative(ref managedObj, nativeObj, convParam, tag);
	}

	internal unsafe static void MarshalStringListToManaged(FixedHandle8A* nativeObj, [In][Out] ref IList<string> managedObj)
	{
		_api_proxytype_tag_arr tag = default(_api_proxytype_tag_arr);
		MarshalStringListFromNative(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// Copies the native logical by its int representation into the proxy enum.
	/// </summary>
	internal unsafe static void MarshalLogicalToManaged(IFCLogical.Enum* nativeObj, ref IFCLogicalProxy managedObj)
	{
		managedObj = (IFCLogicalProxy)(*(int*)nativeObj);
	}

	/// <summary>
	/// Uses the owner-tag overload for aggregate handles. MarshalAggregatePointerToManaged handles
	/// a raw IFCAggregate pointer instead.
	/// </summary>
	internal unsafe static void MarshalAggregateToManaged(NativeHandleAuy* nativeObj, ref IFCAggregateProxy managedObj)
	{
		_api_proxytype_tag_owner tag = default(_api_proxytype_tag_owner);

		MarshalAggregateFromNative(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// Works on a raw SDAIVariant pointer, unlike MarshalIfcDataToManaged, which starts from the
	/// handle record.
	/// </summary>
	internal unsafe static void MarshalSdaiVariantToManaged(SDAIVariant* nativeObj, ref IFCDataProxy managedObj)
	{
		NativeToManagedIFCData(nativeObj, ref managedObj);
	}

	internal unsafe static void MarshalAggregatePointerToManaged(IFCAggregate* nativeObj, ref IFCAggregateProxy managedObj)
	{
		NativeToManagedIFCAggregate(nativeObj, ref managedObj);
	}

	/// <summary>
	/// Produces an iterator proxy from the handle that GetAggregateIteratorPointer reads.
	/// </summary>
	internal unsafe static void MarshalAggregateIteratorToManaged(NativeHandleAux* nativeObj, ref IFCAggregateIteratorProxy managedObj)
	{
		_api_proxytype_tag_owner tag = default(_api_proxytype_tag_owner);

		MarshalAggregateIteratorFromNative(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// Binds to the list overload of MarshalDoubleToNative because of the array tag. The
	/// single-value overload further down takes an implicit tag instead.
	/// </summary>
	internal unsafe static void MarshalDoubleListToNative([In][Out] ref IList<double> managedObj, CopyHandle* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		_api_proxytype_tag_arr tag = default(_api_proxytype_tag_arr);
		MarshalDoubleToNative(ref managedObj, nativeObj, convParam, tag);
	}

	/// <summary>
	/// Array-tag conversion of an int list into its native container.
	/// </summary>
	internal unsafe static void MarshalIntListToNative([In][Out] ref IList<int> managedObj, PointerAgq* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		_api_proxytype_tag_arr tag = default(_api_proxytype_tag_arr);
		MarshalIntToNative(ref managedObj, nativeObj, convParam, tag);
	}

	/// <summary>
	/// Array-tag conversion of a bool list.
	/// </summary>
	internal unsafe static void MarshalBoolListToNative([In][Out] ref IList<bool> managedObj, avh* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		_api_proxytype_tag_arr tag = default(_api_proxytype_tag_arr);
		MarshalBoolToNative(ref managedObj, nativeObj, convParam, tag);
	}

	/// <summary>
	/// The set tag selects ConvertHandleSetToNative. This helper and the four after it share the
	/// same structure and differ only in element type.
	/// </summary>
	internal unsafe static void MarshalHandleSetToNative([In][Out] ref ISet<IFCAnyHandleProxy> managedObj, crs_impl.atl* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		_api_proxytype_tag_set tag = default(_api_proxytype_tag_set);
		ConvertHandleSetToNative(ref managedObj, nativeObj, convParam, tag);
	}

	internal unsafe static void MarshalStringSetToNative([In][Out] ref ISet<string> managedObj, crs_impl.avi* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		_api_proxytype_tag_set tag = default(_api_proxytype_tag_set);
		ConvertStringSetToNative(ref managedObj, nativeObj, convParam, tag);
	}

	internal unsafe static void MarshalDoubleSetToNative([In][Out] ref ISet<double> managedObj, crs_impl.avj* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		_api_proxytype_tag_set tag = default(_api_proxytype_tag_set);
		ConvertDoubleSetToNative(ref managedObj, nativeObj, convParam, tag);
	}

	internal unsafe static void MarshalIntSetToNative([In][Out] ref ISet<int> managedObj, crs_impl.avk* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		_api_proxytype_tag_set tag = default(_api_proxytype_tag_set);
		ConvertIntSetToNative(ref managedObj, nativeObj, convParam, tag);
	}

	internal unsafe static void MarshalBoolSetToNative([In][Out] ref ISet<bool> managedObj, crs_impl.avl* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		_api_proxytype_tag_set tag = default(_api_proxytype_tag_set);
		ConvertBoolSetToNative(ref managedObj, nativeObj, convParam, tag);
	}

	/// <summary>
	/// File-format enum copied by its int value across the two enum types.
	/// </summary>
	internal unsafe static void MarshalFileFormatToManaged(ExportType.Enum* nativeObj, ref IFCFileFormatProxy managedObj)
	{
		managedObj = (IFCFileFormatProxy)(*(int*)nativeObj);
	}

	/// <summary>
	/// The reverse int copy; convParam is unused.
	/// </summary>
	internal unsafe static void MarshalFileFormatToNative([In][Out] ref IFCFileFormatProxy managedObj, ExportType.Enum* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	/// <summary>
	/// Forwards the model options to ManagedToNativeIFCFileModelOptions.
	/// </summary>
	internal unsafe static void MarshalFileModelOptionsToNative([In][Out] ref IFCFileModelOptionsProxy managedObj, IFCFileModelOptions** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		ManagedToNativeIFCFileModelOptions(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Owner-tag path for a file held in a record. MarshalIfcFileToManaged instead wraps a raw
	/// IFCFileOwner pointer.
	/// </summary>
	internal unsafe static void MarshalIfcFileFromPointer(NativeRecord05* nativeObj, ref IFCFileProxy managedObj)
	{
		_api_proxytype_tag_owner tag = default(_api_proxytype_tag_owner);

		MarshalFileOwnerFromNative(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// Forwards the write options to their converter.
	/// </summary>
	internal unsafe static void MarshalFileWriteOptionsToNative([In][Out] ref IFCFileWriteOptionsProxy managedObj, IFCFileWriteOptions** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		ManagedToNativeIFCFileWriteOptions(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Forwards the read options to their converter.
	/// </summary>
	internal unsafe static void MarshalFileReadOptionsToNative([In][Out] ref IFCFileReadOptionsProxy managedObj, IFCFileReadOptions** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		ManagedToNativeIFCFileReadOptions(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// A null importer pointer gives null; otherwise it is wrapped with the flag set to false, as
	/// for the exporter.
	/// </summary>
	internal unsafe static void MarshalImporterToManaged(ImporterIFC* nativeObj, ref ImporterIFCProxy managedObj)
	{
		if (nativeObj != null)
		{
			managedObj = new ImporterIFCProxy(nativeObj, false);
		}
		else
		{
			managedObj = null;
		}
	}

	/// <summary>
	/// Delegates to ManagedToNativeImporterIFC, which fills the slot.
	/// </summary>
	internal unsafe static void MarshalImporterToNative([In][Out] ref ImporterIFCProxy managedObj, ImporterIFC** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		ManagedToNativeImporterIFC(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Extrusion-basis enum copied by its int value.
	/// </summary>
	internal unsafe static void MarshalExtrusionBasisToManaged(IFCExtrusionBasis.Enum* nativeObj, ref IFCExtrusionBasisProxy managedObj)
	{
		managedObj = (IFCExtrusionBasisProxy)(*(int*)nativeObj);
	}

	/// <summary>
	/// Writes the proxy's int value back into the native enum slot.
	/// </summary>
	internal unsafe static void MarshalExtrusionBasisToNative([In][Out] ref IFCExtrusionBasisProxy managedObj, IFCExtrusionBasis.Enum* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	/// <summary>
	/// The calculator options become a native CanExportExtrusionInfo through
	/// MarshalCanExportExtrusionInfoToNative.
	/// </summary>
	internal unsafe static void MarshalExtrusionCalculatorOptionsToNative([In][Out] ref IFCExtrusionCalculatorOptionsProxy managedObj, CanExportExtrusionInfo** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		MarshalCanExportExtrusionInfoToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// The array tag binds this call to the list overload of MarshalFaceArrayToNative rather than
	/// the single-face overload defined above.
	/// </summary>
	internal unsafe static void MarshalFaceListToNative([In][Out] ref IList<FaceProxy> managedObj, atr* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		_api_proxytype_tag_arr tag = default(_api_proxytype_tag_arr);
		MarshalFaceArrayToNative(ref managedObj, nativeObj, convParam, tag);
	}

	/// <summary>
	/// Map-tag conversion of a handle-to-element-id dictionary into its native map.
	/// </summary>
	internal unsafe static void MarshalHandleMapToNative([In][Out] ref IDictionary<IFCAnyHandleProxy, ElementIdProxy> managedObj, NativeLayout.awb* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		_api_proxytype_tag_map tag = default(_api_proxytype_tag_map);
		ConvertHandleMapToNative(ref managedObj, nativeObj, convParam, tag);
	}

	/// <summary>
	/// Map-tag conversion producing string keys mapped to element ids.
	/// </summary>
	internal unsafe static void MarshalStringElementIdMapToManaged(NativeLayout.awc* nativeObj, [In][Out] ref IDictionary<string, ElementIdProxy> managedObj)
	{
		_api_proxytype_tag_map tag = default(_api_proxytype_tag_map);
		MarshalStringElementIdMapFromNative(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// Identity helper: it returns its argument unchanged. ReturnValPointer and the Return*Pointer
	/// helpers below do the same for their own types.
	/// </summary>
	internal unsafe static NativeLayouts.AlignedBuffer* ReturnArgPointer(NativeLayouts.AlignedBuffer* _Arg)
	{
		return _Arg;
	}

	internal unsafe static NativeLayouts.buz* ReturnValPointer(NativeLayouts.buz* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// The allocator argument _Al is never read. The node pointer is reinterpreted as the value
	/// type and passed to its destroy routine; the node memory itself is not freed here.
	/// </summary>
	internal unsafe static void DestroyCgiNode(NativeLayout.cgi* _Al, NativeLayouts.cgj* _Ptr)
	{
		DestroyCvnValue((NativeLayouts.cvn*)_Ptr);
	}

	internal unsafe static void DestroyCfxNode(NativeLayout.cfw* _Al, NativeLayouts.cfx* _Ptr)
	{
		DestroyCvrValue((NativeLayouts.cvr*)_Ptr);
	}

	internal unsafe static void DestroyCdgNode(NativeLayout.cdf* _Al, NativeLayouts.cdg* _Ptr)
	{
		// The same node address is passed twice, cast to two different types. The other
		// two-argument destroy helpers below follow this pattern.
		DestroyDbfValue((NativeLayouts.dbf*)_Ptr, (dbg*)_Ptr);
	}

	internal unsafe static void DestroyCddNode(NativeLayout.cdc* _Al, NativeLayouts.cdd* _Ptr)
	{
		DestroyDbhValue((NativeLayouts.dbh*)_Ptr, (dbi*)_Ptr);
	}

	internal unsafe static void DestroyCdaNode(NativeLayout.ccz* _Al, NativeLayouts.cda* _Ptr)
	{
		DestroyCwqValue((NativeLayouts.cwq*)_Ptr);
	}

	internal unsafe static void DestroyCcxNode(NativeLayout.ccw* _Al, NativeLayouts.ccx* _Ptr)
	{
		DestroyCwtValue((NativeLayouts.cwt*)_Ptr);
	}

	internal unsafe static void DestroyCcuNode(NativeLayout.cct* _Al, NativeLayouts.ccu* _Ptr)
	{
		DestroyDboValue((NativeLayouts.dbo*)_Ptr, (dbp*)_Ptr);
	}

	internal unsafe static void DestroyBtfNode(NativeLayout.cck* _Al, NativeLayouts.btf* _Ptr)
	{
		DestroyBvyValue((NativeLayouts.bvy*)_Ptr, (byk*)_Ptr);
	}

	/// <summary>
	/// This is identical to ReturnBvyPointer: both return the pointer unchanged.
	/// </summary>
	internal unsafe static NativeLayouts.bvy* ReturnBvyPointerAlt(NativeLayouts.bvy* _Val)
	{
		return _Val;
	}

	internal unsafe static NativeLayouts.bvy* ReturnBvyPointer(NativeLayouts.bvy* _Val)
	{
		return _Val;
	}

	internal unsafe static void DestroyBthNode(NativeLayout.cci* _Al, NativeLayouts.bth* _Ptr)
	{
		DestroyBwaValue((NativeLayouts.bwa*)_Ptr, (bym*)_Ptr);
	}

	internal unsafe static NativeLayouts.bwa* ReturnBwaPointer(NativeLayouts.bwa* _Val)
	{
		return _Val;
	}

	internal unsafe static NativeLayouts.bwa* ReturnBwaPointerAlt(NativeLayouts.bwa* _Val)
	{
		return _Val;
	}

	internal unsafe static void DestroyBtkNode(NativeLayout.ccd* _Al, NativeLayouts.btk* _Ptr)
	{
		DestroyBypValue((NativeLayouts.byp*)_Ptr, (byr*)_Ptr);
	}

	internal unsafe static NativeLayouts.byp* ReturnBypPointer(NativeLayouts.byp* _Val)
	{
		return _Val;
	}

	internal unsafe static void DestroyBtmNode(NativeLayout.ccb* _Al, NativeLayouts.btm* _Ptr)
	{
		DestroyBwcValue((NativeLayouts.bwc*)_Ptr, (byt*)_Ptr);
	}

	internal unsafe static NativeLayouts.bwc* ReturnBwcPointer(NativeLayouts.bwc* _Val)
	{
		return _Val;
	}

	internal unsafe static NativeLayouts.bwc* ReturnBwcPointerAlt(NativeLayouts.bwc* _Val)
	{
		return _Val;
	}

	internal unsafe static void DestroyBtoNode(NativeLayout.cbz* _Al, NativeLayouts.bto* _Ptr)
	{
		DestroyBweValue((NativeLayouts.bwe*)_Ptr, (byv*)_Ptr);
	}

	internal unsafe static NativeLayouts.bwe* ReturnBwePointer(NativeLayouts.bwe* _Val)
	{
		return _Val;
	}

	internal unsafe static NativeLayouts.bwe* ReturnBwePointerAlt(NativeLayouts.bwe* _Val)
	{
		return _Val;
	}

	internal unsafe static void DestroyCbiNode(NativeLayout.cbh* _Al, NativeLayouts.cbi* _Ptr)
	{
		DestroyDccValue((NativeLayouts.dcc*)_Ptr, (dcd*)_Ptr);
	}

	internal unsafe static void DestroyCbfNode(NativeLayout.cbe* _Al, NativeLayouts.cbf* _Ptr)
	{
		// Uses a single-argument destroy routine, like DestroyBuhNode, rather than the two-cast
		// form.
		DestroyBlock16Bytes15Value((NativeLayouts.Block16Bytes15*)_Ptr);
	}

	internal unsafe static void DestroyCatNode(NativeLayout.cas* _Al, NativeLayouts.cat* _Ptr)
	{
		DestroyCzcValue((NativeLayouts.czc*)_Ptr, (czd*)_Ptr);
	}

	internal unsafe static void DestroyBuhNode(NativeLayout.caq* _Al, NativeLayouts.buh* _Ptr)
	{
		DestroyBlock16Bytes11Value((NativeLayouts.Block16Bytes11*)_Ptr);
	}

	internal unsafe static NativeLayouts.bwg* ReturnBwgPointer(NativeLayouts.bwg* _Val)
	{
		return _Val;
	}

	internal unsafe static void DestroyBsvNode(NativeLayout.caf* _Al, NativeLayouts.bsv* _Ptr)
	{
		DestroyBzvValue((NativeLayouts.bzv*)_Ptr, (bzx*)_Ptr);
	}

	internal unsafe static NativeLayouts.bzv* ReturnBzvPointer(NativeLayouts.bzv* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Only the node pointer is written, into the first 8 bytes of h; list is ignored. The same h
	/// is returned.
	/// </summary>
	internal unsafe static NativeLayouts.Block8Bytes27* InitializeNodePair(NativeLayouts.Block8Bytes27* h, NativeLayouts.Block40Bytes90* node, NativeLayouts.bzv* list)
	{
		*(long*)h = (long)node;
		return h;
	}

	/// <summary>
	/// Always passes an element size of 16 and a null hint to qex. The allocator argument is
	/// unused. The Allocate*Nodes helpers further down differ only by forwarding a caller hint.
	/// </summary>
	internal unsafe static NativeLayouts.bsv* AllocateBsvArray(NativeLayout.caf* _Al, ulong _Count)
	{
		return (NativeLayouts.bsv*)qex(_Count, 16uL, (void*)0L);
	}

	internal unsafe static NativeLayouts.buh* AllocateBuhArray(NativeLayout.caq* _Al, ulong _Count)
	{
		return (NativeLayouts.buh*)qex(_Count, 16uL, (void*)0L);
	}

	internal unsafe static NativeLayouts.bto* AllocateBtoArray(NativeLayout.cbz* _Al, ulong _Count)
	{
		return (NativeLayouts.bto*)qex(_Count, 16uL, (void*)0L);
	}

	internal unsafe static NativeLayouts.btm* AllocateBtmArray(NativeLayout.ccb* _Al, ulong _Count)
	{
		return (NativeLayouts.btm*)qex(_Count, 16uL, (void*)0L);
	}

	internal unsafe static NativeLayouts.btk* AllocateBtkArray(NativeLayout.ccd* _Al, ulong _Count)
	{
		return (NativeLayouts.btk*)qex(_Count, 16uL, (void*)0L);
	}

	internal unsafe static NativeLayouts.bth* AllocateBthArray(NativeLayout.cci* _Al, ulong _Count)
	{
		return (NativeLayouts.bth*)qex(_Count, 16uL, (void*)0L);
	}

	internal unsafe static NativeLayouts.btf* AllocateBtfArray(NativeLayout.cck* _Al, ulong _Count)
	{
		return (NativeLayouts.btf*)qex(_Count, 16uL, (void*)0L);
	}

	/// <summary>
	/// Reads the first 8 bytes of the record as an SDAIVariant address, without a null check.
	/// IsNullPointerAvf tests the same slot.
	/// </summary>
	internal unsafe static SDAIVariant* GetSdaiVariantPointer(NativeRecord67* h)
	{
		return (SDAIVariant*)(*(long*)h);
	}

	/// <summary>
	/// Reads the aggregate pointer from the handle's first slot without changing it.
	/// </summary>
	internal unsafe static IFCAggregate* GetAggregatePointer(NativeHandleAuy* h)
	{
		return (IFCAggregate*)(*(long*)h);
	}

	/// <summary>
	/// Reads the iterator pointer from the handle's first slot; ownership stays with the handle.
	/// </summary>
	internal unsafe static IFCAggregateIterator* GetAggregateIteratorPointer(NativeHandleAux* h)
	{
		return (IFCAggregateIterator*)(*(long*)h);
	}

	/// <summary>
	/// Takes ownership out of the handle: the pointer is saved first, then the slot is zeroed, and
	/// the saved value is returned. If the order were reversed, the result would always be null.
	/// </summary>
	internal unsafe static SpecialParameterValue* TakeSpecialParameterValue(NativeRecord78* h)
	{
		long num = *(long*)h;
		*(long*)h = 0L;
		return (SpecialParameterValue*)num;
	}

	/// <summary>
	/// Overwrites the slot with p without releasing any previous value, so callers must empty it
	/// first, for example with TakeSpecialParameterValue.
	/// </summary>
	internal unsafe static NativeRecord78* StoreSpecialParameterValue(NativeRecord78* h, SpecialParameterValue* p)
	{
		*(long*)h = (long)p;
		return h;
	}

	/// <summary>
	/// Same take-and-clear pattern as TakeSpecialParameterValue, for double parameter values.
	/// </summary>
	internal unsafe static DoubleParameterValue* TakeDoubleParameterValue(NativeHandleAye* h)
	{
		long num = *(long*)h;
		*(long*)h = 0L;
		return (DoubleParameterValue*)num;
	}

	/// <summary>
	/// Stores p in the handle's slot and returns the handle; any prior pointer is simply
	/// overwritten.
	/// </summary>
	internal unsafe static NativeHandleAye* StoreDoubleParameterValue(NativeHandleAye* h, DoubleParameterValue* p)
	{
		*(long*)h = (long)p;
		return h;
	}

	/// <summary>
	/// Same shape as InitializeNodePair: the node pointer goes into the first slot and the list
	/// argument is ignored.
	/// </summary>
	internal unsafe static NativeLayouts.con* InitializeConNode(NativeLayouts.con* h, NativeLayouts.Block40Bytes90* _Pnode, NativeLayouts.bzv* _Plist)
	{
		*(long*)h = (long)_Pnode;
		return h;
	}

	/// <summary>
	/// Reads the stair-or-ramp pointer from the record's first slot.
	/// </summary>
	internal unsafe static IFCLegacyStairOrRamp* GetLegacyStairOrRampPointer(NativeRecord11* h)
	{
		return (IFCLegacyStairOrRamp*)(*(long*)h);
	}

	/// <summary>
	/// Reads the geometry-info pointer from the handle's first slot. MarshalGeometryInfoToManaged
	/// converts this same handle type.
	/// </summary>
	internal unsafe static IFCAPIGeometryInfo* GetGeometryInfoPointer(NativeHandleAsn* h)
	{
		return (IFCAPIGeometryInfo*)(*(long*)h);
	}

	/// <summary>
	/// Pure reinterpretation: the same address is returned under another type, and no data is read.
	/// The CastTo helpers below work the same way.
	/// </summary>
	internal unsafe static NativeLayouts.coo* CastToCooPointer(NativeLayouts.Block16Bytes18* h)
	{
		return (NativeLayouts.coo*)h;
	}

	internal unsafe static NativeLayouts.coq* CastToCoqPointer(NativeLayouts.Block16Bytes20* h)
	{
		return (NativeLayouts.coq*)h;
	}

	internal unsafe static NativeLayouts.cos* CastToCosPointer(NativeLayouts.Block16Bytes13* h)
	{
		return (NativeLayouts.cos*)h;
	}

	internal unsafe static NativeLayouts.cou* CastToCouPointer(NativeLayouts.Block16Bytes17* h)
	{
		return (NativeLayouts.cou*)h;
	}

	internal unsafe static NativeLayouts.bwg* CastToBwgPointer(NativeLayouts.Block16Bytes11* h)
	{
		return (NativeLayouts.bwg*)h;
	}

	internal unsafe static NativeLayouts.buz* CastToBuzPointer(NativeLayouts.Block16Bytes19* h)
	{
		return (NativeLayouts.buz*)h;
	}

	/// <summary>
	/// Returns only n; h is ignored.
	/// </summary>
	internal unsafe static NativeLayouts.bvb* ReturnSecondPointer(NativeLayouts.Block16Bytes19* h, NativeLayouts.bvb* n)
	{
		return n;
	}

	/// <summary>
	/// Allocates _Count nodes of 40 bytes each. Counts above 461168601842738790 raise a length
	/// error, because that count times 40 is 18446744073709551600, the largest multiple of 40 that
	/// fits in a 64-bit unsigned value.
	/// </summary>
	internal unsafe static NativeLayouts.Block40Bytes97* AllocateNodeArray(NativeLayouts.bva* h, ulong _Count)
	{
		if (_Count > 461168601842738790uL)
		{
			// Execution is expected not to continue past this call. If it did, the multiplication
			// below could wrap around.
			ThrowLengthError();
		}
		void* ptr;
		// Example: _Count 100 gives 4000 bytes, which goes to @new; _Count 103 gives 4120 bytes,
		// which goes to AllocateLargeBlock.
		ulong num = _Count * 40;
		// Requests of 4096 bytes or more use the large-block path. The caller must free each block
		// through the matching path.
		if (num >= 4096)
		{
			ptr = AllocateLargeBlock(num);
		}
		else if (num != 0L)
		{
			ptr = @new(num);
		}
		else
		{
			// A zero count returns null without allocating, so callers must handle a null array
			// when the count is empty.
			ptr = null;
		}
		return (NativeLayouts.Block40Bytes97*)ptr;
	}

	/// <summary>
	/// Copies the pointer stored in source into h, then decrements the reference counter found 16
	/// bytes before that address. The source slot is left unchanged.
	/// </summary>
	[SpecialName]
	internal unsafe static MemoryStore* MoveAssignPointer(MemoryStore* h, MemoryStore* source)
	{
		long num = *(long*)source;
		*(long*)h = num;
		DecrementRefCount((OdRefCounter*)(num - 16));
		return h;
	}

	/// <summary>
	/// Same steps as MoveAssignPointer for a FlushStore slot.
	/// </summary>
	[SpecialName]
	internal unsafe static FlushStore* MoveAssignPointerBiz(FlushStore* h, FlushStore* source)
	{
		long num = *(long*)source;
		*(long*)h = num;
		DecrementRefCount((OdRefCounter*)(num - 16));
		return h;
	}

	/// <summary>
	/// Same steps as MoveAssignPointer for a ChunkStore slot.
	/// </summary>
	[SpecialName]
	internal unsafe static ChunkStore* MoveAssignPointerAnh(ChunkStore* h, ChunkStore* source)
	{
		long num = *(long*)source;
		*(long*)h = num;
		DecrementRefCount((OdRefCounter*)(num - 16));
		return h;
	}

	internal unsafe static NativeLayouts.bzv* CastToBzvPointer(NativeLayouts.Block16Bytes12* h)
	{
		return (NativeLayouts.bzv*)h;
	}

	internal unsafe static NativeLayouts.cih* CastToCihPointer(NativeLayouts.Block16Bytes12* h)
	{
		return (NativeLayouts.cih*)h;
	}

	/// <summary>
	/// Reads the node pointer from the first slot of h. CastToCprPointerPointer below returns the
	/// address of that slot instead.
	/// </summary>
	internal unsafe static NativeLayouts.cpr* GetCpqNode(NativeLayout.cpq* h)
	{
		return (NativeLayouts.cpr*)(*(long*)h);
	}

	/// <summary>
	/// Like AllocateBtfArray, but it forwards the caller's hint to qex instead of passing null. The
	/// other Allocate*Nodes helpers follow this pattern.
	/// </summary>
	internal unsafe static NativeLayouts.btf* AllocateBtfNodes(NativeLayout.cck* h, ulong nObjects, void* hint)
	{
		return (NativeLayouts.btf*)qex(nObjects, 16uL, hint);
	}

	internal unsafe static NativeLayouts.coo* CastToCooFromCpy(NativeLayouts.cpy* h)
	{
		return (NativeLayouts.coo*)h;
	}

	internal unsafe static NativeLayouts.bth* AllocateBthNodes(NativeLayout.cci* h, ulong nObjects, void* hint)
	{
		return (NativeLayouts.bth*)qex(nObjects, 16uL, hint);
	}

	internal unsafe static NativeLayouts.coq* CastToCoqFromCpz(NativeLayouts.cpz* h)
	{
		return (NativeLayouts.coq*)h;
	}

	internal unsafe static NativeLayouts.btk* AllocateBtkNodes(NativeLayout.ccd* h, ulong nObjects, void* hint)
	{
		return (NativeLayouts.btk*)qex(nObjects, 16uL, hint);
	}

	internal unsafe static NativeLayouts.btm* AllocateBtmNodes(NativeLayout.ccb* h, ulong nObjects, void* hint)
	{
		return (NativeLayouts.btm*)qex(nObjects, 16uL, hint);
	}

	internal unsafe static NativeLayouts.cos* CastToCosFromCqa(NativeLayouts.cqa* h)
	{
		return (NativeLayouts.cos*)h;
	}

	internal unsafe static NativeLayouts.bto* AllocateBtoNodes(NativeLayout.cbz* h, ulong nObjects, void* hint)
	{
		return (NativeLayouts.bto*)qex(nObjects, 16uL, hint);
	}

	internal unsafe static NativeLayouts.cou* CastToCouFromCqb(NativeLayouts.cqb* h)
	{
		return (NativeLayouts.cou*)h;
	}

	internal unsafe static NativeLayouts.buh* AllocateBuhNodes(NativeLayout.caq* h, ulong nObjects, void* hint)
	{
		return (NativeLayouts.buh*)qex(nObjects, 16uL, hint);
	}

	/// <summary>
	/// Reads the first slot as an address of Aggr pointers, which MoveAssignPointerAnh also copies.
	/// </summary>
	internal unsafe static OdDAI.Aggr** GetAggrPointer(ChunkStore* h)
	{
		return (OdDAI.Aggr**)(*(long*)h);
	}

	internal unsafe static NativeLayouts.bsv* AllocateBsvNodes(NativeLayout.caf* h, ulong nObjects, void* hint)
	{
		return (NativeLayouts.bsv*)qex(nObjects, 16uL, hint);
	}

	internal unsafe static NativeLayouts.cih* CastToCihFromCqd(NativeLayouts.cqd* h)
	{
		return (NativeLayouts.cih*)h;
	}

	/// <summary>
	/// Returns the slot's address, so writing through the result changes the pointer stored in h.
	/// </summary>
	internal unsafe static NativeLayouts.cpr** CastToCprPointerPointer(NativeLayout.cpq* h)
	{
		return (NativeLayouts.cpr**)h;
	}

	/// <summary>
	/// Reads an attribute pointer from the block's first slot.
	/// </summary>
	internal unsafe static OdDAI.Attribute* GetAttributePointer(NativeBlock09* h)
	{
		return (OdDAI.Attribute*)(*(long*)h);
	}

	/// <summary>
	/// Reads a where-rule pointer from the block's first slot.
	/// </summary>
	internal unsafe static OdDAI.WhereRule* GetWhereRulePointer(NativeBlock37* h)
	{
		return (OdDAI.WhereRule*)(*(long*)h);
	}

	/// <summary>
	/// Returns a pointer to the smaller value, despite the name. Example: *_Left 3 and *_Right 5
	/// returns _Left; 7 and 2 returns _Right; a tie returns _Left.
	/// </summary>
	internal unsafe static uint* MaxUintPointer(uint* _Left, uint* _Right)
	{
		if (*_Right >= *_Left)
		{
			return _Left;
		}
		return _Right;
	}

	internal unsafe static bool* ReturnBoolArgPointer(bool* _Arg)
	{
		return _Arg;
	}

	internal unsafe static int* ReturnIntArgPointer(int* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// This overload accepts a refclass tag and forwards to the three-argument
	/// MarshalDocumentToNative. The tag itself is dropped.
	/// </summary>
	internal unsafe static void MarshalDocumentToNative([In][Out] ref DocumentProxy managedObj, ADocument** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass tag)
	{
		MarshalDocumentToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// This is the single-value overload picked by the implicit tag. It copies one double and
	/// ignores convParam.
	/// </summary>
	internal unsafe static void MarshalDoubleToNative([In][Out] ref double managedObj, double* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_implicit tag)
	{
		*nativeObj = managedObj;
	}

	/// <summary>
	/// Discards the refclass tag and forwards to RangeToNative.
	/// </summary>
	internal unsafe static void MarshalRangeToNative([In][Out] ref IFCRangeProxy managedObj, IFCRange** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass tag)
	{
		RangeToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Copies one double from native to managed.
	/// </summary>
	internal unsafe static void MarshalDoubleToManaged(double* nativeObj, ref double managedObj, _api_proxytype_tag_implicit tag)
	{
		managedObj = *nativeObj;
	}

	/// <summary>
	/// The only converter here that takes ownership of its native pointer. A zero slot gives null;
	/// otherwise the slot is cleared and the pointer is wrapped with the constructor flag set to
	/// true.
	/// </summary>
	internal unsafe static void MarshalTransformSetterToManaged(NativeHandleAsp* nativeObj, ref IFCTransformSetterProxy managedObj, _api_proxytype_tag_owner tag)
	{
		long num = *(long*)nativeObj;
		if (num == 0)
		{
			managedObj = null;
		}
		else
		{
			IFCAPITmpTrfSetter* ptr = (IFCAPITmpTrfSetter*)num;
			*(long*)nativeObj = 0L;
			managedObj = new IFCTransformSetterProxy(ptr, true);
		}
	}
}
