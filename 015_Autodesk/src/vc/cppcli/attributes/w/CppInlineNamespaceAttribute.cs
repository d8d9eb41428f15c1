/*
 * A repeatable assembly attribute whose constructor ignores the name it is given.
 */
using System;

namespace vc.cppcli.attributes.w
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	internal class CppInlineNamespaceAttribute : Attribute
	{
		public CppInlineNamespaceAttribute(string name)
		{
		}
	}
}
