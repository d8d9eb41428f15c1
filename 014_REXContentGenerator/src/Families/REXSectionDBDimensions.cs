using System;
using System.Collections.Generic;
using REX.Common.ADO;
using REX.Common;
using System.Data;

namespace REX.ContentGenerator.Families {
    /// <summary>
    /// Represents a database description of dimensions of a section, that is dimensions of a section gathered from a database.
    /// </summary>
    [ Serializable ]
    public class REXSectionDBDimensions : REXDescription {
        private double _H;
        private double _B;
        private double _EA;
        private double _ES;
        private double _RA;
        private double _RS;
        private double _GAP;
        private double _VY;
        private double _VPY;
        private double _VZ;
        private double _VPZ;
        private double _GAMMA;
        private double _B_2;
        private double _ES_2;
        private double _P1_L;
        private double _P1_T;
        private double _P2_L;
        private double _P2_T;
        private double _P3_L;
        private double _P3_T;
        private double _P4_L;
        private double _P4_T;
        private double _SLOPE_FACTOR;
        private double _A_2;
        private double _A_1;

        public double H {
            get { return _H; }
            set { _H = value; }
        }
        public double B {
            get { return _B; }
            set { _B = value; }
        }
        public double EA {
            get { return _EA; }
            set { _EA = value; }
        }
        public double ES {
            get { return _ES; }
            set { _ES = value; }
        }
        public double RA {
            get { return _RA; }
            set { _RA = value; }
        }
        public double RS {
            get { return _RS; }
            set { _RS = value; }
        }
        public double GAP {
            get { return _GAP; }
            set { _GAP = value; }
        }
        public double VY {
            get { return _VY; }
            set { _VY = value; }
        }
        public double VPY {
            get { return _VPY; }
            set { _VPY = value; }
        }
        public double VZ {
            get { return _VZ; }
            set { _VZ = value; }
        }
        public double VPZ {
            get { return _VPZ; }
            set { _VPZ = value; }
        }
        public double GAMMA {
            get { return _GAMMA; }
            set { _GAMMA = value; }
        }
        public double B_2 {
            get { return _B_2; }
            set { _B_2 = value; }
        }
        public double ES_2 {
            get { return _ES_2; }
            set { _ES_2 = value; }
        }
        public double P1_L {
            get { return _P1_L; }
            set { _P1_L = value; }
        }
        public double P1_T {
            get { return _P1_T; }
            set { _P1_T = value; }
        }
        public double P2_L {
            get { return _P2_L; }
            set { _P2_L = value; }
        }
        public double P2_T {
            get { return _P2_T; }
            set { _P2_T = value; }
        }
        public double P3_L {
            get { return _P3_L; }
            set { _P3_L = value; }
        }
        public double P3_T {
            get { return _P3_T; }
            set { _P3_T = value; }
        }
        public double P4_L {
            get { return _P4_L; }
            set { _P4_L = value; }
        }
        public double P4_T {
            get { return _P4_T; }
            set { _P4_T = value; }
        }
        public double SLOPE_FACTOR {
            get { return _SLOPE_FACTOR; }
            set { _SLOPE_FACTOR = value; }
        }
        public double A_2 {
            get { return _A_2; }
            set { _A_2 = value; }
        }
        public double A_1 {
            get { return _A_1; }
            set { _A_1 = value; }
        }
        /// <summary>
        /// Creates an empty instance of the class REXSectionDBDimensions with all dimensions set to zero.
        /// </summary>
        public REXSectionDBDimensions() {

        }
        /// <summary>
        /// Initializes a new instance of the REXSectionDBDimensions class that contains serialized data of the REXSectionDBDimensions class.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected REXSectionDBDimensions( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
            : base( info, context ) {
        }
        /// <summary>
        /// Creates an instance of the class REXSectionDBDimensions as a copy of the passed instance.
        /// </summary>
        /// <param name="pattern">An instance of the REXSectionDBDimensions to create a copy.</param>
        public REXSectionDBDimensions( REXSectionDBDimensions pattern )
            : base( pattern ) {

        }
        /// <summary>
        /// Creates an instance of the class REXSectionDBDimensions using a collection of data from a database table.
        /// </summary>
        /// <param name="pattern">A collection of data from a database table.</param>
        public REXSectionDBDimensions( DTableDataObjectCollection pattern )
            : base( pattern ) {

        }
        /// <summary>
        /// Creates an instance of the class REXSectionDBDimensions using a row of a database table.
        /// </summary>
        /// <param name="pattern">A row of a database table.</param>
        public REXSectionDBDimensions( DataRow pattern )
            : base( pattern ) {

        }
        /// <summary>
        /// Creates an instance of the class REXSectionDBDimensions using a set of database parameters.
        /// </summary>
        /// <param name="dbdesc">An instance of REXDBParams.</param>
        internal REXSectionDBDimensions( REXDBParams dbdesc )
            : base( dbdesc ) {

        }
        /// <summary>
        /// Helper function for serialization and persistansy. Transform Description into lists of strings.
        /// </summary>
        /// <param name="Version">
        /// Using version: 
        /// 0 - codes of objects are strings;
        /// 1 - codes of objects are long numbers and if a code is "0", it is ignoreed.
        /// 2 - codes of objects are long numbers.
        /// </param>
        /// <returns></returns>
        protected override List<string> GetPropertyStringList( long Version ) {
            return new List<string>( new string[] { "H", "B", "EA", "ES", "RA", "RS", "GAP", "VY", "VPY", "VZ", 
                "VPZ", "GAMMA", "B_2", "ES_2", "P1_L", "P1_T", "P2_L", "P2_T", "P3_L", "P3_T", "P4_L", "P4_T", 
                "SLOPE_FACTOR", "A_2", "A_1" } );
        }
        /// <summary>
        /// Creates a new REXSectionDBDimensions that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone() {
            REXSectionDBDimensions obj = new REXSectionDBDimensions( this );
            return obj;
        }
    }
}
