/*
 * Exposes the shared XML helper under a REX.Common class name, adding no members.
 */
using Autodesk.REX;
using Autodesk.REX.Framework;
using REXXMLHelper = REX.Common.XML.REXXML;

namespace REX.Common
{
	public class REXExtensionXML : REXXMLHelper
	{
	}
}
