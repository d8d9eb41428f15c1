/*
 * Holds one owning AString pointer. Moving it transfers the pointer and zeroes the source, so only
 * one holder frees the string. Destroying it frees a non-null string and then zeroes the slot.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct OwnedStringPointer
{
	private long pointer;

	[SpecialName]
	public unsafe static void MoveOwnedStringPointer(OwnedStringPointer* target, OwnedStringPointer* source)
	{
		// A null target leaves the source still owning the string.
		if (target != null)
		{
			AString* text = (AString*)(*(long*)source);
			*(long*)source = 0L;
			*(long*)target = (long)text;
		}
	}

	[SpecialName]
	public unsafe static void DestroyOwnedStringPointer(OwnedStringPointer* owner)
	{
		AString* text = (AString*)(*(long*)owner);
		if (text != null)
		{
			Module1.qey(text);
			Module1.@delete((void*)text, 8uL);
		}
		*(long*)owner = 0L;
	}
}
