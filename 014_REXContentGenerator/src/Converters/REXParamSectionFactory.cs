using REX.ContentGenerator.Families;
using Autodesk.Revit.DB;
using System.Reflection;
using System.Windows.Forms;


namespace REX.ContentGenerator.Converters
{
    class REXParamSectionFactory : REXFamilyFactory
    {
        public REXParamSectionFactory( RexConversionSettings Settings ):base( Settings, ECategoryType.SECTION_PARAM) { }

        protected override REXFamilyType CreateNewREXFamily()
        {
            return new REXFamilyType_ParamSection();
        }

        public override void Close()
        {
            
        }

        override public REXFamilyType GetFamilyTemplate( EElementType el, EMaterial mat )
        {
            return new REXFamilyType_ParamSection( "", "", el, true, mat );
        }

        override public REXFamilyType GetFamilyDefault( EElementType el, EMaterial mat, string type )
        {
            REXFamilyType_ParamSection fam = new REXFamilyType_ParamSection( "", "", el, true, mat );

            foreach( PropertyInfo info in fam.Parameters.Characteristics )
            {
                FieldParams param = this._Settings.GetParamsForField( info.Name, ECategoryType.SECTION_PARAM );

                if( param != null )
                {
                    info.SetValue( fam.Parameters.Characteristics, param.GetDefaultValue(), null );
                }
            }

            foreach( PropertyInfo info in fam.Parameters.Dimensions )
            {
                FieldParams param = _Settings.GetParamsForField( info.Name, ECategoryType.SECTION_PARAM );
                if( param != null )
                {
                    info.SetValue( fam.Parameters.Dimensions, param.GetDefaultValue(), null );
                }
            }

            return fam;
        }
    }
}
