using System;

namespace vc.cppcli.attributes.c;

/// <summary>
/// A C++ inline namespace. This class has no corresponding
/// C# class. When this attribute is applied, the interop generator will generate
/// C# classes using the provided namespace, even if the C++ class referenced by
/// the managed C++ class is in the global namespace.
///
/// For example, taking the attribute: `[CppInlineNamespace("SomeNamespace")]`
/// - A C++ class `XYZ` in the global namespace will generate a C# class `SomeNamespace.XYZ`
/// - A C++ class `NamespaceA::XYZ` will generate a C# class `SomeNamespace.NamespaceA.XYZ`
/// - A C++ class `N1::N2::N3::XYZ` will generate a C# class `SomeNamespace.N1.N2.N3.XYZ`
//
/// This attribute is intended to be used at the assembly level.
/// For example, put this at the top of one of the assembly's source files:
///
/// ```cs
/// [assembly: CppInlineNamespace("SomeNamespace")]
/// ```
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
class CppInlineNamespaceAttribute(string inlineNamespace) : Attribute
{
}
