/*
 * Section family type whose description is a REXSectionDBDescription, reached through a typed
 * Parameters view of the inherited Description slot. Each public constructor puts a new
 * description object in that slot. Comparison depends on the certified and mapped flags: it either
 * orders by NAME_REVIT or only tests four description values for equality.
 */
using System;
using System.Runtime.Serialization;
using REX.Common.ADO;

namespace REX.ContentGenerator.Families
{
    [Serializable()]
    public class REXFamilyType_DBSection : REXFamilyType_Section
    {
        public REXFamilyType_DBSection()
            : base()
        {
            Description = new REXSectionDBDescription();
        }

        /// <summary>
        /// After the base copy, Description gets a new object built from pattern.Parameters rather
        /// than the pattern's own instance. Clone relies on this constructor.
        /// </summary>
        public REXFamilyType_DBSection(REXFamilyType_DBSection pattern)
            : base((REXFamilyType_Section)pattern)
        {
            Description = new REXSectionDBDescription(pattern.Parameters);
        }

        public REXFamilyType_DBSection(string familyName, string typeName, EElementType category, bool certified, EMaterial material)
            : base(familyName, typeName, category, certified, material)
        {
            Description = new REXSectionDBDescription();
        }

        protected REXFamilyType_DBSection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }


        public override ECategoryType CategoryType
        {
            get
            {
                return ECategoryType.SECTION_DB;
            }
        }


        public REXSectionDBDescription Parameters
        {
            get
            {
                // The as cast yields null instead of throwing when Description holds some other
                // type.
                return Description as REXSectionDBDescription;
            }
            set
            {
                Description = value;
            }
        }

        public override int CompareTo(object obj)
        {
            REXFamilyType_DBSection pattern = obj as REXFamilyType_DBSection;
            if (pattern == null)
                return 1;
            // && binds tighter than ||, so this reads as "pattern has neither flag, or this has
            // neither flag". For example, if this is certified and pattern is neither certified
            // nor mapped, the NAME_REVIT branch is taken.
            if (!pattern.Certified && !pattern.Mapped || !Certified && !Mapped)
                return Parameters.Description.NAME_REVIT.CompareTo(pattern.Parameters.Description.NAME_REVIT);
            // Any mismatch in NAME, DIM1, DIM2 or DIM3 yields 1 and never -1, so this branch only
            // tells equal from not equal.
            if (Parameters.Description.NAME.CompareTo(pattern.Parameters.Description.NAME) != 0) return 1;
            if (Parameters.Description.DIM1.CompareTo(pattern.Parameters.Description.DIM1) != 0) return 1;
            if (Parameters.Description.DIM2.CompareTo(pattern.Parameters.Description.DIM2) != 0) return 1;
            if (Parameters.Description.DIM3.CompareTo(pattern.Parameters.Description.DIM3) != 0) return 1;
            return 0;

        }

        public override object Clone()
        {
            return new REXFamilyType_DBSection(this);
        }
    }
}
