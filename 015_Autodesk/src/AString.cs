/*
 * An 8-byte native-layout value whose only operation passes its own address to Module1.qey.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct AString
{
	private long data;

	[SpecialName]
	public unsafe static void ResetNativeString(AString* text)
	{
		Module1.qey(text);
	}
}
