/*
 * Connects the extension framework to the RCAD host used by the ASD product, over COM or over an
 * IPC remoting channel. REXRCADAccess selects a COM-based or a .NET-based context access in
 * Initialize from the runtime type of the RCad object, sets up units for the ASD product, and
 * forwards Create, Update, Destroy and Event to that context access. The Connect overloads pick an
 * install path, build the Acad.exe command line and either pass it to the application server or
 * start the process themselves and wait for an IPC endpoint and a handshake. RCad, AutoCAD and the
 * Dot* properties read from whichever connection is held, and otherwise from the product context's
 * object table.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Channels;
using System.Threading;

using System.IO;
using System.Diagnostics;

using System.Reflection;
using Autodesk.ASD.Root;
using RBCTCOMSERVERLib;
using Microsoft.Win32;

using REX.Common;
using Autodesk.Common.AResourcesControl;
using Autodesk.REX.Framework;
using REX.Common.RCad.Units;

namespace REX.Common
{
    /// <summary>
    /// Product-level access for RCAD/ASD, keeping the COM object, the IPC proxy and the chosen
    /// context access.
    /// </summary>
    public class REXRCADAccess : IREXExtensionAccess2, IREXExtensionAccess, IREXThisExtension, IREXConnector
    {
        #region Fields

        /// <summary>
        /// Handshake flag: Connect clears it before the IPC wait, and ASDClient.Run sets it.
        /// </summary>
        internal bool ASDConnected;

        private REXApplication AppRef;

        private REXExtension ExtRef;

        private string ArgumentsRef;

        private COMObject RCadObjectRef = new COMObject();

        /// <summary>
        /// Remoting proxy found by CheckIPCChannel; when set, the Dot* properties use it instead of
        /// the COM object.
        /// </summary>
        private object RCadRemoteObjectRef = null;

        /// <summary>
        /// Set only in Initialize for the ASD product; when null, Create, Destroy and Event report
        /// success.
        /// </summary>
        private IREXExtensionAccess2 ASDCurrentAccess;

        /// <summary>
        /// Name used for the server connection, for unregistering, for GetObject and for the IPC
        /// endpoint; it can be changed through RCadConnectionName before connecting.
        /// </summary>
        private string RCadConnectionNameVal = REXVersionControl.REX_RCadConnection;

        #endregion Fields

        #region Enum

        /// <summary>
        /// Selects which of the three Connect* methods Connect() calls.
        /// </summary>
        public enum REXASDType
        {
            Reinforcement = 0,
            Steel = 1,
            Formwork = 2
        }

        #endregion Enum

        public REXRCADAccess(REXApplication App)
        {
            AppRef = App;
        }

        /// <summary>
        /// True when the extension's RCAD object is missing or its runtime type is a COM object;
        /// Initialize uses this to choose the COM-based context access.
        /// </summary>
        public bool IsCOMObject
        {
            get
            {
                return (AppRef.GetExtension().RCAD.RCad == null || AppRef.GetExtension().RCAD.RCad.GetType().IsCOMObject == true);
            }
        }

        /// <summary>
        /// For the ASD product, creates the COM or .NET context access and initializes it; for
        /// other products ASDCurrentAccess stays null.
        /// </summary>
        public void Initialize()
        {
            ExtRef = AppRef.ThisExtension;

            if (AppRef.Context2.Product.Type == REXInterfaceType.ASDRCADVer01)
            {
                if (IsCOMObject == true)
                {
                    ASDCurrentAccess = new REXASDCOMAccess(this);
                }
                else
                {
                    ASDCurrentAccess = new REXASDDotAccess(this);
                }

                if (ASDCurrentAccess != null)
                {
                    ASDCurrentAccess.Initialize();
                }
            }
        }

        /// <summary>
        /// Units are set up before the context's Create runs; an exception in either is logged and
        /// returns false.
        /// </summary>
        public bool Create()
        {
            try
            {
                REXExtension ext = AppRef.GetExtension();

                if (AppRef.Context2.Product.Type == REXInterfaceType.ASDRCADVer01)
                {
                    // Setup Units
                    REXUnitsControl UnitsCtrl = new REXUnitsControl(ext);

                    UnitsCtrl.Setup();
                }

                if (ASDCurrentAccess != null)
                {
                    return ASDCurrentAccess.Create();
                }
            }
            catch (Exception ex)
            {
                REXLogger.Set("");
                REXLogger.Log(REXLogger.Level.ERR, "Error create REXRobotAccess!", ex);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Refreshes units for the ASD product, then lets the context access update.
        /// </summary>
        public void Update()
        {
            REXExtension ext = AppRef.GetExtension();

            if (AppRef.Context2.Product.Type == REXInterfaceType.ASDRCADVer01)
            {
                // Setup Units
                REXUnitsControl UnitsCtrl = new REXUnitsControl(ext);

                UnitsCtrl.Update();
            }

            if (ASDCurrentAccess != null)
            {
                ASDCurrentAccess.Update();
            }
        }

        public bool Destroy()
        {
            return ASDCurrentAccess == null || ASDCurrentAccess.Destroy();
        }

        public bool Event(REXAccess.REXAccessEvent Ev)
        {
            return ASDCurrentAccess == null || ASDCurrentAccess.Event(Ev);
        }

        #region RCAD

        /// <summary>
        /// An unset value defaults to Reinforcement, the enum's zero member.
        /// </summary>
        public REXRCADAccess.REXASDType ASDType { get; set; }

        /// <summary>
        /// Any value outside the three members returns false without connecting.
        /// </summary>
        public bool Connect()
        {
            if (ASDType == REXRCADAccess.REXASDType.Reinforcement)
            {
                return ConnectRBCR();
            }
            else if (ASDType == REXRCADAccess.REXASDType.Steel)
            {
                return ConnectRBCS();
            }
            else if (ASDType == REXRCADAccess.REXASDType.Formwork)
            {
                return ConnectRBCX();
            }

            return false;
        }

        /// <summary>
        /// Arguments is the tab-separated executable/arguments/working-directory string. When a
        /// connection is already held this only reports it.
        /// </summary>
        public bool Connect(string Arguments)
        {
            if (!Valid)
            {
                REXApplicationServer2015 r = new REXApplicationServer2015();

                ArgumentsRef = Arguments;

                bool excp = false;

                try
                {
                    if (RCadObjectRef.Object == null)
                    {
                        r.Language = AppRef.Context2.Control.Language;
                        RCadObjectRef.Object = r.Connect(RCadConnectionName, Arguments);
                    }

                    // Reading RCad and AutoCAD calls GetRcad and GetAutoCAD on the new object, so
                    // a connection that cannot answer throws here and leads to the retry below.
                    object rcad = RCad;
                    object acad = AutoCAD;
                }
                catch (Exception)
                {
                    excp = true;
                }

                // The retry unregisters the name and connects once more outside any try, so a
                // second failure reaches the caller.
                if (excp)
                {
                    r.UnRegisterCOMObject(RCadConnectionName);

                    r.Language = AppRef.Context2.Control.Language;
                    RCadObjectRef.Object = r.Connect(RCadConnectionName, Arguments);
                }
            }

            return RCadObjectRef.Object != null;
        }

        /// <summary>
        /// Uses a new server instance to call BreakWaiting.
        /// </summary>
        public void BreakConnecting()
        {
            REXApplicationServer2015 _Conn = new REXApplicationServer2015();

            _Conn.BreakWaiting();
        }

        /// <summary>
        /// Restituisce un valore che indica se il server dello standard di progetto RCAD è connesso.
        /// </summary>
        public bool Connected
        {
            // A new server instance checks for an object registered under RCadConnectionName; any
            // exception means false.
            get
            {
                REXApplicationServer2015 appServer = new REXApplicationServer2015();

                try
                {
                    if (appServer.GetObject(RCadConnectionName) != null)
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                }

                return false;
            }
        }

        public bool Connect(string RCADType, string Template, string RCADVer)
        {
            return Connect(RCADType, Template, RCADVer, false);
        }

        /// <summary>
        /// Returns the remoting proxy when the endpoint answers, else null.
        /// </summary>
        private object CheckIPCChannel()
        {
            string LocalAddress = "ipc://localhost:7228/" + RCadConnectionName;

            try
            {
                // Activator.GetObject only builds a proxy without contacting the server; the
                // GetAutoCAD call forces a round trip, so an absent server throws and the catch
                // returns null.
                IRbctDotCad _CADTest = (IRbctDotCad)Activator.GetObject(typeof(IRbctDotCad), LocalAddress);

                _CADTest.GetAutoCAD();

                return _CADTest;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// Returns the first version's PATHCFG directory, read from the version's registry key,
        /// that exists on disk, or null when none does.
        /// </summary>
        public string FindRCADTemplatePath(List<string> RCADVersionNames)
        {
            foreach (string ver in RCADVersionNames)
            {
                string RCADTemplatePath = "";

                RegistryKey LocalMachine = Registry.LocalMachine;

                if (LocalMachine != null)
                {
                    using (RegistryKey ASDApplicationPath = LocalMachine.OpenSubKey("SOFTWARE\\Autodesk\\Structural\\ASD\\RBCT\\" + ver + "\\Directories"))

                    if (ASDApplicationPath != null)
                    {
                        RCADTemplatePath = (string)ASDApplicationPath.GetValue("PATHCFG");

                        // A missing PATHCFG value gives null, which Directory.Exists rejects, so
                        // the next version is tried.
                        if (Directory.Exists(RCADTemplatePath))
                        {
                            return RCADTemplatePath;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Checks only whether any version in REX_ACadVersions is installed; the found name is
        /// discarded.
        /// </summary>
        public bool Installed
        {
            get
            {
                string RCADVersion = "";

                return VerifyRCADVersion(ref RCADVersion);
            }
        }

        public bool VerifyRCADVersion(ref string Version)
        {
            return VerifyRCADVersion(ref Version, REXVersionControl.REX_ACadVersions);
        }

        /// <summary>
        /// Version is lowercased, then replaced by the first entry of RCADVersions whose install
        /// directory exists; on false it keeps the lowercased input.
        /// </summary>
        public bool VerifyRCADVersion(ref string Version, List<string> RCADVersions)
        {
            Version = Version.ToLower();

            foreach (string version in RCADVersions)

                if (Directory.Exists(GetCurrentAcadPath(version)))
                {
                    Version = version;
                    return true;
                }

            return false;
        }

        public string GetCurrentAcadPath(string Version)
        {
            return REXCooperation.GetCurrentAcadPath(Version, REXVersionControl.REX_ACadProductASD);
        }

        public string GetCurrentASDPath()
        {
            return REXCooperation.GetCurrentASDPath(REXVersionControl.ENG_DedicatedVersionName);
        }

        /// <summary>
        /// Questo metodo crea il processo di RCAD, mediante la classe Process.
        /// E' un metodo alternativo al metodo REXRobot._Conn.Connect(Arguments), per evitare 
        /// un errore relativo al limite della lunghezza della stringa che si può passare al server di RCAD
        /// </summary>
        public bool Connect(string RCADType, string Template, string RCADVer, bool IPC)
        {
            // Path fallback order: the requested version, then the default REX_ACadVersion, then
            // the ASD install path; if none exists on disk, the method returns false.
            string CurrentAppPath = GetCurrentAcadPath(RCADVer);

            if (string.IsNullOrEmpty(CurrentAppPath) || !Directory.Exists(CurrentAppPath))
                CurrentAppPath = GetCurrentAcadPath(REXVersionControl.REX_ACadVersion);

            if (string.IsNullOrEmpty(CurrentAppPath) || !Directory.Exists(CurrentAppPath))
                CurrentAppPath = GetCurrentASDPath();


            if (string.IsNullOrEmpty(CurrentAppPath) || !Directory.Exists(CurrentAppPath))
                return false;

            List<string> Arguments = new List<string>();

            // A trailing separator is removed so the arguments and the working directory carry the
            // folder without it, e.g. "X\\" becomes "X".
            if (CurrentAppPath.EndsWith("\\"))
                CurrentAppPath = CurrentAppPath.Substring(0, CurrentAppPath.Length - 1);

            Arguments.Add("/ld \"" + Path.Combine(CurrentAppPath, "ASD\\ASD.arx") + "\"");

            // An empty template adds no /t; null still adds one with empty quotes. Quotes inside
            // the template are stripped, so a"b becomes /t "ab".
            if (Template != "")
                Arguments.Add("/t \"" + (Template ?? "").Replace("\"", "") + "\"");

            Arguments.Add("/product \"ASD\"");

            string Arguments2 = string.Join(" ", Arguments.ToArray());

            // Both branches share the argument string: the IPC branch starts the process itself,
            // and the COM branch passes "<dir>\\Acad.exe", the arguments and "<dir>", separated by
            // tabs, to Connect(string).
            if (IPC)
            {
                // IPC
                try
                {
                    // An existing proxy, or an endpoint that already answers, counts as connected
                    // without starting a process.
                    if (RCadRemoteObjectRef != null)
                        return true;

                    RCadRemoteObjectRef = CheckIPCChannel();

                    if (RCadRemoteObjectRef != null)
                        return true;

                    // Avvio RCAD
                    ProcessStartInfo StartInfo = new ProcessStartInfo();

                    StartInfo.Arguments = Arguments2;
                    StartInfo.FileName = Path.Combine(CurrentAppPath, "Acad.exe");
                    StartInfo.WorkingDirectory = CurrentAppPath;
                    // Disposing the Process object releases only the handle; the started program
                    // keeps running.
                    using (Process acadProcess = Process.Start(StartInfo))
                    acadProcess.WaitForInputIdle();

                    // Polls the endpoint once a second for up to 120 attempts, about two minutes.
                    for (int r = 0; r < 120; r++)
                    {
                        // Creo un canale IPC
                        RCadRemoteObjectRef = CheckIPCChannel();

                        if (RCadRemoteObjectRef != null)
                            break;

                        Thread.Sleep(1000);
                    }

                    // Once the endpoint answers, a handshake follows: an ASDClient is registered
                    // with the ASD server object, RunCmd is issued, and ModalLoop waits on
                    // ASDConnected, which ASDClient.Run sets.
                    if (RCadRemoteObjectRef != null)
                    {
                        ASDConnected = false;

                        ASDClient ASDCli = new ASDClient(this);

                        IChannel channel = REXAsyncCommandClientServer.RegisterClient();
                        REXAsyncCommand ASDServer = REXAsyncCommandClientServer.ServerASDObject();

                        ASDServer.AddClient(ASDCli);
                        ASDServer.RunCmd();

                        bool Success = REXLibrary.ModalLoop(ref ASDConnected, 100, 20000);

                        // The client and channel are released whether or not the wait succeeded,
                        // client first, then channel.
                        ASDServer.RemoveClient(ASDCli);
                        REXAsyncCommandClientServer.UnregisterChannel(channel);

                        return Success;
                    }

                    return false;
                }
                catch (Exception ex)
                {
                    REXLogger.Set("");
                    REXLogger.Log(REXLogger.Level.ERR, "Error create REXRobotAccess!", ex);
                }

                return false;
            }
            else
            {
                // COM
                return Connect(Path.Combine(CurrentAppPath, "Acad.exe") + "\t" + Arguments2 + "\t" + CurrentAppPath);
            }
        }

        /// <summary>
        /// Connects with version "2015" and an empty template, so no /t argument is added;
        /// ConnectRBCX and ConnectRBCR do the same.
        /// </summary>
        public bool ConnectRBCS()
        {
            return Connect("rbcs", "", "2015");
        }

        public bool ConnectRBCX()
        {
            return Connect("rbcx", "", "2015");
        }

        public bool ConnectRBCR()
        {
            return Connect("rbcr", "", "2015");
        }

        /// <summary>
        /// Prefers the IPC proxy and calls its GetAutoCAD by reflection; without a proxy, the
        /// COM-based AutoCAD property is used.
        /// </summary>
        public object DotAutoCAD
        {
            get
            {
                if (RCadRemoteObjectRef != null)
                {
                    return RCadRemoteObjectRef.GetType().InvokeMember("GetAutoCAD", BindingFlags.InvokeMethod, null, RCadRemoteObjectRef, null);
                }
                else
                {
                    return AutoCAD;
                }
            }
        }

        public object DotRCad
        {
            get
            {
                if (RCadRemoteObjectRef != null)
                {
                    return RCadRemoteObjectRef.GetType().InvokeMember("GetRcad", BindingFlags.InvokeMethod, null, RCadRemoteObjectRef, null);
                }
                else
                {
                    return RCad;
                }
            }
        }

        /// <summary>
        /// Returns the proxy itself, or null when the IPC path was not used.
        /// </summary>
        public object DotCad
        {
            get
            {
                if (RCadRemoteObjectRef != null)
                {
                    return RCadRemoteObjectRef;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Restiuisce l'oggetto RbctRcad dello standard di progetto RCAD.
        /// </summary>
        public object RCad
        {
            get
            {
                // With a held connection the root object is asked for GetRcad.
                if (Valid)
                {
                    return RCadObjectRef.Invoke("GetRcad");
                }
                else
                {
                    object values = null;

                    // A "RCadRoot" entry is cached as the COM object and queried; a plain "RCad"
                    // entry is returned as is and not cached.
                    if (AppRef.ContextProduct2.Objects.TryGetValue("RCadRoot", out values))
                    {
                        RCadObjectRef.Object = values;
                        return RCadObjectRef.Invoke("GetRcad");
                    }
                    else if (AppRef.ContextProduct2.Objects.TryGetValue("RCad", out values))
                    {
                        return values;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Restiuisce l'applicazione AutoCAD caricata dallo standard di progetto RCAD.
        /// </summary>
        public object AutoCAD
        {
            get
            {
                if (Valid)
                {
                    return RCadObjectRef.Invoke("GetAutoCAD");
                }
                else
                {
                    object values = null;

                    // A "RCadRoot" entry is cached and queried for GetAutoCAD; a plain "RCadACad"
                    // entry is returned without caching.
                    if (AppRef.ContextProduct2.Objects.TryGetValue("RCadRoot", out values))
                    {
                        RCadObjectRef.Object = values;
                        return RCadObjectRef.Invoke("GetAutoCAD");
                    }
                    else if (AppRef.ContextProduct2.Objects.TryGetValue("RCadACad", out values))
                    {
                        return values;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        public string RCadConnectionName
        {
            get
            {
                return RCadConnectionNameVal;
            }

            set
            {
                this.RCadConnectionNameVal = value;
            }
        }

        #endregion

        #region IREXAccess

        public REXExtension ThisExtension
        {
            get
            {
                return ExtRef;
            }
            set
            {
                ExtRef = value;
            }
        }

        public REXApplication ThisApplication
        {
            get
            {
                return AppRef;
            }
        }

        public REXContext ThisContext
        {
            get
            {
                return AppRef.Context2;
            }
        }

        #endregion

        /// <summary>
        /// True when either the COM object or the IPC proxy is held.
        /// </summary>
        private bool Valid
        {
            get
            {
                return ((RCadObjectRef != null && RCadObjectRef.Object != null) || RCadRemoteObjectRef != null);
            }
        }

        #region Membri di IREXConnector

        public bool VerifyVersion(ref string Version, List<string> RCADVersions)
        {
            return VerifyRCADVersion(ref Version, RCADVersions);
        }

        public bool VerifyVersion(ref string Version)
        {
            return VerifyRCADVersion(ref Version);
        }

        #endregion
    }

    /// <summary>
    /// Context access used when the RCad object is not a COM object: it sets language, culture and
    /// units on the shared REXContext.
    /// </summary>
    public class REXASDDotAccess : IREXExtensionAccess2, IREXExtensionAccess
    {
        private REXRCADAccess RCADAccessRef;

        public REXASDDotAccess(REXRCADAccess RCADAccess)
        {
            RCADAccessRef = RCADAccess;
        }

        #region IREXExtensionAccess Members

        public bool Event(REXAccess.REXAccessEvent Ev)
        {
            return true;
        }

        public void Initialize()
        {
            // Reads RCad through the extension's RCAD access; when it is null, nothing is changed.
            IRbctDotRcad RCadRef = (IRbctDotRcad)RCADAccessRef.ThisExtension.RCAD.RCad;

            if (RCadRef != null)
            {
                // The three checks run in order and later ones override earlier ones, so with
                // several true the last one wins; with none true the type stays CAD_UNKNOWN.
                eRBCT_APPLICATION AppType = eRBCT_APPLICATION.CAD_UNKNOWN;

                if (RCadRef.IsCurDbRbcr() == true)
                {
                    AppType = eRBCT_APPLICATION.CAD_RBCR;
                }
                if (RCadRef.IsCurDbRbcs() == true)
                {
                    AppType = eRBCT_APPLICATION.CAD_RBCS;
                }
                if (RCadRef.IsCurDbRbcx() == true)
                {
                    AppType = eRBCT_APPLICATION.CAD_RBCX;
                }

                bool Imperial = true;
                if (Autodesk.REX.Framework.REXEnvironment.Current != null)
                {

                    // A non-empty "ForceLanguage" string sets the culture name and language
                    // directly and skips the host preference below.
                    object val = Autodesk.REX.Framework.REXEnvironment.Current.GetRegistryData("ForceLanguage");

                    if (val != null && !string.IsNullOrEmpty(val as string))
                    {
                        this.RCADAccessRef.ThisContext.Control.CultureInfoName = val as string;
                        this.RCADAccessRef.ThisContext.Control.Language = Manager.GetLanguage(val as string);

                        Imperial = false;
                    }
                }

                // Otherwise the language number comes from the RBCR_INTERNATIONAL/RBCR_LANG
                // preference for the detected type, and the culture name is derived from it.
                if (Imperial == true)
                {
                    int Language = RCadRef.GetPreferencesData(AppType).GetLongValue("RBCR_INTERNATIONAL", "RBCR_LANG");

                    this.RCADAccessRef.ThisContext.Control.Language = Language;
                    this.RCADAccessRef.ThisContext.Control.CultureInfoName = Manager.GetCultureInfoName(this.RCADAccessRef.ThisContext.Control.Language);
                }

                // Units change only for a known application type with a unit utility.
                if (AppType != eRBCT_APPLICATION.CAD_UNKNOWN && RCadRef.GetUnitUtil(AppType) != null)
                {
                    bool IsMetricUnits = RCadRef.GetUnitUtil(AppType).IsImperialUnitModeOn();

                    // Imperial unit mode on gives Imperial, off gives Metric; the engine copies
                    // the control's choice.
                    this.RCADAccessRef.ThisContext.Control.UnitsSystem = IsMetricUnits ? REXUnitsSystemType.Imperial : REXUnitsSystemType.Metric;
                    this.RCADAccessRef.ThisContext.Engine.Units.UnitsSystem = this.RCADAccessRef.ThisContext.Control.UnitsSystem;
                }
            }
        }

        public bool Create()
        {


            return true;
        }

        public void Update()
        {
        }

        public bool Destroy()
        {
            return true;
        }

        #endregion
    }

    /// <summary>
    /// Context access used when the RCad object is a COM object; the checks return ints compared
    /// with 1.
    /// </summary>
    public class REXASDCOMAccess : IREXExtensionAccess2, IREXExtensionAccess
    {
        private REXRCADAccess RCADAccessRef;

        public REXASDCOMAccess(REXRCADAccess RCADAccess)
        {
            RCADAccessRef = RCADAccess;
        }

        #region IREXExtensionAccess Members

        public bool Event(REXAccess.REXAccessEvent Ev)
        {
            return true;
        }

        public void Initialize()
        {
            RbctRcad _RCad = (RbctRcad)RCADAccessRef.ThisExtension.RCAD.RCad;

            if (_RCad != null)
            {
                // Application Type
                ERbctAppplication AppType = ERbctAppplication.CAD_UNKNOWN;
                // Preferences are fetched with CAD_UNKNOWN, before the application type is
                // detected below.
                IRbctPreferencesData _PreferencesData = _RCad.GetPreferencesData(AppType);


                bool Imperial = true;
                if (Autodesk.REX.Framework.REXEnvironment.Current != null)
                {
                    object val = Autodesk.REX.Framework.REXEnvironment.Current.GetRegistryData("ForceLanguage");
                    if (val != null && !string.IsNullOrEmpty(val as string))
                    {
                        this.RCADAccessRef.ThisContext.Control.CultureInfoName = val as string;
                        this.RCADAccessRef.ThisContext.Control.Language = Manager.GetLanguage(val as string);

                        Imperial = false;
                    }
                }
                // Without a forced language, the RBCT_INTERNATIONAL/RBCT_LANG preference gives the
                // language number, from which the culture name is derived.
                if (Imperial == true)
                {
                    int Language = _PreferencesData.GetLongValue("RBCT_INTERNATIONAL", "RBCT_LANG");

                    this.RCADAccessRef.ThisContext.Control.Language = Language;
                    this.RCADAccessRef.ThisContext.Control.CultureInfoName = Manager.GetCultureInfoName(this.RCADAccessRef.ThisContext.Control.Language);
                }

                // As in the .NET variant, the last matching check decides the type.
                if (_RCad.IsCurDbRbcr() == 1)
                {
                    AppType = ERbctAppplication.CAD_RBCR;
                }

                if (_RCad.IsCurDbRbcs() == 1)
                {
                    AppType = ERbctAppplication.CAD_RBCS;
                }

                if (_RCad.IsCurDbRbcx() == 1)
                {
                    AppType = ERbctAppplication.CAD_RBCX;
                }

                // Unlike the .NET variant, units are set without checking the type, so CAD_UNKNOWN
                // is passed when nothing matched; imperial mode 1 gives Imperial.
                bool IsMetricUnits = _RCad.GetUnitUtil(AppType).IsImperialUnitModeOn() == 1;

                this.RCADAccessRef.ThisContext.Control.UnitsSystem = IsMetricUnits ? REXUnitsSystemType.Imperial : REXUnitsSystemType.Metric;
                this.RCADAccessRef.ThisContext.Engine.Units.UnitsSystem = this.RCADAccessRef.ThisContext.Control.UnitsSystem;
            }
        }

        public bool Create()
        {
            return true;
        }

        public void Update()
        {
        }

        public bool Destroy()
        {
            return true;
        }

        #endregion
    }

    /// <summary>
    /// Same behaviour as REXRCADAccess under another type name.
    /// </summary>
    public class REXASDAccess : REXRCADAccess
    {
        public REXASDAccess(REXApplication App) : base(App)
        {
        }
    }

    /// <summary>
    /// Handshake client for the IPC connect path.
    /// </summary>
    public class ASDClient : REXAsyncCommandClient
    {
        #region Fields

        private REXRCADAccess REXASDAccessRef;

        #endregion Fields

        #region Constructors

        public ASDClient(REXRCADAccess ASDAccess)
        {
            REXASDAccessRef = ASDAccess;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Setting the flag ends the ModalLoop wait in Connect.
        /// </summary>
        public override void Run(REXAsyncCommandEventArgs eventArgs)
        {
            REXASDAccessRef.ASDConnected = true;
        }

        #endregion Methods
    }
}
