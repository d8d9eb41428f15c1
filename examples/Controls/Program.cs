using System;
using System.Globalization;
using REX.Controls.Common;

// Example of 009: ControlsExample <decimal|feet-inches|inches|text|list> <unit symbol or -> <typed text> [rounding increment]
//   ControlsExample decimal m "=2.5+1"         a metric field in metres
//   ControlsExample decimal m "250 cm"          a value typed in another unit of the field
//   ControlsExample feet-inches - "3' 6 1/2\""  imperial feet and inches, to 1/16"
//   ControlsExample list m "1;2;3"              a list of values
// ControlsExample report                        opens a report document and releases it
class Program
{
    static int Main(string[] args)
    {
        if (args.Length == 1 && args[0] == "report")
        {
            object document = REX.Common.HTML.ROHTMLAccess.NewDocument(typeof(ROHTMLLib.XHTMLDocumentClass));
            Console.WriteLine("opened: " + document);
            REX.Common.HTML.ROHTMLAccess.ReleaseDocument(ref document);
            Console.WriteLine("released: " + (document == null));
            return 0;
        }
        if (args.Length < 3)
        {
            Console.WriteLine("usage: ControlsExample decimal|feet-inches|inches|text|list <unit|-> <text> [increment] | report");
            return 2;
        }
        var field = new REXEditControlEngine<string>(null);
        switch (args[0])
        {
            case "feet-inches": field.DataType = EControlType.IMPERIAL_FRACTIONAL_FEET_INCHES; break;
            case "inches": field.DataType = EControlType.IMPERIAL_FRACTIONAL_INCHES; break;
            case "text": field.DataType = EControlType.TEXT; break;
            default: field.DataType = EControlType.DECIMAL; break;
        }
        if (field.DataType == EControlType.DECIMAL)
            field.RoundingIncrement = args.Length > 3 ? double.Parse(args[3], CultureInfo.InvariantCulture) : 0.01;
        else if (field.DataType != EControlType.TEXT)
            field.RoundingFractional = EFractialRound.ROUNDING_1_16;
        field.Separator = ".";
        field.Complex = args[0] == "list";
        field.ComplexSeparator = ";";
        if (args[1] != "-")
            field.UnitSymbol = args[1];

        field.SetValue(args[2]);
        bool valid = field.ControlState == EControlState.eOK;
        Console.WriteLine("state: " + field.ControlState);
        Console.WriteLine("shown: " + field.Text);
        if (valid && field.Complex)
            Console.WriteLine("values: " + string.Join(" ", field.GetComplexDoubleValue()));
        else if (valid && field.DataType != EControlType.TEXT)
            Console.WriteLine("value: " + field.GetValue());
        return valid ? 0 : 1;
    }
}
