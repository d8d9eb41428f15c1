/*
 * Same marker attribute as the g namespace's, but a separate type because the namespaces differ.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace vc.cppcli.attributes.o
{
    /// <summary>
    /// The constructor ignores r, so the argument is kept only in the assembly's attribute
    /// metadata.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true )]
    internal class CppInlineNamespaceAttribute : Attribute
    { public CppInlineNamespaceAttribute(string r) {} }
}
