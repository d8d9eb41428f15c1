/*
 * Defines an assembly-level marker attribute that keeps no state once constructed.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace vc.cppcli.attributes.g
{
    /// <summary>
    /// It can be applied repeatedly to one assembly, and each use records its own string.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true )]
    internal class CppInlineNamespaceAttribute : Attribute
    { public CppInlineNamespaceAttribute( string r ){}}
}
