using System;
using System.Globalization;
using System.Linq;
using Autodesk.REX.Framework;
using REX.API.Reinforcement;

// Example of 012: ReinforcementExample <code> <main steel> <main strength> <stirrup steel> <stirrup strength> <diameter>...
// Writes the settings into an extension's context, reads them back into new settings and prints them.
//   ReinforcementExample EN1992 B500B 500 B500A 435 8 10 12 16
class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 5)
        {
            Console.WriteLine("usage: ReinforcementExample <code> <main steel> <strength> <stirrup steel> <strength> <diameter>...");
            return 2;
        }
        var settings = new ReinforcementSettings
        {
            ReinfCode = args[0],
            LongSteelName = args[1],
            LongSteelStrength = double.Parse(args[2], CultureInfo.InvariantCulture),
            TranSteelName = args[3],
            TranSteelStrength = double.Parse(args[4], CultureInfo.InvariantCulture),
        };
        settings.REXdiams.AddRange(args.Skip(5).Select(d => double.Parse(d, CultureInfo.InvariantCulture)));

        REXContext context = new REXContext();
        if (!settings.Write(ref context))
            return 1;
        var read = new ReinforcementSettings();
        if (!read.Read(ref context))
            return 1;
        Console.WriteLine("stream: " + ((System.IO.MemoryStream)context.Extension.References[ReinforcementSettings.StructureName]).Length + " bytes");
        Console.WriteLine("code: " + read.ReinfCode);
        Console.WriteLine("main bars: " + read.LongSteelName + " " + read.LongSteelStrength);
        Console.WriteLine("stirrups: " + read.TranSteelName + " " + read.TranSteelStrength);
        Console.WriteLine("diameters: " + string.Join(" ", read.REXdiams));
        return 0;
    }
}
