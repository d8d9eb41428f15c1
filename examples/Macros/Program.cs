using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using c;
using SDACommon;

// Example of 001 and 007, the macro helpers and the macro IDE's client:
//   MacrosExample generate <name> [indent]            writes an empty macro method in C#, VB.NET, Python and Ruby
//   MacrosExample names <name>...                      whether each name is a valid macro name in C# and in VB.NET
//   MacrosExample ide [IDE program]                    starts the macro IDE (default: MacroIDE.exe beside this
//                                                      example) and drives a macro project: new project, methods,
//                                                      build with its events, debugging, close
//   MacrosExample python <file> <class> [excluded]...  lists and runs the macros of a class of a Python macro file
class Program
{
    static int Main(string[] args)
    {
        if (args.Length == 0 || (args[0] != "ide" && args.Length < 2))
        {
            Console.WriteLine("usage: MacrosExample generate|names|ide|python ...");
            return 2;
        }
        switch (args[0])
        {
            case "generate":
                var generators = new Dictionary<string, MacroMethodGenerator>
                {
                    ["C#"] = new CSMacroMethodGenerator(),
                    ["VB.NET"] = new VBNETMacroMethodGenerator(),
                    ["Python"] = new PythonMacroMethodGenerator(),
                    ["Ruby"] = new RubyMacroMethodGenerator(),
                };
                var writer = new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true };
                foreach (var generator in generators)
                {
                    Console.WriteLine(generator.Key + " (comments start with " + generator.Value.getCommentSymbol() + "):");
                    generator.Value.generate(writer, args[1], args.Length > 2 ? args[2] : "", "");
                }
                return 0;
            case "names":
                for (int i = 1; i < args.Length; i++)
                    Console.WriteLine(args[i] + ": C# " + Valid(args[i], true) + ", VB.NET " + Valid(args[i], false));
                return 0;
            case "ide":
                return Ide(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MacroIDE.exe"));
            case "python":
                IScriptEngine engine = ScriptEngineManager.PythonEngine;
                engine.SetSearchPaths(new[] { Path.GetDirectoryName(Path.GetFullPath(args[1])) });
                engine.ExecuteFile(args[1]);
                object macros = engine.CreateInstance(args[2]);
                var excluded = new List<string>(args).GetRange(3, args.Length - 3);
                foreach (string macro in engine.GetMacros(args[2], macros, excluded))
                    Console.WriteLine("macro " + macro + " -> " + engine.InvokeMember(macros, macro));
                return 0;
        }
        Console.WriteLine("unknown command " + args[0]);
        return 2;
    }

    static string Valid(string name, bool isCSharp) => MacroInteropUtilities.IsValidMacroIdentifier(name, isCSharp) ? "valid" : "invalid";

    static int Ide(string program)
    {
        // Mono's HTTP remoting channel keeps the connection of each call it made: no limit on their number.
        ServicePointManager.DefaultConnectionLimit = int.MaxValue;
        SDAClient.SetSDAExePath(program);
        ISharpDeveopIDE ide = Connect();
        int process = SDAClient.GetSDAProcessId();
        Console.WriteLine("IDE process " + process + " (" + Process.GetProcessById(process).ProcessName + "), visible: " + ide.Visible);

        // The IDE raises its events to the wrapper, which lives here and raises them to our handlers.
        var events = new SharpDevelopIDEEventWrapper();
        ide.BuildStarted += events.StartBuild;
        ide.BuildFinished += events.EndBuild;
        ide.DebugStarting += events.StartDebug;
        ide.DebugStopped += events.StopDebug;
        ide.IDEClosed += events.CloseIDE;
        events.BuildStarted += () => Console.WriteLine("event: build started");
        events.BuildFinished += success => Console.WriteLine("event: build finished, success: " + success);
        events.DebugStarting += () => Console.WriteLine("event: debugging starts");
        events.DebugStopped += () => Console.WriteLine("event: debugging stopped");
        events.IDEClosed += () => Console.WriteLine("event: IDE closed");

        string folder = Path.Combine(Path.GetTempPath(), "MacroProject");
        var project = new ProjectInfo
        {
            IsApplication = true,
            ProjectType = ProjectType.CSharp,
            ProjectName = "MacroProject",
            SolutionName = "MacroProject",
            SolutionPath = folder,
            ProjectPath = folder,
            SolutionFilePath = Path.Combine(folder, "MacroProject.sln"),
            StartupClass = "MacroProject.ThisApplication",
        };
        Console.WriteLine("new project: " + ide.NewProject(project));
        Console.WriteLine("new method Macro1: " + ide.NewMethod("Macro1"));
        Console.WriteLine("new method Macro1 again: " + ide.NewMethod("Macro1"));
        Console.WriteLine("new method Macro2: " + ide.NewMethod("Macro2"));
        Console.WriteLine("jump to Macro1: " + ide.JumpToMethod("Macro1"));
        Console.WriteLine("delete Macro2: " + ide.DeleteMethod("Macro2") + ", jump to Macro2: " + ide.JumpToMethod("Macro2"));
        ide.SetLanguage("ENU");
        ide.SetProperty("OutputPath", Path.Combine(folder, "bin"));
        ide.AddBreakpoint("Macro1");
        Console.WriteLine("dirty: " + ide.IsDirty);
        ide.BuildProject();
        ide.Attach(Process.GetCurrentProcess().Id);
        Console.WriteLine("debugging: " + ide.IsDebugging);
        ide.Detach();
        ide.RemoveBreakpoint("Macro1");
        ide.SaveAll();
        Console.WriteLine("dirty after save: " + ide.IsDirty);
        ide.Visible = false;
        Console.WriteLine("asked again, visible: " + SDAClient.GetSharpDevelopIDE().Visible + ", same process: " + (SDAClient.GetSDAProcessId() == process));
        ide.Close(false);
        return 0;
    }

    // Under Mono, WaitForInputIdle does not wait until the IDE listens, so the first call can come too early;
    // SDAClient keeps the process it started, and asking again reaches it once it listens.
    static ISharpDeveopIDE Connect()
    {
        for (int attempt = 1; ; attempt++)
        {
            try
            {
                return SDAClient.GetSharpDevelopIDE();
            }
            catch (Exception) when (attempt < 100 && SDAClient.GetSDAProcessId() != 0)
            {
                Thread.Sleep(100);
            }
        }
    }
}
