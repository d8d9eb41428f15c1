// Replacement for the analysis program's outside section and material database (GenExpt),
// written from its callers in 016_DALVITIX: the entries the mapping code reads and writes.
using System;

namespace GenExpt
{
    /// <summary>
    /// A section of the database: its section code (database name), shape ("H", "C", "L", ...)
    /// and section name. All three are empty for a new entry.
    /// </summary>
    [Serializable]
    public class GenSectEntry
    {
        public string code = String.Empty;
        public string shape = String.Empty;
        public string secname = String.Empty;

        public GenSectEntry()
        {
        }

        internal GenSectEntry(string code, string shape, string secname)
        {
            this.code = code;
            this.shape = shape;
            this.secname = secname;
        }
    }

    /// <summary>
    /// A material of the database: its class ("Steel" or "Concrete"), design code (standard),
    /// code or product (not used by the database) and database name of the material.
    /// All are empty for a new entry.
    /// </summary>
    [Serializable]
    public class GenMatlEntry
    {
        public string type = String.Empty;
        public string standard = String.Empty;
        public string code = String.Empty;
        public string db = String.Empty;
    }
}
