/*
 * Native-layout types: a 16-byte exception_ptr whose copy skips a null target and whose destroy
 * calls a Module1 helper, and an empty type whose copy does nothing.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NativeLayouts
{
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass]
	internal struct exception_ptr
	{
		private long data;

		[SpecialName]
		public unsafe static void CopyExceptionPtr(exception_ptr* target, exception_ptr* source)
		{
			if (target != null)
			{
				Module1.__ExceptionPtrCopy((void*)target, (void*)source);
			}
		}

		[SpecialName]
		public unsafe static void DestroyExceptionPtr(exception_ptr* target)
		{
			Module1.__ExceptionPtrDestroy((void*)target);
		}
	}

	[NativeCppClass]
	internal struct EmptyCopyable
	{
		[SpecialName]
		public unsafe static void CopyEmptyCopyable(EmptyCopyable* target, EmptyCopyable* source)
		{
		}
	}
}
