/*
 * Export-side mapping results: for each host material or section type used by the exported members,
 * how it maps to the analysis program's database and which members use it.
 */
using System;
using System.Collections.Generic;

namespace DALVITIX.R2G
{
    public class MaterialMappingResult
    {
        internal List<Member> members = null;

        internal MappedBy eMappedBy = MappedBy.Unmapped;
        internal GenExpt.GenMatlEntry GenMaterial = null;

        internal MaterialMappingResult()
        {
            members = new List<Member>();
            eMappedBy = MappedBy.Unmapped;
            GenMaterial = new GenExpt.GenMatlEntry();
        }
    }

    public class SectionMappingResult
    {
        internal MappedBy eMappedBy = MappedBy.Unmapped;
        internal GenExpt.GenSectEntry GenSection = null;
        internal List<Member> members = new List<Member>();

        /// <summary>Host parameter name and database dimension name, for Custom_Param mappings.</summary>
        internal List<Tuple<string, string>> parameters { get; set; }

        /// <summary>Set when the user defined the mapping in the dialog, so it can be saved as a rule.</summary>
        internal bool bNew = false;

        internal SectionMappingResult()
        {
            parameters = new List<Tuple<string, string>>();
            GenSection = new GenExpt.GenSectEntry();
        }
    }
}
