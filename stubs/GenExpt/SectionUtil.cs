// Replacement for the analysis program's outside section and material database (GenExpt),
// written from its callers in 016_DALVITIX: the section lists of the database.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace GenExpt
{
    /// <summary>
    /// Section lists read from the data file. The lists are appended to the caller's collection.
    /// </summary>
    public class SectionUtil
    {
        private static readonly SectionUtil instance = new SectionUtil();

        public static SectionUtil Instance
        {
            get { return instance; }
        }

        private SectionUtil()
        {
        }

        /// <summary>
        /// Adds every section code (database name) once, in the order of the data file.
        /// </summary>
        public void GetCodeAll(StringCollection codes)
        {
            foreach (GenSectEntry s in Database.Instance.Sections)
            {
                if (!codes.Contains(s.code))
                    codes.Add(s.code);
            }
        }

        /// <summary>
        /// Adds a copy of every section of every code.
        /// </summary>
        public void GetSectionAll(List<GenSectEntry> sections)
        {
            foreach (GenSectEntry s in Database.Instance.Sections)
                sections.Add(new GenSectEntry(s.code, s.shape, s.secname));
        }

        /// <summary>
        /// Adds the names of the sections of one code and shape (short shape name, e.g. "H" or "2L").
        /// An unknown code or shape adds nothing.
        /// </summary>
        public void GetSectionAll(string code, string shape, StringCollection names)
        {
            foreach (GenSectEntry s in Database.Instance.Sections)
            {
                if (s.code == code && s.shape == shape)
                    names.Add(s.secname);
            }
        }
    }
}
