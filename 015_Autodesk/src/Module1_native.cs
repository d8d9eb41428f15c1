/*
 * Small helpers over raw native memory for a wrapper layer: iterators that each hold one 64-bit
 * node or element address, accessors that reinterpret a container address as its allocator, list
 * data or key comparer, pointer exchange and identity forwarding, and routines that turn native
 * handles into managed Revit geometry and IFC proxies. Most helpers read or write the first eight
 * bytes of a block as a long, so each block is treated as starting with a pointer. A list walk is
 * set up with GetHeadIterator or InitListIterator, tested with IteratorEquals, advanced with
 * IncrementIterator and read through GetNodeValue at a fixed 32-byte offset. Marshal and Wrap
 * methods either hand off to a converter routine or take the pointer out of a handle, zero the
 * handle and build a proxy around the pointer.
 */
using NativeLayouts;
using NativeLayout;

internal partial class Module1
{
    /// <summary>
    /// Two iterators are equal when the node addresses in their first eight bytes match, so two
    /// iterators holding the same node compare equal regardless of how each was built.
    /// </summary>
    internal static unsafe bool IteratorEquals(Block8Bytes43* h, Block8Bytes43* _Right)
    {
        return *(long*)h == *(long*)_Right;
    }

    /// <summary>
    /// Advancement is done in place by nzw on the same eight bytes viewed as cyr, and the same
    /// pointer is returned so the call can be used inside a larger expression.
    /// </summary>
    internal static unsafe Block8Bytes43* IncrementIterator(Block8Bytes43* h)
    {
        nzw((cyr*)h);
        return h;
    }

    /// <summary>
    /// The node address becomes the iterator's whole state: after this call the first eight bytes
    /// of h equal _Pnode, which is exactly what IteratorEquals and GetNodeValue read back.
    /// </summary>
    internal static unsafe cyr* InitListIterator(cyr* h, Block48Bytes133* _Pnode, dbj* _Plist)
    {
        *(long*)h = (long)_Pnode;
        return h;
    }

    /// <summary>
    /// The value sits 32 bytes past the node address: a node at 0x1000 yields 0x1020. There is no
    /// null test, so a zero node address gives 32 rather than null; call this only on an iterator
    /// that holds a real node.
    /// </summary>
    internal static unsafe cut* GetNodeValue(Block8Bytes83* h)
    {
        return (cut*)(*(long*)h + 32L);
    }

    /// <summary>
    /// Equality depends only on the stored 64-bit addresses, so an iterator from GetHeadIterator
    /// and one from InitListIterator are equal when they hold the same node.
    /// </summary>
    internal static unsafe bool IteratorEquals(Block8Bytes38* h, Block8Bytes38* _Right)
    {
        return *(long*)h == *(long*)_Right;
    }

    /// <summary>
    /// Moves the iterator forward through nzy, which works on the same eight bytes viewed as cyt; h
    /// is changed in place and then returned.
    /// </summary>
    internal static unsafe Block8Bytes38* IncrementIterator(Block8Bytes38* h)
    {
        nzy((cyt*)h);
        return h;
    }

    /// <summary>
    /// Writes only the node address; nothing from the list argument is stored in the iterator.
    /// </summary>
    internal static unsafe cyt* InitListIterator(cyt* h, Block48Bytes110* _Pnode, dbm* _Plist)
    {
        *(long*)h = (long)_Pnode;
        return h;
    }

    /// <summary>
    /// Value address is the node address plus 32; a node at 0x2400 gives 0x2420. A zero node
    /// address yields 32, not null.
    /// </summary>
    internal static unsafe cuw* GetNodeValue(Block8Bytes86* h)
    {
        return (cuw*)(*(long*)h + 32L);
    }

    /// <summary>
    /// Compares the first eight bytes of both iterators as longs; no other state takes part.
    /// </summary>
    internal static unsafe bool IteratorEquals(Block8Bytes41* h, Block8Bytes41* _Right)
    {
        return *(long*)h == *(long*)_Right;
    }

    /// <summary>
    /// Advanced by oaa on the cyv view of the same memory; h keeps its address and is returned for
    /// chaining.
    /// </summary>
    internal static unsafe Block8Bytes41* IncrementIterator(Block8Bytes41* h)
    {
        oaa((cyv*)h);
        return h;
    }

    /// <summary>
    /// Stores the node address into the first eight bytes of h so the iterator can later be
    /// compared and advanced.
    /// </summary>
    internal static unsafe cyv* InitListIterator(cyv* h, Block48Bytes124* _Pnode, dbo* _Plist)
    {
        *(long*)h = (long)_Pnode;
        return h;
    }

    /// <summary>
    /// Equal when both iterators hold the same stored node address.
    /// </summary>
    internal static unsafe bool IteratorEquals(Block8Bytes29* h, Block8Bytes29* _Right)
    {
        return *(long*)h == *(long*)_Right;
    }

    /// <summary>
    /// Sets the iterator to the given node and returns it; this is the only state the iterator
    /// carries.
    /// </summary>
    internal static unsafe cyy* InitListIterator(cyy* h, Block48Bytes93* _Pnode, dce* _Plist)
    {
        *(long*)h = (long)_Pnode;
        return h;
    }

    /// <summary>
    /// Returns the same address viewed as the allocator type, with no offset, so the allocator view
    /// starts at the container's first byte. The GetAllocator overloads below follow the same rule.
    /// </summary>
    internal static unsafe cvk* GetAllocator(cvj* h)
    {
        return (cvk*)h;
    }

    internal static unsafe czf* GetAllocator(ddm* h)
    {
        return (czf*)h;
    }

    internal static unsafe czn* GetAllocator(ddq* h)
    {
        return (czn*)h;
    }

    /// <summary>
    /// List data is reached by reinterpreting the container address unchanged; the container and
    /// its list data share their starting address.
    /// </summary>
    internal static unsafe czm* GetListData(cvr* h)
    {
        return (czm*)h;
    }

    /// <summary>
    /// Copies the value stored in the list's first eight bytes into the caller's iterator n and
    /// returns n. The list is only read, and the iterator then treats that value as its node
    /// address.
    /// </summary>
    internal static unsafe Block8Bytes39* GetHeadIterator(cvr* h, Block8Bytes39* n)
    {
        *(long*)n = *(long*)h;
        return n;
    }

    internal static unsafe dbg* GetAllocator(dek* h)
    {
        return (dbg*)h;
    }

    internal static unsafe dbi* GetAllocator(del* h)
    {
        return (dbi*)h;
    }

    internal static unsafe dbk* GetAllocator(dem* h)
    {
        return (dbk*)h;
    }

    /// <summary>
    /// Same reinterpretation as the other GetListData overloads: no offset, just a different
    /// pointer type.
    /// </summary>
    internal static unsafe dbj* GetListData(cwq* h)
    {
        return (dbj*)h;
    }

    /// <summary>
    /// Fills n from the first eight bytes of the list, giving an iterator for the node whose
    /// address is stored there.
    /// </summary>
    internal static unsafe Block8Bytes43* GetHeadIterator(cwq* h, Block8Bytes43* n)
    {
        *(long*)n = *(long*)h;
        return n;
    }

    internal static unsafe dbn* GetAllocator(den* h)
    {
        return (dbn*)h;
    }

    internal static unsafe dbm* GetListData(cwt* h)
    {
        return (dbm*)h;
    }

    internal static unsafe Block8Bytes38* GetHeadIterator(cwt* h, Block8Bytes38* n)
    {
        *(long*)n = *(long*)h;
        return n;
    }

    internal static unsafe dbp* GetAllocator(deo* h)
    {
        return (dbp*)h;
    }

    internal static unsafe dbo* GetListData(cwu* h)
    {
        return (dbo*)h;
    }

    internal static unsafe Block8Bytes41* GetHeadIterator(cwu* h, Block8Bytes41* n)
    {
        *(long*)n = *(long*)h;
        return n;
    }

    /// <summary>
    /// Compares stored addresses; the result is true only when both iterators hold the same value.
    /// </summary>
    internal static unsafe bool IteratorEquals(Block8Bytes27* h, Block8Bytes27* _Right)
    {
        return *(long*)h == *(long*)_Right;
    }

    internal static unsafe byk* GetAllocator(Block16Bytes18* h)
    {
        return (byk*)h;
    }

    internal static unsafe bym* GetAllocator(Block16Bytes20* h)
    {
        return (bym*)h;
    }

    internal static unsafe byt* GetAllocator(Block16Bytes13* h)
    {
        return (byt*)h;
    }

    internal static unsafe byv* GetAllocator(Block16Bytes17* h)
    {
        return (byv*)h;
    }

    internal static unsafe dcd* GetAllocator(dew* h)
    {
        return (dcd*)h;
    }

    internal static unsafe dcf* GetAllocator(dex* h)
    {
        return (dcf*)h;
    }

    /// <summary>
    /// The list data view and the Block16Bytes15 container begin at the same byte.
    /// </summary>
    internal static unsafe dce* GetListData(Block16Bytes15* h)
    {
        return (dce*)h;
    }

    /// <summary>
    /// Copies the stored first pointer of the container into n; n is both written and returned.
    /// </summary>
    internal static unsafe Block8Bytes29* GetHeadIterator(Block16Bytes15* h, Block8Bytes29* n)
    {
        *(long*)n = *(long*)h;
        return n;
    }

    internal static unsafe czc* GetListData(cxi* h)
    {
        return (czc*)h;
    }

    internal static unsafe Block8Bytes37* GetHeadIterator(cxi* h, Block8Bytes37* n)
    {
        *(long*)n = *(long*)h;
        return n;
    }

    /// <summary>
    /// Adds 32 to the stored node address, so a node at 0x3000 gives a value pointer of 0x3020.
    /// </summary>
    internal static unsafe cuz* GetNodeValue(Block8Bytes82* h)
    {
        return (cuz*)(*(long*)h + 32L);
    }

    internal static unsafe bool IteratorEquals(Block8Bytes37* h, Block8Bytes37* _Right)
    {
        return *(long*)h == *(long*)_Right;
    }

    /// <summary>
    /// Advances through oae on the dco view of the same eight bytes; the iterator is updated in
    /// place.
    /// </summary>
    internal static unsafe Block8Bytes37* IncrementIterator(Block8Bytes37* h)
    {
        oae((dco*)h);
        return h;
    }

    /// <summary>
    /// The iterator keeps only the node address; afterwards IteratorEquals compares against exactly
    /// this value.
    /// </summary>
    internal static unsafe dco* InitListIterator(dco* h, Block48Bytes109* _Pnode, czc* _Plist)
    {
        *(long*)h = (long)_Pnode;
        return h;
    }

    internal static unsafe czd* GetAllocator(dfd* h)
    {
        return (czd*)h;
    }

    internal static unsafe cxj* GetAllocator(Block16Bytes11* h)
    {
        return (cxj*)h;
    }

    internal static unsafe bzx* GetAllocator(Block16Bytes12* h)
    {
        return (bzx*)h;
    }

    /// <summary>
    /// Reads the container's first eight bytes into n; this value is what later iterator calls
    /// compare and dereference.
    /// </summary>
    internal static unsafe Block8Bytes27* GetHeadIterator(Block16Bytes12* h, Block8Bytes27* n)
    {
        *(long*)n = *(long*)h;
        return n;
    }

    /// <summary>
    /// Turns a pointer count into a byte count at eight bytes per pointer: count 3 gives 24. That
    /// byte count is passed to pii as both the destination size and the source size, and a count of
    /// 0 passes 0 bytes.
    /// </summary>
    internal static unsafe void CopyPointers(void* toObj, void* fromObj, ulong count)
    {
        ulong num = count * 8u;
        pii(toObj, num, fromObj, num);
    }

    /// <summary>
    /// Value pointer is the stored node address plus 32 bytes; a zero address yields 32, so the
    /// iterator must hold a real node.
    /// </summary>
    internal static unsafe cuj* GetNodeValue(Block8Bytes39* h)
    {
        return (cuj*)(*(long*)h + 32L);
    }

    internal static unsafe cuq* GetNodeValue(Block8Bytes43* h)
    {
        return (cuq*)(*(long*)h + 32L);
    }

    internal static unsafe cut* GetNodeValue(Block8Bytes38* h)
    {
        return (cut*)(*(long*)h + 32L);
    }

    internal static unsafe cuw* GetNodeValue(Block8Bytes41* h)
    {
        return (cuw*)(*(long*)h + 32L);
    }

    internal static unsafe cvk* GetAllocator(czb* h)
    {
        return (cvk*)h;
    }

    internal static unsafe byk* GetAllocator(cgu* h)
    {
        return (byk*)h;
    }

    internal static unsafe bym* GetAllocator(cgv* h)
    {
        return (bym*)h;
    }

    internal static unsafe byt* GetAllocator(cgx* h)
    {
        return (byt*)h;
    }

    internal static unsafe byv* GetAllocator(cgy* h)
    {
        return (byv*)h;
    }

    /// <summary>
    /// Same fixed 32-byte step from node address to value: 0x5000 becomes 0x5020.
    /// </summary>
    internal static unsafe cuz* GetNodeValue(Block8Bytes37* h)
    {
        return (cuz*)(*(long*)h + 32L);
    }

    internal static unsafe cxj* GetAllocator(dcq* h)
    {
        return (cxj*)h;
    }

    internal static unsafe bzx* GetAllocator(chh* h)
    {
        return (bzx*)h;
    }

    /// <summary>
    /// The handle's first eight bytes hold the native object's address. When that address is zero
    /// the proxy reference becomes null and the handle is left as is.
    /// </summary>
    internal static unsafe void MarshalTransformSetter(NativeHandleAsp* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.IFCTransformSetterProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        long num = *(long*)nativeObj;
        if (num == 0L)
        {
            managedObj = null;
            return;
        }
        // The handle slot is set to zero before the proxy is built, so afterwards the address is
        // held only by the new proxy, and a second call on the same handle returns null.
        IFCAPITmpTrfSetter* ptr = (IFCAPITmpTrfSetter*)num;
        *(long*)nativeObj = 0L;
        managedObj = new Autodesk.Revit.Proxy.DB.IFC.IFCTransformSetterProxy(ptr, true);
    }

    /// <summary>
    /// Returns its argument unchanged; the PassThrough and Forward overloads serve as identity
    /// steps in generated call sequences.
    /// </summary>
    internal static unsafe GNode* PassThrough(GNode* t)
    {
        return t;
    }

    /// <summary>
    /// Same take-and-clear pattern: a zero address gives null, otherwise the handle is zeroed and
    /// the pointer is wrapped in a new proxy.
    /// </summary>
    internal static unsafe void MarshalProductWrapper(NativeHandleAso* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.IFCProductWrapperProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        long num = *(long*)nativeObj;
        if (num == 0L)
        {
            managedObj = null;
            return;
        }
        IFCAPIProductWrapper* ptr = (IFCAPIProductWrapper*)num;
        *(long*)nativeObj = 0L;
        managedObj = new Autodesk.Revit.Proxy.DB.IFC.IFCProductWrapperProxy(ptr, true);
    }

    /// <summary>
    /// Conversion is handed off entirely to lbd, which receives the proxy reference to set.
    /// </summary>
    internal static unsafe void MarshalAnyHandle(IFCAnyHandle* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.IFCAnyHandleProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        lbd(nativeObj, ref managedObj);
    }

    internal static unsafe void MarshalExtrusionData(IFCExtrusionData* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.IFCExtrusionDataProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        lbs(nativeObj, ref managedObj);
    }

    /// <summary>
    /// After law has converted the native node, a non-null proxy is marked read-only, so the
    /// managed object can't be edited through this proxy. A null result is left null.
    /// </summary>
    internal static unsafe void MarshalGeometryObject(GNode* nativeObj, ref Autodesk.Revit.Proxy.DB.GeometryObjectProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        law(nativeObj, ref managedObj);
        if (managedObj != null)
        {
            managedObj.SetReadOnlyInternal(true);
        }
    }

    internal static unsafe void MarshalCurveLoop(CurveLoop* nativeObj, ref Autodesk.Revit.Proxy.DB.CurveLoopProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        kzm(nativeObj, ref managedObj);
    }

    internal static unsafe void MarshalPlane(NativeRecord56* nativeObj, ref Autodesk.Revit.Proxy.DB.PlaneProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        lcb(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Takes the same kzm route as the CurveLoop overload, only from a different native handle
    /// type.
    /// </summary>
    internal static unsafe void MarshalCurveLoop(NativeHandleAqp* nativeObj, ref Autodesk.Revit.Proxy.DB.CurveLoopProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        kzm(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Body is identical to MarshalExtrusionData: both convert through lbs.
    /// </summary>
    internal static unsafe void MarshalExtrusionDataCopy(IFCExtrusionData* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.IFCExtrusionDataProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        lbs(nativeObj, ref managedObj);
    }

    internal static unsafe void MarshalSolid(Geometry* nativeObj, ref Autodesk.Revit.Proxy.DB.SolidProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        las(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Takes the pointer out of the record, zeroes the record and wraps the pointer in a
    /// RoofComponents proxy; a zero address gives null.
    /// </summary>
    internal static unsafe void MarshalRoofComponents(NativeRecord64* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.RoofComponentsProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        long num = *(long*)nativeObj;
        if (num == 0L)
        {
            managedObj = null;
            return;
        }
        RoofComponents* ptr = (RoofComponents*)num;
        *(long*)nativeObj = 0L;
        managedObj = new Autodesk.Revit.Proxy.DB.IFC.RoofComponentsProxy(ptr, true);
    }

    /// <summary>
    /// Takes an owner tag rather than a refclass tag, but the tag isn't read, so the behavior
    /// matches the refclass take-and-clear variants.
    /// </summary>
    internal static unsafe void MarshalHostObjectSubcomponentInfo(NativeHandleAsi* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.HostObjectSubcomponentInfoProxy managedObj, _api_proxytype_tag_owner tag)
    {
        long num = *(long*)nativeObj;
        if (num == 0L)
        {
            managedObj = null;
            return;
        }
        HostObjectSubcomponentInfo* ptr = (HostObjectSubcomponentInfo*)num;
        *(long*)nativeObj = 0L;
        managedObj = new Autodesk.Revit.Proxy.DB.IFC.HostObjectSubcomponentInfoProxy(ptr, true);
    }

    /// <summary>
    /// Like MarshalGeometryObject: lap converts, and any non-null result is made read-only.
    /// </summary>
    internal static unsafe void MarshalArc(GArc* nativeObj, ref Autodesk.Revit.Proxy.DB.ArcProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        lap(nativeObj, ref managedObj);
        if (managedObj != null)
        {
            managedObj.SetReadOnlyInternal(true);
        }
    }

    internal static unsafe CurveLoop* PassThrough(CurveLoop* t)
    {
        return t;
    }

    /// <summary>
    /// Uses the one-argument proxy constructor, unlike the variants above that also pass true; the
    /// handle is still zeroed first.
    /// </summary>
    internal static unsafe void MarshalLegacyStairOrRamp(NativeRecord11* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.IFCLegacyStairOrRampProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        long num = *(long*)nativeObj;
        if (num == 0L)
        {
            managedObj = null;
            return;
        }
        IFCLegacyStairOrRamp* ptr = (IFCLegacyStairOrRamp*)num;
        *(long*)nativeObj = 0L;
        managedObj = new Autodesk.Revit.Proxy.DB.IFC.IFCLegacyStairOrRampProxy(ptr);
    }

    internal static unsafe void MarshalCurve(UniqueHandle* nativeObj, ref Autodesk.Revit.Proxy.DB.CurveProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        laq(nativeObj, ref managedObj);
    }

    /// <summary>
    /// A zero address yields null; otherwise the record is cleared and the opening data pointer is
    /// handed to a new proxy.
    /// </summary>
    internal static unsafe void MarshalOpeningData(NativeRecord14* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.IFCOpeningDataProxy managedObj, _api_proxytype_tag_owner tag)
    {
        long num = *(long*)nativeObj;
        if (num == 0L)
        {
            managedObj = null;
            return;
        }
        IFCOpeningData* ptr = (IFCOpeningData*)num;
        *(long*)nativeObj = 0L;
        managedObj = new Autodesk.Revit.Proxy.DB.IFC.IFCOpeningDataProxy(ptr, true);
    }

    internal static unsafe void MarshalAnyHandleCopy(IFCAnyHandle* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.IFCAnyHandleProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        lbd(nativeObj, ref managedObj);
    }

    internal static unsafe void MarshalExportBodyParams(IFCExportBodyParams* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.IFCExtrusionCreationDataProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        lbp(nativeObj, ref managedObj);
    }

    internal static unsafe IFCAnyHandle* PassThrough(IFCAnyHandle* t)
    {
        return t;
    }

    internal static unsafe FixedHandle8K* PassThrough(FixedHandle8K* t)
    {
        return t;
    }

    internal static unsafe void MarshalConnectedWallData(IFCConnectedWallData* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.IFCConnectedWallDataProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        lbn(nativeObj, ref managedObj);
    }

    internal static unsafe void MarshalFamilyInstance(FamilyInstance* nativeObj, ref Autodesk.Revit.Proxy.DB.FamilyInstanceProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        lak(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Take-and-clear into a geometry info proxy built with the one-argument constructor.
    /// </summary>
    internal static unsafe void MarshalGeometryInfo(NativeHandleAsn* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.IFCGeometryInfoProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        long num = *(long*)nativeObj;
        if (num == 0L)
        {
            managedObj = null;
            return;
        }
        IFCAPIGeometryInfo* ptr = (IFCAPIGeometryInfo*)num;
        *(long*)nativeObj = 0L;
        managedObj = new Autodesk.Revit.Proxy.DB.IFC.IFCGeometryInfoProxy(ptr);
    }

    /// <summary>
    /// A zero pointer leaves the proxy null; otherwise the handle is cleared before a level info
    /// proxy is built around the pointer.
    /// </summary>
    internal static unsafe void WrapLevelInfoFromNative(NativeRecord12* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.IFCLevelInfoProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        long num = *(long*)nativeObj;
        if (num == 0L)
        {
            managedObj = null;
            return;
        }
        IFCLevelInfo* ptr = (IFCLevelInfo*)num;
        *(long*)nativeObj = 0L;
        managedObj = new Autodesk.Revit.Proxy.DB.IFC.IFCLevelInfoProxy(ptr, true);
    }

    internal static unsafe ElementId* PassThrough(ElementId* t)
    {
        return t;
    }

    internal static unsafe void MarshalGuidKey(IFCGuidKey* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.IFCGuidKeyProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        lhg(nativeObj, ref managedObj);
    }

    /// <summary>
    /// The SDAIVariant pointer is moved out of the record (the record is zeroed) into a new
    /// IFCDataProxy.
    /// </summary>
    internal static unsafe void WrapDataFromNative(NativeRecord67* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.IFCDataProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        long num = *(long*)nativeObj;
        if (num == 0L)
        {
            managedObj = null;
            return;
        }
        SDAIVariant* ptr = (SDAIVariant*)num;
        *(long*)nativeObj = 0L;
        managedObj = new Autodesk.Revit.Proxy.DB.IFC.IFCDataProxy(ptr);
    }

    internal static unsafe AString* PassThrough(AString* t)
    {
        return t;
    }

    /// <summary>
    /// Same take-and-clear step for aggregates; afterwards the handle reads as empty.
    /// </summary>
    internal static unsafe void WrapAggregateFromNative(NativeHandleAuy* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.IFCAggregateProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        long num = *(long*)nativeObj;
        if (num == 0L)
        {
            managedObj = null;
            return;
        }
        IFCAggregate* ptr = (IFCAggregate*)num;
        *(long*)nativeObj = 0L;
        managedObj = new Autodesk.Revit.Proxy.DB.IFC.IFCAggregateProxy(ptr);
    }

    /// <summary>
    /// Moves the iterator pointer out of the handle into a new iterator proxy, or yields null when
    /// the handle holds zero.
    /// </summary>
    internal static unsafe void MarshalAggregateIterator(NativeHandleAux* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.IFCAggregateIteratorProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        long num = *(long*)nativeObj;
        if (num == 0L)
        {
            managedObj = null;
            return;
        }
        IFCAggregateIterator* ptr = (IFCAggregateIterator*)num;
        *(long*)nativeObj = 0L;
        managedObj = new Autodesk.Revit.Proxy.DB.IFC.IFCAggregateIteratorProxy(ptr);
    }

    internal static unsafe double* PassThrough(double* t)
    {
        return t;
    }

    internal static unsafe int* PassThrough(int* t)
    {
        return t;
    }

    internal static unsafe bool* PassThrough(bool* t)
    {
        return t;
    }

    /// <summary>
    /// The file owner pointer moves from the record into the proxy; once this returns, the record
    /// holds zero.
    /// </summary>
    internal static unsafe void MarshalFileFromNative(NativeRecord05* nativeObj, ref Autodesk.Revit.Proxy.DB.IFC.IFCFileProxy managedObj, _api_proxytype_tag_refclass tag)
    {
        long num = *(long*)nativeObj;
        if (num == 0L)
        {
            managedObj = null;
            return;
        }
        IFCFileOwner* ptr = (IFCFileOwner*)num;
        *(long*)nativeObj = 0L;
        managedObj = new Autodesk.Revit.Proxy.DB.IFC.IFCFileProxy(ptr, true);
    }

    internal static unsafe GFace* PassThrough(GFace* t)
    {
        return t;
    }

    /// <summary>
    /// Identity forward: the pointer comes back unchanged.
    /// </summary>
    internal static unsafe bool* Forward(bool* _Arg)
    {
        return _Arg;
    }

    internal static unsafe Block88Bytes96** Forward(Block88Bytes96** _Arg)
    {
        return _Arg;
    }

    internal static unsafe Block88Bytes98** Forward(Block88Bytes98** _Arg)
    {
        return _Arg;
    }

    internal static unsafe Block48Bytes91** Forward(Block48Bytes91** _Arg)
    {
        return _Arg;
    }

    internal static unsafe Block48Bytes95** Forward(Block48Bytes95** _Arg)
    {
        return _Arg;
    }

    internal static unsafe AString* Forward(AString* _Arg)
    {
        return _Arg;
    }

    internal static unsafe Block8Bytes25* Forward(Block8Bytes25* _Arg)
    {
        return _Arg;
    }

    internal static unsafe bvb* Forward(bvb* _Arg)
    {
        return _Arg;
    }

    internal static unsafe _One_then_variadic_args_t* Forward(_One_then_variadic_args_t* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Empty body: calling it leaves the pointed-to slot unchanged.
    /// </summary>
    internal static unsafe void DestroyPointer(Block40Bytes97** _Obj)
    {
    }

    internal static unsafe piecewise_construct_t* Forward(piecewise_construct_t* _Arg)
    {
        return _Arg;
    }

    internal static unsafe EmptyCopyable* Forward(EmptyCopyable* _Arg)
    {
        return _Arg;
    }

    internal static unsafe int* AddressOf(int* _Val)
    {
        return _Val;
    }

    internal static unsafe void DestroyElement(byr* _Al, int* _Ptr)
    {
    }

    internal static unsafe ElementId* AddressOf(ElementId* _Val)
    {
        return _Val;
    }

    internal static unsafe void DestroyElement(bzx* _Al, ElementId* _Ptr)
    {
    }

    internal static unsafe Block40Bytes97** AddressOf(Block40Bytes97** _Val)
    {
        return _Val;
    }

    internal static unsafe void* ToVoidPointer(Block40Bytes97** _It)
    {
        return _It;
    }

    internal static unsafe Block40Bytes97** Forward(Block40Bytes97** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads the first eight bytes of h as a long and passes that value to osc, together with h
    /// viewed as bva and _Val; osc's result is returned as the new node.
    /// </summary>
    internal static unsafe Block40Bytes97* CopyNodes(Block16Bytes19* h, OdDAI.NamedType** _Val, Block16Bytes19._Copy_tag copyTag, ck unused)
    {
        long num = *(long*)h;
        return osc((bva*)h, num, _Val);
    }

    /// <summary>
    /// Destroying an IndexPlusPick element means running poa on it; the allocator isn't read.
    /// </summary>
    internal static unsafe void DestroyElement(byk* h, IndexPlusPick* p)
    {
        poa(p);
    }

    internal static unsafe void DestroyPointer(Block88Bytes96** _Obj)
    {
    }

    /// <summary>
    /// PickPlusIndex elements are destroyed by pnx; only the element pointer is used.
    /// </summary>
    internal static unsafe void DestroyElement(bym* h, PickPlusIndex* p)
    {
        pnx(p);
    }

    internal static unsafe void DestroyPointer(Block88Bytes98** _Obj)
    {
    }

    internal static unsafe void DestroyElement(byt* h, ElementIdPlusIndex* p)
    {
    }

    internal static unsafe void DestroyPointer(Block48Bytes91** _Obj)
    {
    }

    internal static unsafe void DestroyElement(byv* h, IndexPlusElementId* p)
    {
    }

    internal static unsafe void DestroyPointer(Block48Bytes95** _Obj)
    {
    }

    internal static unsafe OdDAI.NamedType** AddressOf(OdDAI.NamedType** _Val)
    {
        return _Val;
    }

    internal static unsafe void DestroyElement(bva* allocator, OdDAI.NamedType** _Ptr)
    {
    }

    internal static unsafe ARuntimeClass** Forward(ARuntimeClass** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the address n itself, not the value n points to, into the first eight bytes of h.
    /// </summary>
    internal static unsafe dgd* InitWithPointer(dgd* h, ARuntimeClass** n)
    {
        *(long*)h = (long)n;
        return h;
    }

    internal static unsafe void DestroyPointer(Block48Bytes108** _Obj)
    {
    }

    internal static unsafe dge* AddressOf(dge* _Val)
    {
        return _Val;
    }

    internal static unsafe void DestroyElement(cvk* _Al, dge* _Ptr)
    {
    }

    /// <summary>
    /// Swaps in a new pointer and returns the old one: if the slot holds A and _New_val points to
    /// B, the slot ends up holding B and A is returned. It is done as a plain read followed by a
    /// write.
    /// </summary>
    internal static unsafe Block48Bytes108* Exchange(Block48Bytes108** _Val, void** _New_val)
    {
        long num = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (Block48Bytes108*)num;
    }

    internal static unsafe void DestroyPointer(Block40Bytes90** _Obj)
    {
    }

    internal static unsafe Block40Bytes90* Exchange(Block40Bytes90** _Val, void** _New_val)
    {
        long num = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (Block40Bytes90*)num;
    }

    internal static unsafe void DestroyPointer(Block40Bytes89** _Obj)
    {
    }

    internal static unsafe AString* AddressOf(AString* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// AString elements are destroyed through qey; the allocator argument is ignored.
    /// </summary>
    internal static unsafe void DestroyElement(cxj* _Al, AString* _Ptr)
    {
        qey(_Ptr);
    }

    /// <summary>
    /// Same swap as the other Exchange overloads: read old, write new, return old.
    /// </summary>
    internal static unsafe Block40Bytes89* Exchange(Block40Bytes89** _Val, void** _New_val)
    {
        long num = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (Block40Bytes89*)num;
    }

    internal static unsafe Block48Bytes95* Exchange(Block48Bytes95** _Val, void** _New_val)
    {
        long num = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (Block48Bytes95*)num;
    }

    internal static unsafe Block48Bytes91* Exchange(Block48Bytes91** _Val, void** _New_val)
    {
        long num = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (Block48Bytes91*)num;
    }

    internal static unsafe Block88Bytes98* Exchange(Block88Bytes98** _Val, void** _New_val)
    {
        long num = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (Block88Bytes98*)num;
    }

    internal static unsafe Block88Bytes96* Exchange(Block88Bytes96** _Val, void** _New_val)
    {
        long num = *(long*)_Val;
        *(long*)_Val = *(long*)_New_val;
        return (Block88Bytes96*)num;
    }

    internal static unsafe cvi* AddressOf(cvi* _Val)
    {
        return _Val;
    }

    internal static unsafe czc* AddressOf(czc* _Val)
    {
        return _Val;
    }

    internal static unsafe cze* AddressOf(cze* _Val)
    {
        return _Val;
    }

    internal static unsafe czm* AddressOf(czm* _Val)
    {
        return _Val;
    }

    internal static unsafe dbf* AddressOf(dbf* _Val)
    {
        return _Val;
    }

    internal static unsafe dbh* AddressOf(dbh* _Val)
    {
        return _Val;
    }

    internal static unsafe dbj* AddressOf(dbj* _Val)
    {
        return _Val;
    }

    internal static unsafe dbm* AddressOf(dbm* _Val)
    {
        return _Val;
    }

    internal static unsafe dbo* AddressOf(dbo* _Val)
    {
        return _Val;
    }

    internal static unsafe dcc* AddressOf(dcc* _Val)
    {
        return _Val;
    }

    internal static unsafe dce* AddressOf(dce* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Move returns the same pointer; no bytes are copied or cleared.
    /// </summary>
    internal static unsafe czm* Move(czm* _Val)
    {
        return _Val;
    }

    internal static unsafe dbj* Move(dbj* _Val)
    {
        return _Val;
    }

    internal static unsafe dbm* Move(dbm* _Val)
    {
        return _Val;
    }

    internal static unsafe dbo* Move(dbo* _Val)
    {
        return _Val;
    }

    internal static unsafe dce* Move(dce* _Val)
    {
        return _Val;
    }

    internal static unsafe czc* Move(czc* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// poa runs first in every case. If flag bit 1 is set the memory is also freed: pny when bit 4
    /// is clear, or delete with size 56 when bit 4 is set. Flags 0 only runs poa, 1 adds pny, 5
    /// adds delete(h, 56). h is returned either way, even after freeing.
    /// </summary>
    internal static unsafe void* ScalarDeletingDestructor(IndexPlusPick* h, uint flags)
    {
        poa(h);
        if ((flags & 1u) != 0)
        {
            if ((flags & 4u) == 0)
            {
                pny(h);
            }
            else
            {
                delete(h, 56uL);
            }
        }
        return h;
    }

    /// <summary>
    /// Same flag handling as the IndexPlusPick version, with pnx for destruction and pnv or
    /// delete(h, 56) for freeing.
    /// </summary>
    internal static unsafe void* ScalarDeletingDestructor(PickPlusIndex* h, uint flags)
    {
        pnx(h);
        if ((flags & 1u) != 0)
        {
            if ((flags & 4u) == 0)
            {
                pnv(h);
            }
            else
            {
                delete(h, 56uL);
            }
        }
        return h;
    }

    /// <summary>
    /// Sets the iterator to the node address; the list argument is not stored.
    /// </summary>
    internal static unsafe Block8Bytes35* InitListIterator(Block8Bytes35* h, Block40Bytes101* node, dbf* list)
    {
        *(long*)h = (long)node;
        return h;
    }

    internal static unsafe Block8Bytes34* InitListIterator(Block8Bytes34* h, Block32Bytes100* node, dbh* list)
    {
        *(long*)h = (long)node;
        return h;
    }

    internal static unsafe Block8Bytes36* InitListIterator(Block8Bytes36* h, Block32Bytes102* node, byp* list)
    {
        *(long*)h = (long)node;
        return h;
    }

    internal static unsafe void DestroyOpaque(Opaque16Struct04* h)
    {
    }

    internal static unsafe void DestroyOpaque(Opaque16Struct18* h)
    {
    }

    /// <summary>
    /// Returns the opposite of ohu for the same pair, so it is true exactly when ohu reports false.
    /// </summary>
    internal static unsafe bool NotEquals(Opaque16Struct40* h, Opaque16Struct04* x)
    {
        return !ohu(h, x);
    }

    /// <summary>
    /// Unequal when the stored element addresses differ.
    /// </summary>
    internal static unsafe bool IteratorNotEquals(std70.dgj* h, std70.dgj* _Right)
    {
        return *(long*)h != *(long*)_Right;
    }

    /// <summary>
    /// Steps one eight-byte pointer slot: an iterator at 0x2000 moves to 0x2008. No bounds are
    /// checked, so stop by comparing against an end iterator.
    /// </summary>
    internal static unsafe std70.dgj* IncrementIterator(std70.dgj* h)
    {
        *(long*)h += 8L;
        return h;
    }

    /// <summary>
    /// The stored address is the element slot itself, returned as GCurve** without reading it.
    /// </summary>
    internal static unsafe GCurve** Dereference(std70.dgj* h)
    {
        return (GCurve**)(*(long*)h);
    }

    internal static unsafe dgq* InitListIterator(dgq* h, Block32Bytes100* _Pnode, dbh* _Plist)
    {
        *(long*)h = (long)_Pnode;
        return h;
    }

    internal static unsafe dgr* InitListIterator(dgr* h, Block32Bytes102* _Pnode, byp* _Plist)
    {
        *(long*)h = (long)_Pnode;
        return h;
    }

    internal static unsafe dgs* InitListIterator(dgs* h, Block40Bytes101* _Pnode, dbf* _Plist)
    {
        *(long*)h = (long)_Pnode;
        return h;
    }

    /// <summary>
    /// Orders keys by their pointer values compared as unsigned 64-bit numbers, so the order
    /// follows addresses; the comparer object h is not read.
    /// </summary>
    internal static unsafe bool IsLess(dgt* h, ARuntimeClass** _Left, ARuntimeClass** _Right)
    {
        return *(ulong*)_Left < *(ulong*)_Right;
    }

    /// <summary>
    /// Tree data and key comparer (GetKeyComparer below) are both the same address as the
    /// container, only typed differently.
    /// </summary>
    internal static unsafe cvi* GetTreeData(cvj* h)
    {
        return (cvi*)h;
    }

    internal static unsafe dgt* GetKeyComparer(cvj* h)
    {
        return (dgt*)h;
    }

    /// <summary>
    /// Allocation is passed to qex with the count, the constant 16 and a null hint; the allocator
    /// argument isn't read.
    /// </summary>
    internal static unsafe cbf* Allocate(cbe* allocator, ulong count)
    {
        return (cbf*)qex(count, 16uL, null);
    }

    internal static unsafe cdd* Allocate(cdc* allocator, ulong count)
    {
        return (cdd*)qex(count, 16uL, null);
    }

    internal static unsafe cdg* Allocate(cdf* allocator, ulong count)
    {
        return (cdg*)qex(count, 16uL, null);
    }

    /// <summary>
    /// Returns the pointer stored in the first eight bytes of h.
    /// </summary>
    internal static unsafe cgj* GetFirstPointer(bre* h)
    {
        return (cgj*)(*(long*)h);
    }

    /// <summary>
    /// Stores pqd's transform of the first pointer into n, unlike CopyFirstPointer, which copies
    /// the raw value.
    /// </summary>
    internal static unsafe std70.dgj* TranslateFirstPointer(beu* h, std70.dgj* n)
    {
        *(long*)n = pqd(*(long*)h);
        return n;
    }

    internal static unsafe std70.dgj* CopyFirstPointer(beu* h, std70.dgj* n)
    {
        *(long*)n = *(long*)h;
        return n;
    }

    /// <summary>
    /// Empty state is a zero stored pointer.
    /// </summary>
    internal static unsafe Block8Bytes85* InitAfkEmpty(Block8Bytes85* h)
    {
        *(long*)h = 0L;
        return h;
    }

    internal static unsafe Block8Bytes40* InitAfjEmpty(Block8Bytes40* h)
    {
        *(long*)h = 0L;
        return h;
    }

    internal static unsafe void DestroyOpaque(Opaque16Struct41* h)
    {
    }

    internal static unsafe void DestroyOpaque(Opaque16Struct40* h)
    {
    }

    /// <summary>
    /// Initialization is done by oka on the same memory viewed as dgv, and h is returned.
    /// </summary>
    internal static unsafe Block8Bytes85* InitAfkWrapped(Block8Bytes85* h)
    {
        oka((dgv*)h);
        return h;
    }

    /// <summary>
    /// Zeroes the stored pointer, the same empty state set by InitAfkEmpty.
    /// </summary>
    internal static unsafe dgv* InitDgvEmpty(dgv* h)
    {
        *(long*)h = 0L;
        return h;
    }

    /// <summary>
    /// Equal when both hold the same element address; paired with IteratorNotEquals above.
    /// </summary>
    internal static unsafe bool IteratorEquals(std70.dgj* h, std70.dgj* _Right)
    {
        return *(long*)h == *(long*)_Right;
    }

    /// <summary>
    /// Points the iterator at the given slot, so Dereference returns _Ptr unchanged.
    /// </summary>
    internal static unsafe std70.dgj* InitVectorIterator(std70.dgj* h, GCurve** _Ptr)
    {
        *(long*)h = (long)_Ptr;
        return h;
    }

    internal static unsafe dgt* GetKeyComparer(dgw* h)
    {
        return (dgt*)h;
    }

    /// <summary>
    /// Same as the two-argument overload, except that the caller's hint is passed to qex instead of
    /// null.
    /// </summary>
    internal static unsafe cdg* Allocate(cdf* allocator, ulong nObjects, void* hint)
    {
        return (cdg*)qex(nObjects, 16uL, hint);
    }
}
