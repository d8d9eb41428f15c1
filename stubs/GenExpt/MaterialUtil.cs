// Replacement for the analysis program's outside section and material database (GenExpt),
// written from its callers in 016_DALVITIX: the material lists and material data of the database.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace GenExpt
{
    /// <summary>
    /// Steel and concrete materials read from the data file. Lists are appended to the caller's
    /// collection. Values are in N and mm.
    /// </summary>
    public class MaterialUtil
    {
        private static readonly MaterialUtil instance = new MaterialUtil();

        public static MaterialUtil Instance
        {
            get { return instance; }
        }

        private MaterialUtil()
        {
        }

        /// <summary>
        /// Adds the design codes of a material type, "S" (steel) or "C" (concrete), once each in the
        /// order of the data file. Any other type adds nothing.
        /// </summary>
        public void GetDesignCodeList(string matlType, StringCollection codes)
        {
            List<Database.MatlRecord> records = Records(matlType);
            if (records == null)
                return;
            foreach (Database.MatlRecord r in records)
            {
                if (!codes.Contains(r.code))
                    codes.Add(r.code);
            }
        }

        /// <summary>
        /// Adds the names of the steels of a design code (e.g. "EN05" gives "S235", "S275", ...).
        /// </summary>
        public void GetSteelNameList(string code, StringCollection names)
        {
            AddNames(Database.Instance.Steels, code, names);
        }

        /// <summary>
        /// Adds the names of the concretes of a design code (e.g. "EN04" gives "C12/15", ...).
        /// </summary>
        public void GetConcreteNameList(string code, StringCollection names)
        {
            AddNames(Database.Instance.Concretes, code, names);
        }

        /// <summary>
        /// Fills data with elastic modulus, Poisson ratio, thermal coefficient, unit weight, tensile
        /// strength fu and yield stress fy (as far as data is long). Returns false and leaves data
        /// unchanged if the code has no such steel.
        /// </summary>
        public bool GetSteelData(string code, string name, double[] data)
        {
            return Fill(Database.Instance.Steels, code, name, data);
        }

        /// <summary>
        /// Fills data with elastic modulus, Poisson ratio, thermal coefficient, unit weight and
        /// compressive strength fck (as far as data is long). Returns false and leaves data
        /// unchanged if the code has no such concrete.
        /// </summary>
        public bool GetConcreteData(string code, string name, double[] data)
        {
            return Fill(Database.Instance.Concretes, code, name, data);
        }

        private static List<Database.MatlRecord> Records(string matlType)
        {
            switch (matlType)
            {
                case "S": return Database.Instance.Steels;
                case "C": return Database.Instance.Concretes;
                default: return null;
            }
        }

        private static void AddNames(List<Database.MatlRecord> records, string code, StringCollection names)
        {
            foreach (Database.MatlRecord r in records)
            {
                if (r.code == code)
                    names.Add(r.name);
            }
        }

        private static bool Fill(List<Database.MatlRecord> records, string code, string name, double[] data)
        {
            foreach (Database.MatlRecord r in records)
            {
                if (r.code == code && r.name == name)
                {
                    Array.Copy(r.data, data, Math.Min(r.data.Length, data.Length));
                    return true;
                }
            }
            return false;
        }
    }
}
