/*
 * Gathers thin helpers that the managed side calls on native structures: pointer passthroughs and
 * casts, zeroing of leading fields, scalar-deleting destructors, bounds-checked memory moves,
 * overflow-checked integer arithmetic, half-away-from-zero rounding, and unit and temperature
 * conversion built on factor lookups. Module loading runs through LoadModuleSafely. It keeps the
 * current failure message behind a GCHandle slot, counts the load in esw and calls idg. The unload
 * paths, OnUnloadEvent and ReleaseOnFailure, decrement esw and call idj once the count reaches
 * zero. The checked arithmetic helpers write their out pointer only on success and return either 0
 * or one shared failure code.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1
{
    internal static unsafe std.ih* ReturnIh(std.ih* _Arg) { return _Arg; }

    internal static unsafe std.ih* ReturnIhAlias(std.ih* _Arg) { return _Arg; }

    /// <summary>
    /// Runs gyz on the object viewed as a jd and hands back the same pointer, so it can be chained;
    /// ResetIb below does the same for ib.
    /// </summary>
    internal static unsafe std.hi* ResetHi(std.hi* self)
    {
        gyz((std.jd*)self);
        return self;
    }

    internal static unsafe void AttachJgNode(std.LeOwner* self, std.LinkedNodeRef* _Pnode)
    {
        FreeLinkedNodeAllocator((std.LinkedNodeAllocator*)self, _Pnode);
    }

    internal static unsafe std.PointerPair* ResetHhKm(std.PointerPair* self)
    {
        gza((std.ForwardIteratorState*)self);
        return self;
    }

    /// <summary>
    /// Clears only the first 8 bytes of the pair, leaving any later bytes untouched, and returns
    /// the same pointer.
    /// </summary>
    internal static unsafe std.PointerPair* ZeroHh(std.PointerPair* self)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe void AttachJmNode(std.ForwardHolder* self, std.ForwardNode* _Pnode)
    {
        FreeForwardNode64((std.ForwardAllocator64*)self, _Pnode);
    }

    internal static unsafe std.ForwardIteratorState* ZeroKm(std.ForwardIteratorState* self)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe std._Facet_base** ReturnFacetBasePtr(std._Facet_base** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.Block32A* ReturnHz(std.Block32A* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the info pointer in the first pointer-sized slot of the block; GetQaInfo reads that
    /// slot back, so the two must agree on this layout.
    /// </summary>
    internal static unsafe std.Block8B* InitQaFromInfo(std.Block8B* self, std._Exact_args_t tag, T_MATL_STD_INFO* _This_arg)
    {
        *(T_MATL_STD_INFO**)self = _This_arg;
        return self;
    }

    internal static unsafe std.Block32B* ReturnIe(std.Block32B* _Arg)
    {
        return _Arg;
    }

    internal static unsafe T_MATL_DB_INFO* ReturnDbInfo(T_MATL_DB_INFO* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The allocator argument is ignored; the copy is done entirely by gif from source into the
    /// slot at _Ptr.
    /// </summary>
    internal static unsafe void CopyDbInfoLd(std.DbInfoAllocator* allocator, T_MATL_DB_INFO* _Ptr, T_MATL_DB_INFO* source)
    {
        gif(_Ptr, source);
    }

    internal static unsafe std.Block24E* ReturnFq(std.Block24E* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void MoveFq(std.pf* allocator, std.Block24E* _Ptr, std.Block24E* source)
    {
        flr(_Ptr, source);
    }

    internal static unsafe T_MATL_DB_INFO* ReturnDbInfoAlias(T_MATL_DB_INFO* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void CopyDbInfoLdAlias(std.DbInfoAllocator* allocator, T_MATL_DB_INFO* _Ptr, T_MATL_DB_INFO* source)
    {
        gif(_Ptr, source);
    }

    internal static unsafe std.ib* ResetIb(std.ib* self)
    {
        gyz((std.jd*)self);
        return self;
    }

    /// <summary>
    /// Returns the same fixed ceiling whatever the argument; GetIgMaxSize, GetLeMaxSize and
    /// GetKnMaxSize return the identical constant.
    /// </summary>
    internal static unsafe ulong GetIaMaxSize(std.ElementKeyComparer* self)
    {
        return 288230376151711743ul;
    }

    internal static unsafe std.ih* ResetIh(std.ih* self)
    {
        gza((std.ForwardIteratorState*)self);
        return self;
    }

    internal static unsafe ulong GetIgMaxSize(std.StdInfoComparer* self)
    {
        return 288230376151711743ul;
    }

    internal static unsafe ulong GetLeMaxSize(std.LinkedNodeAllocator* allocator)
    {
        return 288230376151711743ul;
    }

    /// <summary>
    /// Reinterprets the owner as its allocator at the same address, so the allocator must sit at
    /// offset zero of the owner; the other Cast methods below rely on the same layout.
    /// </summary>
    internal static unsafe std.LinkedNodeAllocator* CastJgToLe(std.LeOwner* self)
    {
        return (std.LinkedNodeAllocator*)self;
    }

    internal static unsafe ulong GetKnMaxSize(std.ForwardAllocator64* allocator)
    {
        return 288230376151711743ul;
    }

    internal static unsafe std.ForwardAllocator64* CastJmToKn(std.ForwardHolder* self)
    {
        return (std.ForwardAllocator64*)self;
    }

    internal static unsafe std.LinkedNodeAllocator* CastKaToLe(std.LeHolder* self)
    {
        return (std.LinkedNodeAllocator*)self;
    }

    internal static unsafe std.ForwardAllocator64* CastKeToKn(std.ListBase* self)
    {
        return (std.ForwardAllocator64*)self;
    }

    internal static unsafe void AssignFt(std.ft* self, std.ft* _Right)
    {
    }

    internal static unsafe std.LinkedNodeRef* ReturnJeNode(std.ElementKeyComparer* self, std.LinkedNodeRef* _Node, std.Block32A* tag)
    {
        return _Node;
    }

    /// <summary>
    /// Same single-slot store as InitQaFromInfo, for qc: the first pointer-sized field receives the
    /// info pointer.
    /// </summary>
    internal static unsafe std.qc* InitQcFromInfo(std.qc* self, T_MATL_STD_INFO* _Arg)
    {
        *(T_MATL_STD_INFO**)self = _Arg;
        return self;
    }

    internal static unsafe std.ForwardNode* ReturnJkNode(std.StdInfoComparer* self, std.ForwardNode* _Node, std.Block32B* tag)
    {
        return _Node;
    }

    internal static unsafe std.ElementAllocator* ReturnFu(std.ElementAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.ElementAllocator* ReturnFuAlias(std.ElementAllocator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies through iey with both records viewed as ElementPointer, so only what iey copies from
    /// that leading field is assigned; returns self for chaining.
    /// </summary>
    internal static unsafe T_MATL_STD_INFO* AssignStdInfo(T_MATL_STD_INFO* self, T_MATL_STD_INFO* source)
    {
        iey((ATL.ElementPointer*)self, (ATL.ElementPointer*)source);
        return self;
    }

    internal static unsafe std.Block8B* ReturnQa(std.Block8B* _Arg)
    {
        return _Arg;
    }

    internal static unsafe T_MATL_STD_INFO* GetQaInfo(std.Block8B* _Tuple)
    {
        return *(T_MATL_STD_INFO**)_Tuple;
    }

    internal static unsafe std.SizeLimitTag* ReturnJi(std.SizeLimitTag* self)
    {
        return self;
    }

    internal static unsafe std.DbInfoAllocator* ReturnLd(std.DbInfoAllocator* self)
    {
        return self;
    }

    /// <summary>
    /// _N counts two-byte characters and is scaled to bytes before memmove: 10 characters move 20
    /// bytes. Because memmove is used, overlapping ranges are allowed.
    /// </summary>
    internal static unsafe char* wmemmove(char* _S1, char* _S2, ulong _N)
    {
        return (char*)memmove((void*)_S1, (void*)_S2, _N * 2ul);
    }

    internal static unsafe void ResetGeomMaker(ICMGeomMaker* self)
    {
    }

    /// <summary>
    /// Passes 0 and -1 as the two range arguments to hez; the Clear methods further down follow the
    /// same pattern with their own helpers.
    /// </summary>
    internal static unsafe void ClearRx(rx* self)
    {
        hez(self, 0L, -1L);
    }

    internal static unsafe void ResetPainter(ICMPainter* self)
    {
    }

    /// <summary>
    /// Rounds half away from zero: 2.5 gives Floor(3.0) = 3, -2.5 gives Ceiling(-3.0) = -3, and 0
    /// takes the second branch, where Ceiling(-0.5) yields 0. Results outside the int range are not
    /// checked.
    /// </summary>
    internal static unsafe int RoundToInt(ICMPainter* self, double dVal)
    {
        if (dVal > 0d)
        {
            return (int)Math.Floor(dVal + 0.5);
        }
        return (int)Math.Ceiling(dVal - 0.5);
    }

    /// <summary>
    /// A zero _SourceSize returns 0 before any null check, so null pointers pass when nothing is
    /// copied. Otherwise a null pointer sets errno and returns 22, and a destination smaller than
    /// the source sets errno and returns 34; memmove runs only after every check passes.
    /// </summary>
    internal static unsafe int SafeMemMove(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
    {
        if (_SourceSize == 0ul)
        {
            return 0;
        }
        if (_Destination == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        if (_Source == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        if (_DestinationSize < _SourceSize)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }
        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    /// <summary>
    /// Turns SafeMemMove's status into an exception. 0 and 80 return normally, 12 raises a memory
    /// exception, and every other code, including the 22 and 34 that SafeMemMove returns, raises an
    /// invalid-argument exception.
    /// </summary>
    internal static unsafe void CopyOrThrow(void* _S1, ulong _S1max, void* _S2, ulong _N)
    {
        int result = SafeMemMove(_S1, _S1max, _S2, _N);
        switch (result)
        {
            case 0:
            case 80:
                break;
            case 12:
                AfxThrowMemoryException();
                break;
            default:
                AfxThrowInvalidArgException();
                break;
        }
    }

    internal static unsafe void ResetGeom(ID_Geom* self)
    {
    }

    internal static void NoOpGeom()
    {
    }

    internal static unsafe void DrawGeom(CCMGeom2D* self, CDC* pDC, CRect* DrawArea, double scale, CPoint* offset, uint PenColor, uint BrushColor)
    {
    }

    internal static unsafe void OffsetGeom(CCMGeom2D* self, SCMPoint2D* offset)
    {
    }

    internal static unsafe void RotateGeom(CCMGeom2D* self, double angle)
    {
    }

    internal static unsafe void MirrorGeom(CCMGeom2D* self, int axis)
    {
    }

    /// <summary>
    /// Same half-away-from-zero rule as RoundToInt: 1.49 gives 1, 1.5 gives 2, -1.5 gives -2.
    /// </summary>
    internal static unsafe int RoundGeomValue(CCMGeom2D* self, double dVal)
    {
        if (dVal > 0d)
        {
            return (int)Math.Floor(dVal + 0.5);
        }
        return (int)Math.Ceiling(dVal - 0.5);
    }

    /// <summary>
    /// Returns the same address reinterpreted, so the CRect must begin with the tagRECT fields in
    /// the same order.
    /// </summary>
    internal static unsafe tagRECT* ToTagRect(CRect* self)
    {
        return (tagRECT*)self;
    }

    internal static unsafe void ResetSectDb(CSectDB* self)
    {
        hjd(self);
    }

    internal static unsafe void ClearCf(cf* self)
    {
        exz(self, 0L, -1L);
    }

    internal static unsafe void ClearCz(cz* self)
    {
        fex(self, 0L, -1L);
    }

    internal static unsafe void ClearDd(dd* self)
    {
        fez(self, 0L, -1L);
    }

    internal static unsafe void ClearDe(de* self)
    {
        ffa(self, 0L, -1L);
    }

    internal static unsafe void ClearDf(df* self)
    {
        ffb(self, 0L, -1L);
    }

    internal static unsafe void ClearDg(dg* self)
    {
        ffc(self, 0L, -1L);
    }

    internal static unsafe void ClearDh(dh* self)
    {
        ffd(self, 0L, -1L);
    }

    internal static unsafe void ClearGe(ge* self)
    {
        hla(self, 0L, -1L);
    }

    internal static unsafe void ClearSm(sm* self)
    {
        hld(self, 0L, -1L);
    }

    internal static unsafe void CleanupExceptionLink(AFX_EXCEPTION_LINK* self)
    {
        AfxTryCleanup();
    }

    /// <summary>
    /// Scalar-deleting destructor: it always runs the reset, and it frees 16 bytes only when bit 0
    /// of flags is set. The returned pointer is the original address even after it has been freed,
    /// so callers must not use it when they passed that bit.
    /// </summary>
    internal static unsafe void* DestroyPainter(ICMPainter* self, uint flags)
    {
        ResetPainter(self);
        if ((flags & 1) != 0)
        {
            delete(self, 16UL);
        }
        return self;
    }

    /// <summary>
    /// Same destroy pattern as DestroyPainter, but the block size is 40 bytes.
    /// </summary>
    internal static unsafe void* DestroyGeomMaker(ICMGeomMaker* self, uint flags)
    {
        ResetGeomMaker(self);
        if ((flags & 1) != 0)
        {
            delete(self, 40UL);
        }
        return self;
    }

    /// <summary>
    /// Tears down through hlx and, with bit 0 of flags set, frees the 9304-byte object; the freed
    /// address is still returned.
    /// </summary>
    internal static unsafe void* DestroySectD(T_SECT_D* self, uint flags)
    {
        hlx(self);
        if ((flags & 1) != 0)
        {
            delete(self, 9304UL);
        }
        return self;
    }

    /// <summary>
    /// Zero, and any input whose signed form is negative, passes through unchanged. A positive code
    /// keeps only its low 16 bits, and the fixed high bits are ORed in, which makes the result
    /// negative, marking it as a failure.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x)
    {
        if ((int)x <= 0)
        {
            return (int)x;
        }
        return (int)(x & 65535u | 2147942400u);
    }

    /// <summary>
    /// Multiplies in 64 bits so the true product is visible: 70000 * 70000 = 4900000000 exceeds
    /// uint.MaxValue, so the failure code is returned and *piResult is left untouched.
    /// </summary>
    internal static unsafe int MultiplyUInt32Checked(uint* piResult, uint iLeft, uint iRight)
    {
        ulong product = (ulong)iLeft * iRight;
        if (product > uint.MaxValue)
        {
            return -2147024362;
        }
        *piResult = (uint)product;
        return 0;
    }

    internal static unsafe void RaiseNativeException(uint dwExceptionCode, uint dwExceptionFlags)
    {
        RaiseException(dwExceptionCode, dwExceptionFlags, 0u, null);
    }

    /// <summary>
    /// Throws for every hr, success codes included, so it must only be reached after a failure has
    /// been detected. One specific code maps to a memory exception; all others become an OLE
    /// exception that carries hr.
    /// </summary>
    internal static void ThrowIfFailed(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    internal static unsafe void ResetCriticalSection(ATL.CComCriticalSection* self)
    {
    }

    /// <summary>
    /// Calls ijy with two zero arguments. A zero return counts as failure, and GetLastError is
    /// converted through HRESULT_FROM_WIN32; otherwise the result stays 0.
    /// </summary>
    internal static unsafe int EnterCriticalSectionResult(ATL.CComCriticalSection* self)
    {
        int hr = 0;
        if (ijy((_RTL_CRITICAL_SECTION*)self, 0u, 0u) == 0)
        {
            hr = HRESULT_FROM_WIN32(GetLastError());
        }
        return hr;
    }

    internal static unsafe int DeleteCriticalSectionResult(ATL.CComCriticalSection* self)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return 0;
    }

    /// <summary>
    /// A null BSTR gives null. Otherwise it allocates a new string from the byte length, so odd
    /// byte counts and embedded nulls are kept. The caller owns the new string.
    /// </summary>
    internal static unsafe char* AllocBstrCopy(ATL.CComBSTR* self)
    {
        char* source = *(char**)self;
        if (source == null)
        {
            return null;
        }
        return SysAllocStringByteLen((sbyte*)source, SysStringByteLen(source));
    }

    internal static unsafe bool IsBstrEmpty(ATL.CComBSTR* self)
    {
        return *(char**)self == null;
    }

    internal static unsafe int CopyVariant(ATL.CComVariant* self, tagVARIANT* pSrc)
    {
        return VariantCopy((tagVARIANT*)self, pSrc);
    }

    internal static unsafe void InitNilStringData(ATL.CNilStringData* self, ATL.IAtlStringMgr* pMgr)
    {
        *(ATL.IAtlStringMgr**)self = pMgr;
    }

    /// <summary>
    /// Copies the 64-bit span value from the first field of span into self and returns self.
    /// </summary>
    internal static unsafe ATL.CFileTimeSpan* AssignFileTimeSpan(ATL.CFileTimeSpan* self, ATL.CFileTimeSpan* span)
    {
        *(long*)self = *(long*)span;
        return self;
    }

    internal static int _AfxInitManaged()
    {
        return 0;
    }

    internal static unsafe CDumpContext* AssignDumpContext(CDumpContext* self, CDumpContext* dcSrc)
    {
        return self;
    }

    /// <summary>
    /// Transfers ownership: the source slot is nulled before self takes the handle, so only one
    /// wrapper ever holds it. Any handle self held before is overwritten without being closed.
    /// </summary>
    internal static unsafe ATL.CHandle* MoveHandle(ATL.CHandle* self, ATL.CHandle* h)
    {
        void* handle = *(void**)h;
        *(void**)h = null;
        *(void**)self = handle;
        return self;
    }

    internal static unsafe void SetHandle(ATL.CHandle* self, void* h)
    {
        *(void**)self = h;
    }

    /// <summary>
    /// Hands the raw handle to the caller and clears the slot, so the wrapper no longer owns or
    /// closes it.
    /// </summary>
    internal static unsafe void* DetachHandle(ATL.CHandle* self)
    {
        void* handle = *(void**)self;
        *(void**)self = null;
        return handle;
    }

    internal static unsafe ATL.CAtlReleaseManagedClassFactories* ReturnReleaseFactories(ATL.CAtlReleaseManagedClassFactories* self)
    {
        return self;
    }

    /// <summary>
    /// Registers hoy with the managed atexit list, so it runs during module exit processing.
    /// </summary>
    internal static unsafe void RegisterAtExit()
    {
        _atexit_m(&hoy);
    }

    internal static unsafe ATL.IAtlStringMgr* ReturnStringMgr(ATL.CAtlStringMgr* self)
    {
        return (ATL.IAtlStringMgr*)self;
    }

    internal static void NoOpStringMgr()
    {
    }

    internal static unsafe void ResetStringMgr(ATL.CAtlStringMgr* self)
    {
    }

    /// <summary>
    /// Runs hpf to set up the string manager statics and returns self; InitStringMgrStaticsDefault
    /// runs the same step without an instance.
    /// </summary>
    internal static unsafe ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* InitStringMgrStatics(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* self)
    {
        hpf();
        return self;
    }

    internal static unsafe void InitStringMgrStaticsDefault()
    {
        hpf();
    }

    /// <summary>
    /// Checks headroom before adding: with tLeft = ulong.MaxValue - 5 and tRight = 6, the headroom
    /// of 5 is less than 6, so the failure code is returned and *ptResult is not written.
    /// </summary>
    internal static unsafe int AddUInt64Checked(ulong* ptResult, ulong tLeft, ulong tRight)
    {
        if (ulong.MaxValue - tLeft < tRight)
        {
            return -2147024362;
        }
        *ptResult = tLeft + tRight;
        return 0;
    }

    /// <summary>
    /// The category name is ignored; this and the ReturnCategory methods after it only return self.
    /// </summary>
    internal static unsafe ATL.vy* ReturnCategoryVy(ATL.vy* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.wa* ReturnCategoryWa(ATL.wa* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.wc* ReturnCategoryWc(ATL.wc* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.we* ReturnCategoryWe(ATL.we* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.wg* ReturnCategoryWg(ATL.wg* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.wi* ReturnCategoryWi(ATL.wi* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.wk* ReturnCategoryWk(ATL.wk* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.wm* ReturnCategoryWm(ATL.wm* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.wo* ReturnCategoryWo(ATL.wo* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.wq* ReturnCategoryWq(ATL.wq* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.ws* ReturnCategoryWs(ATL.ws* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.wu* ReturnCategoryWu(ATL.wu* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.ww* ReturnCategoryWw(ATL.ww* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.wy* ReturnCategoryWy(ATL.wy* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.xa* ReturnCategoryXa(ATL.xa* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.xc* ReturnCategoryXc(ATL.xc* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.xe* ReturnCategoryXe(ATL.xe* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.xg* ReturnCategoryXg(ATL.xg* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.xi* ReturnCategoryXi(ATL.xi* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.xk* ReturnCategoryXk(ATL.xk* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.xm* ReturnCategoryXm(ATL.xm* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.xo* ReturnCategoryXo(ATL.xo* self, char* pszCategoryName)
    {
        return self;
    }

    internal static unsafe ATL.xq* ReturnCategoryXq(ATL.xq* self, char* pszCategoryName)
    {
        return self;
    }

    /// <summary>
    /// A zero left operand returns 0 at once, which also keeps the next check from dividing by
    /// zero. Otherwise, if MaxValue / tLeft is below tRight, the product would overflow and
    /// *ptResult is left unwritten.
    /// </summary>
    internal static unsafe int MultiplyUInt64Checked(ulong* ptResult, ulong tLeft, ulong tRight)
    {
        if (tLeft == 0ul)
        {
            *ptResult = 0ul;
            return 0;
        }
        if (ulong.MaxValue / tLeft < tRight)
        {
            return -2147024362;
        }
        *ptResult = tLeft * tRight;
        return 0;
    }

    /// <summary>
    /// Rejects any sum that would pass int.MaxValue: tLeft = int.MaxValue - 1 with tRight = 2
    /// fails, because the headroom of 1 is less than 2.
    /// </summary>
    internal static unsafe int AddInt32Checked(int* ptResult, int tLeft, int tRight)
    {
        if (int.MaxValue - tLeft < tRight)
        {
            return -2147024362;
        }
        *ptResult = tLeft + tRight;
        return 0;
    }

    internal static unsafe void ResetVn(ATL.vn* self)
    {
        hpv(self);
    }

    /// <summary>
    /// Rounds n up to a multiple of nAlign, and the mask is only correct when nAlign is a power of
    /// two: n = 13, nAlign = 8 gives (13 + 7) &amp; ~7 = 16, and n = 16 stays 16.
    /// </summary>
    internal static int AlignUp(int n, uint nAlign)
    {
        return (n + (int)nAlign - 1) & ~((int)nAlign - 1);
    }

    /// <summary>
    /// Same headroom check as AddUInt64Checked, in 32 bits; on overflow the out value is left
    /// untouched.
    /// </summary>
    internal static unsafe int AddUInt32Checked(uint* ptResult, uint tLeft, uint tRight)
    {
        if (uint.MaxValue - tLeft < tRight)
        {
            return -2147024362;
        }
        *ptResult = tLeft + tRight;
        return 0;
    }

    internal static unsafe T_SECF_UNIT* ZeroSecfUnit(T_SECF_UNIT* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static unsafe void ResetUnitCtrl(CUnitCtrl* self)
    {
    }

    /// <summary>
    /// Groups force unit codes: 0 and 1 map to 1, 4 and 5 map to 3, and every other value,
    /// including 2, 3 and negative codes, maps to 2.
    /// </summary>
    internal static unsafe int GetUnitCategory(CUnitCtrl* self, int nForceUnit)
    {
        switch (nForceUnit)
        {
            case 0:
            case 1:
                return 1;
            case 4:
            case 5:
                return 3;
            default:
                return 2;
        }
    }

    /// <summary>
    /// Each Get*Unit method fills the caller's string by passing its own fixed selector to hwm;
    /// only the selector differs between them.
    /// </summary>
    internal static unsafe void GetLengthUnit(CUnitCtrl* self, ATL.ElementPointer* rstrLengthUnit)
    {
        hwm(1, rstrLengthUnit);
    }

    internal static unsafe void GetForceUnit(CUnitCtrl* self, ATL.ElementPointer* rstrForceUnit)
    {
        hwm(2, rstrForceUnit);
    }

    internal static unsafe void GetHeatUnit(CUnitCtrl* self, ATL.ElementPointer* rstrHeatUnit)
    {
        hwm(36, rstrHeatUnit);
    }

    internal static unsafe void GetTemperUnit(CUnitCtrl* self, ATL.ElementPointer* rstrTemperUnit)
    {
        hwm(6, rstrTemperUnit);
    }

    internal static unsafe void GetTimeUnit(CUnitCtrl* self, ATL.ElementPointer* rstrTimeUnit)
    {
        hwm(20, rstrTimeUnit);
    }

    /// <summary>
    /// hxj gives the factor for this object's current units and hxl the factor for the requested
    /// target units. Equal factors return the input unchanged without any floating-point rounding.
    /// Otherwise, for example, a base factor of 1000 and a target factor of 1 turn 2.5 into 2500.
    /// </summary>
    internal static unsafe double ConvertUnitForward(CUnitCtrl* self, int nTgtUnitF, int nTgtUnitL, int nUnitType, double dblData)
    {
        double baseFactor = hxj(self, nUnitType);
        double targetFactor = hxl(self, nTgtUnitF, nTgtUnitL, nUnitType);
        if (baseFactor == targetFactor)
        {
            return dblData;
        }
        return baseFactor / targetFactor * dblData;
    }

    /// <summary>
    /// The inverse of ConvertUnitForward, with the ratio flipped: a base factor of 1000 and a
    /// target factor of 1 turn 2500 back into 2.5.
    /// </summary>
    internal static unsafe double ConvertUnitInverse(CUnitCtrl* self, int nTgtUnitF, int nTgtUnitL, int nUnitType, double dblData)
    {
        double baseFactor = hxj(self, nUnitType);
        double targetFactor = hxl(self, nTgtUnitF, nTgtUnitL, nUnitType);
        if (baseFactor == targetFactor)
        {
            return dblData;
        }
        return targetFactor / baseFactor * dblData;
    }

    /// <summary>
    /// Scales by the source factor, then divides by the target factor, and always recomputes even
    /// when the units match: a source factor of 1000 and a target factor of 10 turn 3 into 300.
    /// </summary>
    internal static unsafe double ConvertUnitBetween(CUnitCtrl* self, int nTgtUnitF, int nTgtUnitL, int nSrcUnitF, int nSrcUnitL, int nUnitType, double dblData)
    {
        double sourceFactor = hxl(self, nSrcUnitF, nSrcUnitL, nUnitType);
        return sourceFactor * dblData / hxl(self, nTgtUnitF, nTgtUnitL, nUnitType);
    }

    /// <summary>
    /// ToBaseUnit multiplies by the hxj factor and FromBaseUnit divides by it, so with a nonzero
    /// factor one call undoes the other.
    /// </summary>
    internal static unsafe double ToBaseUnit(CUnitCtrl* self, int nUnitType, double dblData)
    {
        return hxj(self, nUnitType) * dblData;
    }

    internal static unsafe double FromBaseUnit(CUnitCtrl* self, int nUnitType, double dblData)
    {
        return dblData / hxj(self, nUnitType);
    }

    /// <summary>
    /// Multiplies by the hxk factor, then divides by the hxj factor: factors of 100 and 1000 turn
    /// 50 into 5.
    /// </summary>
    internal static unsafe double ConvertViaBaseUnit(CUnitCtrl* self, int nUnitType, double dblData)
    {
        double scaled = hxk(self, nUnitType) * dblData;
        return scaled / hxj(self, nUnitType);
    }

    /// <summary>
    /// Runs hyt before hyr on the same record; both act on rData in that order.
    /// </summary>
    internal static unsafe void ApplyStiffnessUnits(CUnitCtrl* self, T_SECT_STIFFNESS* rData)
    {
        hyt(self, rData);
        hyr(self, rData);
    }

    internal static unsafe void ApplySecfDOne(CUnitCtrl* self, T_SECF_D* rData)
    {
    }

    internal static unsafe void ApplySecfDTwo(CUnitCtrl* self, T_SECF_D* rData)
    {
    }

    internal static unsafe void ApplySecfDThree(CUnitCtrl* self, T_SECF_D* rData)
    {
    }

    /// <summary>
    /// Values already in Celsius pass through; otherwise it applies (F - 32) * 5/9, so 212 becomes
    /// 100.
    /// </summary>
    internal static unsafe double ToCelsius(CUnitCtrl* self, double dThermalValue, int bIsCelsius)
    {
        if (bIsCelsius != 0)
        {
            return dThermalValue;
        }
        return (dThermalValue - 32d) * 0.5555555555555556;
    }

    /// <summary>
    /// Celsius input is scaled by 1.8 and offset by 32, so 100 becomes 212; input flagged as not
    /// Celsius is returned unchanged.
    /// </summary>
    internal static unsafe double ToFahrenheit(CUnitCtrl* self, double dThermalValue, int bIsCelsius)
    {
        if (bIsCelsius != 0)
        {
            return dThermalValue * 1.8 + 32d;
        }
        return dThermalValue;
    }

    /// <summary>
    /// Returns only the slope of the conversion, without the 32-degree offset, so it can scale
    /// temperature differences but not absolute temperatures.
    /// </summary>
    internal static unsafe double GetTemperatureFactor(CUnitCtrl* self, int bIsToCelsius)
    {
        if (bIsToCelsius != 0)
        {
            return 0.5555555555555556;
        }
        return 1.8;
    }

    /// <summary>
    /// Compares str1 against the raw data of str2 that ifk extracts, and maps ifq's nonzero result
    /// to true.
    /// </summary>
    internal static unsafe bool AreStringsEqual(ATL.ElementPointer* str1, ATL.ElementPointer* str2)
    {
        return ifq(str1, ifk((ATL.ElementPointerRef*)str2)) != 0;
    }

    internal static unsafe void ClearKo(ko* self)
    {
        ibx(self, 0L, -1L);
    }

    internal static unsafe void ClearKp(kp* self)
    {
        ica(self, 0L, -1L);
    }

    /// <summary>
    /// Follows the same rules and error codes as SafeMemMove: a zero size succeeds before any null
    /// check, and memmove runs only after every check passes.
    /// </summary>
    internal static unsafe int SafeCopyMemory(void* _Destination, ulong _DestinationSize, void* _Source, ulong _SourceSize)
    {
        if (_SourceSize == 0ul)
        {
            return 0;
        }
        if (_Destination == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        if (_Source == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }
        if (_DestinationSize < _SourceSize)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }
        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    /// <summary>
    /// Wraps both the exception that stopped the load and one raised during cleanup, so the first
    /// cause is not lost.
    /// </summary>
    internal static void ThrowNestedLoadException(Exception innerException, Exception nestedException)
    {
        throw new f.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new f.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadExceptionWithInner(string errorMessage, Exception innerException)
    {
        throw new f.ModuleLoadException(errorMessage, innerException);
    }

    internal static void RegisterUninitializeHandler(EventHandler handler)
    {
        f.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// False while the recorded native DllMain reason is 0 or 1, and true only for higher values.
    /// </summary>
    internal static bool __scrt_is_safe_for_managed_code()
    {
        return __scrt_native_dllmain_reason > 1u;
    }

    [SecuritySafeCritical]
    internal static unsafe int KeepManagedAlive(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [SecuritySafeCritical]
    internal static bool ShouldRunStartupShutdown()
    {
        return ico() && !esv || icp() && !etb && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized;
    }

    internal static bool IsNativeStartupDone()
    {
        return est;
    }

    internal static void ResetCounterX()
    {
        RetryCount = 0;
    }

    internal static void ResetCounterO()
    {
        StatusCode = 0;
    }

    internal static void ClearFlagZ()
    {
        IsInitialized = false;
    }

    internal static void ResetProgressA()
    {
        SuspendedProgress = f.Progress.NotStarted;
    }

    internal static void ResetProgressQ()
    {
        ActiveProgress = f.Progress.NotStarted;
    }

    internal static void ResetProgressC()
    {
        ProgressSnapshot = f.Progress.NotStarted;
    }

    internal static void ResetProgressS()
    {
        PendingProgress = f.Progress.NotStarted;
    }

    [SecuritySafeCritical]
    internal static unsafe void InitDefaultAppDomain(f.LanguageSupport* self)
    {
        SetHandleTarget((adm*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        ics();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void RegisterUnloadEvents(f.LanguageSupport* self)
    {
        SetHandleTarget((adm*)self, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUninitializeHandler(new EventHandler(OnUnloadEvent));
    }

    [SecurityCritical]
    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    [SecurityCritical]
    internal static unsafe int RunExitCallbacks(void* cookie)
    {
        _exit_callback();
        esv = false;
        if (esy)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            esy = false;
        }
        etb = false;
        return 0;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [PrePrepareMethod]
    internal static void OnUnloadEvent(object sender, EventArgs e)
    {
        if (RetryCount != 0 && Interlocked.Exchange(ref StatusCode, 1) == 0)
        {
            bool isLast = Interlocked.Decrement(ref esw) == 0;
            RunAppExitCallback();
            if (isLast)
            {
                idj();
            }
        }
    }

    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static unsafe void ReleaseOnFailure(f.LanguageSupport* self, Exception innerException)
    {
        try
        {
            bool isLast = Interlocked.Decrement(ref esw) == 0;
            RunAppExitCallback();
            if (isLast)
            {
                idj();
            }
        }
        catch (Exception nestedException)
        {
            ThrowNestedLoadException(innerException, nestedException);
        }
        catch
        {
            ThrowNestedLoadException(innerException, null);
        }
    }

    [SecurityCritical]
    internal static unsafe f.LanguageSupport* AllocateLanguageHandle(f.LanguageSupport* self)
    {
        AllocHandle((adm*)self);
        return self;
    }

    [SecurityCritical]
    internal static unsafe void FreeLanguageHandle(f.LanguageSupport* self)
    {
        FreeHandle((adm*)self);
    }

    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static unsafe void LoadModuleSafely(f.LanguageSupport* self)
    {
        bool incremented = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetHandleTarget((adm*)self, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref esw);
                incremented = true;
            }
            idg(self);
        }
        catch (Exception exception)
        {
            if (incremented)
            {
                ReleaseOnFailure(self, exception);
            }
            ThrowModuleLoadExceptionWithInner(GetHandleMessage((adm*)self), exception);
        }
        catch
        {
            if (incremented)
            {
                ReleaseOnFailure(self, null);
            }
            ThrowModuleLoadExceptionWithInner(GetHandleMessage((adm*)self), null);
        }
    }

    [SecuritySafeCritical]
    internal static unsafe string GetHandleMessage(adm* self)
    {
        IntPtr pointer = new IntPtr(*(void**)self);
        GCHandle handle = (GCHandle)pointer;
        return (string)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe adm* SetHandleTarget(adm* self, string t)
    {
        // Replaces the handle target in place, so later failures report this message; the slot
        // itself is unchanged.
        IntPtr pointer = new IntPtr(*(void**)self);
        GCHandle handle = (GCHandle)pointer;
        handle.Target = t;
        return self;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHandle(adm* self)
    {
        // Frees the GCHandle and nulls the slot so the freed handle is not reused; it must be the
        // last operation on that slot.
        IntPtr pointer = new IntPtr(*(void**)self);
        GCHandle handle = (GCHandle)pointer;
        handle.Free();
        *(void**)self = null;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe adm* AllocHandle(adm* self)
    {
        // Allocates a handle with a null target and stores it in the first pointer slot, ready for
        // SetHandleTarget.
        IntPtr pointer = (IntPtr)GCHandle.Alloc(null);
        *(void**)self = pointer.ToPointer();
        return self;
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static unsafe void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
    {
        // Widens count to the unsigned overload of the same name and passes the element size and
        // destructor through.
        __ehvec_dtor(ptr, size, (ulong)count, destructor);
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static unsafe void __ehvec_ctor(void* ptr, ulong size, int count, delegate*<void*, void> constructor, delegate*<void*, void> destructor)
    {
        __ehvec_ctor(ptr, size, (ulong)count, constructor, destructor);
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ValueType GetStoredValue()
    {
        // Returns the stored handle boxed as a GCHandle, or null when HeapHandle is unset.
        if (HeapHandle != null)
        {
            IntPtr pointer = new IntPtr(HeapHandle);
            return GCHandle.FromIntPtr(pointer);
        }
        return null;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void SetStoredValue(object value)
    {
        // Clears HeapHandle before passing the new value to idw.
        HeapHandle = null;
        idw(value);
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static bool HasStoredValue()
    {
        return idx() != null;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void IncrementStoredCount()
    {
        // On the first call, when idx reports no stored object, it stores a new object and resets
        // LockDepth, so that call leaves LockDepth at 1; each later call adds one.
        if (!HasStoredValue())
        {
            SetStoredValue(new object());
            LockDepth = 0;
        }
        LockDepth = LockDepth + 1;
    }
}
