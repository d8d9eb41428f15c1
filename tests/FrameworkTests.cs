using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Autodesk.REX.Framework;
using Microsoft.Win32;
using REX.Common;
using REX.Common.XML;
using REX.Controls.Common;
using Xunit;

namespace REX.Tests
{
    // The engine (Framework) and 004: logger, GUIDs, XML helpers and assembly resolve; catalogue and
    // database paths and validation; the engine loaded for a context; unit fields on the engine's units;
    // unit conversions, product feeders and the enum aliases.
    [Collection("engine")]
    public class FrameworkTests
    {
        static REXContext Engine(REXUnitsSystemType system = REXUnitsSystemType.Metric, string culture = "en-US")
        {
            var context = new REXContext();
            context.Product.Type = REXInterfaceType.IntFramework;
            context.Control.UnitsSystem = system;
            context.Control.CultureInfoName = culture;
            Assert.True(new REXEnvironment(REXConst.ENG_DedicatedVersionName).LoadEngine(ref context));
            return context;
        }

        static string Temp(string name, string text)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + name);
            File.WriteAllText(path, text);
            return path;
        }

        static IREXLocalRegionalSettings2 Local()
        {
            var context = new REXContext();
            return (IREXLocalRegionalSettings2)REXController.GetREXLocalCommon(ref context).RegionalSettings;
        }

        // Entries at or above the file's level reach it, in its format; critical ones too.
        [Fact]
        public void LoggerWritesEntriesAtItsLevelToTheFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");
            REXLogger.Set("Tests", file, "{level} {message}", REXLogger.Level.WARNING);
            REXLogger.Log(REXLogger.Level.Error, "an error");
            REXLogger.Log(REXLogger.Level.Critical, "a critical entry");
            REXLogger.Log(REXLogger.Level.LOG, "a log entry");
            REXLogger.Log(REXErrors.ErrorCode.eENGINE_LOAD_ENGINE);
            Assert.Equal(new[] { "[E] an error", "[C] a critical entry", "[E] 7D2 : Error load engine! (REXEnvironment.LoadEngine)" },
                File.ReadAllLines(file));
        }

        // A GUID carries type, major, minor and version in its first group; fields too large are refused.
        [Fact]
        public void GuidsCarryTheirDataAndRefuseTooLargeFields()
        {
            Guid guid = REXGuid.SetDataToGuid(REXGuid.NewGuid(), (long)REXGuid.ReservedGuidEntry.REXStorageExtensionData_Application, 26, 3, 5);
            Assert.StartsWith("31a03005-", guid.ToString());
            REXGuid.GetDataFromGuid(guid, out long type, out long major, out long minor, out long version);
            Assert.Equal(new long[] { 3, 26, 3, 5 }, new[] { type, major, minor, version });
            Assert.StartsWith("00000000-", REXGuid.NewGuid().ToString());
            Assert.Throws<Exception>(() => REXGuid.SetDataToGuid(guid, 1, 0, 0, 0x1000));
        }

        // Attributes are read as given or in lower case, with fallbacks instead of errors.
        [Fact]
        public void XmlHelpersReadAttributesWithFallbacks()
        {
            var document = new XmlDocument();
            document.LoadXml("<n lcid='1033' e='1,250.5' zero='0' five='5' name='IPE' flag='True' />");
            XmlNode node = document.DocumentElement;
            Assert.Equal("1033", REXXML.GetAttributeAsString(node, "LCID"));
            Assert.Equal(1250.5, REXXML.GetAttributeAsDouble(node, "e"));
            Assert.Equal(0, REXXML.GetAttributeAsInteger(node, "e"));
            Assert.Null(REXXML.GetAttributeAsObject(node, "zero"));
            Assert.Equal(5, REXXML.GetAttributeAsObject(node, "five"));
            Assert.False(REXXML.GetAttributeAsBool(node, "flag"));
            Assert.True(REXXML.CompareObjectsValues("IPE;HEA", "HEA", true));
            Assert.False(REXXML.CompareObjectsValues(5, "5"));
        }

        // The requesting assembly answers for itself; others come from the engine's folders.
        [Fact]
        public void AssembliesResolveFromTheEngineFolders()
        {
            Assembly requesting = typeof(object).Assembly;
            Assert.Same(requesting, REXAssemblies.Resolve(null, new ResolveEventArgs(requesting.FullName), "2021", requesting));
            Assembly common = REXAssemblies.Resolve(null, new ResolveEventArgs("REX.Foundation, Version=9.9.9.9"), "2021", requesting);
            Assert.Equal("REX.Foundation", common.GetName().Name);
            Assert.Null(REXAssemblies.Resolve(null, new ResolveEventArgs("No.Such.Module"), "2021", requesting));
        }

        // The selected regional's catalogues and databases resolve to this machine's folders and files.
        [Fact]
        public void RegionalSettingsResolveCatalogueAndDatabasePaths()
        {
            IREXRegionalSettings settings = ((IREXPreferences2)Engine().Engine.Preferences).RegionalSettings;
            string text = "<regionalsettings regional='en-GB' />";
            Assert.True(settings.Load(ref text));
            Assert.Equal(2057, settings.Selected.LCID);
            REXCatalogue sections = settings.Catalogues[REXCatalogues.KnownNames.Sections];
            Assert.True(Directory.Exists(sections.FullPath));
            Assert.Equal(Path.Combine(sections.FullPath, "EUROPRO.xml"), sections.Databases.GetByNameOne("europro").FullPath);
            Assert.True(File.Exists(settings.Catalogues.GetOne(REXCatalogues.KnownNames.MATERIALS).Databases.GetByNameOne("EUROCODE").FullPath));
            Assert.True(Directory.Exists(settings.Catalogues.UserFullPath));
            Assert.Contains("regional=\"en-GB\"", text);

            string unknown = "<regionalsettings regional='xx-XX' />";
            Assert.False(settings.Load(ref unknown));
            Assert.Equal("en-GB", settings.Selected.Name);
        }

        // A missing database is logged and left empty; a folder type the system paths lack is an error.
        [Fact]
        public void MissingDatabasesAreEmptiedAndUnknownFolderTypesRefused()
        {
            IREXLocalRegionalSettings2 local = Local();
            var database = new REXDatabase { Name = "NOSUCH", FullPath = "UM_SECTIONS" };
            Assert.True(local.SetDataBasePath(ref database));
            Assert.Equal("", database.FullPath);
            Assert.Throws<ArgumentException>(() => local.SetDataBasePath(new REXCatalogue { Name = "SECTIONS", FullPath = "UM_BRIDGES" }));
        }

        // A section and a material catalogue file pass only as what they are, with all their fields.
        [Fact]
        public void CatalogueFilesAreValidatedAgainstTheirCatalogue()
        {
            IREXLocalRegionalSettings2 local = Local();
            string folder = Path.GetDirectoryName(new Uri(typeof(REXController).Assembly.CodeBase).LocalPath);
            var euro = new REXDatabase { Name = "EUROPRO", FullPath = Path.Combine(folder, "Catalogues", "Sections", "EUROPRO.xml") };
            var steel = new REXDatabase { Name = "EUROCODE", FullPath = Path.Combine(folder, "Catalogues", "Materials", "EUROCODE.xml") };
            var sections = new REXCatalogue { Name = "sections" };
            var materials = new REXCatalogue { Name = "MATERIALS" };
            Assert.True(local.ValidateDataBase(euro, sections));
            Assert.True(local.ValidateDataBase(steel, materials));
            Assert.False(local.ValidateDataBase(euro, materials));
            Assert.False(local.ValidateDataBase(euro, new REXCatalogue { Name = "BOLTS" }));

            string noFlange = Temp(".xml", File.ReadAllText(euro.FullPath).Replace("name=\"ES\"", "name=\"TF\""));
            Assert.False(local.ValidateDataBase(new REXDatabase { FullPath = noFlange }, sections));
            string notXml = Temp(".xml", "NAME;H;B");
            Assert.False(local.ValidateDataBase(new REXDatabase { FullPath = notXml }, sections));
        }

        // The engine loaded for a context: its services, the product's data, no host window here, and the licence.
        [Fact]
        public void LoadEngineFillsTheContext()
        {
            REXContext context = Engine(REXUnitsSystemType.Imperial);
            Assert.NotNull(context.Engine.System);
            Assert.NotNull(context.Engine.Manager);
            Assert.False(context.Control.References.ContainsKey("REX_Parent"));   // a process without a main window
            Assert.Equal("Extensions", REXController.GetProductName(ref context));
            Assert.Equal(new Version(1, 0), context.Product.Version);
            Assert.Equal(REXUnitsSystemType.REX_USA, context.Engine.Units.UnitsSystem);
            Assert.Equal("Initialization", REXTexts.GetSystemText(context.Engine.System, REXTexts.REXInitialization));
            Assert.Equal("NoSuchText", context.Engine.System.Resources.Text("NoSuchText"));
            Assert.Equal(REXLevel.Low, context.Engine.System.Modules.Level("1\tExample"));
            Assert.Equal(REXLevel.Low, ((IREXLocalCommon2)REXController.GetREXLocalCommon(ref context)).LicenseService.Level("1\tExample"));
            context.Engine.System.Errors.AddError("E1", "failed", null, REXErrorLevel.rxErrorCritical);
            Assert.True(context.Engine.System.Errors.Is);
            Assert.NotNull(REXEnvironment.Current);
        }

        // An engine folder without the engine's data does not load, and leaves the context's engine empty.
        [Fact]
        public void EngineWithoutItsDataDoesNotLoad()
        {
            string version = "Tests" + Guid.NewGuid().ToString("N");
            string key = REXEnvironment.RegistryKey + @"\" + version;
            string empty = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), version)).FullName;
            using (RegistryKey directories = Registry.CurrentUser.CreateSubKey(key + @"\" + REXEnvironment.RegistryDirectories))
                directories.SetValue("Root", empty);
            try
            {
                var context = new REXContext();
                Assert.False(new REXEnvironment(version).LoadEngine(ref context));
                Assert.Null(context.Engine.Units);
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(key);
            }
        }

        static REXEditControlEngine<string> LengthField(REXContext context)
        {
            return new REXEditControlEngine<string>(null) { UnitType = EUnitType.UT_Length, UnitEngine = context.Engine.Units };
        }

        // On the engine's units: 250 cm typed in a metre field shows 2.5 m.
        [Fact]
        public void MetreFieldOnTheEngineReadsCentimetres()
        {
            REXEditControlEngine<string> field = LengthField(Engine());
            field.SetValue("250 cm");
            Assert.Equal(EControlState.eOK, field.ControlState);
            Assert.Equal("2.50 m", field.Text);
            Assert.Equal(2.5, field.GetDataBaseValue(), 10);
        }

        // On the engine's units: an imperial length field shows feet and inches to 1/16".
        [Fact]
        public void ImperialFieldOnTheEngineShowsFeetAndInches()
        {
            REXEditControlEngine<string> field = LengthField(Engine(REXUnitsSystemType.Imperial));
            field.SetDataBaseValue(2.5);
            Assert.Equal("8' - 2 7/16\"", field.Text);
            field.SetValue("3' 6 1/2\"");
            Assert.Equal(42.5 * 0.0254, field.GetDataBaseValue(), 10);
        }

        // Conversions between base, display and product units, with powers, offsets and expressions.
        [Fact]
        public void UnitsConvertBetweenBaseDisplayAndProductUnits()
        {
            IREXUnits metric = Engine().Engine.Units;
            IREXUnits imperial = Engine(REXUnitsSystemType.Imperial).Engine.Units;
            Assert.Equal(12.5, metric.Display(12500, "UC_Force"), 10);
            Assert.Equal(12500 / 4448.2216152605, imperial.Display(12500, "UC_Force"), 10);
            Assert.Equal(10000, metric.Display(0.01, "UC_SectionDim", 2), 8);
            Assert.Equal("mm2", metric.DisplayName("UC_SectionDim", 2));
            Assert.Equal(0.0001, metric.Base(1, "UC_SectionArea"), 12);
            Assert.Equal(1, metric.Interface(0.3048, "UC_Length", REXInterfaceType.REX_REVIT), 12);
            Assert.Equal(1 / 0.3048, metric.Interface(1, "UC_Force", REXInterfaceType.REX_REVIT), 10);
            Assert.Equal(2.5, metric.Base(2.5, "UC_Length", REXInterfaceType.REX_ROBOT), 12);
            Assert.Equal(37.7777777778, metric.Calculate(100, 1, "UC_Temp", "F", "C"), 8);
            Assert.Equal(-273.15, metric.CalculateToBase(0, 1, "UC_Temp", "K"), 10);
            Assert.Equal(5.0 / 9 / 0.3048, metric.Calculate(1, 1, "UC_TempGradient", "F/ft", "C/m"), 10);
            Assert.Equal(1e-12, metric.CalculateToBase(1, 1, "mm@4"), 15);
            Assert.Equal(14.593902937, metric.Calculate(1, 1, "UC_ForceDistLen", "kip/ft", "kN/m"), 6);
            Assert.Throws<ArgumentException>(() => metric.Calculate(1, 1, "UC_Moment", "kN", "kN*m"));
            Assert.Throws<ArgumentException>(() => metric.Calculate(1, 1, null, "kN", "m"));
            Assert.Throws<ArgumentException>(() => metric.CalculateToBase(1, 1, "furlong"));
        }

        // Display texts: rounding, the culture's separator, feet-inches and fractional inches; display systems.
        [Fact]
        public void DisplayValuesAreFormattedAsTheirCategoryShowsThem()
        {
            IREXUnits2 german = (IREXUnits2)Engine(REXUnitsSystemType.Metric, "de-DE").Engine.Units;
            Assert.Equal("2,35", german.FormatDisplayValue("UC_Length", 2.3456));
            Assert.Equal(REXUnitsSystemType.Metric, german.DisplayUnitSystem("UC_Length"));
            Assert.Equal(REXUnitsSystemType.REXUnitsSystem_Unknown, german.DisplayUnitSystem("UC_Angle"));
            IREXUnits2 imperial = (IREXUnits2)Engine(REXUnitsSystemType.Imperial).Engine.Units;
            Assert.Equal("3' - 6 1/2\"", imperial.FormatDisplayValue("UC_Length", 42.5));
            Assert.Equal("-1' - 0 1/16\"", imperial.FormatDisplayValue("UC_Length", -12.06));
            Assert.Equal("4 1/2\"", imperial.FormatDisplayValue("UC_SectionDim", 4.53));
            Assert.Equal(REXUnitsSystemType.Imperial, imperial.DisplayUnitSystem("UC_Stress"));
            imperial.UnitsSystem = REXUnitsSystemType.Metric;
            Assert.Equal("MPa", imperial.DisplayName("UC_Stress"));
        }

        // A product's feeder is asked once per category; its display unit (by name or product id), precision
        // and hidden unit name are taken, an answer of another dimension is not.
        [Fact]
        public void ProductFeedersSetTheCategories()
        {
            IREXUnits2 units = (IREXUnits2)Engine().Engine.Units;
            var asked = new List<string>();
            REXUnitsCategorySettingsHandler feeder = (object sender, ref REXUnitsCategorySettingsEventArgs e) =>
            {
                asked.Add(e.Name);
                if (e.Name == "UC_Length")
                {
                    Assert.Equal("UT_Length", e.ExternalUnitId);
                    e.Data["Units"] = "cm";
                    e.Data["Suffix"] = null;
                    e.Precision = 0.1;
                }
                else if (e.Name == "UC_SectionDim")
                    e.Data["Id"] = "DUT_MILLIMETERS";
                else if (e.Name == "UC_Force")
                    e.Data["Units"] = "m";
            };
            units.CategoryEventHandler += feeder;
            units.SetCategories(REXInterfaceType.REX_REVIT);
            units.CategoryEventHandler -= feeder;
            Assert.Equal(asked.Distinct().Count(), asked.Count);
            Assert.Contains("UC_Moment", asked);
            Assert.Equal(250, units.Display(2.5, "UC_Length"), 10);
            Assert.Equal("", units.DisplayName("UC_Length"));
            Assert.Equal("cm", units.DisplayName("UC_Length", true));
            Assert.Equal(0.1, units.Precision("UC_Length", 1));
            Assert.Equal("mm", units.DisplayName("UC_SectionDim"));
            Assert.Equal("kN", units.DisplayName("UC_Force"));
        }

        class Extension : IREXApplication2
        {
            public List<REXCommandType> Commands = new List<REXCommandType>();
            public object Command(ref REXCommand CommandStruct)
            {
                Commands.Add(CommandStruct.Command);
                if (CommandStruct.Command == REXCommandType.rxCommGetInterface && (string)CommandStruct.CommandObject == "APIInterface")
                    return "api";
                return null;
            }
            public bool Create(ref REXApplicationContext AppContext) => true;
            public bool Modal(ref REXApplicationContext AppContext) => true;
            public bool Create(ref REXContext AppContext) => true;
            public bool Modal(ref REXContext AppContext) => true;
            public bool Show() => true;
            public void Close() { }
            public object Control() => null;
            public object Event(ref REXEvent EventStruct) => null;
            public bool Visible { get; set; }
            public string GetVersion(REXVersionType Version) => "1.0";
            public string GetText(string Name) => Name;
        }

        // The controller's queries (older names) reach an extension's interface query and run command.
        [Fact]
        public void ControllerCommandsReachTheExtensionsCommands()
        {
            var extension = new Extension();
            Assert.Equal("api", REXController.QueryAPIObject(extension));
            REXController.CommandRun(extension);
            Assert.Equal(new[] { REXCommandType.rxCommGetInterface, REXCommandType.rxCommRun }, extension.Commands.ToArray());
        }

        // Contexts convert to and from the older application context, and copies do not share their data.
        [Fact]
        public void ContextsConvertAndCopyWithoutSharing()
        {
            var context = new REXContext();
            context.Product.Objects.Add("ExternalCommandData", "data");
            context.Product.Data.Add("Message", "text");
            context.Extension.References.Add("REX_RunContext", "OperationUpdate");
            REXApplicationContext older = null;
            REXContext.Set(ref older, ref context);
            Assert.Equal(new object[] { "data" }, older.Product.Objects);
            REXContext back = null;
            REXContext.Set(ref back, ref older);
            Assert.Equal("data", back.Product.Objects["0"]);

            var next = new REXContext();
            REXContext.Set(ref next, ref context, false);
            next.Extension.References.Add("REX_RunContext", "Other");
            next.Product.Data["Message"] = "changed";
            Assert.Equal("OperationUpdate", context.Extension.References["REX_RunContext"]);
            Assert.Equal("text", context.Product.Data["Message"]);
        }
    }
}
