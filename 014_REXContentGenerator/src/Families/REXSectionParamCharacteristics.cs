/*
 * Holds four numeric section values, A, IY, IZ and MASS, as a REXDescription with plain get/set
 * properties. Every constructor forwards to the base. Clone goes through the copy constructor,
 * whose body assigns nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using REX.Common.ADO;

namespace REX.ContentGenerator.Families
{
    [Serializable()]
    public class REXSectionParamCharacteristics : REXDescription
    {
        /// <summary>
        /// All four values start at 0.0, and this class applies no range checks to them.
        /// </summary>
        private double _A;
        private double _IY;
        private double _IZ;
        private double _MASS;


        public double IY
        {
            get { return _IY; }
            set { _IY = value; }
        }
        public double IZ
        {
            get { return _IZ; }
            set { _IZ = value; }
        }
        public double A
        {
            get { return _A; }
            set { _A = value; }
        }
        public double MASS
        {
            get { return _MASS; }
            set { _MASS = value; }
        }

        public REXSectionParamCharacteristics()
            : base()
        {

        }


        protected REXSectionParamCharacteristics(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {

        }

        public REXSectionParamCharacteristics(REXSectionParamCharacteristics pattern)
            : base((REXDescription)pattern)
        {
        }

        public REXSectionParamCharacteristics(DTableDataObjectCollection pattern)
            : base(pattern)
        {
        }

        public REXSectionParamCharacteristics(DataRow pattern)
            : base(pattern)
        {
        }

        /// <summary>
        /// Internal overload for building from a REXDBParams parameter set.
        /// </summary>
        internal REXSectionParamCharacteristics(REXDBParams dbdesc) : base(dbdesc) {}

        /// <summary>
        /// Version is ignored. The list follows field order with A first, not the order in which
        /// the properties are declared (IY, IZ, A, MASS).
        /// </summary>
        protected override List<string> GetPropertyStringList(long Version)
        {
            return new List<string>(new string[] {"A",
                                         "IY",
                                         "IZ",
                                         "MASS"  
                                       }
                                  );

        }



        public override object Clone()
        {
            return new REXSectionParamCharacteristics(this);
        }
    }
}
