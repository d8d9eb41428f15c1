/*
 * Process-wide helpers and COM plumbing: the process bitness, bringing the main window forward and
 * redrawing it, a wait loop that keeps pumping messages, choosing an owner window for dialogs, a
 * wait-cursor scope, a shared list of resource managers for text lookup, version string
 * formatting, and registry lookups for the install folders of cooperating products. COM objects
 * are created through COMObject, which first searches loaded assemblies for a matching class and
 * only then asks the system registry. REXCOMProxyClass<T> picks a class ID by process bitness and
 * can route creation through REXx86Proxy or REXProxyCOMServer. Each of those creates one
 * REXApplicationServer on first use, keeps it in a static field and reuses it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Resources;
using Autodesk.REX.Framework;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Globalization;
using Microsoft.Win32;

namespace REX.Common {
    public static class REXLibrary {
        private delegate void EmptyDelegate();

        /// <summary>
        /// IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one; any other size maps to
        /// Other.
        /// </summary>
        public static REXEnums.ProcessArchitecture GetProcessArchitectureByEnum() {
            int size = IntPtr.Size;
            // in x86 bit processes this number is 4 which coresponds to the x86 bit architecture 
            if (size == 4) return REXEnums.ProcessArchitecture.x86;
            // in x64 bit processes this number is 8 which coresponds to the x64 bit architecture 
            if (size == 8) return REXEnums.ProcessArchitecture.x64;
            // In this case the architecture is different then x86 or x64 and this is an exceptional case
            return REXEnums.ProcessArchitecture.Other;
        }
        /// <summary>
        /// Other maps to "", so callers can append the result to a name without a branch.
        /// </summary>
        public static String GetProcessArchitecture() {
            REXEnums.ProcessArchitecture Architecture = REXLibrary.GetProcessArchitectureByEnum();
            if(Architecture == REXEnums.ProcessArchitecture.Other) return "";
            if(Architecture == REXEnums.ProcessArchitecture.x64) return "x64";
            if(Architecture == REXEnums.ProcessArchitecture.x86) return "x86";
            return "";
        }

        /// <summary>
        /// Uses the current process's main window handle; Redraw also repaints it and its child
        /// windows.
        /// </summary>
        public static void ActivateMainWindow(bool Redraw) {
            IntPtr h = Process.GetCurrentProcess().MainWindowHandle;
            Win32.User32.SetForegroundWindow(h);
            if(Redraw) RedrawMainWindow();
        }

        public static void RedrawMainWindow() {
            IntPtr h = Process.GetCurrentProcess().MainWindowHandle;
            Win32.User32.RECT r = new Win32.User32.RECT();
            // Flags: invalidate, repaint at once, and include all child windows.
            Win32.User32.RedrawWindow(h, ref r, IntPtr.Zero, (UInt32)(Win32.User32.RedrawWindowFlags.RDW_INVALIDATE | Win32.User32.RedrawWindowFlags.RDW_UPDATENOW | Win32.User32.RedrawWindowFlags.RDW_ALLCHILDREN));
        }

        /// <summary>
        /// Defaults: sleep 100 ms between message pumps and give up after 20000 ms.
        /// </summary>
        public static void ModalLoop(ref bool Semaphore) { REXLibrary.ModalLoop(ref Semaphore, 100, 20000); }
        /// <summary>
        /// Spins until Semaphore turns true. Semaphore is passed by ref, so a handler run inside
        /// DoEvents can set it and end the loop. Returns false on timeout. CriticalTime of 0 or
        /// less means no limit, and SleepTime of 0 or less means no sleep. With 100 and 20000 the
        /// loop sleeps at most about 200 times.
        /// </summary>
        public static bool ModalLoop(ref bool Semaphore, int SleepTime, long CriticalTime) {
            bool Success = true;
            // activate external time limitter
            Stopwatch stopwatch = null;
            if(CriticalTime > 0) {
                stopwatch = new Stopwatch();
                stopwatch.Start();
            }
            while(!Semaphore) {
                Application.DoEvents();
                if(SleepTime > 0) Thread.Sleep(SleepTime);
                // stopwatch is non-null exactly when CriticalTime is positive, matching this
                // guard.
                if(CriticalTime > 0 && stopwatch.ElapsedMilliseconds > CriticalTime) {
                    Success = false;
                    break;
                }
            }
            if(CriticalTime > 0 && stopwatch != null) stopwatch.Stop();
            return Success;
        }

        public static IWin32Window GetMainWindowForParent() { return GetMainWindowForParent(null); }
        /// <summary>
        /// Sources in order: the REX_ParentCurrent reference, then REX_Parent, then
        /// Control.Parent's handle. An IWin32Window reference is returned as is. A raw IntPtr is
        /// used only if IsWindow confirms it. Without a context the result is null.
        /// </summary>
        public static IWin32Window GetMainWindowForParent(REXContext Context) {
            IntPtr hWnd = new IntPtr(0);
            if(Context != null) {
                object ControlRef = null;
                Context.Control.References.TryGetValue("REX_ParentCurrent", out ControlRef);
                if(ControlRef != null) {
                    if(ControlRef is IWin32Window) return (IWin32Window)ControlRef;
                    else if(ControlRef is IntPtr) hWnd = (IntPtr)ControlRef;
                }
                // REX_Parent is consulted only when the current-parent reference gave no live
                // handle.
                if(hWnd == IntPtr.Zero || !Win32.User32.IsWindow(hWnd)) {
                    Context.Control.References.TryGetValue("REX_Parent", out ControlRef);
                    if(ControlRef != null) {
                        if(ControlRef is IWin32Window) return (IWin32Window)ControlRef;
                        else if(ControlRef is IntPtr) hWnd = (IntPtr)ControlRef;
                    }
                }
                if(Context.Control.Parent != null) {
                    if(hWnd == IntPtr.Zero || !Win32.User32.IsWindow(hWnd)) {
                        if(Context.Control.Parent is IWin32Window) hWnd = ((IWin32Window)Context.Control.Parent).Handle;
                    }
                }
            }
            // No window: no owner (a window of handle 0 is no owner either, but Mono's dialogs fail on it).
            if(hWnd == IntPtr.Zero || !Win32.User32.IsWindow(hWnd)) return null;
            // The live handle is wrapped in HWnd so it can be passed as a dialog owner.
            return new HWnd(hWnd);
        }
    }

    #region Cursors
    /// <summary>
    /// Meant for a using block. Dispose sets the Default cursor rather than restoring whatever
    /// cursor was shown before.
    /// </summary>
    public class WaitCursor : IDisposable {
        public WaitCursor() {
            Cursor.Current = Cursors.WaitCursor;
        }

        #region IDisposable Members
        public void Dispose() {
            Cursor.Current = Cursors.Default;
        }
        #endregion
    }
    #endregion

    #region Support for modules
    public static class REXResources {
        /// <summary>
        /// One static list shared by the whole process; the same manager added twice is simply
        /// queried twice.
        /// </summary>
        private static List<ResourceManager> Resources = new List<ResourceManager>();

        public static void AddResourceManager(ResourceManager Resource) {
            Resources.Add(Resource);
        }

        /// <summary>
        /// Managers are asked in the order they were added, and the first non-empty string wins. A
        /// manager that throws is skipped. If none matches, the last manager's answer, null or "",
        /// is returned.
        /// </summary>
        public static string GetText(string Name) {
            string result = "";
            foreach(ResourceManager res in Resources) {
                try {
                    result = res.GetString(Name);
                    if(result != "" && result != null) return result;
                } catch(Exception) { }
            }
            return result;
        }
    }

    public static class REXVersionSupport {
        // Returns version of this assembly
        public static String GetExecutingAssemblyVersion() {
            return GetExecutingAssemblyVersion(false);
        }
        // Returns version of assembly containing current type
        public static String GetAssemblyVersion(Type type) {
            return GetAssemblyVersion(type, false);
        }
        // Returns version of this assembly
        public static String GetExecutingAssemblyVersion(bool Build) {
            return GetVersionString(Assembly.GetExecutingAssembly().GetName().Version, Build);
        }
        // Returns version of assembly containing current type
        public static String GetAssemblyVersion(Type type, bool Build) {
            return GetVersionString(type.Assembly.GetName().Version, Build);
        }
        // Converts version to string (exclude build)
        public static String GetVersionString(Version Ver) {
            return GetVersionString(Ver, false);
        }
        // Converts version to string
        public static String GetVersionString(Version Ver, bool Build) {
            String result = Ver.Major.ToString() + "." + Ver.Minor.ToString();
            if(Ver.Build != 0) result += "." + Ver.Build;
            if(Build && Ver.Revision != 0) result += "." + Ver.Revision;
            return result;
        }
        public static double GetVersionDouble(Version Ver) {
            return GetVersionDouble(Ver.Major.ToString() + "." + Ver.Minor.ToString());
        }
        public static double GetVersionDouble(string Ver) {
            // The en-US number format makes "2.1" parse as 2.1 whatever the current culture's
            // decimal separator.
            return Convert.ToDouble(Ver, (new CultureInfo("en-US", false)).NumberFormat);
        }
    }
    #endregion

    #region Support for co-operation with other products
    public static class REXCooperation {
        public static string GetCurrentASDPath(string VersionName) {
            string res;
            // Scans the installed-version subkeys of this HKLM key and uses the first one whose
            // name contains VersionName. It returns PATHBIN from that key's Directories subkey.
            // Once a match is found, no later match is tried, even if that key has no Directories
            // or the value is not a string; the result is then null.
            RegistryKey ASD = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Autodesk\\Structural\\ASD\\RBCT");
            if(ASD != null) using(ASD) {
                string[] lInstalledVersions = ASD.GetSubKeyNames();
                if(lInstalledVersions != null) {
                    foreach(string lVersion in lInstalledVersions) {
                        if(lVersion.IndexOf(VersionName) >= 0) {
                            RegistryKey lData = ASD.OpenSubKey(lVersion + "\\Directories");
                            if(lData != null) using(lData) {
                                try { res = (string)lData.GetValue("PATHBIN"); } catch { break; }
                                return res;
                            }
                            break;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A list such as "A;B" is tried left to right and the first non-null path wins. A single
        /// version reads BinPath from that version's directories key.
        /// </summary>
        public static string GetCurrentRSAPath(string Version) {
            if(Version != null) {
                // Multiversion support
                if(Version.IndexOf(';') != -1) {
                    string[] ms = Version.Split(new char[] { ';' });
                    if(ms != null && ms.Length > 0) {
                        foreach(string m in ms) {
                            string path = GetCurrentRSAPath(m);
                            if(path != null) return path;
                        }
                    }
                    return null;
                }
            }
            RegistryKey key = Microsoft.Win32.Registry.LocalMachine;
            if(key != null) {
                RegistryKey rkey = key.OpenSubKey("SOFTWARE\\Autodesk\\Structural\\RSA\\" + Version + "\\RobotDirectories");
                if(rkey != null) using(rkey) {
                    string res = (string)rkey.GetValue("BinPath");
                    // Adds a trailing backslash so file names can be appended. Values of one
                    // character are left unchanged, and a missing value is returned as null.
                    if(!string.IsNullOrEmpty(res) && res.Length > 1 && !res.EndsWith("\\")) res += "\\";
                    return res;
                }
            }
            return null;
        }

        /// <summary>
        /// Accepts a ";" list like GetCurrentRSAPath. A "V:P" entry overrides ProductVersion with
        /// P. A version without a dot gets ".0", and then "R" is prefixed, e.g. "24:409" opens key
        /// R24.0 and looks for a subkey containing "409".
        /// </summary>
        public static string GetCurrentAcadPath(string Version, string ProductVersion) {
            if(Version != null) {
                // Multiversion support
                if(Version.IndexOf(';') != -1) {
                    string[] ms = Version.Split(new char[] { ';' });
                    if(ms != null && ms.Length > 0) {
                        foreach(string m in ms) {
                            string path = GetCurrentAcadPath(m, ProductVersion);
                            if(path != null) return path;
                        }
                    }
                    return null;
                }
            }
            RegistryKey key = Microsoft.Win32.Registry.LocalMachine;
            if(key != null && Version != null) {
                if(Version.IndexOf(':') != -1) {
                    string[] r = Version.Split(new char[] { ':' });
                    if(r != null && r.Length >= 2) {
                        Version = r[0];
                        ProductVersion = r[1];
                    }
                }
                if(Version.IndexOf('.') == -1) Version += ".0";
                Version = "R" + Version;
                string ver = "";
                RegistryKey rkey = key.OpenSubKey("SOFTWARE\\Autodesk\\AutoCAD\\" + Version);
                if(rkey != null) using(rkey) {
                    string[] sr = rkey.GetSubKeyNames();
                    // A subkey qualifies only if it contains ProductVersion and also a ':'; the
                    // first qualifying subkey wins.
                    if(sr != null) foreach(string s in sr) if(s.IndexOf(ProductVersion) >= 0) if(s.Split(new char[] { ':' }).Length > 1) {
                                        ver = s;
                                        break;
                                    }
                }
                if(!string.IsNullOrEmpty(ver)) {
                    RegistryKey sSettings = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Autodesk\\AutoCAD\\" + Version + "\\" + ver);
                    if(sSettings != null) using(sSettings) {
                        string res = (string)sSettings.GetValue("AcadLocation");
                        if(!string.IsNullOrEmpty(res) && res.Length > 1 && !res.EndsWith("\\")) res += "\\";
                        return res;
                    }
                }
            }
            return null;
        }
    }
    #endregion

    #region com proxy classes for extension processing
    // proxy used for extensions to access to com clases
    // it helps to access Autocad and AutoCAD Land interfaces from x86 extensions to x64 Autocad versions or Autocad Land
    // and also acces from x64 extensions to x86 Autocad Land versions
    public class REXCOMProxyClass<T> {
        /// <summary>
        /// Each proxy owns one wrapper; Release drops the wrapped object but keeps the wrapper for
        /// a later Create.
        /// </summary>
        protected COMObject Obj = new COMObject(); // com object to proxy

        // Create type by clasID - x86GUID - x64GUID
        protected virtual void Create(string x86GUID, string x64GUID) {
            // A 64-bit process uses the x64 class ID directly; any other process uses the x86 one.
            if(REXLibrary.GetProcessArchitectureByEnum() == REXEnums.ProcessArchitecture.x64) Obj.CreateClassId(x64GUID);
            else Obj.CreateClassId(x86GUID);
        }

        protected virtual void Create(string x86GUID) {
            // For a class that exists only as x86, a 64-bit process gets the object from
            // REXx86Proxy's application server; other processes create it in-process.
            if(REXLibrary.GetProcessArchitectureByEnum() == REXEnums.ProcessArchitecture.x64) Obj.Object = REXx86Proxy.CreateObjectByCLSID(x86GUID);
            else Obj.CreateClassId(x86GUID);

        }

        protected virtual void CreateAsServer(string GUID) {
            // Always goes through REXProxyCOMServer's shared server, whatever the bitness.
            Obj.Object = REXProxyCOMServer.CreateObjectByCLSID(GUID);
        }

        // Original object (neutral form)
        public Object Object { get { return Obj.Object; } }

        // Interface - typesafe
        public T Interface { get { return (T)Obj.Object; } }

        // Release object
        public virtual void Release() { Obj.Release(); }
    }

    public class COMObject {
        /// <summary>
        /// Null means no object is loaded; Invoke returns null in that state.
        /// </summary>
        private Object ObjectRef; // Object (null == not loaded)

        // Constructors
        public COMObject() { ObjectRef = null; }
        /// <summary>
        /// The result of Create is not kept; Object stays null when creation fails.
        /// </summary>
        public COMObject(string ProgId) { Create(ProgId); }
        public COMObject(object COMObject) { ObjectRef = COMObject; }

        // Object
        public Object Object { get { return ObjectRef; } set { ObjectRef = value; } }

        // Release com object by proxy
        public void Release() {
            if(ObjectRef != null) {
                // ReleaseComObject is used only on runtime callable wrappers; managed objects are
                // just dropped.
                if(Marshal.IsComObject(ObjectRef)) Marshal.ReleaseComObject(ObjectRef);
                ObjectRef = null;
            }
        }

        // Create by programatic id
        public bool Create(string ProgID) {
            // Any object already held is released first, so a failed Create leaves Object null.
            if(this.ObjectRef != null) this.Release();
            try {
                // A loaded class whose full name or ProgIdAttribute equals ProgID wins. Only then
                // is the registered ProgID looked up. Any exception is caught and the method
                // returns false.
                Type oType = LoadedClass(t => t.FullName == ProgID || ((ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute)))?.Value == ProgID) ?? Type.GetTypeFromProgID(ProgID);
                if(oType != null) {
                    this.ObjectRef = Activator.CreateInstance(oType);
                    if(this.ObjectRef != null) return true;
                }
            } catch {
                this.ObjectRef = null;
            }
            return false;
        }

        // Create by clsid
        public bool CreateClassId(string ClsID) {
            if(this.ObjectRef != null) this.Release();
            try {
                Guid clsid = new Guid(ClsID);
                // An invalid GUID string throws FormatException, which is caught and gives false.
                // When the Mono.Runtime type exists, the registry lookup is skipped and only
                // loaded classes count.
                Type oType = LoadedClass(t => t.GUID == clsid) ?? (Type.GetType("Mono.Runtime") == null ? Type.GetTypeFromCLSID(clsid, false) : null);
                if(oType != null) {
                    this.ObjectRef = Activator.CreateInstance(oType);
                    if(this.ObjectRef != null) return true;
                }
            } catch(Exception) {
                this.ObjectRef = null;
            }
            return false;
        }

        // The class of a loaded assembly that a ProgID or CLSID names (an interop or replacement class); where there
        // is no COM (Mono, whose runtime aborts on creating an unknown CLSID) it is the only class created.
        private static Type LoadedClass(Func<Type, bool> names) {
            // Assemblies are searched in load order and the first match wins. If type loading
            // fails, the partial type list is searched and its null entries are skipped. Only
            // concrete classes with a non-empty GUID qualify.
            foreach(Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
                Type[] types;
                try { types = assembly.GetTypes(); } catch(ReflectionTypeLoadException ex) { types = ex.Types; }
                foreach(Type type in types)
                    if(type != null && type.IsClass && !type.IsAbstract && type.GUID != Guid.Empty && names(type)) return type;
            }
            return null;
        }

        // Direct invokation
        // Method
        public object Invoke(string MethodName) { return Invoke(MethodName, BindingFlags.InvokeMethod, null); }

        // Property
        public object Get(string PropertyName) { return Invoke(PropertyName, BindingFlags.GetProperty, null); }
        /// <summary>
        /// The value is wrapped in a one-element argument array for the property setter.
        /// </summary>
        public void Put(string PropertyName, object Value) { object[] p = new object[1]; p[0] = Value; Invoke(PropertyName, BindingFlags.SetProperty, p); }

        // Method with argument
        public object Invoke(string MethodName, params object[] args) { return Invoke(MethodName, BindingFlags.InvokeMethod, args); }

        // Invoke functin
        public object Invoke(string Name, BindingFlags bindingFlags, params object[] args) {
            // This is a late-bound call through InvokeMember; exceptions from the member are not
            // caught here.
            if(ObjectRef == null) return null;
            return ObjectRef.GetType().InvokeMember(Name, bindingFlags, null, ObjectRef, args);
        }
    }

    public class REXProxyCOMServer {
        /// <summary>
        /// Created on the first call of either method and then reused by both.
        /// </summary>
        public static REXApplicationServer appServer;
        // Create type by class ClassID
        public static object CreateObjectByCLSID(string ClassID) {
            if(appServer == null) appServer = new REXApplicationServer();
            return appServer.CreateServerObjectByCLSID(ClassID);
        }

        // Create type by programatic identifier
        public static object CreateObjectByProgID(string ProgID) {
            if(appServer == null) appServer = new REXApplicationServer();
            return appServer.CreateServerObjectByProgID(ProgID);
        }
    }

    public class REXx86Proxy {
        public static REXApplicationServer appServer;
        // Create type by class ClassID
        public static object CreateObjectByCLSID(string ClassID) {
            // A 64-bit process goes through the shared server. A 32-bit process creates the object
            // in-process from the registry and gets null when the CLSID is not registered.
            if(REXLibrary.GetProcessArchitectureByEnum() == REXEnums.ProcessArchitecture.x64) {
                if(appServer == null) appServer = new REXApplicationServer();
                return appServer.CreateObjectByCLSID(ClassID);
            } else {
                Type oType = Type.GetTypeFromCLSID(new Guid(ClassID), false);
                if(oType != null) return Activator.CreateInstance(oType);
            }
            return null;
        }

        // Create type by programatic identifier
        public static object CreateObjectByProgID(string ProgID) {
            // Same split as CreateObjectByCLSID. In a 32-bit process, an unregistered ProgID gives
            // null.
            if(REXLibrary.GetProcessArchitectureByEnum() == REXEnums.ProcessArchitecture.x64) {
                if(appServer == null) appServer = new REXApplicationServer();
                return appServer.CreateObjectByProgID(ProgID);
            } else {
                Type oType = Type.GetTypeFromProgID(ProgID);
                if(oType != null) return Activator.CreateInstance(oType);
            }
            return null;
        }
    }
    #endregion

}
