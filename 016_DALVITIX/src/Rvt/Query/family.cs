/*
 * Finds and loads structural column and framing families. Family files sit in Families\Frame and
 * Families\Column below the assembly location. The symbol getters first search the active document
 * for a family named from a fixed prefix, the shape and " Frame" or " Column", and load the
 * matching .rfa file only when no such family exists. The other helpers look up families and types
 * by exact name or group them by category into dictionaries; loading changes the document, so it
 * needs an open transaction.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rvt.Query
{
    static class Family
    {
        internal static void LoadGenSectionFamilies()
        {
            // Every file in both folders is loaded, whatever its extension, and Directory.GetFiles
            // throws if a folder is missing.
            string frameLocation = DALVITIX.ExCmdDllPath.Location + @"\Families\Frame";
            string columnLocation = DALVITIX.ExCmdDllPath.Location + @"\Families\Column";

            var frames = System.IO.Directory.GetFiles(frameLocation);
            var columns = System.IO.Directory.GetFiles(columnLocation);

            List<Autodesk.Revit.DB.Family> LoadedFrames = new List<Autodesk.Revit.DB.Family>();
            List<Autodesk.Revit.DB.Family> LoadedColumns = new List<Autodesk.Revit.DB.Family>();

            Autodesk.Revit.DB.Family tempFamilyRef = null;
            foreach (var location in frames)
            {
                DALVITIX.RvtManager.Instance.RvtDoc.LoadFamily(location,out tempFamilyRef);
                LoadedFrames.Add(tempFamilyRef);
            }

            foreach (var location in columns)
            {
                DALVITIX.RvtManager.Instance.RvtDoc.LoadFamily(location, out tempFamilyRef);
                LoadedColumns.Add(tempFamilyRef);
            }
        }

        internal static FamilySymbol GetBeamFamilySymbol(string shape)
        {
            string frameLocation = DALVITIX.ExCmdDllPath.Location + @"\Families\Frame";
            var frames = System.IO.Directory.GetFiles(frameLocation);
            // For shape "W", the family name is the prefix plus " W Frame", and the file sought is
            // that name plus ".rfa".
            string s = "NORBEVIA Gen USER " + shape + " Frame";
            string st = "NORBEVIA Gen USER " + shape + " Frame.rfa";


            FilteredElementCollector collector = new FilteredElementCollector(DALVITIX.RvtManager.Instance.RvtDoc).OfCategory(BuiltInCategory.OST_StructuralFraming).OfClass(typeof(FamilySymbol));
            // A family already in the document wins, so repeat calls reuse it instead of
            // reloading.
            foreach (FamilySymbol fs in collector)
            {
                if (fs.Family.Name == s)
                {
                    return fs;
                }
            }

            Autodesk.Revit.DB.Family beamFamily = null;

            foreach (var location in frames)
            {
                // Matching is by substring of the full path; if several files match, the last one
                // loaded sets beamFamily.
                if (true == location.Contains(st))
                {
                    DALVITIX.RvtManager.Instance.RvtDoc.LoadFamily(location, out beamFamily);
                }
            }

            // When no file yields a family, a family with that name already in the document is
            // used; only if that also fails does the method return null.
            if (null == beamFamily)  // Find beam Family in RVT opened
            {
                beamFamily = GetFamily(s);
                if (null == beamFamily)
                    return null;
            }

            // Takes the first id in the family's symbol set as the type to place.
            ElementId typeId = beamFamily.GetFamilySymbolIds().First();
            FamilySymbol fSymbol = DALVITIX.RvtManager.Instance.RvtDoc.GetElement(typeId) as FamilySymbol;

            return fSymbol;
        }

        internal static FamilySymbol GetColumnFamilySymbol(string shape)
        {
            string frameLocation = DALVITIX.ExCmdDllPath.Location + @"\Families\Column";
            var frames = System.IO.Directory.GetFiles(frameLocation);
            string st = "NORBEVIA Gen USER " + shape + " Column.rfa";
            string s = "NORBEVIA Gen USER " + shape + " Column";

            Autodesk.Revit.DB.Family beamFamily = null;

            FilteredElementCollector collector1 = new FilteredElementCollector(DALVITIX.RvtManager.Instance.RvtDoc).OfCategory(BuiltInCategory.OST_StructuralColumns).OfClass(typeof(FamilySymbol));
            foreach (FamilySymbol fs in collector1)
            {
                if (fs.Family.Name == s)
                {
                    return fs;
                }
            }

            foreach (var location in frames)
            {
                if (true == location.Contains(st))
                {
                    DALVITIX.RvtManager.Instance.RvtDoc.LoadFamily(location, out beamFamily);
                }
            }

            // Unlike the beam lookup, a failed load here has no fallback search by family name.
            if (null == beamFamily)
                return null;

            ElementId typeId = beamFamily.GetFamilySymbolIds().First();
            FamilySymbol fSymbol = DALVITIX.RvtManager.Instance.RvtDoc.GetElement(typeId) as FamilySymbol;

            return fSymbol;
        }

        internal static Autodesk.Revit.DB.Family GetFamily(string familyname)
        {
            FilteredElementIterator k = new FilteredElementCollector(DALVITIX.RvtManager.Instance.RvtDoc).OfClass(typeof(Autodesk.Revit.DB.Family))
                .GetElementIterator();
            while (k.MoveNext())
            {
                Autodesk.Revit.DB.Family e = k.Current as Autodesk.Revit.DB.Family;
                if (null != e)
                {
                    // The match is exact and case-sensitive, and the first family with that name
                    // is returned.
                    if (familyname == e.Name)
                        return e;
                }
            }
            return null;
        }

        internal static FamilySymbol GetFamilySymbol(string familyname, string typename)
        {
            FilteredElementCollector collector = new FilteredElementCollector(DALVITIX.RvtManager.Instance.RvtDoc).WhereElementIsNotElementType();
            List<Element> elements = collector.ToElements().ToList();


            FilteredElementCollector col = new FilteredElementCollector(DALVITIX.RvtManager.Instance.RvtDoc).OfClass(typeof(FamilySymbol));
            List<FamilySymbol> symbols = col.Cast<FamilySymbol>().ToList();
            foreach (FamilySymbol fs in symbols)
            {
                // Both the family name and the type name must match exactly; the first such symbol
                // is returned, otherwise null.
                if (fs.Family.Name == familyname)
                {
                    if (fs.Name == typename)
                    {
                        return fs;
                    }
                }
            }
            return null; // return null if no match found
        }

        internal static Dictionary<string, List<FamilySymbol>> FindFamilyTypes(BuiltInCategory cat)
        {
            // Symbols are grouped under their family's name, so each key is unique and lists every
            // type of that family in the category.
            return
                (new FilteredElementCollector(DALVITIX.RvtManager.Instance.RvtDoc))
                .WherePasses(new ElementClassFilter(typeof(FamilySymbol)))
                .WherePasses(new ElementCategoryFilter(cat))
                .Cast<FamilySymbol>()
                .GroupBy(e => e.Family.Name)
                .ToDictionary(e => e.Key, e => e.ToList());
        }

        internal static Dictionary<string, List<FamilySymbol>> GetAllFamilySymbols()
        {
            Dictionary<string, List<FamilySymbol>> result = new Dictionary<string, List<FamilySymbol>>();
            // Union compares whole key/value pairs, so a family name present in both categories
            // would reach ToDictionary twice and make it throw; the result relies on the two sets
            // of names being disjoint.
            return FindFamilyTypes(BuiltInCategory.OST_StructuralColumns).Union(FindFamilyTypes(BuiltInCategory.OST_StructuralFraming)).ToDictionary(pair => pair.Key, pair => pair.Value);
        }

        internal static Dictionary<Autodesk.Revit.DB.Family, ISet<ElementId>> FindColumnFamilies()
        {
            // Keeps families whose category id equals the structural columns built-in category and
            // maps each to its set of type ids; FindFrameFamilies does the same for framing.
            return (new FilteredElementCollector(DALVITIX.RvtManager.Instance.RvtDoc))
                .OfClass(typeof(Autodesk.Revit.DB.Family))
                .Cast<Autodesk.Revit.DB.Family>()
                .Where(e => e.FamilyCategory.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralColumns)
                .ToDictionary(e => e, e => e.GetFamilySymbolIds());
        }

        internal static Dictionary<Autodesk.Revit.DB.Family, ISet<ElementId>> FindFrameFamilies()
        {
            return (new FilteredElementCollector(DALVITIX.RvtManager.Instance.RvtDoc))
                .OfClass(typeof(Autodesk.Revit.DB.Family))
                .Cast<Autodesk.Revit.DB.Family>()
                .Where(e => e.FamilyCategory.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming)
                .ToDictionary(e => e, e => e.GetFamilySymbolIds());
        }
    }
}
