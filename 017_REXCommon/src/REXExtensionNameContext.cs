/*
 * Lists the naming contexts that a DelegateGetExtensionName callback receives as its argument.
 */
namespace REX.Common
{
	public enum REXExtensionNameContext
	{
		Name,
		DataSerialization,
		Icon,
		Level,
		About,
		Help,
		FileName,
		Description,
		UniqueId
	}


}
