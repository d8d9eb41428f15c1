/*
 * Database of a JSON model file for the import. Initialize makes empty readers; ReadMgtOriginal
 * reads the file's model into the Originals of Materials, Stories, GeomMembers, Grides, Rebars,
 * Offsets and Openings and into OriginalSections and OriginalThicknesses; ReadMgtRevised reads the
 * file's MATERIAL, SECTION and THICKNESS sections into RevisedMaterials, RevisedSections and
 * RevisedThicknesses. Each read takes the file's UNIT section first, which sets
 * MgtCompareBase.UnitFactor, the factor the readers and the importer divide file values by.
 * State is static, shared by the whole import, like the export's ExptDatabase.
 */
using System.Collections;
using System.IO;
using System.Text;
using DALVITIX.G2R;
using DALVITIX.G2R.MgtCompares;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

internal sealed class ImptDatabase
{
    // lazy-loaded singleton instance
    internal static ImptDatabase instance { get { return Nested.instance; } }
    private ImptDatabase()
    {
    }

    private class Nested
    {
        // Explicit static constructor to tell C# compiler not to mark type as beforefieldinit
        static Nested()
        {
        }
        internal static readonly ImptDatabase instance = new ImptDatabase();
    }

    /// <summary>
    /// Host element ids paired with file numbers (IDMAP values). A JSON model file carries no host
    /// ids, so after a read it stays empty and IDMAP.GetRevitID gives InvalidElementId.
    /// </summary>
    internal sealed class IDTable
    {
        internal Hashtable Mapping = new Hashtable();
    }

    private static MgtCompareUnit units = new MgtCompareUnit();

    internal static MgtCompareMaterial Materials { get; private set; } = new MgtCompareMaterial();
    internal static MgtCompareStory Stories { get; private set; } = new MgtCompareStory();
    internal static MgtCompareGeomMember GeomMembers { get; private set; } = new MgtCompareGeomMember();
    internal static MgtCompareGridLine Grides { get; private set; } = new MgtCompareGridLine();
    internal static MgtCompareRebar Rebars { get; private set; } = new MgtCompareRebar();
    internal static MgtCompareOffset Offsets { get; private set; } = new MgtCompareOffset();
    internal static MgtCompareOpening Openings { get; private set; } = new MgtCompareOpening();

    internal static GenSectDict OriginalSections { get; private set; } = new GenSectDict();
    internal static GenThickDict OriginalThicknesses { get; private set; } = new GenThickDict();

    internal static GenMatlDict RevisedMaterials { get; private set; } = new GenMatlDict();
    internal static GenSectDict RevisedSections { get; private set; } = new GenSectDict();
    internal static GenThickDict RevisedThicknesses { get; private set; } = new GenThickDict();

    internal static IDTable IDs { get; private set; } = new IDTable();

    /// <summary>
    /// True for a section shape that has a family of its own (Gen.Section.Shapes: L, C, H, T, B,
    /// P, 2L, SB, SR).
    /// </summary>
    internal static bool IsKnownShape(string shape)
    {
        return Gen.Section.GetSectionIndex(shape) >= 0;
    }

    /// <summary>Replaces every reader and table with an empty one.</summary>
    internal void Initialize()
    {
        units = new MgtCompareUnit();
        Materials = new MgtCompareMaterial();
        Stories = new MgtCompareStory();
        GeomMembers = new MgtCompareGeomMember();
        Grides = new MgtCompareGridLine();
        Rebars = new MgtCompareRebar();
        Offsets = new MgtCompareOffset();
        Openings = new MgtCompareOpening();

        OriginalSections = new GenSectDict();
        OriginalThicknesses = new GenThickDict();

        RevisedMaterials = new GenMatlDict();
        RevisedSections = new GenSectDict();
        RevisedThicknesses = new GenThickDict();

        IDs = new IDTable();
    }

    /// <summary>
    /// Reads the model of the file at path. A missing file or invalid JSON throws; an error inside
    /// one entry of a section is logged by its reader and leaves out that entry only.
    /// </summary>
    internal void ReadMgtOriginal(string path)
    {
        JObject jobj = ReadJsonFile(path);

        units.ReadJsonOriginal(ref jobj);

        Materials.ReadJsonOriginal(ref jobj);
        Stories.ReadJsonOriginal(ref jobj);
        GeomMembers.ReadJsonOriginal(ref jobj);
        Grides.ReadJsonOriginal(ref jobj);
        Rebars.ReadJsonOriginal(ref jobj);
        Offsets.ReadJsonOriginal(ref jobj);
        Openings.openingCnt = 0;
        Openings.ReadJsonOriginal(ref jobj);

        OriginalSections.Clear();
        OriginalSections.ReadRevisedJsonCmd(ref jobj);
        OriginalThicknesses.Clear();
        OriginalThicknesses.ReadRevisedJsonCmd(ref jobj);
    }

    /// <summary>Reads the materials, sections and thicknesses of the file at path.</summary>
    internal void ReadMgtRevised(string path)
    {
        JObject jobj = ReadJsonFile(path);

        units.ReadJsonOriginal(ref jobj);

        RevisedMaterials.Clear();
        RevisedMaterials.ReadRevisedJsonCmd(ref jobj);
        RevisedSections.Clear();
        RevisedSections.ReadRevisedJsonCmd(ref jobj);
        RevisedThicknesses.Clear();
        RevisedThicknesses.ReadRevisedJsonCmd(ref jobj);
    }

    // The export writes the file in the system's default encoding; a file in UTF-8 (or with a byte
    // order mark) is read as such, anything else in the default encoding.
    private static JObject ReadJsonFile(string path)
    {
        try
        {
            return ReadJsonFile(path, new UTF8Encoding(false, true));
        }
        catch (DecoderFallbackException)
        {
            return ReadJsonFile(path, Encoding.Default);
        }
    }

    private static JObject ReadJsonFile(string path, Encoding encoding)
    {
        using (StreamReader sr = new StreamReader(path, encoding, true))
        using (JsonTextReader reader = new JsonTextReader(sr))
        {
            // Names such as "2024-01-01" stay text.
            reader.DateParseHandling = DateParseHandling.None;
            return JObject.Load(reader);
        }
    }
}
