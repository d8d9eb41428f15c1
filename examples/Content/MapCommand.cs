using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.REX.Framework;
using REX.ContentGenerator.Converters;
using REX.ContentGenerator.Families;
using REX.ContentGenerator.Map;

namespace REX.Example.Content
{
    /// <summary>
    /// Maps the document's beam and column types to the sections of the regional catalogues: the user map (in the
    /// temporary folder) is read, unmapped types get the first family of the catalogue (SetDefaults), the mapping
    /// dialog lets the user change them, and the map is saved and printed.
    ///   HostRunner --open project.rvt bin/ContentExample.dll REX.Example.Content.MapCommand
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class MapCommand : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            REXContext context = Command.Engine(commandData, ref message, elements);
            Document document = commandData.Application.ActiveUIDocument.Document;
            string map = Path.Combine(Path.GetTempPath(), "ContentExample.Map.xml");
            var converter = new RVTFamilyConverter(document, true);
            RVTContentMapper mapper = converter.ContentMapper;
            if (File.Exists(map))
                mapper.LoadUserMap(map);
            REXContentMapCategorySettings sections = mapper.DialogSettings.SectionSettings;
            sections.Visible = true;
            sections.Databases.AddRange(((IREXPreferences2)context.Engine.Preferences).RegionalSettings.Catalogues.GetOne(REXCatalogues.KnownNames.Sections).Databases.Select(db => db.Name));
            sections.Elements.AddRange(new FilteredElementCollector(document).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Where(s => s.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming || s.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralColumns));
            mapper.SetDefaults(((IREXPreferences2)context.Engine.Preferences).RegionalSettings, ECategoryType.SECTION_DB);
            bool ok = mapper.LaunchMapDialog(ref context);
            mapper.SaveUserMap(map);
            foreach (FamilySymbol symbol in sections.Elements)
                Console.WriteLine(symbol.Id + " " + symbol.Name + " -> " + (mapper.GetMapElement(symbol, ECategoryType.SECTION_DB)?.Description.GetName() ?? "not mapped"));
            Console.WriteLine("map saved to " + map);
            return ok ? Result.Succeeded : Result.Cancelled;
        }
    }
}
