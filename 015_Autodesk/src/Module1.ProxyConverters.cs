/*
 * Converts between managed proxy objects and the native pointers they wrap, in both directions,
 * and supplies the small native helpers those conversions rely on. Most ToNative methods follow
 * one pattern: a non-null proxy hands over its native pointer through a getNativeObjectAs
 * accessor, while a null proxy is ignored, written out as a zero pointer or rejected, depending on
 * the ManagedProxyToNativeParameter. The handle-based FromNative methods read a 64-bit pointer
 * from the handle, clear the handle and wrap the pointer in a new proxy, so the native object is
 * then referenced by the proxy instead of the handle. The Destroy methods run a destructor and
 * optionally free the block, and the critical-block and Reset helpers work on the first eight
 * bytes of small native structs.
 */
#nullable disable
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.IFC;
using Autodesk.Revit.Proxy.Exceptions;

internal partial class Module1
{
  /// <summary>
  /// Builds the proxy through FaceFromNative and then marks it read-only, so a face handed out this
  /// way cannot be changed through the API object.
  /// </summary>
  internal static unsafe void FaceFromNativeReadOnly(GFace* nativeObj, ref FaceProxy managedObj)
  {
    // This must come first, because the read-only flag can only be set on the proxy that this call
    // produces.
    FaceFromNative(nativeObj, ref managedObj);
    // A null result is passed back as it is, since there is no object to flag.
    if (managedObj != null)
      ((APIObjectProxy) managedObj).SetReadOnlyInternal(true);
  }

  /// <summary>
  /// Writes the native face pointer behind the proxy into *nativeObj. For a null proxy, a null
  /// convParam returns and leaves *nativeObj untouched, AllowNull stores a zero pointer, and any
  /// other option throws ArgumentNullExceptionProxy.
  /// </summary>
  internal static unsafe void FaceToNative(FaceProxy managedObj, GFace** nativeObj, ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      // With no conversion parameter there is neither an option to consult nor an argument name to
      // report, so the caller's slot keeps whatever it held.
      if (convParam == null)
        return;
      // AllowNull maps a null proxy to a null native pointer; the slot is cleared explicitly so
      // the callee does not see a stale value.
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      // The exception carries a FunctionIdProxy naming the converter and its position, plus the
      // argument name and the parameter's string form for the message.
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIGFaceProxyTypeConverter.h", 96, "APIGFaceProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsConstGFace();
  }

  /// <summary>
  /// Same two steps as FaceFromNativeReadOnly for general geometry objects: convert first, then
  /// flag a non-null result as read-only.
  /// </summary>
  internal static unsafe void GeometryObjectFromNativeReadOnly(GNode* nativeObj, ref GeometryObjectProxy managedObj)
  {
    GeometryObjectFromNative(nativeObj, ref managedObj);
    if (managedObj != null)
      ((APIObjectProxy) managedObj).SetReadOnlyInternal(true);
  }

  /// <summary>
  /// Null handling matches FaceToNative; a non-null proxy supplies its node pointer through
  /// getNativeObjectAsConstGNode.
  /// </summary>
  internal static unsafe void GeometryObjectToNative(GeometryObjectProxy managedObj, GNode** nativeObj, ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam == null)
        return;
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIGNodeProxyTypeConverter.h", 96, "APIGNodeProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsConstGNode();
  }

  /// <summary>
  /// Read-only variant for geometry elements: the proxy from GeometryElementFromNative is flagged
  /// only when one was produced.
  /// </summary>
  internal static unsafe void GeometryElementFromNativeReadOnly(NativeGeometryElement* nativeObj, ref GeometryElementProxy managedObj)
  {
    GeometryElementFromNative(nativeObj, ref managedObj);
    if (managedObj != null)
      ((APIObjectProxy) managedObj).SetReadOnlyInternal(true);
  }

  /// <summary>
  /// Same null rules as the other pointer converters; the native pointer comes from
  /// getNativeObjectAsConstGRep.
  /// </summary>
  internal static unsafe void GeometryElementToNative(GeometryElementProxy managedObj, NativeGeometryElement** nativeObj, ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam == null)
        return;
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIGRepProxyTypeConverter.h", 96, "APIGRepProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsConstGRep();
  }

  /// <summary>
  /// Runs the product-wrapper destructor and, when bit 0 of A_0 is set, also frees the 80-byte
  /// block. For A_0 = 1 the object is destroyed and released; for A_0 = 0 only the destructor runs
  /// and the memory stays with whoever allocated it. The same address is returned in both cases.
  /// </summary>
  internal static unsafe void* DestroyIfcProductWrapper(IFCAPIProductWrapper* h, uint A_0)
  {
    IfcProductWrapperDestructor(h);
    // Only the low bit is tested: A_0 = 3 frees just as 1 does, while A_0 = 2 does not.
    if (((int) A_0 & 1) != 0)
      delete((void*) h, 80UL);
    return (void*) h;
  }

  /// <summary>
  /// Takes a subcomponent-info pointer out of a handle slot. A zero slot yields a null proxy;
  /// otherwise the slot is zeroed before the proxy is built, so the handle no longer refers to the
  /// object.
  /// </summary>
  internal static unsafe void SubcomponentInfoFromNative(NativeHandleAsi* nativeObj, ref HostObjectSubcomponentInfoProxy managedObj)
  {
    // The handle's first eight bytes hold the raw native pointer.
    long h = *(long*) nativeObj;
    if (h == 0L)
      managedObj = (HostObjectSubcomponentInfoProxy) null;
    else
    {
      HostObjectSubcomponentInfo* hostObjectSubcomponentInfoPtr = (HostObjectSubcomponentInfo*) h;
      *(long*) nativeObj = 0L;
      // The slot was cleared just above, so the object is now referenced through this proxy, built
      // with true, rather than through the handle.
      managedObj = new HostObjectSubcomponentInfoProxy(hostObjectSubcomponentInfoPtr, true);
    }
  }

  /// <summary>
  /// Host objects follow the shared null rules; a non-null proxy supplies its pointer through
  /// getNativeObjectAsHostObj.
  /// </summary>
  internal static unsafe void HostObjectToNative(HostObjectProxy managedObj, HostObj** nativeObj, ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam == null)
        return;
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\HostObj\\HostObjDBAPI\\inc\\APIHostObjProxyTypeConverter.h", 76, "APIHostObjProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsHostObj();
  }

  /// <summary>
  /// Delegates to IfcAnyHandleFromNativeCore; no read-only flag is set and no handle is cleared
  /// here.
  /// </summary>
  internal static unsafe void IfcAnyHandleFromNative(IFCAnyHandle* nativeObj, ref IFCAnyHandleProxy managedObj)
  {
    IfcAnyHandleFromNativeCore(nativeObj, ref managedObj);
  }

  /// <summary>
  /// Same null rules; the native handle pointer comes from getNativeObjectAsIFCAnyHandle.
  /// </summary>
  internal static unsafe void IfcAnyHandleToNative(IFCAnyHandleProxy managedObj, IFCAnyHandle** nativeObj, ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam == null)
        return;
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\inc\\APIIFCAnyHandleProxyTypeConverter.h", 80, "APIIFCAnyHandleProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsIFCAnyHandle();
  }

  /// <summary>
  /// Same detach steps as SubcomponentInfoFromNative, except that this proxy constructor takes only
  /// the pointer, with no boolean argument.
  /// </summary>
  internal static unsafe void GeometryInfoFromNative(NativeHandleAsn* nativeObj, ref IFCGeometryInfoProxy managedObj)
  {
    long h = *(long*) nativeObj;
    if (h == 0L)
      managedObj = (IFCGeometryInfoProxy) null;
    else
    {
      IFCAPIGeometryInfo* ifcapiGeometryInfoPtr = (IFCAPIGeometryInfo*) h;
      *(long*) nativeObj = 0L;
      managedObj = new IFCGeometryInfoProxy(ifcapiGeometryInfoPtr);
    }
  }

  /// <summary>
  /// Same null rules; a non-null proxy supplies its geometry-info pointer.
  /// </summary>
  internal static unsafe void GeometryInfoToNative(IFCGeometryInfoProxy managedObj, IFCAPIGeometryInfo** nativeObj, ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam == null)
        return;
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\inc\\APIIFCAPIGeometryInfoProxyTypeConverter.h", 80, "APIIFCAPIGeometryInfoProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsIFCAPIGeometryInfo();
  }

  /// <summary>
  /// Detaches the product-wrapper pointer from the handle and wraps it with true; a zero handle
  /// yields null and leaves the slot as it was.
  /// </summary>
  internal static unsafe void ProductWrapperFromNative(NativeHandleAso* nativeObj, ref IFCProductWrapperProxy managedObj)
  {
    long h = *(long*) nativeObj;
    if (h == 0L)
      managedObj = (IFCProductWrapperProxy) null;
    else
    {
      IFCAPIProductWrapper* ifcapiProductWrapperPtr = (IFCAPIProductWrapper*) h;
      *(long*) nativeObj = 0L;
      managedObj = new IFCProductWrapperProxy(ifcapiProductWrapperPtr, true);
    }
  }

  /// <summary>
  /// Same null rules; the pointer comes from getNativeObjectAsIFCAPIProductWrapper.
  /// </summary>
  internal static unsafe void ProductWrapperToNative(
    IFCProductWrapperProxy managedObj,
    IFCAPIProductWrapper** nativeObj,
    ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam == null)
        return;
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\inc\\APIIFCAPIProductWrapperProxyTypeConverter.h", 72, "APIIFCAPIProductWrapperProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsIFCAPIProductWrapper();
  }

  /// <summary>
  /// Detaches the transform-setter pointer from the handle, zeroing the slot before wrapping it
  /// with true.
  /// </summary>
  internal static unsafe void TransformSetterFromNative(NativeHandleAsp* nativeObj, ref IFCTransformSetterProxy managedObj)
  {
    long h = *(long*) nativeObj;
    if (h == 0L)
      managedObj = (IFCTransformSetterProxy) null;
    else
    {
      IFCAPITmpTrfSetter* ifcapiTmpTrfSetterPtr = (IFCAPITmpTrfSetter*) h;
      *(long*) nativeObj = 0L;
      managedObj = new IFCTransformSetterProxy(ifcapiTmpTrfSetterPtr, true);
    }
  }

  /// <summary>
  /// Same null rules; the pointer comes from getNativeObjectAsIFCAPITmpTrfSetter.
  /// </summary>
  internal static unsafe void TransformSetterToNative(
    IFCTransformSetterProxy managedObj,
    IFCAPITmpTrfSetter** nativeObj,
    ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam == null)
        return;
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\inc\\APIIFCAPITmpTrfSetterProxyTypeConverter.h", 72, "APIIFCAPITmpTrfSetterProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsIFCAPITmpTrfSetter();
  }

  /// <summary>
  /// Delegates the whole conversion to ConnectedWallDataFromNativeCore.
  /// </summary>
  internal static unsafe void ConnectedWallDataFromNative(IFCConnectedWallData* nativeObj, ref IFCConnectedWallDataProxy managedObj)
  {
    ConnectedWallDataFromNativeCore(nativeObj, ref managedObj);
  }

  /// <summary>
  /// Delegates the whole conversion to ExtrusionCreationDataFromNativeCore.
  /// </summary>
  internal static unsafe void ExtrusionCreationDataFromNative(IFCExportBodyParams* nativeObj, ref IFCExtrusionCreationDataProxy managedObj)
  {
    ExtrusionCreationDataFromNativeCore(nativeObj, ref managedObj);
  }

  /// <summary>
  /// Same null rules; the proxy supplies an export-body-params pointer.
  /// </summary>
  internal static unsafe void ExtrusionCreationDataToNative(IFCExtrusionCreationDataProxy managedObj, IFCExportBodyParams** nativeObj, ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam == null)
        return;
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\inc\\APIIFCExportBodyParamsProxyTypeConverter.h", 80, "APIIFCExportBodyParamsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsIFCExportBodyParams();
  }

  /// <summary>
  /// Only ExtrusionDataFromNative runs here; unlike the face and geometry variants, no
  /// SetReadOnlyInternal call follows.
  /// </summary>
  internal static unsafe void ExtrusionDataFromNativeReadOnly(IFCExtrusionData* nativeObj, ref IFCExtrusionDataProxy managedObj)
  {
    ExtrusionDataFromNative(nativeObj, ref managedObj);
  }

  /// <summary>
  /// Same null rules; the pointer comes from getNativeObjectAsIFCExtrusionData.
  /// </summary>
  internal static unsafe void ExtrusionDataToNative(IFCExtrusionDataProxy managedObj, IFCExtrusionData** nativeObj, ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam == null)
        return;
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\inc\\APIIFCExtrusionDataProxyTypeConverter.h", 80, "APIIFCExtrusionDataProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsIFCExtrusionData();
  }

  /// <summary>
  /// Detach pattern with a one-argument proxy constructor, as in GeometryInfoFromNative.
  /// </summary>
  internal static unsafe void LegacyStairOrRampFromNative(NativeRecord11* nativeObj, ref IFCLegacyStairOrRampProxy managedObj)
  {
    long h = *(long*) nativeObj;
    if (h == 0L)
      managedObj = (IFCLegacyStairOrRampProxy) null;
    else
    {
      IFCLegacyStairOrRamp* stairOrRampPtr = (IFCLegacyStairOrRamp*) h;
      *(long*) nativeObj = 0L;
      managedObj = new IFCLegacyStairOrRampProxy(stairOrRampPtr);
    }
  }

  /// <summary>
  /// Handle overload: the pointer is taken out of the record, the record is zeroed, and the proxy
  /// is built with true.
  /// </summary>
  internal static unsafe void LevelInfoFromNative(NativeRecord12* nativeObj, ref IFCLevelInfoProxy managedObj)
  {
    long h = *(long*) nativeObj;
    if (h == 0L)
      managedObj = (IFCLevelInfoProxy) null;
    else
    {
      IFCLevelInfo* ifcLevelInfoPtr = (IFCLevelInfo*) h;
      *(long*) nativeObj = 0L;
      managedObj = new IFCLevelInfoProxy(ifcLevelInfoPtr, true);
    }
  }

  /// <summary>
  /// Raw-pointer overload: there is no handle to clear, the caller's pointer is wrapped directly
  /// with false, and a null pointer gives a null proxy.
  /// </summary>
  internal static unsafe void LevelInfoFromNative(IFCLevelInfo* nativeObj, ref IFCLevelInfoProxy managedObj)
  {
    if (nativeObj == null)
      managedObj = (IFCLevelInfoProxy) null;
    else
      managedObj = new IFCLevelInfoProxy(nativeObj, false);
  }

  /// <summary>
  /// Same null rules; the pointer comes from getNativeObjectAsIFCLevelInfo.
  /// </summary>
  internal static unsafe void LevelInfoToNative(IFCLevelInfoProxy managedObj, IFCLevelInfo** nativeObj, ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam == null)
        return;
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\inc\\APIIFCLevelInfoProxyTypeConverter.h", 72, "APIIFCLevelInfoProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsIFCLevelInfo();
  }

  /// <summary>
  /// Detaches the opening-data pointer, clearing the record before wrapping it with true.
  /// </summary>
  internal static unsafe void OpeningDataFromNative(NativeRecord14* nativeObj, ref IFCOpeningDataProxy managedObj)
  {
    long h = *(long*) nativeObj;
    if (h == 0L)
      managedObj = (IFCOpeningDataProxy) null;
    else
    {
      IFCOpeningData* ifcOpeningDataPtr = (IFCOpeningData*) h;
      *(long*) nativeObj = 0L;
      managedObj = new IFCOpeningDataProxy(ifcOpeningDataPtr, true);
    }
  }

  /// <summary>
  /// Same null rules; the pointer comes from getNativeObjectAsIFCRange.
  /// </summary>
  internal static unsafe void RangeToNative(IFCRangeProxy managedObj, IFCRange** nativeObj, ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam == null)
        return;
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\inc\\APIIFCRangeProxyTypeConverter.h", 80, "APIIFCRangeProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsIFCRange();
  }

  /// <summary>
  /// The (object) cast makes the null test a plain reference comparison, so no == operator defined
  /// on the proxy type is invoked; the rest matches the other converters.
  /// </summary>
  internal static unsafe void PlaneToNative(PlaneProxy managedObj, Plane** nativeObj, ManagedProxyToNativeParameter convParam)
  {
    if ((object) managedObj == null)
    {
      if (convParam == null)
        return;
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIPlaneProxyTypeConverter.h", 70, "APIPlaneProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsPlane();
  }

  /// <summary>
  /// Reference null test as in PlaneToNative; a non-null proxy supplies its roof-base pointer.
  /// </summary>
  internal static unsafe void RoofBaseToNative(RoofBaseProxy managedObj, RoofBase** nativeObj, ManagedProxyToNativeParameter convParam)
  {
    if ((object) managedObj == null)
    {
      if (convParam == null)
        return;
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\HostObj\\HostObjDBAPI\\inc\\APIRoofBaseProxyTypeConverter.h", 76, "APIRoofBaseProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsRoofBase();
  }

  /// <summary>
  /// Detaches the roof-components pointer from the record and wraps it with true; a zero record
  /// yields null.
  /// </summary>
  internal static unsafe void RoofComponentsFromNative(
    NativeRecord64* nativeObj,
    ref RoofComponentsProxy managedObj)
  {
    long h = *(long*) nativeObj;
    if (h == 0L)
      managedObj = (RoofComponentsProxy) null;
    else
    {
      RoofComponents* roofComponentsPtr = (RoofComponents*) h;
      *(long*) nativeObj = 0L;
      managedObj = new RoofComponentsProxy(roofComponentsPtr, true);
    }
  }

  /// <summary>
  /// Accepts any SpatialElementProxy and asks it for a room-element pointer through
  /// getNativeObjectAsRoomElem.
  /// </summary>
  internal static unsafe void RoomElementToNative(SpatialElementProxy managedObj, RoomElem** nativeObj, ManagedProxyToNativeParameter convParam)
  {
    if ((object) managedObj == null)
    {
      if (convParam == null)
        return;
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\RoomAreaPlan\\RoomAreaPlanDBAPI\\inc\\APIRoomElemProxyTypeConverter.h", 76, "APIRoomElemProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsRoomElem();
  }

  /// <summary>
  /// Reference null test plus the shared null rules; the proxy supplies a boundary-options pointer.
  /// </summary>
  internal static unsafe void SpatialElementBoundaryOptionsToNative(SpatialElementBoundaryOptionsProxy managedObj, SpatialElementBoundaryOptions** nativeObj, ManagedProxyToNativeParameter convParam)
  {
    if ((object) managedObj == null)
    {
      if (convParam == null)
        return;
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\RoomAreaPlan\\RoomAreaPlanDBAPI\\inc\\APISpatialElementBoundaryOptionsProxyTypeConverter.h", 67, "APISpatialElementBoundaryOptionsProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsSpatialElementBoundaryOptions();
  }

  /// <summary>
  /// Same pattern; the native transform pointer comes from getNativeObjectAsTrf.
  /// </summary>
  internal static unsafe void TransformToNative(TransformProxy managedObj, NativeTransform** nativeObj, ManagedProxyToNativeParameter convParam)
  {
    if ((object) managedObj == null)
    {
      if (convParam == null)
        return;
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Foundation\\UtilityAPI\\inc\\APITrfProxyTypeConverter.h", 67, "APITrfProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsTrf();
  }

  /// <summary>
  /// Same pattern; the wall pointer comes from getNativeObjectAsVWall.
  /// </summary>
  internal static unsafe void WallToNative(WallProxy managedObj, VWall** nativeObj, ManagedProxyToNativeParameter convParam)
  {
    if ((object) managedObj == null)
    {
      if (convParam == null)
        return;
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\HostObj\\HostObjDBAPI\\inc\\APIVWallProxyTypeConverter.h", 76, "APIVWallProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsVWall();
  }

  /// <summary>
  /// Stores cs in the block's first eight bytes and only then enters the section, so
  /// LeaveCriticalBlock can later read back which section to leave. Each call must be paired with
  /// LeaveCriticalBlock on the same block and the same thread.
  /// </summary>
  internal static unsafe DiscardedObjectsHospice.CriticalBlock* EnterCriticalBlock(
    DiscardedObjectsHospice.CriticalBlock* h,
    _RTL_CRITICAL_SECTION* cs)
  {
    *(long*) h = (long) cs;
    // Blocks until the calling thread owns cs; a thread that already owns it enters again without
    // blocking, and each entry needs its own leave.
    EnterCriticalSection(cs);
    return h;
  }

  /// <summary>
  /// Reads back the section pointer that EnterCriticalBlock saved, so the block must have been
  /// filled by that method first.
  /// </summary>
  internal static unsafe void LeaveCriticalBlock(DiscardedObjectsHospice.CriticalBlock* h)
  {
    LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**) h);
  }

  /// <summary>
  /// Takes a pointer and does nothing with it.
  /// </summary>
  internal static unsafe void NoOp(void* A_0)
  {
  }

  /// <summary>
  /// Returns the wrapper's first eight bytes as a signed 64-bit value.
  /// </summary>
  internal static unsafe long ReadInt64Handle(Int64Wrapper* h) => *(long*) h;

  /// <summary>
  /// Destroy pattern: the destructor always runs, and the 24-byte block is freed only when bit 0 of
  /// A_0 is set.
  /// </summary>
  internal static unsafe void* DestroyIfcLinkExportScope(IFCLinkDocumentExportScope* h, uint A_0)
  {
    IfcLinkExportScopeDestructor(h);
    if (((int) A_0 & 1) != 0)
      delete((void*) h, 24UL);
    return (void*) h;
  }

  /// <summary>
  /// Same destroy pattern for the transform setter, freeing 32 bytes when bit 0 is set.
  /// </summary>
  internal static unsafe void* DestroyIfcTransformSetter(IFCAPITmpTrfSetter* h, uint A_0)
  {
    IfcTransformSetterDestructor(h);
    if (((int) A_0 & 1) != 0)
      delete((void*) h, 32UL);
    return (void*) h;
  }

  /// <summary>
  /// Zeroes the first eight bytes so the handle holds a null pointer, and returns the same address
  /// so initialising and passing the handle fit in one expression.
  /// </summary>
  internal static unsafe NativeHandleA* ResetNativeHandleA(NativeHandleA* h)
  {
    *(long*) h = 0L;
    return h;
  }

  /// <summary>
  /// Same destroy pattern, freeing 56 bytes when bit 0 of A_0 is set.
  /// </summary>
  internal static unsafe void* DestroyIfcFamilyExtrusionResults(IFCFamilyInstanceExtrusionExportResults* h, uint A_0)
  {
    IfcFamilyExtrusionResultsDestructor(h);
    if (((int) A_0 & 1) != 0)
      delete((void*) h, 56UL);
    return (void*) h;
  }

  /// <summary>
  /// Same destroy pattern, freeing 80 bytes when bit 0 of A_0 is set.
  /// </summary>
  internal static unsafe void* DestroyIfcLegacyStairOrRamp(IFCLegacyStairOrRamp* h, uint A_0)
  {
    IfcLegacyStairOrRampDestructor(h);
    if (((int) A_0 & 1) != 0)
      delete((void*) h, 80UL);
    return (void*) h;
  }

  /// <summary>
  /// Same destroy pattern, freeing 176 bytes when bit 0 of A_0 is set.
  /// </summary>
  internal static unsafe void* DestroySubcomponentInfo(HostObjectSubcomponentInfo* h, uint A_0)
  {
    SubcomponentInfoDestructor(h);
    if (((int) A_0 & 1) != 0)
      delete((void*) h, 176UL);
    return (void*) h;
  }

  /// <summary>
  /// Same destroy pattern, freeing 64 bytes when bit 0 of A_0 is set.
  /// </summary>
  internal static unsafe void* DestroyRoofComponents(RoofComponents* h, uint A_0)
  {
    RoofComponentsDestructor(h);
    if (((int) A_0 & 1) != 0)
      delete((void*) h, 64UL);
    return (void*) h;
  }

  /// <summary>
  /// Same destroy pattern, freeing 48 bytes when bit 0 of A_0 is set.
  /// </summary>
  internal static unsafe void* DestroyIfcOpeningData(IFCOpeningData* h, uint A_0)
  {
    IfcOpeningDataDestructor(h);
    if (((int) A_0 & 1) != 0)
      delete((void*) h, 48UL);
    return (void*) h;
  }

  /// <summary>
  /// Same as ResetNativeHandleA; only the first eight bytes are cleared, whatever the struct's full
  /// size.
  /// </summary>
  internal static unsafe FixedHandle8K* ResetNativeHandleB(FixedHandle8K* h)
  {
    *(long*) h = 0L;
    return h;
  }

  /// <summary>
  /// Clears the first eight bytes and returns the same pointer.
  /// </summary>
  internal static unsafe NativeHandleC* ResetNativeHandleC(NativeHandleC* h)
  {
    *(long*) h = 0L;
    return h;
  }

  /// <summary>
  /// Clears the first eight bytes and returns the same pointer.
  /// </summary>
  internal static unsafe NativeHandleD* ResetNativeHandleD(NativeHandleD* h)
  {
    *(long*) h = 0L;
    return h;
  }

  /// <summary>
  /// Clears the first eight bytes and returns the same pointer.
  /// </summary>
  internal static unsafe NativeHandleE* ResetNativeHandleE(NativeHandleE* h)
  {
    *(long*) h = 0L;
    return h;
  }

  /// <summary>
  /// Clears the first eight bytes and returns the same pointer.
  /// </summary>
  internal static unsafe NativeHandleF* ResetNativeHandleF(NativeHandleF* h)
  {
    *(long*) h = 0L;
    return h;
  }

  /// <summary>
  /// Clears the first eight bytes and returns the same pointer.
  /// </summary>
  internal static unsafe FixedHandle8B* ResetNativeHandleG(FixedHandle8B* h)
  {
    *(long*) h = 0L;
    return h;
  }

  /// <summary>
  /// Same destroy pattern, freeing 96 bytes when bit 0 of A_0 is set.
  /// </summary>
  internal static unsafe void* DestroyIfcGeometryInfo(IFCAPIGeometryInfo* h, uint A_0)
  {
    IfcGeometryInfoDestructor(h);
    if (((int) A_0 & 1) != 0)
      delete((void*) h, 96UL);
    return (void*) h;
  }

  /// <summary>
  /// Copies the 32-bit colour value from getAColor into the uint slot. Unlike the pointer
  /// converters, AllowNull writes nothing, so *nativeObj keeps its previous value.
  /// </summary>
  internal static unsafe void ColorToNative(ColorProxy managedObj, uint* nativeObj, ManagedProxyToNativeParameter convParam)
  {
    if ((object) managedObj == null)
    {
      // There is no zero to store for a colour, so the allowed null case simply returns.
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
        return;
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Foundation\\UtilityAPI\\Source\\APIAColorProxyTypeConverter.h", 40, "APIAColorProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *(int*) nativeObj = (int) managedObj.getAColor();
  }

  /// <summary>
  /// Handle overload: the file-owner pointer is taken from the record, the record is zeroed, and
  /// the proxy is built with true.
  /// </summary>
  internal static unsafe void IfcFileOwnerFromNative(NativeRecord05* nativeObj, ref IFCFileProxy managedObj)
  {
    long h = *(long*) nativeObj;
    if (h == 0L)
      managedObj = (IFCFileProxy) null;
    else
    {
      IFCFileOwner* ifcFileOwnerPtr = (IFCFileOwner*) h;
      *(long*) nativeObj = 0L;
      managedObj = new IFCFileProxy(ifcFileOwnerPtr, true);
    }
  }

  /// <summary>
  /// Raw-pointer overload: the pointer is wrapped directly with false and the caller's pointer is
  /// left unchanged; null gives a null proxy.
  /// </summary>
  internal static unsafe void IfcFileOwnerFromNative(IFCFileOwner* nativeObj, ref IFCFileProxy managedObj)
  {
    if (nativeObj == null)
      managedObj = (IFCFileProxy) null;
    else
      managedObj = new IFCFileProxy(nativeObj, false);
  }

  /// <summary>
  /// Same null rules; the pointer comes from getNativeObjectAsIFCFileOwner.
  /// </summary>
  internal static unsafe void IfcFileOwnerToNative(IFCFileProxy managedObj, IFCFileOwner** nativeObj, ManagedProxyToNativeParameter convParam)
  {
    if (managedObj == null)
    {
      if (convParam == null)
        return;
      if (convParam.Option == ManagedProxyToNativeOption.AllowNull)
      {
        *(long*) nativeObj = 0L;
        return;
      }
      throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\inc\\APIIFCFileOwnerProxyTypeConverter.h", 72, "APIIFCFileOwnerProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
    }
    *nativeObj = managedObj.getNativeObjectAsIFCFileOwner();
  }

  /// <summary>
  /// Same destroy pattern, freeing 168 bytes when bit 0 of A_0 is set.
  /// </summary>
  internal static unsafe void* DestroyIfcExportBodyParams(IFCExportBodyParams* h, uint A_0)
  {
    IfcExportBodyParamsDestructor(h);
    if (((int) A_0 & 1) != 0)
      delete((void*) h, 168UL);
    return (void*) h;
  }

  /// <summary>
  /// Same destroy pattern, freeing 104 bytes when bit 0 of A_0 is set.
  /// </summary>
  internal static unsafe void* DestroyIfcLevelInfo(IFCLevelInfo* h, uint A_0)
  {
    IfcLevelInfoDestructor(h);
    if (((int) A_0 & 1) != 0)
      delete((void*) h, 104UL);
    return (void*) h;
  }

  /// <summary>
  /// Clears the first eight bytes and returns the same pointer, like the other Reset helpers.
  /// </summary>
  internal static unsafe NativeHandleH* ResetNativeHandleH(NativeHandleH* h)
  {
    *(long*) h = 0L;
    return h;
  }
}
