/*
 * Converts values between managed Revit proxy objects and native Revit/IFC structures, and adds
 * the low-level helpers those conversions rely on. Four native entry points are imported: one
 * lowers a reference count, one resolves a proxy link to its target, one exposes a string's
 * character buffer and one frees a block. Most other helpers reinterpret a holder pointer as
 * another view of the same address, test whether the first 64-bit word is zero, or hand a buffer
 * to the native free routine. The Convert* and Marshal* methods are thin wrappers: each forwards
 * the managed object, the native pointer and, when going to native, the
 * ManagedProxyToNativeParameter to the routine that does the real copy. Scalar values such as
 * doubles, ints, bools and enums are copied directly through the pointer.
 */
using NativeLayout;
using NativeLayoutDetail;
using NativeLayouts;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.IFC;

internal unsafe partial class Module1
{
    /// <summary>
    /// Native call that lowers the reference count of the object at p0; the returned int is the
    /// native result, which the release helpers below discard.
    /// </summary>
    [DllImport("", EntryPoint = "quu", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int DecrementRefCount(OdRefCounter* p0);

    /// <summary>
    /// Native call that takes a proxy link and returns the object it refers to; GetSnapshotHolder
    /// and GetSessionSnapshot reinterpret their argument as a ProxyLink before calling it and cast
    /// the result back.
    /// </summary>
    [DllImport("", EntryPoint = "qpv", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ReferenceableClass* ResolveProxyLink(ProxyLink* p0);

    /// <summary>
    /// Native call returning a pointer to the UTF-16 characters of a native AString;
    /// ConvertStringToManaged copies from this pointer at once, so the pointer is not kept.
    /// </summary>
    [DllImport("", EntryPoint = "pvo", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern char* GetStringBuffer(AString* p0);

    /// <summary>
    /// Native call that releases a block of memory; every DeallocateStorage and
    /// DeallocateBufferStorage helper passes only its p argument here.
    /// </summary>
    [DllImport("", EntryPoint = "vqt", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void FreeNative(void* p0);

    /// <summary>
    /// Gives the storage view of a holder: the cast keeps the same address, so the holder and its
    /// storage must share one layout starting at offset zero.
    /// </summary>
    internal static ContainerStorage1* AsContainerStorage1(ContainerHolder1* h)
    {
        return (ContainerStorage1*)h;
    }

    /// <summary>
    /// Treats the holder's first word as the slot holding a pointer to the first item; ItemSlot1
    /// returns the same address, so both see the same slot.
    /// </summary>
    internal static ContainerItem1** FirstItemSlot1(ContainerHolder1* h)
    {
        return (ContainerItem1**)h;
    }

    /// <summary>
    /// Returns true when the first 64-bit word of the holder is nonzero, the same word
    /// FirstItemSlot1 exposes as the first item pointer; a zeroed holder gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasItems1(ContainerHolder1* h)
    {
        return (*(long*)h != 0);
    }

    /// <summary>
    /// The body is empty, so calling it changes no memory; only DeallocateStorage1 passes a block
    /// to FreeNative for this storage type.
    /// </summary>
    internal static void DestroyStorage1(ContainerStorage1* h)
    {
    }

    /// <summary>
    /// Reinterprets an eight-byte opaque struct as buffer storage at the same address; no data is
    /// copied or checked.
    /// </summary>
    internal static BufferStorage1* AsBufferStorage1(Opaque8Struct03* h)
    {
        return (BufferStorage1*)h;
    }

    internal static void DestroyBufferStorage1(BufferStorage1* h)
    {
    }

    /// <summary>
    /// Same-address cast from an iterator source to its base view, so the source must begin with
    /// the base layout.
    /// </summary>
    internal static IteratorBase1* AsIteratorBase1(IteratorSource1* h)
    {
        return (IteratorBase1*)h;
    }

    internal static BufferStorage2* AsBufferStorage2(Opaque8Struct04* h)
    {
        return (BufferStorage2*)h;
    }

    internal static void DestroyBufferStorage2(BufferStorage2* h)
    {
    }

    internal static IteratorBase2* AsIteratorBase2(IteratorSource2* h)
    {
        return (IteratorBase2*)h;
    }

    internal static BufferStorage3* AsBufferStorage3(Opaque8Struct08* h)
    {
        return (BufferStorage3*)h;
    }

    internal static void DestroyBufferStorage3(BufferStorage3* h)
    {
    }

    internal static IteratorBase3* AsIteratorBase3(IteratorSource3* h)
    {
        return (IteratorBase3*)h;
    }

    internal static BufferStorage4* AsBufferStorage4(BufferHolder4* h)
    {
        return (BufferStorage4*)h;
    }

    internal static void DestroyBufferStorage4(BufferStorage4* h)
    {
    }

    internal static IteratorBase4* AsIteratorBase4(IteratorSource4* h)
    {
        return (IteratorBase4*)h;
    }

    internal static BufferStorage5* AsBufferStorage5(Opaque8Struct02* h)
    {
        return (BufferStorage5*)h;
    }

    internal static void DestroyBufferStorage5(BufferStorage5* h)
    {
    }

    internal static IteratorBase5* AsIteratorBase5(IteratorSource5* h)
    {
        return (IteratorBase5*)h;
    }

    /// <summary>
    /// The container helpers numbered 2 work like those numbered 1: the storage cast, the
    /// first-item slot and the nonzero check all read from the holder's own address.
    /// </summary>
    internal static ContainerStorage2* AsContainerStorage2(ContainerHolder2* h)
    {
        return (ContainerStorage2*)h;
    }

    internal static ContainerItem2** FirstItemSlot2(ContainerHolder2* h)
    {
        return (ContainerItem2**)h;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasItems2(ContainerHolder2* h)
    {
        // Nonzero first word means true; for example a holder whose first eight bytes are all zero
        // reports no items.
        return (*(long*)h != 0);
    }

    internal static void DestroyStorage2(ContainerStorage2* h)
    {
    }

    /// <summary>
    /// Third container family, using the same pattern: the holder address doubles as storage and as
    /// the first item slot.
    /// </summary>
    internal static ContainerStorage3* AsContainerStorage3(ContainerHolder3* h)
    {
        return (ContainerStorage3*)h;
    }

    internal static ContainerItem3** FirstItemSlot3(ContainerHolder3* h)
    {
        return (ContainerItem3**)h;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasItems3(ContainerHolder3* h)
    {
        return (*(long*)h != 0);
    }

    internal static void DestroyStorage3(ContainerStorage3* h)
    {
    }

    /// <summary>
    /// Fourth container family, built on the same same-address casts and the same zero test of the
    /// first word.
    /// </summary>
    internal static ContainerStorage4* AsContainerStorage4(ContainerHolder4* h)
    {
        return (ContainerStorage4*)h;
    }

    internal static ContainerItem4** FirstItemSlot4(ContainerHolder4* h)
    {
        return (ContainerItem4**)h;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasItems4(ContainerHolder4* h)
    {
        return (*(long*)h != 0);
    }

    internal static void DestroyStorage4(ContainerStorage4* h)
    {
    }

    /// <summary>
    /// Buffer storage view for the sixth buffer holder; DeallocateBufferStorage6 is the matching
    /// release that calls FreeNative.
    /// </summary>
    internal static BufferStorage6* AsBufferStorage6(BufferHolder6* h)
    {
        return (BufferStorage6*)h;
    }

    internal static void DestroyBufferStorage6(BufferStorage6* h)
    {
    }

    /// <summary>
    /// Views a 16-byte block as a pair base at the same address; AsPairBaseFromSource does the same
    /// for a PairSource.
    /// </summary>
    internal static PairBase* AsPairBase(Block16Bytes19* h)
    {
        return (PairBase*)h;
    }

    internal static BufferStorage7* AsBufferStorage7(BufferHolder7* h)
    {
        return (BufferStorage7*)h;
    }

    internal static void DestroyBufferStorage7(BufferStorage7* h)
    {
    }

    internal static IteratorBase6* AsIteratorBase6(IteratorSource6* h)
    {
        return (IteratorBase6*)h;
    }

    /// <summary>
    /// Resolves the binding list through the native proxy link and reads the result as a snapshot
    /// holder; the argument must be laid out as a ProxyLink for the cast to hold.
    /// </summary>
    internal static SnapshotHolder* GetSnapshotHolder(ParamBindingList* h)
    {
        return (SnapshotHolder*)ResolveProxyLink((ProxyLink*)h);
    }

    /// <summary>
    /// Same resolution path as GetSnapshotHolder, but the input is a single binding and the result
    /// is read as a session snapshot.
    /// </summary>
    internal static SessionSnapshot* GetSessionSnapshot(ParamBinding* h)
    {
        return (SessionSnapshot*)ResolveProxyLink((ProxyLink*)h);
    }

    /// <summary>
    /// Item slot for the fifth container: the holder's address is read as a pointer to an item
    /// pointer.
    /// </summary>
    internal static ContainerItem5** ItemSlot5(ContainerHolder5* h)
    {
        return (ContainerItem5**)h;
    }

    /// <summary>
    /// Only p reaches FreeNative; the storage pointer h and the element count are not used, so the
    /// size of the block does not affect the call.
    /// </summary>
    internal static void DeallocateStorage5(ContainerStorage5* h, void* p, ulong count)
    {
        FreeNative(p);
    }

    internal static ContainerItem6** ItemSlot6(ContainerHolder6* h)
    {
        return (ContainerItem6**)h;
    }

    internal static void DeallocateStorage6(ContainerStorage6* h, void* p, ulong count)
    {
        FreeNative(p);
    }

    /// <summary>
    /// The item slot here comes from an opaque eight-byte struct rather than a named holder, with
    /// the same same-address cast.
    /// </summary>
    internal static ContainerItem7** ItemSlot7(Opaque8Struct07* h)
    {
        return (ContainerItem7**)h;
    }

    internal static void DeallocateStorage7(ContainerStorage7* h, void* p, ulong count)
    {
        FreeNative(p);
    }

    internal static ContainerItem8** ItemSlot8(Opaque8Struct06* h)
    {
        return (ContainerItem8**)h;
    }

    internal static void DeallocateStorage8(ContainerStorage8* h, void* p, ulong count)
    {
        FreeNative(p);
    }

    internal static ContainerItem9** ItemSlot9(ContainerHolder9* h)
    {
        return (ContainerItem9**)h;
    }

    internal static void DeallocateStorage9(ContainerStorage9* h, void* p, ulong count)
    {
        FreeNative(p);
    }

    internal static ContainerItem10** ItemSlot10(ContainerHolder10* h)
    {
        return (ContainerItem10**)h;
    }

    internal static void DeallocateStorage10(ContainerStorage10* h, void* p, ulong count)
    {
        FreeNative(p);
    }

    /// <summary>
    /// Returns the same address as FirstItemSlot1, so writes through either pointer change the same
    /// slot.
    /// </summary>
    internal static ContainerItem1** ItemSlot1(ContainerHolder1* h)
    {
        return (ContainerItem1**)h;
    }

    internal static void DeallocateStorage1(ContainerStorage1* h, void* p, ulong count)
    {
        FreeNative(p);
    }

    /// <summary>
    /// Buffer deallocators follow the container ones: h and count are ignored and p alone is handed
    /// to FreeNative.
    /// </summary>
    internal static void DeallocateBufferStorage1(BufferStorage1* h, void* p, ulong count)
    {
        FreeNative(p);
    }

    internal static void DeallocateBufferStorage2(BufferStorage2* h, void* p, ulong count)
    {
        FreeNative(p);
    }

    internal static void DeallocateBufferStorage3(BufferStorage3* h, void* p, ulong count)
    {
        FreeNative(p);
    }

    internal static void DeallocateBufferStorage4(BufferStorage4* h, void* p, ulong count)
    {
        FreeNative(p);
    }

    internal static void DeallocateBufferStorage5(BufferStorage5* h, void* p, ulong count)
    {
        FreeNative(p);
    }

    /// <summary>
    /// Item slot and deallocator pairs for containers 2 to 4 repeat the pattern: same-address slot
    /// cast, and FreeNative on p only.
    /// </summary>
    internal static ContainerItem2** ItemSlot2(ContainerHolder2* h)
    {
        return (ContainerItem2**)h;
    }

    internal static void DeallocateStorage2(ContainerStorage2* h, void* p, ulong count)
    {
        FreeNative(p);
    }

    internal static ContainerItem3** ItemSlot3(ContainerHolder3* h)
    {
        return (ContainerItem3**)h;
    }

    internal static void DeallocateStorage3(ContainerStorage3* h, void* p, ulong count)
    {
        FreeNative(p);
    }

    internal static ContainerItem4** ItemSlot4(ContainerHolder4* h)
    {
        return (ContainerItem4**)h;
    }

    internal static void DeallocateStorage4(ContainerStorage4* h, void* p, ulong count)
    {
        FreeNative(p);
    }

    internal static void DeallocateBufferStorage6(BufferStorage6* h, void* p, ulong count)
    {
        FreeNative(p);
    }

    /// <summary>
    /// Reads a PairSource at its own address as a PairBase, matching AsPairBase for the 16-byte
    /// block.
    /// </summary>
    internal static PairBase* AsPairBaseFromSource(PairSource* h)
    {
        return (PairBase*)h;
    }

    /// <summary>
    /// The body is empty, so no work is done on the tree node passed in.
    /// </summary>
    internal static void DestroyTreeNode(TreeAllocator* h, Block40Bytes97* _Ptr)
    {
    }

    internal static void DeallocateBufferStorage7(BufferStorage7* h, void* p, ulong count)
    {
        FreeNative(p);
    }

    /// <summary>
    /// Reads the buffer as a reference counter at its start address and lowers its count by one;
    /// the count returned by the native call is not checked.
    /// </summary>
    internal static void ReleaseFlushBuffer(FlushStore.Buffer* h)
    {
        DecrementRefCount((OdRefCounter*)h);
    }

    /// <summary>
    /// Same release as ReleaseFlushBuffer for a memory-store buffer: the buffer's address is
    /// reinterpreted as the counter.
    /// </summary>
    internal static void ReleaseMemoryBuffer(MemoryStore.Buffer* h)
    {
        DecrementRefCount((OdRefCounter*)h);
    }

    /// <summary>
    /// Null test by value: the first eight bytes of the handle are read as a long and zero means
    /// null; the nullPointer argument is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNull(NativeHandleAqp* x, void* nullPointer)
    {
        return *(long*)x == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNull(UniqueHandle* x, void* nullPointer)
    {
        return *(long*)x == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNull(NativeHandleAsi* x, void* nullPointer)
    {
        return *(long*)x == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNull(NativeHandleAsn* x, void* nullPointer)
    {
        return *(long*)x == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNull(NativeHandleAso* x, void* nullPointer)
    {
        return *(long*)x == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNull(NativeHandleAsp* x, void* nullPointer)
    {
        return *(long*)x == 0;
    }

    /// <summary>
    /// The IsNull overloads for the native record types use the same check: only the first 64-bit
    /// word is compared with zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNull(NativeRecord11* x, void* nullPointer)
    {
        return *(long*)x == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNull(NativeRecord12* x, void* nullPointer)
    {
        return *(long*)x == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNull(NativeRecord14* x, void* nullPointer)
    {
        return *(long*)x == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNull(NativeRecord56* x, void* nullPointer)
    {
        return *(long*)x == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNull(NativeRecord64* x, void* nullPointer)
    {
        return *(long*)x == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNull(NativeRecord89* x, void* nullPointer)
    {
        return *(long*)x == 0;
    }

    /// <summary>
    /// Forwards to MarshalDocumentToNative, which fills the native document pointer; the conversion
    /// parameter passes through unchanged.
    /// </summary>
    internal static void ConvertDocumentToNative(ref DocumentProxy managedObj, ADocument** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        MarshalDocumentToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Plain value copy into native memory; the conversion parameter is unused for scalars.
    /// </summary>
    internal static void MarshalDoubleToNative(ref double managedObj, double* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = managedObj;
    }

    internal static void ConvertRangeToNative(ref IFCRangeProxy managedObj, IFCRange** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        RangeToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Reads the native double straight into the ref argument, with no conversion of units or
    /// precision.
    /// </summary>
    internal static void MarshalDoubleToManaged(double* nativeObj, ref double managedObj)
    {
        managedObj = *nativeObj;
    }

    /// <summary>
    /// h is never assigned; it is passed only for its type, which marks this as an owner conversion
    /// for the transform setter.
    /// </summary>
    internal static void ConvertTransformSetterToManaged(NativeHandleAsp* nativeObj, ref IFCTransformSetterProxy managedObj)
    {
        _api_proxytype_tag_owner h;
        MarshalTransformSetterToManaged(nativeObj, ref managedObj, h);
    }

    internal static void ConvertExporterIfcToNative(ref ExporterIFCProxy managedObj, ExporterIFC** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        MarshalExporterIfcToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// The array tag h carries no data; the list is passed by ref so the marshal routine receives
    /// the caller's variable itself.
    /// </summary>
    internal static void ConvertGeometryObjectListToNative(ref IList<GeometryObjectProxy> managedObj, NativeHandleA* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        _api_proxytype_tag_arr h;
        MarshalGeometryObjectListToNative(ref managedObj, nativeObj, convParam, h);
    }

    internal static void ConvertExtrusionCreationDataToNative(ref IFCExtrusionCreationDataProxy managedObj, IFCExportBodyParams** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ExtrusionCreationDataToNative(managedObj, nativeObj, convParam);
    }

    internal static void ConvertTransformToManaged(NativeRecord89* nativeObj, ref TransformProxy managedObj)
    {
        _api_proxytype_tag_owner h;
        MarshalTransformToManaged(nativeObj, ref managedObj, h);
    }

    internal static void ConvertTransformToNative(ref TransformProxy managedObj, NativeTransform** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        TransformToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Scalar copy from native to managed; int values keep their exact bits.
    /// </summary>
    internal static void MarshalIntFromNative(int* nativeObj, ref int managedObj)
    {
        managedObj = *nativeObj;
    }

    /// <summary>
    /// Writes the managed bool through the native bool pointer in one step with no range check.
    /// </summary>
    internal static void MarshalBoolToNative(ref bool managedObj, bool* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = managedObj;
    }

    internal static void ConvertProductWrapperToManaged(NativeHandleAso* nativeObj, ref IFCProductWrapperProxy managedObj)
    {
        _api_proxytype_tag_owner h;
        MarshalIFCProductWrapperFromNative(nativeObj, ref managedObj, h);
    }

    internal static void ConvertProductWrapperToNative(ref IFCProductWrapperProxy managedObj, IFCAPIProductWrapper** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ProductWrapperToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Set tag: the native handle set is converted into the given ICollection through the set
    /// overload.
    /// </summary>
    internal static void ConvertIfcAnyHandleSetToManaged(NativeHandleSet* nativeObj, ref ICollection<IFCAnyHandleProxy> managedObj)
    {
        _api_proxytype_tag_set h;
        MarshalIfcAnyHandleSetToManaged(nativeObj, ref managedObj, h);
    }

    /// <summary>
    /// Forwards to IfcAnyHandleToManaged with no null check here, so any null handling happens in
    /// that routine.
    /// </summary>
    internal static void MarshalIFCAnyHandleFromNative(IFCAnyHandle* nativeObj, ref IFCAnyHandleProxy managedObj)
    {
        IfcAnyHandleToManaged(nativeObj, ref managedObj);
    }

    internal static void ConvertIfcAnyHandleToNative(ref IFCAnyHandleProxy managedObj, IFCAnyHandle** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        IfcAnyHandleToNative(managedObj, nativeObj, convParam);
    }

    internal static void MarshalIFCExtrusionCreationDataFromNative(IFCExportBodyParams* nativeObj, ref IFCExtrusionCreationDataProxy managedObj)
    {
        ExtrusionCreationDataToManaged(nativeObj, ref managedObj);
    }

    internal static void ConvertLevelInfoToNative(ref IFCLevelInfoProxy managedObj, IFCLevelInfo** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        LevelInfoToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Builds a new ElementIdProxy from a copy of the native ElementId value; nativeObj must point
    /// to a valid ElementId because it is read without checking.
    /// </summary>
    internal static void ConvertElementIdToManaged(ElementId* nativeObj, ref ElementIdProxy managedObj)
    {
        managedObj = new ElementIdProxy(*nativeObj);
    }

    internal static void ConvertExtrusionDataListToManaged(NativeHandleC* nativeObj, ref IList<IFCExtrusionDataProxy> managedObj)
    {
        _api_proxytype_tag_arr h;
        MarshalExtrusionDataListToManaged(nativeObj, ref managedObj, h);
    }

    /// <summary>
    /// Reads one byte and treats any nonzero value as true, so a native byte of 2 still becomes
    /// true and only 0 becomes false.
    /// </summary>
    internal static void MarshalBoolFromNative(bool* nativeObj, ref bool managedObj)
    {
        managedObj = (*(byte*)nativeObj) != 0;
    }

    /// <summary>
    /// Nested list conversion: the native fixed handle becomes a list of lists of geometry objects,
    /// tagged as an array conversion.
    /// </summary>
    internal static void ConvertNestedGeometryObjectListToManaged(FixedHandle8D* nativeObj, ref IList<IList<GeometryObjectProxy>> managedObj)
    {
        _api_proxytype_tag_arr h;
        MarshalNestedGeometryObjectListToManaged(nativeObj, ref managedObj, h);
    }

    internal static void ConvertGeometryObjectListToManaged(NativeHandleA* nativeObj, ref IList<GeometryObjectProxy> managedObj)
    {
        _api_proxytype_tag_arr h;
        MarshalGeometryObjectListToManaged(nativeObj, ref managedObj, h);
    }

    internal static void ConvertIntListToManaged(PointerAgq* nativeObj, ref IList<int> managedObj)
    {
        _api_proxytype_tag_arr h;
        MarshalIntListFromNative(nativeObj, ref managedObj, h);
    }

    internal static void ConvertDoubleListToManaged(CopyHandle* nativeObj, ref IList<double> managedObj)
    {
        _api_proxytype_tag_arr h;
        MarshalDoubleListToManaged(nativeObj, ref managedObj, h);
    }

    internal static void ConvertCurveLoopListToManaged(FixedHandle8K* nativeObj, ref IList<CurveLoopProxy> managedObj)
    {
        _api_proxytype_tag_arr h;
        MarshalCurveLoopListToManaged(nativeObj, ref managedObj, h);
    }

    internal static void ConvertNestedCurveListToManaged(FixedHandle8C* nativeObj, ref IList<IList<CurveProxy>> managedObj)
    {
        _api_proxytype_tag_arr h;
        MarshalNestedCurveListToManaged(nativeObj, ref managedObj, h);
    }

    /// <summary>
    /// After conversion, a non-null face proxy is set read-only; a null result is left as it is, so
    /// callers must check for null.
    /// </summary>
    internal static void MarshalFaceFromNative(GFace* nativeObj, ref FaceProxy managedObj)
    {
        FaceToManaged(nativeObj, ref managedObj);
        if (managedObj != null)
        {
            managedObj.SetReadOnlyInternal(true);
        }
    }

    internal static void ConvertPlaneToManaged(NativeRecord56* nativeObj, ref PlaneProxy managedObj)
    {
        // A zero first word means no native plane: the result is set to null and PlaneToManaged is
        // not called.
        if (*(long*)nativeObj == 0)
        {
            managedObj = null;
        }
        else
        {
            PlaneToManaged(nativeObj, ref managedObj);
        }
    }

    /// <summary>
    /// Same null guard as ConvertPlaneToManaged: CurveLoopToManaged runs only when the handle's
    /// first word is nonzero.
    /// </summary>
    internal static void ConvertCurveLoopToManaged(NativeHandleAqp* nativeObj, ref CurveLoopProxy managedObj)
    {
        if (*(long*)nativeObj == 0)
        {
            managedObj = null;
        }
        else
        {
            CurveLoopToManaged(nativeObj, ref managedObj);
        }
    }

    /// <summary>
    /// Array conversions from here on follow the same shape: an unassigned tag local selects the
    /// array path and the list is filled through ref.
    /// </summary>
    internal static void ConvertXyzListToManaged(NativeXyzArray* nativeObj, ref IList<XYZProxy> managedObj)
    {
        _api_proxytype_tag_arr h;
        MarshalXyzListToManaged(nativeObj, ref managedObj, h);
    }

    internal static void ConvertFaceListToManaged(NativeFaceArray* nativeObj, ref IList<FaceProxy> managedObj)
    {
        _api_proxytype_tag_arr h;
        MarshalFaceListToManaged(nativeObj, ref managedObj, h);
    }

    internal static void ConvertExtrusionDataArrayToManaged(NativeExtrusionDataArray* nativeObj, ref IList<IFCExtrusionDataProxy> managedObj)
    {
        _api_proxytype_tag_arr h;
        MarshalExtrusionDataArrayToManaged(nativeObj, ref managedObj, h);
    }

    internal static void ConvertSolidListToManaged(NativeSolidArray* nativeObj, ref IList<SolidProxy> managedObj)
    {
        _api_proxytype_tag_arr h;
        MarshalSolidListToManaged(nativeObj, ref managedObj, h);
    }

    internal static void ConvertElementToNative(ref ElementProxy managedObj, Element** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        MarshalElementToNative(managedObj, nativeObj, convParam);
    }

    internal static void ConvertRoofBaseToNative(ref RoofBaseProxy managedObj, RoofBase** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        RoofBaseToNative(managedObj, nativeObj, convParam);
    }

    internal static void ConvertRoofComponentsToManaged(NativeRecord64* nativeObj, ref RoofComponentsProxy managedObj)
    {
        _api_proxytype_tag_owner h;
        MarshalRoofComponentsFromNative(nativeObj, ref managedObj, h);
    }

    internal static void ConvertHostObjectToNative(ref HostObjectProxy managedObj, HostObj** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        HostObjectToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// The ownerarr tag marks this list of subcomponent info as an owner array, not a plain array.
    /// </summary>
    internal static void ConvertSubcomponentInfoListToManaged(NativeRecord130* nativeObj, ref IList<HostObjectSubcomponentInfoProxy> managedObj)
    {
        _api_proxytype_tag_ownerarr h;
        MarshalSubcomponentInfoListToManaged(nativeObj, ref managedObj, h);
    }

    internal static void ConvertFamilyToNative(ref FamilyProxy managedObj, Family** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        MarshalFamilyToNative(managedObj, nativeObj, convParam);
    }

    internal static void ConvertArcListToManaged(NativeArcArray* nativeObj, ref IList<ArcProxy> managedObj)
    {
        _api_proxytype_tag_arr h;
        MarshalArcListToManaged(nativeObj, ref managedObj, h);
    }

    internal static void ConvertWallToNative(ref WallProxy managedObj, VWall** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        WallToNative(managedObj, nativeObj, convParam);
    }

    internal static void ConvertFamilyInstanceToNative(ref FamilyInstanceProxy managedObj, FamilyInstance** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        MarshalFamilyInstanceToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// new string(char*) copies characters until the first null character, so the native buffer
    /// must be null-terminated; a null buffer pointer gives an empty string.
    /// </summary>
    internal static void ConvertStringToManaged(AString* nativeObj, ref string managedObj)
    {
        managedObj = new string(GetStringBuffer(nativeObj));
    }

    /// <summary>
    /// The enum is written as a 32-bit int through the pointer, so for example a managed value of 3
    /// is stored as the int 3; the native enum must be four bytes wide.
    /// </summary>
    internal static void ConvertProjectLevelGuidTypeToNative(ref IFCProjectLevelGUIDTypeProxy managedObj, IFCProjectLevelGUIDType.Enum* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        * (int*) nativeObj = (int)managedObj;
    }

    /// <summary>
    /// Scalar copy into native memory; the conversion parameter is not used.
    /// </summary>
    internal static void MarshalIntToNative(ref int managedObj, int* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *nativeObj = managedObj;
    }

    /// <summary>
    /// Managed-to-native list conversion: the tag comes after convParam, and the list is passed by
    /// ref to the array overload.
    /// </summary>
    internal static void ConvertCurveLoopListToNative(ref IList<CurveLoopProxy> managedObj, FixedHandle8K* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        _api_proxytype_tag_arr h;
        MarshalCurveLoopListToNative(ref managedObj, nativeObj, convParam, h);
    }

    internal static void ConvertLegacyStairOrRampToManaged(NativeRecord11* nativeObj, ref IFCLegacyStairOrRampProxy managedObj)
    {
        _api_proxytype_tag_owner h;
        MarshalLegacyStairOrRampFromNative(nativeObj, ref managedObj, h);
    }

    internal static void ConvertNestedCurveLoopListToManaged(FixedHandle8B* nativeObj, ref IList<IList<CurveLoopProxy>> managedObj)
    {
        _api_proxytype_tag_arr h;
        MarshalNestedCurveLoopListToManaged(nativeObj, ref managedObj, h);
    }

    internal static void ConvertCurveLoopToNative(ref CurveLoopProxy managedObj, CurveLoop** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        MarshalCurveLoopToNative(managedObj, nativeObj, convParam);
    }

    internal static void ConvertXyzToNative(ref XYZProxy managedObj, XYZUtils.XYZ* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        XyzToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Owned array tag: the native record is read as an owner array of curve loops.
    /// </summary>
    internal static void ConvertOwnedCurveLoopListToManaged(NativeRecord116* nativeObj, ref IList<CurveLoopProxy> managedObj)
    {
        _api_proxytype_tag_ownerarr h;
        MarshalOwnedCurveLoopListToManaged(nativeObj, ref managedObj, h);
    }

    internal static void ConvertGeometryInfoToNative(ref IFCGeometryInfoProxy managedObj, IFCAPIGeometryInfo** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        GeometryInfoToNative(managedObj, nativeObj, convParam);
    }

    internal static void ConvertGeometryObjectToNative(ref GeometryObjectProxy managedObj, GNode** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        GeometryObjectToNative(managedObj, nativeObj, convParam);
    }

    internal static void MarshalFamilySymbolFromNative(FamilySymbol* nativeObj, ref FamilySymbolProxy managedObj)
    {
        FamilySymbolToManaged(nativeObj, ref managedObj);
    }

    internal static void ConvertFamilySymbolToNative(ref FamilySymbolProxy managedObj, FamilySymbol** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        MarshalFamilySymbolToNative(managedObj, nativeObj, convParam);
    }

    internal static void ConvertSolidToNative(ref SolidProxy managedObj, Geometry** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        MarshalSolidToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Zero first word yields a null CurveProxy without calling CurveToManaged, matching the IsNull
    /// check for UniqueHandle.
    /// </summary>
    internal static void ConvertCurveToManaged(UniqueHandle* nativeObj, ref CurveProxy managedObj)
    {
        if (*(long*)nativeObj == 0)
        {
            managedObj = null;
        }
        else
        {
            CurveToManaged(nativeObj, ref managedObj);
        }
    }

    /// <summary>
    /// Like MarshalFaceFromNative: a non-null geometry element proxy is set read-only after
    /// conversion, and null is returned unchanged.
    /// </summary>
    internal static void MarshalGeometryElementFromNative(NativeGeometryElement* nativeObj, ref GeometryElementProxy managedObj)
    {
        GeometryElementToManaged(nativeObj, ref managedObj);
        if (managedObj != null)
        {
            managedObj.SetReadOnlyInternal(true);
        }
    }

    internal static void ConvertCurveToNative(ref CurveProxy managedObj, GCurve** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        MarshalCurveToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Opening data is also read with the ownerarr tag, the same path as subcomponent info and
    /// owned curve loops.
    /// </summary>
    internal static void ConvertOpeningDataListToManaged(NativeRecord132* nativeObj, ref IList<IFCOpeningDataProxy> managedObj)
    {
        _api_proxytype_tag_ownerarr h;
        MarshalOpeningDataListToManaged(nativeObj, ref managedObj, h);
    }

    internal static void ConvertElementIdToNative(ref ElementIdProxy managedObj, ElementId* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ElementIdToNative(managedObj, nativeObj, convParam);
    }

    internal static void ConvertGeometryElementToNative(ref GeometryElementProxy managedObj, NativeGeometryElement** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        GeometryElementToNative(managedObj, nativeObj, convParam);
    }

    internal static void ConvertTransformSetterToNative(ref IFCTransformSetterProxy managedObj, IFCAPITmpTrfSetter** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        TransformSetterToNative(managedObj, nativeObj, convParam);
    }

    internal static void ConvertPlaneToNative(ref PlaneProxy managedObj, Plane** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        PlaneToNative(managedObj, nativeObj, convParam);
    }

    internal static void ConvertIfcAnyHandleListToManaged(NativeHandleD* nativeObj, ref IList<IFCAnyHandleProxy> managedObj)
    {
        _api_proxytype_tag_arr h;
        MarshalIfcAnyHandleListFromNative(nativeObj, ref managedObj, h);
    }

    internal static void ConvertNestedOwnedCurveLoopListToManaged(NativeHandleE* nativeObj, ref IList<IList<CurveLoopProxy>> managedObj)
    {
        _api_proxytype_tag_arr h;
        MarshalNestedOwnedCurveLoopListToManaged(nativeObj, ref managedObj, h);
    }

    internal static void ConvertExtrusionCreationDataListToManaged(NativeHandleF* nativeObj, ref IList<IFCExtrusionCreationDataProxy> managedObj)
    {
        _api_proxytype_tag_arr h;
        MarshalExtrusionCreationDataListFromNative(nativeObj, ref managedObj, h);
    }

    /// <summary>
    /// Reverse of ConvertIfcAnyHandleListToManaged: the same NativeHandleD type is filled from the
    /// managed list.
    /// </summary>
    internal static void ConvertIfcAnyHandleListToNative(ref IList<IFCAnyHandleProxy> managedObj, NativeHandleD* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        _api_proxytype_tag_arr h;
        MarshalIfcAnyHandleListToNative(ref managedObj, nativeObj, convParam, h);
    }

    internal static void ConvertNestedCurveLoopListToNative(ref IList<IList<CurveLoopProxy>> managedObj, FixedHandle8B* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        _api_proxytype_tag_arr h;
        MarshalNestedCurveLoopListToNative(ref managedObj, nativeObj, convParam, h);
    }

    internal static void ConvertSpatialElementToNative(ref SpatialElementProxy managedObj, RoomElem** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        RoomElementToNative(managedObj, nativeObj, convParam);
    }

    internal static void ConvertSpatialElementBoundaryOptionsToNative(ref SpatialElementBoundaryOptionsProxy managedObj, SpatialElementBoundaryOptions** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        SpatialElementBoundaryOptionsToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Same int-width enum write as the project-level GUID type: the managed value's integer is
    /// stored directly with no range check.
    /// </summary>
    internal static void ConvertConnectedWallDataLocationToNative(ref IFCConnectedWallDataLocationProxy managedObj, IFCConnectedWallDataLocation.Enum* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    internal static void ConvertConnectedWallDataListToManaged(NativeConnectedWallDataArray* nativeObj, ref IList<IFCConnectedWallDataProxy> managedObj)
    {
        _api_proxytype_tag_arr h;
        MarshalConnectedWallDataListToManaged(nativeObj, ref managedObj, h);
    }

    internal static void ConvertFamilyInstanceListToManaged(NativeFamilyInstanceArray* nativeObj, ref IList<FamilyInstanceProxy> managedObj)
    {
        _api_proxytype_tag_arr h;
        MarshalFamilyInstanceListToManaged(nativeObj, ref managedObj, h);
    }

    /// <summary>
    /// Set conversion of element ids into an ICollection, using the set tag like the IFC handle
    /// set.
    /// </summary>
    internal static void ConvertElementIdSetToManaged(NativeElementIdSet* nativeObj, ref ICollection<ElementIdProxy> managedObj)
    {
        _api_proxytype_tag_set h;
        MarshalElementIdSetToManaged(nativeObj, ref managedObj, h);
    }

    internal static void ConvertCurveElementToNative(ref CurveElementProxy managedObj, CurveElem** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        MarshalCurveElementToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Forwards to StringToNative, which fills the native AString; the copy rules are set by that
    /// routine, not here.
    /// </summary>
    internal static void ConvertStringToNative(ref string managedObj, AString* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        StringToNative(managedObj, nativeObj, convParam);
    }
}
