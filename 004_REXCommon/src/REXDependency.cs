/*
 * Scans a cache folder for assembly files and brings each one into the global assembly cache,
 * installing it when absent and replacing the cached copy only when the folder's file version is
 * higher. CheckSystem drives the scan and calls CheckAssembly for each file. CheckAssembly asks
 * GetAssemblyLocation where the cached copy should sit on disk, compares the two file versions and
 * then uninstalls or installs. LoadGACAssembly and GetAssemblyInfo use the same cache enumeration
 * to load assemblies and build a one-line version report.
 */
using System;
using System.IO;
using System.GAC;
using System.Diagnostics;
using System.Reflection;
using REX.Common;

namespace REX.Common
{
    /// <summary>
    /// This is introduction class where all Dependency functions are...
    /// </summary>
    class REXDependency
    {
        #region - Methods 

        /// <summary>
        /// This method is last step that check for every file int Cache Folder
        /// then try to check or install it in GAC if it's newer...
        /// </summary>
        public static bool CheckSystem(string CacheFolder)
        {
            // Starts true so that a missing folder or a folder with no candidate files reports
            // success.
            bool OK = true;
            if (Directory.Exists(CacheFolder))
            {
                foreach(string file in Directory.GetFiles(CacheFolder))
                {
                    // Lower-casing makes the extension test case-insensitive, so ".DLL" and ".Exe"
                    // also qualify.
                    string ext = Path.GetExtension(file).ToLower();
                    if ((ext == ".dll") || (ext == ".exe"))
                    {
                        // The test runs on the whole lower-cased path, not just the file name, so
                        // an "interop." anywhere in the folder path also skips the file.
                        if (file.ToLower().IndexOf("interop.") < 0)
                        {
                            // The &= on a bool still evaluates CheckAssembly for every file, so a
                            // single failure makes the result false without stopping the remaining
                            // files.
                            OK &= CheckAssembly(Path.GetFileNameWithoutExtension(file), Path.GetFileName(file), CacheFolder);
                        }
                    }
                }
            }
            return OK;
        }

        /// <summary>
        /// This is partial method to load Assembly by using GAC
        /// </summary>
        public static Assembly LoadGACAssembly(string AssemblyName)
        {
            try
            {
                IAssemblyName pAsmName;
                IAssemblyEnum pAsmEnum = AssemblyCache.CreateGACEnum();
                // Enumeration continues while the call returns 0, and the first case-insensitive
                // name match wins even if several versions are cached.
                while (AssemblyCache.GetNextAssembly(pAsmEnum, out pAsmName) == 0)
                {
                    if (AssemblyCache.GetName(pAsmName).ToLower() == AssemblyName.ToLower())
                    {
                        // Loading by the full display name, with version, culture and key, pins
                        // the exact cached version that matched.
                        return Assembly.Load(AssemblyCache.GetDisplayName(pAsmName, ASM_DISPLAY_FLAGS.ALL));
                    }
                }
            }
            catch
            {
                // Do Nothing....
            }

            // Reached when nothing matches or any step throws, so callers must treat null as not
            // found.
            return null;
        }

        /// <summary>
        /// This is other party of method to load Assembly by using GAC, it is used to access
        /// the Assembly Information including Full Path...
        /// </summary>
        public static string GetAssemblyLocation(string AssemblyName, string AssemblyFile, out string AssemblyFullName)
        {
            try
            {
                IAssemblyName pAsmName;
                IAssemblyEnum pAsmEnum = AssemblyCache.CreateGACEnum();
                while (AssemblyCache.GetNextAssembly(pAsmEnum, out pAsmName) == 0)
                {
                    if (AssemblyCache.GetName(pAsmName).ToLower() == AssemblyName.ToLower())
                    {
                        AssemblyCache.GetCodeBaseURL(pAsmName);
                        AssemblyFullName = AssemblyCache.GetDisplayName(pAsmName, ASM_DISPLAY_FLAGS.ALL);

                        string PublicKey = "";
                        foreach(byte keyValue in AssemblyCache.GetPublicKeyToken(pAsmName))
                        {
                            // Each key-token byte becomes two lowercase hex digits, for example
                            // byte 10 becomes "0a".
                            PublicKey += keyValue.ToString("x2");
                        }
                        string ProcessorArchitecture = AssemblyCache.GetDisplayName(pAsmName, ASM_DISPLAY_FLAGS.PROCESSORARCHITECTURE);
                        // Keeps the text after the first "=", so a name ending
                        // "processorArchitecture=MSIL" yields "MSIL".
                        ProcessorArchitecture = ProcessorArchitecture.Substring(ProcessorArchitecture.IndexOf("=") + 1);

                        string Version = AssemblyCache.GetVersion(pAsmName).ToString();

                        return Path.Combine(AssemblyCache.GetGACPath() + "_" + ProcessorArchitecture, Path.Combine(AssemblyName, Path.Combine(Version + "__" + PublicKey, AssemblyFile)));
                    }
                }
            }
            catch
            {
                // Do Nothing...
            }
            // Empty strings on both outputs mean not found, and CheckAssembly branches on this
            // empty path.
            AssemblyFullName = "";
            return "";
        }

        /// <summary>
        /// This method deal with just one Specific Assembly File...
        /// </summary>
        public static bool CheckAssembly(string AssemblyName, string AssemblyFile, string CacheFolder)
        {
            try
            {
                string FullName;
                string AssemblyPath = REXDependency.GetAssemblyLocation(AssemblyName, AssemblyFile, out FullName);
                // When the lookup returns "", the file name is "" and NewPath is just CacheFolder.
                string NewPath = Path.Combine(CacheFolder, Path.GetFileName(AssemblyPath));
                if (AssemblyPath != "")
                {
                    if (File.Exists(AssemblyPath))
                    {
                        // A missing or malformed FileVersion makes the Version constructor throw,
                        // which the catch turns into false.
                        FileVersionInfo CurrVer = FileVersionInfo.GetVersionInfo(AssemblyPath);
                        FileVersionInfo NewVer = FileVersionInfo.GetVersionInfo(NewPath);
                        Version NewVersion = new Version(NewVer.FileVersion);
                        Version CurrVersion = new Version(CurrVer.FileVersion);
                        // Only a strictly higher version replaces the cached one, so equal or
                        // older files leave the cache untouched.
                        if (NewVersion > CurrVersion)
                        {
                            // Removes the cached entry by its full display name before the newer
                            // file is installed.
                            AssemblyCache.UnInstallAssembly(FullName);
                            if (!AssemblyCache.InstallAssembly(NewPath))
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        if (!AssemblyCache.InstallAssembly(NewPath))
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // With NewPath equal to CacheFolder here, this installs
                    // CacheFolder\AssemblyFile.
                    if (!AssemblyCache.InstallAssembly(Path.Combine(NewPath, AssemblyFile)))
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// It gets Assembly Information as string
        /// </summary>
        public static string GetAssemblyInfo(string name)
        {
            // Defaults to a normal runtime load rather than a cache enumeration.
            return GetAssemblyInfo(name, false);
        }

        /// <summary>
        /// It gets Assembly Information as string
        /// </summary>
        public static string GetAssemblyInfo(string name, bool gac)
        {
            try
            {
                Assembly a;
                if (!gac)
                {
                    // Assembly.Load throws when the name cannot be resolved, and the catch below
                    // turns that into the fallback text.
                    a = Assembly.Load(name);
                }
                else
                {
                    a = REXDependency.LoadGACAssembly(name);
                }
                if (a != null)
                {
                    // Reports the file version read from the loaded file, which can differ from
                    // the assembly version inside FullName.
                    FileVersionInfo afv = FileVersionInfo.GetVersionInfo(a.Location);
                    return a.FullName + " (file version: " + afv.FileVersion + ")";
                }
            }
            catch { }
            // Returned both when LoadGACAssembly gives null and when any step throws.
            return name + " - assembly does not exists!";
        }

        /// <summary>
        /// It gets REX Robot Information as string
        /// </summary>
        public static string GetREXInformation()
        {
            // Joins eight entries with " | ", and only the first is found by enumerating the
            // cache.
            return ""
                + REX.Common.REXDependency.GetAssemblyInfo("Autodesk.REX.Framework", true)
                + " | "
                + REX.Common.REXDependency.GetAssemblyInfo("REX.Controls")
                + " | "
                + REX.Common.REXDependency.GetAssemblyInfo("REX.Controls.WPF")
                + " | "
                + REX.Common.REXDependency.GetAssemblyInfo("REX.Controls.Forms")
                + " | "
                + REX.Common.REXDependency.GetAssemblyInfo("REX.Mathematics")
                + " | "
                + REX.Common.REXDependency.GetAssemblyInfo("REX.Preferences")
                + " | "
                + REX.Common.REXDependency.GetAssemblyInfo("REX.System")
                + " | "
                + REX.Common.REXDependency.GetAssemblyInfo("REX.Service");
        }

        #endregion - Methods
    }
}
