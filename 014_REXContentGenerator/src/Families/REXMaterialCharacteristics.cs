/*
 * Holds sixteen numeric material values as a REXDescription, each a double field behind a plain
 * get/set property with no checks. The class adds no logic of its own. Every constructor forwards
 * to the base, whether it copies another instance or reads a DTableDataObjectCollection, a DataRow
 * or a REXDBParams. GetPropertyStringList returns the names of all sixteen properties.
 */
using System;
using System.Collections.Generic;
using REX.Common.ADO;
using System.Xml.Serialization;
using System.Data;

namespace REX.ContentGenerator.Families
{
    [Serializable()]
    public class REXMaterialCharacteristics : REXDescription
    {
        /// <summary>
        /// Every field starts at 0.0, and within this class it is written only through its setter,
        /// with no range enforced.
        /// </summary>
        private double _E;
        private double _NU;
        private double _LX;
        private double _RO;
        private double _RE;
        private double _RE_AXCOMP;
        private double _CS;
        private double _RT;
        private double _RE_BENDING;
        private double _RE_AXTENS;
        private double _RE_TRTENS;
        private double _RE_TRCOMPR;
        private double _RE_SHEAR;
        private double _DAMPCOEF;
        private double _GMEAN;
        private double _KIRCHOFF;

        public double E
        {
            get { return _E; }
            set { _E = value; }
        }

        public double NU
        {
            get { return _NU; }
            set { _NU = value; }
        }


        public double LX
        {
            get { return _LX; }
            set { _LX = value; }
        }

        public double RO
        {
            get { return _RO; }
            set { _RO = value; }
        }

        public double RE
        {
            get { return _RE; }
            set { _RE = value; }
        }

        public double RE_AXCOMP
        {
            get { return _RE_AXCOMP; }
            set { _RE_AXCOMP = value; }
        }

        public double CS
        {
            get { return _CS; }
            set { _CS = value; }
        }

        public double RT
        {
            get { return _RT; }
            set { _RT = value; }
        }
        public double RE_BENDING {
            get { return _RE_BENDING; }
            set { _RE_BENDING = value; }
        }

        public double RE_AXTENS {
            get { return _RE_AXTENS; }
            set { _RE_AXTENS = value; }
        }

        public double RE_TRTENS {
            get { return _RE_TRTENS; }
            set { _RE_TRTENS = value; }
        }

        public double RE_TRCOMPR {
            get { return _RE_TRCOMPR; }
            set { _RE_TRCOMPR = value; }
        }

        public double RE_SHEAR {
            get { return _RE_SHEAR; }
            set { _RE_SHEAR = value; }
        }

        public double DAMPCOEF {
            get { return _DAMPCOEF; }
            set { _DAMPCOEF = value; }
        }

        public double GMEAN {
            get { return _GMEAN; }
            set { _GMEAN = value; }
        }

        public double KIRCHOFF {
            get { return _KIRCHOFF; }
            set { _KIRCHOFF = value; }
        }

        public REXMaterialCharacteristics()
            : base()
        {

        }


        protected REXMaterialCharacteristics(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {

        }

        /// <summary>
        /// This body assigns no field, so whatever the copy holds comes from the base constructor.
        /// Clone depends on this.
        /// </summary>
        public REXMaterialCharacteristics(REXMaterialCharacteristics pattern)
            : base((REXDescription)pattern)
        {
        }

        public REXMaterialCharacteristics(DTableDataObjectCollection pattern)
            : base(pattern)
        {
        }

        public REXMaterialCharacteristics(DataRow pattern)
            : base(pattern)
        {
        }
        /// <summary>
        /// Internal overload taking a REXDBParams, the form REXMaterialDBDescription passes when it
        /// builds its parts from a parameter set.
        /// </summary>
        internal REXMaterialCharacteristics(REXDBParams dbdesc) : base(dbdesc) { }

        /// <summary>
        /// Version is not read, so every version gets the same list. The entries are spelled
        /// exactly as the property names and follow declaration order. The comma after the last
        /// entry is allowed by C# and adds no element.
        /// </summary>
        protected override List<string> GetPropertyStringList(long Version)
        {
            return new List<string>(new string[] {
                "E",
                "NU",
                "LX",
                "RO",
                "RE",
                "RE_AXCOMP",
                "CS",
                "RT",
                "RE_BENDING",
                "RE_AXTENS",
                "RE_TRTENS",
                "RE_TRCOMPR",
                "RE_SHEAR",
                "DAMPCOEF",
                "GMEAN",
                "KIRCHOFF",
            }
            );
        }


        /// <summary>
        /// Returns a new instance through the copy constructor, typed as object to match the base
        /// signature.
        /// </summary>
        public override object Clone()
        {
            return new REXMaterialCharacteristics(this);
        }
    }
}
