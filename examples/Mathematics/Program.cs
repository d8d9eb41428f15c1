using System;
using REX.Mathematics;
using REX.Mathematics.REXCalculator;
using REX.Mathematics.REXFormat;

// Example of 003: MathematicsExample <command> <input> [precision]
//   calc "=1+2*3"            evaluates an expression
//   round 3.14159 0.01       rounds to a rounding increment
//   format 1234.5678 0.01    formats a number with a precision (exp: in exponential form)
//   imperial "3' 6 1/2\"" 0.0625   reads feet-inch-fraction text as inches and writes it back to 1/16"
class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.WriteLine("usage: MathematicsExample calc|round|format|exp|imperial <input> [precision]");
            return 2;
        }
        double precision = args.Length > 2 ? double.Parse(args[2], System.Globalization.CultureInfo.InvariantCulture) : 0.01;
        try
        {
            switch (args[0])
            {
                case "calc":
                    Console.WriteLine(Calculator.CountExpression(args[1], "."));
                    break;
                case "round":
                    Console.WriteLine(Rounding.RoundDecimal(REXConversion.StringToValue(args[1], true, "."), precision));
                    break;
                case "format":
                case "exp":
                    Console.WriteLine(REXConversion.Format(REXConversion.StringToValue(args[1], true, "."), precision, args[0] == "exp", true, "."));
                    break;
                case "imperial":
                    double inches = new Inches().ToDouble(args[1], ".");
                    Console.WriteLine(inches + " in");
                    Console.WriteLine(REXConversion.Format(inches, precision / 12.0, REXFormat.FEET, "."));
                    Console.WriteLine(REXConversion.Format(inches, precision / 12.0, REXFormat.INCHES, "."));
                    break;
                default:
                    Console.WriteLine("unknown command " + args[0]);
                    return 2;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e.GetType().Name);
            return 1;
        }
        return 0;
    }
}
