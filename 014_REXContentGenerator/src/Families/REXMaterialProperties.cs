/*
 * Holds a material's naming and code values as a REXDescription: three strings and two integers
 * behind plain properties. All constructors forward to the base, and GetPropertyStringList returns
 * the five property names. REXMaterialDBDescription keeps one instance as its Description part and
 * reads NAME from it.
 */
using System;
using System.Collections.Generic;
using REX.Common.ADO;
using System.Xml.Serialization;
using System.Data;

namespace REX.ContentGenerator.Families
{
    [Serializable()]
    public class REXMaterialProperties : REXDescription
    {
        /// <summary>
        /// The strings start as "" rather than null, though a setter can still store null. THERM
        /// and RE_CODE start at 0.
        /// </summary>
        private string _NAME = "";
        private string _SECOND_NAME = "";
        private string _DESCRIPTION = "";
        private int _THERM;
        private int _RE_CODE;

        public string NAME {
            get { return _NAME; }
            set { _NAME = value; }
        }

        public string SECOND_NAME {
            get { return _SECOND_NAME; }
            set { _SECOND_NAME = value; }
        }

        public string DESCRIPTION {
            get { return _DESCRIPTION; }
            set { _DESCRIPTION = value; }
        }
        public int THERM {
            get { return _THERM; }
            set { _THERM = value; }
        }
        public int RE_CODE {
            get { return _RE_CODE; }
            set { _RE_CODE = value; }
        }

        public REXMaterialProperties()
            : base()
        {

        }

        protected REXMaterialProperties(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {

        }

        /// <summary>
        /// The body assigns nothing, so the copy's contents depend on the base constructor. Clone
        /// goes through here.
        /// </summary>
        public REXMaterialProperties(REXMaterialProperties pattern)
            : base((REXDescription)pattern)
        {
        }

        public REXMaterialProperties(DTableDataObjectCollection pattern)
            : base(pattern)
        {
        }

        public REXMaterialProperties(DataRow pattern)
            : base(pattern)
        {
        }
        internal REXMaterialProperties(REXDBParams dbdesc) : base(dbdesc) { }
        /// <summary>
        /// Version is ignored, and the names follow declaration order.
        /// </summary>
        protected override List<string> GetPropertyStringList(long Version)
        {
            return new List<string>(new string[] { "NAME",
                "SECOND_NAME",
                "DESCRIPTION",
                "THERM",
                "RE_CODE" }
            );
        }


        public override object Clone()
        {
            return new REXMaterialProperties(this);
        }
    }
}
