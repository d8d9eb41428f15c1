// Replacement for the analysis program's outside section and material database (GenExpt),
// written from its callers in 016_DALVITIX: reads the data file that ships beside the assembly.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace GenExpt
{
    /// <summary>
    /// The records of GenExptData.txt, read once. Each line is "KIND | field | field ...";
    /// lines starting with ";" are comments. Kinds: SECT (code, shape, name), STEEL (code, name,
    /// E, Poisson, thermal, unit weight, fu, fy) and CONC (code, name, E, Poisson, thermal,
    /// unit weight, fck), in N and mm.
    /// </summary>
    internal sealed class Database
    {
        internal const string FileName = "GenExptData.txt";

        internal sealed class MatlRecord
        {
            internal string code;
            internal string name;
            internal double[] data;
        }

        private static Database instance;
        private static readonly object sync = new object();

        internal readonly List<GenSectEntry> Sections = new List<GenSectEntry>();
        internal readonly List<MatlRecord> Steels = new List<MatlRecord>();
        internal readonly List<MatlRecord> Concretes = new List<MatlRecord>();

        internal static Database Instance
        {
            get
            {
                lock (sync)
                {
                    if (instance == null)
                        instance = Load(Path.Combine(Path.GetDirectoryName(typeof(Database).Assembly.Location), FileName));
                    return instance;
                }
            }
        }

        internal static Database Load(string path)
        {
            Database db = new Database();
            if (!File.Exists(path))
            {
                Trace.WriteLine("GenExpt: data file not found: " + path);
                return db;
            }

            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                lineNo++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                    continue;

                string[] f = line.Split('|');
                for (int i = 0; i < f.Length; i++)
                    f[i] = f[i].Trim();

                try
                {
                    switch (f[0])
                    {
                        case "SECT":
                            if (f.Length != 4) throw new FormatException("SECT needs 3 fields");
                            db.Sections.Add(new GenSectEntry(f[1], f[2], f[3]));
                            break;
                        case "STEEL":
                            if (f.Length != 9) throw new FormatException("STEEL needs 8 fields");
                            db.Steels.Add(Record(f));
                            break;
                        case "CONC":
                            if (f.Length != 8) throw new FormatException("CONC needs 7 fields");
                            db.Concretes.Add(Record(f));
                            break;
                        default:
                            throw new FormatException("unknown record kind '" + f[0] + "'");
                    }
                }
                catch (FormatException e)
                {
                    Trace.WriteLine("GenExpt: " + path + "(" + lineNo + "): " + e.Message);
                }
            }
            return db;
        }

        // Fields from the third on are numbers: E, Poisson, thermal, unit weight, then strengths.
        private static MatlRecord Record(string[] f)
        {
            MatlRecord r = new MatlRecord() { code = f[1], name = f[2], data = new double[f.Length - 3] };
            for (int i = 3; i < f.Length; i++)
                r.data[i - 3] = Double.Parse(f[i], NumberStyles.Float, CultureInfo.InvariantCulture);
            return r;
        }
    }
}
