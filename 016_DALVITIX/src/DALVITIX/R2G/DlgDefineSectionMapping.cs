/*
 * Defines how one host family type maps to a section of the analysis program's database, for the
 * export. Two methods, as the section mapping file knows them:
 *  - by name: a database code, a shape and a section name from GenExpt.SectionUtil;
 *  - by parameters: a shape, and for each length parameter of the type the dimension of that
 *    shape (Gen.Section.Params) it gives, or "Ignore".
 * Mode.New lets the user pick the family and type (structural framing and column types of the
 * document); Mode.Modify shows the given type and starts from the given result. OK writes the
 * choice into the result (a new one in Mode.New): eMappedBy Custom_Name with the code, shape and
 * section, or Custom_Param with the shape and the (host parameter, dimension) pairs; symbol and
 * result then hold the type and the mapping. Cancel changes nothing. The layout, the lists and
 * the parameter table are in DlgDefineSectionMappingBase.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace DALVITIX.R2G
{
    public class DlgDefineSectionMapping : DlgDefineSectionMappingBase
    {
        /// <summary>The mapping; the one given, or a new one after OK in Mode.New.</summary>
        internal SectionMappingResult result { get; private set; }

        internal DlgDefineSectionMapping(FamilySymbol symbol, SectionMappingResult result, Mode mode)
            : base(symbol)
        {
            this.result = result;

            if (mode == Mode.Modify && symbol != null)
            {
                _families[symbol.FamilyName] = new List<FamilySymbol> { symbol };
            }
            else if (RvtManager.Instance.RvtDoc != null)
            {
                foreach (var pair in Rvt.Query.Family.GetAllFamilySymbols())
                    _families[pair.Key] = pair.Value;
            }
            ListFamilies();
            cmbFamily.Enabled = cmbType.Enabled = mode == Mode.New;

            ListAllCodes();

            // Start from the result: a parameter mapping (or a "User" database) opens on the
            // parameter method, anything else on the name method.
            StartMethod(result != null && (result.eMappedBy == MappedBy.Custom_Param || result.GenSection.code == "User"));

            if (symbol != null)
            {
                cmbFamily.SelectedItem = symbol.FamilyName;
                cmbType.SelectedIndex = cmbType.Items.IndexOf(symbol.Name);
            }
            else if (cmbFamily.Items.Count > 0)
            {
                cmbFamily.SelectedIndex = 0;
            }

            if (result != null)
            {
                SelectSection(result.GenSection);
                FillParameterRows(result.parameters);
            }
            EndStart();
        }

        private protected override bool ReadSection(out GenExpt.GenSectEntry section, out List<Tuple<string, string>> parameters)
        {
            section = null;
            parameters = null;
            if (ShortShape == string.Empty)
            {
                MessageBox.Show("Please select a shape.", Text);
                return false;
            }

            parameters = ParameterRows();
            section = new GenExpt.GenSectEntry();
            section.shape = ShortShape;
            if (rdoName.Checked)
            {
                if (cmbCode.Text == string.Empty || cmbSection.Text == string.Empty)
                {
                    MessageBox.Show("Please select a database and a section.", Text);
                    return false;
                }
                section.code = cmbCode.Text;
                section.secname = cmbSection.Text;
                parameters = new List<Tuple<string, string>>();
            }
            else if (parameters.Count == 0)
            {
                MessageBox.Show("Please map at least one parameter to a dimension of the shape.", Text);
                return false;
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
        }
    }
}
