using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.REX.Framework;
using REX.Common;
using REX.Controls.Forms;
using REX.Controls.Forms.CREXToolbox;
using REX.Example;
using Xunit;
using Application = REX.Example.Application;
using Control = System.Windows.Forms.Control;

namespace REX.Tests
{
    // 017: through the example extension (examples/Extension), started by its host commands
    // through REXDirectRevitExecute on a stand-in document, as the host runner joins them.
    public class ExtensionTests
    {
        internal static readonly string Template = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..",
            "examples", "Host", "Templates", "English", "Structural Analysis-DefaultMetric.rte"));
        static readonly System.Text.Encoding Latin1 = System.Text.Encoding.GetEncoding(28591);
        static readonly string Settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "settings.xml");

        // What a run left: the command's result, the messages shown (their windows closed), what it printed, and
        // whether its form opened.
        internal class Run
        {
            internal Result Result;
            internal readonly List<string> Messages = new List<string>();
            internal string Output;
            internal bool FormShown;
        }

        internal static ExternalCommandData Host(bool metric = true)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rvt");
            File.WriteAllText(path, File.ReadAllText(Template).Replace("Units = text METRIC", metric ? "Units = text METRIC" : "Units = text IMPERIAL"));
            var application = new Autodesk.Revit.ApplicationServices.Application();
            var ui = new UIApplication(application);
            ui.ActiveUIDocument = new UIDocument(application.OpenDocumentFile(path), ui);
            return new ExternalCommandData(ui);
        }

        // Runs an action while a timer closes the message boxes it opens (keeping their text) and hands the
        // extension's form, once shown, to onForm.
        internal static Run Pump(Func<Result> action, Action<MainForm> onForm = null)
        {
            var run = new Run();
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.GetType().Name == "MessageBoxForm")
                        {
                            run.Messages.Add(form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form) as string);
                            form.Close();
                        }
                        else if (form is MainForm main && form.Visible && !run.FormShown)
                        {
                            run.FormShown = true;
                            onForm?.Invoke(main);
                        }
                    }
                };
                timer.Start();
                try { run.Result = action(); } finally { Console.SetOut(console); }
            }
            run.Output = output.ToString();
            return run;
        }

        internal static Run Start(IExternalCommand command, bool metric = true, Action<MainForm> onForm = null) => Start(command, Host(metric), onForm);

        internal static Run Start(IExternalCommand command, ExternalCommandData data, Action<MainForm> onForm = null)
        {
            string message = "";
            return Pump(() => command.Execute(data, ref message, new ElementSet()), onForm);
        }

        internal static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        internal static void Press(Form form, string button) => Find<Button>(form, button).PerformClick();

        // The form opens with its pages in the toolbox; picking one switches the page; OK runs the extension
        // and succeeds, Cancel gives Cancelled.
        [Fact]
        public void FormShowsItsPagesAndOkRunsIt()
        {
            string current = null;
            Run ok = Start(new Command(), onForm: form =>
            {
                Find<NumericUpDown>(form, "Count").Value = 3;
                HostToolbox toolbox = Find<HostToolbox>(form, REXUI.NameToolbox);
                Assert.Equal(new[] { "Beam", "Result" }, toolbox.Categories.Single().Items.Select(i => i.Text));
                toolbox.Categories.Single().Items[1].Select();
                current = form.ThisExtension.Layout.Current.Name;
                Press(form, "OK");
            });
            Assert.Equal("Result", current);
            Assert.Equal(Result.Succeeded, ok.Result);
            Assert.Contains("B1: 3 x 6 m = 18 m", ok.Output);

            Run cancel = Start(new Command(), onForm: form => Press(form, "Cancel"));
            Assert.True(cancel.FormShown);
            Assert.Equal(Result.Cancelled, cancel.Result);
            Assert.DoesNotContain("B1:", cancel.Output);
        }

        // Cancel after a run gives Cancelled, and the host's events no longer reach the extension.
        [Fact]
        public void CancelAfterARunIsCancelled()
        {
            ExternalCommandData data = Host();
            string message = "";
            Run run = Pump(() =>
            {
                Result result = new Command().Execute(data, ref message, new ElementSet());
                data.Application.ActiveUIDocument.Document.SaveAs(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rvt"), new SaveAsOptions());
                return result;
            }, form =>
            {
                var command = new REXCommand(REXCommandType.rxCommRun);
                form.ThisExtension.Command(ref command);
                Press(form, "Cancel");
            });
            Assert.Contains("B1: 1 x 6 m = 6 m", run.Output);
            Assert.Equal(Result.Cancelled, run.Result);
            Assert.DoesNotContain("event", run.Output);
        }

        // The run context of the host runs the extension without its form.
        [Fact]
        public void HostRunContextRunsWithoutTheForm()
        {
            Run run = Start(new RunCommand());
            Assert.False(run.FormShown);
            Assert.Equal(Result.Succeeded, run.Result);
            Assert.Contains("B1: 1 x 6 m = 6 m", run.Output);
        }

        // The host's unit feeder sets the engine's length unit from the document's display units.
        [Theory]
        [InlineData(true, "6.00 m")]
        [InlineData(false, "20' - 0\"")]
        public void SpanShowsInTheDocumentsUnits(bool metric, string shown)
        {
            string text = null;
            Start(new Command(), metric, form =>
            {
                text = Find<REXUnitEditBox>(form, "Span").Text;
                Press(form, "Cancel");
            });
            Assert.Equal(shown, text);
        }

        // An extension run without its form, for its data and system.
        internal static Extension Ran(out Data data)
        {
            var application = new Application();
            string message = "";
            Pump(() => new REXDirectRevitExecute(application).Execute(Host(true), ref message, new ElementSet(),
                REXMode.API, REXControlMode.API, REXInterfaceType.REX_REVIT.ToString(), null));
            var extension = (Extension)application.GetExtension();
            data = (Data)extension.GetData();
            return extension;
        }

        // The data file holds the data, then the results, each behind its versioned header; the values come
        // back from the file, from a string, from a template and from the data stack.
        [Fact]
        public void DataComeBackFromFileStringTemplateAndStack()
        {
            Extension extension = Ran(out Data data);
            REXSystem system = extension.System;
            data.Count = 3;
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rxd");
            Assert.True(system.SaveToFile(file));
            using (var reader = new BinaryReader(File.OpenRead(file)))
            {
                Assert.Equal(unchecked((int)0x80000001), reader.ReadInt32());   // version 1 with the header marker
                Assert.Equal(6, reader.ReadInt32());                            // the header's own version
            }
            data.Count = 9;
            Assert.True(system.LoadFromFile(file));
            Assert.Equal(3, data.Count);

            string[] text = null;
            Assert.True(system.SaveToStringEx(ref text, REXSystem.DataOperationType.All));
            data.Count = 9;
            Assert.True(system.LoadFromStringEx(ref text, REXSystem.DataOperationType.All));
            Assert.Equal(3, data.Count);
            string[] added = { "a" }, empty = null;
            Assert.True(system.MergeStrings(ref added, ref empty));
            Assert.Equal(new[] { "<@#SEP#@>a" }, empty);

            Assert.True(extension.OnSaveTemplate());
            Assert.True(File.Exists((string)extension.Context.Extension.References["REX_TemplatePath"]));
            data.Count = 9;
            Assert.True(extension.OnLoadTemplate());
            Assert.Equal(3, data.Count);

            Assert.True(system.DataStackPush(REXSystem.DataOperationType.All, REXExtensionData.DataMode.ModeObject));
            data.Count = 9;
            Assert.True(system.DataStackPop(REXSystem.DataOperationType.All, REXExtensionData.DataMode.ModeObject));
            Assert.Equal(3, data.Count);
            Assert.False(system.DataStackPop(REXSystem.DataOperationType.All, REXExtensionData.DataMode.ModeObject));
        }

        // A file of another extension, or of a newer version of this one, is refused with the engine's text.
        [Theory]
        [InlineData("other", REXExtensionData.OperationStatus.OperationStatusBadExtension, "The file is not a file of this extension.")]
        [InlineData("newer", REXExtensionData.OperationStatus.OperationStatusNewExtension, "The data were saved by a newer version of this extension.")]
        public void FilesNotOfThisExtensionAreRefused(string kind, REXExtensionData.OperationStatus status, string message)
        {
            Extension extension = Ran(out Data data);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rxd");
            Assert.True(extension.System.SaveToFile(file));
            byte[] bytes = File.ReadAllBytes(file);
            if (kind == "newer")
                bytes[0] = 2;
            else
                bytes = Latin1.GetBytes(Latin1.GetString(bytes).Replace("ExtensionExample", "OtherExtensionXY"));
            File.WriteAllBytes(file, bytes);
            data.Count = 9;
            Run load = Pump(() => extension.System.LoadFromFile(file) ? Result.Succeeded : Result.Failed);
            Assert.Equal(Result.Failed, load.Result);
            Assert.Equal(status, data.Status);
            Assert.Equal(9, data.Count);
            Assert.Equal(new[] { message }, load.Messages);
        }

        // The settings decide whether the extension runs in this host and whether it shows its form.
        [Theory]
        [InlineData("<context name=\"REX_REVIT\" supported=\"false\" />", false, "Cancelled", "This extension does not run in this program.")]
        [InlineData("<userinterface supported=\"false\" /><context name=\"REX_REVIT\" supported=\"true\" />", false, "Succeeded", null)]
        public void SettingsDecideWhetherAndHowItRuns(string control, bool formShown, string result, string message)
        {
            string shipped = File.ReadAllText(Settings);
            File.WriteAllText(Settings, "<ROXML><settings><control>" + control + "</control></settings></ROXML>");
            try
            {
                Run run = Start(new Command(), onForm: form => Press(form, "Cancel"));
                Assert.Equal(formShown, run.FormShown);
                Assert.Equal(result, run.Result.ToString());
                Assert.Equal(message == null ? new string[0] : new[] { message }, run.Messages);
            }
            finally
            {
                File.WriteAllText(Settings, shipped);
            }
        }

        // A context's attributes: form mode, parameters, architecture and languages.
        [Fact]
        public void SettingsContextsAreParsed()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "settings.xml"), "<ROXML><settings><control><languages supported=\"false\" />" +
                "<context name=\"REX_ROBOT\" supported=\"true\" form=\"non-modal\" parameters=\"false\" languages=\"en-US;fr-FR\" />" +
                "<context name=\"IntACad\" supported=\"true\" form=\"control\" architecture=\"x86\" /></control></settings></ROXML>");
            var context = new REXContext();
            context.Product.VersionName = REXConst.ENG_DedicatedVersionName;
            var settings = new REXExtensionBaseSettings(context);
            Assert.True(settings.LoadSettings(folder));
            Assert.True(settings.Languages.Valid);
            Assert.False(settings.Languages.Supported);
            Assert.False(settings.UserInterface.Valid);
            REXExtensionSettingsContext robot = settings.FindContext("rex_robot");
            Assert.Equal(REXControlMode.NonModal, robot.ControlMode);
            Assert.False(robot.Parameters);
            Assert.True(robot.CheckLanguage("fr-FR"));
            Assert.False(robot.CheckLanguage("de-DE"));
            REXExtensionSettingsContext cad = settings.FindContext("IntACad");
            Assert.Equal(REXControlMode.Control, cad.ControlMode);
            Assert.True(cad.Parameters);
            Assert.False(cad.Supported);   // an x86 context on this x64 process
            Assert.Null(settings.FindContext("REX_REVIT"));
        }

        // An assembly in a folder the extension adds is resolved; the helper proxies reach the
        // catalogue database, the system paths and the report document.
        [Fact]
        public void ResolverAndHelperProxiesReachTheirLibraries()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            var name = new AssemblyName("Helper" + Guid.NewGuid().ToString("N"));
            AssemblyBuilder builder = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, folder);
            builder.DefineDynamicModule(name.Name, name.Name + ".dll");
            builder.Save(name.Name + ".dll");
            REXSharedAssemblies.AdditionalDllPaths.Add(folder);
            REXSharedAssemblies.Initialize();
            Assert.Equal(folder, Path.GetDirectoryName(Assembly.Load(name.Name).Location));

            var database = new REX.Common.DbRoot.DbDatabaseClass();
            database.Interface.Source.FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Catalogues", "Sections", "EUROPRO.xml");
            Assert.Contains("Shape", Enumerable.Range(0, database.Interface.TablesCount).Select(database.Interface.TableName));
            database.Release();

            var paths = new REX.Common.Syspaths.REP();
            paths.Interface.InitProductByEnum(syspathsLib.SYSNProductEnum.SYSNROBOTOFFICE);
            paths.Interface.Init();
            paths.Interface.Repert((int)syspathsLib.SYSNPathTypeDataFiles.UM_SECTIONS, (int)syspathsLib.SYSNPaths.SYSN_DATA, "", out string sections);
            Assert.True(Directory.Exists(sections));

            Extension extension = Ran(out Data data);
            Assert.Same(extension.ROHTMLDocument(), extension.ROHTMLDocument());
            Assert.Equal((short)extension.ThisContext.Control.Language, extension.ROHTMLDocument().Language);
            extension.ROHTMLReleaseDocument();
        }
    }
}
