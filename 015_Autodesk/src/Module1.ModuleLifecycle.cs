/*
 * Module1 holds pointer-level adapter helpers and the load and unload bookkeeping for a module
 * that mixes native and managed code. The forward, identity, cast, copy, assign and destroy
 * helpers reinterpret pointers and pass them on to other Module1 members. LoadNativeModule
 * increments the shared count khr and calls pji. The failure and unload paths decrement khr, run
 * the app exit callback, and call pjl when the count reaches zero. A GC handle stored behind a dyg
 * pointer carries the current error message, which the load failure path reads back and throws.
 * _initatexit_m and _initatexit_app_domain allocate their exit-callback tables only when
 * AcquireStoredLock reports that the counted shared object exists.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using ModuleRuntime;
using NativeLayouts;

internal partial class Module1
{
	/// <summary>
	/// Reads the first 8 bytes of state as a long and passes it to pgm, together with state
	/// reinterpreted and the value pointer; the copy tag and the last argument are ignored. The
	/// four forwarders below follow this pattern with pgo, pgq, pgs and pgt.
	/// </summary>
	internal static unsafe Block88Bytes98* ForwardPickPlusIndexState(Block16Bytes20* state, PickPlusIndex* _Val, Block16Bytes20._Copy_tag copyTag, ck unused)
	{
		long first = *(long*)state;
		return pgm((bym*)state, first, _Val);
	}

	internal static unsafe Block32Bytes102* ForwardIntState(Block16Bytes24* state, int* _Val, Block16Bytes24._Copy_tag copyTag, ck unused)
	{
		long first = *(long*)state;
		return pgo((byr*)state, first, _Val);
	}

	internal static unsafe Block48Bytes91* ForwardElementIdPlusIndexState(Block16Bytes13* state, ElementIdPlusIndex* _Val, Block16Bytes13._Copy_tag copyTag, ck unused)
	{
		long first = *(long*)state;
		return pgq((byt*)state, first, _Val);
	}

	internal static unsafe Block48Bytes95* ForwardIndexPlusElementIdState(Block16Bytes17* state, IndexPlusElementId* _Val, Block16Bytes17._Copy_tag copyTag, ck unused)
	{
		long first = *(long*)state;
		return pgs((byv*)state, first, _Val);
	}

	internal static unsafe Block40Bytes90* ForwardElementIdState(Block16Bytes12* state, ElementId* _Val, Block16Bytes12._Copy_tag copyTag, ck unused)
	{
		long first = *(long*)state;
		return pgt((bzx*)state, first, _Val);
	}

	/// <summary>
	/// Identity helpers return their argument unchanged and change only its static pointer type.
	/// </summary>
	internal static unsafe Block32Bytes102** AddressOfStatePointer(Block32Bytes102** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Stores the pointer held at _New_val into _Val and returns the previous value. Example: if
	/// *_Val held A and *_New_val held B, *_Val becomes B and A is returned.
	/// </summary>
	internal static unsafe Block48Bytes108* ExchangePointerValue(Block48Bytes108** _Val, Block48Bytes108** _New_val)
	{
		long old = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (Block48Bytes108*)old;
	}

	internal static unsafe dme* IdentityDme(dme* _Arg)
	{
		return _Arg;
	}

	internal static unsafe dmg* IdentityDmg(dmg* _Arg)
	{
		return _Arg;
	}

	internal static unsafe dmj* IdentityDmj(dmj* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies the 8-byte pointer value at source into _Obj; the object it points to is not touched.
	/// </summary>
	internal static unsafe void CopyPointerDgl(Block40Bytes101** _Obj, Block40Bytes101** source)
	{
		*(long*)_Obj = *(long*)source;
	}

	internal static unsafe void CopyPointerDgm(Block32Bytes100** _Obj, Block32Bytes100** source)
	{
		*(long*)_Obj = *(long*)source;
	}

	internal static unsafe void CopyPointerDdi(Block48Bytes93** _Obj, Block48Bytes93** source)
	{
		*(long*)_Obj = *(long*)source;
	}

	internal static unsafe Block56Bytes129* ExchangeVoidPointer(Block56Bytes129** _Val, void** _New_val)
	{
		long old = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (Block56Bytes129*)old;
	}

	/// <summary>
	/// Runs the element's cleanup, then frees its storage only when bit 0 of flags is set, and
	/// returns the pointer either way. Example: flags 1 calls pmk and then deletes 24 bytes; flags
	/// 0 only calls pmk.
	/// </summary>
	internal unsafe static void* DestroyDmqBlock(dmq* block, uint flags)
	{
		pmk((IFCAnyHandle*)block);
		if ((flags & 1u) != 0u)
		{
			@delete((void*)block, 24uL);
		}
		return block;
	}

	internal unsafe static void* DestroyAStringBlock(cuj* block, uint flags)
	{
		qey((AString*)block);
		if ((flags & 1u) != 0u)
		{
			@delete((void*)block, 16uL);
		}
		return block;
	}

	internal unsafe static void* DestroyGuidKeyBlock(cuq* block, uint flags)
	{
		pow((IFCGuidKey*)block);
		if ((flags & 1u) != 0u)
		{
			@delete((void*)block, 16uL);
		}
		return block;
	}

	/// <summary>
	/// These contents-only variants run the same cleanup as the destroy helpers above but never
	/// free the storage.
	/// </summary>
	internal unsafe static void DestroyDmqContents(dmq* block)
	{
		pmk((IFCAnyHandle*)block);
	}

	internal unsafe static void DestroyAStringContents(cuj* block)
	{
		qey((AString*)block);
	}

	internal unsafe static void DestroyGuidKeyContents(cuq* block)
	{
		pow((IFCGuidKey*)block);
	}

	/// <summary>
	/// Cast helpers reinterpret one pointer type as another without any conversion of the data.
	/// </summary>
	internal static unsafe cze* CastToCze(cvn* value)
	{
		return (cze*)value;
	}

	internal static unsafe dmj* CastToDmjFromCvn(cvn* value)
	{
		return (dmj*)value;
	}

	internal static unsafe dbg* IdentityDbg(dbg* value)
	{
		return value;
	}

	internal static unsafe dbi* IdentityDbi(dbi* value)
	{
		return value;
	}

	internal static unsafe byr* IdentityByr(byr* value)
	{
		return value;
	}

	internal static unsafe dcf* IdentityDcf(dcf* value)
	{
		return value;
	}

	internal static unsafe dmj* CastToDmjFromDok(dok* value)
	{
		return (dmj*)value;
	}

	internal static unsafe IFCAnyHandle* CastToIfcAnyHandle(dmq* _Val)
	{
		return (IFCAnyHandle*)_Val;
	}

	internal static unsafe Block56Bytes129** IdentityDheArg(Block56Bytes129** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void CopyPointerDhe(Block56Bytes129** _Obj, Block56Bytes129** source)
	{
		*(long*)_Obj = *(long*)source;
	}

	internal static unsafe Block56Bytes129** IdentityDheRef(Block56Bytes129** _Arg)
	{
		return _Arg;
	}

	internal static unsafe dgd* IdentityDgd(dgd* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// These variants do the same as the forwarders above but take no tag or trailing arguments.
	/// </summary>
	internal static unsafe Block88Bytes96* ForwardIndexPlusPickState(Block16Bytes18* state, IndexPlusPick* value)
	{
		long first = *(long*)state;
		return pgk((byk*)state, first, value);
	}

	internal static unsafe Block88Bytes98* ForwardPickPlusIndexStateAlt(Block16Bytes20* state, PickPlusIndex* value)
	{
		long first = *(long*)state;
		return pgm((bym*)state, first, value);
	}

	internal static unsafe Block32Bytes102* ForwardIntStateAlt(Block16Bytes24* state, int* value)
	{
		long first = *(long*)state;
		return pgo((byr*)state, first, value);
	}

	internal static unsafe Block48Bytes91* ForwardElementIdPlusIndexStateAlt(Block16Bytes13* state, ElementIdPlusIndex* value)
	{
		long first = *(long*)state;
		return pgq((byt*)state, first, value);
	}

	internal static unsafe Block48Bytes95* ForwardIndexPlusElementIdStateAlt(Block16Bytes17* state, IndexPlusElementId* value)
	{
		long first = *(long*)state;
		return pgs((byv*)state, first, value);
	}

	internal static unsafe Block40Bytes90* ForwardElementIdStateAlt(Block16Bytes12* state, ElementId* value)
	{
		long first = *(long*)state;
		return pgt((bzx*)state, first, value);
	}

	internal static unsafe Block40Bytes101** IdentityDglArg(Block40Bytes101** _Arg)
	{
		return _Arg;
	}

	internal static unsafe Block32Bytes100** IdentityDgmArg(Block32Bytes100** _Arg)
	{
		return _Arg;
	}

	internal static unsafe Block48Bytes93** IdentityDdiArg(Block48Bytes93** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void CopyPointerDheAlt(Block56Bytes129** _Obj, Block56Bytes129** source)
	{
		*(long*)_Obj = *(long*)source;
	}

	internal static unsafe cze* IdentityCze(cze* _Val)
	{
		return _Val;
	}

	internal static unsafe czf* IdentityCzf(czf* value)
	{
		return value;
	}

	internal static unsafe Block56Bytes129** IdentityDheValue(Block56Bytes129** _Val)
	{
		return _Val;
	}

	internal static unsafe void* PointerToVoid(Block56Bytes129** _It)
	{
		return _It;
	}

	internal static unsafe IndexPlusPick* IdentityIndexPlusPick(IndexPlusPick* _Arg)
	{
		return _Arg;
	}

	internal static unsafe PickPlusIndex* IdentityPickPlusIndex(PickPlusIndex* _Arg)
	{
		return _Arg;
	}

	internal static unsafe int* IdentityInt(int* _Arg)
	{
		return _Arg;
	}

	internal static unsafe ElementIdPlusIndex* IdentityElementIdPlusIndex(ElementIdPlusIndex* _Arg)
	{
		return _Arg;
	}

	internal static unsafe IndexPlusElementId* IdentityIndexPlusElementId(IndexPlusElementId* _Arg)
	{
		return _Arg;
	}

	internal static unsafe Block56Bytes129** IdentityDheIter(Block56Bytes129** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Assign helpers ignore the allocator argument and copy source into the target slot through
	/// the element type's copy routine, or with a plain int copy.
	/// </summary>
	internal static unsafe void AssignIndexPlusPickAt(byk* _Al, IndexPlusPick* _Ptr, IndexPlusPick* source)
	{
		pnz(_Ptr, source);
	}

	internal static unsafe void AssignPickPlusIndexAt(bym* _Al, PickPlusIndex* _Ptr, PickPlusIndex* source)
	{
		pnw(_Ptr, source);
	}

	internal static unsafe void AssignIntAt(byr* _Al, int* _Ptr, int* source)
	{
		*_Ptr = *source;
	}

	internal static unsafe void AssignElementIdPlusIndexAt(byt* _Al, ElementIdPlusIndex* _Ptr, ElementIdPlusIndex* source)
	{
		pni(_Ptr, source);
	}

	internal static unsafe void AssignIndexPlusElementIdAt(byv* _Al, IndexPlusElementId* _Ptr, IndexPlusElementId* source)
	{
		pnh(_Ptr, source);
	}

	internal static unsafe IFCAnyHandle* IdentityIfcAnyHandle(IFCAnyHandle* _Arg)
	{
		return _Arg;
	}

	internal static unsafe ElementId* IdentityElementId(ElementId* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void AssignIndexPlusPickFrom(byk* allocator, IndexPlusPick* target, IndexPlusPick* source)
	{
		pnz(target, source);
	}

	internal static unsafe void AssignPickPlusIndexFrom(bym* allocator, PickPlusIndex* target, PickPlusIndex* source)
	{
		pnw(target, source);
	}

	internal static unsafe void AssignIntFrom(byr* allocator, int* target, int* source)
	{
		*target = *source;
	}

	internal static unsafe void AssignElementIdPlusIndexFrom(byt* allocator, ElementIdPlusIndex* target, ElementIdPlusIndex* source)
	{
		pni(target, source);
	}

	internal static unsafe void AssignIndexPlusElementIdFrom(byv* allocator, IndexPlusElementId* target, IndexPlusElementId* source)
	{
		pnh(target, source);
	}

	/// <summary>
	/// The byte count is count times the element size and is passed to pii as both the destination
	/// capacity and the source length. Example: count 3 gives 12 bytes.
	/// </summary>
	internal static unsafe void CopyFourByteElements(void* toObj, void* fromObj, ulong count)
	{
		ulong byteCount = count * 4;
		pii(toObj, byteCount, fromObj, byteCount);
	}

	internal static unsafe void CopyElements(void* toObj, void* fromObj, ulong count)
	{
		// Here count is already a byte count and is passed on unscaled.
		pii(toObj, count, fromObj, count);
	}

	internal unsafe static ARuntimeClass* GetBaseClass(ARuntimeClass* pClass)
	{
		return ppr(pClass);
	}

	internal static unsafe void CopyTwentyFourByteElements(void* toObj, void* fromObj, ulong count)
	{
		ulong byteCount = count * 24;
		pii(toObj, byteCount, fromObj, byteCount);
	}

	/// <summary>
	/// Release hooks that do nothing for these element types.
	/// </summary>
	internal static unsafe void NoOpReleaseA(ulong count, void* pointer)
	{
	}

	internal static unsafe void NoOpReleaseB(ulong count, void* pointer)
	{
	}

	internal static unsafe void CopyEightByteElements(void* toObj, void* fromObj, ulong count)
	{
		ulong byteCount = count * 8;
		pii(toObj, byteCount, fromObj, byteCount);
	}

	internal static unsafe void NoOpReleaseC(ulong count, void* pointer)
	{
	}

	internal static unsafe void CopyEightByteElementsAlt(void* toObj, void* fromObj, ulong count)
	{
		ulong byteCount = count * 8;
		pii(toObj, byteCount, fromObj, byteCount);
	}

	internal static unsafe void NoOpReleaseD(ulong count, void* pointer)
	{
	}

	internal static unsafe void NoOpReleaseE(ulong count, void* pointer)
	{
	}

	/// <summary>
	/// Bit 0 of flags decides whether the 8-byte AString storage is freed after qey has run on it.
	/// </summary>
	internal unsafe static void* DestroyAStringWithSize(AString* text, uint flags)
	{
		qey(text);
		if ((flags & 1u) != 0u)
		{
			@delete((void*)text, 8uL);
		}
		return text;
	}

	/// <summary>
	/// Frees the AString that the owner points to, if there is one, and zeroes the owner so a
	/// second call finds null and does nothing.
	/// </summary>
	internal unsafe static void DestroyOwnedString(OwnedStringPointer* owner)
	{
		AString* text = (AString*)(*(long*)owner);
		if (text != null)
		{
			qey(text);
			@delete((void*)text, 8uL);
		}
		*(long*)owner = 0L;
	}

	internal static unsafe void NoOpIteratorRelease(_Iterator_base0* iterator, void* pointer)
	{
	}

	/// <summary>
	/// In the placement forms, delete does nothing and allocation returns the given address, so
	/// construction happens in memory the caller already holds.
	/// </summary>
	internal static unsafe void @delete(void* pointer, void* place, u.__clr_placement_new_t tag)
	{
	}

	internal static unsafe void* AllocateAt(ulong size, void* _Where, u.__clr_placement_new_t tag)
	{
		return _Where;
	}

	/// <summary>
	/// Thrown when cleanup after a load failure itself throws; it carries both the original
	/// exception and the nested one.
	/// </summary>
	internal static void ReportNestedLoadException(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		// Returns false while __scrt_native_dllmain_reason is 0 or 1, and true for any other
		// value.
		switch (__scrt_native_dllmain_reason)
		{
		case 0u:
		case 1u:
			return false;
		default:
			return true;
		}
	}

	[SecuritySafeCritical]
	internal unsafe static int KeepAliveCookie(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeStartupPending()
	{
		int pending;
		// Startup counts as pending when piq holds and khq is clear, or when pir holds, khw is
		// clear and native startup is still uninitialized.
		if ((piq() && !khq) || (pir() && !khw && __scrt_current_native_startup_state == __scrt_native_startup_state._uninitialized))
		{
			pending = 1;
		}
		else
		{
			pending = 0;
		}
		return (byte)pending != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeStartupComplete()
	{
		return kho;
	}

	/// <summary>
	/// These reset helpers each put one counter, flag or progress field back to its initial value.
	/// </summary>
	internal static void ResetStartupCounter()
	{
		khs = 0;
	}

	internal static void ResetUnloadCounter()
	{
		khj = 0;
	}

	internal static void ClearUnloadFlag()
	{
		khu = false;
	}

	internal static void ResetProgressA()
	{
		khv = Progress.Created;
	}

	internal static void ResetProgressB()
	{
		khl = Progress.Created;
	}

	internal static void ResetProgressC()
	{
		khx = Progress.Created;
	}

	internal static void ResetProgressD()
	{
		khn = Progress.Created;
	}

	[SecuritySafeCritical]
	internal unsafe static void OnDefaultAppDomainLoadFailed(LanguageSupport* support)
	{
		// Stores the stage-specific message before calling piu, so a failure from that point
		// reports this stage.
		SetNativeErrorMessage((dyg*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		piu();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void OnUnloadRegistrationFailed(LanguageSupport* support)
	{
		SetNativeErrorMessage((dyg*)support, "The C++ module failed to load during registration for the unload events.\n");
		// After storing the message, registers OnModuleUnloading so that the unload-time decrement
		// still runs.
		RegisterModuleUninitializer(new EventHandler(OnModuleUnloading));
	}

	[SecurityCritical]
	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	[SecurityCritical]
	internal unsafe static int RunExitCallbacks(void* cookie)
	{
		// Clears khq after the exit callbacks. Only when kht is set does it also call _cexit and
		// return native startup to uninitialized, and it clears kht so this part runs once. khw is
		// cleared last.
		_exit_callback();
		khq = false;
		if (kht)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state._uninitialized;
			kht = false;
		}
		khw = false;
		return 0;
	}

	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void OnModuleUnloading(object sender, EventArgs e)
	{
		// khs must be nonzero, and the exchange on khj lets only the first call through, so this
		// path decrements khr at most once. The app exit callback always runs in that call, and
		// pjl runs only for the decrement that reaches zero. Example: khr 2 becomes 1 and pjl is
		// not called; khr 1 becomes 0 and pjl is called.
		if (khs != 0 && Interlocked.Exchange(ref khj, 1) == 0)
		{
			int isLast = ((Interlocked.Decrement(ref khr) == 0) ? 1 : 0);
			RunAppExitCallback();
			if ((byte)isLast != 0)
			{
				pjl();
			}
		}
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void ReleaseOnLoadFailure(LanguageSupport* support, Exception innerException)
	{
		// Uses the same decrement-and-callback sequence as unloading; any exception it raises is
		// thrown again wrapped together with the load exception.
		try
		{
			bool isLast = (Interlocked.Decrement(ref khr) == 0) ? true : false;
			RunAppExitCallback();
			if (isLast)
			{
				pjl();
			}
		}
		catch (Exception nestedException)
		{
			ReportNestedLoadException(innerException, nestedException);
		}
		catch
		{
			ReportNestedLoadException(innerException, null);
		}
	}

	[SecurityCritical]
	internal unsafe static LanguageSupport* AttachNativeHandle(LanguageSupport* support)
	{
		AllocateNativeHandle((dyg*)support);
		return support;
	}

	[SecurityCritical]
	internal unsafe static void DetachNativeHandle(LanguageSupport* support)
	{
		FreeNativeHandle((dyg*)support);
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void LoadNativeModule(LanguageSupport* support)
	{
		// Records whether the increment happened, so the catch blocks undo only a count that was
		// actually taken.
		bool counted = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetNativeErrorMessage((dyg*)support, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			// Putting the increment in the finally of an empty try runs it inside a constrained
			// region, so it cannot be separated from setting counted.
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref khr);
				counted = true;
			}
			pji(support);
		}
		catch (Exception innerException)
		{
			if (counted)
			{
				ReleaseOnLoadFailure(support, innerException);
			}
			// The thrown message is whatever the handle holds at the moment of failure, which is
			// not necessarily the text set above.
			ThrowModuleLoadException(GetNativeErrorMessage((dyg*)support), innerException);
		}
		catch
		{
			if (counted)
			{
				ReleaseOnLoadFailure(support, null);
			}
			ThrowModuleLoadException(GetNativeErrorMessage((dyg*)support), null);
		}
	}

	[SecuritySafeCritical]
	internal unsafe static string GetNativeErrorMessage(dyg* handle)
	{
		// The first 8 bytes at handle hold a GCHandle stored as an integer, and its Target is the
		// message string.
		IntPtr intPtr = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (string)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static dyg* SetNativeErrorMessage(dyg* handle, string message)
	{
		IntPtr intPtr = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = message;
		return handle;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeNativeHandle(dyg* handle)
	{
		IntPtr intPtr = new IntPtr(*(long*)handle);
		GCHandle gCHandle = (GCHandle)intPtr;
		// After freeing the handle, the slot is zeroed.
		gCHandle.Free();
		*(long*)handle = 0L;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static dyg* AllocateNativeHandle(dyg* handle)
	{
		// Allocates a normal GC handle with no target and stores it in the slot;
		// SetNativeErrorMessage and GetNativeErrorMessage both read this slot.
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(long*)handle = (long)intPtr.ToPointer();
		return handle;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ValueType GetStoredValue()
	{
		// Returns the GCHandle built from kjv, boxed, or null when kjv is null.
		if (kjv != null)
		{
			IntPtr intPtr = new IntPtr(kjv);
			return GCHandle.FromIntPtr(intPtr);
		}
		return null;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void SetStoredValue(object value)
	{
		// Clears kjv before passing value on to pjx.
		kjv = null;
		pjx(value);
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasStoredValue()
	{
		int found;
		if (pjy() != null)
		{
			found = 1;
		}
		else
		{
			found = 0;
		}
		return (byte)found != 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void IncrementLockCount()
	{
		// The first call creates the object and sets kjw to 0 before the increment, so after one
		// call kjw is 1.
		if (!HasStoredValue())
		{
			SetStoredValue(new object());
			kjw = 0;
		}
		kjw = kjw + 1;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void DecrementLockCount()
	{
		// When the count drops back to 0, pjz is called.
		kjw = kjw + -1;
		if (kjw == 0)
		{
			pjz();
		}
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void EnterStoredLock()
	{
		// Enter and Exit use the object returned by pjy as the monitor; the Try variants do this
		// only when the object exists and report whether they did.
		Monitor.Enter(pjy());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitStoredLock()
	{
		Monitor.Exit(pjy());
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterStoredLock()
	{
		bool result = false;
		if (HasStoredValue())
		{
			EnterStoredLock();
			result = true;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitStoredLock()
	{
		bool result = false;
		if (HasStoredValue())
		{
			ExitStoredLock();
			result = true;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AcquireStoredLock()
	{
		// Returns whether the object exists after the count has been raised.
		IncrementLockCount();
		return HasStoredValue();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ReleaseStoredLock()
	{
		DecrementLockCount();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		if (AcquireStoredLock() == flag)
		{
			// Allocates 256 bytes and stores its encoded address in both kjt and kjx, so start
			// equals end for an empty list. kju is set to 32 entries, which matches 256 bytes at 8
			// bytes per function pointer. The method returns 1 only when this branch runs.
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			kjt = (delegate*<void>*)EncodePointer((void*)intPtr);
			kjx = kjt;
			kju = 32uL;
			result = 1;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		bool flag = true;
		// Performs the same setup for the app-domain list, but returns 1 even when the table was
		// not allocated.
		if (AcquireStoredLock() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer((void*)intPtr);
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32uL;
		}
		return 1;
	}

	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
	{
		// Widens count to ulong and calls the other overload.
		__ehvec_dtor(ptr, size, (ulong)count, destructor);
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		// Treats the function pointer value as a 32-bit method token, resolves it in this module
		// and returns the resulting native function pointer.
		IntPtr functionPointer = GetThisModuleHandle().ResolveMethodHandle(new IntPtr((void*)methodToken).ToInt32()).GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
