using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using REX.Controls.Common;
using REX.Controls.Forms;

// Example of 008: ControlsFormExample [--show] <edit box text> <combo box text> <unit edit box text> <unit combo box text>
// Puts the four texts into the four controls of a form, as typed, and prints what each control shows and holds.
// With --show the form stays open.
class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        bool show = args.Length > 0 && args[0] == "--show";
        if (show)
            args = args.Skip(1).ToArray();
        if (args.Length < 4)
        {
            Console.WriteLine("usage: ControlsFormExample [--show] <edit> <combo> <unit edit> <unit combo>");
            return 2;
        }

        var form = new Form { Text = "REX controls", ClientSize = new Size(320, 150) };
        var edit = new REXEditBox { Location = new Point(10, 10), Width = 140, DataType = EControlType.DECIMAL, UnitSymbol = "m", Separator = "." };
        var combo = new REXComboBox { Location = new Point(170, 10), Width = 140, DataType = EControlType.TEXT };
        combo.Items.AddRange(new object[] { "C20/25", "C25/30", "C30/37" });
        var unitEdit = new REXUnitEditBox { Location = new Point(10, 50), Width = 140, DataType = EControlType.IMPERIAL_FRACTIONAL_FEET_INCHES };
        unitEdit.RoundingFractional = EFractialRound.ROUNDING_1_16;
        var unitCombo = new REXUnitComboBox { Location = new Point(170, 50), Width = 140, TextBoxMode = true, DataType = EControlType.DECIMAL, Complex = true, ComplexSeparator = ";", Separator = "." };
        edit.RoundingIncrement = 0.01;
        unitCombo.RoundingIncrement = 0.1;
        form.Controls.AddRange(new Control[] { edit, combo, unitEdit, unitCombo });
        form.Show();

        edit.Text = args[0];
        combo.Text = args[1];
        unitEdit.Text = args[2];
        unitCombo.Text = args[3];
        Application.DoEvents();

        Console.WriteLine("edit box:       " + edit.Text + "  (" + edit.ControlState + ", " + edit.GetValue() + ")");
        Console.WriteLine("combo box:      " + combo.Text + "  (" + combo.ControlState + ", item " + combo.GetSelectedIndex() + ")");
        Console.WriteLine("unit edit box:  " + unitEdit.Text + "  (" + unitEdit.ControlState + ", " + unitEdit.GetValue() + " in)");
        Console.WriteLine("unit combo box: " + unitCombo.EditBox.Text + "  (" + unitCombo.ControlState + ", " + string.Join(" ", unitCombo.GetComplexDoubleValue() ?? new System.Collections.Generic.List<double>()) + ")");
        if (show)
            Application.Run(form);
        form.Close();
        return 0;
    }
}
