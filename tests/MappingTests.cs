using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using DALVITIX;
using GenExpt;
using Microsoft.Win32;
using Syncfusion.Windows.Forms.Grid;
using Xunit;

namespace REX.Tests
{
    // 016: the section and material mapping rules (MappingRule, AutoMappingConfig), their files and the dialogs
    // that edit them, on a document made by the import (LinkTests.Import).
    [Collection("link")]
    public class MappingTests
    {
        static readonly string Model = Path.GetFullPath(Path.Combine("data", "model.json"));
        const string H = "Steel H Section";   // the template's framing family, types "HE 200 A" and "HE 300 A"

        // One test's rule files: the registry values name files in a new temporary folder, and the application-data
        // folder that holds the .aconfig files moves there (Mono reads it from XDG_CONFIG_HOME); Dispose restores both.
        sealed class RuleFiles : IDisposable
        {
            const string Key = @"Software\NORBEVIA\norbevia nGen\RevitLink";
            readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            readonly object sect, matl;
            readonly string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            internal string Sect => Path.Combine(dir, "rules.smap");
            internal string Matl => Path.Combine(dir, "rules.mmap");
            internal string Aconfig(string name) => Path.Combine(dir, "NORBEVIA", "nGen Link for Revit 2023", "nGenDB", "Mapping", name + ".aconfig");

            internal RuleFiles()
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Aconfig("section")));
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
                {
                    sect = key.GetValue("SectFilePath");
                    matl = key.GetValue("MatlFilePath");
                    key.SetValue("SectFilePath", Sect);
                    key.SetValue("MatlFilePath", Matl);
                }
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            }

            public void Dispose()
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
                {
                    foreach (var value in new[] { ("SectFilePath", sect), ("MatlFilePath", matl) })
                    {
                        if (value.Item2 == null) key.DeleteValue(value.Item1, false);
                        else key.SetValue(value.Item1, value.Item2);
                    }
                }
                Directory.Delete(dir, true);
            }
        }

        static FamilySymbol Symbol(Document document, string family, string name) =>
            new FilteredElementCollector(document).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>().Single(s => s.Family.Name == family && s.Name == name);

        static SectionMapping Rule(string line) => new SectionMapping(line.Split('|'));

        static string Text(SectionMapping m) => string.Join(" ", new[] { m.type.ToString(), m.RevitFamilyName, m.RevitTypeName, m.GenCodeName, m.GenSectionShape, m.GenSectionName }
            .Concat(m.parameters.Select(p => p.Item1 + "-" + p.Item2)).Where(t => t != ""));

        static GenSectEntry Section(string code, string shape, string name) => new GenSectEntry { code = code, shape = shape, secname = name };

        static void Switch(AutoMappingConfig config, string switches)
        {
            foreach (string name in new[] { "numbersOnly", "ignoreSpace", "ignoreCapital", "ignoreHyphen" })
                typeof(AutoMappingConfig).GetProperty(name).SetValue(config, switches.Split(' ').Contains(name));
        }

        static T Field<T>(object form, string name) =>
            (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        // Presses a button through its handler; a message box or other window it opens is closed and fails the test.
        static void Click(Form form, string handler)
        {
            var opened = new List<string>();
            using (var timer = new Timer { Interval = 300 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form other in Application.OpenForms.Cast<Form>().Where(f => f != form && ((f.GetType().Namespace ?? "").StartsWith("DALVITIX") || f.GetType().Name == "MessageBoxForm")).ToList())
                    {
                        opened.Add(other.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(other) as string ?? other.Text);
                        other.Close();
                    }
                };
                timer.Start();
                form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            }
            Assert.Empty(opened);
        }

        [Theory]
        [InlineData("numbersOnly", "RH-300x150x6/9", "300x150x6/9")]
        [InlineData("numbersOnly", "100x50 200x60", "100x50 200x60")]
        [InlineData("ignoreSpace", "HE 300 A", "HE300A")]
        [InlineData("ignoreCapital", "he 300 a", "HE 300 A")]
        [InlineData("ignoreHyphen", "RH-300-A", "RH300A")]
        [InlineData("", "rh-300 x 150", "rh-300 x 150")]
        [InlineData("ignoreSpace ignoreHyphen numbersOnly ignoreCapital", "rh-300 x 150 x 6", "300X150X6")]
        public void SectionNamesAreNormalisedAsTheSwitchesSay(string switches, string name, string expected)
        {
            Switch(MappingRule.autoSectConfig, switches);
            new MappingRule().MakeAutomaticRule();
            MappingRule.DelegateConvSect(ref name);
            Assert.Equal(expected, name);
        }

        [Fact]
        public void HostTypesFindTheirSectionByNameRuleOrByParameterRule()
        {
            Document document = LinkTests.Import(Model);
            var rule = new MappingRule();
            rule.CustomSectMappings.Add(Rule("NAME | " + H + " | HE 300 A | EN10365 | H | HE 300 A"));
            rule.CustomSectMappings.Add(Rule("PARAMETER | " + H + " |  |  | H | H-H | B1-B1 |"));

            var byName = new DALVITIX.R2G.SectionMappingResult();
            Assert.True(rule.FindSectMapping(Symbol(document, H, "HE 300 A"), byName));
            Assert.Equal(MappedBy.Custom_Name, byName.eMappedBy);
            Assert.Equal(new[] { "EN10365", "H", "HE 300 A" }, new[] { byName.GenSection.code, byName.GenSection.shape, byName.GenSection.secname });

            var byParameter = new DALVITIX.R2G.SectionMappingResult();
            Assert.True(rule.FindSectMapping(Symbol(document, H, "HE 200 A"), byParameter));
            Assert.Equal(MappedBy.Custom_Param, byParameter.eMappedBy);
            Assert.Equal("H", byParameter.GenSection.shape);
            Assert.Equal(new[] { Tuple.Create("H", "H"), Tuple.Create("B1", "B1") }, byParameter.parameters);

            var none = new DALVITIX.R2G.SectionMappingResult();
            Assert.False(rule.FindSectMapping(Symbol(document, "NORBEVIA Gen USER SB Frame", "SB 300x500"), none));
            Assert.Equal(MappedBy.Unmapped, none.eMappedBy);
        }

        [Fact]
        public void ModelSectionsFindHostTypesByNameRuleOrByShape()
        {
            Document document = LinkTests.Import(Model);
            var rule = new MappingRule();
            rule.CustomSectMappings.Add(Rule("NAME | " + H + " | HE 200 A | EN10365 | H | HE 200 A"));
            rule.CustomSectMappings.Add(Rule("NAME | NORBEVIA Gen USER SB Column | SB 300x500 | EN10365 | SB | R 300x500"));
            rule.CustomSectMappings.Add(Rule("NAME | " + H + " | HE 100 A | EN10365 | H | HE 100 A"));

            var beam = new DALVITIX.G2R.SectionMappingResult();
            Assert.True(rule.FindSectMapping(Section("EN10365", "H", "HE 200 A"), beam));
            Assert.Equal(MappedBy.Custom_Name, beam.eMappedBy);
            Assert.Same(Symbol(document, H, "HE 200 A"), beam.RvtSymbolBeam);
            Assert.Null(beam.RvtSymbolColumn);

            var column = new DALVITIX.G2R.SectionMappingResult();
            Assert.True(rule.FindSectMapping(Section("EN10365", "SB", "R 300x500"), column));
            Assert.Same(Symbol(document, "NORBEVIA Gen USER SB Column", "SB 300x500"), column.RvtSymbolColumn);
            Assert.Null(column.RvtSymbolBeam);

            var byShape = new DALVITIX.G2R.SectionMappingResult();
            Assert.True(rule.FindSectMapping(Section("", "SB", ""), byShape));
            Assert.Equal(MappedBy.Auto_Norbevia_fam, byShape.eMappedBy);

            // a rule whose host type the project does not hold maps nothing
            var missing = new DALVITIX.G2R.SectionMappingResult();
            Assert.False(rule.FindSectMapping(Section("EN10365", "H", "HE 100 A"), missing));
            Assert.Equal(MappedBy.Unmapped, missing.eMappedBy);
        }

        [Fact]
        public void ModelSectionsFindHostTypesByNormalisedName()
        {
            LinkTests.Import(Model);
            Switch(MappingRule.autoSectConfig, "ignoreSpace ignoreCapital");
            var rule = new MappingRule();
            rule.MakeAutomaticRule();

            var found = new DALVITIX.G2R.SectionMappingResult();
            Assert.True(rule.FindSectMappingByName(Section("EN10365", "H", "he200a"), found));
            Assert.Equal(MappedBy.Automatic, found.eMappedBy);
            Assert.Equal((H, "HE 200 A"), (found.RvtFamName, found.RvtTypeName));
            Assert.Equal("he200a", found.GenSection.secname);

            var none = new DALVITIX.G2R.SectionMappingResult();
            Assert.False(rule.FindSectMappingByName(Section("EN10365", "H", "IPE 200"), none));
            Assert.Equal(MappedBy.Unmapped, none.eMappedBy);
        }

        [Fact]
        public void MaterialsAreFoundByRuleBothWays()
        {
            Document document = LinkTests.Import(Model);
            var rule = new MappingRule();
            rule.CustomMatlMappings.Add(new MaterialMapping("Steel", "Steel", "EN05(S)", "", "S355"));
            Material steel = new FilteredElementCollector(document).OfClass(typeof(Material)).Cast<Material>().Single(m => m.Name == "Steel");
            Material concrete = new FilteredElementCollector(document).OfClass(typeof(Material)).Cast<Material>().Single(m => m.Name == "Concrete");

            var export = new DALVITIX.R2G.MaterialMappingResult();
            Assert.True(rule.FindMatlMapping(steel, export));
            Assert.Equal(MappedBy.Custom_Name, export.eMappedBy);
            Assert.Equal(new[] { "Steel", "EN05(S)", "S355" }, new[] { export.GenMaterial.type, export.GenMaterial.standard, export.GenMaterial.db });
            var unmapped = new DALVITIX.R2G.MaterialMappingResult();
            Assert.False(rule.FindMatlMapping(concrete, unmapped));
            Assert.Equal(MappedBy.Unmapped, unmapped.eMappedBy);

            var import = new DALVITIX.G2R.MaterialMappingResult();
            Assert.True(rule.FindMatlMapping(new GenMatlEntry { standard = "EN05(S)", db = "S355" }, import));
            Assert.Equal(MappedBy.Custom_Name, import.eMappedBy);
            Assert.Same(steel, import.RvtMaterial);
            Assert.Equal(Gen.MaterialType.STEEL, import.RvtMatlType);
            Assert.False(rule.FindMatlMapping(new GenMatlEntry { standard = "EN05(S)", db = "S235" }, new DALVITIX.G2R.MaterialMappingResult()));
        }

        [Fact]
        public void SavedRuleFilesLoadTheSameRules()
        {
            using (new RuleFiles())
            {
                var rule = new MappingRule();
                rule.CustomSectMappings.Add(Rule("NAME | " + H + " | HE 300 A | EN10365 | H | HE 300 A"));
                rule.CustomSectMappings.Add(Rule("PARAMETER | Beton Träger | T1 |  | SB | H-h | B-b |"));
                rule.CustomMatlMappings.Add(new MaterialMapping("Concrete", "Béton C30/37", "EN04(RC)", "", "C30/37"));
                rule.CustomMatlMappings.Add(new MaterialMapping("Steel", "Steel", "EN05(S)", "", "S355"));
                rule.SaveMappingRules();

                var loaded = new MappingRule();
                loaded.LoadMappingRules();
                Func<SectionMapping, string> section = m => string.Join("|", m.type, m.RevitFamilyName, m.RevitTypeName, m.GenCodeName, m.GenSectionShape, m.GenSectionName, string.Join(",", m.parameters));
                Func<MaterialMapping, string> material = m => string.Join("|", m.MatType, m.MatName, m.GenStandard, m.GenCodeName, m.GenDBName);
                Assert.Equal(rule.CustomSectMappings.Select(section), loaded.CustomSectMappings.Select(section));
                Assert.Equal(rule.CustomMatlMappings.Select(material), loaded.CustomMatlMappings.Select(material));
            }
        }

        [Fact]
        public void SavedSwitchesLoadBackAndAnUnreadableFileKeepsNumbersOnly()
        {
            using (var files = new RuleFiles())
            {
                Switch(MappingRule.autoSectConfig, "ignoreSpace ignoreHyphen");
                Switch(MappingRule.autoMatlConfig, "numbersOnly ignoreSpace");
                new MappingRule().SaveMappingRules();
                Switch(MappingRule.autoSectConfig, "numbersOnly ignoreCapital");
                Switch(MappingRule.autoMatlConfig, "ignoreCapital ignoreHyphen");

                new MappingRule().LoadMappingRules();
                Func<AutoMappingConfig, bool[]> switches = c => new[] { c.numbersOnly, c.ignoreSpace, c.ignoreCapital, c.ignoreHyphen };
                Assert.Equal(new[] { false, true, false, true }, switches(MappingRule.autoSectConfig));
                Assert.Equal(new[] { true, true, false, false }, switches(MappingRule.autoMatlConfig));

                File.WriteAllText(files.Aconfig("section"), "<AutoMappingConfig>");
                new MappingRule().LoadMappingRules();
                Assert.Equal(new[] { true, true, false, true }, switches(MappingRule.autoSectConfig));
            }
        }

        [Fact]
        public void RuleFilesAreTheOnesTheRegistryNames()
        {
            using (var files = new RuleFiles())
            {
                File.WriteAllText(files.Sect, "NAME | A | A1 | EN10365 | H | HE 100 A\n");
                File.WriteAllText(files.Matl, "Steel | A | EN05(S) |  | S235\n");
                var rule = new MappingRule();
                Assert.Equal((files.Sect, files.Matl), (rule.GetSectFilePath(), rule.GetMatlFilePath()));
                rule.LoadMappingRules();
                Assert.Equal("A", rule.CustomSectMappings.Single().RevitFamilyName);
                Assert.Equal("A", rule.CustomMatlMappings.Single().MatName);

                string sect = files.Sect + ".other", matl = files.Matl + ".other";
                File.WriteAllText(sect, "NAME | B | B1 | EN10365 | H | HE 200 A\n");
                File.WriteAllText(matl, "Steel | B | EN05(S) |  | S355\n");
                rule.SetSectFilePath(sect);
                rule.SetMatlFilePath(matl);
                Assert.Equal((sect, matl), (rule.GetSectFilePath(), rule.GetMatlFilePath()));
                rule.LoadMappingRules();
                Assert.Equal("B", rule.CustomSectMappings.Single().RevitFamilyName);
                Assert.Equal("B", rule.CustomMatlMappings.Single().MatName);
            }
        }

        // The parsers skip a line with too few fields and a parameter pair without one "-", and a line with an unknown
        // method maps nothing; the other lines of the file still load. No message is shown.
        [Fact]
        public void MalformedRuleLinesAreSkipped()
        {
            Document document = LinkTests.Import(Model);
            using (var files = new RuleFiles())
            {
                File.WriteAllLines(files.Sect, new[]
                {
                    "NAME | " + H + " | HE 200 A | EN10365 | H | HE 200 A",
                    "NAME | " + H + " | HE 300 A | EN10365 | H",
                    "NAMES | " + H + " | HE 300 A | EN10365 | H | HE 300 A",
                    "PARAMETER | " + H + " |  |  | H | H-H | B1 | tw-tw-x |",
                });
                File.WriteAllLines(files.Matl, new[] { "Steel | Steel | EN05(S)", "Concrete | Concrete | EN04(RC) |  | C30/37" });
                var rule = new MappingRule();
                rule.LoadMappingRules();

                var he300 = new DALVITIX.R2G.SectionMappingResult();
                Assert.True(rule.FindSectMapping(Symbol(document, H, "HE 300 A"), he300));
                Assert.Equal(MappedBy.Custom_Param, he300.eMappedBy);
                Assert.Equal(new[] { Tuple.Create("H", "H") }, he300.parameters);
                var he200 = new DALVITIX.R2G.SectionMappingResult();
                Assert.True(rule.FindSectMapping(Symbol(document, H, "HE 200 A"), he200));
                Assert.Equal(MappedBy.Custom_Name, he200.eMappedBy);
                Assert.Equal(new[] { "Concrete" }, rule.CustomMatlMappings.Select(m => m.MatName));
            }
        }

        // The export's section mapping file dialog: a row deleted and a row added and filled in, then OK writes the file.
        [Fact]
        public void SectionRuleDialogDeletesAddsAndSaves()
        {
            using (var files = new RuleFiles())
            {
                ExCmdRvt2DALVITIX.myMappingRule = new MappingRule();
                ExCmdRvt2DALVITIX.myMappingRule.CustomSectMappings.Add(Rule("NAME | " + H + " | HE 300 A | EN10365 | H | HE 300 A"));
                ExCmdRvt2DALVITIX.myMappingRule.CustomSectMappings.Add(Rule("PARAMETER | NORBEVIA Gen USER H Frame |  |  | H | H-H | B1-B1 |"));
                using (var dialog = new DALVITIX.R2G.DlgSectionCustomMappingRule(DALVITIX.R2G.DlgSectionCustomMappingRule.SCM_MODE.R2G))
                {
                    dialog.Show();
                    Application.DoEvents();
                    var grid = Field<GridControl>(dialog, "gridControl1");
                    grid.Selections.SelectRange(GridRangeInfo.Row(2), true);
                    Click(dialog, "buttonDelete_Click");
                    Click(dialog, "buttonAdd_Click");
                    int row = grid.RowCount;
                    grid[row, 2].CellValue = H;
                    grid[row, 3].CellValue = "HE 200 A";
                    grid[row, 4].CellValue = "EN10365";
                    grid[row, 5].CellValue = "H-Section";
                    grid[row, 6].CellValue = "HE 200 A";
                    Click(dialog, "buttonOK_Click");

                    var saved = new SectionMappings();
                    saved.Load(files.Sect);
                    Assert.Equal(new[] { "PARAMETER NORBEVIA Gen USER H Frame H H-H B1-B1", "NAME " + H + " HE 200 A EN10365 H HE 200 A" }, saved.Select(Text));
                }
            }
        }

        // A row left blank is not saved, and the rows after it still are.
        [Fact]
        public void SectionRuleDialogSavesTheRowsAfterABlankOne()
        {
            using (var files = new RuleFiles())
            {
                ExCmdRvt2DALVITIX.myMappingRule = new MappingRule();
                ExCmdRvt2DALVITIX.myMappingRule.CustomSectMappings.Add(Rule("NAME | " + H + " | HE 300 A | EN10365 | H | HE 300 A"));
                using (var dialog = new DALVITIX.R2G.DlgSectionCustomMappingRule(DALVITIX.R2G.DlgSectionCustomMappingRule.SCM_MODE.R2G))
                {
                    dialog.Show();
                    Application.DoEvents();
                    var grid = Field<GridControl>(dialog, "gridControl1");
                    Click(dialog, "buttonAdd_Click");
                    Click(dialog, "buttonAdd_Click");
                    int row = grid.RowCount;
                    grid[row, 2].CellValue = H;
                    grid[row, 3].CellValue = "HE 200 A";
                    grid[row, 4].CellValue = "EN10365";
                    grid[row, 5].CellValue = "H-Section";
                    grid[row, 6].CellValue = "HE 200 A";
                    Click(dialog, "buttonOK_Click");

                    var saved = new SectionMappings();
                    saved.Load(files.Sect);
                    Assert.Equal(new[] { "HE 300 A", "HE 200 A" }, saved.Select(m => m.RevitTypeName));
                }
            }
        }

        // Up and Down in the section mapping file dialog move the selected row on screen and in the saved file.
        [Fact]
        public void SectionRuleDialogMovesTheSelectedRow()
        {
            using (var files = new RuleFiles())
            {
                ExCmdRvt2DALVITIX.myMappingRule = new MappingRule();
                foreach (string type in new[] { "HE 200 A", "HE 300 A", "HE 400 A" })
                    ExCmdRvt2DALVITIX.myMappingRule.CustomSectMappings.Add(Rule("NAME | " + H + " | " + type + " | EN10365 | H | " + type));
                using (var dialog = new DALVITIX.R2G.DlgSectionCustomMappingRule(DALVITIX.R2G.DlgSectionCustomMappingRule.SCM_MODE.R2G))
                {
                    dialog.Show();
                    Application.DoEvents();
                    var grid = Field<GridControl>(dialog, "gridControl1");
                    grid.Selections.SelectRange(GridRangeInfo.Row(3), true);
                    Click(dialog, "buttonUp_Click");
                    Assert.Equal(new[] { "HE 300 A", "HE 200 A", "HE 400 A" }, new[] { 2, 3, 4 }.Select(r => (string)grid[r, 3].CellValue));
                    Click(dialog, "buttonDown_Click");
                    Click(dialog, "buttonDown_Click");
                    Assert.Equal(new[] { "HE 200 A", "HE 400 A", "HE 300 A" }, new[] { 2, 3, 4 }.Select(r => (string)grid[r, 3].CellValue));
                    Click(dialog, "buttonOK_Click");

                    var saved = new SectionMappings();
                    saved.Load(files.Sect);
                    Assert.Equal(new[] { "HE 200 A", "HE 400 A", "HE 300 A" }, saved.Select(m => m.RevitTypeName));
                }
            }
        }

        // The material mapping file dialog (as the import's material dialog opens it): a row removed and a row added and
        // named, then OK writes the file.
        [Fact]
        public void MaterialRuleDialogRemovesAddsAndSaves()
        {
            using (var files = new RuleFiles())
            {
                ExCmdNgen2Rvt.myMappingRule = new MappingRule();
                ExCmdNgen2Rvt.myMappingRule.CustomMatlMappings.Add(new MaterialMapping("Steel", "Steel", "EN05(S)", "", "S355"));
                ExCmdNgen2Rvt.myMappingRule.CustomMatlMappings.Add(new MaterialMapping("Concrete", "Concrete", "EN04(RC)", "", "C30/37"));
                using (var dialog = new DALVITIX.Common.DlgMaterialModifyMappingFile(1))
                {
                    dialog.Show();
                    Application.DoEvents();
                    var grid = Field<GridControl>(dialog, "gridControl1");
                    grid.Selections.SelectRange(GridRangeInfo.Row(2), true);
                    Click(dialog, "buttonRemove_Click");
                    Click(dialog, "btnAdd_Click");
                    grid[grid.RowCount, 2].CellValue = "Plate steel";
                    Click(dialog, "buttonOK_Click");

                    var saved = new MaterialMappings();
                    saved.Load(files.Matl);
                    Assert.Equal(new[] { "Concrete Concrete EN04(RC) C30/37", "Steel Plate steel EN05 S235" },
                        saved.Select(m => string.Join(" ", m.MatType, m.MatName, m.GenStandard, m.GenDBName)));
                }
            }
        }

        // The import's section dialog: OK adds the mappings defined in it (by name, replacing the rule for the same
        // section, or by parameters) to the rules, and leaves out a type picked by hand.
        [Fact]
        public void ImportSectionDialogAddsTheDefinedMappingsToTheRules()
        {
            LinkTests.Import(Model);
            ExCmdNgen2Rvt.myMappingRule = new MappingRule();
            ExCmdNgen2Rvt.myMappingRule.CustomSectMappings.Add(Rule("NAME | " + H + " | HE 300 A | EN10365 | H | HE 200 A"));
            Func<MappedBy, string, string, DALVITIX.G2R.SectionMappingResult> result = (by, family, type) =>
                new DALVITIX.G2R.SectionMappingResult { eMappedBy = by, RvtFamName = family, RvtTypeName = type, bNew = by != MappedBy.Manual, GenSection = Section("EN10365", "H", "HE 200 A") };
            var sections = new Dictionary<DALVITIX.G2R.SectionMappingKey, DALVITIX.G2R.SectionMappingResult>
            {
                [new DALVITIX.G2R.SectionMappingKey { GenSectionKey = 101, type = StructuralType.Beam }] = result(MappedBy.Custom_Name, H, "HE 200 A"),
                [new DALVITIX.G2R.SectionMappingKey { GenSectionKey = 102, type = StructuralType.Beam }] = result(MappedBy.Custom_Param, "NORBEVIA Gen USER H Frame", ""),
                [new DALVITIX.G2R.SectionMappingKey { GenSectionKey = 103, type = StructuralType.Beam }] = result(MappedBy.Manual, H, "HE 300 A"),
            };
            sections.Values.ElementAt(1).parameters.Add(Tuple.Create("H", "H"));
            using (var dialog = new DALVITIX.G2R.DlgSectionMappingResult(sections))
            {
                dialog.Show();
                Application.DoEvents();
                Click(dialog, "buttonOK_Click");
                Assert.Equal(new[] { "NAME " + H + " HE 200 A EN10365 H HE 200 A", "PARAMETER NORBEVIA Gen USER H Frame H H-H" },
                    ExCmdNgen2Rvt.myMappingRule.CustomSectMappings.Select(Text));
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
        }

        // The export's section dialog: "save list" writes a type mapped by hand as a name rule with its section.
        [Fact]
        public void ExportSectionDialogSavesAManualMappingAsANameRule()
        {
            Document document = LinkTests.Import(Model);
            using (var files = new RuleFiles())
            {
                FamilySymbol type = Symbol(document, H, "HE 200 A");
                ExCmdRvt2DALVITIX.myMappingRule = new MappingRule();
                ExCmdRvt2DALVITIX.Instance.bSectAutomapping = new Dictionary<FamilySymbol, bool> { [type] = true };
                var result = new DALVITIX.R2G.SectionMappingResult { eMappedBy = MappedBy.Manual, GenSection = Section("EN10365", "H", "HE 200 A") };
                using (var dialog = new DALVITIX.R2G.DlgSectionMappingResult(new Dictionary<FamilySymbol, DALVITIX.R2G.SectionMappingResult> { [type] = result }))
                {
                    dialog.Show();
                    Application.DoEvents();
                    Click(dialog, "btnSaveList_Click");
                }
                var saved = new SectionMappings();
                saved.Load(files.Sect);
                Assert.Equal(new[] { "NAME " + H + " HE 200 A EN10365 H HE 200 A" }, saved.Select(Text));
            }
        }
    }
}
