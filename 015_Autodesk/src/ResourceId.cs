/*
 * A 16-byte native-layout value whose reset passes its own address to Module1.qeq.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct ResourceId
{
	private long data;

	[SpecialName]
	public unsafe static void ResetResourceId(ResourceId* resourceId)
	{
		Module1.qeq(resourceId);
	}
}
