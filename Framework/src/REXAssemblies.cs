using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Autodesk.REX.Framework
{
    /// <summary>
    /// Resolves assemblies the runtime cannot find: the requesting assembly itself, then a file of the
    /// requested name (.dll, then .exe, for this process's architecture where one ships) in the engine's
    /// shared folders (Shared, Shared.ASD, Shared.Robot, Shared.Revit), Assemblies and AssemblyCache, beside
    /// the requesting assembly, in AssembliesPaths, in the subfolders of Shared, and in the engine's folder;
    /// the first file that loads wins.
    /// </summary>
    public static class REXAssemblies
    {
        public static List<string> AssembliesPaths = new List<string>();

        public static Assembly Resolve(object sender, ResolveEventArgs args, string versionName, Assembly executingAssembly)
        {
            if (args.Name == executingAssembly.GetName().FullName)
                return executingAssembly;
            string shortName = new AssemblyName(args.Name).Name;
            foreach (string folder in Folders(new REXEnvironment(versionName), executingAssembly))
                foreach (string extension in new[] { ".dll", ".exe" })
                {
                    string file = REXEnvironment.LocateModuleX86X64(Path.Combine(folder, shortName + extension));
                    if (!File.Exists(file))
                        continue;
                    try
                    {
                        return Assembly.LoadFrom(file);
                    }
                    catch (Exception ex) when (ex is BadImageFormatException || ex is FileLoadException)
                    {
                        break;
                    }
                }
            return null;
        }

        private static List<string> Folders(REXEnvironment environment, Assembly executingAssembly)
        {
            string install = environment.GetPath(REXEnvironment.PathType.InstallPath);
            string shared = environment.GetModulePath(REXEnvironment.PathType.InstallPath, "Shared");
            List<string> folders = new List<string> { shared };
            foreach (string name in new[] { "Shared.ASD", "Shared.Robot", "Shared.Revit" })
                folders.Add(environment.GetModulePath(REXEnvironment.PathType.InstallPath, name));
            folders.Add(Path.Combine(install, "Assemblies"));
            folders.Add(Path.Combine(install, "AssemblyCache"));
            if (!string.IsNullOrEmpty(executingAssembly.Location))
                folders.Add(Path.GetDirectoryName(executingAssembly.Location));
            folders.AddRange(AssembliesPaths);
            if (Directory.Exists(shared))
                folders.AddRange(Directory.GetDirectories(shared));
            folders.Add(install);
            return folders;
        }
    }
}
