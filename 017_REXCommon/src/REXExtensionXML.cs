using Autodesk.REX;
using Autodesk.REX.Framework;

namespace REX.Common
{
	public class REXExtensionXML : REXXMLHelper
	{
	}
}
