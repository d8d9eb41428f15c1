using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.REX.Framework;
using REX.Common;
using REX.Common.Events.Revit;
using REX.Controls.Forms;
using REX.Example;
using RobotOM;
using Xunit;
using static REX.Tests.ExtensionTests;
using Application = REX.Example.Application;

namespace REX.Tests
{
    // 017: through the example extension: its data stored in host elements, the host's events it follows,
    // and its run in the analysis host's context.
    public class ExtensionHostTests
    {
        static ExternalCommandData Picking(Document document, int id)
        {
            var ui = new UIApplication(document.Application);
            ui.ActiveUIDocument = new UIDocument(document, ui);
            ui.ActiveUIDocument.Selection.SetElementIds(new[] { new ElementId(id) });
            return new ExternalCommandData(ui);
        }

        static string Saved(Document document)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rvt");
            document.SaveAs(path, new SaveAsOptions());
            return path;
        }

        // A run with an element picked stores the data in it; the saved document gives them back to a new run;
        // the clear run context removes them.
        [Fact]
        public void DataStoredInThePickedElementComeBackAndAreCleared()
        {
            Document document = Host().Application.ActiveUIDocument.Document;
            Run save = Start(new Command(), Picking(document, 2), form =>
            {
                Find<System.Windows.Forms.NumericUpDown>(form, "Count").Value = 4;
                Press(form, "OK");
            });
            Assert.Contains("saved to element 2", save.Output);

            Document reopened = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(Saved(document));
            Run load = Start(new RunCommand(), Picking(reopened, 2));
            Assert.Contains("loaded from element 2 (extension ExtensionExample)", load.Output);
            Assert.Contains("B1: 4 x 6 m = 24 m", load.Output);

            Assert.Equal(Result.Succeeded, Start(new ClearCommand(), Picking(reopened, 2)).Result);
            Run cleared = Start(new RunCommand(), Picking(reopened, 2));
            Assert.DoesNotContain("loaded from", cleared.Output);
            Assert.Contains("B1: 1 x 6 m = 6 m", cleared.Output);
        }

        // An element whose first parameter is text stores, loads back and clears like any other and keeps the text.
        [Fact]
        public void AnElementWhoseFirstParameterIsTextKeepsIt()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rvt");
            File.WriteAllText(path, File.ReadAllText(Template) + "element 90 FamilyInstance\n  Type = id 51\n  Category = category OST_StructuralFraming\n"
                + "  Location = line 0 0 3; 6 0 3\n  param Comments = text keep me\nend\n");
            Document document = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(path);
            Assert.Contains("saved to element 90", Start(new RunCommand(), Picking(document, 90)).Output);
            Document reopened = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(Saved(document));
            Assert.Contains("loaded from element 90", Start(new ClearCommand(), Picking(reopened, 90)).Output);
            Assert.DoesNotContain("loaded from", Start(new RunCommand(), Picking(reopened, 90)).Output);
            Assert.Equal("keep me", reopened.GetElement(new ElementId(90)).LookupParameter("Comments").AsString());
        }

        // The shared parameters of the installed parameter file are bound to the project's elements and hold
        // an extension's data, as projects of older versions keep them.
        [Fact]
        public void SharedParametersHoldTheDataOfOlderProjects()
        {
            Extension extension = Ran(out Data data);
            var parameters = new REX.Common.Revit.Parameters.REXParameters();
            Assert.True(parameters.Setup(extension));
            Document document = extension.Revit.ActiveDocument;
            Assert.NotNull(document.ProjectInformation.get_Parameter(new Guid("AE42A8AA-65D1-425b-904D-9CB09949ACD9")));
            Element level = document.GetElement(new ElementId(2));
            data.Count = 7;
            using (var transaction = new Transaction(document, "parameters"))
            {
                transaction.Start();
                Assert.True(parameters.SaveToHost(level));
                transaction.Commit();
            }
            data.Count = 1;
            Assert.True(parameters.LoadFromHost(level));
            Assert.Equal(7, data.Count);
            Element host = null;
            Assert.Equal(extension.OnGetExtensionName(REXExtensionNameContext.DataSerialization), parameters.GetExtensionIdFromElement(level, ref host));
        }

        // An object saved again under its name in an element replaces the one saved before.
        [Fact]
        public void AnObjectSavedAgainUnderItsNameReplacesTheOldOne()
        {
            Extension extension = Ran(out Data data);
            var storage = new REX.Common.Revit.Storage.REXStorage(extension);
            Document document = extension.Revit.ActiveDocument;
            Element level = document.GetElement(new ElementId(2));
            using (var transaction = new Transaction(document, "storage"))
            {
                transaction.Start();
                Assert.True(storage.SaveToHost(level, "note", "first"));
                Assert.True(storage.SaveToHost(level, "note", "second"));
                transaction.Commit();
            }
            Assert.Equal("second", storage.LoadFromHost(level, "note"));
            Element other = document.GetElement(new ElementId(1));
            Assert.True(new REX.Common.Revit.Storage.REXStorageExtensions(other, true).Exists(level));
            Assert.False(new REX.Common.Revit.Storage.REXStorageExtensions(level).Exists(other));
        }

        // The events asked for arrive in order with the changed element; after Detach nothing more arrives.
        [Fact]
        public void HostEventsReachTheExtensionUntilItDetaches()
        {
            var application = new Application();
            Document document = Host().Application.ActiveUIDocument.Document;
            string message = "";
            Run run = Pump(() => new REXDirectRevitExecute(application).Execute(Picking(document, 2), ref message, new ElementSet(),
                REXMode.API, REXControlMode.API, REXInterfaceType.REX_REVIT.ToString(), null));
            Run save = Pump(() => { Saved(document); return Result.Succeeded; });
            Assert.Equal(new[] { "event RevitElementModified 2", "saved to element 2" }, run.Output.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("event") || l.StartsWith("saved")));
            Assert.Equal("event RevitDocumentSavingAs\nevent RevitDocumentSavedAs\n", save.Output.Replace("\r", ""));

            application.GetExtension().Revit.Detach();
            Assert.Equal("", Pump(() => { Saved(document); return Result.Succeeded; }).Output);
        }

        // An event asked for in one document does not come from another, and comes once.
        [Fact]
        public void EventsAskedForInADocumentComeFromItAlone()
        {
            Extension extension = Ran(out Data data);
            extension.Revit.Detach();
            Document asked = extension.Revit.ActiveDocument, other = Host().Application.ActiveUIDocument.Document;
            var service = new REXRevitEventService(extension.Revit.UIApplication, extension);
            Assert.True(service.AddEventOn(REXEventType.RevitDocumentSavedAs, asked));
            Assert.Equal("", Pump(() => { Saved(other); return Result.Succeeded; }).Output);
            Assert.Equal("event RevitDocumentSavedAs\n", Pump(() => { Saved(asked); return Result.Succeeded; }).Output.Replace("\r", ""));
            // Asked for in the other document too, it still comes once.
            Assert.True(service.AddEventOn(REXEventType.RevitDocumentSavedAs, other));
            Assert.Equal("event RevitDocumentSavedAs\n", Pump(() => { Saved(asked); return Result.Succeeded; }).Output.Replace("\r", ""));
        }

        // In the analysis host's context the extension takes that host's language and units, and its data go into
        // and out of an object's parameters of that host.
        [Fact]
        public void AnalysisHostHandsItsLanguageUnitsAndParameters()
        {
            var robot = new RobotApplicationClass();
            ((RobotPreferencesClass)robot.Preferences).Language = 3;
            var units = (RobotUnitsClass)robot.Project.Preferences.Units;
            units.Set(new RobotUnitDataClass(IRobotUnitType.I_UT_LENGTH) { Name = "cm", Precision = 1 });
            units.Set(new RobotUnitDataClass(IRobotUnitType.I_UT_FORCE) { Name = "kN", Precision = 2 });
            units.UseMetricAsDefault = true;
            var context = new REXContext();
            context.Product.Type = REXInterfaceType.REX_ROBOT;
            context.Product.Objects["RobotApplication"] = robot;
            Assert.True(new REXEnvironment(REXConst.ENG_DedicatedVersionName).LoadEngine(ref context));
            var application = new Application();
            string span = null;
            Run run = Pump(() => application.Modal(ref context) ? Result.Succeeded : Result.Failed, form =>
            {
                span = Find<REXUnitEditBox>(form, "Span").Text;
                Press(form, "Cancel");
            });
            Assert.Equal("600.0 cm", span);
            Assert.Contains("language de-DE, lengths in cm", run.Output);
            Assert.Equal("kN*cm", context.Engine.Units.DisplayName("UC_Moment"));

            var extension = (Extension)application.GetExtension();
            Assert.Equal(REXUnitsSystemType.REX_METRIC, extension.ThisContext.Control.UnitsSystem);
            var data = (Data)extension.GetData();
            var parameters = new REX.Common.Robot.Parameters.REXParameters();
            Assert.True(parameters.Setup(extension));
            data.Count = 5;
            Assert.True(parameters.SaveToHost(12));
            data.Count = 1;
            Assert.True(parameters.LoadFromHost(12));
            Assert.Equal(5, data.Count);
            int host = -1;
            Assert.Equal("ExtensionExample", parameters.GetExtensionIdFromElement(12, ref host));
            Assert.False(parameters.LoadFromHost(13));
        }
    }
}
