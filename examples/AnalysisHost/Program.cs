using System;
using System.IO;
using Autodesk.REX.Framework;
using REX.Common;
using RobotOM;

// The analysis host's part: AnalysisHostRunner [--language <number>] [--imperial] <assembly> <application class>
// Makes the host's application object (the stand-in's) with its language and a project in metric or imperial units,
// hands it to the extension in the context (Product.Objects["RobotApplication"]) as that host does, loads the
// engine and runs the extension as a modal dialog; prints whether it ended with OK.
class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        int language = 1;
        bool imperial = false;
        int i = 0;
        for (; i < args.Length && args[i].StartsWith("--"); i++)
        {
            if (args[i] == "--language")
                language = int.Parse(args[++i]);
            else if (args[i] == "--imperial")
                imperial = true;
        }
        if (args.Length - i != 2)
        {
            Console.WriteLine("usage: AnalysisHostRunner [--language <number>] [--imperial] <assembly> <application class>");
            return 2;
        }

        var robot = new RobotApplicationClass();
        ((RobotPreferencesClass)robot.Preferences).Language = language;
        var units = (RobotUnitsClass)robot.Project.Preferences.Units;
        units.UseMetricAsDefault = !imperial;
        units.Set(new RobotUnitDataClass(IRobotUnitType.I_UT_LENGTH) { Name = imperial ? "ft" : "cm", Precision = 2 });
        units.Set(new RobotUnitDataClass(IRobotUnitType.I_UT_FORCE) { Name = imperial ? "kip" : "kN", Precision = 2 });

        var context = new REXContext();
        context.Product.Type = REXInterfaceType.REX_ROBOT;
        context.Product.Objects["RobotApplication"] = robot;
        if (!new REXEnvironment(REXConst.ENG_DedicatedVersionName).LoadEngine(ref context))
        {
            Console.WriteLine("The engine did not load.");
            return 1;
        }
        var extension = new REXApplicationInstance();
        if (!extension.LoadExtension(Path.GetFullPath(args[i]), args[i + 1]))
        {
            Console.WriteLine("No extension " + args[i + 1] + " in " + args[i]);
            return 1;
        }
        bool ok = ((IREXApplication2)extension.Application).Modal(ref context);
        Console.WriteLine("Modal: " + ok);
        return ok ? 0 : 1;
    }
}
