/*
 * Creates family types for parametric sections, which are described only by their parameters and
 * are not read from a database. Defaults come from the SECTION_PARAM field parameters in the
 * conversion settings. Every database, lookup and alias method returns an empty or negative
 * result, so the factory only produces templates and defaulted families.
 */
using System.Collections.Generic;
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

        /// <summary>
        /// Does nothing, since the factory keeps no database or other resources open.
        /// </summary>
        public override void Close()
        {
            
        }

        override public REXFamilyType GetFamilyTemplate( EElementType el, EMaterial mat )
        {
            return new REXFamilyType_ParamSection( "", "", el, true, mat );
        }

        /// <summary>
        /// Characteristics receive their defaults before dimensions. Any property without field
        /// parameters keeps the value set by the constructor.
        /// </summary>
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

        // Parametric sections have no database: nothing is read from one, found in one or named by an alias.

        public override REXFamilyType GetFamily( REXDBDescription DBdesc, EElementType el, EMaterial mat )
        {
            return null;
        }

        public override List<REXFamilyType> GetAllFamilies( string dir, string dbname, REXContentFilter filter, bool forMapping )
        {
            return new List<REXFamilyType>();
        }

        public override List<REXDBDescription> GetDBList( REXFamilyType obj, string dbname, string dir )
        {
            return new List<REXDBDescription>();
        }

        public override List<REXDBDescription> GetDBList( List<REXFamilyType> obj, string dbname, string dir )
        {
            return new List<REXDBDescription>();
        }

        /// <summary>
        /// On failure this returns an empty alias list rather than null.
        /// </summary>
        public override bool GetAliasName( REXDBDescription DBdesc, out string type, out List<string> alias )
        {
            type = "";
            alias = new List<string>();
            return false;
        }

        public override REXFamilyType GetFamilyOfAlias( EElementType el, string alias, out bool found )
        {
            found = false;
            return null;
        }

        /// <summary>
        /// Unlike GetAllFamilies and GetDBList, which return empty lists, this returns null, so
        /// callers must check for null before iterating.
        /// </summary>
        public override List<REXFamilyType> GetFamiliesOfAlias( EElementType el, string alias, out bool found )
        {
            found = false;
            return null;
        }
    }
}
