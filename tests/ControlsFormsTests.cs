using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using REX.Controls.Common;
using REX.Controls.Forms;
using Xunit;

// Windows Forms under Mono are not safe on parallel threads: the test collections run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace REX.Tests
{
    // 008: the four controls on a form (run under Xvfb).
    public class ControlsFormsTests
    {
        [Fact]
        public void FourControlsOnAFormReadWhatIsTyped()
        {
            using (var form = new Form())
            {
                var edit = new REXEditBox { DataType = EControlType.DECIMAL, UnitSymbol = "m", Separator = "." };
                var combo = new REXComboBox { DataType = EControlType.TEXT };
                combo.Items.AddRange(new object[] { "C20/25", "C25/30" });
                var unitEdit = new REXUnitEditBox { DataType = EControlType.IMPERIAL_FRACTIONAL_FEET_INCHES, RoundingFractional = EFractialRound.ROUNDING_1_16 };
                var unitCombo = new REXUnitComboBox { TextBoxMode = true, DataType = EControlType.DECIMAL, Complex = true, ComplexSeparator = ";", Separator = "." };
                edit.RoundingIncrement = 0.01;
                unitCombo.RoundingIncrement = 0.5;
                form.Controls.AddRange(new Control[] { edit, combo, unitEdit, unitCombo });
                form.Show();

                edit.Text = "=1.5*2";
                combo.Text = "C25/30";
                unitEdit.Text = "3' 6 1/2\"";
                unitCombo.Text = "1;2.5";
                Application.DoEvents();

                Assert.Equal("3.00 m", edit.Text);
                Assert.Equal(3, edit.GetValue());
                Assert.Equal(1, combo.GetSelectedIndex());
                Assert.Equal(new List<string> { "C20/25", "C25/30" }, combo.GetItems());
                Assert.Equal(42.5, unitEdit.GetValue());
                Assert.Equal("3' - 6 1/2\"", unitEdit.Text);
                Assert.True(unitCombo.EditBox.Visible);
                Assert.Equal(new List<double> { 1, 2.5 }, unitCombo.GetComplexDoubleValue());
            }
        }

        [Fact]
        public void EditBoxShowsErrorsAndDisabledStates()
        {
            using (var form = new Form())
            {
                var edit = new REXEditBox { DataType = EControlType.DECIMAL, Separator = "." };
                edit.RoundingIncrement = 0.1;
                form.Controls.Add(edit);
                form.Show();
                edit.Text = "1..2";
                Assert.Equal(EControlState.eFORMAT, edit.ControlState);

                edit.Text = "5";
                edit.OnDisableAction = EOnDisable.eHIDE_WITH_STANDARDBACKGROUND;
                edit.Enabled = false;
                Assert.Equal(edit.ColorBackgroundStandard, edit.BackColor);
                Assert.Equal("5.0", edit.Text);
            }
        }

        [Fact]
        public void ComboBoxSwitchesBetweenListAndTextBoxModes()
        {
            using (var form = new Form())
            {
                var combo = new REXComboBox { DataType = EControlType.DECIMAL, Separator = "." };
                combo.Items.AddRange(new object[] { "1", "2" });
                form.Controls.Add(combo);
                form.Show();
                combo.SelectedIndex = 1;
                Assert.Equal("2", combo.Text);

                combo.TextBoxMode = true;
                Assert.True(combo.EditBox.Visible);
                Assert.False(combo.Visible);
                combo.Text = "=2*4";
                Assert.Equal(8, combo.GetValue());
            }
        }
    }
}
