using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.REX.Framework;
using REX.Common;
using REX.ContentGenerator.Converters;
using REX.ContentGenerator.Dialog;
using REX.ContentGenerator.Families;

namespace REX.Example.Content
{
    /// <summary>
    /// Lists the families of the regional settings' section and material catalogues, opens the content selection
    /// dialog, creates the chosen section or material in the document and prints it with its parameters and the
    /// description read back from it.
    ///   HostRunner [--open project.rvt] --save out.rvt bin/ContentExample.dll REX.Example.Content.Command
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class Command : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            REXContext context = Engine(commandData, ref message, elements);
            var settings = new REXContentDialogSettings();
            foreach (ECategoryType category in new[] { ECategoryType.SECTION_DB, ECategoryType.MATERIAL })
            {
                settings.GetSettings(category).Visible = true;
                foreach (REXDatabase db in ((IREXPreferences2)context.Engine.Preferences).RegionalSettings.Catalogues.GetOne(category == ECategoryType.MATERIAL ? REXCatalogues.KnownNames.Materials : REXCatalogues.KnownNames.Sections).Databases)
                {
                    List<REXFamilyType> families = new REXFamilyConverter().GetFamilies(db.FullPath, category);
                    Console.WriteLine(category + " " + db.Name + ": " + families.Count + " families, " + string.Join(", ", families.Take(5).Select(f => f.Description.GetName())) + "...");
                    settings.GetSettings(category).Databases[db.Name] = families;
                }
            }
            var dialog = new REXContentDialogManager(context);
            if (dialog.ShowContentDialog(settings, null) != DialogResult.OK)
                return Result.Cancelled;
            REXFamilyType chosen = settings.GetVisibleCategories().Select(c => settings.GetSettings(c).SelectedElement).FirstOrDefault(f => f != null);
            if (chosen == null)
                return Result.Cancelled;
            Document document = commandData.Application.ActiveUIDocument.Document;
            var converter = new RVTFamilyConverter(document, true);
            // A catalogue lists sections for no element kind: the example makes beams of them.
            if (chosen.CategoryType != ECategoryType.MATERIAL)
                chosen.ElementType = EElementType.BEAM;
            Element created = converter.GetElement(chosen);
            if (created == null)
            {
                message = "nothing was created for " + chosen.Description.GetName();
                return Result.Failed;
            }
            Console.WriteLine("created " + created.Id + " " + created.Name);
            foreach (Parameter parameter in created.Parameters)
                Console.WriteLine("  " + parameter.Definition.Name + " = " + parameter.AsValueString());
            Print("read back", converter.GetFamily(created));
            return Result.Succeeded;
        }

        /// <summary>
        /// The engine's context for the host's document, as a host command of the extensions gets it.
        /// </summary>
        internal static REXContext Engine(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            var context = new REXContext();
            new REXDirectRevitAccess().PresetContext(ref commandData, ref message, ref elements, ref context);
            new REXEnvironment(REXConst.ENG_DedicatedVersionName).LoadEngine(ref context);
            return context;
        }

        internal static void Print(string title, REXFamilyType family)
        {
            Console.WriteLine(title + ": " + (family == null ? "nothing" : family.CategoryType + " " + family.Description.GetName()));
            foreach (PropertyInfo property in family?.Description.GetType().GetProperties() ?? new PropertyInfo[0])
                Console.WriteLine("  " + property.Name + " = " + property.GetValue(family.Description));
        }
    }
}
