/*
 * Intermediate family type for sections that adds no members of its own. Each constructor,
 * including the serialization one, forwards its arguments unchanged to REXFamilyType, and
 * REXFamilyType_DBSection and REXFamilyType_ParamSection derive from it.
 */
using REX.ContentGenerator.Converters;
using System;
using System.Runtime.Serialization;

namespace REX.ContentGenerator.Families
{
    [Serializable()]
    public class REXFamilyType_Section : REXFamilyType
    {
        public REXFamilyType_Section()
            : base()
        {
            
        }

        public REXFamilyType_Section(string familyName, string typeName, EElementType category, bool certified, EMaterial material)
            : base(familyName, typeName, category, certified, material)
        { }

        public REXFamilyType_Section(REXFamilyType_Section pattern)
            : base((REXFamilyType)pattern)
        {
        }

        protected REXFamilyType_Section(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
