/*
 * Declares a callback that returns a string for a given naming context.
 */
namespace REX.Common.Parameters
{
	public delegate string DelegateGetExtensionName(REXExtensionNameContext nameContext);

}
