/*
 * Gathers into one static class the shared state and the native entry points that managed code
 * uses to reach several areas: ATL strings, MFC files, archives, finders and dialogs, C++ stream
 * and locale objects, GDI drawing, CRT files, heaps, and runtime exception and startup helpers.
 * The fields carry FixedAddressValueType, so native code can hold their addresses for the life of
 * the application domain. Every extern member passes raw pointers, so callers run in unsafe code
 * and manage native lifetimes themselves. Most Construct calls build into storage the caller
 * supplies and return a pointer of that type, and most have a Destroy, Release or Delete
 * counterpart that must run exactly once. Failures show up as return values, as saved Win32
 * errors, or as native exceptions raised by the throw helpers.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

/// <summary>
/// All members are static and are reached as Module1.Name. Any member with a pointer in its
/// signature needs an unsafe context at the call site.
/// </summary>
class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps this field at one address for the life of the application
    /// domain, so a native pointer to it stays valid across garbage collections; the same holds for
    /// every field below. Nothing in these declarations synchronizes access, so threads sharing
    /// them see plain int, bool and pointer stores.
    /// </summary>
    [FixedAddressValueType]
    internal static int StatusCode;

    /// <summary>
    /// Each of the four f.Progress fields (this one, PendingProgress, SuspendedProgress and
    /// ProgressSnapshot) has its own fixed storage, so a pointer taken to one never aliases
    /// another.
    /// </summary>
    [FixedAddressValueType]
    internal static f.Progress ActiveProgress;

    /// <summary>
    /// Separate storage from ActiveProgress; assigning one field leaves the other field as it was.
    /// </summary>
    [FixedAddressValueType]
    internal static f.Progress PendingProgress;

    /// <summary>
    /// A plain int, so in an unchecked context an increment past int.MaxValue wraps to int.MinValue
    /// instead of failing.
    /// </summary>
    [FixedAddressValueType]
    internal static int RetryCount;

    /// <summary>
    /// Starts false, as every static bool does until it is first assigned.
    /// </summary>
    [FixedAddressValueType]
    internal static bool IsInitialized;

    [FixedAddressValueType]
    internal static f.Progress SuspendedProgress;

    [FixedAddressValueType]
    internal static f.Progress ProgressSnapshot;

    /// <summary>
    /// Points to delegate*&lt;void&gt; entries, which are function pointers that take no arguments
    /// and return nothing; any function reached through it must have exactly that shape. Like every
    /// static pointer, it starts null.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Typed void*, the same as the first argument of HeapAlloc, HeapReAlloc, HeapSize, HeapFree
    /// and HeapDestroy below, so it can be passed to them directly. A handle obtained from
    /// GetProcessHeap must not be passed to HeapDestroy.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* HeapHandle;

    /// <summary>
    /// Starts at zero; as a signed int, a decrement below zero gives -1 rather than wrapping to a
    /// large value.
    /// </summary>
    [FixedAddressValueType]
    internal static int LockDepth;

    /// <summary>
    /// A 64-bit ulong, the same width as the ulong size arguments taken by the allocation
    /// declarations below.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    /// <summary>
    /// Has the same element type as __onexitend_app_domain, so the two can be compared or
    /// subtracted directly; C# pointer subtraction yields a long count of elements, not bytes.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Binds by name to the Windows DecodePointer export of KERNEL32, which reverses EncodePointer:
    /// decoding a value encoded in the same process gives back the original pointer. The
    /// ReliabilityContract allows calls from inside a constrained execution region. Because no
    /// CallingConvention is given, the platform default applies.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer"), ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SecurityCritical, SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* DecodePointer(void* _Ptr);

    /// <summary>
    /// The result is an encoded form that must not be dereferenced; only DecodePointer, called in
    /// the same process, turns it back into a usable pointer.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer"), ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SuppressUnmanagedCodeSecurity, SecurityCritical]
    public unsafe static extern void* EncodePointer(void* _Ptr);

    /// <summary>
    /// Cdecl means the caller removes the arguments after the call. SetLastError = true makes the
    /// runtime save the thread's last Win32 error right after the call, where
    /// Marshal.GetLastWin32Error can read it. SuppressUnmanagedCodeSecurity skips the per-call
    /// permission stack walk. These hold for every declaration below that has the same attribute.
    /// Here the int p2 selects how much of the start is kept: taking 2 from "abcd" gives "ab".
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointer* StringLeft(ATL.ElementPointer* p0, ATL.ElementPointer* p1, int p2);

    /// <summary>
    /// Mirror of StringLeft, counted from the end: 2 from "abcd" gives "cd". The part after a
    /// separator found at index i in a string of length n is the right n - i - 1 characters; for
    /// "key=val" that is 7 - 3 - 1 = 3, which gives "val".
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointer* StringRight(ATL.ElementPointer* p0, ATL.ElementPointer* p1, int p2);

    /// <summary>
    /// The char is marshalled as U2, a raw 16-bit code unit, so no ANSI conversion takes place. The
    /// int result is a zero-based index, and -1 means not found, so test for a negative value
    /// before using the result as a count.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int StringFindChar(ATL.ElementPointer* p0, [MarshalAs(UnmanagedType.U2)] char p1);

    /// <summary>
    /// p2 is the zero-based index where the search starts, and a match exactly at p2 counts. To
    /// find every '/' in "a/b/c", start at 0 to get 1, start at 2 to get 3, then start at 4 to get
    /// -1.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int StringFindCharFrom(ATL.ElementPointer* p0, [MarshalAs(UnmanagedType.U2)] char p1, int p2);

    /// <summary>
    /// The source has type ATL.ElementPointerRef* while the target is ATL.ElementPointer*. C# never
    /// converts between distinct pointer types implicitly, so passing one where the other is
    /// expected needs an explicit cast.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointer* StringAssign(ATL.ElementPointer* p0, ATL.ElementPointerRef* p1);

    /// <summary>
    /// Returns a one-byte bool (U1), so the native side must produce a single byte; a four-byte
    /// BOOL read through this signature would be misread.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool StringIsEmpty(ATL.ElementPointerRef* p0);

    /// <summary>
    /// Yields the manager pointer accepted by SimpleStringConstruct and by the manager-taking
    /// StringConstruct overloads, which lets a new string use the manager of an existing one.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.IAtlStringMgr* StringGetManager(ATL.ElementPointer* p0);

    /// <summary>
    /// First of six StringConstruct overloads. They differ only in what follows p0: nothing, a
    /// manager, sbyte*, char*, ATL.ElementPointer*, or sbyte* plus a manager. A bare null converts
    /// to every one of those pointer types and makes the call ambiguous, so cast it to the intended
    /// type.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointer* StringConstruct(ATL.ElementPointer* p0, ATL.IAtlStringMgr* p1);

    /// <summary>
    /// Writes into p0 the p1 text followed by the p3 text. Each length is given in 16-bit
    /// characters, not bytes: "ab" with 2 and "cde" with 3 give a five-character result.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void StringConcatenate(ATL.ElementPointerRef* p0, char* p1, int p2, char* p3, int p4);

    /// <summary>
    /// Reads up to p2 bytes into p1 and returns how many arrived; a result below p2 means the
    /// archive ran short, so compare the two before trusting the whole buffer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern uint ArchiveRead(CArchive* p0, void* p1, uint p2);

    /// <summary>
    /// An MFC throw function: it raises a C++ exception and does not come back, so code placed
    /// after the call does not run. p0 is the cause code and p1 a 16-bit file name.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void AfxThrowArchiveException(int p0, char* p1);

    /// <summary>
    /// There is no result to check, so a write failure cannot be reported through a return value.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void ArchiveWrite(CArchive* p0, void* p1, uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* NewArray(ulong p0);

    /// <summary>
    /// Unlike most neighbouring declarations, this one has no DllImport and binds through
    /// MethodImplOptions.Unmanaged alone; PreserveSig keeps the native signature exactly as
    /// written.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void delete(void* p0);

    /// <summary>
    /// Returns the count as a 64-bit ulong. It is the read side of ArchiveWriteCount, so counts
    /// must be read back in the order they were written.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ulong ArchiveReadCount(CArchive* p0);

    /// <summary>
    /// p1 is a 64-bit count; when loading, each write must be matched by an ArchiveReadCount at the
    /// same position in the archive.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void ArchiveWriteCount(CArchive* p0, ulong p1);

    /// <summary>
    /// Single-argument form; the two-argument overload further down also takes the allocation size.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DeleteArray(void* p0);

    /// <summary>
    /// Fills the CFileStatus at p1 for the 16-bit path p0 and returns an int that is non-zero on
    /// success; p2 carries an ATL transaction manager.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int FileGetStatus(char* p0, CFileStatus* p1, ATL.CAtlTransactionManager* p2);

    /// <summary>
    /// Works in place on the tagSIZE at p1 against the CDC at p0; it returns nothing, so the
    /// converted values are read back from p1.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DcConvertSize(CDC* p0, tagSIZE* p1);

    /// <summary>
    /// Matches the Win32 function. p2 counts 16-bit characters without a terminator, the width and
    /// height land in p3 in logical units, and the int result is non-zero on success. Measuring
    /// "Hello" passes 5, not 6.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int GetTextExtentPoint32W(HDC__* p0, char* p1, int p2, tagSIZE* p3);

    /// <summary>
    /// Win32 order puts the destination p0 first and the source p1 second, so swapping them
    /// overwrites the source. The int result is non-zero on success.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int CopyRect(tagRECT* p0, tagRECT* p1);

    /// <summary>
    /// Raises an MFC exception and does not return normally.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal static extern void AfxThrowInvalidArgException();

    /// <summary>
    /// Narrow overload: the source is a null-terminated byte string.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointer* StringConstruct(ATL.ElementPointer* p0, sbyte* p1);

    /// <summary>
    /// Takes 16-bit text and returns an int; the signature has no error channel, so text that is
    /// not a number cannot be told apart from a real result by the return value alone.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int StringToInt(char* p0);

    /// <summary>
    /// One of three StringAppend overloads, chosen by whether the second argument is char* (16-bit
    /// text), ATL.ElementPointer* or sbyte* (bytes). Each returns a pointer of p0's type, so
    /// appends can be chained.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointer* StringAppend(ATL.ElementPointer* p0, char* p1);

    /// <summary>
    /// Returns a pointer into the string's own 16-bit storage. The pointer is borrowed, and any
    /// call that changes the string, such as append, assign, trim or release, may leave it
    /// dangling.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern char* StringGetText(ATL.ElementPointerRef* p0);

    /// <summary>
    /// Builds into p0 with no source and no manager supplied.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointer* StringConstruct(ATL.ElementPointer* p0);

    /// <summary>
    /// Sized form: p1 must be the same byte count the block was allocated with.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DeleteArray(void* p0, ulong p1);

    /// <summary>
    /// Sized single-object form; p1 is the byte size of the allocation.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void delete(void* p0, ulong p1);

    /// <summary>
    /// Takes the ATL.ElementPointerRef form. Afterwards StringGetLength reports 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void StringEmpty(ATL.ElementPointerRef* p0);

    /// <summary>
    /// Counts 16-bit characters, not bytes and not the terminator: "abc" gives 3, which is 6 bytes
    /// of storage before the terminator.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int StringGetLength(ATL.ElementPointerRef* p0);

    /// <summary>
    /// String-to-string overload: p1 is only read, and p0 is the string that changes.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointer* StringAppend(ATL.ElementPointer* p0, ATL.ElementPointer* p1);

    /// <summary>
    /// Tears down an ATL.ElementPointer built by one of the StringConstruct overloads. Each
    /// constructed string needs exactly one destroy, and its storage must not be used afterwards.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void StringDestroy(ATL.ElementPointer* p0);

    /// <summary>
    /// MFC out-of-memory throw; it does not return normally.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal static extern void AfxThrowMemoryException();

    /// <summary>
    /// Returns the address of the calling thread's CRT errno. Read it right after the failing CRT
    /// call, because later calls may overwrite it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int* _errno();

    /// <summary>
    /// Invokes the CRT invalid-parameter handler; unlike the _noreturn variant below, it may return
    /// to the caller.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo();

    /// <summary>
    /// Copy overload: builds p0 from the existing string p1, after which the two are separate and
    /// each needs its own StringDestroy.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointer* StringConstruct(ATL.ElementPointer* p0, ATL.ElementPointer* p1);

    /// <summary>
    /// Strips leading and trailing whitespace in place and returns a pointer of p0's type: "  a b
    /// " becomes "a b", and inner spaces are kept.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointer* StringTrim(ATL.ElementPointer* p0);

    /// <summary>
    /// Compares with the 16-bit text p1. Only the sign of the int carries the result (negative,
    /// zero or positive), so test against 0 rather than against -1 or 1.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int StringCompare(ATL.ElementPointer* p0, char* p1);

    /// <summary>
    /// Win32 order: code page, flags, source bytes, source length, destination, destination
    /// capacity in characters. A source length of -1 means the input ends at its null, and the
    /// count then includes that null, so "abc" gives 4. Passing 0 as p5 writes nothing and returns
    /// the size needed, which allows one call to size the buffer and a second to convert. A result
    /// of 0 means failure, and the error is saved because SetLastError is set.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

    /// <summary>
    /// Runs the CRT invalid-parameter handling and does not return, so code after it does not run.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    /// <summary>
    /// Both arguments are untyped void*, so the compiler cannot check that the storage passed is of
    /// the right kind.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void __ExceptionPtrCopy(void* p0, void* p1);

    /// <summary>
    /// Releases what was set up at p0; call it once for each copy made.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void __ExceptionPtrDestroy(void* p0);

    /// <summary>
    /// Releases the message data held in an __std_exception_data.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void __std_exception_destroy(__std_exception_data* p0);

    /// <summary>
    /// Both arguments have the same pointer type, so the compiler cannot catch swapped source and
    /// destination.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

    /// <summary>
    /// Builds an ATL.ElementPointerRef at p0 that uses the manager p1, for example the one returned
    /// by AfxGetStringManager.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointerRef* SimpleStringConstruct(ATL.ElementPointerRef* p0, ATL.IAtlStringMgr* p1);

    /// <summary>
    /// Returns the string manager pointer that SimpleStringConstruct and the manager-taking
    /// StringConstruct overloads accept.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.IAtlStringMgr* AfxGetStringManager();

    /// <summary>
    /// Takes the ATL.ElementPointerRef form, the same pointer type that SimpleStringConstruct
    /// builds, not the ATL.ElementPointer form that StringDestroy takes.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void StringRelease(ATL.ElementPointerRef* p0);

    /// <summary>
    /// Byte-string source overload of StringAssign.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointer* StringAssign(ATL.ElementPointer* p0, sbyte* p1);

    /// <summary>
    /// p0 is a null-terminated narrow message.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void ThrowLengthError(sbyte* p0);

    /// <summary>
    /// Raises a C++ exception whose object is at p0 and whose throw information is at p1; it does
    /// not return.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int __CxxDetectRethrow(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    /// <summary>
    /// Writes the full path of the current entry into the string storage p1 and returns it. In the
    /// MFC finder pattern, this is only valid after FindNextEntry has moved onto an entry.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointer* FindGetFilePath(CFileFind* p0, ATL.ElementPointer* p1);

    /// <summary>
    /// Same contract as FindGetFilePath, but yields the bare name, such as "a.txt", instead of the
    /// folder plus "a.txt".
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointer* FindGetFileName(CFileFind* p0, ATL.ElementPointer* p1);

    /// <summary>
    /// Advances to the next match and reports, as a non-zero int, whether another match follows. A
    /// zero result still leaves the last entry readable, so process the entry before using the
    /// result to stop. With three matches the calls return non-zero, non-zero, then 0, and all
    /// three entries are visited.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int FindNextEntry(CFileFind* p0);

    /// <summary>
    /// Non-zero for a folder entry. The "." and ".." entries of a folder count as folders too, so a
    /// recursive walk must skip them.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int FindIsDirectory(CFileFind* p0);

    /// <summary>
    /// Starts a search for the 16-bit pattern p1 with flags p2 and returns non-zero if anything
    /// matched. It does not make an entry current, so FindNextEntry must run before any entry is
    /// read.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int FindFirstEntry(CFileFind* p0, char* p1, uint p2);

    /// <summary>
    /// Closes the search and tears down the finder built by FindConstruct.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void FindDestroy(CFileFind* p0);

    /// <summary>
    /// Builds a finder into caller storage p0 and returns it. Call it before FindFirstEntry and end
    /// with FindDestroy.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern CFileFind* FindConstruct(CFileFind* p0);

    /// <summary>
    /// Takes a narrow variable name and returns a narrow value. The result is null when the
    /// variable is not set, and otherwise points into runtime-owned storage that must not be freed.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern sbyte* getenv(sbyte* p0);

    /// <summary>
    /// Wide overload: the source is null-terminated 16-bit text.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointer* StringConstruct(ATL.ElementPointer* p0, char* p1);

    /// <summary>
    /// The @ prefix lets the C# keyword new serve as the member name. Returns raw memory of p0
    /// bytes, to be released with delete rather than DeleteArray.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* @new(ulong p0);

    /// <summary>
    /// Returns the numeric form of a std.locale.id as a 64-bit ulong.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ulong LocaleIdValue(std.locale.id* p0);

    /// <summary>
    /// Returns a one-byte bool; true means the facet reports that it never converts anything, so
    /// bytes can pass through unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool CodecvtAlwaysNoconv(std.codecvt_base* p0);

    /// <summary>
    /// The mask is a short, so classification flags are combined with | within 16 bits before the
    /// call; p2 is the narrow character being tested. The one-byte bool result reports whether the
    /// character matches the mask.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool CtypeIs(std.na* p0, short p1, sbyte p2);

    /// <summary>
    /// Takes the address of a facet pointer plus a locale and returns a 64-bit ulong.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ulong GetCtypeCategory(std.locale.facet** p0, std.locale* p1);

    /// <summary>
    /// Wide counterpart of CtypeIs: the character is a U2 16-bit unit, and the mask is again a
    /// short.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool CtypeIsWide(std.nb* p0, short p1, [MarshalAs(UnmanagedType.U2)] char p2);

    /// <summary>
    /// Wide counterpart of GetCtypeCategory, with the same argument shape.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ulong GetWideCtypeCategory(std.locale.facet** p0, std.locale* p1);

    /// <summary>
    /// Getter overload: returns the current field width as a 64-bit long.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern long StreamWidth(std.ios_base* p0);

    /// <summary>
    /// Setter overload: sets the width to p1 and returns the previous width, which can be kept to
    /// restore it. Standard streams reset the width to 0 after each formatted output.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern long StreamWidth(std.ios_base* p0, long p1);

    /// <summary>
    /// Copies the locale into caller storage p1 and returns a pointer to it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.locale* StreamGetLocale(std.ios_base* p0, std.locale* p1);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void WideInputDestroy(std.nz* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void WideBufferDestroy(std.oa* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void WideIosDestroy(std.ob* p0);

    /// <summary>
    /// Writes exactly p2 bytes from p1, with p2 as a 64-bit count, so embedded zero bytes are
    /// written too; returns a pointer of p0's type for chaining.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.of* OutputWrite(std.of* p0, sbyte* p1, long p2);

    /// <summary>
    /// Writes the position into caller storage p1 of type std.ma and returns it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.ma* InputTell(std.og* p0, std.ma* p1);

    /// <summary>
    /// Takes the position by value as std.ma rather than by pointer, so a value saved through
    /// InputTell can be passed straight back.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.og* InputSeek(std.og* p0, std.ma p1);

    /// <summary>
    /// Reads up to p2 bytes (a 64-bit long) into p1 and returns a pointer of p0's type for
    /// chaining.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.og* InputRead(std.og* p0, sbyte* p1, long p2);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void InputDestroy(std.og* p0);

    /// <summary>
    /// Returns the number of bytes actually copied into p1, which can be below p2 at the end of the
    /// data: asking for 100 with 40 left returns 40.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern long BufferGetN(std.od* p0, sbyte* p1, long p2);

    /// <summary>
    /// Returns the number of bytes accepted from p1; a result below p2 means the write stopped
    /// early.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern long BufferPutN(std.od* p0, sbyte* p1, long p2);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void BufferDestroy(std.od* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void IosDestroy(std.oh* p0);

    /// <summary>
    /// Follows the standard codecvt in layout. p2 and p3 bound the source bytes, p4 receives where
    /// reading stopped, p5 and p6 bound the destination, and p7 receives where writing stopped. The
    /// int result uses codecvt_base values: 0 ok, 1 partial, 2 error, 3 noconv. The _Mbstatet
    /// carries shift state between calls, so one state object must be kept across a run of chunks.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int CodecvtIn(std.nq* p0, _Mbstatet* p1, sbyte* p2, sbyte* p3, sbyte** p4, sbyte* p5, sbyte* p6, sbyte** p7);

    /// <summary>
    /// Reverse direction with the same argument layout and result codes. After a partial result,
    /// resume from the positions written through p4 and p7.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int CodecvtOut(std.nq* p0, _Mbstatet* p1, sbyte* p2, sbyte* p3, sbyte** p4, sbyte* p5, sbyte* p6, sbyte** p7);

    /// <summary>
    /// Builds into p0 over the std.oa at p1; p2 is marshalled as a one-byte bool and p3 as an int.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.nz* WideInputConstruct(std.nz* p0, std.oa* p1, [MarshalAs(UnmanagedType.U1)] bool p2, int p3);

    /// <summary>
    /// The WideBuffer Start, Current and End calls return char*, so differences between them count
    /// 16-bit elements: End minus Current gives the elements left, not bytes.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern char* WideBufferReadCurrent(std.oa* p0);

    /// <summary>
    /// Four-argument overload that takes three 16-bit positions after p0; the overload further down
    /// takes two.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void WideBufferSetPointers(std.oa* p0, char* p1, char* p2, char* p3);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern char* WideBufferReadEnd(std.oa* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void WideBufferSetWrite(std.oa* p0, char* p1, char* p2, char* p3);

    /// <summary>
    /// p1 is an int, narrower than the long counts used elsewhere, so a larger move has to be split
    /// into steps.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void WideBufferBump(std.oa* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern char* WideBufferWriteCurrent(std.oa* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern char* WideBufferWriteEnd(std.oa* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern char* WideBufferReadStart(std.oa* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern char* WideBufferWriteStart(std.oa* p0);

    /// <summary>
    /// Builds into caller storage p0 and returns it; WideIosDestroy tears it down.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.ob* WideIosConstruct(std.ob* p0);

    /// <summary>
    /// Narrow counterpart of WideInputConstruct, built over a std.od; p2 is again a one-byte bool.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.og* InputConstruct(std.og* p0, std.od* p1, [MarshalAs(UnmanagedType.U1)] bool p2, int p3);

    /// <summary>
    /// Returns a 64-bit long.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern long BufferReadAvailable(std.od* p0);

    /// <summary>
    /// The narrow positions are sbyte*, so differences between them count bytes: BufferReadEnd
    /// minus BufferReadCurrent gives the bytes left.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern sbyte* BufferReadCurrent(std.od* p0);

    /// <summary>
    /// Takes an int count, narrower than the long counts of BufferGetN, so a larger advance has to
    /// be split into steps.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void BufferReadBump(std.od* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern long BufferWriteAvailable(std.od* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern sbyte* BufferWriteCurrent(std.od* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern sbyte* BufferWriteStart(std.od* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern sbyte* BufferWriteEnd(std.od* p0);

    /// <summary>
    /// Write-side counterpart of BufferReadBump, with the same int limit.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void BufferWriteBump(std.od* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern sbyte* BufferReadStart(std.od* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern sbyte* BufferReadEnd(std.od* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern sbyte* BufferReadIncrement(std.od* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern sbyte* BufferWriteIncrement(std.od* p0);

    /// <summary>
    /// Builds into caller storage p0 and returns it; IosDestroy tears it down.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.oh* IosConstruct(std.oh* p0);

    /// <summary>
    /// Returns the std.od attached to p0, which is the pointer type the Buffer calls take.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.od* IosBuffer(std.oh* p0);

    /// <summary>
    /// p1 is an int of state bits that can be combined with |; p2 is a one-byte bool.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void IosSetState(std.oh* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    /// <summary>
    /// Writes into p2 through p3 the bytes that return the state p1 to its initial shift state,
    /// with p4 receiving the end position; it belongs after the last CodecvtOut of a run.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int CodecvtUnshift(std.nq* p0, _Mbstatet* p1, sbyte* p2, sbyte* p3, sbyte** p4);

    /// <summary>
    /// Three-argument overload, taking two 16-bit positions after p0.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void WideBufferSetPointers(std.oa* p0, char* p1, char* p2);

    /// <summary>
    /// Builds into caller storage p0 and returns it; WideBufferDestroy tears it down.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.oa* WideBufferConstruct(std.oa* p0);

    /// <summary>
    /// Returns a pointer of p0's type so the call can be chained.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.of* OutputFlush(std.of* p0);

    /// <summary>
    /// Both the argument and the result are one-byte bools.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool InputPrefix(std.og* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

    /// <summary>
    /// Seven-argument overload: two triples follow p0, each made of two addresses of byte positions
    /// and one address of an int count. The other overload takes only p0.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void BufferInit(std.od* p0, sbyte** p1, sbyte** p2, int* p3, sbyte** p4, sbyte** p5, int* p6);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void BufferInit(std.od* p0);

    /// <summary>
    /// Takes three byte positions within one buffer after p0.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void BufferSetRead(std.od* p0, sbyte* p1, sbyte* p2, sbyte* p3);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.locale* BufferGetLocale(std.od* p0, std.locale* p1);

    /// <summary>
    /// Builds into caller storage p0 and returns it; BufferDestroy tears it down.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.od* BufferConstruct(std.od* p0);

    /// <summary>
    /// Wide counterpart of IosSetState: the state bits are an int and p2 is a one-byte bool.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void WideIosSetState(std.ob* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int BufferSync(std.od* p0);

    /// <summary>
    /// Returns an int so that an end marker of -1 stays distinct from every byte value from 0 to
    /// 255.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int BufferUnderflow(std.od* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern sbyte IosWiden(std.oh* p0, sbyte p1);

    /// <summary>
    /// Returns a ushort. On Windows the wide end-of-file marker is 0xFFFF, which is itself a valid
    /// ushort, so compare against that value rather than against a negative number.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ushort WideBufferPeek(std.oa* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ulong GetCodecvtCategory(std.locale.facet** p0, std.locale* p1);

    /// <summary>
    /// Writes a single narrow byte and returns a pointer of p0's type.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.of* OutputPut(std.of* p0, sbyte p1);

    /// <summary>
    /// Same ushort return and the same 0xFFFF end marker as WideBufferPeek.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ushort WideBufferNext(std.oa* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.oa* WideIosBuffer(std.ob* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static extern bool WideInputPrefix(std.nz* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

    /// <summary>
    /// Opens the 16-bit path p0 with two int settings and returns a CRT stream pointer, or null
    /// when the open fails; every non-null result needs exactly one fclose.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern _iobuf* OpenFileShared(char* p0, int p1, int p2);

    /// <summary>
    /// Returns 0 on success and EOF otherwise; either way, the stream pointer must not be used
    /// again.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int fclose(_iobuf* p0);

    /// <summary>
    /// Fills p1, p2 and p3 with the addresses of the stream's buffer base, current position and
    /// remaining count, so the caller can read them in place.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int _get_stream_buffer_pointers(_iobuf* p0, sbyte*** p1, sbyte*** p2, int** p3);

    /// <summary>
    /// Takes the stream's lock for the calling thread. Every call needs a matching _unlock_file on
    /// the same stream, or other threads using that stream will block.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void _lock_file(_iobuf* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void _unlock_file(_iobuf* p0);

    /// <summary>
    /// Counts whole items, not bytes: reading 10 items of 4 bytes with 38 bytes left returns 9, and
    /// the 2 extra bytes are not counted. Passing 1 as the item size makes the result a byte count.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ulong fread(void* p0, ulong p1, ulong p2, _iobuf* p3);

    /// <summary>
    /// Also counts whole items; a result below p2 means an error occurred.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ulong fwrite(void* p0, ulong p1, ulong p2, _iobuf* p3);

    /// <summary>
    /// Stores an opaque 64-bit position into p1, which should be passed back only to fsetpos on the
    /// same stream; returns 0 on success.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int fgetpos(_iobuf* p0, long* p1);

    /// <summary>
    /// The 64-bit offset lets positions beyond 2 GB work, and p2 is the origin (start, current or
    /// end). Returns 0 on success and clears the end-of-file indicator.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int _fseeki64(_iobuf* p0, long p1, int p2);

    /// <summary>
    /// Restores a position saved by fgetpos; returns 0 on success.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int fsetpos(_iobuf* p0, long* p1);

    /// <summary>
    /// Must come before any other operation on a freshly opened stream. A null p1 lets the runtime
    /// allocate a buffer of p3 bytes. Returns 0 on success.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int setvbuf(_iobuf* p0, sbyte* p1, int p2, ulong p3);

    /// <summary>
    /// Writes pending output; returns 0 on success and EOF on failure.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int fflush(_iobuf* p0);

    /// <summary>
    /// Shows the 16-bit text p0 with style flags p1 and help context p2. It returns the ID of the
    /// button pressed, or 0 when there is not enough memory to show the box.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int AfxMessageBox(char* p0, uint p1, uint p2);

    /// <summary>
    /// Copies the chosen full path into string storage p1; the path is meaningful only after
    /// DialogShowModal has returned the OK result.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointer* DialogGetPathName(CFileDialog* p0, ATL.ElementPointer* p1);

    /// <summary>
    /// Blocks until the dialog closes and returns a 64-bit long: IDOK when a file was chosen, and
    /// another value on cancel or error.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern long DialogShowModal(CFileDialog* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DialogDestroy(CFileDialog* p0);

    /// <summary>
    /// Follows the MFC file dialog constructor order. p1 is non-zero for open and zero for save, p2
    /// the default extension, p3 the initial file name, p4 the flags, p5 the filter, p6 the parent
    /// window, p7 the structure size with 0 for the default, and p8 the style switch. The filter
    /// pairs a label with a pattern using '|' and ends with "||", as in "Text (*.txt)|*.txt||".
    /// Build into p0, run DialogShowModal, read the path, then call DialogDestroy.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern CFileDialog* DialogConstruct(CFileDialog* p0, int p1, char* p2, char* p3, uint p4, char* p5, CWnd* p6, uint p7, int p8);

    /// <summary>
    /// Win32 order: code page, flags, 16-bit source, source length, byte destination, byte
    /// capacity, default char, and a used-default flag. As with MultiByteToWideChar, a length of -1
    /// includes the null and a zero capacity returns the bytes needed. For UTF-8, the last two
    /// arguments must be null.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    /// <summary>
    /// Pushes one character back so the next read returns it. Only one push-back is guaranteed, and
    /// pushing EOF fails. Returns the character, or EOF on failure.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int ungetc(int p0, _iobuf* p1);

    /// <summary>
    /// Returns the character written, or EOF on failure.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int fputc(int p0, _iobuf* p1);

    /// <summary>
    /// Returns an int so that EOF (-1) stays distinct from byte 255; narrow the value only after
    /// checking for EOF.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int fgetc(_iobuf* p0);

    /// <summary>
    /// p0 is a null-terminated narrow message.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void ThrowOutOfRange(sbyte* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal static extern void ThrowBadAlloc();

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std.locale._Locimp* LocaleInit();

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void LockitRelease(std._Lockit* p0);

    /// <summary>
    /// Builds a lock into p0 for the lock kind p1. Each acquire needs exactly one LockitRelease on
    /// the same p0.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern std._Lockit* LockitAcquire(std._Lockit* p0, int p1);

    /// <summary>
    /// Returns writable 16-bit storage. After writing, call StringReleaseBuffer with the new length
    /// before any other call on the string, since the stored length is updated only then.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern char* StringGetBuffer(ATL.ElementPointerRef* p0);

    /// <summary>
    /// Copies p2 bytes and handles overlapping ranges correctly, so shifting 3 bytes one place
    /// right within a 4-byte buffer works; returns p0.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* memmove(void* p0, void* p1, ulong p2);

    /// <summary>
    /// Byte-string source with an explicit manager in p2.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointer* StringConstruct(ATL.ElementPointer* p0, sbyte* p1, ATL.IAtlStringMgr* p2);

    /// <summary>
    /// Parses the leading number in 16-bit text and stops at the first character that cannot
    /// continue it: "12.5kg" gives 12.5. Text with no number gives 0.0, the same result as "0", so
    /// the return value alone cannot flag bad input.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern double _wtof(char* p0);

    /// <summary>
    /// Byte-string overload of StringAppend.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointer* StringAppend(ATL.ElementPointer* p0, sbyte* p1);

    /// <summary>
    /// Draws from the current position to (p1, p2) with the selected pen and makes that point
    /// current; the end point itself is not drawn. Returns non-zero on success.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int DcLineTo(CDC* p0, int p1, int p2);

    /// <summary>
    /// Moves the current position to (p2, p3) without drawing and returns the previous position
    /// through the CPoint storage p1. A move to 0,0 followed by DcLineTo to 10,0 draws pixels 0
    /// through 9.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern CPoint* DcMoveTo(CDC* p0, CPoint* p1, int p2, int p3);

    /// <summary>
    /// Win32 order gives the bounding box as left, top, right, bottom. The outline uses the current
    /// pen and the interior the current brush. The right and bottom edges are excluded, so 0, 0,
    /// 10, 10 fits a circle in a 10 by 10 box.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int Ellipse(HDC__* p0, int p1, int p2, int p3, int p4);

    /// <summary>
    /// Returns the previous mode, which can be passed back later to restore it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int DcSetBackgroundMode(CDC* p0, int p1);

    /// <summary>
    /// Colours are COLORREF values in 0x00BBGGRR order, so pure red is 0x000000FF. Returns the
    /// colour actually set, which may be the nearest available one, or uint.MaxValue (the unsigned
    /// form of -1) on failure.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern uint SetPixel(HDC__* p0, int p1, int p2, uint p3);

    /// <summary>
    /// Unlike Rectangle, p3 and p4 are a width and a height, not right and bottom edges. PatBlt at
    /// 10,10 with 20,20 covers 10 through 29, while Rectangle with 10,10,20,20 spans 10 through 19.
    /// p5 is a raster operation code, and the fill uses the selected brush.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int PatBlt(HDC__* p0, int p1, int p2, int p3, int p4, uint p5);

    /// <summary>
    /// Returns the brush selected before this call. Select that brush back when done, because a
    /// brush must not be deleted while it is still selected into a device context.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern CBrush* DcSelectObject(CDC* p0, CBrush* p1);

    /// <summary>
    /// Pen overload, chosen by the pointer type passed; it returns the previous pen under the same
    /// restore rule.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern CPen* DcSelectObject(CDC* p0, CPen* p1);

    /// <summary>
    /// Builds a solid brush of COLORREF colour p1 into p0.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern CBrush* BrushConstruct(CBrush* p0, uint p1);

    /// <summary>
    /// Takes CGdiObject*, so a CBrush* or CPen* needs an explicit cast, since C# has no implicit
    /// conversion between struct pointer types. Returns non-zero on success.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int GdiDeleteObject(CGdiObject* p0);

    /// <summary>
    /// Takes style p1, width p2 and COLORREF colour p3. A width of 0 draws lines one pixel wide
    /// regardless of the mapping mode.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern CPen* PenConstruct(CPen* p0, int p1, int p2, uint p3);

    /// <summary>
    /// Draws p2 points from p1 and closes the shape by joining the last point to the first, so a
    /// triangle passes 3 points, not 4. At least 2 points are required.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int Polygon(HDC__* p0, tagPOINT* p1, int p2);

    /// <summary>
    /// Converts in place and returns a pointer of p0's type.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.ElementPointer* StringMakeUpper(ATL.ElementPointer* p0);

    /// <summary>
    /// Removes every occurrence of the U2 char from p0 and returns how many were removed: removing
    /// '-' from "1-2-3" leaves "123" and returns 2.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int StringRemoveChar(ATL.ElementPointer* p0, [MarshalAs(UnmanagedType.U2)] char p1);

    /// <summary>
    /// Returns the zero-based index where the 16-bit text p1 first starts, or -1 if it is absent:
    /// "b" in "abcb" gives 1.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int StringFind(ATL.ElementPointer* p0, char* p1);

    /// <summary>
    /// The index must lie between 0 and the length minus 1. The U2 return is a single 16-bit unit,
    /// so a character outside the basic plane comes back as two separate units.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U2)]
    internal unsafe static extern char StringGetAt(ATL.ElementPointerRef* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void ArchiveReadString(CArchive* p0, ATL.ElementPointer* p1, long p2);

    /// <summary>
    /// Ends a StringGetBuffer edit. p1 is the new length in characters, and -1 measures up to the
    /// first null instead.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void StringReleaseBuffer(ATL.ElementPointerRef* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void FileClose(CFile* p0);

    /// <summary>
    /// Moves by the signed 64-bit offset p1 relative to origin p2 and returns the new position from
    /// the start as a ulong: seeking -4 from the end of a 100-byte file returns 96.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ulong FileSeek(CFile* p0, long p1, uint p2);

    /// <summary>
    /// Returns the number of bytes read, which is less than p2 near the end of the file and 0 at
    /// the end; looping until 0 reads everything.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern uint FileRead(CFile* p0, void* p1, uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void FileDestroy(CFile* p0);

    /// <summary>
    /// Builds a file object in p0 and opens the 16-bit path p1 with open flags p2. With MFC's
    /// opening constructor, a failure raises an exception instead of returning an error code.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern CFile* FileConstruct(CFile* p0, char* p1, uint p2);

    /// <summary>
    /// Runs when leaving an MFC guarded block that was set up with ExceptionLinkConstruct.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal static extern void AfxTryCleanup();

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern AFX_EXCEPTION_LINK* ExceptionLinkConstruct(AFX_EXCEPTION_LINK* p0);

    /// <summary>
    /// Like StringGetBuffer, but first makes room for at least p1 characters.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern char* StringGetBufferSized(ATL.ElementPointerRef* p0, int p1);

    /// <summary>
    /// Wraps the raw handle p0 in a CDC pointer for the Dc calls; the raw-handle calls such as
    /// Ellipse and Rectangle take the handle directly.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern CDC* DcFromHandle(HDC__* p0);

    /// <summary>
    /// The right and bottom edges (p3, p4) are excluded, so 10, 10, 20, 20 spans 10 columns. The
    /// outline uses the selected pen and the interior the selected brush.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int Rectangle(HDC__* p0, int p1, int p2, int p3, int p4);

    /// <summary>
    /// Returns a shared system object chosen by p0; stock objects do not need to be deleted.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* GetStockObject(int p0);

    /// <summary>
    /// Returns the previously selected object of the same kind. Keep it and select it back before
    /// deleting the object selected here.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* SelectObject(HDC__* p0, void* p1);

    /// <summary>
    /// Sets up the critical section at p0 with two uint settings and returns non-zero on success.
    /// Each section set up this way later goes to DeleteCriticalSection exactly once, and only when
    /// no thread owns it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int InitCriticalSection(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);

    /// <summary>
    /// Build here, then call ComModuleTerm, then ComModuleDestroy on the same storage; none of the
    /// three has a DllImport.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ATL.CAtlComModule* ComModuleConstruct(ATL.CAtlComModule* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void ComModuleTerm(ATL.CAtlComModule* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void ComModuleDestroy(ATL.CAtlComModule* p0);

    /// <summary>
    /// Returns the process default heap. It works with HeapAlloc and the other heap calls but must
    /// never be passed to HeapDestroy.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* GetProcessHeap();

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void free(void* p0);

    /// <summary>
    /// Fails while any window of the class still exists; p1 must be the module instance that
    /// registered the class.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int UnregisterClassW(char* p0, HINSTANCE__* p1);

    /// <summary>
    /// Frees the whole private heap and every block in it; pointers into that heap are invalid
    /// afterwards.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int HeapDestroy(void* p0);

    /// <summary>
    /// Takes the heap, flags and a byte count. Returns null on failure unless the flags ask for an
    /// exception instead.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* HeapAlloc(void* p0, uint p1, ulong p2);

    /// <summary>
    /// Takes the code, flags, argument count and arguments. p3 points to p2 pointer-sized ulong
    /// values, and p2 may not exceed the system limit of 15.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void RaiseException(uint p0, uint p1, uint p2, ulong* p3);

    /// <summary>
    /// On failure the old block at p2 stays valid and unchanged, so keep the old pointer until the
    /// result is known to be non-null.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* HeapReAlloc(void* p0, uint p1, void* p2, ulong p3);

    /// <summary>
    /// Returns the byte length of a BSTR, not its character count: a string made from 6 bytes
    /// reports 6, while its 16-bit length is 3. A null BSTR gives 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern uint SysStringByteLen(char* p0);

    /// <summary>
    /// Raises an MFC exception carrying the status code p0; it does not return normally.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal static extern void AfxThrowOleException(int p0);

    /// <summary>
    /// Allocates a BSTR of p1 bytes, copies p1 bytes from p0 when p0 is not null, and adds a
    /// terminator; returns null when memory runs out. The bytes are not converted, so narrow text
    /// appears as raw bytes inside the 16-bit string.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern char* SysAllocStringByteLen(sbyte* p0, uint p1);

    /// <summary>
    /// Returns the calling thread's last Win32 error code.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal static extern uint GetLastError();

    /// <summary>
    /// Clears the destination p0 before copying from p1, so p0 must already hold an initialized
    /// VARIANT. Returns 0 on success and a failure code otherwise.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

    /// <summary>
    /// Returns the block size in bytes, or ulong.MaxValue (the unsigned form of -1) on failure.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern ulong HeapSize(void* p0, uint p1, void* p2);

    /// <summary>
    /// Returns non-zero on success; the block must come from the heap passed as p0.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int HeapFree(void* p0, uint p1, void* p2);

    /// <summary>
    /// Returns an untyped value that identifies the running fiber.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void* _getFiberPtrId();

    /// <summary>
    /// Runs the runtime's termination work, such as exit handlers and stream flushing, and then
    /// returns instead of ending the process.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    /// <summary>
    /// The argument is in milliseconds; 0 gives up the rest of the time slice without a real delay.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    /// <summary>
    /// Ends the process at once, without running exit handlers or flushing streams.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    /// <summary>
    /// Sets the value that stack buffer checks compare against; it has to run before any function
    /// that performs such a check starts.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    /// <summary>
    /// Ends the program through the current terminate handler, which by default calls abort.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = ""), SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    /// <summary>
    /// Blocks for up to p0 milliseconds until _Init_thread_notify signals. The four _Init_thread
    /// calls coordinate one-time initialization across threads, with lock and unlock bracketing the
    /// check.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_wait(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_notify();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_unlock();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_lock();
}
