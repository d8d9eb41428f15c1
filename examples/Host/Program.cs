using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

// The CAD host's part: HostRunner [--open <document>] [--template <file>] [--pick <id,id...>] [--save <file>] <assembly> <command class>
// Opens the document (or makes a new one from the default project template), builds the command data, creates
// the command from its assembly, calls Execute and prints the result and message. Commands posted by the command
// run after it (Undo puts the document back as it was). --save writes the active document.
class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        string open = Option(ref args, "--open"), save = Option(ref args, "--save"), pick = Option(ref args, "--pick");
        string template = Option(ref args, "--template") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates", "English", "Structural Analysis-DefaultMetric.rte");
        if (args.Length != 2)
        {
            Console.WriteLine("usage: HostRunner [--open <document>] [--template <file>] [--pick <ids>] [--save <file>] <assembly> <command class>");
            return 2;
        }

        var application = new Autodesk.Revit.ApplicationServices.Application { DefaultProjectTemplate = template };
        var ui = new UIApplication(application);
        Document document = open != null ? application.OpenDocumentFile(open) : application.NewProjectDocument(template);
        ui.ActiveUIDocument = new UIDocument(document, ui);
        if (pick != null)
            ui.ActiveUIDocument.Selection.Picked.AddRange(pick.Split(',').Select(id => new ElementId(int.Parse(id))));
        object before = document.Snapshot();

        Assembly assembly = Assembly.LoadFrom(Path.GetFullPath(args[0]));
        var command = (IExternalCommand)Activator.CreateInstance(assembly.GetType(args[1], true));
        string message = "";
        Result result = command.Execute(new ExternalCommandData(ui), ref message, new ElementSet());
        Console.WriteLine("Result: " + result);
        if (message != "")
            Console.WriteLine("Message: " + message);

        foreach (RevitCommandId posted in ui.Posted)
        {
            Console.WriteLine("Posted: " + posted.Command);
            if (posted.Command == PostableCommand.Undo)
                ui.ActiveUIDocument.Document.Restore(before);
        }
        if (save != null)
        {
            ui.ActiveUIDocument.Document.SaveAs(save, new SaveAsOptions { OverwriteExistingFile = true });
            Console.WriteLine("Saved: " + save);
        }
        return result == Result.Failed ? 1 : 0;
    }

    static string Option(ref string[] args, string name)
    {
        int i = Array.IndexOf(args, name);
        if (i < 0 || i + 1 >= args.Length)
            return null;
        string value = args[i + 1];
        args = args.Where((a, j) => j != i && j != i + 1).ToArray();
        return value;
    }
}
