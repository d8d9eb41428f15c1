using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using Autodesk.REX.Framework;
using REX.Common;
using REX.Common.XML;
using REX.Controls.Common;

// Example of 004 and the engine:
//   CommonExample log <file> <message> [level]          logs to a file (levels of REXLogger.Level) and prints it
//   CommonExample guid <type> <major> <minor> <version>  packs data into a GUID and reads it back
//   CommonExample xml <file> <attribute>                 the root's attribute as text, number and object
//   CommonExample resolve <assembly name>                where the engine finds an assembly
//   CommonExample engine [product type] [metric|imperial] loads the engine for a context
//   CommonExample catalogues [regional]                  catalogue and database paths of a regional
//   CommonExample validate <sections|materials> <file>   checks a catalogue database file
//   CommonExample field <metric|imperial> <category> <text>  a unit field (UT_Length...) on the engine's units
//   CommonExample show <metric|imperial> <category> <value>  a value in the base unit (m, N...) shown in a unit field
//   CommonExample convert <value> <from> <to> [category] converts a value between units
class Program
{
    static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("usage: CommonExample log|guid|xml|resolve|engine|catalogues|validate|field|convert ...");
            return 2;
        }
        switch (args[0])
        {
            case "log":
                REXLogger.Set("Example", args[1], "{level} {message}", REXLogger.Level.LOG);
                REXLogger.Log(args.Length > 3 ? (REXLogger.Level)Enum.Parse(typeof(REXLogger.Level), args[3]) : REXLogger.Level.ERROR, args[2]);
                Console.Write(File.ReadAllText(args[1]));
                return 0;
            case "guid":
                Guid guid = REXGuid.SetDataToGuid(REXGuid.NewGuid(), long.Parse(args[1]), long.Parse(args[2]), long.Parse(args[3]), long.Parse(args[4]));
                long type, major, minor, version;
                REXGuid.GetDataFromGuid(guid, out type, out major, out minor, out version);
                Console.WriteLine(guid + " -> type " + type + ", major " + major + ", minor " + minor + ", version " + version);
                return 0;
            case "xml":
                XmlDocument document = new XmlDocument();
                document.Load(args[1]);
                XmlNode root = document.DocumentElement;
                Console.WriteLine("text: " + REXXML.GetAttributeAsString(root, args[2]));
                Console.WriteLine("number: " + REXXML.GetAttributeAsDouble(root, args[2]).ToString(CultureInfo.InvariantCulture));
                Console.WriteLine("object: " + (REXXML.GetAttributeAsObject(root, args[2]) ?? "(none)"));
                return 0;
            case "resolve":
                Assembly found = REXAssemblies.Resolve(null, new ResolveEventArgs(args[1]), REXConst.ENG_DedicatedVersionName, Assembly.GetExecutingAssembly());
                Console.WriteLine(found == null ? "not found" : found.FullName + " from " + found.Location);
                return found == null ? 1 : 0;
            case "engine":
                REXContext context = Engine(args.Length > 2 ? args[2] : "metric", args.Length > 1 ? args[1] : "IntFramework");
                if (context == null)
                    return 1;
                Console.WriteLine("system: " + context.Engine.System.GetType().Name + ", units: " + context.Engine.Units.GetType().Name
                    + ", preferences: " + context.Engine.Preferences.GetType().Name + ", manager: " + context.Engine.Manager.GetType().Name);
                Console.WriteLine("culture: " + context.Control.CultureInfoName + ", version: " + context.Product.VersionName + ", parent: " + (context.Control.References.TryGetValue("REX_Parent", out object parent) ? parent : "none"));
                foreach (var data in context.Product.Data)
                    Console.WriteLine("product data " + data.Key + " = " + data.Value);
                Console.WriteLine("licence level: " + context.Engine.System.Modules.Level("1\tExample"));
                Console.WriteLine("length shown in " + context.Engine.Units.DisplayName("UC_Length") + ", base " + context.Engine.Units.BaseName("UC_Length"));
                return 0;
            case "catalogues":
                REXContext catalogueContext = Engine("metric", "IntFramework");
                IREXRegionalSettings settings = ((IREXPreferences2)catalogueContext.Engine.Preferences).RegionalSettings;
                if (args.Length > 1)
                {
                    string text = "<regionalsettings regional=\"" + args[1] + "\" />";
                    if (!settings.Load(ref text))
                        Console.WriteLine("no regional " + args[1]);
                }
                Console.WriteLine("regional: " + settings.Selected.Country + " (" + settings.Selected.Name + ")");
                Console.WriteLine("user databases: " + settings.Catalogues.UserFullPath);
                foreach (REXCatalogue catalogue in settings.Catalogues)
                {
                    Console.WriteLine(catalogue.Name + ": " + catalogue.FullPath);
                    foreach (REXDatabase database in catalogue.Databases)
                        Console.WriteLine("  " + database.Name + ": " + database.FullPath);
                }
                return 0;
            case "validate":
                REXContext validateContext = new REXContext();
                IREXLocalRegionalSettings2 local = (IREXLocalRegionalSettings2)REXController.GetREXLocalCommon(ref validateContext).RegionalSettings;
                bool valid = local.ValidateDataBase(new REXDatabase { Name = Path.GetFileNameWithoutExtension(args[2]), FullPath = Path.GetFullPath(args[2]) }, new REXCatalogue { Name = args[1] });
                Console.WriteLine(args[2] + (valid ? " is" : " is not") + " a " + args[1] + " catalogue database");
                return valid ? 0 : 1;
            case "field":
            case "show":
                REXContext fieldContext = Engine(args[1], "IntFramework");
                REXEditControlEngine<string> field = new REXEditControlEngine<string>(null);
                field.UnitType = (EUnitType)Enum.Parse(typeof(EUnitType), args[2].Replace("UC_", "UT_"));
                field.UnitEngine = fieldContext.Engine.Units;
                if (args[0] == "show")
                    field.SetDataBaseValue(double.Parse(args[3], CultureInfo.InvariantCulture));
                else
                    field.SetValue(args[3]);
                Console.WriteLine("state: " + field.ControlState);
                Console.WriteLine("shown: " + field.Text);
                if (field.ControlState == EControlState.eOK)
                    Console.WriteLine("base value: " + field.GetDataBaseValue().ToString("R", CultureInfo.InvariantCulture) + " " + fieldContext.Engine.Units.BaseName(args[2].Replace("UT_", "UC_")));
                return field.ControlState == EControlState.eOK ? 0 : 1;
            case "convert":
                REXContext convertContext = Engine("metric", "IntFramework");
                double value = double.Parse(args[1], CultureInfo.InvariantCulture);
                try
                {
                    double result = convertContext.Engine.Units.Calculate(value, 1.0, args.Length > 4 ? args[4] : null, args[2], args[3]);
                    Console.WriteLine(args[1] + " " + args[2] + " = " + result.ToString("R", CultureInfo.InvariantCulture) + " " + args[3]);
                    return 0;
                }
                catch (ArgumentException ex)
                {
                    Console.WriteLine(ex.Message);
                    return 1;
                }
        }
        Console.WriteLine("unknown command " + args[0]);
        return 2;
    }

    /// <summary>
    /// A context of a product and system of units, with the engine loaded into it.
    /// </summary>
    static REXContext Engine(string system, string product)
    {
        REXContext context = new REXContext();
        context.Product.Type = (REXInterfaceType)Enum.Parse(typeof(REXInterfaceType), product);
        context.Control.UnitsSystem = system == "imperial" ? REXUnitsSystemType.Imperial : REXUnitsSystemType.Metric;
        REXEnvironment environment = new REXEnvironment(REXConst.ENG_DedicatedVersionName);
        if (!environment.LoadEngine(ref context))
        {
            Console.WriteLine("the engine did not load from " + environment.GetPath(REXEnvironment.PathType.Engine));
            return null;
        }
        return context;
    }
}
