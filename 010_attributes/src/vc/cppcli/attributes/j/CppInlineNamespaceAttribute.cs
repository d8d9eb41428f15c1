/*
 * Declares two identical assembly attributes in sibling namespaces; each may be repeated on one
 * assembly and discards its name argument.
 */
using System;

namespace vc.cppcli.attributes.j
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    class CppInlineNamespaceAttribute : Attribute
    {
        /// <summary>
        /// The name is not stored, so it can only be read back from the attribute's metadata.
        /// </summary>
        public CppInlineNamespaceAttribute(string name) { }
    }
}

namespace vc.cppcli.attributes.e
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string name) { }
    }
}
