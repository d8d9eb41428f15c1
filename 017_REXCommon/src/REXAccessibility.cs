/*
 * Finds and reads per-module assets for the host environment: localized strings from a module's
 * resource or main assembly, icons and image files, the module DLL's version, and whether a module
 * lies outside the environment's own folders. Each public method builds a new REXEnvironment for
 * the dedicated version name and asks it for module paths, so nothing is cached between calls. It
 * also loads standard extensions into REXApplicationInstance objects after registering their
 * folder with REXSharedAssemblies. Before an extension runs, it can check the extension's
 * referenced assembly versions and its product context, optionally explaining a refusal in a
 * message box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Autodesk.REX.Framework;
using System.Reflection;
using System.Runtime.InteropServices;

namespace REX.Common {
    public static class REXAccessibility {
        /// <summary>
        /// Tries the satellite resources assembly first and falls back to the main module assembly
        /// only when the first lookup gives null or an empty string, for example when
        /// ModuleName.Resources.dll is missing or lacks the key.
        /// </summary>
        public static string GetModuleString(string ModuleName, string ResourceNamespace, string StringName) {
            string result = GetModuleString(ModuleName, ResourceNamespace, StringName, true);
            if(string.IsNullOrEmpty(result)) result = GetModuleString(ModuleName, ResourceNamespace, StringName, false);
            return result;
        }

        /// <summary>
        /// With Resources true the assembly is Root\ModuleName.Resources.dll; otherwise it is
        /// BinRoot\ModuleName.dll. Returns "" when the assembly can't be loaded or the lookup
        /// throws, and may return null when the manager has no such key.
        /// </summary>
        public static string GetModuleString(string ModuleName, string ResourceNamespace, string StringName, bool Resources) {
            // Create context manager
            REXEnvironment Env = new REXEnvironment(REXConst.ENG_DedicatedVersionName);
            // Get extension assemlby
            string AssemblyName = "";
            if(Resources) AssemblyName = Env.GetModulePath(REXEnvironment.PathType.Root, ModuleName) + "\\" + ModuleName + ".Resources.dll";
            else AssemblyName = Env.GetModulePath(REXEnvironment.PathType.BinRoot, ModuleName) + "\\" + ModuleName + ".dll";
            // Get string
            string Result = "";
            Assembly Ass = null;
            // Load failures such as a missing file or a bad image are swallowed, which leaves Ass
            // null and the result "".
            try { Ass = Assembly.LoadFile(AssemblyName); } catch {}
            if(Ass != null) {
                System.Resources.ResourceManager Resource;
                // In the satellite assembly the culture is appended to the base name, e.g. module
                // Foo and namespace Resources.Strings.Texts give
                // "REX.Foo.Resources.Strings.Texts." followed by the environment's culture. The
                // culture is part of the manifest name rather than chosen by ResourceManager's
                // fallback.
                if(Resources) Resource = new System.Resources.ResourceManager("REX." + ModuleName + "." + ResourceNamespace + "." + Env.GetCultureInfo(), Ass);
                else Resource = new System.Resources.ResourceManager("REX." + ModuleName + "." + ResourceNamespace, Ass);
                // A missing manifest or a bad resource throws here; the exception is swallowed and
                // Result keeps "".
                try { Result = Resource.GetString(StringName); } catch { }
                // Frees the resource sets this one-off manager opened; the loaded assembly stays
                // in the app domain.
                Resource.ReleaseAllResources();
            }
            return Result;
        }

        public static string GetModuleDescription(string ModuleName) {
            // Reads REX_ModuleDescription from the module's Texts resources through the two-step
            // lookup above.
            return GetModuleString(ModuleName, "Resources.Strings.Texts", "REX_ModuleDescription");
        }

        /// <summary>
        /// A module is internal if its BinRoot path contains the environment's Bin path or the
        /// user-location Modules folder, compared as lowercase substrings, or if the environment
        /// lists it as internal. Otherwise it is external. An empty path skips its check and leaves
        /// the flag true. Example: Bin "C:\X\Bin" and module path "c:\x\bin\Foo\" make the module
        /// internal.
        /// </summary>
        public static bool IsExternalModule(string ModuleName) {  
            // Create context manager
            REXEnvironment env = new REXEnvironment(REXConst.ENG_DedicatedVersionName);
            string envBinPath = env.GetPath(REXEnvironment.PathType.Bin);
            string binPath = Path.Combine(env.GetUserLocation(true, false), "Modules");
            string modPath = env.GetModulePath(REXEnvironment.PathType.BinRoot, ModuleName);
            bool isExternalModule = true;
            if(!String.IsNullOrEmpty(envBinPath) && !String.IsNullOrEmpty(modPath)) {
                if(modPath.ToLower().IndexOf(envBinPath.ToLower()) < 0) isExternalModule = true;
                else isExternalModule = false;
            }
            // Runs only while the module still counts as external after the Bin check.
            if(isExternalModule && !String.IsNullOrEmpty(binPath) && !String.IsNullOrEmpty(modPath)) {
                if(modPath.ToLower().IndexOf(binPath.ToLower()) < 0) isExternalModule = true;
                else isExternalModule = false;
            }
            // The environment's own list is the last chance to mark a module internal.
            if(isExternalModule) {
                if(env.IsInternalModule(ModuleName)) isExternalModule = false;
                else isExternalModule = true;
            }
            return isExternalModule;
        }

        public static Icon GetModuleIcon(string ModuleName) {
            return GetModuleIcon(ModuleName, "");
        }

        public static Icon GetModuleIcon(string ModuleName, string ProductName) {
            return GetModuleIcon(ModuleName, ProductName, true);
        }

        /// <summary>
        /// Returns null when no image is found. A .ico file is loaded directly. A .png or .bmp is
        /// turned into an icon through an unmanaged icon handle.
        /// </summary>
        public static Icon GetModuleIcon(string ModuleName, string ProductName, bool Small) {
            // Icon path
            string iconPath = GetModuleImagePath(ModuleName, ProductName, Small, true);
            if(!string.IsNullOrEmpty(iconPath)) {
                // Convert bitmap or icon to icon
                string extension = Path.GetExtension(iconPath).ToLower();
                if(extension == ".ico") return new Icon(iconPath);
                else {
                    using(Bitmap bitmap = new Bitmap(iconPath)) {
                        if(bitmap != null) {
                            // Non-PNG bitmaps get this fixed RGB colour made transparent; PNGs
                            // keep their own alpha channel.
                            if(extension != ".png") bitmap.MakeTransparent(System.Drawing.Color.FromArgb(212, 208, 200));
                            // GetHicon creates an unmanaged handle that Icon.FromHandle does not
                            // own. The clone is the icon returned, and the finally block destroys
                            // the handle so it is not leaked.
                            IntPtr hIcon = bitmap.GetHicon();
                            try {
                                using(Icon tmp = Icon.FromHandle(hIcon)) return (Icon)tmp.Clone();
                            } finally {
                                // If user32 or DestroyIcon can't be bound, the error is ignored
                                // and the cloned icon is still returned.
                                try { DestroyIcon(hIcon); } catch(DllNotFoundException) { } catch(EntryPointNotFoundException) { }
                            }
                        }
                    }
                }
            }
            return null;
        }

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        public static string GetModuleImagePath(string ModuleName, string ProductName, bool Small, bool Icon) {
            // Maps Small to the suffix "small" or to no suffix, and searches every fallback name
            // because SuffixOnly is false.
            return GetModuleImagePath(ModuleName, ProductName, Small ? "small" : null, Icon, false);
        }

        /// <summary>
        /// When Icon is true, Extension.ico in the Resources folder, then in BinRoot, wins
        /// outright. Otherwise a list of file-name endings is built, and each one is tried in four
        /// places: Resources\REX, BinRoot REX, Resources\ModuleName and BinRoot ModuleName. The
        /// first file that exists is returned.
        /// </summary>
        public static string GetModuleImagePath(string ModuleName, string ProductName, string Suffix, bool Icon, bool SuffixOnly) {
            REXEnvironment env = new REXEnvironment(REXConst.ENG_DedicatedVersionName);

            string imagePath = "";

            // Exact icon
            if(Icon) {
                imagePath = env.GetModulePath(REXEnvironment.PathType.Resources, ModuleName) + "\\Extension.ico";
                if(System.IO.File.Exists(imagePath)) return imagePath;
                imagePath = env.GetModulePath(REXEnvironment.PathType.BinRoot, ModuleName) + "Extension.ico";
                if(System.IO.File.Exists(imagePath)) return imagePath;
            }

            // List of extensions
            string[] Extensions = { ".png", ".bmp" };
            // Example with product "P" and suffix "small": the list starts _P_small.png,
            // _P_small.bmp, _small.png, _small.bmp, then _P.png, _P_small.png, _P.bmp,
            // _P_small.bmp, then .png and .bmp. The first probe is therefore
            // Resources\REX_P_small.png.
            List<String> Suffixes = new List<string>();
            // Add suffixes with product 
            if(!String.IsNullOrEmpty(Suffix)) {
                if(!String.IsNullOrEmpty(ProductName)) {
                    foreach(String extension in Extensions) Suffixes.Add("_" + ProductName + "_" + Suffix + extension);
                }
                foreach(String extension in Extensions) Suffixes.Add("_" + Suffix + extension);
            }
            // Add remaining
            if(!String.IsNullOrEmpty(ProductName)) {
                foreach(String extension in Extensions) {
                    if(!SuffixOnly) Suffixes.Add("_" + ProductName + extension);
                    if(!String.IsNullOrEmpty(Suffix)) Suffixes.Add("_" + ProductName + "_" + Suffix + extension);
                }
            }
            // With no product and no suffix, only ".png" and ".bmp" remain, so files such as
            // REX.png or Foo.png are tried. With SuffixOnly set and no suffix the list is empty.
            if(!SuffixOnly) foreach(String extension in Extensions) Suffixes.Add(extension);
            // Search
            foreach(String sufix in Suffixes) {
                imagePath = env.GetModulePath(REXEnvironment.PathType.Resources, ModuleName) + "\\REX" + sufix;
                if(!System.IO.File.Exists(imagePath)) imagePath = env.GetModulePath(REXEnvironment.PathType.BinRoot, ModuleName) + "REX" + sufix;
                if(!System.IO.File.Exists(imagePath)) imagePath = env.GetModulePath(REXEnvironment.PathType.Resources, ModuleName) + "\\" + ModuleName + sufix;
                if(!System.IO.File.Exists(imagePath)) imagePath = env.GetModulePath(REXEnvironment.PathType.BinRoot, ModuleName) + ModuleName + sufix;
                if(System.IO.File.Exists(imagePath)) return imagePath;
            }
            
            // Returns null rather than "" when nothing matches.
            return null;
        }

        /// <summary>
        /// Reads ProductVersion from BinRoot ModuleName.dll and returns null when the file is
        /// missing. A ProductVersion string that System.Version can't parse makes the constructor
        /// throw.
        /// </summary>
        public static Version GetModuleVersion(string ModuleName) {
            REXEnvironment env = new REXEnvironment(REXConst.ENG_DedicatedVersionName);
            string Path = env.GetModulePath(REXEnvironment.PathType.BinRoot, ModuleName) + ModuleName + ".dll";
            Version result = null;
            if(System.IO.File.Exists(Path)) result = new Version(FileVersionInfo.GetVersionInfo(Path).ProductVersion);
            return result;
        }

        public static string GetStandardExtensionFullPath(REXEnvironment Env, string Name) {
            // Builds the same DLL path that LoadStandardExtension checks.
            return Env.GetModulePath(REXEnvironment.PathType.BinRoot, Name) + Name + ".dll";
        }

        public static REXApplicationInstance LoadStandardExtension(string Name) {
            return LoadStandardExtension(Name, Name);
        }

        /// <summary>
        /// The module folder is added to REXSharedAssemblies.AdditionalDllPaths once, skipping
        /// duplicates, before the DLL is loaded. The entry type is
        /// "REX.&lt;Namespace&gt;.Application". Returns null if the DLL is missing or LoadExtension
        /// fails; the folder stays registered even then.
        /// </summary>
        public static REXApplicationInstance LoadStandardExtension(string ModuleName, string Namespace) {
            REXEnvironment env = new REXEnvironment(REXConst.ENG_DedicatedVersionName);
            string path = env.GetModulePath(REXEnvironment.PathType.BinRoot, ModuleName);
            string dllPath = path + ModuleName + ".dll";
            if(File.Exists(dllPath)) {
                if(!REXSharedAssemblies.AdditionalDllPaths.Contains(path)) REXSharedAssemblies.AdditionalDllPaths.Add(path);
                REXApplicationInstance result = new REXApplicationInstance();
                if(result.LoadExtension(dllPath, "REX." + Namespace + ".Application")) return result;
            }
            return null;
        }

        // Methods for verifing of versions of extension to ensure compatibility
        public static bool VerifyEngineVersion(REXApplication App, REXContext Ctx, ref List<String> ReferencesList, bool Message) {
            // An assembly with no references passes without any check. Otherwise the scan stops at
            // the first framework, controls or mathematics reference older than the running
            // version. Each failing assembly's full name is added to ReferencesList when that list
            // is not null.
            AssemblyName[] names = App.GetType().Assembly.GetReferencedAssemblies();
            if(names != null && names.Length > 0) {
                Version engVer = new Version(App.GetVersion(REXVersionType.Engine));
                Version controlVer = new Version(App.GetVersion(REXVersionType.Controls));
                Version mathVer = new Version(App.GetVersion(REXVersionType.Math));
                Version sysVer = new Version(App.GetVersion(REXVersionType.Main));
                bool result = true;
                foreach(AssemblyName name in names) {
                    string Name = name.Name.ToLower();
                    // Names match by lowercase substring. For example, a reference to framework
                    // 2.0 while the engine reports 2.1 fails the check.
                    if(Name.Contains("autodesk.rex.framework") && name.Version < engVer) {
                        if(ReferencesList != null) ReferencesList.Add(name.FullName);
                        result = false;
                        break;
                    }
                    if(Name.Contains("rex.controls.forms") && name.Version < controlVer) {
                        if(ReferencesList != null) ReferencesList.Add(name.FullName);
                        result = false;
                        break;
                    }
                    if(Name.Contains("rex.mathematics") && name.Version < mathVer) {
                        if(ReferencesList != null) ReferencesList.Add(name.FullName);
                        result = false;
                        break;
                    }
                }
                // The host's System and Preferences implementations are checked against the Main
                // version whether or not the reference scan failed.
                if(((Object)Ctx.Engine.System).GetType().Assembly.GetName().Version < sysVer) {
                    if(ReferencesList != null) ReferencesList.Add(((Object)Ctx.Engine.System).GetType().Assembly.GetName().FullName);
                    result = false;
                }
                if(((Object)Ctx.Engine.Preferences).GetType().Assembly.GetName().Version < sysVer) {
                    if(ReferencesList != null) ReferencesList.Add(((Object)Ctx.Engine.Preferences).GetType().Assembly.GetName().FullName);
                    result = false;
                }
                if(Message && !result) {
                    string ResString = App.GetText("REX_VersionInfo");
                    if(ResString != null) {
                        // Placeholders in the message: %vern becomes the extension version and
                        // %verc the assembly version. Literal \n sequences become line breaks. The
                        // box appears only when Message is set, the check failed and the text
                        // exists.
                        ResString = ResString.Replace("%vern", App.GetVersion(REXVersionType.Extension));
                        ResString = ResString.Replace("%verc", REXVersionSupport.GetVersionString(App.GetType().Assembly.GetName().Version, true));
                        ResString = ResString.Replace("\\n", "\n");
                        System.Windows.Forms.MessageBox.Show(Ctx.Control.Parent as IWin32Window, ResString, App.GetText("REX_ModuleDescription"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                return result;
            }
            return true;
        }

        public static bool VerifyMainContext(REXApplication App, REXContext Ctx, bool Message) {
            bool result = true;
            bool Version = false;
            // Looks up the extension's settings context for the current product type. If there is
            // none, the extension counts as supported.
            REXExtensionSettingsContext ctx = App.GetExtension().GetSettings().FindContext(Ctx.Product.Type.ToString());
            if(ctx != null) {
                // A context marked unsupported fails. A non-empty MinVersion above the product
                // version also fails and sets Version, e.g. MinVersion "2.1" against product 2.0;
                // that flag selects the bad-version message.
                if(!ctx.Supported) result = false;
                else if(ctx.MinVersion != "" && Ctx.Product.Version != null && new Version(ctx.MinVersion) > Ctx.Product.Version) {
                    result = false;
                    Version = true;
                }
            }
            else result = true;
            if(Message && !result) {
                if(Version) {
                    string ResString = REXTexts.GetSystemText(App.GetExtension().System.SystemBase, "REXMainContextBadVersion");
                    if(ResString != null) {
                        // %verp becomes the required minimum and %vere the running product's
                        // version.
                        ResString = ResString.Replace("%verp", ctx.MinVersion);
                        ResString = ResString.Replace("%vere", REXVersionSupport.GetVersionString(Ctx.Product.Version, true));
                        ResString = ResString.Replace("\\n", "\n");
                        System.Windows.Forms.MessageBox.Show(Ctx.Control.Parent as IWin32Window, ResString, App.GetText("REX_ModuleDescription"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                } else {
                    string ResString = REXTexts.GetSystemText(App.GetExtension().System.SystemBase, "REXMainContextNotSupported");
                    if(ResString != null) {
                        ResString = ResString.Replace("\\n", "\n");
                        System.Windows.Forms.MessageBox.Show(Ctx.Control.Parent as IWin32Window, ResString, App.GetText("REX_ModuleDescription"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            return result;
        }

        // Methods which returns true if colors are same
        private static bool equalColors(Color f, Color s) {
            // Colours match when alpha is equal and each of R, G and B is within 5. For example R
            // 200 matches 204 but not 206.
            int accuracy = 5;
            if(f.A == s.A && f.R >= s.R - accuracy && f.R <= s.R + accuracy && f.G >= s.G - accuracy && f.G <= s.G + accuracy && f.B >= s.B - accuracy && f.B <= s.B + accuracy) return true;
            return false;
        }
    }
}
