// Stand-in for the macro IDE program (a host program) that the CAD host starts through SDACommon's SDAClient.
// It serves ISharpDeveopIDEFactory by .NET Remoting on the loopback URL the client connects to
// (http://127.0.0.1:21372/SharpDevelop) and keeps one IDE whose state lives in memory: the project opened or
// created from a ProjectInfo, its methods, breakpoints, language, properties, the dirty and debugging flags and
// the window's visibility. It raises the build, debug and closing events to the handlers the client added (the
// client's SharpDevelopIDEEventWrapper), prints each call it gets, and ends when it is closed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using SDACommon;

namespace MacroIDE
{
    class Program
    {
        static int Main()
        {
            // Mono's HTTP remoting channel keeps the connection of each call it made (here: the events raised to
            // the client): no limit on their number.
            ServicePointManager.DefaultConnectionLimit = int.MaxValue;
            var properties = new Hashtable { ["port"] = 21372, ["bindTo"] = "127.0.0.1" };
            // Delegates to the client's event wrapper come in as arguments: full deserialization.
            var server = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            ChannelServices.RegisterChannel(new HttpChannel(properties, new BinaryClientFormatterSinkProvider(), server), false);
            var factory = new Factory();
            RemotingServices.Marshal(factory, "SharpDevelop");
            Console.WriteLine("IDE: serving http://127.0.0.1:21372/SharpDevelop in process " + System.Diagnostics.Process.GetCurrentProcess().Id);
            factory.IDE.Closed.WaitOne();
            // Lets the answer to Close reach the client before the process ends.
            Thread.Sleep(300);
            return 0;
        }
    }

    class Factory : MarshalByRefObject, ISharpDeveopIDEFactory
    {
        internal readonly IDE IDE = new IDE();

        public ISharpDeveopIDE GetSDAHost()
        {
            IDE.ActiveWindow();
            return IDE;
        }

        public override object InitializeLifetimeService() => null;
    }

    class IDE : MarshalByRefObject, ISharpDeveopIDE
    {
        internal readonly ManualResetEvent Closed = new ManualResetEvent(false);
        private ProjectInfo project;
        private readonly List<string> methods = new List<string>();
        private readonly HashSet<string> breakpoints = new HashSet<string>();
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>();
        private string language;
        private string currentMethod;
        private int debuggee;

        public event BuildStartedEventHandler BuildStarted;
        public event BuildFinishedEventHandler BuildFinished;
        public event DebugStartingEventHandler DebugStarting;
        public event DebugStoppedEventHandler DebugStopped;
        public event IDEClosedEventHandler IDEClosed;

        public bool Visible { get; set; }
        public bool IsDirty { get; private set; }
        public bool IsDebugging => debuggee != 0;

        static void Log(string text) => Console.WriteLine("IDE: " + text);

        public bool NewProject(ProjectInfo projectInfo)
        {
            Log("new " + projectInfo.ProjectType + " project " + projectInfo.ProjectName + " in " + projectInfo.SolutionPath);
            return Load(projectInfo, true);
        }

        public bool OpenProject(ProjectInfo projectInfo)
        {
            Log("open project " + projectInfo.SolutionFilePath);
            return Load(projectInfo, false);
        }

        bool Load(ProjectInfo projectInfo, bool created)
        {
            if (projectInfo.ProjectType == ProjectType.Unknown || string.IsNullOrEmpty(projectInfo.ProjectName))
                return false;
            project = projectInfo;
            methods.Clear();
            breakpoints.Clear();
            currentMethod = null;
            IsDirty = created;
            return true;
        }

        public void BuildProject()
        {
            Log("build " + (project == null ? "(no project)" : project.ProjectName + " with " + methods.Count + " method(s)"));
            BuildStarted?.Invoke();
            BuildFinished?.Invoke(project != null);
        }

        public bool NewMethod(string methodName)
        {
            Log("new method " + methodName);
            if (project == null || methods.Contains(methodName))
                return false;
            methods.Add(methodName);
            currentMethod = methodName;
            IsDirty = true;
            return true;
        }

        public bool DeleteMethod(string methodName)
        {
            Log("delete method " + methodName);
            if (!methods.Remove(methodName))
                return false;
            breakpoints.Remove(methodName);
            if (currentMethod == methodName)
                currentMethod = null;
            IsDirty = true;
            return true;
        }

        public bool JumpToMethod(string methodName)
        {
            Log("jump to " + (project == null ? methodName : project.GetMethodDotNetName(methodName)));
            if (!methods.Contains(methodName))
                return false;
            currentMethod = methodName;
            return true;
        }

        public void Attach(int processId)
        {
            Log("attach to process " + processId);
            debuggee = processId;
            DebugStarting?.Invoke();
        }

        public void Detach()
        {
            Log("detach");
            if (debuggee == 0)
                return;
            debuggee = 0;
            DebugStopped?.Invoke();
        }

        public void SetProperty(string propertyName, string newValue)
        {
            Log("property " + propertyName + " = " + newValue);
            properties[propertyName] = newValue;
        }

        public void SetLanguage(string languageCode)
        {
            Log("language " + languageCode);
            language = languageCode;
        }

        public void AddBreakpoint(string methodName)
        {
            Log("breakpoint at " + methodName + (methods.Contains(methodName) && breakpoints.Add(methodName) ? "" : " (none set)"));
        }

        public void RemoveBreakpoint(string methodName)
        {
            Log("breakpoint removed at " + methodName + (breakpoints.Remove(methodName) ? "" : " (there was none)"));
        }

        public void SaveAll()
        {
            Log("save all");
            IsDirty = false;
        }

        // A dirty project is saved first unless the close is forced.
        public void Close(bool force)
        {
            Log("close" + (force ? " (forced)" : ""));
            if (IsDirty && !force)
                SaveAll();
            if (IsDebugging)
                Detach();
            IDEClosed?.Invoke();
            Closed.Set();
        }

        public void ActiveWindow()
        {
            Visible = true;
        }

        public override object InitializeLifetimeService() => null;
    }
}
