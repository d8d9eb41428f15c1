/*
 * Thin unsafe helpers that work on native section, material and container memory through raw
 * pointers, each usually making a single call or a single pointer operation. Most take a record or
 * container pointer and do one of three things: hand it back unchanged, forward it to a native
 * routine, or read or write its first 64-bit word. The Free* helpers always run a cleanup call
 * first and release the block, at a fixed byte size, only when bit 0 of flags is set, so one entry
 * serves both in-place teardown and full deletion. Iterators, handles and cursors are each a
 * single node or element pointer: Init* stores it, Reset* zeroes it, equality compares it, and the
 * *Value accessors read the payload 0x20 bytes past it. Vector element access adds a scaled index
 * to the base pointer held in the container's first word, and CRT-style result codes are turned
 * into MFC exceptions by SecureCopy and AfxCrtErrorCheck.
 */
using System.Runtime.InteropServices;

partial class Module1
{
    /// <summary>
    /// Runs exf on the object, then frees its 0x20-byte block only when bit 0 of flags is set. With
    /// flags 0 the memory stays with the caller. The same address is returned in both cases, so
    /// after a freeing call the result must not be dereferenced.
    /// </summary>
    internal static unsafe void* ReleaseFileControl(CFileCtrl* self, uint flags)
    {
        exf(self);
        if ((flags & 1u) != 0u)
        {
            delete(self, 0x20ul);
        }

        return self;
    }

    /// <summary>
    /// The body is empty, so nothing is written to dc, whatever dump context is passed.
    /// </summary>
    internal static unsafe void DumpObject(CObject* self, CDumpContext* dc)
    {
    }

    internal static unsafe void ResetObject(CObject* self)
    {
    }
    /// <summary>
    /// ifa reports how many bytes it read, and anything short of nCount raises an archive exception
    /// with code 3. A caller that returns normally therefore always has exactly nCount bytes in
    /// lpBuf.
    /// </summary>
    internal static unsafe void ReadArchiveExact(CArchive* self, void* lpBuf, uint nCount)
    {
        if (ifa(self, lpBuf, nCount) != nCount)
            AfxThrowArchiveException(3, null);
    }

    /// <summary>
    /// Maps eyr's result code to MFC exceptions. 0 and 0x50 return quietly, 12 raises a memory
    /// exception, and any other value raises an invalid-argument exception. It uses the same
    /// mapping as AfxCrtErrorCheck but returns nothing.
    /// </summary>
    internal static unsafe void SecureCopy(void* _S1, ulong _S1max, void* _S2, ulong _N)
    {
        int result = eyr(_S1, _S1max, _S2, _N);
        switch (result)
        {
            case 0:
            case 0x50:
                return;
            case 12:
                AfxThrowMemoryException();
                return;
            default:
                AfxThrowInvalidArgException();
                return;
        }
    }

    /// <summary>
    /// Returns _Where unchanged and never reads _Size, so no memory is obtained here. The caller
    /// must already own at least _Size bytes at _Where.
    /// </summary>
    internal static unsafe void* Allocate(ulong _Size, void* _Where) => _Where;

    internal static unsafe void FreeMemory(void* p) => delete(p);

    /// <summary>
    /// Neither writes to nor reads from the archive, so its position is unchanged after the call.
    /// </summary>
    internal static unsafe void SerializeObject(CObject* self, CArchive* ar)
    {
    }

    internal static unsafe void ClearObject(CObject* self)
    {
    }

    internal static unsafe CObject* ObjectIdentity(CObject* self) => self;

    /// <summary>
    /// Overwrites the 8 bytes at self with 0, whatever they held before, and returns self so the
    /// call can be chained.
    /// </summary>
    internal static unsafe ATL.CTime* ZeroTime(ATL.CTime* self)
    {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// CRect derives from tagRECT, so the cast lets CopyRect write the four coordinates straight
    /// into self.
    /// </summary>
    internal static unsafe CRect* CopyRectangle(CRect* self, tagRECT* lpSrcRect)
    {
        CopyRect((tagRECT*)self, lpSrcRect);
        return self;
    }

    /// <summary>
    /// Returns error unchanged for 0 and 0x50. For 12 and for anything else, such as 22, the MFC
    /// throw helpers raise an exception, so the return after them is never reached.
    /// </summary>
    internal static int AfxCrtErrorCheck(int error)
    {
        switch (error)
        {
            case 0:
            case 0x50:
                return error;
            case 12:
                AfxThrowMemoryException();
                return error;
            default:
                AfxThrowInvalidArgException();
                return error;
        }
    }

    /// <summary>
    /// Uses two passes with code page 0 and a length of -1, so the source must be null-terminated.
    /// The first call, with a null buffer, returns the number of wide characters needed including
    /// the terminator. For example "abc" needs 4: with size 3 the method returns 0, and with size 4
    /// it converts and returns 1.
    /// </summary>
    internal static unsafe int MByteToUnicode(sbyte* multiByteStr, char* unicodeStr, uint size)
    {
        uint num = (uint)MultiByteToWideChar(0U, 0U, multiByteStr, -1, null, 0);
        // size counts wide characters, not bytes. When it is too small, unicodeStr is never
        // written.
        if (size < num)
            return 0;
        MultiByteToWideChar(0U, 0U, multiByteStr, -1, unicodeStr, (int)num);
        return 1;
    }

    /// <summary>
    /// Like the other Init* helpers, this returns self without writing anything, so the record
    /// keeps whatever bytes it already held.
    /// </summary>
    internal static unsafe T_SECT_STIFFNESS* InitStiffness(T_SECT_STIFFNESS* self) => self;

    /// <summary>
    /// eyu receives self as the first argument and src as the second. Returning self lets the call
    /// be used like an assignment expression.
    /// </summary>
    internal static unsafe T_SECT_STIFFNESS* CopyStiffness(T_SECT_STIFFNESS* self, T_SECT_STIFFNESS* src)
    {
        eyu(self, src);
        return self;
    }

    internal static unsafe T_GSEC_VERTEX* InitGeneralVertex(T_GSEC_VERTEX* self) => self;

    /// <summary>
    /// Both polygons are passed to faw as SectionPolygonBase pointers; the result is self.
    /// </summary>
    internal static unsafe T_GSEC_POLYGON* CopyGeneralPolygon(T_GSEC_POLYGON* self, T_GSEC_POLYGON* crData)
    {
        faw((SectionPolygonBase*)self, (SectionPolygonBase*)crData);
        return self;
    }

    internal static unsafe T_GSEC_PART* InitGeneralPart(T_GSEC_PART* self) => self;

    internal static unsafe T_GSEC_PART* CopyGeneralPart(T_GSEC_PART* self, T_GSEC_PART* crData)
    {
        ezd(self, crData);
        return self;
    }

    /// <summary>
    /// The shape is passed to iey as an ATL.ElementPointer at its start address. ResetRebarMember
    /// applies the same call to a rebar member.
    /// </summary>
    internal static unsafe T_STIFF_SHAPE_D* ResetStiffenerShape(T_STIFF_SHAPE_D* self)
    {
        iey((ATL.ElementPointer*)self);
        return self;
    }

    internal static unsafe T_STIFF_PROFILE_D* InitStiffenerProfile(T_STIFF_PROFILE_D* self) => self;

    internal static unsafe T_CSCS_BASE* InitCrossSection(T_CSCS_BASE* self) => self;

    internal static unsafe T_CSCS_BASE* CopyCrossSection(T_CSCS_BASE* self, T_CSCS_BASE* src)
    {
        ezo(self, src);
        return self;
    }

    internal static unsafe T_GSEC_RBAR* ResetGeneralRebar(T_GSEC_RBAR* self)
    {
        ezy(self);
        return self;
    }

    internal static unsafe T_GSEC_TNDN* ResetGeneralTendon(T_GSEC_TNDN* self)
    {
        faa(self);
        return self;
    }

    /// <summary>
    /// Passes the record to ffk as a PropertyBlock with 0 and -1, exactly as ClearPropertyBlock
    /// does, so the two have the same effect on the same memory. ClearSectionProperties pairs with
    /// ClearPropertySet in the same way.
    /// </summary>
    internal static unsafe void ClearCompositeProperties(T_SECT_COMP_PROP* self) => ffk((PropertyBlock*)self, 0L, -1L);

    internal static unsafe void ClearSectionProperties(T_SECT_PROP_D* self) => ffl((PropertySet*)self, 0L, -1L);

    /// <summary>
    /// ifk turns str2 into the argument form ifq takes, and a zero from ifq means equal.
    /// LessStrings and LessString test the same call for a negative result, so equality and
    /// ordering agree.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringsEqual(ATL.ElementPointer* str1, ATL.ElementPointer* str2) => ifq(str1, ifk((ATL.ElementPointerRef*)str2)) == 0;

    /// <summary>
    /// ClearRecordR through ClearRecordU each route to a different ff* routine, always with the
    /// same 0 and -1 pair.
    /// </summary>
    internal static unsafe void ClearRecordR(RecordR* self) => ffg(self, 0L, -1L);

    internal static unsafe void ClearRecordS(RecordS* self) => ffh(self, 0L, -1L);

    internal static unsafe void ClearRecordT(RecordT* self) => ffi(self, 0L, -1L);

    internal static unsafe void ClearRecordU(RecordU* self) => ffj(self, 0L, -1L);

    internal static unsafe void ClearPropertyBlock(PropertyBlock* self) => ffk(self, 0L, -1L);

    internal static unsafe void ClearPropertySet(PropertySet* self) => ffl(self, 0L, -1L);

    /// <summary>
    /// ifn cleans up the element at the start of the shape. The 0x4c-byte block is then freed only
    /// when bit 0 of flags is set. ClearStiffenerShape runs the same ifn call and never frees.
    /// </summary>
    internal static unsafe void* FreeStiffenerShape(T_STIFF_SHAPE_D* self, uint flags)
    {
        ifn((ATL.ElementPointer*)self);
        if ((flags & 1u) != 0u)
        {
            delete(self, 0x4cul);
        }

        return self;
    }

    /// <summary>
    /// fax does the teardown, and the 0x28-byte block is released only when bit 0 of flags is set.
    /// ClearGeneralPolygon is the teardown alone.
    /// </summary>
    internal static unsafe void* FreeGeneralPolygon(T_GSEC_POLYGON* self, uint flags)
    {
        fax((SectionPolygonBase*)self);
        if ((flags & 1u) != 0u)
        {
            delete(self, 0x28ul);
        }

        return self;
    }

    /// <summary>
    /// Works like FreeStiffenerShape but with a 0x30-byte block. ClearRebarMember runs the same ifn
    /// call without freeing.
    /// </summary>
    internal static unsafe void* FreeRebarMember(T_RPSC_MBAR* self, uint flags)
    {
        ifn((ATL.ElementPointer*)self);
        if ((flags & 1u) != 0u)
        {
            delete(self, 0x30ul);
        }

        return self;
    }

    internal static unsafe T_RPSC_MBAR* ResetRebarMember(T_RPSC_MBAR* self)
    {
        iey((ATL.ElementPointer*)self);
        return self;
    }

    internal static unsafe void ClearStiffenerShape(T_STIFF_SHAPE_D* self) => ifn((ATL.ElementPointer*)self);

    internal static unsafe void ClearGeneralPolygon(T_GSEC_POLYGON* self) => fax((SectionPolygonBase*)self);

    internal static unsafe void ClearRebarMember(T_RPSC_MBAR* self) => ifn((ATL.ElementPointer*)self);

    internal static uint GetVersionNumber() => 3;

    internal static unsafe void DestroyExceptionPtr(std.exception_ptr* self) => __ExceptionPtrDestroy(self);

    /// <summary>
    /// __ExceptionPtrCopy fills self from _Rhs. self is returned so the call works like an
    /// assignment.
    /// </summary>
    internal static unsafe std.exception_ptr* CopyExceptionPtr(std.exception_ptr* self, std.exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy(self, _Rhs);
        return self;
    }

    internal static unsafe void ReleaseContainerBase(std._Container_base0* self)
    {
    }

    /// <summary>
    /// Zeroes the first 8 bytes of self. other is never read, so the new base takes nothing from
    /// the source.
    /// </summary>
    internal static unsafe std._Container_base12* InitContainerBase(std._Container_base12* self, std._Container_base12* other)
    {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// With a null parent the iterator is left exactly as it was. Otherwise the parent's first
    /// 64-bit word is copied into the iterator's first word.
    /// </summary>
    internal static unsafe void AdoptParent(std._Iterator_base12* self, std._Container_base12* _Parent)
    {
        if (_Parent == null)
            return;
        *(long*)self = *(long*)_Parent;
    }

    internal static unsafe std.FunctionTag* CopyFunctionTag(std.FunctionTag* self, std.FunctionTag* other) => self;

    /// <summary>
    /// The vector's first word is its element base, and each element is 8 bytes. For example, with
    /// base 0x1000 and _Pos 3 the result is 0x1018. Nothing checks _Pos, so the caller must keep it
    /// below the element count.
    /// </summary>
    internal static unsafe ATL.ElementPointer* ElementAtString(std.Block24B* self, ulong _Pos) => (ATL.ElementPointer*)((long)(_Pos * 8UL) + *(long*)self);

    internal static unsafe void ClearStringVector(std.Block24B* self) => fht(self);

    /// <summary>
    /// Each of these iterator accessors only reinterprets the iterator's own address as another
    /// view. No memory is read, and a null input gives a null result.
    /// </summary>
    internal static unsafe ATL.ElementPointer** StringIteratorPointer(std.StringVectorIterator* self) => (ATL.ElementPointer**)self;

    internal static unsafe ATL.ElementPointer** StringIteratorPointerAlt(std.StringVectorIterator* self) => (ATL.ElementPointer**)self;

    internal static unsafe void ReleaseStringIterator(std.StringVectorIterator* self)
    {
    }

    /// <summary>
    /// Passes the range bounds and the vector, viewed as an ElementAllocatorRef, to fie.
    /// </summary>
    internal static unsafe void DestroyStringRange(std.Block24B* self, ATL.ElementPointer* _First, ATL.ElementPointer* _Last) => fie(_First, _Last, (std.ElementAllocatorRef*)self);

    internal static unsafe std.GcHandle* IteratorGcHandle(std.StringVectorIterator* self) => (std.GcHandle*)self;

    internal static unsafe std.GcHandle* IteratorGcHandleAlt(std.StringVectorIterator* self) => (std.GcHandle*)self;

    internal static unsafe std.ElementAllocatorRef* IteratorAllocator(std.StringVectorIterator* self) => (std.ElementAllocatorRef*)self;

    internal static unsafe std.GcHandle* ConstIteratorGcHandle(std.StringVectorConstIterator* self) => (std.GcHandle*)self;

    internal static unsafe std.GcHandle* ConstIteratorGcHandleAlt(std.StringVectorConstIterator* self) => (std.GcHandle*)self;

    internal static unsafe std.ElementAllocatorRef* ConstIteratorAllocator(std.StringVectorConstIterator* self) => (std.ElementAllocatorRef*)self;

    /// <summary>
    /// Runs ifn on the string and frees its 8-byte slot only when bit 0 of flags is set. The
    /// address is returned either way.
    /// </summary>
    internal static unsafe void* FreeString(ATL.ElementPointer* self, uint flags)
    {
        ifn(self);
        if ((flags & 1u) != 0u)
        {
            delete(self, 8ul);
        }

        return self;
    }

    internal static unsafe std.ElementAllocatorRef* AllocatorIdentity(std.ElementAllocatorRef* self) => self;

    internal static unsafe ATL.ElementPointer* StringIdentity(ATL.ElementPointer* _Ptr) => _Ptr;

    /// <summary>
    /// The allocator argument is never used; only ifn runs on _Ptr.
    /// </summary>
    internal static unsafe void DestroyString(std.ElementAllocatorRef* __unnamed000, ATL.ElementPointer* _Ptr) => ifn(_Ptr);

    internal static unsafe ATL.IAtlStringMgr* GetStringManager() => AfxGetStringManager();

    internal static long MaxLongValue() => long.MaxValue;

    internal static unsafe void ReleaseIteratorBase(std._Iterator_base0* self, void* value)
    {
    }

    internal static unsafe void* AllocateBytes(ulong _Bytes) => @new(_Bytes);

    internal static unsafe std.FunctionTag* InitFunctionTag(std.FunctionTag* self) => self;

    /// <summary>
    /// The record's start address is passed to ifl as an ElementPointerRef.
    /// </summary>
    internal static unsafe void ClearMaterialStdInfo(T_MATL_STD_INFO* self) => ifl((ATL.ElementPointerRef*)self);

    /// <summary>
    /// Orders two records by comparing the string-shaped data at their starts, the same way
    /// LessStdInfoKey does. It is true only for a strictly negative ifq result, so equal keys give
    /// false both ways round.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessMaterialStdInfo(T_MATL_STD_INFO* self, T_MATL_STD_INFO* MatStdInfo2) => ifq((ATL.ElementPointer*)self, ifk((ATL.ElementPointerRef*)MatStdInfo2)) < 0;

    internal static unsafe void ResetMaterialStdInfo(T_MATL_STD_INFO* self) => ifn((ATL.ElementPointer*)self);

    internal static unsafe void ResetMaterialBinaryInfo(T_MATL_BIN_DATA_INFO* self) => ifn((ATL.ElementPointer*)self);

    /// <summary>
    /// Compares only the first 64-bit word, the node pointer. Two handles on the same node are
    /// equal, and two reset handles, both zero, are equal too.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HandlesEqual(std.IteratorHandle* self, std.IteratorHandle* _Right) => *(long*)self == *(long*)_Right;

    /// <summary>
    /// The payload sits 0x20 bytes past the node address held in the handle. For example, a node at
    /// 0x2000 yields 0x2020. A reset handle, holding zero, would give 0x20, so it must not be read
    /// through.
    /// </summary>
    internal static unsafe std.Block24A* HandleValue(std.IteratorHandle* self) => (std.Block24A*)(*(long*)self + 0x20L);

    internal static unsafe std.Block24A* PairHolderValue(std.SimplePairHolder* self) => (std.Block24A*)(*(long*)self + 0x20L);

    /// <summary>
    /// Copies self's first word into target and returns target, not self. Later CopyTo* helpers
    /// follow the same pattern.
    /// </summary>
    internal static unsafe std.SimplePairHolder* CopyToPairHolder(std.ComparerLimit* self, std.SimplePairHolder* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TreeIteratorsDiffer(std.TreeIterator* self, std.TreeIterator* _Right) => *(long*)self != *(long*)_Right;

    /// <summary>
    /// A zeroed handle compares equal to any other zeroed handle of the same kind.
    /// </summary>
    internal static unsafe std.SimpleHandleHu* ResetHandleHu(std.SimpleHandleHu* self)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe std.SimpleHandleHu* CopyToHandleHu(std.EnumComparer* self, std.SimpleHandleHu* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LinkedIteratorsEqual(std.LinkedIterator* self, std.LinkedIterator* _Right) => *(long*)self == *(long*)_Right;

    internal static unsafe std.Block16C* LinkedIteratorValue(std.LinkedIterator* self) => (std.Block16C*)(*(long*)self + 0x20L);

    internal static unsafe std.SimpleHandleHy* CopyToHandleHy(std.ElementComparerHx* self, std.SimpleHandleHy* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ListIteratorsDiffer(std.ListIterator* self, std.ListIterator* _Right) => *(long*)self != *(long*)_Right;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ListIteratorsEqual(std.ListIterator* self, std.ListIterator* _Right) => *(long*)self == *(long*)_Right;

    /// <summary>
    /// fnl moves the iterator in place through a ListCursor view of the same memory. The returned
    /// pointer is the same iterator, now advanced.
    /// </summary>
    internal static unsafe std.ListIterator* AdvanceListIterator(std.ListIterator* self)
    {
        fnl((std.ListCursor*)self);
        return self;
    }

    internal static unsafe std.Block32A* ListIteratorValue(std.ListIterator* self) => (std.Block32A*)(*(long*)self + 0x20L);

    internal static unsafe std.ListIterator* ResetListIterator(std.ListIterator* self)
    {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// This overload and the next differ only in the target type. Both copy the comparer's first
    /// word into target.
    /// </summary>
    internal static unsafe std.ListIterator* CopyFromKeyComparer(std.ElementKeyComparer* self, std.ListIterator* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    internal static unsafe std.ListNodeCursor* CopyFromKeyComparer(std.ElementKeyComparer* self, std.ListNodeCursor* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    /// <summary>
    /// Elements here are 16 bytes apart. For example, _Pos 2 is base + 32. As with the other
    /// ElementAt* helpers, _Pos is not range-checked.
    /// </summary>
    internal static unsafe T_MATL_BIN_DATA_INFO* ElementAtMaterialBinaryInfo(std.Block24C* self, ulong _Pos) => (T_MATL_BIN_DATA_INFO*)((long)(_Pos * 16UL) + *(long*)self);

    internal static unsafe void ClearMaterialBinaryList(std.Block24C* self) => fny(self);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PointerPairsDiffer(std.PointerPair* self, std.PointerPair* _Right) => *(long*)self != *(long*)_Right;

    internal static unsafe std.Block32B* PointerPairValue(std.PointerPair* self) => (std.Block32B*)(*(long*)self + 0x20L);

    internal static unsafe std.ForwardIterator* CopyToForwardIterator(std.StdInfoComparer* self, std.ForwardIterator* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DbInfoIteratorsDiffer(std.DbInfoIterator* self, std.DbInfoIterator* _Right) => *(long*)self != *(long*)_Right;

    /// <summary>
    /// Steps the stored pointer by 0x70 bytes, one record. For example, 0x3000 becomes 0x3070.
    /// There is no end check, so loops must stop by comparing against an end iterator with
    /// DbInfoIteratorsDiffer.
    /// </summary>
    internal static unsafe std.DbInfoIterator* AdvanceDbInfoIterator(std.DbInfoIterator* self)
    {
        *(long*)self += 0x70L;
        return self;
    }

    /// <summary>
    /// Returns the stored pointer itself, with no 0x20 offset. This iterator points straight into
    /// contiguous records, unlike the node-based iterators above.
    /// </summary>
    internal static unsafe T_MATL_DB_INFO* GetMaterialDatabaseInfo(std.DbInfoIterator* self) => (T_MATL_DB_INFO*)(*(long*)self);

    internal static unsafe std.DbInfoIterator* ResetDbInfoIterator(std.DbInfoIterator* self)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe std.DbInfoIterator* CopyToDbInfoIterator(std.Block24D* self, std.DbInfoIterator* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    /// <summary>
    /// Doubles are 8 bytes apart. For example, _Pos 4 is base + 32, and _Pos is not range-checked.
    /// </summary>
    internal static unsafe double* ElementAtDouble(std.Block24E* self, ulong _Pos) => (double*)((long)(_Pos * 8UL) + *(long*)self);

    internal static unsafe void ClearDoubleVector(std.Block24E* self) => fov(self);

    /// <summary>
    /// Performs the same arithmetic as ElementAtString.
    /// </summary>
    internal static unsafe ATL.ElementPointer* ElementAtStringAlt(std.Block24B* self, ulong _Pos) => (ATL.ElementPointer*)((long)(_Pos * 8UL) + *(long*)self);

    /// <summary>
    /// Takes the vector's first word, its element base, as the iterator value, so target ends up at
    /// element 0.
    /// </summary>
    internal static unsafe std.IteratorBase* CopyToIteratorBase(std.Block24B* self, std.IteratorBase* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    /// <summary>
    /// Stores the address of the vector itself, not the base pointer the vector holds.
    /// </summary>
    internal static unsafe std.Gamma.Layout.Block8G* InitLayoutBlock(std.Gamma.Layout.Block8G* self, std.Block24B* _This)
    {
        *(long*)self = (long)_This;
        return self;
    }

    /// <summary>
    /// flz receives the vector and the string to add.
    /// </summary>
    internal static unsafe void PushBackString(std.Block24B* self, ATL.ElementPointer* _Val) => flz(self, _Val);

    /// <summary>
    /// The *Identity helpers return their argument unchanged.
    /// </summary>
    internal static unsafe std.Block32B* Block32BIdentity(std.Block32B* _Val) => _Val;

    internal static unsafe std.Block32A* Block32AIdentity(std.Block32A* _Val) => _Val;

    internal static unsafe std.Block16C* Block16CIdentity(std.Block16C* _Val) => _Val;

    internal static unsafe std.Block24A* Block24AIdentity(std.Block24A* _Val) => _Val;

    internal static unsafe std.Block24A* Block24AIdentityAlt(std.Block24A* _Val) => _Val;

    internal static unsafe std.Block24A* HandleValueAlt(std.IteratorHandle* self) => (std.Block24A*)(*(long*)self + 0x20L);

    internal static unsafe std.Block24A* PairHolderValueAlt(std.SimplePairHolder* self) => (std.Block24A*)(*(long*)self + 0x20L);

    /// <summary>
    /// Only _Pnode is stored; _Plist is accepted but never kept. The other Init* iterator helpers
    /// below follow the same pattern.
    /// </summary>
    internal static unsafe std.SimplePairHolder* InitPairHolder(std.SimplePairHolder* self, std.NodeRef* _Pnode, std.LinkRange* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe std.LinkRange* BufferLinkRange(std.RawBuffer* self) => (std.LinkRange*)self;

    internal static unsafe std.IteratorRef2* BufferIteratorRef(std.RawBuffer* self) => (std.IteratorRef2*)self;

    /// <summary>
    /// Reads the node pointer held in the buffer's first word and passes it to FreeNode56, with the
    /// buffer viewed as the 56-byte node allocator.
    /// </summary>
    internal static unsafe void FreeBufferHead(std.RawBuffer* self) => FreeNode56((std.NodeAllocator56*)self, (std.NodeRef*)(*(long*)self));

    /// <summary>
    /// fvr's 64-bit result becomes the holder's node pointer. target is returned so the lookup can
    /// be used as an expression.
    /// </summary>
    internal static unsafe std.SimplePairHolder* FindInComparerLimit(std.ComparerLimit* self, std.SimplePairHolder* target, ATL.ElementPointer* _Keyval)
    {
        *(long*)target = fvr(self, _Keyval);
        return target;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TreeIteratorsEqual(std.TreeIterator* self, std.TreeIterator* _Right) => *(long*)self == *(long*)_Right;

    internal static unsafe std.TreeIterator* ResetTreeIterator(std.TreeIterator* self)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe std.Block32C* HandleHuValue(std.SimpleHandleHu* self) => (std.Block32C*)(*(long*)self + 0x20L);

    internal static unsafe std.SimpleHandleHu* InitHandleHu(std.SimpleHandleHu* self, std.TreeNode* _Pnode, std.TreeRootLink* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe std.TreeRootLink* ListRootLink(std.ListRootHolder* self) => (std.TreeRootLink*)self;

    internal static unsafe std.LinkedIterator2* ListRootIterator(std.ListRootHolder* self) => (std.LinkedIterator2*)self;

    internal static unsafe void FreeListRootHead(std.ListRootHolder* self) => FreeNode64((std.NodeAllocator64*)self, (std.TreeNode*)(*(long*)self));

    /// <summary>
    /// fvs searches by the enum key, and its result is stored as target's node pointer.
    /// </summary>
    internal static unsafe std.SimpleHandleHu* FindMaterialType(std.EnumComparer* self, std.SimpleHandleHu* target, EN_MATL_TYPE* _Keyval)
    {
        *(long*)target = fvs(self, _Keyval);
        return target;
    }

    /// <summary>
    /// Compares the two enum values directly and never uses self. For example, keys 1 and 2 give
    /// true, and equal keys give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessMaterialType(std.LinkedIterator2* self, EN_MATL_TYPE* _Left, EN_MATL_TYPE* _Right) => *_Left < *_Right;

    internal static unsafe std.Block16C* LinkedIteratorValueAlt(std.LinkedIterator* self) => (std.Block16C*)(*(long*)self + 0x20L);

    internal static unsafe std.Block16C* HandleHyValue(std.SimpleHandleHy* self) => (std.Block16C*)(*(long*)self + 0x20L);

    internal static unsafe std.SimpleHandleHy* InitHandleHy(std.SimpleHandleHy* self, std.LinkedNode* _Pnode, std.LinkedNodeLink* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe std.LinkedNodeLink* LinkedHolderLink(std.LinkedHolder* self) => (std.LinkedNodeLink*)self;

    internal static unsafe std.IteratorRef2* LinkedHolderIteratorRef(std.LinkedHolder* self) => (std.IteratorRef2*)self;

    internal static unsafe void FreeLinkedHolderHead(std.LinkedHolder* self) => FreeNode48((std.NodeAllocator48*)self, (std.LinkedNode*)(*(long*)self));

    /// <summary>
    /// Stores fvt's result in target in the same way as the other Find* helpers.
    /// </summary>
    internal static unsafe std.SimpleHandleHy* FindInComparerHx(std.ElementComparerHx* self, std.SimpleHandleHy* target, ATL.ElementPointer* _Keyval)
    {
        *(long*)target = fvt(self, _Keyval);
        return target;
    }

    internal static unsafe std.ListCursor* ResetListCursor(std.ListCursor* self)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe std.Block32A* ListIteratorValueAlt(std.ListIterator* self) => (std.Block32A*)(*(long*)self + 0x20L);

    internal static unsafe std.ListIterator* InitListIterator(std.ListIterator* self, std.LinkedNodeRef* _Pnode, std.BucketHolder* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe std.ListNodeCursor* InitListNodeCursor(std.ListNodeCursor* self, std.LinkedNodeRef* _Pnode, std.BucketHolder* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    /// <summary>
    /// Unlike OwnerBuckets, which only casts, this returns the pointer held in the holder's first
    /// word, read as an array of node pointers.
    /// </summary>
    internal static unsafe std.LinkedNodeRef** BucketHead(std.BucketHolder* self) => (std.LinkedNodeRef**)(*(long*)self);

    internal static unsafe std.BucketHolder* OwnerBuckets(std.LeOwner* self) => (std.BucketHolder*)self;

    internal static unsafe std.BucketHolder* OwnerBucketsAlt(std.LeOwner* self) => (std.BucketHolder*)self;

    internal static unsafe std.IteratorRef2* OwnerIteratorRef(std.LeOwner* self) => (std.IteratorRef2*)self;

    /// <summary>
    /// fvu's result becomes the list iterator's node pointer.
    /// </summary>
    internal static unsafe std.ListIterator* FindByKey(std.ElementKeyComparer* self, std.ListIterator* target, ATL.ElementPointer* _Keyval)
    {
        *(long*)target = fvu(self, _Keyval);
        return target;
    }

    /// <summary>
    /// Returns self without reading _Al.
    /// </summary>
    internal static unsafe std.SizeLimitTag* CopySizeLimitTag(std.SizeLimitTag* self, std.SizeLimitTag* _Al) => self;

    internal static unsafe T_MATL_BIN_DATA_INFO** DequeElements(std.DequeStorage* self) => (T_MATL_BIN_DATA_INFO**)self;

    internal static unsafe T_MATL_BIN_DATA_INFO** DequeElementsAlt(std.DequeStorage* self) => (T_MATL_BIN_DATA_INFO**)self;

    internal static unsafe std.SizeLimitTag* DequeSizeLimitTag(std.DequeStorage* self) => (std.SizeLimitTag*)self;

    /// <summary>
    /// self is unused. The result is the same comparison as LessStrings, true only when ifq is
    /// negative.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessString(std.IteratorRef2* self, ATL.ElementPointer* _Left, ATL.ElementPointer* _Right) => ifq(_Left, ifk((ATL.ElementPointerRef*)_Right)) < 0;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PointerPairsEqual(std.PointerPair* self, std.PointerPair* _Right) => *(long*)self == *(long*)_Right;

    internal static unsafe std.Block32B* PointerPairValueAlt(std.PointerPair* self) => (std.Block32B*)(*(long*)self + 0x20L);

    internal static unsafe std.ForwardIterator* InitForwardIterator(std.ForwardIterator* self, std.ForwardNode* _Pnode, std.ForwardLink* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe std.ForwardLink* ForwardHolderLink(std.ForwardHolder* self) => (std.ForwardLink*)self;

    internal static unsafe std.ForwardRef* ForwardHolderRef(std.ForwardHolder* self) => (std.ForwardRef*)self;

    internal static unsafe void FreeForwardHolderHead(std.ForwardHolder* self) => FreeForwardNode64((std.ForwardAllocator64*)self, (std.ForwardNode*)(*(long*)self));

    /// <summary>
    /// fvv searches by the standard-info key, and its result is stored as target's node pointer.
    /// </summary>
    internal static unsafe std.ForwardIterator* FindMaterialStdInfo(std.StdInfoComparer* self, std.ForwardIterator* target, T_MATL_STD_INFO* _Keyval)
    {
        *(long*)target = fvv(self, _Keyval);
        return target;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessStdInfoKey(std.ForwardRef* self, T_MATL_STD_INFO* _Left, T_MATL_STD_INFO* _Right) => ifq((ATL.ElementPointer*)_Left, ifk((ATL.ElementPointerRef*)_Right)) < 0;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DbInfoIteratorsEqual(std.DbInfoIterator* self, std.DbInfoIterator* _Right) => *(long*)self == *(long*)_Right;

    /// <summary>
    /// Stores _Parg as the element pointer. _Pvector is never read.
    /// </summary>
    internal static unsafe std.DbInfoIterator* InitDbInfoIterator(std.DbInfoIterator* self, T_MATL_DB_INFO* _Parg, std._Container_base0* _Pvector)
    {
        *(long*)self = (long)_Parg;
        return self;
    }

    /// <summary>
    /// Reinterprets the holder's address, so dereferencing the result once gives the pointer held
    /// in the holder's first word.
    /// </summary>
    internal static unsafe T_MATL_DB_INFO** GetMaterialDatabaseInfos(std.DbInfoHolder* self) => (T_MATL_DB_INFO**)self;

    internal static unsafe std.OrderNode* DbInfoOrderNode(std.DbInfoHolder* self) => (std.OrderNode*)self;

    internal static unsafe double** DoubleIteratorPointer(std.DoubleVectorIterator* self) => (double**)self;

    internal static unsafe double** DoubleIteratorPointerAlt(std.DoubleVectorIterator* self) => (double**)self;

    internal static unsafe void ReleaseDoubleIterator(std.DoubleVectorIterator* self)
    {
    }

    internal static unsafe void DestroyDoubleRange(std.Block24E* self, double* _First, double* _Last)
    {
    }

    internal static unsafe std.IteratorBase* InitIteratorBase(std.IteratorBase* self, ATL.ElementPointer* _Parg, std._Container_base0* _Pvector)
    {
        *(long*)self = (long)_Parg;
        return self;
    }

    internal static unsafe std.ElementAllocatorRef* IteratorAllocatorAlt(std.StringVectorIterator* self) => (std.ElementAllocatorRef*)self;

    /// <summary>
    /// The body is empty. Unlike DestroyStringRange, which hands the range to fie, nothing happens
    /// to the strings between first and last.
    /// </summary>
    internal static unsafe void DestroyStringVectorRange(std.Block24B* self, ATL.ElementPointer* first, ATL.ElementPointer* last)
    {
    }

    internal static unsafe std.Block16C* Block16CIdentityAlt(std.Block16C* _Val) => _Val;

    internal static unsafe std.Block32C* Block32CIdentity(std.Block32C* _Val) => _Val;

    internal static unsafe std.NodeAllocatorRef* AllocatorHolderRef(std.NodeAllocatorHolder* self) => (std.NodeAllocatorRef*)self;

    internal static unsafe std.IteratorRef2* AllocatorHolderIteratorRef(std.NodeAllocatorHolder* self) => (std.IteratorRef2*)self;

    internal static unsafe std.LinkRange* AllocatorRefLinkRange(std.NodeAllocatorRef* self) => (std.LinkRange*)self;

    internal static unsafe std.IteratorHandle* InitIteratorHandle(std.IteratorHandle* self, std.NodeRef* _Pnode, std.LinkRange* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    /// <summary>
    /// Frees the given node through the buffer's 56-byte allocator view. FreeBufferHead instead
    /// frees the node held in the buffer's first word.
    /// </summary>
    internal static unsafe void FreeBufferNode(std.RawBuffer* self, std.NodeRef* _Pnode) => FreeNode56((std.NodeAllocator56*)self, _Pnode);

    /// <summary>
    /// The key occupies the start of the stored value, so the value's address also serves as the
    /// key's address. ComparerMaterialType, ComparerHxString, KeyComparerString and ComparerStdInfo
    /// rely on the same layout.
    /// </summary>
    internal static unsafe ATL.ElementPointer* ComparerLimitString(std.ComparerLimit* self, std.Block24A* _Val) => (ATL.ElementPointer*)_Val;

    internal static unsafe std.MapNodeHolder* ListNodeMapHolder(std.ListNodeHolder* self) => (std.MapNodeHolder*)self;

    internal static unsafe std.LinkedIterator2* ListNodeIterator(std.ListNodeHolder* self) => (std.LinkedIterator2*)self;

    internal static unsafe std.TreeRootLink* MapHolderRootLink(std.MapNodeHolder* self) => (std.TreeRootLink*)self;

    internal static unsafe std.TreeIteratorBase* ResetTreeIteratorBase(std.TreeIteratorBase* self)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe std.TreeIterator* InitTreeIterator(std.TreeIterator* self, std.TreeNode* _Pnode, std.TreeRootLink* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe std.Block32C* HandleHuValueAlt(std.SimpleHandleHu* self) => (std.Block32C*)(*(long*)self + 0x20L);

    /// <summary>
    /// Frees one node through the holder's 64-byte node allocator view.
    /// </summary>
    internal static unsafe void FreeListRootNode(std.ListRootHolder* self, std.TreeNode* _Pnode) => FreeNode64((std.NodeAllocator64*)self, _Pnode);

    internal static unsafe EN_MATL_TYPE* ComparerMaterialType(std.EnumComparer* self, std.Block32C* _Val) => (EN_MATL_TYPE*)_Val;

    internal static unsafe std.LinkedListNode* LinkedListNodeOf(std.LinkedListNodeRef* self) => (std.LinkedListNode*)self;

    internal static unsafe std.IteratorRef2* LinkedListNodeIteratorRef(std.LinkedListNodeRef* self) => (std.IteratorRef2*)self;

    internal static unsafe std.LinkedNodeLink* LinkedListNodeLink(std.LinkedListNode* self) => (std.LinkedNodeLink*)self;

    internal static unsafe std.LinkedIterator* InitLinkedIterator(std.LinkedIterator* self, std.LinkedNode* _Pnode, std.LinkedNodeLink* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe std.Block16C* HandleHyValueAlt(std.SimpleHandleHy* self) => (std.Block16C*)(*(long*)self + 0x20L);

    internal static unsafe void FreeLinkedHolderNode(std.LinkedHolder* self, std.LinkedNode* _Pnode) => FreeNode48((std.NodeAllocator48*)self, _Pnode);

    internal static unsafe ATL.ElementPointer* ComparerHxString(std.ElementComparerHx* self, std.Block16C* _Val) => (ATL.ElementPointer*)_Val;

    internal static unsafe std.LeHolder* ProxyLeHolder(std.AllocatorProxy* self) => (std.LeHolder*)self;

    internal static unsafe std.LeHolder* ProxyLeHolderAlt(std.AllocatorProxy* self) => (std.LeHolder*)self;

    internal static unsafe std.IteratorRef2* ProxyIteratorRef(std.AllocatorProxy* self) => (std.IteratorRef2*)self;

    internal static unsafe std.BucketHolder* LeHolderBuckets(std.LeHolder* self) => (std.BucketHolder*)self;

    internal static unsafe std.BucketHolder* LeHolderBucketsAlt(std.LeHolder* self) => (std.BucketHolder*)self;

    internal static unsafe std.ListCursor* InitListCursor(std.ListCursor* self, std.LinkedNodeRef* _Pnode, std.BucketHolder* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static unsafe ATL.ElementPointer* KeyComparerString(std.ElementKeyComparer* self, std.Block32A* _Val) => (ATL.ElementPointer*)_Val;

    internal static unsafe std.SizeLimitTag* CountHolderSizeLimit(std.CountHolder* self) => (std.SizeLimitTag*)self;

    internal static unsafe std.CountHolderRef* DequeCountHolder(std.DequeStorage* self) => (std.CountHolderRef*)self;

    internal static unsafe std.CountHolderRef* DequeCountHolderAlt(std.DequeStorage* self) => (std.CountHolderRef*)self;

    internal static unsafe std.SizeLimitTag* DequeSizeLimitTagAlt(std.DequeStorage* self) => (std.SizeLimitTag*)self;

    internal static unsafe void ReleaseDequeStorage(std.DequeStorage* self)
    {
    }

    /// <summary>
    /// fwl receives the range and the list, viewed as a SizeLimitTag.
    /// </summary>
    internal static unsafe void DestroyMaterialBinaryRange(std.Block24C* self, T_MATL_BIN_DATA_INFO* _First, T_MATL_BIN_DATA_INFO* _Last) => fwl(_First, _Last, (std.SizeLimitTag*)self);

    /// <summary>
    /// Always returns the same bound that AllocateMaterialBinaryInfos checks against, and self is
    /// never read.
    /// </summary>
    internal static unsafe ulong MaxElementCount(std.Block24C* self) => 0x0FFFFFFFFFFFFFFFUL;

    internal static unsafe T_MATL_BIN_DATA_INFO* AllocateMaterialBinaryInfos(std.SizeLimitTag* self, ulong _Count)
    {
        ulong num = _Count * 16UL;
        // Above this count, multiplying by 16 no longer fits in 64 bits. For example,
        // 0x1000000000000000 * 16 wraps to 0, so the size is forced to ulong.MaxValue instead of a
        // small wrapped value.
        if (0x0FFFFFFFFFFFFFFFUL < _Count)
            num = ulong.MaxValue;
        void* numPtr;
        // Requests of 0x1000 bytes or more go to gam, smaller nonzero ones to @new.
        if (num >= 0x1000UL)
            numPtr = gam(num);
        else
            numPtr = num != 0UL ? @new(num) : null;
        return (T_MATL_BIN_DATA_INFO*)numPtr;
    }

    internal static unsafe std.ListBase* ListBaseOf(std.ListBaseRef* self) => (std.ListBase*)self;

    internal static unsafe std.ForwardRef* ListBaseForwardRef(std.ListBaseRef* self) => (std.ForwardRef*)self;

    internal static unsafe std.ForwardLink* ListBaseLink(std.ListBase* self) => (std.ForwardLink*)self;

    internal static unsafe std.PointerPair* InitPointerPair(std.PointerPair* self, std.ForwardNode* _Pnode, std.ForwardLink* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    /// <summary>
    /// Frees one node through the holder's 64-byte forward-node allocator view.
    /// </summary>
    internal static unsafe void FreeForwardHolderNode(std.ForwardHolder* self, std.ForwardNode* _Pnode) => FreeForwardNode64((std.ForwardAllocator64*)self, _Pnode);

    internal static unsafe T_MATL_STD_INFO* ComparerStdInfo(std.StdInfoComparer* self, std.Block32B* _Val) => (T_MATL_STD_INFO*)_Val;

    internal static unsafe std.OrderNode* DbInfoNodeOrder(std.DbInfoNodeHolder* self) => (std.OrderNode*)self;

    internal static unsafe void CopyDbInfoIterator(std.DbInfoIterator* self, std.DbInfoIterator* _Right)
    {
    }

    internal static unsafe std.VectorProxy* DoubleIteratorProxy(std.DoubleVectorIterator* self) => (std.VectorProxy*)self;

    internal static unsafe std.VectorProxy* DoubleIteratorProxyAlt(std.DoubleVectorIterator* self) => (std.VectorProxy*)self;

    internal static unsafe std.ElementAllocator* DoubleIteratorAllocator(std.DoubleVectorIterator* self) => (std.ElementAllocator*)self;

    internal static unsafe std.ElementAllocatorRef* ConstIteratorAllocatorAlt(std.StringVectorConstIterator* self) => (std.ElementAllocatorRef*)self;

    internal static unsafe std.StringIterator* InitStringIterator(std.StringIterator* self, ATL.ElementPointer* _Parg, std._Container_base0* _Pvector)
    {
        *(long*)self = (long)_Parg;
        return self;
    }

    /// <summary>
    /// Returns true when ifq reports str1 before str2. Together with StringsEqual, this gives a
    /// full three-way comparison built on the same call.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LessStrings(ATL.ElementPointer* str1, ATL.ElementPointer* str2) => ifq(str1, ifk((ATL.ElementPointerRef*)str2)) < 0;

    internal static unsafe std.IteratorReset* InitIteratorReset(std.IteratorReset* self, std.NodeRef* _Pnode, std.LinkRange* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    /// <summary>
    /// The exact negation of HandlesEqual, since both compare only the first 64-bit word.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HandlesDiffer(std.IteratorHandle* self, std.IteratorHandle* _Right) => *(long*)self != *(long*)_Right;

    /// <summary>
    /// Returns the node-pointer array held in the range's first word.
    /// </summary>
    internal static unsafe std.NodeRef** LinkRangeHead(std.LinkRange* self) => (std.NodeRef**)(*(long*)self);
}
