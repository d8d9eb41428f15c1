/*
 * Defines which host family type a section of the imported model maps to, for the import. Two
 * methods, as the section mapping file knows them:
 *  - by name: the section (database code, shape and name) is placed as the chosen type;
 *  - by parameters: the import copies a type of the chosen family and sets each of its length
 *    parameters mapped here to a dimension of the section's shape (Gen.Section.Params).
 * The types offered are those of the member kind of the key (columns for a column key, structural
 * framing otherwise). In Mode.Modify the section is the model's one for key.GenSectionKey (when
 * the model has it) and cannot be changed; in Mode.New it is picked from GenExpt.SectionUtil.
 * OK writes the choice into the result (a new one in Mode.New): eMappedBy Custom_Name or
 * Custom_Param, the section, the family and type names and the column or beam symbol, and the
 * (host parameter, dimension) pairs; symbol and result then hold the type and the mapping.
 * Cancel changes nothing. The layout, the lists and the parameter table are in
 * DlgDefineSectionMappingBase.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace DALVITIX.G2R
{
    public class DlgDefineSectionMapping : DlgDefineSectionMappingBase
    {
        /// <summary>The mapping; the one given, or a new one after OK in Mode.New.</summary>
        internal SectionMappingResult result { get; private set; }

        internal DlgDefineSectionMapping(FamilySymbol symbol, SectionMappingResult result, Mode mode, SectionMappingKey key)
            : base(symbol)
        {
            this.result = result;

            if (RvtManager.Instance.RvtDoc != null)
            {
                var types = key == null ? Rvt.Query.Family.GetAllFamilySymbols()
                    : Rvt.Query.Family.FindFamilyTypes(key.type == Autodesk.Revit.DB.Structure.StructuralType.Column
                        ? BuiltInCategory.OST_StructuralColumns : BuiltInCategory.OST_StructuralFraming);
                foreach (var pair in types)
                    _families[pair.Key] = pair.Value;
            }
            if (symbol != null && !_families.ContainsKey(symbol.FamilyName))
                _families[symbol.FamilyName] = new List<FamilySymbol> { symbol };
            ListFamilies();

            Gen.Section gsec;
            if (mode == Mode.Modify && key != null && ImptDatabase.RevisedSections.TryGetValue(key.GenSectionKey, out gsec))
            {
                _fixedSection = new GenExpt.GenSectEntry();
                _fixedSection.code = gsec.DB ?? string.Empty;
                _fixedSection.shape = gsec.shape ?? string.Empty;
                _fixedSection.secname = gsec.name ?? string.Empty;
                cmbCode.Items.Add(_fixedSection.code);
            }
            else
            {
                ListAllCodes();
            }

            StartMethod(result != null && result.eMappedBy == MappedBy.Custom_Param);

            string famName = symbol != null ? symbol.FamilyName : result?.RvtFamName;
            string typeName = symbol != null ? symbol.Name : result?.RvtTypeName;
            if (!string.IsNullOrEmpty(famName) && cmbFamily.Items.Contains(famName))
            {
                cmbFamily.SelectedItem = famName;
                SelectItem(cmbType, typeName);
            }
            else if (cmbFamily.Items.Count > 0)
            {
                cmbFamily.SelectedIndex = 0;
            }

            GenExpt.GenSectEntry start = _fixedSection ?? result?.GenSection;
            if (start != null)
                SelectSection(start);
            if (result != null)
                FillParameterRows(result.parameters);
            EndStart();
        }

        private protected override bool ReadSection(out GenExpt.GenSectEntry section, out List<Tuple<string, string>> parameters)
        {
            parameters = ParameterRows();
            section = new GenExpt.GenSectEntry();
            if (rdoName.Checked)
            {
                if (_fixedSection != null)
                {
                    section.code = _fixedSection.code;
                    section.shape = _fixedSection.shape;
                    section.secname = _fixedSection.secname;
                }
                else if (cmbCode.Text == string.Empty || ShortShape == string.Empty || cmbSection.Text == string.Empty)
                {
                    MessageBox.Show("Please select a database, a shape and a section.", Text);
                    return false;
                }
                else
                {
                    section.code = cmbCode.Text;
                    section.shape = ShortShape;
                    section.secname = cmbSection.Text;
                }
                parameters = new List<Tuple<string, string>>();
            }
            else
            {
                section.shape = _fixedSection != null ? _fixedSection.shape : ShortShape;
                if (Gen.Section.GetSectionIndex(section.shape) < 0)
                {
                    MessageBox.Show("Please select a shape.", Text);
                    return false;
                }
                if (parameters.Count == 0)
                {
                    MessageBox.Show("Please map at least one parameter to a dimension of the shape.", Text);
                    return false;
                }
            }
            return true;
        }

        private protected override void WriteResult(FamilySymbol fs, GenExpt.GenSectEntry section, List<Tuple<string, string>> parameters)
        {
            if (result == null)
                result = new SectionMappingResult();
            result.eMappedBy = rdoName.Checked ? MappedBy.Custom_Name : MappedBy.Custom_Param;
            result.GenSection = section;
            result.parameters = parameters;
            result.RvtFamName = fs.FamilyName;
            result.RvtTypeName = fs.Name;
            int? category = fs.Category?.Id.IntegerValue ?? fs.Family?.FamilyCategory?.Id.IntegerValue;
            bool isColumn = category == (int)BuiltInCategory.OST_StructuralColumns;
            result.RvtSymbolColumn = isColumn ? fs : null;
            result.RvtSymbolBeam = isColumn ? null : fs;
        }
    }
}
