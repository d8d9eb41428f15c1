/*
 * Maps structural sections and materials between Revit family types or materials and Gen entries
 * in both directions, and keeps per-member data used for meshing. MappingRule holds two kinds of
 * rules. The first is a pair of static automatic-matching configs that are turned into chains of
 * string conversions. The second is a pair of user-editable lists stored as pipe-separated text
 * files, whose paths are kept in the current user's registry. MakeAutomaticRule reads flags from
 * the configs that LoadMappingRules deserializes, so it must run after loading for the chains to
 * match the saved settings. MaterialMappings and SectionMappings parse and write those files line
 * by line, SectionName converts shape codes to display names, and Member is a base class that
 * collects nodes, edges and curve division parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;

namespace DALVITIX
{
    /// <summary>
    /// Holds both rule sets. The auto configs and conversion delegates are static and shared by
    /// every instance, while the custom lists belong to each instance and stay empty until
    /// LoadMappingRules fills them.
    /// </summary>
    internal class MappingRule
    {
        /// <summary>
        /// Static, so a change made through one MappingRule is seen by all of them;
        /// MakeAutomaticRule reads its flags to build DelegateConvSect.
        /// </summary>
        internal static AutoMappingConfig autoSectConfig = new AutoMappingConfig("section");
        internal SectionMappings CustomSectMappings { get; set; }

        /// <summary>
        /// Starts as a no-op, so name matching done before MakeAutomaticRule runs compares the
        /// names unchanged.
        /// </summary>
        internal static DelegateConvertString DelegateConvSect = delegate (ref string a) { };

        internal static AutoMappingConfig autoMatlConfig = new AutoMappingConfig("material");
        internal MaterialMappings CustomMatlMappings { get; set; }

        internal static DelegateConvertString DelegateConvMatl = delegate (ref string a) { };

        /// <summary>
        /// The ref parameter lets each step rewrite the string in place. When several handlers are
        /// combined into one delegate, each receives the value left by the one before, so the chain
        /// works as a pipeline.
        /// </summary>
        internal delegate void DelegateConvertString(ref string str);

        internal MappingRule()
        {
            this.CustomSectMappings = new SectionMappings();
            this.CustomMatlMappings = new MaterialMappings();
        }

        /// <summary>
        /// Writes only the two static configs and leaves the custom lists on disk untouched.
        /// </summary>
        internal void SaveAutoMappingRule()
        {
            autoSectConfig.Serialize();
            autoMatlConfig.Serialize();
        }

        /// <summary>
        /// Resolves each path through the registry before saving, so a first save can copy the
        /// default files into Documents and then overwrite them with the current lists.
        /// </summary>
        internal void SaveCustomMappingRule()
        {
            string sectPath = GetSectFilePath();
            CustomSectMappings.Save(sectPath);

            string matlPath = GetMatlFilePath();
            CustomMatlMappings.Save(matlPath);
        }

        /// <summary>
        /// Clears the custom lists first, so rows from an earlier load never linger. If a file is
        /// missing, Load returns false without adding anything and that list stays empty.
        /// </summary>
        public void LoadMappingRules()
        {
            CustomSectMappings.Clear();
            CustomMatlMappings.Clear();

            // When the section config cannot be read, numbersOnly is switched on as the default.
            // The material config gets no such default and keeps whatever values it had after a
            // failed read.
            if (!MappingRule.autoSectConfig.Deserialize())
            {
                MappingRule.autoSectConfig.numbersOnly = true;
            }
            MappingRule.autoMatlConfig.Deserialize();

            // When no registry value exists, GetSectFilePath may create the Documents folder and
            // copy the default file there.
            string sectPath = GetSectFilePath();
            CustomSectMappings.Load(sectPath);

            string matlPath = GetMatlFilePath();
            CustomMatlMappings.Load(matlPath);
        }

        /// <summary>
        /// Has the same effect as calling SaveAutoMappingRule and then SaveCustomMappingRule.
        /// </summary>
        internal void SaveMappingRules()
        {
            autoSectConfig.Serialize();
            autoMatlConfig.Serialize();

            string sectPath = GetSectFilePath();
            CustomSectMappings.Save(sectPath);

            string matlPath = GetMatlFilePath();
            CustomMatlMappings.Save(matlPath);
        }

        /// <summary>
        /// Rebuilds both chains from a no-op, so flags turned off since the last call stop
        /// applying. Without this reset, repeated calls would add each step again.
        /// </summary>
        internal void MakeAutomaticRule()
        {
            DelegateConvSect = delegate (ref string a) { };
            DelegateConvMatl = delegate (ref string a) { };

            // Steps are appended in a fixed order: space, hyphen, numbers-only, capitals, the two
            // zero rules, then the regular expression. Each step sees the previous step's output,
            // so reordering these blocks can change the final string.
            if (autoSectConfig.ignoreSpace)
            {
                DelegateConvSect += new DelegateConvertString(autoSectConfig.ConvertIgnoreSpace);
            }
            if (autoSectConfig.ignoreHyphen)
            {
                DelegateConvSect += new DelegateConvertString(autoSectConfig.ConvertIgnoreHyphen);
            }
            if (autoSectConfig.numbersOnly)
            {
                DelegateConvSect += new DelegateConvertString(autoSectConfig.ConvertNumbersOnly);
            }
            if (autoSectConfig.ignoreCapital)
            {
                DelegateConvSect += new DelegateConvertString(autoSectConfig.ConvertIgnoreCapital);
            }
            if (autoSectConfig.ignoreZeroBeforePointBeforeX)
            {
                DelegateConvSect += new DelegateConvertString(autoSectConfig.ConvertIgnoreZeroBeforePointBeforeX);
            }
            if (autoSectConfig.ignoreZeroAfterPointBefore0)
            {
                DelegateConvSect += new DelegateConvertString(autoSectConfig.ConvertIgnoreZeroAfterPointBefore0);
            }
            if (autoSectConfig.useRegularExpression)
            {
                DelegateConvSect += new DelegateConvertString(autoSectConfig.ConvertUsingRegularExpression);
            }

            // The material chain is built the same way from its own config, so sections and
            // materials can use different flags.
            if (autoMatlConfig.ignoreSpace)
            {
                DelegateConvMatl += new DelegateConvertString(autoMatlConfig.ConvertIgnoreSpace);
            }
            if (autoMatlConfig.ignoreHyphen)
            {
                DelegateConvMatl += new DelegateConvertString(autoMatlConfig.ConvertIgnoreHyphen);
            }
            if (autoMatlConfig.numbersOnly)
            {
                DelegateConvMatl += new DelegateConvertString(autoMatlConfig.ConvertNumbersOnly);
            }
            if (autoMatlConfig.ignoreCapital)
            {
                DelegateConvMatl += new DelegateConvertString(autoMatlConfig.ConvertIgnoreCapital);
            }
            if (autoMatlConfig.ignoreZeroBeforePointBeforeX)
            {
                DelegateConvMatl += new DelegateConvertString(autoMatlConfig.ConvertIgnoreZeroBeforePointBeforeX);
            }
            if (autoMatlConfig.ignoreZeroAfterPointBefore0)
            {
                DelegateConvMatl += new DelegateConvertString(autoMatlConfig.ConvertIgnoreZeroAfterPointBefore0);
            }
            if (autoMatlConfig.useRegularExpression)
            {
                DelegateConvMatl += new DelegateConvertString(autoMatlConfig.ConvertUsingRegularExpression);
            }
        }

        /// <summary>
        /// Walks the custom rows in list order and stops at the first match, so earlier rows win
        /// and Swap changes priority. A NAME row needs both the family and type names to be equal,
        /// while a PARAMETER row matches on family name alone and so covers every type in that
        /// family.
        /// </summary>
        internal bool FindSectMapping(Autodesk.Revit.DB.FamilySymbol fs, DALVITIX.R2G.SectionMappingResult smr)
        {
            // Reset first so that a caller reusing the result object sees Unmapped when nothing
            // matches.
            smr.eMappedBy = MappedBy.Unmapped;

            foreach (SectionMapping item in this.CustomSectMappings)
            {
                if (item.type == MappingType.NAME)
                {
                    if (fs.Name == item.RevitTypeName && fs.Family.Name == item.RevitFamilyName)
                    {
                        smr.eMappedBy = MappedBy.Custom_Name;

                        smr.GenSection.code = item.GenCodeName;
                        smr.GenSection.shape = item.GenSectionShape;
                        smr.GenSection.secname = item.GenSectionName;

                        // A NAME match carries no parameter pairs.
                        smr.parameters.Clear();

                        return true;
                    }
                }
                else if (item.type == MappingType.PARAMETER)
                {
                    if (fs.Family.Name == item.RevitFamilyName)
                    {
                        smr.eMappedBy = MappedBy.Custom_Param;

                        smr.GenSection.code = item.GenCodeName;
                        smr.GenSection.shape = item.GenSectionShape;
                        // The section name is left empty because the section is described by the
                        // parameter pairs instead.
                        smr.GenSection.secname = String.Empty;
                        // Assigns the row's own list, so the result and the mapping share one list
                        // object and a change through either is seen by both.
                        smr.parameters = item.parameters;

                        return true;
                    }
                }
            }

            // Rows of type NONE never match, and an empty list returns false straight away.
            return false;
        }

        /// <summary>
        /// Finds a Revit family type for a Gen section entry. Only NAME rows are used in this
        /// direction; PARAMETER rows are passed over.
        /// </summary>
        internal bool FindSectMapping(GenExpt.GenSectEntry key, DALVITIX.G2R.SectionMappingResult smr)
        {
            smr.eMappedBy = MappedBy.Unmapped;

            // An entry with no code and no name, but with a shape ImptDatabase knows, gets the
            // automatic family result and returns before any custom row is checked.
            if (key.code == String.Empty && key.secname == String.Empty)
            {
                if (ImptDatabase.IsKnownShape(key.shape))
                {
                    smr.eMappedBy = MappedBy.Auto_Norbevia_fam;

                    return true;
                }
            }

            foreach (SectionMapping item in this.CustomSectMappings)
            {
                if (item.type == MappingType.NAME)
                {
                    // Code, shape and name must all match exactly; the conversion chain is not
                    // applied here.
                    if (key.code == item.GenCodeName && key.shape == item.GenSectionShape && key.secname == item.GenSectionName)
                    {
                        smr.eMappedBy = MappedBy.Custom_Name;

                        smr.RvtFamName = item.RevitFamilyName;
                        smr.RvtTypeName = item.RevitTypeName;

                        // If the row's family type is not loaded in the model, the lookup gives
                        // null and the loop moves on, so a later row can still match.
                        Autodesk.Revit.DB.FamilySymbol symbol = Rvt.Query.Family.GetFamilySymbol(smr.RvtFamName, smr.RvtTypeName);

                        if (symbol != null)
                        {
                            // A symbol in the structural columns category fills only the column
                            // slot, and any other category fills only the beam slot, so exactly
                            // one of the two ends up non-null.
                            if (symbol.Family.FamilyCategory.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralColumns)
                            {
                                smr.RvtSymbolBeam = null;
                                smr.RvtSymbolColumn = symbol;
                            }
                            else
                            {
                                smr.RvtSymbolBeam = symbol;
                                smr.RvtSymbolColumn = null;
                            }
                            smr.parameters.Clear();

                            return true;
                        }
                    }
                }
            }

            smr.eMappedBy = MappedBy.Unmapped;

            return false;
        }

        /// <summary>
        /// Matches by passing the Gen section name and every Revit type name through the
        /// DelegateConvSect chain and comparing the results, so it depends on MakeAutomaticRule
        /// having run. Any two names the chain turns into the same string match, even when the raw
        /// names differ. The first match in the enumeration order of GetAllFamilySymbols wins.
        /// Unlike FindSectMapping, this fills only the names and leaves RvtSymbolBeam and
        /// RvtSymbolColumn as they were.
        /// </summary>
        internal bool FindSectMappingByName(GenExpt.GenSectEntry key, DALVITIX.G2R.SectionMappingResult smr)
        {
            // The chain works on a local copy; key.secname itself keeps its original text because
            // only the local variable is passed by ref.
            string converted_fairName = key.secname;
            MappingRule.DelegateConvSect(ref converted_fairName);

            var symbols = Rvt.Query.Family.GetAllFamilySymbols();
            foreach (var kv in symbols)
            {
                var name = kv.Key;
                List<Autodesk.Revit.DB.FamilySymbol> lfs = kv.Value;

                var names = lfs.Select(s => s.Name).ToArray();

                foreach (Autodesk.Revit.DB.FamilySymbol fs in lfs)
                {
                    string converted_revitTypeName = fs.Name;
                    // Each type name is converted once per comparison, so the cost grows with the
                    // number of family types times the number of steps in the chain.
                    MappingRule.DelegateConvSect(ref converted_revitTypeName);

                    // The result keeps the original Gen key and the unconverted Revit names; the
                    // converted strings are used only for this comparison.
                    if (converted_fairName == converted_revitTypeName)
                    {
                        smr.GenSection.code = key.code;
                        smr.GenSection.shape = key.shape;
                        smr.GenSection.secname = key.secname;
                        smr.eMappedBy = MappedBy.Automatic;

                        smr.RvtFamName = fs.FamilyName;
                        smr.RvtTypeName = fs.Name;

                        return true;
                    }
                }
            }

            smr.eMappedBy = MappedBy.Unmapped;

            return false;
        }

        /// <summary>
        /// Matches on material name only, and the first row wins. When nothing matches,
        /// res.eMappedBy is left at whatever value it had.
        /// </summary>
        internal bool FindMatlMapping(Autodesk.Revit.DB.Material matl, DALVITIX.R2G.MaterialMappingResult res)
        {
            foreach (MaterialMapping item in this.CustomMatlMappings)
            {
                if (matl.Name == item.MatName)
                {
                    res.eMappedBy = MappedBy.Custom_Name;

                    res.GenMaterial.type = item.MatType;
                    res.GenMaterial.standard = item.GenStandard;
                    res.GenMaterial.db = item.GenDBName;
                    res.GenMaterial.code = item.GenCodeName;

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A row matches when its standard, code and DB name all equal the entry's values. Material
        /// type text other than Concrete or Steel maps to USER.
        /// </summary>
        internal bool FindMatlMapping(GenExpt.GenMatlEntry key, DALVITIX.G2R.MaterialMappingResult res)
        {
            foreach (MaterialMapping item in this.CustomMatlMappings)
            {
                // String equality in C# compares text, so comparing these copies gives the same
                // result as comparing the row's properties directly.
                string mapped_standard = String.Copy(item.GenStandard);
                string mapped_code = String.Copy(item.GenCodeName);
                string mapped_dbname = String.Copy(item.GenDBName);

                if (key.standard == mapped_standard && key.code == mapped_code && key.db == mapped_dbname)
                {
                    res.eMappedBy = MappedBy.Custom_Name;

                    res.RvtMatlName = item.MatName;

                    res.RvtMatlType = Gen.MaterialType.USER;
                    if (item.MatType == "Concrete") res.RvtMatlType = Gen.MaterialType.CONC;
                    if (item.MatType == "Steel") res.RvtMatlType = Gen.MaterialType.STEEL;

                    // Searches the whole active document for a material with the row's name. If
                    // several share that name, the first one the collector returns is used.
                    IEnumerable<Autodesk.Revit.DB.Material> filter = from m in new FilteredElementCollector(DALVITIX.RvtManager.Instance.RvtDoc).OfClass(typeof(Autodesk.Revit.DB.Material)).Cast<Autodesk.Revit.DB.Material>()
                                                   where m.Name == item.MatName
                                                   select m;

                    if (filter.Any())
                    {
                        res.RvtMaterial = filter.First();
                    }
                    else
                    {
                        // A row can match while the named material is absent from the document.
                        // The method still returns true but sets eMappedBy to Unmapped, so callers
                        // must check eMappedBy as well as the return value.
                        res.eMappedBy = MappedBy.Unmapped;
                    }

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// CreateSubKey opens each key on the path, creating any that are missing, under
        /// HKEY_CURRENT_USER\Software before the value is written.
        /// </summary>
        internal void SetSectFilePath(string path)
        {
            Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("NORBEVIA").CreateSubKey("norbevia nGen").CreateSubKey("RevitLink").SetValue("SectFilePath", path);
        }

        internal void SetMatlFilePath(string path)
        {
            Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("NORBEVIA").CreateSubKey("norbevia nGen").CreateSubKey("RevitLink").SetValue("MatlFilePath", path);
        }

        /// <summary>
        /// Returns the stored path whenever the registry value exists, without checking that the
        /// file is there. Otherwise it copies the default section map from the common app data
        /// folder into a folder under My Documents, overwriting any file of that name. It then
        /// stores that path so later calls take the first branch.
        /// </summary>
        internal string GetSectFilePath()
        {
            string retPath = "";

            // The null-conditional calls make rSecKey null, instead of throwing, when any key on
            // the path is missing.
            Microsoft.Win32.RegistryKey rSecKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software")
                ?.OpenSubKey("NORBEVIA")
                ?.OpenSubKey("norbevia nGen")
                ?.OpenSubKey("RevitLink");

            object o = null;
            if (rSecKey != null)
            {
                o = rSecKey.GetValue("SectFilePath");
            }

            if (o != null)
            {
                retPath = Convert.ToString(o);
            }
            else
            {
                string sourPath = NorbeviaCommonAppDataPath.Location + "\\nGenDB\\Mapping\\SectionMap.smap";

                string commonDocPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "NORBEVIA", "nGen Link for Revit 2023", "Property mapping");
                if (!System.IO.Directory.Exists(commonDocPath))
                {
                    System.IO.Directory.CreateDirectory(commonDocPath);
                }

                string destPath = commonDocPath + "\\SectionMap.smap";

                // File.Copy throws if the default file is missing; that exception escapes before
                // SetSectFilePath runs, so the registry stays unset.
                System.IO.File.Copy(sourPath, destPath, true);

                retPath = destPath;
                SetSectFilePath(destPath);
            }

            return retPath;
        }

        /// <summary>
        /// Follows the same flow as GetSectFilePath, using the material map file and its own
        /// registry value.
        /// </summary>
        internal string GetMatlFilePath()
        {
            string retPath = "";

            Microsoft.Win32.RegistryKey rSecKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software")
                ?.OpenSubKey("NORBEVIA")
                ?.OpenSubKey("norbevia nGen")
                ?.OpenSubKey("RevitLink");

            object o = null;
            if (rSecKey != null)
            {
                o = rSecKey.GetValue("MatlFilePath");
            }

            if (o != null)
            {
                retPath = Convert.ToString(o);
            }
            else
            {
                string sourPath = NorbeviaCommonAppDataPath.Location + "\\nGenDB\\Mapping\\MaterialMap.mmap";
                string commonDocPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "NORBEVIA", "nGen Link for Revit 2023", "Property mapping");
                if (!System.IO.Directory.Exists(commonDocPath))
                {
                    System.IO.Directory.CreateDirectory(commonDocPath);
                }

                string destPath = commonDocPath + "\\MaterialMap.mmap";

                System.IO.File.Copy(sourPath, destPath, true);

                retPath = destPath;
                SetMatlFilePath(destPath);
            }

            return retPath;
        }
    }

    /// <summary>
    /// One row of the material map file; the field order matches the file's columns.
    /// </summary>
    internal class MaterialMapping
    {
        public string MatType { get; set; }
        public string MatName { get; set; }
        public string GenStandard { get; set; }
        public string GenCodeName { get; set; }
        public string GenDBName { get; set; }

        /// <summary>
        /// Expects at least five tokens, which Load checks, and ignores any beyond the fifth.
        /// Trimming each field keeps the spaces around the separators in the file out of the names.
        /// </summary>
        public MaterialMapping(string[] splitName)
        {
            this.MatType = splitName[0].Trim();
            this.MatName = splitName[1].Trim();
            this.GenStandard = splitName[2].Trim();
            this.GenCodeName = splitName[3].Trim();
            this.GenDBName = splitName[4].Trim();
        }

        public MaterialMapping(string matType, string matName, string standard, string code, string dbName)
        {
            this.MatType = matType;
            this.MatName = matName;
            this.GenStandard = standard;
            this.GenCodeName = code;
            this.GenDBName = dbName;
        }

        /// <summary>
        /// Builds a row from a lookup result plus the Revit material's own name, so a saved row
        /// identifies the material by name.
        /// </summary>
        public MaterialMapping(Autodesk.Revit.DB.Material matl, DALVITIX.R2G.MaterialMappingResult mmr)
        {
            this.MatType = mmr.GenMaterial.type;
            this.MatName = matl.Name;
            this.GenStandard = mmr.GenMaterial.standard;
            this.GenCodeName = mmr.GenMaterial.code;
            this.GenDBName = mmr.GenMaterial.db;
        }

        public MaterialMapping(Autodesk.Revit.DB.Material matl, DALVITIX.G2R.MaterialMappingResult mmr)
        {
            this.MatType = mmr.GenMaterial.type;
            this.MatName = matl.Name;
            this.GenStandard = mmr.GenMaterial.standard;
            this.GenCodeName = mmr.GenMaterial.code;
            this.GenDBName = mmr.GenMaterial.db;
        }
    }

    /// <summary>
    /// The list order is the match priority used by FindMatlMapping.
    /// </summary>
    internal class MaterialMappings : List<MaterialMapping>
    {
        /// <summary>
        /// Written as the first line of the file; Load skips it because it starts with ';'.
        /// </summary>
        readonly string HeaderComment = ";Revit Material Type | Revit Material Name | Gen Standard | Gen Code-Not Used | Gen DB Name\n";

        /// <summary>
        /// An out-of-range index on either side makes the call do nothing rather than throw, and
        /// equal indexes leave the list unchanged.
        /// </summary>
        internal void Swap(int idx1, int idx2)
        {
            if (idx1 >= Count || idx1 < 0)
            {
                return;
            }

            if (idx2 >= Count || idx2 < 0)
            {
                return;
            }

            MaterialMapping tmp = this[idx1];

            this[idx1] = this[idx2];
            this[idx2] = tmp;
        }

        /// <summary>
        /// FileMode.Create truncates any existing file. Security and access failures show a message
        /// box and return false; other I/O errors are not caught and reach the caller.
        /// </summary>
        internal bool Save(string filePath)
        {
            System.IO.FileStream fs = null;
            try
            {
                fs = new System.IO.FileStream(filePath, System.IO.FileMode.Create);
            }
            catch (System.Security.SecurityException ex)
            {
                System.Windows.Forms.MessageBox.Show(String.Format("Access to the file '{0}' is denied. Please run Revit with administrator privilege.", filePath));
                return false;
            }
            catch (System.UnauthorizedAccessException ex)
            {
                System.Windows.Forms.MessageBox.Show(String.Format("Access to the file '{0}' is denied.", filePath));
                return false;
            }
            // Material files use the system default code page, while section files use UTF-8. Each
            // Load reads with the same encoding its Save writes, and the two must stay paired.
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, System.Text.Encoding.Default))
            {
                // The header already ends in a newline and WriteLine adds another, giving a blank
                // line that Load drops.
                sw.WriteLine(HeaderComment);

                StringBuilder sb = new StringBuilder();

                foreach (MaterialMapping item in this)
                {
                    // Columns are joined with ' | ', so a name containing '|' would split into
                    // extra tokens on reload and shift every later field.
                    string line = item.MatType + " | " + item.MatName + " | " + item.GenStandard + " | " + item.GenCodeName + " | " + item.GenDBName;
                    sb.AppendLine(line);
                }

                sw.WriteLine(sb.ToString());
                sw.Close();
            }
            fs.Close();

            return true;
        }

        /// <summary>
        /// Returns false without clearing when the file is missing, keeping the current rows;
        /// otherwise the file's rows replace them.
        /// </summary>
        internal bool Load(string filePath)
        {
            if (!System.IO.File.Exists(filePath))
            {
                return false;
            }

            Clear();

            using (System.IO.StreamReader sr = new System.IO.StreamReader(filePath, System.Text.Encoding.Default))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // The comment test runs before Trim, so only lines whose very first character
                    // is ';' are skipped.
                    if (line.StartsWith(";"))
                        continue;

                    line = line.Trim();

                    string[] tokens = line.Split('|');
                    // A blank line splits into one token and is dropped, and so is any line with
                    // fewer than five fields.
                    if (tokens.Length >= 5 && line != "") // MatType | MatName | StdName | Code | NorbeviaDbName
                    {
                        MaterialMapping map = new MaterialMapping(tokens);
                        Add(map);
                    }
                }
            }

            return true;
        }
    }

    /// <summary>
    /// One row of the section map. A NAME row pairs a family type with a Gen code, shape and
    /// section name; a PARAMETER row ties a family to a shape plus name-value pairs.
    /// </summary>
    internal class SectionMapping
    {
        internal MappingType type { get; set; }
        internal string RevitFamilyName { get; set; }
        internal string RevitTypeName { get; set; }
        internal string GenCodeName { get; set; }
        internal string GenSectionShape { get; set; }
        internal string GenSectionName { get; set; }
        internal List<Tuple<string, string>> parameters { get; set; }

        /// <summary>
        /// A default row has type NONE, so FindSectMapping never matches it.
        /// </summary>
        public SectionMapping()
        {
            type = MappingType.NONE;
            RevitFamilyName = String.Empty;
            RevitTypeName = String.Empty;
            GenCodeName = String.Empty;
            GenSectionShape = String.Empty;
            GenSectionName = String.Empty;
            parameters = new List<Tuple<string, string>>();
        }

        // NAME | Revit Family Name | Revit Type Name | Gen Code Name | Gen Section Shape | Gen Section Name and PARAMETER / Revit Family Name / Revit Type Name / Gen Code Name / Gen Section Shape / Gen Sect size;...
        public SectionMapping(string[] tokens)
        {
            // The first token must equal the enum name exactly after trimming, so a lowercase
            // 'name' falls through to NONE.
            if (tokens[0].Trim() == MappingType.NAME.ToString())
            {
                this.type = MappingType.NAME;
                this.RevitFamilyName = tokens[1].Trim();
                this.RevitTypeName = tokens[2].Trim();
                this.GenCodeName = tokens[3].Trim();
                this.GenSectionShape = tokens[4].Trim();
                this.GenSectionName = tokens[5].Trim();
                this.parameters = new List<Tuple<string, string>>();
            }
            else if (tokens[0].Trim() == MappingType.PARAMETER.ToString())
            {
                this.type = MappingType.PARAMETER;
                this.RevitFamilyName = tokens[1].Trim();
                this.RevitTypeName = tokens[2].Trim();
                // Token 3 is not read for PARAMETER rows, so any code written in that column is
                // lost on load.
                this.GenCodeName = String.Empty;
                this.GenSectionShape = tokens[4].Trim();
                this.GenSectionName = String.Empty;
                this.parameters = new List<Tuple<string, string>>();

                // Example: 'PARAMETER | Fam | Type |  | H | H-300 | B-200 |' splits into eight
                // tokens. Tokens 5 and 6 give the pairs (H, 300) and (B, 200), and the trailing
                // empty token splits into a single item and is dropped.
                for (int i = 5; i < tokens.Length; i++)
                {
                    // A token with no hyphen, or with two hyphens such as 'H-300-2', does not
                    // split into exactly two items and is skipped, so pair values cannot contain
                    // '-'.
                    var items = tokens[i].Split('-');
                    if (items.Length == 2)
                    {
                        this.parameters.Add(new Tuple<string, string>(items[0].Trim(), items[1].Trim()));
                    }
                }
            }
            else
            {
                // Only type is set on this path, so the name fields and parameters stay null.
                this.type = MappingType.NONE;
            }
        }

        public SectionMapping(string rFName, string rTName, string code, string shape, string sectName)
        {
            this.type = MappingType.NAME;
            this.RevitFamilyName = rFName;
            this.RevitTypeName = rTName;
            this.GenCodeName = code;
            this.GenSectionShape = shape;
            this.GenSectionName = sectName;
            this.parameters = new List<Tuple<string, string>>();
        }

        /// <summary>
        /// Any result other than Custom_Name, including Automatic or Unmapped, produces a PARAMETER
        /// row. The row takes the result's parameters list object itself.
        /// </summary>
        public SectionMapping(Autodesk.Revit.DB.FamilySymbol symbol, DALVITIX.R2G.SectionMappingResult result)
        {
            if (result.eMappedBy == MappedBy.Custom_Name)
            {
                this.type = MappingType.NAME;
            }
            else
            {
                this.type = MappingType.PARAMETER;
            }

            this.RevitFamilyName = symbol.Family.Name;
            this.RevitTypeName = symbol.Name;
            this.GenCodeName = result.GenSection.code;
            this.GenSectionShape = result.GenSection.shape;
            this.GenSectionName = result.GenSection.secname;
            this.parameters = result.parameters;
        }

        public SectionMapping(Autodesk.Revit.DB.FamilySymbol symbol, DALVITIX.G2R.SectionMappingResult result)
        {
            if (result.eMappedBy == MappedBy.Custom_Name)
            {
                this.type = MappingType.NAME;
            }
            else
            {
                this.type = MappingType.PARAMETER;
            }

            this.RevitFamilyName = symbol.Family.Name;
            this.RevitTypeName = symbol.Name;
            this.GenCodeName = result.GenSection.code;
            this.GenSectionShape = result.GenSection.shape;
            this.GenSectionName = result.GenSection.secname;
            this.parameters = result.parameters;
        }
    }

    /// <summary>
    /// The list order is the match priority used by the FindSectMapping methods.
    /// </summary>
    internal class SectionMappings : List<SectionMapping>
    {
        readonly string HeaderComment = ";Mapping Method (NAME or PARAMETER) | Revit Family Name | Revit Type Name | Gen Code Name | Gen Section Shape such as H L C B P T 2L | Gen Section Name or Parameter mappings\n";

        /// <summary>
        /// An out-of-range index on either side makes the call do nothing.
        /// </summary>
        internal void Swap(int idx1, int idx2)
        {
            if (idx1 >= Count || idx1 < 0)
            {
                return;
            }

            if (idx2 >= Count || idx2 < 0)
            {
                return;
            }

            SectionMapping tmp = this[idx1];

            this[idx1] = this[idx2];
            this[idx2] = tmp;
        }

        /// <summary>
        /// Failures are handled as in MaterialMappings.Save. Rows that are not NAME, including
        /// NONE, take the second form: the fixed columns, then each pair as 'name-value | ', so the
        /// line ends in a separator that Load tolerates.
        /// </summary>
        internal bool Save(string filePath)
        {
            System.IO.FileStream fs = null;
            try
            {
                fs = new System.IO.FileStream(filePath, System.IO.FileMode.Create);
            }
            catch (System.Security.SecurityException ex)
            {
                System.Windows.Forms.MessageBox.Show(String.Format("Access to the file '{0}' is denied. Please run Revit with administrator privilege.", filePath));
                return false;
            }
            catch (System.UnauthorizedAccessException ex)
            {
                System.Windows.Forms.MessageBox.Show(String.Format("Access to the file '{0}' is denied.", filePath));
                return false;
            }
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
            {
                sw.WriteLine(HeaderComment);

                StringBuilder sb = new StringBuilder();

                foreach (SectionMapping item in this)
                {
                    string line = null;

                    if (item.type == MappingType.NAME)
                    {
                        line = item.type.ToString() + " | " + item.RevitFamilyName + " | " + item.RevitTypeName + " | " + item.GenCodeName + " | " + item.GenSectionShape + " | " + item.GenSectionName;
                    }
                    else
                    {
                        // For a PARAMETER row GenCodeName is empty after loading, so this column
                        // is usually blank, and the section-name column holds the first pair.
                        line = item.type.ToString() + " | " + item.RevitFamilyName + " | " + item.RevitTypeName + " | " + item.GenCodeName + " | " + item.GenSectionShape + " | ";

                        foreach (Tuple<string, string> param in item.parameters)
                        {
                            line += param.Item1 + "-" + param.Item2 + " | ";
                        }
                    }
                    sb.AppendLine(line);
                }

                sw.WriteLine(sb.ToString());
                sw.Close();
            }
            fs.Close();

            return true;
        }

        internal bool Load(string filePath)
        {
            if (!System.IO.File.Exists(filePath))
            {
                return false;
            }

            Clear();

            // Must use the same encoding as Save, which writes UTF-8.
            using (System.IO.StreamReader sr = new System.IO.StreamReader(filePath, System.Text.Encoding.UTF8))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.StartsWith(";"))
                        continue;

                    line = line.Trim();

                    string[] tokens = line.Split('|');
                    // Needs at least six tokens, so a PARAMETER row with no pairs still loads,
                    // because the trailing separator Save writes supplies an empty sixth token.
                    if (tokens.Length >= 6 && line != "")
                    {
                        SectionMapping map = new SectionMapping(tokens);
                        Add(map);
                    }
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Converts between the short shape codes used in Gen section data and display names. The two
    /// methods are inverses for the ten listed pairs. Empty and unknown input both return an empty
    /// string, so callers cannot tell the two apart.
    /// </summary>
    internal static class SectionName
    {
        public static string GetSectFullnameByShortname(string name)
        {
            switch (name)
            {
                case "": return "";
                case "H": return "H-Section";
                case "B": return "Box";
                case "P": return "Pipe";
                case "T": return "T-Section";
                case "L": return "Angle";
                case "C": return "Channel";
                case "2L": return "Double L";
                case "SB": return "Rectangle";
                case "SR": return "Round";
                default: return "";
            }
        }

        public static string GetSectShortnameByFullname(string name)
        {
            switch (name)
            {
                case "": return "";
                case "H-Section": return "H";
                case "Box": return "B";
                case "Pipe": return "P";
                case "T-Section": return "T";
                case "Angle": return "L";
                case "Channel": return "C";
                case "Double L": return "2L";
                case "Rectangle": return "SB"; // Solid Box
                case "Round": return "SR"; // Solid Round
                default: return "";
            }
        }
    }

    /// <summary>
    /// Base for members being meshed. It links the Revit physical element and analytical element
    /// and holds node indexes, virtual edges, per-curve division data, property indexes and mesh
    /// size.
    /// </summary>
    internal abstract class Member
    {
        public static double ZERO_TOL = 0.00000001;

        /// <summary>
        /// Property indexes start at -1 and bMeshSuccess at false, while IsSurface and IsCurve both
        /// stay false until SetAsCurve or SetAsSurface is called.
        /// </summary>
        public Member()
        {
            this.MembKey = 0;
            this.Nodes = new List<int>();
            this.VEdges = new List<Tuple<int, int>>();
            this.DictPointsOnEdge = new Dictionary<Curve, List<double>>();
            this.DictCurveTessel = new Dictionary<Curve, IList<Autodesk.Revit.DB.XYZ>>();
            this.myElemList = new List<int>();
            this.myFreeEdgeElemList = new List<Tuple<int, int>>();

            this.iMatl = -1;
            this.iSect = -1;
            this.iThik = -1;

            this.bMeshSuccess = false;
        }

        public List<int> myElemList;
        public List<Tuple<int, int>> myFreeEdgeElemList;

        public int MembKey { get; set; }
        public int AMID { get; set; } // Analytic Member ID
        public int PMID { get; set; } // Physical Member ID

        /// <summary>
        /// Private setters mean these flags change only through the two Set methods, each of which
        /// leaves exactly one of them true.
        /// </summary>
        public bool IsSurface { get; private set; }
        public bool IsCurve { get; private set; }

        public Autodesk.Revit.DB.Element pe { get; set; }  // Physical Element
        public Autodesk.Revit.DB.Structure.AnalyticalElement ae { get; set; }
        public Autodesk.Revit.DB.Structure.AnalyticalPanel ams { get; set; }
        public IList<Autodesk.Revit.DB.Curve> amCurves { get; set; }
        public Autodesk.Revit.DB.Face amFace { get; set; }

        internal List<int> Nodes { get; set; }
        internal List<Tuple<int, int>> VEdges { get; set; }
        public Dictionary<Autodesk.Revit.DB.Curve, List<double>> DictPointsOnEdge { get; set; }
        public Dictionary<Autodesk.Revit.DB.Curve, IList<Autodesk.Revit.DB.XYZ>> DictCurveTessel { get; set; }

        public DALVITIX.DB.ElementType eElemType { get; set; }
        public DALVITIX.DB.GeometryMemberType MemberType { get; set; }

        public int iMatl { get; set; }

        public int iSect { get; set; }
        public int iThik { get; set; }
        public double MeshSize { get; set; }

        public bool bMeshSuccess { get; set; }

        public void SetAsCurve()
        {
            IsSurface = false;
            IsCurve = true;
        }
        public void SetAsSurface()
        {
            IsSurface = true;
            IsCurve = false;
        }

        /// <summary>
        /// Two members are equal when their ae values compare equal with ==, regardless of any
        /// other field. GetHashCode uses ae's element id, so ae must be set before a member goes
        /// into a hash-based collection.
        /// </summary>
        public override bool Equals(object obj)
        {
            Member other = obj as Member;

            return (ae == other.ae);
        }

        public override int GetHashCode()
        {
            return ae.Id.IntegerValue;
        }

        public void AddNode(int NodeIndex)
        {
            Nodes.Add(NodeIndex);
        }

        /// <summary>
        /// Ignores self-loops and edges already stored in either direction, so (3,5) is not added
        /// when (5,3) exists. The duplicate check is a linear scan over VEdges.
        /// </summary>
        public void AddVirtualEdge(ref Tuple<int, int> edge)
        {
            if (edge.Item1 == edge.Item2) return;

            foreach (Tuple<int, int> item in VEdges)
            {
                if (item.Item1 == edge.Item1 && item.Item2 == edge.Item2) return;
                if (item.Item1 == edge.Item2 && item.Item2 == edge.Item1) return;
            }

            VEdges.Add(edge);
        }

        /// <summary>
        /// Removes values outside 0..1 and makes sure both ends, 0.0 and 1.0, are present. It loops
        /// over a copy so that removing items does not break the enumeration, and each out-of-range
        /// value in the copy removes one occurrence, so duplicates all go. Example: [-0.2, 0.5,
        /// 1.3] becomes [0.5, 0.0, 1.0]. The list is left unsorted, and DivideParamInterval sorts
        /// it.
        /// </summary>
        protected void FilterParams(List<double> parameters)
        {
            bool Exist0 = false;
            bool Exist1 = false;
            foreach (double val in parameters.ToList())
            {
                if (val < 0.0 || val > 1.0)
                {
                    parameters.Remove(val);
                }
                // These are exact comparisons, so a value such as 1e-12 does not count as the
                // start and 0.0 is still added.
                if (val == 0.0) Exist0 = true;
                if (val == 1.0) Exist1 = true;
            }

            if (!Exist0) parameters.Add(0.0);
            if (!Exist1) parameters.Add(1.0);
        }

        /// <summary>
        /// Adds evenly spaced parameters between each pair of neighbouring sorted parameters, using
        /// the mesh size, and returns the list sorted. Parameters are read as normalized values
        /// when the curve is evaluated.
        /// </summary>
        protected void DivideParamInterval(List<double> HardParam2, Curve cv)
        {
            HardParam2.Sort();
            // i is fixed at the original last index and new values are appended after it, so only
            // the original sorted intervals are split and inserted points are never revisited.
            for (int i = HardParam2.Count - 1, j = 0; j < i; j++)
            {
                double p = HardParam2[j];
                double q = HardParam2[j + 1];

                Autodesk.Revit.DB.XYZ p1 = cv.Evaluate(p, true);
                Autodesk.Revit.DB.XYZ p2 = cv.Evaluate(q, true);

                // The segment count is the straight-line distance between the two evaluated points
                // divided by MeshSize, truncated. Example: points 2.5 apart with a MeshSize of 1.0
                // give 2, so one midpoint p + (q - p) / 2 is added.
                int numDivide = (int)(p1.DistanceTo(p2) / this.MeshSize);

                // A straight-line distance understates a curved span, so cyclic curves get minimum
                // counts from the parameter span. An unbound curve gets at least 4, a span of at
                // least 0.75 gets at least 3, and a span of at least 0.5 gets at least 2. If an
                // unbound curve's evaluated ends coincide, the distance is 0 and the count becomes
                // 4, adding 0.25, 0.5 and 0.75 over the interval 0 to 1.
                if (cv.IsCyclic)
                {
                    double diff = q - p;
                    if (numDivide < 4 && !cv.IsBound) numDivide = 4;
                    if (numDivide < 3 && diff >= 0.75) numDivide = 3;
                    if (numDivide < 2 && diff >= 0.50) numDivide = 2;
                }

                // Every interval counts as at least one segment, and a count of 1 adds no points.
                if (numDivide < 1) numDivide = 1;

                if (numDivide > 1)
                {
                    double dstep = (q - p) / numDivide;
                    for (int k = 1; k < numDivide; k++)
                    {
                        HardParam2.Add(p + dstep * k);
                    }
                }
            }
            // Merges the appended points into order with the original parameters.
            HardParam2.Sort();
        }
    }
}
