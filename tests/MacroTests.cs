using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using Autodesk.Revit.UI;
using c;
using ICSharpCode.SharpDevelop.Gui;
using ICSharpCode.SharpDevelop.Project;
using Microsoft.Build.Framework;
using SDACommon;
using Xunit;

namespace REX.Tests
{
    // 001 and 007: macro methods, macro helpers, build logger, the macro IDE driven by the
    // example, script engines, assembly resolve scopes, the headless workbench.
    public class MacroTests
    {
        static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", ".."));

        // A macro document writing comments for a generator's language.
        class Document : MacroDocument
        {
            public Document(MacroMethodGenerator generator) : base(generator) { }
            public string Comment(string line) => surroundCodeWithSingleLineComment(line);
        }

        static string Generate(MacroMethodGenerator generator, string indent, string code)
        {
            var stream = new MemoryStream();
            using (var writer = new StreamWriter(stream))
                generator.generate(writer, "Macro1", indent, code);
            return Encoding.UTF8.GetString(stream.ToArray()).Replace("\r\n", "\n");
        }

        [Fact]
        public void GeneratorsWriteAMacroMethodInTheirLanguage()
        {
            Assert.Equal("  \tpublic void Macro1()\n  \t{\n  \t\tRun();\n  \t}\n", Generate(new CSMacroMethodGenerator(), "  ", "Run();"));
            Assert.Equal("  \tPublic Sub Macro1()\n  \t\tRun()\n  \tEnd Sub\n", Generate(new VBNETMacroMethodGenerator(), "  ", "Run()"));
            Assert.Equal("      def Macro1(self):\n          run()\n", Generate(new PythonMacroMethodGenerator(), "  ", "run()"));
            Assert.Equal("  \tpublic\n  \tdef Macro1\n  \t\trun\n  \tend\n", Generate(new RubyMacroMethodGenerator(), "  ", "run"));
            Assert.Equal("//x = 1", new Document(new CSMacroMethodGenerator()).Comment("x = 1"));
            Assert.Equal("'x = 1", new Document(new VBNETMacroMethodGenerator()).Comment("x = 1"));
            Assert.Equal("#x = 1", new Document(new PythonMacroMethodGenerator()).Comment("x = 1"));
            Assert.Equal("#x = 1", new Document(new RubyMacroMethodGenerator()).Comment("x = 1"));
        }

        [Fact]
        public void GeneratorsIndentOneLevelAndPythonPassesAnEmptyBody()
        {
            Assert.Equal("\tpublic void Macro1()\n\t{\n\t\t\n\t}\n", Generate(new CSMacroMethodGenerator(), "", ""));
            Assert.Equal("    def Macro1(self):\n        pass\n", Generate(new PythonMacroMethodGenerator(), "", "  "));
            Assert.Equal("#", new Document(new PythonMacroMethodGenerator()).Comment(""));
        }

        public class MacroBase
        {
            public void Startup() { }
            public int Count => 0;
            protected void Hidden() { }
        }

        public class Macros : MacroBase
        {
            public void Macro1() { }
        }

        [Fact]
        public void MacroHelpersCheckNamesListMethodsCreateHostObjectsAndDelete()
        {
            Assert.True(MacroInteropUtilities.IsValidIdentifier("Macro1", true));
            Assert.False(MacroInteropUtilities.IsValidMacroIdentifier("class", true));

            List<string> names = MacroInteropUtilities.GetBaseTypeMethodNames(typeof(Macros));
            Assert.Contains("Startup", names);
            Assert.Contains("Count", names);
            Assert.Contains("ToString", names);
            Assert.DoesNotContain("Macro1", names);
            Assert.DoesNotContain("Hidden", names);

            Assert.NotNull(typeof(UIApplication).Assembly);
            var application = new Autodesk.Revit.ApplicationServices.Application();
            var ui = Assert.IsType<UIApplication>(MacroInteropUtilities.CreateUIApplication(application));
            Assert.Same(application, ui.Application);
            Autodesk.Revit.DB.Document document = application.NewProjectDocument("");
            Assert.Same(document, Assert.IsType<UIDocument>(MacroInteropUtilities.CreateUIDocument(document)).Document);

            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "sub")).Parent.FullName;
            string file = Path.Combine(folder, "sub", "Macro.cs");
            File.WriteAllText(file, "");
            File.SetAttributes(file, FileAttributes.ReadOnly);
            new DirectoryInfo(Path.Combine(folder, "sub")).Attributes |= FileAttributes.ReadOnly;
            MacroUtils.DeleteDirectory(folder, 3);
            Assert.False(Directory.Exists(folder));
            file = Path.GetTempFileName();
            File.SetAttributes(file, FileAttributes.ReadOnly);
            MacroUtils.DeleteFile(file, 3);
            Assert.False(File.Exists(file));

            // A created project is set to build for this process's platform.
            string projectFile = Path.GetTempFileName();
            var project = new MSBuildBasedProject(new ProjectLoadInformation(new Solution(null), projectFile, "Macros"));
            MacroInteropUtilities.OnProjectCreated(null, new ProjectEventArgs(project));
            Assert.Contains("'$(Platform)' == 'AnyCPU'", File.ReadAllText(projectFile));
            Assert.Contains("<PlatformTarget>" + (Environment.Is64BitProcess ? "x64" : "x86") + "</PlatformTarget>", File.ReadAllText(projectFile));
        }

        [Theory]
        [InlineData("Macro1", true, true)]
        [InlineData("Class", true, false)]
        [InlineData("class", false, false)]
        [InlineData("1Macro", false, false)]
        [InlineData("My Macro", false, false)]
        public void MacroNamesAreCheckedPerLanguage(string name, bool csharp, bool vb)
        {
            Assert.Equal(csharp, MacroInteropUtilities.IsValidMacroIdentifier(name, true));
            Assert.Equal(vb, MacroInteropUtilities.IsValidMacroIdentifier(name, false));
            Assert.Equal(vb, MacroInteropUtilities.IsValidIdentifier(name, false));
        }

        // The events of a build as the build engine raises them to its loggers.
        class Build : IEventSource
        {
            public event BuildMessageEventHandler MessageRaised;
            public event BuildErrorEventHandler ErrorRaised;
            public event BuildWarningEventHandler WarningRaised;
            public event Microsoft.Build.Framework.BuildStartedEventHandler BuildStarted;
            public event Microsoft.Build.Framework.BuildFinishedEventHandler BuildFinished;
            public event ProjectStartedEventHandler ProjectStarted;
            public event ProjectFinishedEventHandler ProjectFinished;
            public event TargetStartedEventHandler TargetStarted;
            public event TargetFinishedEventHandler TargetFinished;
            public event TaskStartedEventHandler TaskStarted;
            public event TaskFinishedEventHandler TaskFinished;
            public event CustomBuildEventHandler CustomEventRaised;
            public event BuildStatusEventHandler StatusEventRaised;
            public event AnyEventHandler AnyEventRaised;

            public void Run()
            {
                TaskStarted?.Invoke(this, new TaskStartedEventArgs("", "", "Macros.csproj", "Macros.csproj", "Csc"));
                MessageRaised?.Invoke(this, new BuildMessageEventArgs("compiling", "", "Csc", MessageImportance.High));
                ErrorRaised?.Invoke(this, new BuildErrorEventArgs("", "CS1002", "ThisApplication.cs", 12, 5, 0, 0, "; expected", "", "Csc"));
                WarningRaised?.Invoke(this, new BuildWarningEventArgs("", "CS0168", "ThisApplication.cs", 8, 9, 0, 0, "The variable 'x' is declared but never used", "", "Csc"));
                WarningRaised?.Invoke(this, new BuildWarningEventArgs("", "MSB3277", "", 0, 0, 0, 0, "Conflicts between versions", "", "ResolveAssemblyReference"));
            }
        }

        [Fact]
        public void BuildLoggerCollectsErrorsAndWarningsOneLineEach()
        {
            var logger = new f.BuildLogger();
            var build = new Build();
            logger.Initialize(build);
            build.Run();
            Assert.Equal("Csc", logger.m_activeTaskName);
            Assert.Equal(new[]
            {
                "ThisApplication.cs(12,5): error CS1002: ; expected",
                "ThisApplication.cs(8,9): warning CS0168: The variable 'x' is declared but never used",
                "warning MSB3277: Conflicts between versions",
                "",
            }, logger.ErrorMessage.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None));
        }

        [Fact]
        public void ExampleDrivesTheMacroIDE()
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(Root, "bin", "MacrosExample.exe") + "\" ide")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            var lines = new List<string>();
            using (Process example = Process.Start(start))
            {
                example.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
                example.BeginOutputReadLine();
                if (!example.WaitForExit(60000))
                    example.Kill();
                // The IDE ends when it is closed; one that a failed run left is ended here.
                string started;
                lock (lines)
                    started = lines.FirstOrDefault(l => l.StartsWith("IDE process "));
                if (started != null)
                    try
                    {
                        using (Process ide = Process.GetProcessById(int.Parse(started.Split(' ')[2])))
                            if (!ide.WaitForExit(5000))
                                ide.Kill();
                    }
                    catch (ArgumentException)
                    {
                    }
                example.WaitForExit();
                Assert.Equal(0, example.ExitCode);
            }
            string output = string.Join("\n", lines);
            int Line(string text)
            {
                int index = lines.IndexOf(text);
                Assert.True(index >= 0, text + " not in\n" + output);
                return index;
            }
            string process = lines.First(l => l.StartsWith("IDE process ")).Split(' ')[2];
            Line("IDE: serving http://127.0.0.1:21372/SharpDevelop in process " + process);
            Assert.True(Line("IDE: new CSharp project MacroProject in " + Path.Combine(Path.GetTempPath(), "MacroProject")) < Line("new project: True"));
            Line("new method Macro1: True");
            Line("new method Macro1 again: False");
            Line("IDE: jump to MacroProject.ThisApplication.Macro1");
            Line("delete Macro2: True, jump to Macro2: False");
            Line("dirty: True");
            Assert.True(Line("IDE: build MacroProject with 1 method(s)") < Line("event: build started"));
            Assert.True(Line("event: build started") < Line("event: build finished, success: True"));
            Assert.True(Line("event: debugging starts") < Line("debugging: True"));
            Assert.True(Line("debugging: True") < Line("event: debugging stopped"));
            Line("dirty after save: False");
            Line("asked again, visible: True, same process: True");
            Assert.True(Line("IDE: close") < Line("event: IDE closed"));
        }

        [Fact]
        public void ScriptEnginesRunMacros()
        {
            IScriptEngine python = ScriptEngineManager.PythonEngine;
            string file = Path.Combine(Root, "examples", "Macros", "SampleMacros.py");
            python.SetSearchPaths(new[] { Path.GetDirectoryName(file) });
            python.ExecuteFile(file);
            object macros = python.CreateInstance("ThisApplication");
            Assert.Equal(new[] { "Area", "Hello" }, python.GetMacros("ThisApplication", macros, new List<string> { "module_startup" }));
            Assert.Equal(0.15, (double)python.InvokeMember(macros, "Area"), 10);
            Assert.Equal("hello", python.InvokeMember(macros, "Hello"));

            IScriptEngine ruby = ScriptEngineManager.RubyEngine;
            Assert.Contains("No Ruby engine", Assert.Throws<NotSupportedException>(() => ruby.ExecuteFile("macros.rb")).Message);
        }

        // Saves an assembly with a type in a folder under a file name.
        static string Emit(string folder, string name, string file, string typeName)
        {
            var assemblyName = new AssemblyName(name);
            AssemblyBuilder builder = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Save, folder);
            builder.DefineDynamicModule(name, file).DefineType(typeName, TypeAttributes.Public).CreateType();
            builder.Save(file);
            return builder.FullName;
        }

        static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        static string NewName() => "Addin" + Guid.NewGuid().ToString("N");

        [Fact]
        public void ResolveScopesLoadFromTheirFolderUntilDisposed()
        {
            string folder = NewFolder();
            foreach (Func<IDisposable> open in new Func<IDisposable>[]
            {
                () => new SDACommon.AssemblyResolveScope(folder),
                () => new f.AssemblyResolveScope(folder, NewFolder()),
                () => new d.SDAAssemblyResolver(folder),
            })
            {
                string inScope = NewName(), after = NewName();
                inScope = Emit(folder, inScope, inScope + ".dll", "A");
                after = Emit(folder, after, after + ".dll", "A");
                using (open())
                    Assert.NotNull(Assembly.Load(inScope).GetType("A"));
                Assert.Throws<FileNotFoundException>(() => Assembly.Load(after));
            }
        }

        [Fact]
        public void ResolversSearchTheirFoldersAndExtensionsInOrder()
        {
            // 007's scope: a .dll before an .exe of the same name.
            string folder = NewFolder(), name = NewName();
            Emit(folder, name, name + ".exe", "FromExe");
            string fullName = Emit(folder, name, name + ".dll", "FromDll");
            using (new SDACommon.AssemblyResolveScope(folder))
                Assert.NotNull(Assembly.Load(fullName).GetType("FromDll"));

            // 001's scope: the add-in folder before the macro IDE's, where an .exe comes before nothing.
            string addins = NewFolder(), ide = NewFolder();
            name = NewName();
            Emit(ide, name, name + ".dll", "FromIde");
            fullName = Emit(addins, name, name + ".exe", "FromAddin");
            using (new f.AssemblyResolveScope(addins, ide))
                Assert.NotNull(Assembly.Load(fullName).GetType("FromAddin"));

            // 001's resolver of the IDE's folder: a .dll only, by a plain name too.
            name = NewName();
            Emit(ide, name, name + ".exe", "FromExe");
            string plain = NewName();
            Emit(ide, plain, plain + ".dll", "Plain");
            using (new d.SDAAssemblyResolver(ide))
            {
                Assert.Throws<FileNotFoundException>(() => Assembly.Load(name));
                Assert.NotNull(Assembly.Load(plain).GetType("Plain"));
            }
        }

        class View : IViewContent
        {
        }

        [Fact]
        public void HeadlessWorkbenchKeepsTheViewsShownUntilClosed()
        {
            Assert.False(new dummySynchronizeInvoke().InvokeRequired);
            if (Type.GetType("Mono.Runtime") != null)
            {
                // Mono has no WPF: the workbench's main window field has no type, so no workbench can be made.
                Assert.Contains("PresentationFramework", Assert.Throws<TypeLoadException>(() => new dummyWorkbench()).Message);
                return;
            }
            ShowAndClose();
        }

        // Initialize makes a WPF main window, which needs an STA thread: the view list it makes is set here.
        static void ShowAndClose()
        {
            var workbench = new dummyWorkbench { _viewContents = new List<IViewContent>() };
            var shown = new View();
            workbench.ShowView(shown, false);
            workbench.ShowView(new View(), true);
            workbench.ShowView(null, false);
            Assert.Equal(new IViewContent[] { shown }, workbench.ViewContentCollection);
            workbench.CloseAllViews();
            Assert.Empty(workbench.ViewContentCollection);
        }
    }
}
