/*
 * Section family type whose description is a REXSectionParamDescription, exposed through
 * Parameters over the inherited Description slot. Only the default constructor marks the type
 * certified. Comparison first defers to the inherited CompareTo and only then orders by TypeName.
 */
using System;
using System.Runtime.Serialization;
using REX.Common.ADO;

namespace REX.ContentGenerator.Families
{
    [Serializable()]
    public class REXFamilyType_ParamSection : REXFamilyType_Section
    {
        public REXFamilyType_ParamSection()
            : base()
        {
            Description = new REXSectionParamDescription();
            // This is the only constructor that sets Certified. The others take the flag from
            // their argument or from the copied pattern.
            Certified = true;
        }

        public REXFamilyType_ParamSection(REXFamilyType_ParamSection pattern)
            : base((REXFamilyType_Section)pattern)
        {
            Description = new REXSectionParamDescription(pattern.Parameters);
        }

        public REXFamilyType_ParamSection(string familyName, string typeName, EElementType category, bool certified, EMaterial material)
            : base(familyName, typeName, category, certified, material)
        {
            Description = new REXSectionParamDescription();
        }

        protected REXFamilyType_ParamSection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        public override ECategoryType CategoryType
        {
            get
            {
                return ECategoryType.SECTION_PARAM;
            }
        }



        public REXSectionParamDescription Parameters
        {
            get
            {
                return Description as REXSectionParamDescription;
            }
            set
            {
                Description = value;
            }
        }


        public bool GetMaterialDependence()
        {
            // Any value this call produces is dropped, and the method returns true whatever the
            // call does.
            Parameters.GetMaterialDependence(Material, ElementType);
            return true;
        }


        public override int CompareTo(object obj)
        {
            // Any difference found by the inherited comparison becomes 1, so TypeName decides the
            // order only between types that compare equal there.
            if (base.CompareTo(obj) != 0) return 1;
            REXFamilyType_ParamSection pattern = obj as REXFamilyType_ParamSection;
            if (pattern == null)
                return 1;

            return TypeName.CompareTo(pattern.TypeName);


        }



        public override object Clone()
        {
            return new REXFamilyType_ParamSection(this);
        }
    }
}
