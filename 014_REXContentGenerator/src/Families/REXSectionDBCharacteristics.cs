using System;
using System.Collections.Generic;
using REX.Common.ADO;
using REX.Common;
using System.Data;

namespace REX.ContentGenerator.Families {
    /// <summary>
    /// Represents a database description of characteristics of a section.
    /// </summary>
    [Serializable]
    public class REXSectionDBCharacteristics : REXDescription {
        private double _SX;
        private double _SY;
        private double _SZ;
        private double _IX;
        private double _IY;
        private double _IZ;
        private double _IOMEGA;
        private double _MASS;
        private double _MSY;
        private double _MSZ;

        public double SX {
            get { return _SX; }
            set { _SX = value; }
        }
        public double SY {
            get { return _SY; }
            set { _SY = value; }
        }
        public double SZ {
            get { return _SZ; }
            set { _SZ = value; }
        }
        public double IX {
            get { return _IX; }
            set { _IX = value; }
        }
        public double IY {
            get { return _IY; }
            set { _IY = value; }
        }
        public double IZ {
            get { return _IZ; }
            set { _IZ = value; }
        }
        public double IOMEGA {
            get { return _IOMEGA; }
            set { _IOMEGA = value; }
        }
        public double MASS {
            get { return _MASS; }
            set { _MASS = value; }
        }
        public double MSY {
            get { return _MSY; }
            set { _MSY = value; }
        }
        public double MSZ {
            get { return _MSZ; }
            set { _MSZ = value; }
        }
        /// <summary>
        /// Creates an empty instance of the class REXSectionDBCharacteristics with all values set to zero.
        /// </summary>
        public REXSectionDBCharacteristics() {

        }
        /// <summary>
        /// Initializes a new instance of the REXSectionDBCharacteristics class that contains serialized data of the REXSectionDBCharacteristics class.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected REXSectionDBCharacteristics(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base( info, context ) {
        }
        /// <summary>
        /// Creates an instance of the class REXSectionDBCharacteristics as a copy of the passed instance.
        /// </summary>
        /// <param name="pattern">An instance of the REXSectionDBCharacteristics to create a copy.</param>
        public REXSectionDBCharacteristics(REXSectionDBCharacteristics pattern)
            : base( pattern ) {

        }
        /// <summary>
        /// Creates an instance of the class REXSectionDBCharacteristics using a collection of data from a database table.
        /// </summary>
        /// <param name="pattern">A collection of data from a database table.</param>
        public REXSectionDBCharacteristics(DTableDataObjectCollection pattern)
            : base( pattern ) {

        }
        /// <summary>
        /// Creates an instance of the class REXSectionDBCharacteristics using a row of a database table.
        /// </summary>
        /// <param name="pattern">A row of a database table.</param>
        public REXSectionDBCharacteristics(DataRow pattern)
            : base( pattern ) {

        }
        /// <summary>
        /// Creates an instance of the class REXSectionDBCharacteristics using a set of database parameters.
        /// </summary>
        /// <param name="dbdesc">An instance of REXDBParams.</param>
        internal REXSectionDBCharacteristics(REXDBParams dbdesc)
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
        /// 3 - added MASS, MSY and MSZ
        /// </param>
        /// <returns></returns>
        protected override List<string> GetPropertyStringList( long Version ) {
            List<string> res = new List<string>( new string[] { "SX", "SY", "SZ", "IX", "IY", "IZ", "IOMEGA" } );
            if ( Version > 2 ) {
                res.Add( "MASS" );
                res.Add( "MSY" );
                res.Add( "MSZ" );
            }
            return res;
        }
        /// <summary>
        /// Creates a new REXSectionDBCharacteristics that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone() {
            REXSectionDBCharacteristics obj = new REXSectionDBCharacteristics( this );
            return obj;
        }
    }
}
