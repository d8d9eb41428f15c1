using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Autodesk.REX.Framework
{
    /// <summary>
    /// Resolves assemblies the runtime cannot find: the requesting assembly itself, then a file of the
    /// requested name (.dll, then .exe) beside the requesting assembly or in one of AssembliesPaths.
    /// </summary>
    public static class REXAssemblies
    {
        public static List<string> AssembliesPaths = new List<string>();

        public static Assembly Resolve(object sender, ResolveEventArgs args, string versionName, Assembly executingAssembly)
        {
            if (args.Name == executingAssembly.GetName().FullName)
                return executingAssembly;
            string shortName = new AssemblyName(args.Name).Name;
            var folders = new List<string> { Path.GetDirectoryName(executingAssembly.Location) };
            folders.AddRange(AssembliesPaths);
            foreach (string folder in folders)
                foreach (string extension in new[] { ".dll", ".exe" })
                {
                    string file = Path.Combine(folder, shortName + extension);
                    if (File.Exists(file))
                        return Assembly.LoadFrom(file);
                }
            return null;
        }
    }
}
