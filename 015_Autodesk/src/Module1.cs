/*
 * Low-level helpers work on native memory through raw pointers. They cover string handle setup,
 * heap allocation split into small and large block paths, HRESULT mapping, critical sections, BSTR
 * and VARIANT copies, handle transfer, reference-count resets and size limits for native
 * containers. A second group moves managed proxy objects to native pointers and back. Each
 * Marshal*ToNative method writes the proxy's native pointer into the caller's slot, or on a null
 * proxy either throws or writes zero, depending on the conversion parameter. Many helpers read or
 * write only the first 8 or 4 bytes of a structure, so they rely on the first field being the
 * pointer, handle or value they handle.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ATL;
using ATL.ATLImplementationDetails;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.IFC;
using Autodesk.Revit.Proxy.Exceptions;
using NativeLayouts;

internal partial class Module1
{
   /// <summary>
   /// The first 8-byte field is cleared before InitStringHandle runs, so the handle starts from a
   /// null pointer rather than whatever the memory held. h is returned so the call can be chained.
   /// </summary>
   internal unsafe static AString* InitAnsiStringFrom(AString* h, string? pString)
   {
      *(long*)h = 0L;
      InitStringHandle((StringHandle*)h, pString);
      return h;
   }

   internal unsafe static IAtlStringMgr* GetAtlStringManager()
   {
      // Returns the process-wide string manager that AfxGetStringManager hands out.
      return AfxGetStringManager();
   }

   internal unsafe static void FreeMemory(void* p)
   {
      delete(p);
   }

   internal unsafe static void* AllocateMemory(ulong nSize)
   {
      return @new(nSize);
   }

   /// <summary>
   /// Placement form: no memory is allocated and the size is ignored. The caller's storage at
   /// _Where is returned so an object can be built in place.
   /// </summary>
   internal unsafe static void* PlacementNew(ulong _Size, void* _Where)
   {
      return _Where;
   }

   /// <summary>
   /// Same as PlacementNew, selected by the placement tag argument. It returns the caller's storage
   /// untouched.
   /// </summary>
   internal unsafe static void* AllocateAt(ulong _Size, void* _Where, ClrPlacement.__clr_placement_new_t __unnamed002)
   {
      return _Where;
   }

   /// <summary>
   /// Zero and values whose top bit is set (non-positive as int) pass through unchanged. Any
   /// positive Win32 code keeps its low 16 bits and is ORed with 2147942400, which sets the failure
   /// bit and facility 7. Example: x = 5 gives 2147942405, returned as -2147024891; x = 70000 keeps
   /// only 4464 before the OR.
   /// </summary>
   internal static int HRESULT_FROM_WIN32(uint x)
   {
      uint h;
      if ((int)x <= 0)
      {
         h = x;
      }
      else
      {
         h = (x & 65535u) | 2147942400u;
      }
      return (int)h;
   }

   internal unsafe static void RaiseSehException(uint dwExceptionCode, uint dwExceptionFlags)
   {
      RaiseException(dwExceptionCode, dwExceptionFlags, 0u, (ulong*)null);
   }

   /// <summary>
   /// -2147024882 is what HRESULT_FROM_WIN32(14) yields. Only that code goes to the memory
   /// exception. All other codes, whatever their value, are passed to AfxThrowOleException.
   /// </summary>
   internal static void ThrowOnFailure(int hr)
   {
      if (hr == -2147024882)
      {
         AfxThrowMemoryException();
      }
      AfxThrowOleException(hr);
   }

   /// <summary>
   /// No work is done here. The section is set up by TryLockCriticalSection, which calls
   /// InitializeCriticalSectionEx.
   /// </summary>
   internal unsafe static void InitCriticalSection(CComCriticalSection* h)
   {
   }

   /// <summary>
   /// Returns 0 when InitializeCriticalSectionEx succeeds. On failure it returns GetLastError
   /// mapped to an HRESULT with the same rule as HRESULT_FROM_WIN32, written inline.
   /// </summary>
   internal unsafe static int TryLockCriticalSection(CComCriticalSection* h)
   {
      uint n;
      int o = 0;
      if (InitializeCriticalSectionEx((_RTL_CRITICAL_SECTION*)h, 0u, 0u) == 0)
      {
         n = GetLastError();
         uint nP;
         // Same mapping as HRESULT_FROM_WIN32. A non-positive code is kept; otherwise the low 16
         // bits are combined with the Win32 failure prefix.
         if ((int)n <= 0)
         {
            nP = n;
         }
         else
         {
            nP = (n & 65535u) | 2147942400u;
         }
         o = (int)nP;
      }
      return o;
   }

   /// <summary>
   /// Frees the section's resources and always reports 0. Call it only on a section that
   /// TryLockCriticalSection initialized successfully.
   /// </summary>
   internal unsafe static int DisposeCriticalSection(CComCriticalSection* h)
   {
      DeleteCriticalSection((_RTL_CRITICAL_SECTION*)h);
      return 0;
   }

   /// <summary>
   /// The BSTR pointer is the first field of CComBSTR. A null pointer yields null with no
   /// allocation. Otherwise a new BSTR is allocated with the same byte length, so odd byte counts
   /// and embedded nulls are kept.
   /// </summary>
   internal unsafe static char* CopyBstr(CComBSTR* h)
   {
      ulong n = (ulong)(*(long*)h);
      if ((byte)((n == 0) ? 1 : 0) != 0)
      {
         return (char*)null;
      }
      if (n != 0)
      {
         uint nLen = SysStringByteLen(n);
         return SysAllocStringByteLen((char*)(*(long*)h), nLen);
      }
      return SysAllocStringByteLen((char*)null, 0u);
   }

   [return: MarshalAs(UnmanagedType.U1)]
   internal unsafe static bool IsBstrEmpty(CComBSTR* h)
   {
      // Empty means the stored pointer is null. A non-null BSTR of zero length counts as not
      // empty.
      return (byte)(*(long*)h == 0L ? 1 : 0) != 0;
   }

   internal unsafe static int CopyVariant(CComVariant* h, tagVARIANT* pSrc)
   {
      // Returns VariantCopy's HRESULT unchanged. The CComVariant pointer is treated as the
      // tagVARIANT it starts with.
      return VariantCopy((tagVARIANT*)h, pSrc);
   }

   /// <summary>
   /// Stores the manager pointer as the first field of the nil string data.
   /// </summary>
   internal unsafe static void SetNilStringManager(CNilStringData* h, IAtlStringMgr* pMgr)
   {
      *(long*)h = (long)pMgr;
   }

   /// <summary>
   /// Copies the single 8-byte span value and returns h for chained assignment.
   /// </summary>
   [SpecialName]
   internal unsafe static CFileTimeSpan* AssignFileTimeSpan(CFileTimeSpan* h, [In] CFileTimeSpan* span)
   {
      *(long*)h = *(long*)span;
      return h;
   }

   internal static int _AfxInitManaged()
   {
      return 0;
   }

   [SpecialName]
   internal unsafe static CDumpContext* AssignDumpContext(CDumpContext* h, CDumpContext* dcSrc)
   {
      return h;
   }

   /// <summary>
   /// Transfers ownership: the source handle is read into a local, cleared, then written to n, so
   /// only one CHandle holds it. If n and h are the same object, the value is read first, zeroed,
   /// then written back, so the handle survives.
   /// </summary>
   [SpecialName]
   internal unsafe static CHandle* MoveHandle(CHandle* n, CHandle* h)
   {
      void* pMemP = (void*)(*(long*)h);
      *(long*)h = 0L;
      *(long*)n = (long)pMemP;
      return n;
   }

   /// <summary>
   /// Overwrites the stored value directly. A handle already held must be released by the caller
   /// beforehand, or it is no longer reachable through n.
   /// </summary>
   internal unsafe static void SetHandle(CHandle* n, void* h)
   {
      *(long*)n = (long)h;
   }

   /// <summary>
   /// Returns the stored handle and zeroes the field. The caller becomes responsible for closing
   /// the returned value.
   /// </summary>
   internal unsafe static void* DetachHandle(CHandle* h)
   {
      long n = *(long*)h;
      *(long*)h = 0L;
      return (void*)n;
   }

   internal unsafe static CAtlReleaseManagedClassFactories* CreateReleaseFactories(CAtlReleaseManagedClassFactories* h)
   {
      return h;
   }

   /// <summary>
   /// Registers ReleaseFactoriesAtExit with _atexit_m so it runs when the managed module exits.
   /// </summary>
   internal unsafe static void RegisterExitHandler()
   {
      _atexit_m((delegate*<void>)(&ReleaseFactoriesAtExit));
   }

   internal unsafe static IAtlStringMgr* AsStringManager(CAtlStringMgr* h)
   {
      return (IAtlStringMgr*)h;
   }

   /// <summary>
   /// Runs InitializeStringManager as a side effect of constructing the static initializer, then
   /// returns the object.
   /// </summary>
   internal unsafe static CAtlStringMgrStaticInitializer* InitializeStringManagerStatics(CAtlStringMgrStaticInitializer* h)
   {
      InitializeStringManager();
      return h;
   }

   internal unsafe static void* GetStaticInitializerPointer(CAtlStringMgrStaticInitializer* h)
   {
      return (void*)h;
   }

   internal unsafe static void EnsureStringManagerStatics()
   {
      InitializeStringManager();
   }

   internal static long MaxLongValue()
   {
      // Equals long.MaxValue.
      return 9223372036854775807L;
   }

   internal unsafe static void DestroyExceptionPtr(exception_ptr* h)
   {
      __ExceptionPtrDestroy((void*)h);
   }

   /// <summary>
   /// Copying goes through __ExceptionPtrCopy, which manages the shared exception state, rather
   /// than a raw field copy. h is returned for chaining.
   /// </summary>
   [SpecialName]
   internal unsafe static exception_ptr* AssignExceptionPtr(exception_ptr* h, [In] exception_ptr* _Rhs)
   {
      __ExceptionPtrCopy((void*)h, (void*)_Rhs);
      return h;
   }

   internal unsafe static void* AllocateBytes(ulong _Bytes)
   {
      return @new(_Bytes);
   }

   internal unsafe static void ResetContainerBase(_Container_base0* h)
   {
   }

   internal unsafe static void ConstructContainerBase(_Container_base0* h, [In] _Container_base0* _Param_0)
   {
   }

   internal unsafe static void ConstructContainerWithAllocator(_Container_base0* h, [In] _Fake_allocator* A_0)
   {
   }

   /// <summary>
   /// Only the first 8-byte field is copied from _Right.
   /// </summary>
   internal unsafe static _Iterator_base12* AssignIteratorBase(_Iterator_base12* h, [In] _Iterator_base12* _Right)
   {
      *(long*)h = *(long*)_Right;
      return h;
   }

   internal unsafe static _Fake_proxy_ptr_impl* ConstructFakeProxyPtr(_Fake_proxy_ptr_impl* h, [In] _Fake_allocator* _Param_0, [In] _Container_base0* _Param_1)
   {
      return h;
   }

   internal unsafe static void ResetFakeProxyPtr(_Fake_proxy_ptr_impl* h)
   {
   }

   [SpecialName]
   internal unsafe static EmptyCopyable* AssignHolderHd(EmptyCopyable* h, [In] EmptyCopyable* _Param_0)
   {
      return h;
   }

   /// <summary>
   /// rc is ignored and h's count is set to 0. An assigned object therefore does not inherit the
   /// source's reference count.
   /// </summary>
   [SpecialName]
   internal unsafe static ReferenceCount* AssignReferenceCount(ReferenceCount* h, [In] ReferenceCount* rc)
   {
      *(int*)h = 0;
      return h;
   }

   /// <summary>
   /// Sets the 4-byte count to 0 and returns h.
   /// </summary>
   internal unsafe static ReferenceCount* ResetReferenceCount(ReferenceCount* h)
   {
      *(int*)h = 0;
      return h;
   }

   /// <summary>
   /// Same rule as AssignReferenceCount: the destination count is zeroed, not copied.
   /// </summary>
   [SpecialName]
   internal unsafe static ThreadSafeReferenceCount* AssignThreadSafeReferenceCount(ThreadSafeReferenceCount* h, [In] ThreadSafeReferenceCount* _Param_0)
   {
      *(int*)h = 0;
      return h;
   }

   internal unsafe static void ResetFieldLocation(FieldLocation* h)
   {
   }

   [return: MarshalAs(UnmanagedType.U1)]
   internal unsafe static bool CheckFieldLocation(FieldLocation* h)
   {
      // Always reports true.
      return true;
   }

   internal unsafe static ReferenceableClass.ProxyHolder* ResetProxyHolder(ReferenceableClass.ProxyHolder* h)
   {
      *(long*)h = 0L;
      return h;
   }

   /// <summary>
   /// Stores ptr as the first field of the proxy object.
   /// </summary>
   internal unsafe static void InitProxyObject(ProxyObject* h, OwnerTokenBn _Param_0, [In] ReferenceableClass* ptr)
   {
      *(long*)h = (long)ptr;
   }

   [SpecialName]
   internal unsafe static DescriptorHq* AssignDescriptorHq(DescriptorHq* h, [In] DescriptorHq* _Param_0)
   {
      return h;
   }

   /// <summary>
   /// Fixed size of 16, independent of h.
   /// </summary>
   internal unsafe static ulong GetBlockSize16(ProfileSlot* h)
   {
      return 16uL;
   }

   /// <summary>
   /// Fixed size of 8, independent of h.
   /// </summary>
   internal unsafe static ulong GetBlockSize8(ProfileSlot* h)
   {
      return 8uL;
   }

   internal unsafe static void ResetIteratorLh(IteratorBaseLh* h)
   {
   }

   internal unsafe static void ResetIteratorLi(IteratorBaseLi* h)
   {
   }

   internal unsafe static void ResetIteratorLl(IteratorBaseLl* h)
   {
   }

   internal unsafe static void ResetIteratorLm(IteratorBaseLm* h)
   {
   }

   internal unsafe static ValueViewLu* ViewHgAsLu(HolderHg* h)
   {
      return (ValueViewLu*)h;
   }

   internal unsafe static void ResetBxtyLl(IteratorBaseLl._Bxty* h)
   {
   }

   internal unsafe static ValueViewLv* ViewHfAsLv(HolderHf* h)
   {
      return (ValueViewLv*)h;
   }

   internal unsafe static ValueViewLv* ViewHfAsLvAlt(HolderHf* h)
   {
      return (ValueViewLv*)h;
   }

   internal unsafe static void ResetBxtyLm(IteratorBaseLm._Bxty* h)
   {
   }

   internal unsafe static ValueViewLv* AssignValueViewLv(ValueViewLv* h, [In] ValueViewLv* _Al)
   {
      return h;
   }

   /// <summary>
   /// Returns the pointer to the larger value; ties go to _Left. Example: both hold 5, so _Left is
   /// returned.
   /// </summary>
   internal unsafe static ulong* MaxUlongPointer(ulong* _Left, ulong* _Right)
   {
      ulong* h;
      if (*_Left >= *_Right)
      {
         h = _Left;
      }
      else
      {
         h = _Right;
      }
      return h;
   }

   internal unsafe static ValueViewLu* ViewLhAsLu(IteratorBaseLh* h)
   {
      return (ValueViewLu*)h;
   }

   internal unsafe static ValueViewLu* ViewHgAsLuAlt(HolderHg* h)
   {
      return (ValueViewLu*)h;
   }

   internal unsafe static void ConstructHg(HolderHg* h, [In] HolderHg* _Right)
   {
   }

   internal unsafe static ValueViewLu* AssignValueViewLu(ValueViewLu* h, [In] ValueViewLu* _Al)
   {
      return h;
   }

   internal unsafe static ValueViewLv* ViewLiAsLv(IteratorBaseLi* h)
   {
      return (ValueViewLv*)h;
   }

   internal unsafe static ValueViewLv* ViewLiAsLvAlt(IteratorBaseLi* h)
   {
      return (ValueViewLv*)h;
   }

   internal unsafe static void AssignHf(HolderHf* h, [In] HolderHf* _Right)
   {
   }

   /// <summary>
   /// Upper bound of long.MaxValue elements.
   /// </summary>
   internal unsafe static ulong GetMaxSizeHf(HolderHf* h)
   {
      return 9223372036854775807uL;
   }

   /// <summary>
   /// One element is one byte here. Counts of 4096 or more go through AllocateLargeBlock, 1 to 4095
   /// through plain new, and 0 returns null without allocating. Example: 4096 takes the large path,
   /// 4095 does not.
   /// </summary>
   internal unsafe static sbyte* AllocateLvBuffer(ValueViewLv* h, ulong _Count)
   {
      void* result;
      if (_Count >= 4096)
      {
         result = AllocateLargeBlock(_Count);
      }
      else if (_Count != 0)
      {
         result = @new(_Count);
      }
      else
      {
         result = null;
      }
      return (sbyte*)result;
   }

   /// <summary>
   /// Copies a single byte.
   /// </summary>
   internal unsafe static void CopySbyte(sbyte* _Left, [In] sbyte* _Right)
   {
      *_Left = *_Right;
   }

   /// <summary>
   /// Copies a single 2-byte character.
   /// </summary>
   internal unsafe static void CopyChar(char* _Left, [In] char* _Right)
   {
      *(ushort*)_Left = *(ushort*)_Right;
   }

   internal unsafe static ValueViewLu* ViewLhAsLuAlt(IteratorBaseLh* h)
   {
      return (ValueViewLu*)h;
   }

   /// <summary>
   /// Upper bound one below long.MaxValue.
   /// </summary>
   internal unsafe static ulong GetMaxSizeHg(HolderHg* h)
   {
      return 9223372036854775806uL;
   }

   /// <summary>
   /// Elements are 2 bytes. Counts above long.MaxValue go to ThrowBadArrayLength because doubling
   /// them would overflow ulong. Example: 2048 chars give 4096 bytes and the large-block path; 2047
   /// chars give 4094 bytes and plain new; 0 gives null.
   /// </summary>
   internal unsafe static char* AllocateCharBuffer(ValueViewLu* h, ulong _Count)
   {
      if (_Count > 9223372036854775807uL)
      {
         ThrowBadArrayLength();
      }
      ulong num = _Count * 2;
      void* result;
      if (num >= 4096)
      {
         result = AllocateLargeBlock(num);
      }
      else if (num != 0)
      {
         result = @new(num);
      }
      else
      {
         result = null;
      }
      return (char*)result;
   }

   /// <summary>
   /// Upper bound is ulong.MaxValue.
   /// </summary>
   internal unsafe static ulong GetMaxSizeLv(ValueViewLv* _Al)
   {
      return 18446744073709551615uL;
   }

   /// <summary>
   /// Upper bound is long.MaxValue.
   /// </summary>
   internal unsafe static ulong GetMaxSizeLu(ValueViewLu* _Al)
   {
      return 9223372036854775807uL;
   }

   internal unsafe static void ReleaseKx(ReleasableHandle* h)
   {
      ReleaseHandleCore(h);
   }

   /// <summary>
   /// Rounds n up to a multiple of nAlign, which must be a power of two for the mask to work.
   /// Example: n = 13, nAlign = 8 gives 20 &amp; ~7 = 16; n = 16 stays 16.
   /// </summary>
   internal static int AlignUp(int n, uint nAlign)
   {
      return ((n + (int)nAlign) - 1) & ~((int)nAlign - 1);
   }

   /// <summary>
   /// Returns the pointer to the smaller value; ties go to _Left. Example: *_Left = 3 and *_Right =
   /// 3 returns _Left; 4 and 2 returns _Right.
   /// </summary>
   internal unsafe static ulong* MinUlongPointer(ulong* _Left, ulong* _Right)
   {
      ulong* h;
      if (*_Right >= *_Left)
      {
         h = _Left;
      }
      else
      {
         h = _Right;
      }
      return h;
   }

   internal unsafe static ValueViewLu* IdentityLu(ValueViewLu* _Arg)
   {
      return _Arg;
   }

   internal unsafe static ValueViewLv* IdentityLv(ValueViewLv* _Arg)
   {
      return _Arg;
   }

   internal unsafe static void ResetCharPointer(char** _Obj)
   {
   }

   /// <summary>
   /// Copies the 8-byte pointer value from _Val into _Obj.
   /// </summary>
   internal unsafe static void AssignCharPointer(char** _Obj, [In] char** _Val)
   {
      *(long*)_Obj = *(long*)_Val;
   }

   internal unsafe static char* IdentityChar(char* _Ptr)
   {
      return _Ptr;
   }

   internal unsafe static void ResetSbytePointer(sbyte** _Obj)
   {
   }

   /// <summary>
   /// Copies the 8-byte pointer value from _Val into _Obj.
   /// </summary>
   internal unsafe static void AssignSbytePointer(sbyte** _Obj, [In] sbyte** _Val)
   {
      *(long*)_Obj = *(long*)_Val;
   }

   internal unsafe static sbyte* IdentitySbyte(sbyte* _Ptr)
   {
      return _Ptr;
   }

   internal unsafe static void CopySbytePointer(sbyte** _Obj, [In] sbyte** _Val)
   {
      *(long*)_Obj = *(long*)_Val;
   }

   internal unsafe static IteratorBaseLl* IdentityLl(IteratorBaseLl* _Val)
   {
      return _Val;
   }

   internal unsafe static void CopyCharPointer(char** _Obj, [In] char** _Val)
   {
      *(long*)_Obj = *(long*)_Val;
   }

   internal unsafe static IteratorBaseLl* IdentityLlAlt(IteratorBaseLl* _Val)
   {
      return _Val;
   }

   internal unsafe static IteratorBaseLm* IdentityLm(IteratorBaseLm* _Val)
   {
      return _Val;
   }

   internal unsafe static IteratorBaseLm* IdentityLmAlt(IteratorBaseLm* _Val)
   {
      return _Val;
   }

   internal static ulong IdentityCount(ulong _Count)
   {
      return _Count;
   }

   /// <summary>
   /// Same size thresholds as AllocateLvBuffer: 4096 bytes or more use AllocateLargeBlock, 1 to
   /// 4095 use new, and 0 returns null.
   /// </summary>
   internal unsafe static void* AllocateBytesOrNull(ulong _Bytes)
   {
      if (_Bytes >= 4096)
      {
         return AllocateLargeBlock(_Bytes);
      }
      if (_Bytes != 0)
      {
         return @new(_Bytes);
      }
      return null;
   }

   /// <summary>
   /// Converts a 2-byte element count to bytes. It rejects counts whose doubled value would not fit
   /// in ulong. Example: 3 gives 6.
   /// </summary>
   internal static ulong DoubleCount(ulong _Count)
   {
      if (_Count > 9223372036854775807uL)
      {
         ThrowBadArrayLength();
      }
      return _Count * 2;
   }

   /// <summary>
   /// Zeroes the first 8-byte field and returns h.
   /// </summary>
   internal unsafe static IteratorBaseLl._Bxty* ResetBxtyLlValue(IteratorBaseLl._Bxty* h)
   {
      *(long*)h = 0L;
      return h;
   }

   internal unsafe static IteratorBaseLm._Bxty* ResetBxtyLmValue(IteratorBaseLm._Bxty* h)
   {
      *(long*)h = 0L;
      return h;
   }

   internal unsafe static ValueViewLu* IdentityLuAlt(ValueViewLu* _Arg)
   {
      return _Arg;
   }

   internal unsafe static ValueViewLv* IdentityLvAlt(ValueViewLv* _Arg)
   {
      return _Arg;
   }

   internal unsafe static char** IdentityCharPointer(char** _Val)
   {
      return _Val;
   }

   internal unsafe static void* CharPointerToVoid(char** _It)
   {
      return _It;
   }

   internal unsafe static char** IdentityCharPointerAlt(char** _Arg)
   {
      return _Arg;
   }

   internal unsafe static sbyte** IdentitySbytePointer(sbyte** _Val)
   {
      return _Val;
   }

   internal unsafe static void* SbytePointerToVoid(sbyte** _It)
   {
      return _It;
   }

   internal unsafe static sbyte** IdentitySbytePointerArg(sbyte** _Arg)
   {
      return _Arg;
   }

   internal unsafe static sbyte** IdentitySbytePointerAlt(sbyte** _Arg)
   {
      return _Arg;
   }

   internal unsafe static char** IdentityCharPointerArg(char** _Arg)
   {
      return _Arg;
   }

   /// <summary>
   /// A non-null proxy writes its native pointer into *nativeObj. For a null proxy with
   /// AllowNullWithoutSideEffects, *nativeObj is set to 0. Any other option throws
   /// ArgumentNullExceptionProxy carrying convParam's argument name. If both proxy and convParam
   /// are null, *nativeObj is left as it was.
   /// </summary>
   internal unsafe static void MarshalCanExportExtrusionInfoToNative(IFCExtrusionCalculatorOptionsProxy? managedObj, CanExportExtrusionInfo** nativeObj, ManagedProxyToNativeParameter? convParam)
   {
      if (managedObj == null)
      {
         if (convParam != null)
         {
            if (convParam.Option != ManagedProxyToNativeOption.AllowNullWithoutSideEffects)
            {
               throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\inc\\APICanExportExtrusionInfoProxyTypeConverter.h", 80, "APICanExportExtrusionInfoProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
            *(long*)nativeObj = 0L;
         }
      }
      else
      {
         *(long*)nativeObj = managedObj.getNativeObjectAsCanExportExtrusionInfo();
      }
   }

   /// <summary>
   /// Stores the 4-byte type value and returns h.
   /// </summary>
   internal unsafe static EoaType* SetEoaType(EoaType* h, int type)
   {
      *(int*)h = type;
      return h;
   }

   internal unsafe static PointerAgq* ResetPointerAgq(PointerAgq* h)
   {
      *(long*)h = 0L;
      return h;
   }

   /// <summary>
   /// Stores pSource as the held pointer. Whatever the field held before is overwritten.
   /// </summary>
   internal unsafe static OdBaseObjectPtr* AssignBaseObjectPtr(OdBaseObjectPtr* h, OdRxObject* pSource)
   {
      *(long*)h = (long)pSource;
      return h;
   }

   /// <summary>
   /// Reads the first field as the held object pointer.
   /// </summary>
   internal unsafe static OdRxObject* GetRxObject(OdRxObjectPtr* h)
   {
      return (OdRxObject*)(*(long*)h);
   }

   /// <summary>
   /// h's first field, the value type pointer, is overwritten with rhs's before CopyRxValue runs.
   /// The copy then proceeds with the source's type in place.
   /// </summary>
   [SpecialName]
   internal unsafe static OdRxValue* AssignRxValue(OdRxValue* h, [In] OdRxValue* rhs)
   {
      *(long*)h = *(long*)rhs;
      CopyRxValue(h, rhs, false);
      return h;
   }

   internal unsafe static OdRxValueType* GetRxValueType(OdRxValue* h)
   {
      // The first field of the value is read as its type pointer.
      return (OdRxValueType*)(*(long*)h);
   }

   /// <summary>
   /// True when the id is set, or when IsElementObjectId accepts it. False only when both checks
   /// fail.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal unsafe static bool IsDaiObjectIdValid(OdDAIObjectId* value)
   {
      int num;
      if (!IsDaiObjectIdSet((OdDAIObjectId*)value) && !IsElementObjectId((OdDAIObjectId*)value))
      {
         num = 0;
      }
      else
      {
         num = 1;
      }
      return (byte)num != 0;
   }

   [SpecialName]
   internal unsafe static OdDAI.Boolean* AssignDaiBoolean(OdDAI.Boolean* h, [In] OdDAI.Boolean* other)
   {
      *(int*)h = *(int*)other;
      return h;
   }

   [SpecialName]
   internal unsafe static OdDAI.Logical* AssignDaiLogical(OdDAI.Logical* h, [In] OdDAI.Logical* other)
   {
      *(int*)h = *(int*)other;
      return h;
   }

   /// <summary>
   /// Forwards to IsElementObjectId and returns its result.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal unsafe static bool IsDaiObjectIdElement(OdDAIObjectId* element)
   {
      return IsElementObjectId((OdDAIObjectId*)element);
   }

   /// <summary>
   /// Inclusive count of a bound range. Example: upper 5, lower 2 gives 4; upper one below lower
   /// gives 0.
   /// </summary>
   internal static int CountRange(int upper, int lower)
   {
      return upper - lower + 1;
   }

   /// <summary>
   /// Returns the negation of IsDaiObjectIdValid for value.
   /// </summary>
   [return: MarshalAs(UnmanagedType.U1)]
   internal unsafe static bool IsNotValidAggregate(OdDAIObjectId* value, OdDAI.AggregateApj* aggr)
   {
      return (byte)((!IsDaiObjectIdValid(value)) ? 1 : 0) != 0;
   }

   [return: MarshalAs(UnmanagedType.U1)]
   internal unsafe static bool IsNotValidAggregateDvq(OdDAIObjectId* value, OdDAI.AggregateDvq* aggr)
   {
      return (byte)((!IsDaiObjectIdValid(value)) ? 1 : 0) != 0;
   }

   [return: MarshalAs(UnmanagedType.U1)]
   internal unsafe static bool IsNotValidAggregateDvr(OdDAIObjectId* value, OdDAI.AggregateDvr* aggr)
   {
      return (byte)((!IsDaiObjectIdValid(value)) ? 1 : 0) != 0;
   }

   /// <summary>
   /// Same null-handling contract as MarshalCanExportExtrusionInfoToNative, applied to a document
   /// proxy.
   /// </summary>
   internal unsafe static void MarshalDocumentToNative(DocumentProxy? managedObj, ADocument** nativeObj, ManagedProxyToNativeParameter? convParam)
   {
      if (managedObj == null)
      {
         if (convParam != null)
         {
            if (convParam.Option != ManagedProxyToNativeOption.AllowNullWithoutSideEffects)
            {
               throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIADocumentProxyTypeConverter.h", 76, "APIADocumentProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
            *(long*)nativeObj = 0L;
         }
      }
      else
      {
         *(long*)nativeObj = managedObj.getNativeObjectAsADocument();
      }
   }

   /// <summary>
   /// Builds a new managed string from the characters GetAnsiStringChars returns. The native string
   /// is only read and not changed.
   /// </summary>
   internal unsafe static void ConvertAnsiStringToManaged(AString* nativeObj, ref string? managedObj)
   {
      managedObj = new string(GetAnsiStringChars((AString*)nativeObj));
   }

   /// <summary>
   /// Same null-handling contract as the other Marshal*ToNative methods, for a curve element proxy.
   /// </summary>
   internal unsafe static void MarshalCurveElementToNative(CurveElementProxy? managedObj, CurveElem** nativeObj, ManagedProxyToNativeParameter? convParam)
   {
      if (managedObj == null)
      {
         if (convParam != null)
         {
            if (convParam.Option != ManagedProxyToNativeOption.AllowNullWithoutSideEffects)
            {
               throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Essentials\\EssentialsDBAPI\\inc\\APICurveElemProxyTypeConverter.h", 76, "APICurveElemProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
            *(long*)nativeObj = 0L;
         }
      }
      else
      {
         *(long*)nativeObj = managedObj.getNativeObjectAsCurveElem();
      }
   }

   [SpecialName]
   internal unsafe static CurveLoopOpenFlagSettingAccessor* AssignCurveLoopOpenFlagSetting(CurveLoopOpenFlagSettingAccessor* h, [In] CurveLoopOpenFlagSettingAccessor* _Param_0)
   {
      return h;
   }

   /// <summary>
   /// Same null-handling contract as the other Marshal*ToNative methods, for a curve loop proxy.
   /// </summary>
   internal unsafe static void MarshalCurveLoopToNative(CurveLoopProxy? managedObj, CurveLoop** nativeObj, ManagedProxyToNativeParameter? convParam)
   {
      if (managedObj == null)
      {
         if (convParam != null)
         {
            if (convParam.Option != ManagedProxyToNativeOption.AllowNullWithoutSideEffects)
            {
               throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APICurveLoopProxyTypeConverter.h", 76, "APICurveLoopProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
            *(long*)nativeObj = 0L;
         }
      }
      else
      {
         *(long*)nativeObj = managedObj.getNativeObjectAsCurveLoop();
      }
   }

   /// <summary>
   /// The native id is passed by value into a new proxy, so later changes to *nativeObj do not
   /// reach managedObj.
   /// </summary>
   internal unsafe static void ConvertElementIdToManaged(ElementId* nativeObj, ref ElementIdProxy? managedObj)
   {
      managedObj = new ElementIdProxy(*nativeObj);
   }

   /// <summary>
   /// Same null-handling contract as the other Marshal*ToNative methods, for an element proxy.
   /// </summary>
   internal unsafe static void MarshalElementToNative(ElementProxy? managedObj, Element** nativeObj, ManagedProxyToNativeParameter? convParam)
   {
      if (managedObj == null)
      {
         if (convParam != null)
         {
            if (convParam.Option != ManagedProxyToNativeOption.AllowNullWithoutSideEffects)
            {
               throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIElementProxyTypeConverter.h", 76, "APIElementProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
            *(long*)nativeObj = 0L;
         }
      }
      else
      {
         *(long*)nativeObj = managedObj.getNativeObjectAsElement();
      }
   }

   internal unsafe static void ResetProxyAqy(ProxyAqy* h)
   {
   }

   /// <summary>
   /// Zeroes the first 8-byte field and returns h.
   /// </summary>
   internal unsafe static NativeRecord55* ResetProxyAqz(NativeRecord55* h)
   {
      *(long*)h = 0L;
      return h;
   }

   internal unsafe static FixedHandle8L* ResetProxyAra(FixedHandle8L* h)
   {
      *(long*)h = 0L;
      return h;
   }

   internal unsafe static Block8B* ResetProxyArb(Block8B* h)
   {
      *(long*)h = 0L;
      return h;
   }

   /// <summary>
   /// Always runs DestroyPlane. Bit 1 of A_0 also frees the memory, and bit 4 chooses a sized
   /// delete of 128 bytes over FreeObjectMemory. Example: A_0 = 0 only destroys, 1 calls
   /// FreeObjectMemory, 5 calls delete(h, 128). h is returned even when freed, so it must not be
   /// dereferenced then.
   /// </summary>
   internal unsafe static void* DisposePlane(Plane* h, uint A_0)
   {
      DestroyPlane((Plane*)h);
      if ((A_0 & 1) != 0)
      {
         if ((A_0 & 4) == 0)
         {
            FreeObjectMemory(h);
         }
         else
         {
            delete(h, 128uL);
         }
      }
      return h;
   }

   /// <summary>
   /// Releases the link held by the reference, treating it as a ProxyLink.
   /// </summary>
   internal unsafe static void ReleaseProxyLinkArm(ProxyLinkRef* h)
   {
      ReleaseProxyLink((ProxyLink*)h);
   }

   internal unsafe static void ReleaseProxyLinkArn(ProxyLinkGuard* h)
   {
      ReleaseProxyLink((ProxyLink*)h);
   }

   /// <summary>
   /// Copies through CopyProxyLinkRef, treating both guards as ProxyLinkRef, so link bookkeeping is
   /// kept instead of a raw field copy.
   /// </summary>
   internal unsafe static ProxyLinkGuard* AssignProxyLinkArn(ProxyLinkGuard* h, [In] ProxyLinkGuard* __unnamed001)
   {
      CopyProxyLinkRef((ProxyLinkRef*)h, (ProxyLinkRef*)__unnamed001);
      return h;
   }

   [SpecialName]
   internal unsafe static ElementIterationOptions* AssignElementIterationOptions(ElementIterationOptions* h, [In] ElementIterationOptions* rhs)
   {
      *(int*)h = *(int*)rhs;
      return h;
   }

   /// <summary>
   /// Always runs DestroyExporterIfcCore. If bit 1 of A_0 is set, it also frees the 512-byte
   /// object. The returned h must not be dereferenced after a free.
   /// </summary>
   internal unsafe static void* DisposeExporterIfc(ExporterIFC* h, uint A_0)
   {
      DestroyExporterIfcCore(h);
      if ((A_0 & 1) != 0)
      {
         delete(h, 512uL);
      }
      return h;
   }

   /// <summary>
   /// A null native pointer yields a null proxy. Otherwise a new proxy wraps nativeObj.
   /// </summary>
   internal unsafe static void ConvertExporterIfcToManaged(ExporterIFC* nativeObj, ref ExporterIFCProxy? managedObj)
   {
      managedObj = ((nativeObj != null) ? new ExporterIFCProxy(nativeObj, false) : null);
   }

   /// <summary>
   /// Same null-handling contract as the other Marshal*ToNative methods, for an exporter proxy.
   /// </summary>
   internal unsafe static void MarshalExporterIfcToNative(ExporterIFCProxy? managedObj, ExporterIFC** nativeObj, ManagedProxyToNativeParameter? convParam)
   {
      if (managedObj == null)
      {
         if (convParam != null)
         {
            if (convParam.Option != ManagedProxyToNativeOption.AllowNullWithoutSideEffects)
            {
               throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Interface\\IntfIFCAPI\\inc\\APIExporterIFCProxyTypeConverter.h", 72, "APIExporterIFCProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
            *(long*)nativeObj = 0L;
         }
      }
      else
      {
         *(long*)nativeObj = managedObj.getNativeObjectAsExporterIFC();
      }
   }

   internal unsafe static ProxyAqa* ResetProxyAqa(ProxyAqa* h)
   {
      *(long*)h = 0L;
      return h;
   }

   /// <summary>
   /// Destroys the embedded plane without freeing the wrapper's memory.
   /// </summary>
   internal unsafe static void DisposePlaneWrapper(HandlePositions.PlaneWrapper* h)
   {
      DestroyPlane((Plane*)h);
   }

   /// <summary>
   /// Same null-handling contract as the other Marshal*ToNative methods, for a family instance
   /// proxy.
   /// </summary>
   internal unsafe static void MarshalFamilyInstanceToNative(FamilyInstanceProxy? managedObj, FamilyInstance** nativeObj, ManagedProxyToNativeParameter? convParam)
   {
      if (managedObj == null)
      {
         if (convParam != null)
         {
            if (convParam.Option != ManagedProxyToNativeOption.AllowNullWithoutSideEffects)
            {
               throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Family\\FamilyDBAPI\\inc\\APIFamilyInstanceProxyTypeConverter.h", 76, "APIFamilyInstanceProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
            *(long*)nativeObj = 0L;
         }
      }
      else
      {
         *(long*)nativeObj = managedObj.getNativeObjectAsFamilyInstance();
      }
   }

   /// <summary>
   /// Same null-handling contract as the other Marshal*ToNative methods, for a family proxy.
   /// </summary>
   internal unsafe static void MarshalFamilyToNative(FamilyProxy? managedObj, Family** nativeObj, ManagedProxyToNativeParameter? convParam)
   {
      if (managedObj == null)
      {
         if (convParam != null)
         {
            if (convParam.Option != ManagedProxyToNativeOption.AllowNullWithoutSideEffects)
            {
               throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Family\\FamilyDBAPI\\inc\\APIFamilyProxyTypeConverter.h", 76, "APIFamilyProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
            *(long*)nativeObj = 0L;
         }
      }
      else
      {
         *(long*)nativeObj = managedObj.getNativeObjectAsFamily();
      }
   }

   /// <summary>
   /// Same null-handling contract as the other Marshal*ToNative methods, for a family symbol proxy.
   /// </summary>
   internal unsafe static void MarshalFamilySymbolToNative(FamilySymbolProxy? managedObj, FamilySymbol** nativeObj, ManagedProxyToNativeParameter? convParam)
   {
      if (managedObj == null)
      {
         if (convParam != null)
         {
            if (convParam.Option != ManagedProxyToNativeOption.AllowNullWithoutSideEffects)
            {
               throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Family\\FamilyDBAPI\\inc\\APIFamilySymbolProxyTypeConverter.h", 76, "APIFamilySymbolProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
            *(long*)nativeObj = 0L;
         }
      }
      else
      {
         *(long*)nativeObj = managedObj.getNativeObjectAsFamilySymbol();
      }
   }

   /// <summary>
   /// After the core conversion, a non-null result is marked read-only. The converter can leave
   /// managedObj null, and that case is skipped.
   /// </summary>
   internal unsafe static void ConvertArcToManaged(GArc* nativeObj, ref ArcProxy? managedObj)
   {
      ConvertArcToManagedCore(nativeObj, ref managedObj);
      if (managedObj != null)
      {
         managedObj!.SetReadOnlyInternal(true);
      }
   }

   /// <summary>
   /// Same as ConvertArcToManaged: any converted curve is marked read-only.
   /// </summary>
   internal unsafe static void ConvertCurveToManaged(GCurve* nativeObj, ref CurveProxy? managedObj)
   {
      ConvertCurveToManagedCore(nativeObj, ref managedObj);
      if (managedObj != null)
      {
         managedObj!.SetReadOnlyInternal(true);
      }
   }

   /// <summary>
   /// Same null-handling contract as the other Marshal*ToNative methods, but it stores the proxy's
   /// const curve pointer.
   /// </summary>
   internal unsafe static void MarshalCurveToNative(CurveProxy? managedObj, GCurve** nativeObj, ManagedProxyToNativeParameter? convParam)
   {
      if (managedObj == null)
      {
         if (convParam != null)
         {
            if (convParam.Option != ManagedProxyToNativeOption.AllowNullWithoutSideEffects)
            {
               throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIGCurveProxyTypeConverter.h", 96, "APIGCurveProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
            *(long*)nativeObj = 0L;
         }
      }
      else
      {
         *(long*)nativeObj = managedObj.getNativeObjectAsConstGCurve();
      }
   }

   /// <summary>
   /// Same null-handling contract, storing the solid's const geometry pointer in the Geometry slot.
   /// </summary>
   internal unsafe static void MarshalSolidToNative(SolidProxy? managedObj, Geometry** nativeObj, ManagedProxyToNativeParameter? convParam)
   {
      if (managedObj == null)
      {
         if (convParam != null)
         {
            if (convParam.Option != ManagedProxyToNativeOption.AllowNullWithoutSideEffects)
            {
               throw new ArgumentNullExceptionProxy(new FunctionIdProxy("E:\\Ship24.0.2\\2024_px64\\Source\\Foundation\\GeomUtilAPI\\inc\\APIGeometryProxyTypeConverter.h", 96, "APIGeometryProxyTypeConverter::ManagedToNative"), convParam.ArgName, convParam.ToString());
            }
            *(long*)nativeObj = 0L;
         }
      }
      else
      {
         *(long*)nativeObj = managedObj.getNativeObjectAsConstGeometry();
      }
   }
}
