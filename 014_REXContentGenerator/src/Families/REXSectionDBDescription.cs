using System;
using System.Collections.Generic;
using REX.Common.ADO;
using REX.ContentGenerator.Converters;
using System.Data;
using REX.ContentGenerator.Geometry;
using REX.Common;

namespace REX.ContentGenerator.Families {
    /// <summary>
    /// Represents database description of a section, that is all parameters gathered from a database.
    /// </summary>
    [ Serializable ]
    public class REXSectionDBDescription : REXDBDescription {
        /// <summary>
        /// A description of dimensions of the section.
        /// </summary>
        private REXSectionDBDimensions _Dimensions;
        /// <summary>
        /// A description of properties of the section.
        /// </summary>
        private REXSectionDBProperties _Description;
        /// <summary>
        /// A description of characteristics of the section.
        /// </summary>
        private REXSectionDBCharacteristics _Characteristics;

        /// <summary>
        /// A description of dimensions of the section.
        /// </summary>
        public REXSectionDBDimensions Dimensions {
            get { return _Dimensions; }
            set { _Dimensions = value; }
        }
        /// <summary>
        /// A description of properties of the section.
        /// </summary>
        public REXSectionDBProperties Description {
            get { return _Description; }
            set { _Description = value; }
        }
        /// <summary>
        /// A description of characteristics of the section.
        /// </summary>
        public REXSectionDBCharacteristics Characteristics {
            get { return _Characteristics; }
            set { _Characteristics = value; }
        }

        /// <summary>
        /// the short designation of the section according to the standard.
        /// </summary>
        public string NAME {
            get {
                if ( Description != null )
                    return Description.NAME;
                else
                    return "";
            }
            set {
                if ( Description != null )
                    Description.NAME = value;
            }
        }
        /// <summary>
        /// One of the main dimensions of the section according to the standard.
        /// </summary>
        public double DIM1 {
            get {
                if ( Description != null )
                    return Description.DIM1;
                else
                    return 0;
            }
            set {
                if ( Description != null )
                    Description.DIM1 = value;
            }
        }
        /// <summary>
        /// One of the main dimensions of the section according to the standard.
        /// </summary>
        public double DIM2 {
            get {
                if ( Description != null )
                    return Description.DIM2;
                else
                    return 0;
            }
            set {
                if ( Description != null )
                    Description.DIM2 = value;
            }
        }
        /// <summary>
        /// One of the main dimensions of the section according to the standard.
        /// </summary>
        public double DIM3 {
            get {
                if ( Description != null )
                    return Description.DIM3;
                else
                    return 0;
            }
            set {
                if ( Description != null )
                    Description.DIM3 = value;
            }
        }

        /// <summary>
        /// Creates an empty instance of the class REXSectionDBDescription with empty description.
        /// </summary>
        public REXSectionDBDescription() {
            Dimensions = new REXSectionDBDimensions();
            Description = new REXSectionDBProperties();
            Characteristics = new REXSectionDBCharacteristics();
        }
        /// <summary>
        /// Initializes a new instance of the REXSectionDBDescription class that contains serialized data of the REXSectionDBDescription class.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected REXSectionDBDescription( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
            : base( info, context ) {
        }
        /// <summary>
        /// Creates an empty instance of the class REXSectionDBDescription with empty description and write database name to the descrption.
        /// </summary>
        /// <param name="dbName"></param>
        public REXSectionDBDescription( string dbName )
            : base( dbName ) {
            Dimensions = new REXSectionDBDimensions();
            Description = new REXSectionDBProperties();
            Characteristics = new REXSectionDBCharacteristics();
        }
        /// <summary>
        /// Creates an instance of the class REXSectionDBDescription with the description based on a pattern description.
        /// </summary>
        /// <param name="pattern">The pattern description to create an instance of the REXSectionDBDescription.</param>
        public REXSectionDBDescription( REXSectionDBDescription pattern ) {
            DBName = pattern.DBName;
            Directory = pattern.Directory;
            Dimensions = new REXSectionDBDimensions( pattern.Dimensions );
            Description = new REXSectionDBProperties( pattern.Description );
            Characteristics = new REXSectionDBCharacteristics( pattern.Characteristics );
        }
        /// <summary>
        /// Creates an instance of the class REXSectionDBDescription using its directory and name and data from a data table.
        /// </summary>
        /// <param name="dir">A directory of a database where a description was extracted from.</param>
        /// <param name="dbname">A name of a database where a description was extracted from.</param>
        /// <param name="col">All available description data in a data table.</param>
        public REXSectionDBDescription( string dir, string dbname, DTableDataObjectCollection col ) {
            DBName = dbname;
            Directory = dir;
            Dimensions = new REXSectionDBDimensions( col );
            Description = new REXSectionDBProperties( col );
            Characteristics = new REXSectionDBCharacteristics( col );
        }
        /// <summary>
        /// Creates an instance of the class REXSectionDBDescription using its directory and name and data from a data row.
        /// </summary>
        /// <param name="dir">A directory of a database where a description was extracted from.</param>
        /// <param name="dbname">A name of a database where a description was extracted from.</param>
        /// <param name="row">All available description data in a data row.</param>
        public REXSectionDBDescription( string dir, string dbname, DataRow row ) {
            DBName = dbname;
            Directory = dir;
            Dimensions = new REXSectionDBDimensions( row );
            Description = new REXSectionDBProperties( row );
            Characteristics = new REXSectionDBCharacteristics( row );
        }
        /// <summary>
        /// Creates an instance of the class REXSectionDBDescription using its directory and name and data from a database parameters.
        /// </summary>
        /// <param name="dir">A directory of a database where a description was extracted from.</param>
        /// <param name="dbname">A name of a database where a description was extracted from.</param>
        /// <param name="row">All available parameter data in the datreference dat bank.</param>
        internal REXSectionDBDescription( string dir, string dbname, REXDBParams row ) {
            DBName = dbname;
            Directory = dir;
            Dimensions = new REXSectionDBDimensions( row );
            Description = new REXSectionDBProperties( row );
            Characteristics = new REXSectionDBCharacteristics( row );
        }
        /// <summary>
        /// Gets available database parameters necessary to update the type.
        /// </summary>
        /// <param name="identity">True if an identity is required.</param>
        /// <param name="characteristic">True if section characteristics are required.</param>
        /// <returns>Available database parameters.</returns>
        internal override REXDBParams GetDBParams( bool identity, bool characteristic ) {
            REXDBParams res = new REXDBParams();
            FillDBParams( res, identity, characteristic );
            return res;
        }
        internal override void FillDBParams( REXDBParams dbdesc, bool identity, bool characteristic ) {
            if ( identity ) {
                dbdesc.SetParam( "db" , DBName);
                Description.FillDBParams( dbdesc, true, false );
            }
            if ( characteristic ) {
                Dimensions.FillDBParams( dbdesc, false, true );
                Characteristics.FillDBParams( dbdesc, false, true );
            }
        }
        /// <summary>
        /// Gets a name of the section. Database dependent.
        /// </summary>
        /// <returns>A name of the element type.</returns>
        public override string GetName() {

            if ( DBName == "Aiscpro" && ( !String.IsNullOrEmpty( Description.NAME1 ) ) )
                return Description.NAME1;

            string res = Description.NAME;
            bool aded = false;
            if ( Description.DIM1 != 0 ) {
                res += " " + GeneralFunctions.GetDouble( Description.DIM1 );
                aded = true;
            }
            if ( Description.DIM2 != 0 ) {
                string sdim = aded ? "x" : " ";
                res += sdim + GeneralFunctions.GetDouble( Description.DIM2 );
                aded = true;
            }
            if ( Description.DIM3 != 0 ) {
                string sdim = aded ? "x" : " ";
                res += sdim + GeneralFunctions.GetDouble( Description.DIM3 );
            }
           
            return res;
        }
        /// <summary>
        /// Gets a section type for the section.
        /// </summary>
        /// <returns>A section type.</returns>
        public EDBSectionType GetSectionType() {
            if ( Description != null )
                return GetSectionType( Description.SHAPE_TYPE );
            return EDBSectionType.UNKNOWN;
        }
        /// <summary>
        /// Gets a contour of the section.
        /// </summary>
        /// <returns>A contour of the section.</returns>
        public Contour_Section GetContour() {
            Contour_Section contour = new Contour_Section( Dimensions, Description.SHAPE_TYPE );
            return contour;
        }
        /// <summary>
        /// Gets a structure type depending on shape type in the database.
        /// </summary>
        /// <param name="st">A shape type in the database.</param>
        /// <returns>A structure type.</returns>
        public static EDBSectionType GetSectionType( int st ) {
            switch ( st ) {
                case 1: return EDBSectionType.ANGLE_EQ_LEG; //1
                case 2: return EDBSectionType.ANGLE_EQ_LEG_MAIN; //2
                case 3: return EDBSectionType.ANGLE_UNEQ_LEG; //3
                case 4: return EDBSectionType.ANGLE_EQ_LEG_MAIN; //4
                case 5: return EDBSectionType.ANGLE_CROSS; //5
                case 7: return EDBSectionType.ANGLE_CROSS_MAIN; //7
                case 6:
                case 8:
                case 9: return EDBSectionType.ANGLE_DOUBLE; //678

                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15: return EDBSectionType.I_WIDE; //101112131415
                case 20:
                case 21:
                case 22:
                case 23:
                case 24: return EDBSectionType.I_PAR; //2021222324
                case 16:
                case 17:
                case 18:
                case 19: return EDBSectionType.I_DOUBLE; //16171819
                case 26:
                case 27:
                case 28: return EDBSectionType.T_WIDE; //262728
                case 29: return EDBSectionType.T_PAR; //29
                case 25: return EDBSectionType.I_NORM; //25
                case 30: return EDBSectionType.I_WIDE_WELDED; //30
                case 31:
                case 35: return EDBSectionType.RECT_PIPE; //3135
                case 32:
                case 33: return EDBSectionType.T_NORM; //3233
                case 34: return EDBSectionType.HEX_PIPE; //34
                case 36: return EDBSectionType.ROUND_PIPE; //36
                case 37: return EDBSectionType.C_PAR; //37
                case 38: return EDBSectionType.C_NORM; //38
                case 39: return EDBSectionType.C_DOUBLE_PAR; //39
                case 40: return EDBSectionType.C_DOUBLE_NORM; //40
                case 42: return EDBSectionType.C_COLD; //42
                case 41:
                case 43: return EDBSectionType.RECT; //4143
                case 44: return EDBSectionType.ROUND; //44
                case 45: return EDBSectionType.C_HCLOSED; //45
                case 46: return EDBSectionType.U; //46
                case 47: return EDBSectionType.RECT_PIPE_ROUND; //47
                case 48: return EDBSectionType.C_DOUBLE_BACK; //48
                case 95: return EDBSectionType.I_ASYM; //95
                case 1001: return EDBSectionType.COLD_SIGMA1; //1001;
                case 1002: return EDBSectionType.COLD_SIGMA2; //1002;
                case 1003: return EDBSectionType.COLD_ZED1; //1003;
                case 1004: return EDBSectionType.COLD_U; //1004;
                case 1005: return EDBSectionType.COLD_CE1; //1005;
                case 1006: return EDBSectionType.COLD_ANGLE; //1006;
                case 1007: return EDBSectionType.COLD_OMEGA; //1007;
                case 1008: return EDBSectionType.COLD_S01; //1008;
                case 1010: return EDBSectionType.COLD_CEEPLUS; //1010;
                case 1011: return EDBSectionType.COLD_ZEDROT; //1011;
                case 1012: return EDBSectionType.COLD_SIGMA; //1012;
                case 1013: return EDBSectionType.COLD_ZET; //1013;
                case 1014: return EDBSectionType.COLD_L_LIPS; //1014;
                case 1015: return EDBSectionType.COLD_ZETROT; //1015;


                default: return EDBSectionType.UNKNOWN;
            }
        }
        /// <summary>
        /// Helper function for serialization and persistansy. Transform Description into lists of strings.
        /// </summary>
        /// <param name="Version">
        /// Using version: 
        /// 0 - codes of objects are strings;
        /// 1 - codes of objects are long numbers and if a code is "0", it is ignoreed.
        /// 2 - codes of objects are long numbers.
        /// 3 - added Characteristics
        /// </param>
        /// <returns></returns>
        protected override List<string> GetPropertyStringList( long Version ) {
            List<string> res = base.GetPropertyStringList( Version );
            res.Add( "Dimensions" );
            res.Add( "Description" );
            if ( Version > 2 )
                res.Add( "Characteristics" );
            return res;
        }

        /// <summary>
        /// Compares an instance of REXSectionDBDescription with itself by dimensions and descriptions.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>Zero if equal, otherwise a positive integer.</returns>
        public override int CompareTo( object obj ) {
            REXSectionDBDescription obj1 = obj as REXSectionDBDescription;
            if ( obj1 == null ) {
                return 1;
            }
            if ( _Dimensions.CompareTo( obj1._Dimensions ) != 0 )
                return 1;
            if ( _Description.CompareTo( obj1._Description ) != 0 )
                return 1;
            return 0;
        }

        /// <summary>
        /// Creates a new REXSectionDBDescription that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone() {
            REXSectionDBDescription res = new REXSectionDBDescription( this );
            return res;
        }
        /// <summary>
        /// Gets identity part of the composite level. Identity is a collection of the parameters the grade depends on.
        /// </summary>
        /// <returns>The identity part of the composite structure.</returns>
        internal override CompositeLevel GetIdentityComposite() {
            CompositeLevel res = new CompositeLevel( null, "Alias", Description.NAME );
            res.AddAttribute( "DIM1", GeneralFunctions.GetDouble( Description.DIM1 ) );
            res.AddAttribute( "DIM2", GeneralFunctions.GetDouble( Description.DIM2 ) );
            res.AddAttribute( "DIM3", GeneralFunctions.GetDouble( Description.DIM3 ) );
            res.AddAttribute( "db", DBName );
            return res;
        }
        /// <summary>
        /// Fills identity part the current description using a composite level.
        /// </summary>
        /// <param name="cl">The composite level to take identity settings from.</param>
        internal override void FillIdentityComposite( CompositeLevel cl ) {
            Description.NAME = cl.name;
            object attr = cl.GetAttribute( "db" );
            if ( attr != null )
                DBName = attr.ToString();
            attr = cl.GetAttribute( "DIM1" );
            if ( attr != null )
                Description.DIM1 = GeneralFunctions.GetDouble( attr.ToString() );
            attr = cl.GetAttribute( "DIM2" );
            if ( attr != null )
                Description.DIM2 = GeneralFunctions.GetDouble( attr.ToString() );
            attr = cl.GetAttribute( "DIM3" );
            if ( attr != null )
                Description.DIM3 = GeneralFunctions.GetDouble( attr.ToString() );
        }
    }
}
