/*
 * Converts values between managed proxy objects and native IFC and database objects, one function
 * per type and direction, with the trailing tag parameter only picking the overload; none of these
 * functions read it. Most ToNative functions pass the proxy, the native slot and the conversion
 * parameter on to a typed converter elsewhere in the class, while enums, ints and bools are
 * written straight through the pointer. Owner-tagged FromNative functions move the pointer out of
 * its holder and clear the slot. This leaves the new proxy as the only holder of the object.
 * Raw-pointer Wrap functions build proxies without taking a reference, and the pass-through,
 * delete and exchange helpers serve the same call sites.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Autodesk.Revit.Proxy.DB.IFC;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.ExternalService;
using NativeLayouts;
using NativeLayout;

internal partial class Module1
{
	/// <summary>
	/// Unmanaged delete binding that takes only the block pointer; the runtime supplies the body.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0);

	/// <summary>
	/// Sized overload of the same binding: p1 is the block size in bytes, which DeallocateBuffer
	/// sets to 40.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* p0, ulong p1);

	/// <summary>
	/// Returns a pointer to the characters held by the AString. MarshalStringFromNative copies them
	/// into a managed string straight away, so the pointer is not kept beyond that call.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern char* GetAStringChars(AString* p0);

	/// <summary>
	/// The proxy is passed on by value, so the converter can fill the native slot but cannot
	/// replace the caller's proxy reference even though it arrives by ref here.
	/// </summary>
	internal unsafe static void MarshalExporterIFCToNative(ref ExporterIFCProxy managedObj, ExporterIFC** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		MarshalExporterIfcToNative(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalIFCExtrusionCreationDataToNative(ref IFCExtrusionCreationDataProxy managedObj, IFCExportBodyParams** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		ExtrusionCreationDataToNative(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalTransformToNative(ref TransformProxy managedObj, NativeTransform** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		TransformToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Plain int copy from native memory; nativeObj must point to a readable int.
	/// </summary>
	internal unsafe static void MarshalIntFromNative(int* nativeObj, ref int managedObj, _api_proxytype_tag_implicit __unnamed002)
	{
		managedObj = *nativeObj;
	}

	internal unsafe static void MarshalBoolToNative(ref bool managedObj, bool* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_implicit __unnamed003)
	{
		*nativeObj = managedObj;
	}

	/// <summary>
	/// Takes ownership out of an owner holder. If the holder's pointer is p (non-zero), the holder
	/// slot is set to null and the new proxy wraps p. A second call on the same holder then finds
	/// zero and yields null.
	/// </summary>
	internal unsafe static void MarshalIFCProductWrapperFromNative(NativeHandleAso *nativeObj, ref IFCProductWrapperProxy managedObj, _api_proxytype_tag_owner __unnamed002)
	{
		// The holder's first pointer-sized field is the owned wrapper pointer.
		IFCAPIProductWrapper* ptr = *(IFCAPIProductWrapper**)nativeObj;
		// An empty holder maps to a null proxy, and the holder is left as it was.
		if ((long)ptr == 0L)
		{
			managedObj = null;
			return;
		}
		// Clearing the slot after copying the pointer stops the holder from still referring to the
		// object once the proxy owns it.
		IFCAPIProductWrapper* arg = ptr;
		*(IFCAPIProductWrapper**)nativeObj = null;
		// addRef is true here, unlike the raw-pointer Wrap functions below, which pass false.
		managedObj = new IFCProductWrapperProxy(arg, addRef: true);
	}

	internal unsafe static void MarshalIFCProductWrapperToNative(ref IFCProductWrapperProxy managedObj, IFCAPIProductWrapper** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		ProductWrapperToNative(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalIFCAnyHandleFromNative(IFCAnyHandle* nativeObj, ref IFCAnyHandleProxy managedObj, _api_proxytype_tag_refclass __unnamed002)
	{
		IfcAnyHandleToManaged(nativeObj, ref managedObj);
	}

	internal unsafe static void MarshalIFCAnyHandleToNative(ref IFCAnyHandleProxy managedObj, IFCAnyHandle** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		IfcAnyHandleToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Converts the export body parameters in place through the shared converter; any null handling
	/// happens there.
	/// </summary>
	internal unsafe static void MarshalIFCExtrusionCreationDataFromNative(IFCExportBodyParams* nativeObj, ref IFCExtrusionCreationDataProxy managedObj, _api_proxytype_tag_refclass __unnamed002)
	{
		ExtrusionCreationDataToManaged(nativeObj, ref managedObj);
	}

	internal unsafe static void MarshalIFCLevelInfoToNative(ref IFCLevelInfoProxy managedObj, IFCLevelInfo** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		LevelInfoToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// The native ElementId value is copied into a new proxy, so later changes to the native memory
	/// do not reach it.
	/// </summary>
	internal unsafe static void MarshalElementIdFromNative(ElementId* nativeObj, ref ElementIdProxy managedObj, _api_proxytype_tag_elementid __unnamed002)
	{
		managedObj = new ElementIdProxy(*nativeObj);
	}

	/// <summary>
	/// Plain bool copy, read through the bool pointer.
	/// </summary>
	internal unsafe static void MarshalBoolFromNative(bool* nativeObj, ref bool managedObj, _api_proxytype_tag_implicit __unnamed002)
	{
		managedObj = *(bool*)nativeObj;
	}

	/// <summary>
	/// Converts the face and then locks the proxy against changes. The null check covers a
	/// converter that leaves managedObj null, for example when the native face is absent.
	/// </summary>
	internal unsafe static void MarshalFaceFromNative(GFace* nativeObj, ref FaceProxy managedObj, _api_proxytype_tag_refclass __unnamed002)
	{
		FaceToManaged(nativeObj, ref managedObj);
		if (managedObj != null)
		{
			managedObj.SetReadOnlyInternal(value: true);
		}
	}

	/// <summary>
	/// Plane holder check: the first 8 bytes are read as a long. Zero means an empty holder and
	/// gives a null proxy; otherwise PlaneToManaged does the whole conversion. Unlike the
	/// pointer-moving owner functions, this one does not clear the holder itself.
	/// </summary>
	internal unsafe static void MarshalPlaneFromNative(NativeRecord56 *nativeObj, ref PlaneProxy managedObj, _api_proxytype_tag_owner __unnamed002)
	{
		if (*(long*)nativeObj == 0L)
		{
			managedObj = null;
		}
		else
		{
			PlaneToManaged(nativeObj, ref managedObj);
		}
	}

	/// <summary>
	/// Same empty-holder test as the plane case: a zero first 8 bytes gives null; otherwise
	/// CurveLoopToManaged converts.
	/// </summary>
	internal unsafe static void MarshalCurveLoopFromNative(NativeHandleAqp *nativeObj, ref CurveLoopProxy managedObj, _api_proxytype_tag_owner __unnamed002)
	{
		if (*(long*)nativeObj == 0L)
		{
			managedObj = null;
		}
		else
		{
			CurveLoopToManaged(nativeObj, ref managedObj);
		}
	}

	/// <summary>
	/// Calls the overload that takes the element proxy by value, not this by-ref form; that
	/// overload is selected by the argument types.
	/// </summary>
	internal unsafe static void MarshalElementToNative(ref ElementProxy managedObj, Element** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		MarshalElementToNative(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalRoofBaseToNative(ref RoofBaseProxy managedObj, RoofBase** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		RoofBaseToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Owner holder for roof components: take the pointer, clear the slot, and wrap with addRef
	/// true. A zero slot gives null and leaves the slot alone.
	/// </summary>
	internal unsafe static void MarshalRoofComponentsFromNative(NativeRecord64 *nativeObj, ref RoofComponentsProxy managedObj, _api_proxytype_tag_owner __unnamed002)
	{
		RoofComponents* ptr = *(RoofComponents**)nativeObj;
		if ((long)ptr == 0L)
		{
			managedObj = null;
			return;
		}
		RoofComponents* arg = ptr;
		*(RoofComponents**)nativeObj = null;
		managedObj = new RoofComponentsProxy(arg, addRef: true);
	}

	internal unsafe static void MarshalHostObjectToNative(ref HostObjectProxy managedObj, HostObj** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		HostObjectToNative(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalFamilyToNative(ref FamilyProxy managedObj, Family** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		// Passes on to the by-value FamilyProxy overload, chosen by the argument list.
		MarshalFamilyToNative(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalWallToNative(ref WallProxy managedObj, VWall** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		WallToNative(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalFamilyInstanceToNative(ref FamilyInstanceProxy managedObj, FamilyInstance** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		MarshalFamilyInstanceToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// new string(char*) copies characters up to the first null char, so the managed string stays
	/// valid whatever later happens to the native AString.
	/// </summary>
	internal unsafe static void MarshalStringFromNative(AString *nativeObj, ref string managedObj, _api_proxytype_tag_astring __unnamed002)
	{
		managedObj = new string(GetAStringChars(nativeObj));
	}

	/// <summary>
	/// Enums cross as their int value: a proxy value whose underlying int is 3 writes 3 into the
	/// native enum slot. No range check is made.
	/// </summary>
	internal unsafe static void MarshalProjectLevelGUIDTypeToNative(ref IFCProjectLevelGUIDTypeProxy managedObj, IFCProjectLevelGUIDType.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum __unnamed003)
	{
		int num = (int)managedObj;
		*(int*)nativeObj = num;
	}

	/// <summary>
	/// Plain int copy into native memory.
	/// </summary>
	internal unsafe static void MarshalIntToNative(ref int managedObj, int* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_implicit __unnamed003)
	{
		*nativeObj = managedObj;
	}

	/// <summary>
	/// Same take-and-clear ownership move as the other owner holders, but the stair or ramp proxy
	/// is built with its single-argument constructor, so no addRef flag is passed.
	/// </summary>
	internal unsafe static void MarshalLegacyStairOrRampFromNative(NativeRecord11 *nativeObj, ref IFCLegacyStairOrRampProxy managedObj, _api_proxytype_tag_owner __unnamed002)
	{
		IFCLegacyStairOrRamp* ptr = *(IFCLegacyStairOrRamp**)nativeObj;
		if ((long)ptr == 0L)
		{
			managedObj = null;
			return;
		}
		IFCLegacyStairOrRamp* h = ptr;
		*(IFCLegacyStairOrRamp**)nativeObj = null;
		managedObj = new IFCLegacyStairOrRampProxy(h);
	}

	internal unsafe static void MarshalCurveLoopToNative(ref CurveLoopProxy managedObj, CurveLoop** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		MarshalCurveLoopToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// XYZ proxies arrive by value, not by ref, and are filled into a native XYZ value slot instead
	/// of a pointer-to-pointer.
	/// </summary>
	internal unsafe static void MarshalXYZToNative(XYZProxy managedObj, XYZUtils.XYZ* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_xyz __unnamed003)
	{
		XYZToNative(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalGeometryInfoToNative(ref IFCGeometryInfoProxy managedObj, IFCAPIGeometryInfo** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		GeometryInfoToNative(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalGeometryObjectToNative(ref GeometryObjectProxy managedObj, GNode** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		GeometryObjectToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// The family symbol is converted by the shared converter, which alone decides what a null
	/// native pointer becomes.
	/// </summary>
	internal unsafe static void MarshalFamilySymbolFromNative(FamilySymbol *nativeObj, ref FamilySymbolProxy managedObj, _api_proxytype_tag_refclass __unnamed002)
	{
		FamilySymbolToManaged(nativeObj, ref managedObj);
	}

	internal unsafe static void MarshalFamilySymbolToNative(ref FamilySymbolProxy managedObj, FamilySymbol** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		MarshalFamilySymbolToNative(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalSolidToNative(ref SolidProxy managedObj, Geometry** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		MarshalSolidToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Curve holder: a zero first 8 bytes gives a null proxy; otherwise CurveToManaged converts
	/// from the unique handle.
	/// </summary>
	internal unsafe static void MarshalCurveFromNative(UniqueHandle *nativeObj, ref CurveProxy managedObj, _api_proxytype_tag_owner __unnamed002)
	{
		if (*(long*)nativeObj == 0L)
		{
			managedObj = null;
		}
		else
		{
			CurveToManaged(nativeObj, ref managedObj);
		}
	}

	/// <summary>
	/// Like the face case, the geometry element proxy is made read-only after conversion when one
	/// was produced.
	/// </summary>
	internal unsafe static void MarshalGeometryElementFromNative(NativeGeometryElement *nativeObj, ref GeometryElementProxy managedObj, _api_proxytype_tag_refclass __unnamed002)
	{
		GeometryElementToManaged(nativeObj, ref managedObj);
		if (managedObj != null)
		{
			managedObj.SetReadOnlyInternal(value: true);
		}
	}

	internal unsafe static void MarshalCurveToNative(ref CurveProxy managedObj, GCurve** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		MarshalCurveToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// ElementId proxies are passed by value into a native ElementId value slot.
	/// </summary>
	internal unsafe static void MarshalElementIdToNative(ElementIdProxy managedObj, ElementId* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_elementid __unnamed003)
	{
		ElementIdToNative(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalGeometryElementToNative(ref GeometryElementProxy managedObj, NativeGeometryElement** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		GeometryElementToNative(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalTransformSetterToNative(ref IFCTransformSetterProxy managedObj, IFCAPITmpTrfSetter** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		TransformSetterToNative(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalPlaneToNative(ref PlaneProxy managedObj, Plane** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		PlaneToNative(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalSpatialElementToNative(ref SpatialElementProxy managedObj, RoomElem** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		RoomElementToNative(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalSpatialElementBoundaryOptionsToNative(ref SpatialElementBoundaryOptionsProxy managedObj, SpatialElementBoundaryOptions** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		SpatialElementBoundaryOptionsToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Writes the location enum's int value; for example, a value whose underlying int is 1 stores
	/// 1.
	/// </summary>
	internal unsafe static void MarshalConnectedWallDataLocationToNative(ref IFCConnectedWallDataLocationProxy managedObj, IFCConnectedWallDataLocation.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum __unnamed003)
	{
		int num = (int)managedObj;
		*(int*)nativeObj = num;
	}

	internal unsafe static void MarshalCurveElementToNative(ref CurveElementProxy managedObj, CurveElem** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		MarshalCurveElementToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// The string goes by value to StringToNative, which fills the caller-provided AString.
	/// </summary>
	internal unsafe static void MarshalStringToNative(string managedObj, AString *nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_astring __unnamed003)
	{
		StringToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Owner holder for geometry info: take the pointer, clear the slot, and wrap it with the
	/// proxy's single-argument constructor.
	/// </summary>
	internal unsafe static void MarshalGeometryInfoFromNative(NativeHandleAsn *nativeObj, ref IFCGeometryInfoProxy managedObj, _api_proxytype_tag_owner __unnamed002)
	{
		IFCAPIGeometryInfo* ptr = *(IFCAPIGeometryInfo**)nativeObj;
		if ((long)ptr == 0L)
		{
			managedObj = null;
			return;
		}
		IFCAPIGeometryInfo* arg = ptr;
		*(IFCAPIGeometryInfo**)nativeObj = null;
		managedObj = new IFCGeometryInfoProxy(arg);
	}

	/// <summary>
	/// The native int is cast to the proxy enum unchecked, so an int with no named member still
	/// becomes a proxy value and does not throw.
	/// </summary>
	internal unsafe static void MarshalExtrusionAxesFromNative(IFCDirectionsToTry.Enum* nativeObj, ref IFCExtrusionAxesProxy managedObj, _api_proxytype_tag_enum __unnamed002)
	{
		managedObj = (IFCExtrusionAxesProxy)(*(int*)nativeObj);
	}

	internal unsafe static void MarshalExtrusionAxesToNative(ref IFCExtrusionAxesProxy managedObj, IFCDirectionsToTry.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum __unnamed003)
	{
		int num = (int)managedObj;
		*(int*)nativeObj = num;
	}

	internal unsafe static void MarshalExtrusionDataToNative(ref IFCExtrusionDataProxy managedObj, IFCExtrusionData** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		ExtrusionDataToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Owner holder for level info: take the pointer, clear the slot, and wrap with addRef true.
	/// Compare WrapLevelInfoFromNative, which wraps a raw pointer with addRef false.
	/// </summary>
	internal unsafe static void MarshalLevelInfoFromNative(NativeRecord12 *nativeObj, ref IFCLevelInfoProxy managedObj, _api_proxytype_tag_owner __unnamed002)
	{
		IFCLevelInfo* ptr = *(IFCLevelInfo**)nativeObj;
		if ((long)ptr == 0L)
		{
			managedObj = null;
			return;
		}
		IFCLevelInfo* arg = ptr;
		*(IFCLevelInfo**)nativeObj = null;
		managedObj = new IFCLevelInfoProxy(arg, addRef: true);
	}

	internal unsafe static void MarshalConnectedWallDataLocationFromNative(IFCConnectedWallDataLocation.Enum* nativeObj, ref IFCConnectedWallDataLocationProxy managedObj, _api_proxytype_tag_enum __unnamed002)
	{
		managedObj = (IFCConnectedWallDataLocationProxy)(*(int*)nativeObj);
	}

	/// <summary>
	/// Unchecked int cast of the native version enum.
	/// </summary>
	internal unsafe static void MarshalVersionFromNative(IFCVersion.Enum* nativeObj, ref IFCVersionProxy managedObj, _api_proxytype_tag_enum __unnamed002)
	{
		managedObj = (IFCVersionProxy)(*(int*)nativeObj);
	}

	/// <summary>
	/// Raw file-owner pointer: the proxy is built with addRef false and nothing is cleared.
	/// MarshalFileOwnerFromNative is the owner-holder route to the same proxy type with addRef
	/// true.
	/// </summary>
	internal unsafe static void MarshalFileFromNative(IFCFileOwner *nativeObj, ref IFCFileProxy managedObj, _api_proxytype_tag_refclass __unnamed002)
	{
		if (nativeObj == null)
		{
			managedObj = null;
			return;
		}
		IFCFileOwner* arg = nativeObj;
		managedObj = new IFCFileProxy(arg, addRef: false);
	}

	internal unsafe static void MarshalFileToNative(ref IFCFileProxy managedObj, IFCFileOwner** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		IfcFileOwnerToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Wraps a borrowed level-info pointer without taking a reference; a null pointer yields a null
	/// proxy.
	/// </summary>
	internal unsafe static void WrapLevelInfoFromNative(IFCLevelInfo* nativeObj, ref IFCLevelInfoProxy managedObj, _api_proxytype_tag_refclass __unnamed002)
	{
		if (nativeObj == null)
		{
			managedObj = null;
			return;
		}
		IFCLevelInfo* arg = nativeObj;
		managedObj = new IFCLevelInfoProxy(arg, addRef: false);
	}

	internal unsafe static void MarshalFaceToNative(ref FaceProxy managedObj, GFace** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		FaceToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// The colour proxy goes by value into a native uint slot through ColorToNative.
	/// </summary>
	internal unsafe static void MarshalColorToNative(ColorProxy managedObj, uint* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_acolor __unnamed003)
	{
		ColorToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Returns its argument unchanged; the call adds no conversion or copy.
	/// </summary>
	internal unsafe static double* PassThroughDoublePointer(double* _Arg)
	{
		return _Arg;
	}

	internal unsafe static Err* PassThroughErrPointer(Err* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The document proxy comes from the shared converter, which decides the null case.
	/// </summary>
	internal unsafe static void MarshalDocumentFromNative(ADocument *nativeObj, ref DocumentProxy managedObj, _api_proxytype_tag_refclass __unnamed002)
	{
		DocumentToManaged(nativeObj, ref managedObj);
	}

	/// <summary>
	/// Borrowed exporter pointer: null gives null, otherwise a proxy built with addRef false.
	/// </summary>
	internal unsafe static void WrapExporterIFCFromNative(ExporterIFC *nativeObj, ref ExporterIFCProxy managedObj, _api_proxytype_tag_refclass __unnamed002)
	{
		if (nativeObj == null)
		{
			managedObj = null;
			return;
		}
		ExporterIFC* arg = nativeObj;
		managedObj = new ExporterIFCProxy(arg, addRef: false);
	}

	internal unsafe static void MarshalViewFromNative(DBView *nativeObj, ref ViewProxy managedObj, _api_proxytype_tag_refclass __unnamed002)
	{
		ViewToManaged(nativeObj, ref managedObj);
	}

	/// <summary>
	/// The Guid is passed on by reference, so the converter reads the caller's value without
	/// copying the struct.
	/// </summary>
	internal unsafe static void MarshalGuidToNative(ref Guid managedObj, GUIDvalue *nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_guidvalue __unnamed003)
	{
		GuidToNative(ref managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalExternalServiceIdToNative(ref ExternalServiceIdProxy managedObj, ExternalServiceId *nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_guid __unnamed003)
	{
		ExternalServiceIdToNative(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalViewToNative(ref ViewProxy managedObj, DBView** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		ManagedDBViewToNative(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalGuidKeyToNative(ref IFCGuidKeyProxy managedObj, IFCGuidKey** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		ManagedToNativeIFCGuidKey(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// The IFC data proxy is turned into a native variant through the shared converter; the native
	/// slot is a pointer-to-pointer.
	/// </summary>
	internal unsafe static void MarshalDataToNative(ref IFCDataProxy managedObj, SDAIVariant **nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		ManagedToNativeSDAIVariant(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalDataPrimitiveTypeFromNative(IFCDataPrimitiveType.Enum* nativeObj, ref IFCDataPrimitiveTypeProxy managedObj, _api_proxytype_tag_enum __unnamed002)
	{
		managedObj = (IFCDataPrimitiveTypeProxy)(*(int*)nativeObj);
	}

	internal unsafe static void MarshalDataPrimitiveTypeToNative(ref IFCDataPrimitiveTypeProxy managedObj, IFCDataPrimitiveType.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum __unnamed003)
	{
		int num = (int)managedObj;
		*(int*)nativeObj = num;
	}

	/// <summary>
	/// Owner holder for a native variant: take the pointer, clear the slot, and wrap with the
	/// single-argument constructor. A zero slot gives null.
	/// </summary>
	internal unsafe static void MarshalDataFromNative(NativeRecord67 *nativeObj, ref IFCDataProxy managedObj, _api_proxytype_tag_owner __unnamed002)
	{
		SDAIVariant* ptr = *(SDAIVariant**)nativeObj;
		if ((long)ptr == 0L)
		{
			managedObj = null;
			return;
		}
		SDAIVariant* arg = ptr;
		*(SDAIVariant**)nativeObj = null;
		managedObj = new IFCDataProxy(arg);
	}

	/// <summary>
	/// The logical value crosses as its int, written without validation.
	/// </summary>
	internal unsafe static void MarshalLogicalToNative(ref IFCLogicalProxy managedObj, IFCLogical.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum __unnamed003)
	{
		int num = (int)managedObj;
		*(int*)nativeObj = num;
	}

	internal unsafe static void MarshalAggregateToNative(ref IFCAggregateProxy managedObj, IFCAggregate** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		ManagedToNativeIFCAggregate(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalLogicalFromNative(IFCLogical.Enum* nativeObj, ref IFCLogicalProxy managedObj, _api_proxytype_tag_enum __unnamed002)
	{
		managedObj = (IFCLogicalProxy)(*(int*)nativeObj);
	}

	/// <summary>
	/// Owner holder for an aggregate: take-and-clear as elsewhere, so one aggregate pointer ends up
	/// in exactly one proxy per holder.
	/// </summary>
	internal unsafe static void MarshalAggregateFromNative(NativeHandleAuy *nativeObj, ref IFCAggregateProxy managedObj, _api_proxytype_tag_owner __unnamed002)
	{
		IFCAggregate* ptr = *(IFCAggregate**)nativeObj;
		if ((long)ptr == 0L)
		{
			managedObj = null;
			return;
		}
		IFCAggregate* arg = ptr;
		*(IFCAggregate**)nativeObj = null;
		managedObj = new IFCAggregateProxy(arg);
	}

	/// <summary>
	/// Raw variant pointer, converted by NativeToManagedIFCData without any ownership move in this
	/// function.
	/// </summary>
	internal unsafe static void WrapDataFromNative(SDAIVariant *nativeObj, ref IFCDataProxy managedObj, _api_proxytype_tag_refclass __unnamed002)
	{
		NativeToManagedIFCData(nativeObj, ref managedObj);
	}

	internal unsafe static void WrapAggregateFromNative(IFCAggregate *nativeObj, ref IFCAggregateProxy managedObj, _api_proxytype_tag_refclass __unnamed002)
	{
		NativeToManagedIFCAggregate(nativeObj, ref managedObj);
	}

	/// <summary>
	/// Owner holder for an aggregate iterator: move the pointer into the proxy and null the slot.
	/// </summary>
	internal unsafe static void MarshalAggregateIteratorFromNative(NativeHandleAux *nativeObj, ref IFCAggregateIteratorProxy managedObj, _api_proxytype_tag_owner __unnamed002)
	{
		IFCAggregateIterator* ptr = *(IFCAggregateIterator**)nativeObj;
		if ((long)ptr == 0L)
		{
			managedObj = null;
			return;
		}
		IFCAggregateIterator* arg = ptr;
		*(IFCAggregateIterator**)nativeObj = null;
		managedObj = new IFCAggregateIteratorProxy(arg);
	}

	/// <summary>
	/// Unchecked int cast of the native export-type enum into the file-format proxy enum.
	/// </summary>
	internal unsafe static void MarshalFileFormatFromNative(ExportType.Enum* nativeObj, ref IFCFileFormatProxy managedObj, _api_proxytype_tag_enum __unnamed002)
	{
		managedObj = (IFCFileFormatProxy)(*(int*)nativeObj);
	}

	internal unsafe static void MarshalFileFormatToNative(ref IFCFileFormatProxy managedObj, ExportType.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum __unnamed003)
	{
		int num = (int)managedObj;
		*(int*)nativeObj = num;
	}

	internal unsafe static void MarshalFileModelOptionsToNative(ref IFCFileModelOptionsProxy managedObj, IFCFileModelOptions** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		ManagedToNativeIFCFileModelOptions(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Owner holder for a file owner: take the pointer, clear the slot, and wrap with addRef true.
	/// </summary>
	internal unsafe static void MarshalFileOwnerFromNative(NativeRecord05 *nativeObj, ref IFCFileProxy managedObj, _api_proxytype_tag_owner __unnamed002)
	{
		IFCFileOwner* ptr = *(IFCFileOwner**)nativeObj;
		if ((long)ptr == 0L)
		{
			managedObj = null;
			return;
		}
		IFCFileOwner* arg = ptr;
		*(IFCFileOwner**)nativeObj = null;
		managedObj = new IFCFileProxy(arg, addRef: true);
	}

	internal unsafe static void MarshalFileWriteOptionsToNative(ref IFCFileWriteOptionsProxy managedObj, IFCFileWriteOptions** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		ManagedToNativeIFCFileWriteOptions(managedObj, nativeObj, convParam);
	}

	internal unsafe static void MarshalFileReadOptionsToNative(ref IFCFileReadOptionsProxy managedObj, IFCFileReadOptions** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		ManagedToNativeIFCFileReadOptions(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Borrowed importer pointer: null gives null, otherwise a proxy built with addRef false.
	/// </summary>
	internal unsafe static void WrapImporterIFCFromNative(ImporterIFC *nativeObj, ref ImporterIFCProxy managedObj, _api_proxytype_tag_refclass __unnamed002)
	{
		if (nativeObj == null)
		{
			managedObj = null;
			return;
		}
		ImporterIFC* arg = nativeObj;
		managedObj = new ImporterIFCProxy(arg, addRef: false);
	}

	internal unsafe static void MarshalImporterIFCToNative(ref ImporterIFCProxy managedObj, ImporterIFC** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		ManagedToNativeImporterIFC(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Unchecked int cast into the extrusion basis proxy enum.
	/// </summary>
	internal unsafe static void MarshalExtrusionBasisFromNative(IFCExtrusionBasis.Enum* nativeObj, ref IFCExtrusionBasisProxy managedObj, _api_proxytype_tag_enum __unnamed002)
	{
		managedObj = (IFCExtrusionBasisProxy)(*(int*)nativeObj);
	}

	/// <summary>
	/// Writes the extrusion basis enum's int value into the native slot.
	/// </summary>
	internal unsafe static void MarshalExtrusionBasisToNative(ref IFCExtrusionBasisProxy managedObj, IFCExtrusionBasis.Enum* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_enum __unnamed003)
	{
		int num = (int)managedObj;
		*(int*)nativeObj = num;
	}

	/// <summary>
	/// The calculator options proxy is passed to the shared converter, which fills the native
	/// extrusion-info slot.
	/// </summary>
	internal unsafe static void MarshalExtrusionCalculatorOptionsToNative(ref IFCExtrusionCalculatorOptionsProxy managedObj, CanExportExtrusionInfo **nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
	{
		MarshalCanExportExtrusionInfoToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Identity pass-through for bool pointers; the pointer is returned as is.
	/// </summary>
	internal unsafe static bool* PassThroughBoolPointer(bool* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ForwardTarget1* PassThroughBtfPointer(ForwardTarget1* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ForwardTarget2* PassThroughBthPointer(ForwardTarget2* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ForwardTarget3* PassThroughBtkPointer(ForwardTarget3* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ForwardTarget4* PassThroughBtmPointer(ForwardTarget4* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ForwardTarget5* PassThroughBtoPointer(ForwardTarget5* _Arg)
	{
		return _Arg;
	}

	internal unsafe static Opaque16Struct22* PassThroughBdzPointer(Opaque16Struct22* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Identity pass-through for the allocator pointer used by DeallocateBuffer callers.
	/// </summary>
	internal unsafe static BufferAllocator* PassThroughBvaPointer(BufferAllocator* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Frees one block through the sized delete binding with a fixed size of 40 bytes. The pointer
	/// must come from a matching allocation of that size.
	/// </summary>
	internal unsafe static void DeallocateBuffer(BufferAllocator* _Al, Block40Bytes97* _Ptr)
	{
		ulong num = 40UL;
		void* value = _Ptr;
		delete(value, num);
	}

	internal unsafe static ForwardTarget6* PassThroughBsvPointer(ForwardTarget6* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns h unchanged.
	/// </summary>
	internal unsafe static EmptyCopyable* PassThroughHdPointer(EmptyCopyable* h)
	{
		return h;
	}

	/// <summary>
	/// Swaps in a new pointer and returns the old one. If *_Val holds A and *_New_val holds B,
	/// afterwards *_Val holds B, the function returns A, and *_New_val still holds B. This is a
	/// plain read followed by a write, with no interlocking.
	/// </summary>
	internal unsafe static Block88Bytes96 *ExchangePointer(Block88Bytes96 **_Val, Block88Bytes96 **_New_val)
	{
		Block88Bytes96* ptr = *_Val;
		*_Val = *_New_val;
		return ptr;
	}
}
