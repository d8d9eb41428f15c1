/*
 * Gathers export commands and turns them into one JSON document. Initialize builds one command
 * object per section and lists them in a fixed order. Convert then asks each command to gather its
 * data, and MakeJObject writes a header followed by each command's section into one root object,
 * in that same order. Export shows a settings dialog and a save dialog, then writes the settings
 * dialog's own JSON to the chosen file. The command objects and their list are static, so
 * Initialize must run before Convert or MakeJObject, and calling it again replaces them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;

using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

using System.Security;
using System.Windows.Forms;
using System.Windows;

namespace Gen
{
    /// <summary>
    /// Base for one exported section: Convert gathers data from the model, and writeCmd adds it to
    /// the shared root under m_cmdName. JObject.Add throws when a property name is already present,
    /// so each command name must differ from the others and from the header keys VERSION, UNIT,
    /// PROJINFO and STRUCTYPE.
    /// </summary>
    public abstract class MgtCmdBase
    {
        protected string m_cmdName;

        abstract public void writeCmd(ref JObject root);
        abstract public void Convert(bool bMakeData);

        protected MgtCmdBase(string cmdName)
        {
            m_cmdName = cmdName;
        }
        public string CommandName { get { return m_cmdName; } set { m_cmdName = value; } }
    };

    //! Database for the commands to export
    internal sealed class ExptDatabase
    {
        // lazy-loaded singleton instance (persistent during the live Revit)
        internal static ExptDatabase instance { get { return Nested.instance; } }
        /// <summary>
        /// Private so the only instance is the one Nested creates on first access of the instance
        /// property.
        /// </summary>
        private ExptDatabase()
        {
        }

        internal static MgtCmdMaterial cmdMaterial { get; private set; }
        internal static MgtCmdSection cmdSection { get; private set; }
        internal static MgtCmdThickness cmdThickness { get; private set; }
        internal static CmdGeomMember cmdGeomMember { get; set; }
        internal static MgtCmdOpening cmdOpening { get; private set; }
        internal static MgtCmdStory cmdStory { get; private set; }
        internal static MgtCmdGridLine cmdGridLine { get; private set; }
        internal static MgtCmdOffset cmdOffset { get; private set; }

        /// <summary>
        /// Filled only by Initialize and null until then, so Convert and MakeJObject throw a
        /// NullReferenceException if called first. Its order is the order in which sections appear
        /// in the output.
        /// </summary>
        internal static List<MgtCmdBase> mgtcmds;

        private class Nested
        {
            // Explicit private static constructor to tell C# compiler
            // not to mark type as beforefieldinit
            static Nested()
            {
            }
            internal static readonly ExptDatabase instance = new ExptDatabase();
        }

        /// <summary>
        /// bMakeData is passed unchanged to every command in list order; each command decides what
        /// it means.
        /// </summary>
        static internal void Convert(bool bMakeData)
        {
            foreach (MgtCmdBase mgtcmd_ in mgtcmds)
            {
                mgtcmd_.Convert(bMakeData);
            }
        }

        internal static JObject MakeJObject()
        {
            JObject root = new JObject();

            // The header keys are added before any command, so they come first in the root; the
            // version string is fixed here.
            writeMGTHeaderInfo(ref root, "8.5.1");
            foreach (MgtCmdBase mgtcmd in mgtcmds)
            {
                mgtcmd.writeCmd(ref root);
            }

            return root;
        }

        static internal bool Export()
        {
            // Export 대화상자 : 설정 변경 가능
            DALVITIX.대화상자.ExportToNorbeviaNGen dlg = new DALVITIX.대화상자.ExportToNorbeviaNGen();
            // If the settings dialog is cancelled, it is disposed and no save dialog is shown.
            if (dlg.ShowDialog() != DialogResult.OK) { dlg.Dispose(); return false; }

            System.Windows.Forms.SaveFileDialog jsonFileDialog = new System.Windows.Forms.SaveFileDialog();
            System.Windows.Forms.DialogResult result;

            // 기본 파일명은 ifc 또는 rvt 문서명을 따른다.
            String fileName = "";
            // The default file name swaps the extension in the document path, e.g.
            // C:\proj\Tower.rvt becomes C:\proj\Tower.json. For an unsaved document with an empty
            // path, fileName stays empty and the dialog gets no default name.
            if (DALVITIX.RvtManager.Instance.RvtCmdContext.Application.ActiveUIDocument.Document.PathName.Contains(".rvt"))
            {
                fileName = DALVITIX.RvtManager.Instance.RvtCmdContext.Application.ActiveUIDocument.Document.PathName.Replace(".rvt", ".json");
            }
            else if (DALVITIX.RvtManager.Instance.RvtCmdContext.Application.ActiveUIDocument.Document.PathName.Contains(".rte"))
            {
                fileName = DALVITIX.RvtManager.Instance.RvtCmdContext.Application.ActiveUIDocument.Document.PathName.Replace(".rte", ".json");
            }

            if (!string.IsNullOrEmpty(fileName))
            {
                string[] space = fileName.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                jsonFileDialog.FileName = space[space.Count<string>() - 1];
            }

            jsonFileDialog.Filter = @"JSON Files (*.json)|*.json";
            result = jsonFileDialog.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // The chosen path is kept in a static so the writer below and other code can read
                // it.
                DALVITIX.ExCmdRvt2DALVITIX.JsonFileName = jsonFileDialog.FileName;
            }
            else
            {
                dlg.Dispose();
                return false;
            }

            // The file is overwritten, not appended to, because the second argument is false.
            StreamWriter w1 = new StreamWriter(DALVITIX.ExCmdRvt2DALVITIX.JsonFileName, false, Encoding.Default);
            // The JSON written here comes from the settings dialog, so it is read before the
            // dialog is disposed.
            var jobj = dlg.GetJObject();
            dlg.Dispose();
            w1.Write(jobj.ToString());
            w1.Close();
            return true;
        }

        internal void Initialize()
        {
            // Commands are created first so the list receives fresh objects rather than nulls.
            InitCommands();
            mgtcmds = new List<MgtCmdBase>();

            mgtcmds.Add(cmdMaterial);
            mgtcmds.Add(cmdSection);
            mgtcmds.Add(cmdThickness);
            mgtcmds.Add(cmdGeomMember);
            mgtcmds.Add(cmdOpening);
            mgtcmds.Add(cmdStory);
            mgtcmds.Add(cmdGridLine);
            mgtcmds.Add(cmdOffset);
        }

        static private void writeMGTHeaderInfo(ref JObject root, string sVersion)
        {
            // The model unit settings index these arrays directly, e.g. force 3 gives kn and
            // length 4 gives mm; a value past the end throws IndexOutOfRangeException.
            string[] strForce = { "kips", "lbf", "tonf", "kn", "n", "kgf" };
            string[] strLength = { "ft", "in", "m", "cm", "mm" };

            string strMgtForce = strForce[(int)DALVITIX.ExCmdRvt2DALVITIX.Instance.modelInfo.nUnitForce];
            string strMgtLength = strLength[(int)DALVITIX.ExCmdRvt2DALVITIX.Instance.modelInfo.nUnitLength];

            // defualt value on the site.
            double dMgtGrav = 32.1719;
            DALVITIX.UnitConvFactors convUnit = new DALVITIX.UnitConvFactors(strMgtLength, strMgtForce);
            // The base gravity is scaled by the length ratio and rounded to three decimals, e.g. a
            // ratio of 0.3048 gives 32.1719 × 0.3048 = 9.80599…, written as 9.806.
            dMgtGrav = Math.Round(dMgtGrav * convUnit.LengthRatio, 3); // userSetUnit->meter

            //! ["VERSION"]
            JArray jarr = new JArray();
            JObject jobjTmp = new JObject();
            jobjTmp.Add("VERSION", sVersion);
            jarr.Add(jobjTmp);
            root.Add("VERSION", jarr);

            //! Unit System
            jarr = new JArray();
            jobjTmp = new JObject();
            jobjTmp.Add("FORCE", strMgtForce);
            jobjTmp.Add("LENGTH", strMgtLength);
            jobjTmp.Add("HEAT", "KCAL");
            jobjTmp.Add("TEMPER", "C");
            jarr.Add(jobjTmp);
            root.Add("UNIT", jarr);

            //! Project Info
            jarr = new JArray();
            jobjTmp = new JObject();
            jobjTmp.Add("ADDRESS", "Revit IT");
            jarr.Add(jobjTmp);
            root.Add("PROJINFO", jarr);

            //! Structural Analysis Info
            jarr = new JArray();
            jobjTmp = new JObject();
            // Apart from GRAV, these analysis flags are written as fixed values and do not follow
            // any model setting.
            jobjTmp.Add("iSTYP", 0);
            jobjTmp.Add("iMASS", 1);
            jobjTmp.Add("iSMAS", 1);
            jobjTmp.Add("bMASSOFFSET", "NO");
            jobjTmp.Add("bSELFWEIGHT", "NO");
            jobjTmp.Add("GRAV", dMgtGrav);
            jobjTmp.Add("TEMPER", 0);
            jobjTmp.Add("bALIGNBEAM", "YES");
            jobjTmp.Add("bALIGNSLAB", "NO");
            /* 강체작성 */
            jobjTmp.Add("bROTRIGID", "NO");
            jarr.Add(jobjTmp);
            root.Add("STRUCTYPE", jarr);
        }

        static private void InitCommands()
        {
            cmdMaterial = new MgtCmdMaterial("MATERIAL");
            cmdSection = new MgtCmdSection("SECTION");
            cmdThickness = new MgtCmdThickness("THICKNESS");
            cmdGeomMember = new CmdGeomMember("GEOMETRIC-MEMBER");
            cmdOpening = new MgtCmdOpening("OPENING");
            cmdStory = new MgtCmdStory("STORY");
            cmdGridLine = new MgtCmdGridLine("GRID");
            cmdOffset = new MgtCmdOffset("OFFSET");
        }
    }
}
