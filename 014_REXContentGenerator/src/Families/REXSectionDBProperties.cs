using System;
using System.Collections.Generic;
using REX.Common.ADO;
using REX.Common;
using System.Data;

namespace REX.ContentGenerator.Families {
    /// <summary>
    /// Represents a database description, that is all parameters used in a Revit section.
    /// </summary>
    [Serializable]
    public class REXSectionDBProperties : REXDescription{
        private string _NAME_REVIT;
        private string _NAME;
        private string _NAME1;
        private double _DIM1;
        private double _DIM2;
        private double _DIM3;
        private int _SHAPE_TYPE;
        private List<string> _Names;

        public string NAME_REVIT {
            get { return _NAME_REVIT; }
            set { _NAME_REVIT = value; }
        }
        public string NAME {
            get { return _NAME; }
            set { _NAME = value; }
        }
        public string NAME1 {
            get { return _NAME1; }
            set { _NAME1 = value; }
        }
        public double DIM1 {
            get { return _DIM1; }
            set { _DIM1 = value; }
        }
        public double DIM2 {
            get { return _DIM2; }
            set { _DIM2 = value; }
        }
        public double DIM3 {
            get { return _DIM3; }
            set { _DIM3 = value; }
        }
        public int SHAPE_TYPE {
            get { return _SHAPE_TYPE; }
            set { _SHAPE_TYPE = value; }
        }
        public List<string> Names {
            get { return _Names; }
            set { _Names = value; }
        }
        /// <summary>
        /// Creates an empty instance of the class REXSectionDBProperties.
        /// </summary>
        public REXSectionDBProperties() {

        }
        /// <summary>
        /// Initializes a new instance of the REXSectionDBProperties class that contains serialized data of the REXSectionDBProperties class.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected REXSectionDBProperties( System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context )
            : base( info, context ) {
        }
        /// <summary>
        /// Creates an instance of the class REXSectionDBProperties as a copy of the passed instance.
        /// </summary>
        /// <param name="pattern">An instance of the REXSectionDBProperties to create a copy.</param>
        public REXSectionDBProperties( REXSectionDBProperties pattern )
            : base( pattern ) {

        }
        /// <summary>
        /// Creates an instance of the class REXSectionDBProperties using a collection of data from a database table.
        /// </summary>
        /// <param name="pattern">A collection of data from a database table.</param>
        public REXSectionDBProperties( DTableDataObjectCollection pattern )
            : base( pattern ) {

        }
        /// <summary>
        /// Creates an instance of the class REXSectionDBProperties using a row of a database table.
        /// </summary>
        /// <param name="pattern">A row of a database table.</param>
        public REXSectionDBProperties( DataRow pattern )
            : base( pattern ) {

        }
        /// <summary>
        /// Creates an instance of the class REXSectionDBProperties using a set of database parameters.
        /// </summary>
        /// <param name="dbdesc">An instance of REXDBParams.</param>
        internal REXSectionDBProperties( REXDBParams dbdesc )
            :base( dbdesc ) {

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
            return new List<string>( new string[] { "NAME_REVIT", "NAME", "NAME1", "DIM1", "DIM2", "DIM3", "SHAPE_TYPE" } );
        }
        /// <summary>
        /// Creates a new REXSectionDBProperties that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone() {
            REXSectionDBProperties obj = new REXSectionDBProperties( this );
            return obj;
        }
    }
}
