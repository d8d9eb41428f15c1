/*
 * Resolves assemblies the runtime cannot find by searching the product's install folders.
 * Initialize hooks AppDomain.AssemblyResolve, and that handler forwards to REXAssemblies.Resolve
 * with a fixed version name. REXAssemblyResolve builds an ordered folder list from REXEnvironment,
 * tries the short name with ".dll" and then ".exe" in each folder, and loads the first file that
 * exists. When nothing is found, it logs an error and returns null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Autodesk.REX.Framework;

namespace REX.Common
{
    /// <summary>
    /// Class for discovery and resolving of assemblies.
    /// </summary>
    public class REXSharedAssemblies
    {
        /// <summary>
        /// Extra folders searched after the built-in ones and before the subfolders of Shared;
        /// entries must be added before resolution happens. The engine's resolver (REXAssemblies) searches the same list.
        /// </summary>
        public static List<string> AdditionalDllPaths = REXAssemblies.AssembliesPaths;
        
        public static void Initialize()
        {
            // Each call adds the handler again, so calling it twice makes every failed load run
            // the handler twice.
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolve;
        }

        /// <summary>
        /// Helper for "AssemblyResolve" customized per resolver type.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <param name="VersionName"></param>
        /// <param name="ExecutingAssembly"></param>
        /// <returns></returns>
        public static Assembly REXAssemblyResolve(object sender, ResolveEventArgs args, string VersionName, Assembly ExecutingAssembly)
        {
            REXEnvironment Env = new REXEnvironment(VersionName);
            string InstallPath = Env.GetPath(REXEnvironment.PathType.InstallPath);
            string assemblyname;

            // When the install path does not exist, nothing is searched and the error is logged at
            // once.
            if (Directory.Exists(InstallPath))
            {
                    // A request for the executing assembly's exact full name returns the
                    // already-loaded instance instead of loading it again from disk.
                    if (args.Name == ExecutingAssembly.GetName().FullName)
                    {
                        return ExecutingAssembly;
                    }

                    string TmpFile = "";
                    List<string> DllPaths = new List<string>();
                    string[] Extensions = { ".dll", ".exe" };

                    // Order matters, because the first folder holding a matching file wins.
                    DllPaths.Add(Env.GetModulePath(REXEnvironment.PathType.InstallPath, "Shared"));
                    DllPaths.Add(Env.GetModulePath(REXEnvironment.PathType.InstallPath, "Shared.ASD"));
                    DllPaths.Add(Env.GetModulePath(REXEnvironment.PathType.InstallPath, "Shared.Robot"));
                    DllPaths.Add(Env.GetModulePath(REXEnvironment.PathType.InstallPath, "Shared.Revit"));
                    DllPaths.Add(Path.Combine(InstallPath, "Assemblies"));
                    DllPaths.Add(Path.Combine(InstallPath, "AssemblyCache"));
                    DllPaths.Add(Path.GetDirectoryName(ExecutingAssembly.Location));

                    DllPaths.AddRange(AdditionalDllPaths); //O χρηστής μπορεί με static προσθήκη στη λίστα να συμπληρώνει τα Substitute..!!!

                    // Only the immediate subfolders of Shared are added, not deeper levels.
                    DllPaths.AddRange(Directory.GetDirectories(Env.GetModulePath(REXEnvironment.PathType.InstallPath, "Shared")));

                    DllPaths.Add(Env.GetPath(REXEnvironment.PathType.InstallPath));

                    int CommaIndex = args.Name.IndexOf(",");
                    string ShortName = CommaIndex >= 0 ? args.Name.Substring(0, CommaIndex) : args.Name;

                    foreach (string myD in DllPaths)
                    {
                        foreach (string myX in Extensions)
                        {
                            assemblyname = ShortName + myX;
                            // The combined path goes through REXEnvironment.LocateModuleX86X64
                            // before the existence check.
                            TmpFile = REXEnvironment.LocateModuleX86X64(Path.Combine(myD, assemblyname));
                            if (File.Exists(TmpFile))
                            {
                                try
                                {
                                    return Assembly.LoadFrom(TmpFile);
                                }
                                catch
                                {
                                    // A failed load leaves only the extension loop for this
                                    // folder, so the search goes on in the next folder.
                                    break;
                                }
                            }
                        }
                    }
            }

            REXLogger.Set("Engine");
            REXLogger.Log(REXLogger.Level.ERROR, "Referenced assembly not found!:" + args.Name);
            return null;
        }

        private static Assembly AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Passes this assembly and the constant dedicated version name to
            // REXAssemblies.Resolve.
            return REXAssemblies.Resolve(sender, args, REXConst.ENG_DedicatedVersionName, Assembly.GetExecutingAssembly());
        }
    }
}
