/*
 * Declares native entry points for a macro API and for runtime support (strings, heaps, critical
 * sections, C++ exceptions), and gives managed bodies to many small native helpers. Conversion
 * helpers carry values across the boundary: enums pass as raw ints, native strings are copied into
 * managed strings, and native pointers are wrapped in proxy objects or unwrapped from them.
 * Ownership moves to the proxy only for macros taken out of an owner holder. Release, Reset and
 * DeletingDestructor helpers pair each native object with the byte size given to sized delete.
 * Module start-up and unload code shares static counters, a GCHandle-held error message and a
 * ref-counted lock.
 */
using Autodesk.Revit.Proxy.DB.Macros;
using Autodesk.Revit.Proxy.Exceptions;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Principal;
using System.Threading;

using IAtlStringMgr = ATL.IAtlStringMgr;


[assembly: AssemblyVersion("27.4.0.0")]
[assembly: AssemblyConfiguration("Release")]
[assembly: AssemblyDescription("RevitAPIMacrosInteropAPI")]
[assembly: AssemblyFileVersion("27.4.0.0")]
[assembly: AssemblyInformationalVersion("27.4.0.0")]
[assembly: AssemblyProduct("RevitAPIMacrosInteropAPI")]
[assembly: AssemblyTitle("RevitAPIMacrosInteropAPI")]


internal partial class Module1
{
    /// <summary>
    /// Guard for OnDomainUnload. The first call swaps 0 for 1 with Interlocked.Exchange and runs
    /// the unload body; every later call sees 1 and does nothing. Only ResetUninitializeStarted
    /// puts it back to 0. FixedAddressValueType keeps this static at one fixed address for the
    /// process.
    /// </summary>
    [FixedAddressValueType]
    internal static int uninitializeStarted;

    /// <summary>
    /// Within this class only ResetVTablesProgress writes this field, setting it to its default
    /// value; nothing here reads it.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress vtablesProgress;

    /// <summary>
    /// Within this class only ResetPerProcessProgress writes this field, setting it to its default
    /// value; nothing here reads it.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress perProcessProgress;

    /// <summary>
    /// OnDomainUnload skips its whole body while this is 0. ResetInitializedPerAppDomain sets it to
    /// 0; no code in this class sets it to a nonzero value.
    /// </summary>
    [FixedAddressValueType]
    internal static int initializedPerAppDomain;

    /// <summary>
    /// Cleared by ResetInitializationEntered; no other code in this class reads or writes it.
    /// </summary>
    [FixedAddressValueType]
    internal static bool initializationEntered;

    /// <summary>
    /// Within this class only ResetNativeProgress writes this field, setting it to its default
    /// value.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress nativeProgress;

    /// <summary>
    /// Within this class only ResetPerAppDomainProgress writes this field, setting it to its
    /// default value.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress perAppDomainProgress;

    /// <summary>
    /// Set equal to __onexitbegin_app_domain by _initatexit_app_domain, so a freshly built table
    /// starts with end equal to begin. Both hold the encoded pointer value, not the raw address.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Raw GCHandle value for the lock object, stored as a pointer. GetLockHandle turns a non-null
    /// value back into a GCHandle; SetLockObject clears it before handing the new object to ele.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static void* lockHandle;

    /// <summary>
    /// Count of outstanding AddLockRef calls. AddLockRef resets it to 0 whenever it has to create a
    /// new lock object, then adds 1; RemoveLockRef subtracts 1 and calls elg when it reaches 0. It
    /// is changed with plain reads and writes, not Interlocked.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockRefCount;

    /// <summary>
    /// Capacity of the app-domain exit table in entries: _initatexit_app_domain allocates 256 bytes
    /// and stores 32 here, which is 256 divided by the 8-byte size of one function pointer.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    /// <summary>
    /// Start of the app-domain exit table. It holds the result of EncodePointer, so it has to go
    /// through DecodePointer before it can be used as an address.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Reverses EncodePointer. The reliability contract states the call may be made inside a
    /// constrained execution region without corrupting state.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public unsafe static extern void* DecodePointer(void* _Ptr);

    /// <summary>
    /// _initatexit_m and _initatexit_app_domain store their freshly allocated table pointers only
    /// in this encoded form.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* EncodePointer(void* _Ptr);

    /// <summary>
    /// Native constructors of this shape receive the storage to initialise as the first argument
    /// and hand the same pointer back, which lets calls be chained.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.dk* ConstructString(ATL.dk* p0, char* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestroyStringManager(ATL.hb* p0);

    /// <summary>
    /// GetStringManager is a direct forward to this call.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern IAtlStringMgr* AfxGetStringManager();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.hb* ConstructStringManager(ATL.hb* p0, IAtlStringMgr* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void delete(void* p0);

    /// <summary>
    /// Native allocation of a raw byte count. AllocateObject, AllocateBytes and the small-size
    /// branch of Allocate all go through this.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* @new(ulong p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int CompareExchange32(uint* p0, uint p1, uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.hg* ConstructWithName(ATL.hg* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.hi* ConstructWithName(ATL.hi* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.hk* ConstructWithName(ATL.hk* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.hm* ConstructWithName(ATL.hm* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ho* ConstructWithName(ATL.ho* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.hq* ConstructWithName(ATL.hq* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ht* ConstructWithName(ATL.ht* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.hv* ConstructWithName(ATL.hv* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.hx* ConstructWithName(ATL.hx* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.hz* ConstructWithName(ATL.hz* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ib* ConstructWithName(ATL.ib* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ie* ConstructWithName(ATL.ie* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ih* ConstructWithName(ATL.ih* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ij* ConstructWithName(ATL.ij* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.il* ConstructWithName(ATL.il* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.io* ConstructWithName(ATL.io* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.iq* ConstructWithName(ATL.iq* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.it* ConstructWithName(ATL.it* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.iv* ConstructWithName(ATL.iv* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ix* ConstructWithName(ATL.ix* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.iz* ConstructWithName(ATL.iz* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.jb* ConstructWithName(ATL.jb* p0, char* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.jd* ConstructWithName(ATL.jd* p0, char* p1);

    /// <summary>
    /// Returns 0 on failure. InitializeCriticalSection then reads GetLastError and converts it into
    /// an HRESULT.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.CAtlComModule* ConstructAtlComModule(ATL.CAtlComModule* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestroyAtlComModule(ATL.CAtlComModule* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void TermAtlComModule(ATL.CAtlComModule* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern _Cvtvec* GetCvtvec(std._Locinfo* p0, _Cvtvec* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ushort* GetLocaleDays(std._Locinfo* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ushort* GetLocaleMonths(std._Locinfo* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ApplicationException* ConstructApplicationException(ApplicationException* p0, ApplicationException* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int CompareExchange64(ulong* p0, ulong p1, ulong p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int CompareExchange64Release(ulong* p0, ulong p1, ulong p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int CompareExchangeInt32(int* p0, int p1, int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int CompareExchange32Release(uint* p0, uint p1, uint p2);

    /// <summary>
    /// Used by the stop_token Assign helper to add to a counter at the start of a shared state with
    /// relaxed ordering.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern uint AtomicFetchAdd(std.sa* p0, uint p1, std.memory_order p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.dk* InitializeString(ATL.dk* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* GetProcessHeap();

    /// <summary>
    /// TermCriticalSection calls this and reports success without checking anything.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void free(void* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int UnregisterClassW(char* p0, HINSTANCE__* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int HeapDestroy(void* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* HeapAlloc(void* p0, uint p1, ulong p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AfxThrowMemoryException();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* HeapReAlloc(void* p0, uint p1, void* p2, ulong p3);

    /// <summary>
    /// CopyBstr reads the byte length with this call and passes it to SysAllocStringByteLen, so the
    /// copy has exactly the same byte count as the source.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern uint SysStringByteLen(char* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AfxThrowOleException(int p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern char* SysAllocStringByteLen(sbyte* p0, uint p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void SysFreeString(char* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetLastError();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestroyApplicationException(ApplicationException* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void __ExceptionPtrDestroy(void* p0);

    /// <summary>
    /// CopyVariant forwards here and returns this HRESULT unchanged.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

    /// <summary>
    /// Sized delete. The Reset and DeletingDestructor helpers pass fixed per-type byte counts here
    /// (8, 16, 24, 32 or 184). Each Reset uses the same count as the DeletingDestructor for the
    /// same type.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void delete(void* p0, ulong p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ulong HeapSize(void* p0, uint p1, void* p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void ThrowLengthError(sbyte* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ThrowBadAlloc();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void __ExceptionPtrCopy(void* p0, void* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void _invoke_watson(char* p0, char* p1, char* p2, uint p3, ulong p4);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern AString* ConstructAString(AString* p0, AString* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern AString* ConstructAString(AString* p0, std.ch p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestroyAString(AString* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int HeapFree(void* p0, uint p1, void* p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* calloc(ulong p0, ulong p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DeleteArray(void* p0, ulong p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void __std_exception_destroy(__std_exception_data* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern OwnerInterfaceBase* ConstructOwnerInterfaceBase(OwnerInterfaceBase* p0, InterfaceBase* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern IModuleMaker* ConstructModuleMaker(IModuleMaker* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestroyForgeTypeId(ForgeTypeId* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern DiscardedObjectsHospice* GetDiscardedObjectsHospice(RevitApplication* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestroyOwnerInterfaceBase(OwnerInterfaceBase* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern PartitionId* CopyPartitionId(PartitionId* p0, PartitionId* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern als* CloneMacroManagerIterator(MacroManagerIterator* p0, als* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern MacroLanguageType.Enum GetModuleSettingsLanguage(ModuleSettings* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsMacroManagerEmpty(MacroManager* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsMacroManagerValid(MacroManager* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern MacroModule* GetMacroModule(Macro* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern alv* CloneMacroModuleIterator(MacroModuleIterator* p0, alv* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern MacroEnvironment.Enum GetModuleEnvironment(MacroModule* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern MacroLanguageType.Enum GetModuleLanguage(MacroModule* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern MacroManager* GetModuleManager(MacroModule* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestroyModuleSettings(ModuleSettings* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestroyMacroModuleIterator(MacroModuleIterator* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.dk* AssignString(ATL.dk* p0, ATL.dk* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsEmptyString(sbyte* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ReferenceableClass* GetProxyLinkTarget(ProxyLink* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ReferenceableClass* GetReferenceable(ReferenceableClass* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ProxyLink* SetProxyLinkTarget(ProxyLink* p0, ReferenceableClass* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* GetHospiceData(DiscardedObjectsHospice* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void RunMacro(Macro* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern AString* GetMacroName(Macro* p0, AString* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestroyMacro(Macro* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern MacroModuleIterator* GetModuleIterator(MacroModule* p0, MacroModuleIterator* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern alu* FindMacro(MacroModule* p0, alu* p1, AString* p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ModuleStatus.Enum GetModuleStatus(MacroModule* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern AString* GetModuleName(MacroModule* p0, AString* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern AString* GetModuleDescription(MacroModule* p0, AString* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern AString* GetModulePath(MacroModule* p0, AString* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern AString* GetModuleId(MacroModule* p0, AString* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestroyMacroModule(MacroModule* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern alu* GetCurrentMacro(MacroModuleIterator* p0, alu* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void MoveNextMacro(MacroModuleIterator* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsMacroIteratorDone(MacroModuleIterator* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsMacroIteratorValid(MacroModuleIterator* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern UserInputStatus.Enum ValidateModuleName(MacroManager* p0, AString* p1, MacroLanguageType.Enum p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern MacroManager* GetMacroManager(RevitApplication* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ApplicationMacroOptions.Enum GetMacroOptions(RevitApplication* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void SetMacroOptions(RevitApplication* p0, ApplicationMacroOptions.Enum p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern MacroManagerIterator* GetManagerIterator(MacroManager* p0, MacroManagerIterator* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool ContainsModule(MacroManager* p0, MacroModule* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void RemoveModule(MacroManager* p0, MacroModule* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern MacroModule* AddModule(MacroManager* p0, ModuleSettings* p1, IModuleMaker* p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int GetModuleCount(MacroManager* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern AString* GetManagerPath(MacroManager* p0, AString* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void SetModuleSettingsLanguage(ModuleSettings* p0, MacroLanguageType.Enum p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void SetModuleSettingsName(ModuleSettings* p0, AString* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern AString* GetModuleSettingsName(ModuleSettings* p0, AString* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ModuleSettings* ConstructModuleSettings(ModuleSettings* p0, AString* p1, MacroLanguageType.Enum p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern MacroModule* GetCurrentModule(MacroManagerIterator* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void MoveNextModule(MacroManagerIterator* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsModuleIteratorDone(MacroManagerIterator* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool IsModuleIteratorValid(MacroManagerIterator* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.dk* ConstructString(ATL.dk* p0, ATL.dk* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestroyString(ATL.dk* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int* _errno();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern FailureMessageKey* CopyFailureMessageKey(FailureMessageKey* p0, FailureMessageKey* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void SetModuleMakerName(IModuleMaker* p0, AString* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsApiCallAllowed();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern FunctionId* ConstructFunctionId(FunctionId* p0, AString* p1, int p2, AString* p3);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ApplicationException* ConstructApplicationException(ApplicationException* p0, FunctionId* p1, AString* p2, [MarshalAs(UnmanagedType.U1)] bool p3, [MarshalAs(UnmanagedType.U1)] bool p4);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void ValidateString(AString* p0, [MarshalAs(UnmanagedType.U1)] bool p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern char* GetAStringChars(AString* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern AString* ConstructAString(AString* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int __CxxDetectRethrow(void* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestroyAddInDataScope(AddInDataScope* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern AddInDataScope* ConstructAddInDataScope(AddInDataScope* p0, akz* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestroyApiCallDepth(IncrementAPICallDepth* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern IncrementAPICallDepth* ConstructApiCallDepth(IncrementAPICallDepth* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestroyFunctionId(FunctionId* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern FunctionId* ConstructFunctionId(FunctionId* p0, sbyte* p1, int p2, sbyte* p3);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern akz* GetInterfaceBridgeInfo(InterfaceBridge* p0, akz* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestroyInterfaceBridge(InterfaceBridge* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern InterfaceBridge* ConstructInterfaceBridge(InterfaceBridge* p0, akz* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern RevitApplication* GetRevitApplication();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern AString* AssignAString(AString* p0, AString* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ForgeTypeId* CopyForgeTypeId(ForgeTypeId* p0, ForgeTypeId* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestroyProxyLink(ProxyLink* p0);

    /// <summary>
    /// Paired with EnterCriticalSection through the CriticalBlock helpers; each enter needs one
    /// matching leave on the same section.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern AString* AppendAString(AString* p0, AString* p1);

    /// <summary>
    /// Every native-to-managed string helper in this class reads through this buffer pointer and
    /// copies the characters up to the first null into a new managed string.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern char* GetAStringBuffer(AString* p0);

    /// <summary>
    /// Both CopyPointers and MovePointers copy through this call. memmove handles overlapping
    /// source and destination ranges, so the direction of a shift within one array does not matter.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* memmove(void* p0, void* p1, ulong p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern AString* ConstructAString(AString* p0, sbyte* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DestroyModuleMaker(IModuleMaker* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* _getFiberPtrId();

    /// <summary>
    /// UninitializeDefaultDomain calls this only while deh is set, and clears deh right after, so
    /// it runs at most once per set.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_wait_v2();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_notify();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_unlock();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_lock();

    /// <summary>
    /// Zeroes the first 8 bytes of h before passing it to dhr with the managed text, so dhr always
    /// starts from empty storage. Returns h so the call can be used like a native constructor.
    /// </summary>
    internal unsafe static AString* ConstructAString(AString* h, string pString)
    {
        *(long*)h = 0;
        dhr((ATL.dk*)h, pString);
        return h;
    }

    /// <summary>
    /// Thin forward to AfxGetStringManager; the returned manager is not owned or released here.
    /// </summary>
    internal unsafe static IAtlStringMgr* GetStringManager()
    {
        return AfxGetStringManager();
    }

    internal unsafe static void DeleteObject(void* p)
    {
        delete(p);
    }

    internal unsafe static void* AllocateObject(ulong nSize)
    {
        return @new(nSize);
    }

    /// <summary>
    /// Placement form: nothing is allocated, _Size is ignored and the caller's storage comes back
    /// unchanged, so whatever constructor follows builds directly in _Where.
    /// </summary>
    internal unsafe static void* @new(ulong _Size, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// Same placement behaviour as the overload above; the extra tag parameter only selects this
    /// overload.
    /// </summary>
    internal unsafe static void* @new(ulong __unnamed000, void* _Where, l.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    /// <summary>
    /// Applies the standard Win32-error-to-HRESULT rule. Values that are zero or negative when read
    /// as int pass through unchanged, so success stays 0 and values that already carry the failure
    /// bit are kept. Positive codes keep their low 16 bits under 0x80070000. Example: x = 5 gives
    /// 0x80070005, a negative int; x = 0 gives 0.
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
            h = (x & 0xFFFFu) | 0x80070000u;
        }
        return (int)h;
    }

    /// <summary>
    /// Exactly one hr value, -2147024882, is routed to AfxThrowMemoryException. Every other value,
    /// success codes included, goes to AfxThrowOleException with hr, so callers should call this
    /// only on failure.
    /// </summary>
    internal static void AtlThrow(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    /// <summary>
    /// Always reports tracing as disabled, so any trace path guarded by it never runs.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAtlTraceEnabled()
    {
        return false;
    }

    /// <summary>
    /// Does no work. InitializeCriticalSection must run before the section is used, and
    /// TermCriticalSection when it is finished.
    /// </summary>
    internal unsafe static void ConstructCriticalSection(ATL.CComCriticalSection* h)
    {
    }

    /// <summary>
    /// Passes h itself as the critical section, with 0 spin count and 0 flags. Returns 0 on
    /// success. On failure it converts GetLastError with the same rule as HRESULT_FROM_WIN32: an
    /// error of 8 becomes 0x80070008, while 0 stays 0 and would report success.
    /// </summary>
    internal unsafe static int InitializeCriticalSection(ATL.CComCriticalSection* h)
    {
        uint num;
        int result = 0;
        if (InitializeCriticalSectionEx((_RTL_CRITICAL_SECTION*)h, 0u, 0u) == 0)
        {
            num = GetLastError();
            uint num3;
            if ((int)num <= 0)
            {
                num3 = num;
            }
            else
            {
                num3 = (num & 0xFFFFu) | 0x80070000u;
            }
            result = (int)num3;
        }
        return result;
    }

    /// <summary>
    /// Deletes the section and always returns 0. The section must not be entered again after this
    /// call.
    /// </summary>
    internal unsafe static int TermCriticalSection(ATL.CComCriticalSection* h)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)h);
        return 0;
    }

    /// <summary>
    /// The first 8 bytes of h hold the string pointer. A null pointer returns null without
    /// allocating. Otherwise the copy is built from the byte length rather than a terminator, so
    /// embedded nulls and odd byte counts survive. The caller owns the result and frees it with
    /// SysFreeString.
    /// </summary>
    internal unsafe static char* CopyBstr(ATL.CComBSTR* h)
    {
        ulong num = (ulong)(*(long*)h);
        if (num == 0)
        {
            return null;
        }
        uint num2 = SysStringByteLen((char*)num);
        return SysAllocStringByteLen((sbyte*)(*(long*)h), num2);
    }

    /// <summary>
    /// Tests only for a null pointer. An allocated string of zero length counts as not empty.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsBstrEmpty(ATL.CComBSTR* h)
    {
        return *(long*)h == 0;
    }

    /// <summary>
    /// The variant data is taken to start at h; VariantCopy copies pSrc into it.
    /// </summary>
    internal unsafe static int CopyVariant(ATL.CComVariant* h, tagVARIANT* pSrc)
    {
        return VariantCopy((tagVARIANT*)h, pSrc);
    }

    /// <summary>
    /// Writes pMgr into the first pointer-sized slot of h; nothing else in the structure is
    /// touched.
    /// </summary>
    internal unsafe static void SetNilStringManager(ATL.CNilStringData* h, IAtlStringMgr* pMgr)
    {
        *(IAtlStringMgr**)h = pMgr;
    }

    /// <summary>
    /// Copies the single 8-byte value from span into h and returns h for chained assignment.
    /// </summary>
    [SpecialName]
    internal unsafe static ATL.CFileTimeSpan* Assign(ATL.CFileTimeSpan* h, ATL.CFileTimeSpan* span)
    {
        *(long*)h = *(long*)span;
        return h;
    }

    /// <summary>
    /// Always reports 0; no managed start-up work happens here.
    /// </summary>
    internal static int _AfxInitManaged()
    {
        return 0;
    }

    /// <summary>
    /// Copies nothing: the target keeps its own state and is returned as is.
    /// </summary>
    [SpecialName]
    internal unsafe static CDumpContext* Assign(CDumpContext* h, CDumpContext* dcSrc)
    {
        return h;
    }

    /// <summary>
    /// Moves the handle rather than copying it. The source slot h is cleared before the value is
    /// stored in n, so only n holds the handle afterwards. Because of that order, assigning an
    /// object to itself leaves its handle unchanged: it is read, cleared, then written back.
    /// </summary>
    [SpecialName]
    internal unsafe static ATL.CHandle* Assign(ATL.CHandle* n, ATL.CHandle* h)
    {
        void* ptr = *(void**)h;
        *(void**)h = null;
        *(void**)n = ptr;
        return n;
    }

    /// <summary>
    /// Overwrites the stored handle with h; the previous value is not closed here.
    /// </summary>
    internal unsafe static void Attach(ATL.CHandle* n, void* h)
    {
        *(void**)n = h;
    }

    /// <summary>
    /// Hands the stored handle to the caller and clears the slot, so the object no longer refers to
    /// it; closing it becomes the caller's job.
    /// </summary>
    internal unsafe static void* Detach(ATL.CHandle* h)
    {
        void* ptr = *(void**)h;
        *(void**)h = null;
        return ptr;
    }

    /// <summary>
    /// Builds nothing: h is returned untouched.
    /// </summary>
    internal unsafe static ATL.CAtlReleaseManagedClassFactories* ConstructReleaseFactories(ATL.CAtlReleaseManagedClassFactories* h)
    {
        return h;
    }

    /// <summary>
    /// Registers dlq with _atexit_m so that it runs during exit processing.
    /// </summary>
    internal unsafe static void RegisterStringManagerCleanup()
    {
        _atexit_m((delegate*<void>)(&dlq));
    }

    /// <summary>
    /// Plain pointer reinterpretation; no reference counting or copying.
    /// </summary>
    internal unsafe static IAtlStringMgr* AsStringManager(ATL.CAtlStringMgr* h)
    {
        return (IAtlStringMgr*)h;
    }

    /// <summary>
    /// Runs dly as a side effect of constructing the initializer object, then returns h.
    /// InitializeStringManager runs the same dly call without an object.
    /// </summary>
    internal unsafe static ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* ConstructStringManagerInitializer(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* h)
    {
        dly();
        return h;
    }

    internal unsafe static void* GetInitializerAddress(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* h)
    {
        return (void*)h;
    }

    internal unsafe static void InitializeStringManager()
    {
        dly();
    }

    /// <summary>
    /// Passes h, cast to void*, to the native exception-pointer destructor. The object must not be
    /// used after this call.
    /// </summary>
    internal unsafe static void DestroyExceptionPtr(std.exception_ptr* h)
    {
        __ExceptionPtrDestroy((void*)h);
    }

    /// <summary>
    /// Copies nothing; the target is returned unchanged.
    /// </summary>
    [SpecialName]
    internal unsafe static std.ls* Assign(std.ls* h, std.ls* _Other)
    {
        return h;
    }

    internal unsafe static void* AllocateBytes(ulong _Bytes)
    {
        return @new(_Bytes);
    }

    /// <summary>
    /// These ConstructContainer overloads do no work; their arguments are ignored.
    /// </summary>
    internal unsafe static void ConstructContainer(std._Container_base0* h)
    {
    }

    internal unsafe static void ConstructContainer(std._Container_base0* h, std._Container_base0* __unnamed000)
    {
    }

    internal unsafe static void ConstructContainer(std._Container_base0* h, std._Fake_allocator* __unnamed000)
    {
    }

    /// <summary>
    /// Copies only the first 8 bytes of _Right into h.
    /// </summary>
    internal unsafe static std._Iterator_base12* Assign(std._Iterator_base12* h, std._Iterator_base12* _Right)
    {
        *(long*)h = *(long*)_Right;
        return h;
    }

    /// <summary>
    /// Builds nothing and ignores both extra arguments; DestroyFakeProxy below is likewise empty.
    /// </summary>
    internal unsafe static std._Fake_proxy_ptr_impl* ConstructFakeProxy(std._Fake_proxy_ptr_impl* h, std._Fake_allocator* __unnamed000, std._Container_base0* __unnamed001)
    {
        return h;
    }

    internal unsafe static void DestroyFakeProxy(std._Fake_proxy_ptr_impl* h)
    {
    }

    /// <summary>
    /// Accepts any order value without checking it.
    /// </summary>
    internal static void _Check_memory_order(uint _Order)
    {
    }

    /// <summary>
    /// Copies the shared-state pointer from _Other into h. If that pointer is non-null, it
    /// atomically adds 1 to the counter at the start of the state, with relaxed ordering. A null
    /// source leaves h null and skips the atomic step.
    /// </summary>
    [SpecialName]
    internal unsafe static std.stop_token* Assign(std.stop_token* h, std.stop_token* _Other)
    {
        long value = *(long*)_Other;
        *(long*)h = value;
        std._Stop_state* a = (std._Stop_state*)value;
        if (a != null)
        {
            AtomicFetchAdd((std.sa*)a, 1u, std.memory_order.memory_order_relaxed);
        }
        return h;
    }

    /// <summary>
    /// Returns a pointer to the larger value, not a copy of it; ties go to _Left. Example: 5 and 5
    /// gives _Left; 3 and 7 gives _Right.
    /// </summary>
    internal unsafe static ulong* MaxOf(ulong* _Left, ulong* _Right)
    {
        ulong* result;
        if (*_Left >= *_Right)
        {
            result = _Left;
        }
        else
        {
            result = _Right;
        }
        return result;
    }

    /// <summary>
    /// Assignment never copies a count: the target's count is set to 0 and the source is ignored,
    /// so references counted on the source never carry over.
    /// </summary>
    [SpecialName]
    internal unsafe static ReferenceCount* Assign(ReferenceCount* h, ReferenceCount* __unnamed000)
    {
        *(int*)h = 0;
        return h;
    }

    /// <summary>
    /// Same rule as above: the count is reset to 0 and the source is not read.
    /// </summary>
    [SpecialName]
    internal unsafe static PrivateReferenceCount* Assign(PrivateReferenceCount* h, PrivateReferenceCount* __unnamed000)
    {
        *(int*)h = 0;
        return h;
    }

    /// <summary>
    /// A new count always starts at 0.
    /// </summary>
    internal unsafe static ReferenceCount* ConstructReferenceCount(ReferenceCount* h)
    {
        *(int*)h = 0;
        return h;
    }

    /// <summary>
    /// Same reset-to-0 rule as the other reference-count assignments; the source is ignored.
    /// </summary>
    [SpecialName]
    internal unsafe static ThreadSafeReferenceCount* Assign(ThreadSafeReferenceCount* h, ThreadSafeReferenceCount* __unnamed000)
    {
        *(int*)h = 0;
        return h;
    }

    /// <summary>
    /// Zeroes the holder's 8-byte pointer slot so the holder starts empty.
    /// </summary>
    internal unsafe static ReferenceableClass.ProxyHolder* ConstructProxyHolder(ReferenceableClass.ProxyHolder* h)
    {
        *(long*)h = 0;
        return h;
    }

    /// <summary>
    /// Stores ptr as the object's first field; the ci argument is ignored.
    /// </summary>
    internal unsafe static void ConstructProxyObject(ProxyObject* h, ci __unnamed000, ReferenceableClass* ptr)
    {
        *(ReferenceableClass**)h = ptr;
    }

    /// <summary>
    /// Does no work; the validity and detached checks below return constants without reading h.
    /// </summary>
    internal unsafe static void DestroyFieldLocation(FieldLocation* h)
    {
    }

    /// <summary>
    /// Always reports valid, whatever h points to.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsFieldLocationValid(FieldLocation* h)
    {
        return true;
    }

    /// <summary>
    /// Always reports not detached.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsFieldLocationDetached(FieldLocation* h)
    {
        return false;
    }

    /// <summary>
    /// Each exception type here maps to one fixed Err value, whatever the object holds. The generic
    /// server, central-model and corrupted-model types all give GenericError, and both
    /// already-exists types give ModelAlreadyExists. Every DestroyException overload casts its
    /// pointer to ApplicationException* and destroys it through DestroyApplicationException.
    /// </summary>
    internal unsafe static Err GetErrorCode(RevitServerNativeException* h)
    {
        return Err.GenericError;
    }

    internal unsafe static void DestroyException(RevitServerNativeException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static Err GetErrorCode(RevitServerCommunicationNativeException* h)
    {
        return Err.ServerCommunicationError;
    }

    internal unsafe static void DestroyException(RevitServerCommunicationNativeException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static void DestroyException(RevitServerInternalNativeException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static Err GetErrorCode(RevitServerLowDiskSpaceNativeException* h)
    {
        return Err.ServerLowDiskSpace;
    }

    internal unsafe static void DestroyException(RevitServerLowDiskSpaceNativeException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static Err GetErrorCode(RevitServerUnauthorizedNativeException* h)
    {
        return Err.ServerUnauthorized;
    }

    internal unsafe static void DestroyException(RevitServerUnauthorizedNativeException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static Err GetErrorCode(RevitServerUnauthenticatedUserNativeException* h)
    {
        return Err.ServerUnauthenticatedUser;
    }

    internal unsafe static void DestroyException(RevitServerUnauthenticatedUserNativeException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static Err GetErrorCode(RevitServerCollaborationNotAvailableNativeException* h)
    {
        return Err.CollaborationNotAvailable;
    }

    internal unsafe static void DestroyException(RevitServerCollaborationNotAvailableNativeException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static Err GetErrorCode(RevitServerModelAlreadyExistsNativeException* h)
    {
        return Err.ModelAlreadyExists;
    }

    internal unsafe static void DestroyException(RevitServerModelAlreadyExistsNativeException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static Err GetErrorCode(RevitServerModelNameBreaksConventionNativeException* h)
    {
        return Err.ModelNameBreaksConvention;
    }

    internal unsafe static void DestroyException(RevitServerModelNameBreaksConventionNativeException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static Err GetErrorCode(CentralModelException* h)
    {
        return Err.GenericError;
    }

    internal unsafe static void DestroyException(CentralModelException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static Err GetErrorCode(ServerModelCorruptedException* h)
    {
        return Err.GenericError;
    }

    internal unsafe static void DestroyException(ServerModelCorruptedException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static Err GetErrorCode(CentralFileCommunicationException* h)
    {
        return Err.CentralFileCommunicationError;
    }

    internal unsafe static void DestroyException(CentralFileCommunicationException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static Err GetErrorCode(CentralModelAccessDeniedException* h)
    {
        return Err.CentralModelAccessDenied;
    }

    internal unsafe static void DestroyException(CentralModelAccessDeniedException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    /// <summary>
    /// Contention maps to CentralModelContention. The incompatible and archived variants that
    /// follow have only a DestroyException helper here, each using the same cast-and-destroy
    /// pattern.
    /// </summary>
    internal unsafe static Err GetErrorCode(CentralModelContentionException* h)
    {
        return Err.CentralModelContention;
    }

    internal unsafe static void DestroyException(CentralModelIncompatibleRollbackException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static void DestroyException(CentralModelIncompatibleException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static void DestroyException(CentralModelIncompatibleRelinquishException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static void DestroyException(CentralModelVersionArchivedException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static void DestroyException(CentralModelVersionArchivedOnCheckoutElementsException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static void DestroyException(CentralModelVersionArchivedOnCheckoutWorksetsException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static Err GetErrorCode(CheckoutElementsRequestTooLargeException* h)
    {
        return Err.CheckoutRequestTooLarge;
    }

    internal unsafe static void DestroyException(CheckoutElementsRequestTooLargeException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static void DestroyException(CentralModelIncompatibleSTCWithoutSaveException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static Err GetErrorCode(CentralModelIncompatibleOverwrittenException* h)
    {
        return Err.CentralModelOverwritten;
    }

    internal unsafe static void DestroyException(CentralModelIncompatibleOverwrittenException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static void DestroyException(CentralModelIncompatibleMergeException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static Err GetErrorCode(CentralModelIsOldVersionException* h)
    {
        return Err.CentralModelIsOldVersion;
    }

    internal unsafe static void DestroyException(CentralModelIsOldVersionException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static Err GetErrorCode(CentralModelMissingException* h)
    {
        return Err.CentralModelMissing;
    }

    internal unsafe static void DestroyException(CentralModelMissingException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static void DestroyException(OutdatedDirectlyOpenedCentralException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    internal unsafe static Err GetErrorCode(CentralModelHasNewVersionException* h)
    {
        return Err.CentralModelHasNewVersion;
    }

    internal unsafe static void DestroyException(CentralModelHasNewVersionException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    /// <summary>
    /// Shares ModelAlreadyExists with the server-side already-exists type, so callers cannot tell
    /// the two apart by code alone.
    /// </summary>
    internal unsafe static Err GetErrorCode(CentralModelAlreadyExistsException* h)
    {
        return Err.ModelAlreadyExists;
    }

    internal unsafe static void DestroyException(CentralModelAlreadyExistsException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    /// <summary>
    /// Copies nothing; h is returned unchanged.
    /// </summary>
    [SpecialName]
    internal unsafe static od* Assign(od* h, od* __unnamed000)
    {
        return h;
    }

    /// <summary>
    /// Rounds n up to the next multiple of nAlign, which has to be a power of two for the mask to
    /// work. Example: n = 13, nAlign = 8 gives (13 + 7) &amp; ~7 = 20 &amp; ~7 = 16; n = 16 stays
    /// 16.
    /// </summary>
    internal static int AlignUp(int n, uint nAlign)
    {
        return (n + (int)nAlign - 1) & ~((int)nAlign - 1);
    }

    /// <summary>
    /// Takes the pointer from _Right, clears _Right, then stores the pointer in h, so exactly one
    /// holder owns it. Because of that order, moving an object onto itself keeps the pointer.
    /// </summary>
    internal unsafe static std.pn* MoveConstruct(std.pn* h, std.nw* _Right)
    {
        long ptr = *(long*)_Right;
        *(long*)_Right = 0;
        *(long*)h = ptr;
        return h;
    }

    /// <summary>
    /// The second argument is ignored; the holder starts with a zero pointer.
    /// </summary>
    internal unsafe static std.nw* ConstructEmpty(std.nw* h, void* __unnamed000)
    {
        *(long*)h = 0;
        return h;
    }

    /// <summary>
    /// Forwards h to dxm.
    /// </summary>
    internal unsafe static void DestroyObjectWithApiCheck(ATL.pp* h)
    {
        dxm(h);
    }

    /// <summary>
    /// Always 16, whatever h holds; DefaultAlignment below always gives 8.
    /// </summary>
    internal unsafe static ulong MaxAlignment(oc* h)
    {
        return 16uL;
    }

    internal unsafe static ulong DefaultAlignment(oc* h)
    {
        return 8uL;
    }

    /// <summary>
    /// True exactly when the stored pointer is nonzero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HasValue(std.pn* h)
    {
        byte num;
        if (*(long*)h == 0)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        return num != 0;
    }

    /// <summary>
    /// Reads the stored pointer without changing ownership, unlike Release further down, which also
    /// clears the slot.
    /// </summary>
    internal unsafe static OnDetachedField.OnDetachedFieldConcept* Get(std.pn* h)
    {
        return *(OnDetachedField.OnDetachedFieldConcept**)h;
    }

    /// <summary>
    /// These DestroyStorage overloads do no work.
    /// </summary>
    internal unsafe static void DestroyStorage(std.sq* h)
    {
    }

    internal unsafe static void DestroyStorage(std.sr* h)
    {
    }

    internal unsafe static void DestroyStorage(std.ss* h)
    {
    }

    internal unsafe static void DestroyStorage(std.rf* h)
    {
    }

    /// <summary>
    /// Returns a pointer to the smaller value; ties go to _Left because the test is *_Right &gt;=
    /// *_Left. Example: 4 and 4 gives _Left; 9 and 2 gives _Right.
    /// </summary>
    internal unsafe static ulong* MinOf(ulong* _Left, ulong* _Right)
    {
        ulong* result;
        if (*_Right >= *_Left)
        {
            result = _Left;
        }
        else
        {
            result = _Right;
        }
        return result;
    }

    internal unsafe static std.vd* Forward(std.vd* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the 8-byte pointer value from _Val2 into h; _Val1 and the tag are ignored.
    /// </summary>
    internal unsafe static std.ve* ConstructPair(std.ve* h, std._One_then_variadic_args_t __unnamed000, std.vd* _Val1, OnDetachedField.OnDetachedFieldConcept** _Val2)
    {
        *(long*)h = *(long*)_Val2;
        return h;
    }

    /// <summary>
    /// The pair starts with a zero pointer.
    /// </summary>
    internal unsafe static std.vf* ConstructPair(std.vf* h, std._Zero_then_variadic_args_t __unnamed000)
    {
        *(long*)h = 0;
        return h;
    }

    internal unsafe static sbyte* Forward(sbyte* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Reinterprets the storage as an int without copying.
    /// </summary>
    internal unsafe static int* AsInt(std.vq* _Source)
    {
        return (int*)_Source;
    }

    internal unsafe static std.uq* Forward(std.uq* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.ox* Forward(std.ox* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Both GetFirst overloads return h reinterpreted; the first member sits at offset 0.
    /// </summary>
    internal unsafe static std.vb* GetFirst(std.ve* h)
    {
        return (std.vb*)h;
    }

    internal unsafe static std.vd* GetFirst(std.vf* h)
    {
        return (std.vd*)h;
    }

    /// <summary>
    /// Hands back the stored pointer and zeroes the slot; the caller now owns the object.
    /// </summary>
    internal unsafe static OnDetachedField.OnDetachedFieldConcept* Release(std.nw* h)
    {
        OnDetachedField.OnDetachedFieldConcept* ptr = *(OnDetachedField.OnDetachedFieldConcept**)h;
        *(long*)h = 0;
        return ptr;
    }

    internal unsafe static std.vd* AsPair(std.nw* h)
    {
        return (std.vd*)h;
    }

    internal unsafe static void ConstructBxty(std.sr._Bxty* h)
    {
    }

    internal unsafe static void ConstructBxty(std.rf._Bxty* h)
    {
    }

    /// <summary>
    /// Both CopyAllocator overloads copy no state and return h.
    /// </summary>
    internal unsafe static std.ox* CopyAllocator(std.ox* h, std.ox* _Al)
    {
        return h;
    }

    internal unsafe static std.uq* GetAllocator(std.lt* h)
    {
        return (std.uq*)h;
    }

    internal unsafe static std.ox* GetAllocator(std.cc* h)
    {
        return (std.ox*)h;
    }

    internal unsafe static std.ox* GetAllocatorConst(std.cc* h)
    {
        return (std.ox*)h;
    }

    /// <summary>
    /// Fixed limit of long.MaxValue elements, independent of h.
    /// </summary>
    internal unsafe static ulong MaxSize(std.cc* h)
    {
        return long.MaxValue;
    }

    /// <summary>
    /// These Assign overloads copy nothing and return h unchanged.
    /// </summary>
    [SpecialName]
    internal unsafe static std.ox* Assign(std.ox* h, std.ox* _Left)
    {
        return h;
    }

    [SpecialName]
    internal unsafe static std.vi* Assign(std.vi* h, std.vi* _Right)
    {
        return h;
    }

    [SpecialName]
    internal unsafe static std.vk* Assign(std.vk* h, std.vk* _Right)
    {
        return h;
    }

    [SpecialName]
    internal unsafe static std.vm* Assign(std.vm* h, std.vm* _Right)
    {
        return h;
    }

    [SpecialName]
    internal unsafe static std.uq* Assign(std.uq* h, std.uq* _Al)
    {
        return h;
    }

    internal unsafe static std.vb* ConstructPair(std.vb* h, std.vd* __unnamed000)
    {
        return h;
    }

    /// <summary>
    /// Allocates one more byte than the capacity: capacity 15 asks Allocate for 16 bytes. The
    /// capacity is raised in place for the call and then lowered again, so the caller sees 15
    /// afterwards. DeallocateForCapacity for the same type frees capacity + 1 bytes to match.
    /// </summary>
    internal unsafe static sbyte* AllocateForCapacity(std.ox* _Al, ulong* _Capacity)
    {
        *_Capacity = *_Capacity + 1;
        void* ptr = Allocate(*_Capacity);
        *_Capacity = *_Capacity - 1;
        return (sbyte*)ptr;
    }

    /// <summary>
    /// Copies the pointer value from h into _Obj.
    /// </summary>
    internal unsafe static void ConstructPointer(sbyte** _Obj, sbyte** h)
    {
        *_Obj = *h;
    }

    internal unsafe static OnDetachedField.OnDetachedFieldConcept** Forward(OnDetachedField.OnDetachedFieldConcept** _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.uq* Move(std.uq* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Allocates capacity + 1 two-byte elements. Capacity 15 becomes 16 elements, or 32 bytes, and
    /// *_Capacity is back to 15 on return. DeallocateForCapacity for this type frees (capacity + 1)
    /// * 2 bytes, so the same capacity must be passed to both.
    /// </summary>
    internal unsafe static char* AllocateForCapacity(std.uq* _Al, ulong* _Capacity)
    {
        *_Capacity = *_Capacity + 1;
        ulong num = *_Capacity;
        // An element count above long.MaxValue is sent to dng before the doubling: 2^63 elements
        // doubled would be 2^64, which wraps to 0 in ulong. Counts up to long.MaxValue double to
        // at most 2^64 - 2 without wrapping.
        if (num > 9223372036854775807uL)
        {
            dng();
        }
        void* ptr = Allocate(num * 2);
        *_Capacity = *_Capacity - 1;
        return (char*)ptr;
    }

    internal unsafe static void ConstructPointer(char** _Obj, char** h)
    {
        *_Obj = *h;
    }

    internal unsafe static char* Forward(char* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static std.ox* Move(std.ox* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns the old pointer and stores the new one in its place by copying 8 bytes from
    /// _New_val.
    /// </summary>
    internal unsafe static OnDetachedField.OnDetachedFieldConcept* Exchange(OnDetachedField.OnDetachedFieldConcept** _Val, void** _New_val)
    {
        OnDetachedField.OnDetachedFieldConcept* ptr = *_Val;
        *(long*)_Val = *(long*)_New_val;
        return ptr;
    }

    /// <summary>
    /// Largest difference reported is long.MaxValue.
    /// </summary>
    internal static long MaxDifference()
    {
        return long.MaxValue;
    }

    internal unsafe static std.sr* AddressOf(std.sr* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copies the pointer value into _Obj; the source slot is not cleared.
    /// </summary>
    internal unsafe static void MovePointer(char** _Obj, char** h)
    {
        *_Obj = *h;
    }

    internal unsafe static std.rf* AddressOf(std.rf* _Val)
    {
        return _Val;
    }

    internal unsafe static void MovePointer(sbyte** _Obj, sbyte** h)
    {
        *_Obj = *h;
    }

    internal unsafe static std.uq* GetAllocator(std.sq* h)
    {
        return (std.uq*)h;
    }

    /// <summary>
    /// These Bxty destroy and Tidy overloads do no work.
    /// </summary>
    internal unsafe static void DestroyBxty(std.sr._Bxty* h)
    {
    }

    internal unsafe static void Tidy(std.sr* h)
    {
    }

    internal unsafe static std.uq* CopyAllocator(std.uq* h, std.uq* _Al)
    {
        return h;
    }

    internal unsafe static std.ox* GetAllocator(std.ss* h)
    {
        return (std.ox*)h;
    }

    internal unsafe static std.ox* GetAllocatorConst(std.ss* h)
    {
        return (std.ox*)h;
    }

    internal unsafe static void DestroyBxty(std.rf._Bxty* h)
    {
    }

    internal unsafe static void Tidy(std.rf* h)
    {
    }

    /// <summary>
    /// The one-byte overload allows up to ulong.MaxValue elements, while the two-byte overload
    /// further down stops at long.MaxValue, the same bound the allocation helpers enforce before
    /// doubling.
    /// </summary>
    internal unsafe static ulong MaxSize(std.ox* __unnamed000)
    {
        return ulong.MaxValue;
    }

    internal unsafe static std.uq* GetAllocatorConst(std.lt* h)
    {
        return (std.uq*)h;
    }

    internal unsafe static void CopyAllocator(std.lt* h, std.lt* _Right)
    {
    }

    /// <summary>
    /// Limit of long.MaxValue - 1 (9223372036854775806), one below the other two-byte limits.
    /// </summary>
    internal unsafe static ulong MaxSize(std.lt* h)
    {
        return 9223372036854775806uL;
    }

    /// <summary>
    /// Frees (capacity + 1) * 2 bytes through ebk, matching the char AllocateForCapacity. Capacity
    /// 15 frees 32 bytes.
    /// </summary>
    internal unsafe static void DeallocateForCapacity(std.uq* _Al, char* _Old_ptr, ulong _Capacity)
    {
        ebk((void*)_Old_ptr, (_Capacity + 1) * 2);
    }

    internal unsafe static void CopyAllocator(std.cc* h, std.cc* _Right)
    {
    }

    /// <summary>
    /// Frees capacity + 1 bytes through ebk, matching the byte AllocateForCapacity. Capacity 15
    /// frees 16 bytes.
    /// </summary>
    internal unsafe static void DeallocateForCapacity(std.ox* _Al, sbyte* _Old_ptr, ulong _Capacity)
    {
        ebk((void*)_Old_ptr, _Capacity + 1);
    }

    /// <summary>
    /// Copies one byte unit.
    /// </summary>
    internal unsafe static void AssignChar(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// Copies one two-byte unit through ushort.
    /// </summary>
    internal unsafe static void AssignChar(char* _Left, char* _Right)
    {
        *(ushort*)_Left = *(ushort*)_Right;
    }

    internal unsafe static sbyte** Forward(sbyte** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Allocates exactly *_Count bytes, with no extra element; free it with the Deallocate overload
    /// that takes the same count.
    /// </summary>
    internal unsafe static sbyte* AllocateCount(std.ox* _Al, ulong* _Count)
    {
        return (sbyte*)Allocate(*_Count);
    }

    internal unsafe static sbyte** Move(sbyte** _Val)
    {
        return _Val;
    }

    internal unsafe static sbyte** AddressOf(sbyte** _Arg)
    {
        return _Arg;
    }

    internal unsafe static sbyte** CopyPointer(sbyte** _Location, sbyte** _Value)
    {
        *_Location = *_Value;
        return _Location;
    }

    /// <summary>
    /// Same guard as AllocateForCapacity, then allocates count * 2 bytes with no extra element.
    /// Count 10 allocates 20 bytes.
    /// </summary>
    internal unsafe static char* AllocateCount(std.uq* _Al, ulong* _Count)
    {
        ulong num = *_Count;
        if (num > 9223372036854775807uL)
        {
            dng();
        }
        return (char*)Allocate(num * 2);
    }

    internal unsafe static char** Forward(char** _Val)
    {
        return _Val;
    }

    internal unsafe static char** Move(char** _Arg)
    {
        return _Arg;
    }

    internal unsafe static char** CopyPointer(char** _Location, char** _Value)
    {
        *_Location = *_Value;
        return _Location;
    }

    internal unsafe static char** AddressOf(char** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Both AssignPointer overloads store the pointer value and return the location for chaining.
    /// </summary>
    internal unsafe static char** AssignPointer(char** _Location, char** _Value)
    {
        *_Location = *_Value;
        return _Location;
    }

    internal unsafe static sbyte** AssignPointer(sbyte** _Location, sbyte** _Value)
    {
        *_Location = *_Value;
        return _Location;
    }

    /// <summary>
    /// Destroying a raw pointer slot needs no work.
    /// </summary>
    internal unsafe static void DestroyPointer(char** _Obj)
    {
    }

    internal unsafe static void DestroyPointer(sbyte** _Obj)
    {
    }

    internal unsafe static std.uq* GetAllocatorConst(std.sq* h)
    {
        return (std.uq*)h;
    }

    internal unsafe static ulong MaxSize(std.uq* __unnamed000)
    {
        return long.MaxValue;
    }

    /// <summary>
    /// CopyChar matches AssignChar: one byte, or one two-byte unit through ushort.
    /// </summary>
    internal unsafe static void CopyChar(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    internal unsafe static void CopyChar(char* _Left, char* _Right)
    {
        *(ushort*)_Left = *(ushort*)_Right;
    }

    /// <summary>
    /// Frees count * 2 bytes through ebk; the count must be the element count passed to
    /// AllocateCount.
    /// </summary>
    internal unsafe static void Deallocate(std.uq* h, char* _Ptr, ulong _Count)
    {
        ebk((void*)_Ptr, _Count * 2);
    }

    /// <summary>
    /// Frees count bytes through ebk.
    /// </summary>
    internal unsafe static void Deallocate(std.ox* h, sbyte* _Ptr, ulong _Count)
    {
        ebk((void*)_Ptr, _Count);
    }

    internal unsafe static void* Allocate(ulong _Bytes)
    {
        if (_Bytes == 0)
        {
            return null;
        }
        if (_Bytes >= 4096)
        {
            return ebx(_Bytes);
        }
        return @new(_Bytes);
    }

    /// <summary>
    /// Element-count overload: rejects counts above long.MaxValue through dng, then allocates count
    /// * 2 bytes.
    /// </summary>
    internal unsafe static char* Allocate(std.uq* h, ulong _Count)
    {
        if (_Count > 9223372036854775807uL)
        {
            dng();
        }
        return (char*)Allocate(_Count * 2);
    }

    internal unsafe static sbyte* Allocate(std.ox* h, ulong _Count)
    {
        return (sbyte*)Allocate(_Count);
    }

    /// <summary>
    /// Bytes for a two-byte element count, with the same long.MaxValue guard; 10 elements give 20
    /// bytes. NarrowByteCount below returns its count unchanged.
    /// </summary>
    internal static ulong WideByteCount(ulong _Count)
    {
        if (_Count > 9223372036854775807uL)
        {
            dng();
        }
        return _Count * 2;
    }

    internal static ulong NarrowByteCount(ulong _Count)
    {
        return _Count;
    }

    /// <summary>
    /// Copies the native text, up to its first null character, into a new managed string. The
    /// native object is not changed and stays owned by the caller.
    /// </summary>
    internal unsafe static void AStringToManaged(AString* nativeObj, ref string managedObj)
    {
        managedObj = new string(GetAStringBuffer(nativeObj));
    }

    /// <summary>
    /// Records cs in the block and enters it. DestroyCriticalBlock leaves the section recorded
    /// here, so each constructed block needs exactly one destroy, or the section stays held by this
    /// thread.
    /// </summary>
    internal unsafe static DiscardedObjectsHospice.CriticalBlock* ConstructCriticalBlock(DiscardedObjectsHospice.CriticalBlock* h, _RTL_CRITICAL_SECTION* cs)
    {
        *(_RTL_CRITICAL_SECTION**)h = cs;
        EnterCriticalSection(cs);
        return h;
    }

    internal unsafe static void DestroyCriticalBlock(DiscardedObjectsHospice.CriticalBlock* h)
    {
        LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)h);
    }

    internal unsafe static void IgnoreArgument(void* A_0)
    {
    }

    /// <summary>
    /// Reads the wrapped 8-byte value.
    /// </summary>
    internal unsafe static long GetValue(Int64Wrapper* h)
    {
        return *(long*)h;
    }

    /// <summary>
    /// Reinterprets h as std.any and destroys it through ehj, the same call DestroyAny(std.any*)
    /// makes.
    /// </summary>
    internal unsafe static void DestroyAny(std.aky* h)
    {
        ehj((std.any*)h);
    }

    internal unsafe static void DestroyException(InvalidExternalObjectException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    /// <summary>
    /// Calls IModuleMakerBridgeCreator.create. ConstructBridgeCreator below makes the same call, so
    /// constructing that object has the same side effect.
    /// </summary>
    internal static void RegisterModuleMakerBridge()
    {
        IModuleMakerBridgeCreator.create();
    }

    internal unsafe static c.IModuleMakerBridgeCreatorConstructor* ConstructBridgeCreator(c.IModuleMakerBridgeCreatorConstructor* h)
    {
        IModuleMakerBridgeCreator.create();
        return h;
    }

    /// <summary>
    /// Stores the given int as the object's first field.
    /// </summary>
    internal unsafe static EoaType* ConstructEoaType(EoaType* h, int type)
    {
        *(int*)h = type;
        return h;
    }

    /// <summary>
    /// Copy construction goes through hhg and assignment through dxf; both get h and _Right
    /// reinterpreted as std.lt.
    /// </summary>
    internal unsafe static std.filesystem.path* CopyConstruct(std.filesystem.path* h, std.filesystem.path* _Right)
    {
        hhg((std.lt*)h, (std.lt*)_Right);
        return h;
    }

    [SpecialName]
    internal unsafe static std.filesystem.path* Assign(std.filesystem.path* h, std.filesystem.path* _Right)
    {
        dxf((std.lt*)h, (std.lt*)_Right);
        return h;
    }

    /// <summary>
    /// The owner pointer starts as zero, so the holder owns nothing yet.
    /// </summary>
    internal unsafe static alr* ConstructOwnerPtr(alr* h)
    {
        *(long*)h = 0;
        return h;
    }

    /// <summary>
    /// A null native pointer gives a null proxy. Otherwise the proxy wraps the same pointer with
    /// false as its second argument, as every manager and module conversion here does; only the
    /// macro conversion from an owner holder passes true.
    /// </summary>
    internal unsafe static void MacroManagerToManaged(MacroManager* nativeObj, ref MacroManagerProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
            return;
        }
        managedObj = new MacroManagerProxy(nativeObj, false);
    }

    internal unsafe static void MacroModuleToManaged(MacroModule* nativeObj, ref MacroModuleProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
            return;
        }
        managedObj = new MacroModuleProxy(nativeObj, false);
    }

    /// <summary>
    /// A null proxy is handled in three ways. With no convParam the call returns and leaves
    /// *nativeObj untouched. With the NullAllowed option it writes null. Otherwise it throws
    /// ArgumentNullExceptionProxy carrying a function id plus the argument name and the parameter's
    /// text. A non-null proxy yields its native module pointer.
    /// </summary>
    internal unsafe static void MacroModuleToNative(MacroModuleProxy managedObj, MacroModule** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if ((object)convParam == null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NullAllowed)
            {
                *nativeObj = null;
                return;
            }
            string functionName = "APIMacroModuleProxyTypeConverter::ManagedToNative";
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("F:\\Ship_4_0\\2027_px64\\Source\\API\\RevitAPIMacrosInteropAPI\\inc\\APIMacroModuleProxyTypeConverter.h", 75, functionName), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = managedObj.getNativeObjectAsMacroModule();
    }

    /// <summary>
    /// Same three-way null handling as MacroModuleToNative, ending in ArgumentNullExceptionProxy; a
    /// non-null proxy yields its native settings pointer.
    /// </summary>
    internal unsafe static void ModuleSettingsToNative(ModuleSettingsProxy managedObj, ModuleSettings** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if (managedObj == null)
        {
            if ((object)convParam == null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NullAllowed)
            {
                *nativeObj = null;
                return;
            }
            string functionName = "APIModuleSettingsProxyTypeConverter::ManagedToNative";
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("F:\\Ship_4_0\\2027_px64\\Source\\API\\RevitAPIMacrosInteropAPI\\inc\\APIModuleSettingsProxyTypeConverter.h", 69, functionName), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = managedObj.getNativeObjectAsModuleSettings();
    }

    /// <summary>
    /// Same three-way null handling. The (object) casts compare references directly, so any ==
    /// operator on the proxy types is not used for the null test.
    /// </summary>
    internal unsafe static void ApplicationToNative(Autodesk.Revit.Proxy.ApplicationServices.ApplicationProxy managedObj, RevitApplication** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        if ((object)managedObj == null)
        {
            if ((object)convParam == null)
            {
                return;
            }
            if (convParam.Option == ManagedProxyToNativeOption.NullAllowed)
            {
                *nativeObj = null;
                return;
            }
            string functionName = "APIRevitApplicationProxyTypeConverter::ManagedToNative";
            throw new ArgumentNullExceptionProxy(new FunctionIdProxy("F:\\Ship_4_0\\2027_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIRevitApplicationProxyTypeConverter.h", 79, functionName), convParam.ArgName, convParam.ToString());
        }
        *nativeObj = managedObj.getNativeObjectAsRevitApplication();
    }

    /// <summary>
    /// Always runs the native destructor; the memory itself is freed only when bit 0 of A_0 is set.
    /// A_0 = 1 destroys and then frees 16 bytes, while A_0 = 0 only destroys and leaves the memory
    /// with the caller. h is returned in both cases.
    /// </summary>
    internal unsafe static void* DeletingDestructor(ModuleSettings* h, uint A_0)
    {
        DestroyModuleSettings(h);
        if ((A_0 & 1) != 0)
        {
            delete((void*)h, 16uL);
        }
        return (void*)h;
    }

    /// <summary>
    /// Takes ownership out of the holder. The Macro pointer is read, the holder is zeroed so a
    /// later Reset on it will not destroy the macro, and the proxy is built with true. An empty
    /// holder produces a null proxy and is left as it is.
    /// </summary>
    internal unsafe static void OwnedMacroToManaged(alu* nativeObj, ref MacroProxy managedObj)
    {
        ulong num = (ulong)(*(long*)nativeObj);
        if (num == 0)
        {
            managedObj = null;
            return;
        }
        Macro* transient = (Macro*)num;
        *(long*)nativeObj = 0;
        managedObj = new MacroProxy(transient, true);
    }

    /// <summary>
    /// Same bit-0 rule, with 32 bytes; Reset for the iterator owner uses the same size.
    /// </summary>
    internal unsafe static void* DeletingDestructor(MacroModuleIterator* h, uint A_0)
    {
        DestroyMacroModuleIterator(h);
        if ((A_0 & 1) != 0)
        {
            delete((void*)h, 32uL);
        }
        return (void*)h;
    }

    /// <summary>
    /// Same bit-0 rule, with 184 bytes.
    /// </summary>
    internal unsafe static void* DeletingDestructor(MacroModule* h, uint A_0)
    {
        DestroyMacroModule(h);
        if ((A_0 & 1) != 0)
        {
            delete((void*)h, 184uL);
        }
        return (void*)h;
    }

    /// <summary>
    /// Same bit-0 rule, with 16 bytes; Reset for the macro owner uses the same size.
    /// </summary>
    internal unsafe static void* DeletingDestructor(Macro* h, uint A_0)
    {
        DestroyMacro(h);
        if ((A_0 & 1) != 0)
        {
            delete((void*)h, 16uL);
        }
        return (void*)h;
    }

    internal unsafe static void NativeToManaged(AString* nativeObj, ref string managedObj)
    {
        managedObj = new string(GetAStringBuffer(nativeObj));
    }

    /// <summary>
    /// Forwards to ecc with the managed text, the target native string and the conversion
    /// parameter.
    /// </summary>
    internal unsafe static void ManagedToNative(ref string managedObj, AString* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ecc(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Reads the native bool as a byte, so any nonzero byte, 1 or 2 for example, becomes true.
    /// </summary>
    internal unsafe static void NativeToManaged(bool* nativeObj, ref bool managedObj)
    {
        managedObj = *(byte*)nativeObj != 0;
    }

    internal unsafe static void NativeToManaged(MacroModule* nativeObj, ref MacroModuleProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
            return;
        }
        managedObj = new MacroModuleProxy(nativeObj, false);
    }

    /// <summary>
    /// Enums cross as their raw int value with no range check, so a number the native enum does not
    /// name passes through as it is. convParam is not used.
    /// </summary>
    internal unsafe static void ManagedToNative(ref MacroLanguageTypeProxy managedObj, MacroLanguageType.Enum* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    /// <summary>
    /// Same copy as AStringToManaged: characters up to the first null, into a new managed string.
    /// </summary>
    internal unsafe static void StringResultToManaged(AString* nativeObj, ref string managedObj)
    {
        managedObj = new string(GetAStringBuffer(nativeObj));
    }

    internal unsafe static void NativeToManaged(MacroLanguageType.Enum* nativeObj, ref MacroLanguageTypeProxy managedObj)
    {
        managedObj = (MacroLanguageTypeProxy)(*(int*)nativeObj);
    }

    internal unsafe static void NativeToManaged(int* nativeObj, ref int managedObj)
    {
        managedObj = *nativeObj;
    }

    /// <summary>
    /// This overload and the ones after it forward to the named converters and add nothing. The
    /// later overloads with an extra tag argument repeat these conversions; the tag only picks the
    /// overload.
    /// </summary>
    internal unsafe static void ManagedToNative(ref ModuleSettingsProxy managedObj, ModuleSettings** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ModuleSettingsToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Forwards to ecz with the interface, the target slot and the conversion parameter.
    /// </summary>
    internal unsafe static void ManagedToNative(ref IModuleMakerBase managedObj, IModuleMaker** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ecz(managedObj, nativeObj, convParam);
    }

    internal unsafe static void ManagedToNative(ref MacroModuleProxy managedObj, MacroModule** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        MacroModuleToNative(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Forwards to edn.
    /// </summary>
    internal unsafe static void NativeToManaged(MacroManagerIterator* nativeObj, ref MacroManagerIteratorProxy managedObj)
    {
        edn(nativeObj, ref managedObj);
    }

    internal unsafe static void ManagedToNative(ref Autodesk.Revit.Proxy.ApplicationServices.ApplicationProxy managedObj, RevitApplication** nativeObj, ManagedProxyToNativeParameter convParam)
    {
        ApplicationToNative(managedObj, nativeObj, convParam);
    }

    internal unsafe static void ManagedToNative(ref ApplicationMacroOptionsProxy managedObj, ApplicationMacroOptions.Enum* nativeObj, ManagedProxyToNativeParameter convParam)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    internal unsafe static void NativeToManaged(ApplicationMacroOptions.Enum* nativeObj, ref ApplicationMacroOptionsProxy managedObj)
    {
        managedObj = (ApplicationMacroOptionsProxy)(*(int*)nativeObj);
    }

    internal unsafe static void NativeToManaged(MacroManager* nativeObj, ref MacroManagerProxy managedObj)
    {
        if (nativeObj == null)
        {
            managedObj = null;
            return;
        }
        managedObj = new MacroManagerProxy(nativeObj, false);
    }

    internal unsafe static void NativeToManaged(UserInputStatus.Enum* nativeObj, ref UserInputStatusProxy managedObj)
    {
        managedObj = (UserInputStatusProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// True when the holder's pointer slot is zero; the second argument is ignored.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNull(alu* x, void* __unnamed001)
    {
        return *(long*)x == 0;
    }

    /// <summary>
    /// Returns a null proxy for an empty holder; otherwise ownership moves to the new proxy through
    /// OwnedMacroToManaged, which also zeroes the holder.
    /// </summary>
    internal unsafe static void NativeToManaged(alu* nativeObj, ref MacroProxy managedObj)
    {
        if (*(long*)nativeObj == 0)
        {
            managedObj = null;
            return;
        }
        OwnedMacroToManaged(nativeObj, ref managedObj);
    }

    internal unsafe static void NativeToManaged(MacroEnvironment.Enum* nativeObj, ref MacroEnvironmentProxy managedObj)
    {
        managedObj = (MacroEnvironmentProxy)(*(int*)nativeObj);
    }

    internal unsafe static void NativeToManaged(ModuleStatus.Enum* nativeObj, ref ModuleStatusProxy managedObj)
    {
        managedObj = (ModuleStatusProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// Forwards to edw.
    /// </summary>
    internal unsafe static void NativeToManaged(MacroModuleIterator* nativeObj, ref MacroModuleIteratorProxy managedObj)
    {
        edw(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Hands back the iterator pointer and zeroes the holder without destroying anything; the
    /// caller now owns the iterator.
    /// </summary>
    internal unsafe static MacroModuleIterator* Release(alv* h)
    {
        MacroModuleIterator* result = *(MacroModuleIterator**)h;
        *(long*)h = 0;
        return result;
    }

    /// <summary>
    /// Destroys and frees a held iterator with 32 bytes, skipping both when the slot is null, then
    /// zeroes the slot so a second Reset does nothing.
    /// </summary>
    internal unsafe static void Reset(alv* h)
    {
        MacroModuleIterator* a = *(MacroModuleIterator**)h;
        if (a != null)
        {
            DestroyMacroModuleIterator(a);
            delete((void*)a, 32uL);
        }
        *(long*)h = 0;
    }

    /// <summary>
    /// Hands back the macro pointer and zeroes the holder; the caller now owns the macro.
    /// </summary>
    internal unsafe static Macro* Release(alu* h)
    {
        Macro* result = *(Macro**)h;
        *(long*)h = 0;
        return result;
    }

    /// <summary>
    /// Destroys and frees a held macro with 16 bytes when the slot is non-null, then zeroes it.
    /// </summary>
    internal unsafe static void Reset(alu* h)
    {
        Macro* a = *(Macro**)h;
        if (a != null)
        {
            DestroyMacro(a);
            delete((void*)a, 16uL);
        }
        *(long*)h = 0;
    }

    /// <summary>
    /// Hands back the manager iterator pointer and zeroes the holder.
    /// </summary>
    internal unsafe static MacroManagerIterator* Release(als* h)
    {
        MacroManagerIterator* result = *(MacroManagerIterator**)h;
        *(long*)h = 0;
        return result;
    }

    /// <summary>
    /// Passes the stored pointer straight to sized delete with 24 bytes, with no null test and no
    /// destroy call first, then zeroes the slot.
    /// </summary>
    internal unsafe static void Reset(als* h)
    {
        delete(*(void**)h, 24uL);
        *(long*)h = 0;
    }

    internal unsafe static void DestroyAny(std.any* h)
    {
        ehj(h);
    }

    /// <summary>
    /// The first 8 bytes of h hold a GCHandle value; this returns the object it refers to, which
    /// may be null.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static object GetTarget(akz* h)
    {
        IntPtr intPtr = new IntPtr(*(long*)h);
        GCHandle gCHandle = (GCHandle)intPtr;
        return gCHandle.Target;
    }

    /// <summary>
    /// Frees the GCHandle and zeroes the slot. After that, GetTarget or FreeHandle on the same slot
    /// fails when converting the zero value to a GCHandle instead of touching the freed handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeHandle(akz* h)
    {
        IntPtr intPtr = new IntPtr(*(long*)h);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(long*)h = 0;
    }

    /// <summary>
    /// Allocates a new handle to the same object rather than sharing r's handle, so h and r each
    /// own a separate handle and each must be freed with FreeHandle. The handle h held before is
    /// overwritten.
    /// </summary>
    [SpecialName]
    internal unsafe static akz* Assign(akz* h, akz* r)
    {
        IntPtr intPtr = new IntPtr(*(long*)r);
        GCHandle target = (GCHandle)intPtr;
        IntPtr intPtr2 = (IntPtr)GCHandle.Alloc(target.Target);
        *(void**)h = intPtr2.ToPointer();
        return h;
    }

    /// <summary>
    /// GCHandle.Alloc with no type argument gives a normal handle, which keeps t from being
    /// collected until FreeHandle releases it.
    /// </summary>
    internal unsafe static akz* ConstructInteropInfo(akz* h, object t)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
        *(void**)h = intPtr.ToPointer();
        return h;
    }

    /// <summary>
    /// Zeroes h before calling ehq, so ehq always sees an empty destination.
    /// </summary>
    internal unsafe static akw* CopyConstruct(akw* h, akw* other)
    {
        *(long*)h = 0;
        ehq(h, other);
        return h;
    }

    internal unsafe static void NativeToManaged(AString* nativeObj, ref string managedObj, _api_proxytype_tag_astring __unnamed002)
    {
        managedObj = new string(GetAStringBuffer(nativeObj));
    }

    internal unsafe static void ManagedToNative(string managedObj, AString* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_astring __unnamed003)
    {
        ecc(managedObj, nativeObj, convParam);
    }

    /// <summary>
    /// Forwards to eog, passing the four character pointers as ushort*.
    /// </summary>
    internal unsafe static void FormatString(AString* h, char* fmt, char* n, char* p, char* r, char* s)
    {
        eog(h, fmt, (ushort*)n, (ushort*)p, (ushort*)r, (ushort*)s);
    }

    internal unsafe static void NativeToManaged(bool* nativeObj, ref bool managedObj, _api_proxytype_tag_implicit __unnamed002)
    {
        managedObj = *(byte*)nativeObj != 0;
    }

    internal unsafe static void NativeToManaged(MacroModule* nativeObj, ref MacroModuleProxy managedObj, _api_proxytype_tag_refclass __unnamed002)
    {
        if (nativeObj == null)
        {
            managedObj = null;
            return;
        }
        managedObj = new MacroModuleProxy(nativeObj, false);
    }

    internal unsafe static void ManagedToNative(ref MacroLanguageTypeProxy managedObj, MacroLanguageType.Enum* nativeObj, ManagedProxyToNativeParameter __unnamed002, _api_proxytype_tag_enum __unnamed003)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    internal unsafe static void NativeToManaged(MacroLanguageType.Enum* nativeObj, ref MacroLanguageTypeProxy managedObj, _api_proxytype_tag_enum __unnamed002)
    {
        managedObj = (MacroLanguageTypeProxy)(*(int*)nativeObj);
    }

    internal unsafe static void NativeToManaged(int* nativeObj, ref int managedObj, _api_proxytype_tag_implicit __unnamed002)
    {
        managedObj = *nativeObj;
    }

    internal unsafe static void ManagedToNative(ref ModuleSettingsProxy managedObj, ModuleSettings** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
    {
        ModuleSettingsToNative(managedObj, nativeObj, convParam);
    }

    internal unsafe static void ManagedToNative(ref IModuleMakerBase managedObj, IModuleMaker** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_interface __unnamed003)
    {
        ecz(managedObj, nativeObj, convParam);
    }

    internal unsafe static void ManagedToNative(ref MacroModuleProxy managedObj, MacroModule** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
    {
        MacroModuleToNative(managedObj, nativeObj, convParam);
    }

    internal unsafe static void NativeToManaged(MacroManagerIterator* nativeObj, ref MacroManagerIteratorProxy managedObj, _api_proxytype_tag_refclass __unnamed002)
    {
        edn(nativeObj, ref managedObj);
    }

    internal unsafe static void ManagedToNative(ref Autodesk.Revit.Proxy.ApplicationServices.ApplicationProxy managedObj, RevitApplication** nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_refclass __unnamed003)
    {
        ApplicationToNative(managedObj, nativeObj, convParam);
    }

    internal unsafe static void ManagedToNative(ref ApplicationMacroOptionsProxy managedObj, ApplicationMacroOptions.Enum* nativeObj, ManagedProxyToNativeParameter __unnamed002, _api_proxytype_tag_enum __unnamed003)
    {
        *(int*)nativeObj = (int)managedObj;
    }

    internal unsafe static void NativeToManaged(ApplicationMacroOptions.Enum* nativeObj, ref ApplicationMacroOptionsProxy managedObj, _api_proxytype_tag_enum __unnamed002)
    {
        managedObj = (ApplicationMacroOptionsProxy)(*(int*)nativeObj);
    }

    internal unsafe static void NativeToManaged(MacroManager* nativeObj, ref MacroManagerProxy managedObj, _api_proxytype_tag_refclass __unnamed002)
    {
        if (nativeObj == null)
        {
            managedObj = null;
            return;
        }
        managedObj = new MacroManagerProxy(nativeObj, false);
    }

    internal unsafe static void NativeToManaged(UserInputStatus.Enum* nativeObj, ref UserInputStatusProxy managedObj, _api_proxytype_tag_enum __unnamed002)
    {
        managedObj = (UserInputStatusProxy)(*(int*)nativeObj);
    }

    /// <summary>
    /// Owner-tagged form of the holder conversion: an empty holder gives null, otherwise ownership
    /// moves to the proxy and the holder is zeroed.
    /// </summary>
    internal unsafe static void NativeToManaged(alu* nativeObj, ref MacroProxy managedObj, _api_proxytype_tag_owner __unnamed002)
    {
        if (*(long*)nativeObj == 0)
        {
            managedObj = null;
            return;
        }
        OwnedMacroToManaged(nativeObj, ref managedObj);
    }

    internal unsafe static void NativeToManaged(MacroEnvironment.Enum* nativeObj, ref MacroEnvironmentProxy managedObj, _api_proxytype_tag_enum __unnamed002)
    {
        managedObj = (MacroEnvironmentProxy)(*(int*)nativeObj);
    }

    internal unsafe static void NativeToManaged(ModuleStatus.Enum* nativeObj, ref ModuleStatusProxy managedObj, _api_proxytype_tag_enum __unnamed002)
    {
        managedObj = (ModuleStatusProxy)(*(int*)nativeObj);
    }

    internal unsafe static void NativeToManaged(MacroModuleIterator* nativeObj, ref MacroModuleIteratorProxy managedObj, _api_proxytype_tag_refclass __unnamed002)
    {
        edw(nativeObj, ref managedObj);
    }

    internal unsafe static std.aky* Forward(std.aky* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads the held macro pointer without changing ownership.
    /// </summary>
    internal unsafe static Macro* Get(alu* h)
    {
        return *(Macro**)h;
    }

    /// <summary>
    /// Resolves the link's current target and casts it to MacroModule*.
    /// </summary>
    internal unsafe static MacroModule* Get(akf* h)
    {
        return (MacroModule*)GetProxyLinkTarget((ProxyLink*)h);
    }

    /// <summary>
    /// A null module leaves the link with no target. Otherwise the pointer first goes through
    /// GetReferenceable, and only that result is stored, through SetProxyLinkTarget. The ake and
    /// ajm overloads below follow the same steps.
    /// </summary>
    internal unsafe static akf* ConstructProxyLink(akf* h, MacroModule* ptr)
    {
        ReferenceableClass* port;
        if (ptr != null)
        {
            port = GetReferenceable((ReferenceableClass*)ptr);
        }
        else
        {
            port = null;
        }
        SetProxyLinkTarget((ProxyLink*)h, port);
        return h;
    }

    internal unsafe static MacroManager* Get(ake* h)
    {
        return (MacroManager*)GetProxyLinkTarget((ProxyLink*)h);
    }

    internal unsafe static ake* ConstructProxyLink(ake* h, MacroManager* ptr)
    {
        ReferenceableClass* port;
        if (ptr != null)
        {
            port = GetReferenceable((ReferenceableClass*)ptr);
        }
        else
        {
            port = null;
        }
        SetProxyLinkTarget((ProxyLink*)h, port);
        return h;
    }

    /// <summary>
    /// Copies count pointer-sized entries of 8 bytes, so count 4 moves 32 bytes. memmove tolerates
    /// overlap, and the bool argument is ignored. MovePointers below is the same call.
    /// </summary>
    internal unsafe static void CopyPointers(void* toObj, void* fromObj, ulong count, [MarshalAs(UnmanagedType.U1)] bool __unnamed003)
    {
        memmove(toObj, fromObj, count * 8);
    }

    internal unsafe static void MovePointers(void* toObj, void* fromObj, ulong count, [MarshalAs(UnmanagedType.U1)] bool __unnamed003)
    {
        memmove(toObj, fromObj, count * 8);
    }

    internal unsafe static IModuleMaker* Get(ajm* h)
    {
        return (IModuleMaker*)GetProxyLinkTarget((ProxyLink*)h);
    }

    internal unsafe static ajm* ConstructProxyLink(ajm* h, IModuleMaker* ptr)
    {
        ReferenceableClass* port;
        if (ptr != null)
        {
            port = GetReferenceable((ReferenceableClass*)ptr);
        }
        else
        {
            port = null;
        }
        SetProxyLinkTarget((ProxyLink*)h, port);
        return h;
    }

    [SpecialName]
    internal unsafe static std.wu* Assign(std.wu* h, std.wu* _Right)
    {
        return h;
    }

    [SpecialName]
    internal unsafe static std.wv* Assign(std.wv* h, std.wv* _Right)
    {
        return h;
    }

    [SpecialName]
    internal unsafe static std.ww* Assign(std.ww* h, std.ww* _Right)
    {
        return h;
    }

    /// <summary>
    /// Proxy-link deleting destructor: always destroys the link, and frees 8 bytes only when bit 0
    /// of A_0 is set.
    /// </summary>
    internal unsafe static void* DeletingDestructor(akf* h, uint A_0)
    {
        DestroyProxyLink((ProxyLink*)h);
        if ((A_0 & 1) != 0)
        {
            delete((void*)h, 8uL);
        }
        return (void*)h;
    }

    internal unsafe static void* DeletingDestructor(ake* h, uint A_0)
    {
        DestroyProxyLink((ProxyLink*)h);
        if ((A_0 & 1) != 0)
        {
            delete((void*)h, 8uL);
        }
        return (void*)h;
    }

    /// <summary>
    /// Destroys the data as a string, then frees 8 bytes only when bit 0 of A_0 is set.
    /// </summary>
    internal unsafe static void* DeletingDestructor(MacroData* h, uint A_0)
    {
        DestroyString((ATL.dk*)h);
        if ((A_0 & 1) != 0)
        {
            delete((void*)h, 8uL);
        }
        return (void*)h;
    }

    internal unsafe static void Destroy(MacroData* h)
    {
        DestroyString((ATL.dk*)h);
    }

    /// <summary>
    /// Assignment copies the data through AssignString, taking both sides as strings.
    /// </summary>
    [SpecialName]
    internal unsafe static MacroData* Assign(MacroData* h, MacroData* _Src)
    {
        AssignString((ATL.dk*)h, (ATL.dk*)_Src);
        return h;
    }

    internal unsafe static void* DeletingDestructor(ajm* h, uint A_0)
    {
        DestroyProxyLink((ProxyLink*)h);
        if ((A_0 & 1) != 0)
        {
            delete((void*)h, 8uL);
        }
        return (void*)h;
    }

    /// <summary>
    /// These Destroy overloads destroy the link in place and never free its memory.
    /// </summary>
    internal unsafe static void Destroy(akf* h)
    {
        DestroyProxyLink((ProxyLink*)h);
    }

    internal unsafe static void Destroy(ake* h)
    {
        DestroyProxyLink((ProxyLink*)h);
    }

    internal unsafe static void Destroy(ajm* h)
    {
        DestroyProxyLink((ProxyLink*)h);
    }

    /// <summary>
    /// Passes every holder straight to OwnedMacroToManaged, which handles an empty holder itself by
    /// returning a null proxy.
    /// </summary>
    internal unsafe static void NativeToManaged(alu* nativeObj, ref MacroProxy managedObj, _api_proxytype_tag_refclass __unnamed002)
    {
        OwnedMacroToManaged(nativeObj, ref managedObj);
    }

    /// <summary>
    /// Exchanges the two pointer values through a temporary; the data they point to is not touched.
    /// </summary>
    internal unsafe static void SwapPointers(double** _Left, double** _Right)
    {
        double* ptr = *_Left;
        *_Left = *_Right;
        *_Right = ptr;
    }

    internal unsafe static double** Forward(double** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Resolves the link target and casts it to aod*; the overload below does the same for aof*.
    /// </summary>
    internal unsafe static aod* Get(akv* h)
    {
        return (aod*)GetProxyLinkTarget((ProxyLink*)h);
    }

    internal unsafe static aof* Get(aku* h)
    {
        return (aof*)GetProxyLinkTarget((ProxyLink*)h);
    }

    /// <summary>
    /// Passes the same byte count, count * 8, as both size arguments of ejh; count 3 gives 24 for
    /// each.
    /// </summary>
    internal unsafe static void CopyElements(void* toObj, void* fromObj, ulong count)
    {
        ulong port = count * 8;
        ejh(toObj, port, fromObj, port);
    }

    /// <summary>
    /// Does no work for any count.
    /// </summary>
    internal unsafe static void DestroyElements(ulong A_0, void* A_1)
    {
    }

    /// <summary>
    /// Reinterprets h as std.rf and returns the pointer dys gives back.
    /// </summary>
    internal unsafe static sbyte* GetPathString(std.cc* h)
    {
        return dys((std.rf*)h);
    }

    internal unsafe static void DestroyException(InvalidOperationException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    /// <summary>
    /// Always reports the operation as not retryable.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsRetryable(InvalidOperationException* h)
    {
        return false;
    }

    internal unsafe static void DestroyException(ExternalApplicationException* h)
    {
        DestroyApplicationException((ApplicationException*)h);
    }

    /// <summary>
    /// Placement delete does nothing. The placement new below returns _Where without allocating.
    /// </summary>
    internal unsafe static void delete(void* A_0, void* A_1, c.__clr_placement_new_t A_2)
    {
    }

    internal unsafe static void* @new(ulong __unnamed000, void* _Where, c.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    /// <summary>
    /// Always throws. The exception keeps both the first failure and the one raised while cleaning
    /// up after it.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    /// <summary>
    /// Always throws ModuleLoadException with the given message; the overload below also attaches
    /// an inner exception.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new b.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new b.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds the handler to the uninitializer's handler list; RegisterUnloadEvents uses it for
    /// OnDomainUnload.
    /// </summary>
    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Returns false only while __scrt_native_dllmain_reason is 0 or 1; every other value gives
    /// true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        uint num = __scrt_native_dllmain_reason;
        switch (num)
        {
            case 0u:
            case 1u:
                return false;
        }
        return true;
    }

    /// <summary>
    /// Keeps a boxed int alive, ignores cookie and always returns 0.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static int KeepAliveCallback(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True in two cases: ejx() holds while dee is false, or ejy() holds while dek is false and
    /// native start-up is still uninitialized. Otherwise false.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInitializationNeeded()
    {
        int num;
        if ((ejx() && !dee) || (ejy() && !dek && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized))
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        return (byte)num != 0;
    }

    /// <summary>
    /// Reports the current value of dec.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreVTablesInitialized()
    {
        return dec;
    }

    /// <summary>
    /// These Reset helpers each restore one start-up field to 0, false or its default value, and
    /// touch nothing else.
    /// </summary>
    internal static void ResetInitializedPerAppDomain()
    {
        initializedPerAppDomain = 0;
    }

    internal static void ResetUninitializeStarted()
    {
        uninitializeStarted = 0;
    }

    internal static void ResetInitializationEntered()
    {
        initializationEntered = false;
    }

    internal static void ResetNativeProgress()
    {
        nativeProgress = default(b.Progress);
    }

    internal static void ResetVTablesProgress()
    {
        vtablesProgress = default(b.Progress);
    }

    internal static void ResetPerAppDomainProgress()
    {
        perAppDomainProgress = default(b.Progress);
    }

    internal static void ResetPerProcessProgress()
    {
        perProcessProgress = default(b.Progress);
    }

    /// <summary>
    /// Sets the failure message before calling ekb, so if ekb throws, the module-load error names
    /// the default-appdomain phase.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static void InitializeDefaultAppDomain(b.LanguageSupport* h)
    {
        SetMessage((awc*)h, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        ekb();
    }

    /// <summary>
    /// Sets the failure message first, then registers OnDomainUnload, so a failure during
    /// registration is reported with that message.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void RegisterUnloadEvents(b.LanguageSupport* h)
    {
        SetMessage((awc*)h, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new EventHandler(OnDomainUnload));
    }

    [SecurityCritical]
    internal static void InvokeAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs _exit_callback, then clears dee. Native runtime teardown with _cexit, and the reset of
    /// the native start-up state to uninitialized, happen only while deh is set; deh is then
    /// cleared so they are not repeated. dek is cleared last. Always returns 0.
    /// </summary>
    [SecurityCritical]
    internal unsafe static int UninitializeDefaultDomain(void* cookie)
    {
        _exit_callback();
        dee = false;
        if (deh)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            deh = false;
        }
        dek = false;
        return 0;
    }

    /// <summary>
    /// Registered as the unload handler. It does nothing unless initializedPerAppDomain is nonzero.
    /// </summary>
    [PrePrepareMethod]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void OnDomainUnload(object P_0, EventArgs P_1)
    {
        // Interlocked.Exchange returns the old value, so only the first caller sees 0 and runs the
        // body; later or concurrent calls fall through.
        if (initializedPerAppDomain != 0 && Interlocked.Exchange(ref uninitializeStarted, 1) == 0)
        {
            // The decrement result is captured before the app exit callback runs. The callback
            // always runs on this path, while eks runs only when this decrement brings def to
            // zero.
            bool num = Interlocked.Decrement(ref def) == 0;
            InvokeAppExitCallback();
            if (num)
            {
                eks();
            }
        }
    }

    /// <summary>
    /// Undoes the def increment made in Initialize, using the same decrement and exit-callback
    /// order as OnDomainUnload. Any exception raised here is wrapped together with the original
    /// failure, so the original is not lost.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void Cleanup(b.LanguageSupport* h, Exception innerException)
    {
        try
        {
            bool num = Interlocked.Decrement(ref def) == 0;
            InvokeAppExitCallback();
            if (num)
            {
                eks();
            }
        }
        catch (Exception nestedException)
        {
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Allocates the GCHandle that holds the failure message. DestroyLanguageSupport frees it, so
    /// the two must pair, and SetMessage and GetMessage are valid only between them.
    /// </summary>
    [SecurityCritical]
    internal unsafe static b.LanguageSupport* ConstructLanguageSupport(b.LanguageSupport* h)
    {
        AllocateMessage((awc*)h);
        return h;
    }

    [SecurityCritical]
    internal unsafe static void DestroyLanguageSupport(b.LanguageSupport* h)
    {
        FreeMessage((awc*)h);
    }

    /// <summary>
    /// Runs module start-up. The generic failure message is set first, then the shared counter def
    /// is raised, then ekp(h) runs. On any failure the raise is undone through Cleanup, but only if
    /// it happened, and ModuleLoadException is thrown with the current message.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void Initialize(b.LanguageSupport* h)
    {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetMessage((awc*)h, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                // The increment sits in the finally block of a constrained region, so a thread
                // abort cannot separate it from setting flag; the catch blocks then decrement def
                // exactly when it was raised.
                Interlocked.Increment(ref def);
                flag = true;
            }
            ekp(h);
        }
        catch (Exception innerException)
        {
            // Cleanup runs before the throw, so def is restored even though the module-load
            // exception leaves this method.
            if (flag)
            {
                Cleanup(h, innerException);
            }
            // The message comes from the handle at the moment of failure: the generic text set
            // above, unless later code changed it through SetMessage on h.
            ThrowModuleLoadException(GetMessage((awc*)h), innerException);
        }
        catch
        {
            // Handles thrown objects that are not Exception instances; it runs the same cleanup
            // and throws with no inner exception.
            if (flag)
            {
                Cleanup(h, null);
            }
            ThrowModuleLoadException(GetMessage((awc*)h), (Exception)null);
        }
    }

    /// <summary>
    /// Reads the current message through the GCHandle stored in the first 8 bytes of h; it is null
    /// until SetMessage runs.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static string GetMessage(awc* h)
    {
        IntPtr intPtr = new IntPtr(*(long*)h);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (string)gCHandle.Target;
    }

    /// <summary>
    /// Replaces the target of the existing handle instead of allocating a new one, so it needs a
    /// prior AllocateMessage and adds nothing that must be freed.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static awc* SetMessage(awc* h, string t)
    {
        IntPtr intPtr = new IntPtr(*(long*)h);
        GCHandle target = (GCHandle)intPtr;
        target.Target = t;
        return h;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeMessage(awc* h)
    {
        IntPtr intPtr = new IntPtr(*(long*)h);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(long*)h = 0;
    }

    /// <summary>
    /// Starts with a handle to null, so the message slot exists before any text is set.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static awc* AllocateMessage(awc* h)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(void**)h = intPtr.ToPointer();
        return h;
    }

    /// <summary>
    /// Returns the lock handle boxed as a GCHandle, or null when none is stored; the ValueType
    /// return type is what allows the null.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static ValueType GetLockHandle()
    {
        if (lockHandle != null)
        {
            IntPtr intPtr = new IntPtr(lockHandle);
            return (ValueType)GCHandle.FromIntPtr(intPtr);
        }
        return null;
    }

    /// <summary>
    /// Clears lockHandle before passing the new object to ele.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void SetLockObject(object value)
    {
        lockHandle = null;
        ele(value);
    }

    /// <summary>
    /// True when elf() returns an object, false when it returns null.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool LockExists()
    {
        int num;
        if (elf() == null)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }
        return (byte)num != 0;
    }

    /// <summary>
    /// The first call finds no lock, creates a new object, zeroes the count and then adds 1, giving
    /// 1; a second call gives 2. Two RemoveLockRef calls then bring it back to 0 and trigger elg.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void AddLockRef()
    {
        if (!LockExists())
        {
            SetLockObject(new object());
            lockRefCount = 0;
        }
        lockRefCount = lockRefCount + 1;
    }

    /// <summary>
    /// Subtracts one reference; only the step that lands exactly on 0 calls elg.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void RemoveLockRef()
    {
        lockRefCount = lockRefCount - 1;
        if (lockRefCount == 0)
        {
            elg();
        }
    }

    /// <summary>
    /// Monitor.Enter on the object elf() returns. ExitLock must later run on the same thread,
    /// because Monitor.Exit requires the caller to own the lock.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void EnterLock()
    {
        Monitor.Enter(elf());
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ExitLock()
    {
        Monitor.Exit(elf());
    }

    /// <summary>
    /// The test is whether a lock object exists, not whether it is free. When it exists, EnterLock
    /// blocks until it is acquired; when it does not, this returns false at once.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool result = false;
        if (LockExists())
        {
            EnterLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Exits only if a lock object exists and reports whether it did.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool result = false;
        if (LockExists())
        {
            ExitLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Adds a reference, creating the lock object if needed, then confirms the object exists.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AddRefAndCheck()
    {
        AddLockRef();
        return LockExists();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ReleaseRef()
    {
        RemoveLockRef();
    }

    /// <summary>
    /// Builds the exit table: 256 bytes from AllocHGlobal, stored only in encoded form, with begin
    /// and end equal and a capacity of 32 entries of 8 bytes. Returns 1 when the table was built
    /// and 0 when AddRefAndCheck failed.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static int _initatexit_m()
    {
        bool flag = true;
        int result = 0;
        if (AddRefAndCheck() == flag)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(256);
            dgh = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
            dgl = dgh;
            dgi = 32uL;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Same table setup for the app-domain fields, but it returns 1 even when AddRefAndCheck fails
    /// and no table was built.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static int _initatexit_app_domain()
    {
        bool flag = true;
        if (AddRefAndCheck() == flag)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(256);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32uL;
        }
        return 1;
    }

    /// <summary>
    /// Handle of the module that defines the type passed to typeof; ResolveFunctionPointer resolves
    /// tokens against it.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// The numeric value of methodToken is used as a metadata token: it is cut to int, resolved to
    /// a method in this module, and the method's entry address is returned. A token that does not
    /// name a method in this module makes ResolveMethodHandle throw.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        IntPtr result;
        RuntimeMethodHandle handle;
        ModuleHandle module = GetThisModuleHandle();
        handle = module.ResolveMethodHandle((int)(nint)methodToken);
        result = handle.GetFunctionPointer();
        return (delegate*<void*>)result.ToPointer();
    }
}
