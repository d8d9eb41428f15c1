/*
 * Builds a fresh structural project, fills it from a JSON model file, and then adds reinforcement
 * and openings. ExCmdNgenImport only hands the call to a new ExCmdNgen2Rvt. Its Execute runs a
 * fixed sequence: set up mapping rules and the importer, create and save the project, reopen it as
 * the active document, read the JSON into ImptDatabase, record counts in modelInfo, convert with
 * rvtImporter, ask for confirmation, then write rebar and openings in one transaction. State
 * passes through the singletons RvtManager.Instance, ExCmdNgen2Rvt.Instance and ImptDatabase, so
 * each step relies on earlier steps having filled them. Every exit after the save, other than
 * success, posts an Undo and deletes the saved file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using System.Globalization;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using DALVITIX.G2R;
using Rvt;
using System.Security.Cryptography;
using System.IO;


namespace DALVITIX
{
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction for the command, so every model
    /// change, such as the one at the end of ExCmdNgen2Rvt.Execute, must start its own.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class ExCmdNgenImport : IExternalCommand
    {
        public Autodesk.Revit.UI.Result Execute(
            Autodesk.Revit.UI.ExternalCommandData RvtExtCmdData
            ,ref string message
            ,ElementSet elements)
        {
            // A new ExCmdNgen2Rvt is built on each run, yet most of the state Execute writes goes
            // to the shared Instance, so one run's results stay reachable until the next run
            // replaces them.
            ExCmdNgen2Rvt rvtimport;
            rvtimport = new ExCmdNgen2Rvt();
            return rvtimport.Execute(RvtExtCmdData, ref message,elements);
        }
    }
    public class ExCmdNgen2Rvt
    {
        /// <summary>
        /// Static, so the import transaction is reachable from other code in the assembly; it is
        /// reassigned each time the user confirms the import.
        /// </summary>
        internal static Autodesk.Revit.DB.Transaction myTransaction = null;
        internal static System.Globalization.CultureInfo Culture = null;
        /// <summary>
        /// Rebuilt on every run by Initialize, which loads the stored rules before calling
        /// MakeAutomaticRule.
        /// </summary>
        internal static MappingRule myMappingRule = null;

        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the single instance thread-safely on first
        /// access to Instance and keeps it for the life of the process.
        /// </summary>
        static readonly Lazy<ExCmdNgen2Rvt> _instance =
    new Lazy<ExCmdNgen2Rvt>(() => { return new ExCmdNgen2Rvt(); });

        public static ExCmdNgen2Rvt Instance => _instance.Value;


        internal ExCmdRvt2DALVITIX.ModelSumInfo modelInfo;

        public Dictionary<int, MaterialMappingResult> usedMaterials;
        public RvtImporter rvtImporter;

        /// <summary>
        /// Keys are matched with mySMKComparer, set in Initialize, rather than with the key type's
        /// own equality.
        /// </summary>
        public Dictionary<SectionMappingKey, SectionMappingResult> usedSections;
        public Dictionary<SectionMappingKey, bool> bSectAutomapping;

        public Result MakeData(bool bCheckOnly)
        {
            return Result.Succeeded;
        }

        /// <summary>
        /// Places a beam from n1 to n2 on the first Level the collector returns; the level and
        /// symbol arguments are overwritten before use. It takes the family named "I-보", or the
        /// last family the collector yields if none has that name, then the symbol named "I200X26",
        /// or else the last symbol enumerated. Families and levels are read from
        /// RvtManager.Instance.RvtDoc while the instance is created in document, so both must be
        /// the same project. An open transaction is required, because Activate and
        /// NewFamilyInstance change the model.
        /// </summary>
        private FamilyInstance CreateBeam(Document document, 
            Autodesk.Revit.DB.FamilySymbol symbol, Autodesk.Revit.DB.Level level, XYZ n1, XYZ n2)
        {
            FilteredElementCollector families = new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(Family));
            level = new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(Level)).FirstElement() as Level;
            var my_level = level;
            Family my_family = families.LastOrDefault() as Family;
            // Line.CreateBound throws when n1 and n2 coincide or are closer than Revit's
            // short-curve tolerance.
            var line = Line.CreateBound(n1, n2);
            foreach (Element e in families)
            {
                Family f = e as Family;
                if (f.Name.Equals("I-보"))
                {
                    my_family = f;
                    break;
                }
            }
            foreach (ElementId id in my_family.GetFamilySymbolIds())
            {
                Autodesk.Revit.DB.FamilySymbol f2 = my_family.Document.GetElement(id) as Autodesk.Revit.DB.FamilySymbol;
                symbol = f2;
                if (f2.Name.Equals("I200X26"))
                {
                    break;
                }
            }

            // A symbol must be active before instances of it can be placed; the regenerate lets
            // the activation take effect before NewFamilyInstance runs.
            if (!symbol.IsActive)
            {
                symbol.Activate();
                RvtManager.Instance.RvtDoc.Regenerate();
            }

            var my_instance = document.Create.NewFamilyInstance(line, symbol, my_level, StructuralType.Beam);
            return my_instance;
        }

        /// <summary>
        /// Uses the same lookup as CreateBeam, but with the family "직사각형 기둥" and the symbol "457 x
        /// 475mm", and places a column along n1 to n2. The same fallbacks, same-document rule and
        /// transaction requirement apply.
        /// </summary>
        private FamilyInstance CreateColumn(Document document,
            Autodesk.Revit.DB.FamilySymbol symbol, Autodesk.Revit.DB.Level level, XYZ n1, XYZ n2)
        {

            FilteredElementCollector families = new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(Family));
            level = new FilteredElementCollector(RvtManager.Instance.RvtDoc).OfClass(typeof(Level)).FirstElement() as Level;
            var my_level = level;
            Family my_family = families.LastOrDefault() as Family;
            var line = Line.CreateBound(n1, n2);
            foreach (Element e in families)
            {
                Family f = e as Family;
                if (f.Name.Equals("직사각형 기둥"))
                {
                    my_family = f;
                    break;
                }
            }
            foreach (ElementId id in my_family.GetFamilySymbolIds())
            {
                Autodesk.Revit.DB.FamilySymbol f2 = my_family.Document.GetElement(id) as Autodesk.Revit.DB.FamilySymbol;
                symbol = f2;
                if (f2.Name.Equals("457 x 475mm"))
                {
                    break;
                }
            }
            if (!symbol.IsActive)
            {
                symbol.Activate();
                RvtManager.Instance.RvtDoc.Regenerate();
            }
            var my_instance = document.Create.NewFamilyInstance(line, symbol, my_level, StructuralType.Column);
            return my_instance;
        }
        public Result Execute(
            Autodesk.Revit.UI.ExternalCommandData revit
            , ref string message
            , Autodesk.Revit.DB.ElementSet elements)
        {
            // Initialize must come first: it creates the rvtImporter and section dictionaries used
            // by the conversion below, and stores the command data in RvtManager.
            Initialize(revit);
            Instance.modelInfo.InitResult();

            // A fixed en-US culture is kept in the static Culture field, so number formatting that
            // reads it does not follow the user's regional settings.
            Culture = new CultureInfo("en-US");

            // RvtManager first points at the project that was active when the command started; all
            // three values are replaced once the new file is opened below.
            RvtManager.Instance.RvtUIApp = revit.Application;
            RvtManager.Instance.RvtUIDoc = RvtManager.Instance.RvtUIApp.ActiveUIDocument;
            RvtManager.Instance.RvtDoc = RvtManager.Instance.RvtUIDoc.Document;

            string koTemplate = revit.Application.Application.DefaultProjectTemplate;
            // Keeps everything up to the last "Templates" in the default template path and appends
            // the fixed template path; e.g. X\Templates\Y\a.rte becomes
            // X\Templates\English\Structural Analysis-DefaultMetric.rte. If the default path
            // contains no "Templates", the command fails before any project is created.
            int templatesIndex = koTemplate.LastIndexOf("Templates");
            if (templatesIndex < 0)
            {
                message = "The structural project template path could not be determined from the default project template.";
                return Result.Failed;
            }
            koTemplate = koTemplate.Substring(0, templatesIndex) + "Templates\\English\\Structural Analysis-DefaultMetric.rte";

            // The new project exists only in memory until SaveAs below; cancelling the save dialog
            // returns before anything is written to disk.
            var doc = revit.Application.Application.NewProjectDocument(koTemplate);

            string saveFile = "";
            SaveFileDialog dlgSaveFile = new SaveFileDialog();
            dlgSaveFile.Filter = "rvt Files (*.rvt)|*.rvt";
            if (DialogResult.OK == dlgSaveFile.ShowDialog())
            {
                saveFile = dlgSaveFile.FileName;
            }
            else
            {
                return Result.Cancelled;
            }
            SaveAsOptions opt = new SaveAsOptions();
            // SaveFileDialog prompts before overwriting by default, so by this point the user has
            // agreed to replace an existing file at that path.
            opt.OverwriteExistingFile = true;
            doc.SaveAs(saveFile, opt);
            // Reopening the saved file makes it the active document and repoints RvtManager, so
            // every later collector, transaction and Undo acts on the new project rather than the
            // starting one.
            RvtManager.Instance.RvtUIDoc = revit.Application.OpenAndActivateDocument(saveFile);
            RvtManager.Instance.RvtUIApp = RvtManager.Instance.RvtUIDoc.Application;
            RvtManager.Instance.RvtDoc = RvtManager.Instance.RvtUIDoc.Document;
            LocalizationUtilities.setUICulturePerRegistrySetting();
            LocalizationUtilities.initializeRevitString();

            OpenFileDialog OpenDlg = new OpenFileDialog();
            OpenDlg.Filter = "JSON Files (*.json)|*.json";
            if (DialogResult.OK != OpenDlg.ShowDialog())
            {
                // PostCommand only queues the Undo, which runs after this command returns, so it
                // cannot act before the file deletion below.
                RevitCommandId ComId = RevitCommandId.LookupPostableCommandId(PostableCommand.Undo);
                RvtManager.Instance.RvtUIApp.PostCommand(ComId);

                if (File.Exists(saveFile))
                {
                    // An IOException is written to the console and otherwise ignored; other
                    // exceptions from File.Delete, such as UnauthorizedAccessException, are not
                    // caught here.
                    try
                    {
                        File.Delete(saveFile);
                    }
                    catch (IOException e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }

                return Result.Cancelled;
            }
            // Initialize must precede the two reads, and both reads take the same chosen file:
            // first the original data, then the revised data.
            ImptDatabase.instance.Initialize();
            ImptDatabase.instance.ReadMgtOriginal(OpenDlg.FileName);
            ImptDatabase.instance.ReadMgtRevised(OpenDlg.FileName);

            // Every category is switched on; the counts that follow come from ImptDatabase and are
            // valid only after the reads above.
            Instance.modelInfo.bLevel = true;
            Instance.modelInfo.bLoads = true;
            Instance.modelInfo.bGrid = true;
            Instance.modelInfo.bBndrConditions = true;
            Instance.modelInfo.bAnalBeam = true;
            Instance.modelInfo.bAnalColumn = true;
            Instance.modelInfo.bAnalBrace = true;
            Instance.modelInfo.bAnalWall = true;
            Instance.modelInfo.bAnalFloor = true;
            Instance.modelInfo.bAnalFoundation = true;
            Instance.modelInfo.bOpening = true;
            Instance.modelInfo.bRebar = true;
            Instance.modelInfo.nCountLevel = GetStoryCount();
            Instance.modelInfo.nCountGrid = GetGridCount();
            Instance.modelInfo.nCountBndrConditions = GetBndrConditionCount();
            Instance.modelInfo.nCountOpening = GetOpeningCount();
            Instance.modelInfo.nCountRebar = GetRebarCount();

            // SetElemTypeCount only increments the element-type counters, so they add to whatever
            // values InitResult left at the start of Execute.
            SetElemTypeCount();

            // If Run returns false, the saved file is undone and deleted as on a cancel, but
            // Failed is returned.
            if (!Instance.rvtImporter.Run()) // 리비트 모델로 변환...
            {
                RevitCommandId ComId = RevitCommandId.LookupPostableCommandId(PostableCommand.Undo);
                RvtManager.Instance.RvtUIApp.PostCommand(ComId);

                if (File.Exists(saveFile))
                {
                    try
                    {
                        File.Delete(saveFile);
                    }
                    catch (IOException e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }

                return Result.Failed;
            }

            // The confirmation dialog appears only after a successful conversion; cancelling it
            // discards the new project in the same way.
            var dlg = new DALVITIX.대화상자.ImportToNorbeviaNGen();

            if (DialogResult.OK != dlg.ShowDialog())
            {
                RevitCommandId ComId = RevitCommandId.LookupPostableCommandId(PostableCommand.Undo);
                RvtManager.Instance.RvtUIApp.PostCommand(ComId);

                if (File.Exists(saveFile))
                {
                    try
                    {
                        File.Delete(saveFile);
                    }
                    catch (IOException e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }

                return Result.Cancelled;
            }
            // All remaining changes share one transaction. MatchRevit runs first, then rebar and
            // then openings, each in its own sub-transaction, and the outer commit makes the whole
            // import a single undo step.
            myTransaction = new Autodesk.Revit.DB.Transaction(RvtManager.Instance.RvtDoc, "Import from nGen");
            myTransaction.Start();
            Instance.rvtImporter.MatchRevit();
            {
                SubTransaction subTransaction = new SubTransaction(RvtManager.Instance.RvtDoc);
                
                subTransaction.Start();
                Instance.rvtImporter.MakeRebar();
                subTransaction.Commit();
                
            }
            {
                SubTransaction subTransaction = new SubTransaction(RvtManager.Instance.RvtDoc);
                subTransaction.Start();
                Instance.rvtImporter.MakeOpening();
                subTransaction.Commit();
            }
            myTransaction.Commit();
            
            return Result.Succeeded;
        }

        /// <summary>
        /// Tallies ImptDatabase.GeomMembers.Originals by member type into modelInfo; each value
        /// must be a DB.MGeometryMember or the cast throws. Isolated, strip and mat footings all
        /// count as foundations, and any other type is skipped. E.g. two BEAM entries and one
        /// FOOTING_MAT entry add 2 to nCountAnalBeam and 1 to nCountAnalFoundation.
        /// </summary>
        public void SetElemTypeCount()
        {
            foreach (DictionaryEntry elem_pair in ImptDatabase.GeomMembers.Originals)
            {
                int ElemNo = (int)elem_pair.Key;
                switch (((DB.MGeometryMember)elem_pair.Value).memberType)
                {
                    case DB.GeometryMemberType.BEAM:
                        Instance.modelInfo.nCountAnalBeam++;
                        break;
                    case DB.GeometryMemberType.COLUMN:
                        Instance.modelInfo.nCountAnalColumn++;
                        break;
                    case DB.GeometryMemberType.BRACE:
                        Instance.modelInfo.nCountAnalBrace++;
                        break;
                    case DB.GeometryMemberType.WALL:
                        Instance.modelInfo.nCountAnalWall++;
                        break;
                    case DB.GeometryMemberType.SLAB:
                        Instance.modelInfo.nCountAnalFloor++;
                        break;
                    case DB.GeometryMemberType.FOOTING_ISO:
                    case DB.GeometryMemberType.FOOTING_STRIP:
                    case DB.GeometryMemberType.FOOTING_MAT:
                        Instance.modelInfo.nCountAnalFoundation++;
                        break;
                    default:
                        break;
                }
            }
        }

        public int GetStoryCount()
        {
            return ImptDatabase.Stories.Originals.Count;
        }

        public int GetGridCount()
        {
            return ImptDatabase.Grides.Originals.Count;
        }

        public int GetOpeningCount()
        {
            // Reads the openingCnt field rather than a collection count, unlike the other getters.
            return ImptDatabase.Openings.openingCnt;
        }

        public int GetRebarCount()
        {
            return ImptDatabase.Rebars.Originals.Count;
        }
        public int GetBndrConditionCount()
        {
            int r = 0;
            return r;
        }

        /// <summary>
        /// Runs on the command's own object: usedMaterials is set on that object, while
        /// usedSections, bSectAutomapping and rvtImporter are set on the shared Instance, which is
        /// where Execute later reads rvtImporter.
        /// </summary>
        void Initialize(Autodesk.Revit.UI.ExternalCommandData RvtExtCmdData)
        {
            myMappingRule = new MappingRule();
            myMappingRule.LoadMappingRules();
            myMappingRule.MakeAutomaticRule();
            RvtManager.Instance.RvtCmdContext = RvtExtCmdData;
            usedMaterials = new Dictionary<int, MaterialMappingResult>();
            Instance.usedSections = new Dictionary<SectionMappingKey, SectionMappingResult>(new mySMKComparer());
            Instance.bSectAutomapping = new Dictionary<SectionMappingKey, bool>();
            Instance.rvtImporter = new RvtImporter();
        }
    }
}
