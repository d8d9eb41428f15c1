using System;
using System.IO;
using System.Reflection;

namespace Autodesk.REX.Framework.Application
{
    /// <summary>
    /// Creates an extension's application class from its assembly.
    /// </summary>
    public static class REXApplicationCaller
    {
        /// <summary>
        /// The class created from the assembly file, or null when the file, the class or its default
        /// constructor is missing.
        /// </summary>
        public static object CreateAssemblyClass(string AssemblyPath, string TypeName)
        {
            if (!File.Exists(AssemblyPath))
                return null;
            try
            {
                Assembly assembly = Assembly.LoadFrom(AssemblyPath);
                Type type = assembly.GetType(TypeName, false);
                if (type == null || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
                    return null;
                return Activator.CreateInstance(type);
            }
            catch (Exception ex) when (ex is BadImageFormatException || ex is FileLoadException || ex is TargetInvocationException)
            {
                return null;
            }
        }

        /// <summary>
        /// The created class as an extension; null when it is none.
        /// </summary>
        public static IREXApplication LoadExtension(string AssemblyPath, string TypeName)
        {
            return CreateAssemblyClass(AssemblyPath, TypeName) as IREXApplication;
        }
    }
}
