/*
 * Holds twenty-seven numeric section dimensions as a REXDescription, each a double field behind a
 * plain get/set property. There is no logic beyond construction and cloning. Every constructor
 * forwards to the base, whether it copies or reads a DTableDataObjectCollection, a DataRow or a
 * REXDBParams. GetPropertyStringList returns the name of every property. Several property names
 * differ from their field names, and the list is spelled after the properties, not the fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using REX.Common.ADO;

namespace REX.ContentGenerator.Families
{
    [Serializable()]
    public class REXSectionParamDimensions : REXDescription
    {
        /// <summary>
        /// First group of thirteen values. tf2 is declared before tf1, and the list keeps that
        /// order.
        /// </summary>
        private double _b;
        private double _bf;
        private double _h;
        private double _h1;
        private double _h2;
        private double _t;
        private double _d;
        private double _tw;
        private double _tf;
        private double _b1;
        private double _b2;
        private double _tf2;
        private double _tf1;

        /// <summary>
        /// Eight values in pairs. The fields run from _p1l to _p4t, while the properties and list
        /// entries run from P1_L to P4_T.
        /// </summary>
        private double _p1l;
        private double _p1t;
        private double _p2l;
        private double _p2t;
        private double _p3l;
        private double _p3t;
        private double _p4l;
        private double _p4t;

        private double _l1;
        private double _l2;
        /// <summary>
        /// These fields are uppercase (_VY, _VPY, _VZ, _VPZ), while their properties are lowercase
        /// (vy, vpy, vz, vpz).
        /// </summary>
        private double _VY;
        private double _VPY;
        private double _VZ;
        private double _VPZ;

        public double b
        {
            get { return _b; }
            set { _b = value; }
        }

        public double bf
        {
            get { return _bf; }
            set { _bf = value; }
        }

        public double h
        {
            get { return _h; }
            set { _h = value; }
        }
        public double h1
        {
            get { return _h1; }
            set { _h1 = value; }
        }
        public double h2
        {
            get { return _h2; }
            set { _h2 = value; }
        }

        public double t
        {
            get { return _t; }
            set { _t = value; }
        }

        public double d
        {
            get { return _d; }
            set { _d = value; }
        }

        public double tw
        {
            get { return _tw; }
            set { _tw = value; }
        }
        public double tf
        {
            get { return _tf; }
            set { _tf = value; }
        }
        public double b1
        {
            get { return _b1; }
            set { _b1 = value; }
        }
        public double b2
        {
            get { return _b2; }
            set { _b2 = value; }
        }

        public double tf2
        {
            get { return _tf2; }
            set { _tf2 = value; }
        }
        public double tf1
        {
            get { return _tf1; }
            set { _tf1 = value; }
        }
        /// <summary>
        /// P1_L reads and writes _p1l. The pairs that follow map the same way, with L going to the
        /// l field and T to the t field.
        /// </summary>
        public double P1_L
        {
            get { return _p1l; }
            set { _p1l = value; }
        }
        public double P1_T
        {
            get { return _p1t; }
            set { _p1t = value; }
        }
        public double P2_L
        {
            get { return _p2l; }
            set { _p2l = value; }
        }
        public double P2_T
        {
            get { return _p2t; }
            set { _p2t = value; }
        }
        public double P3_L
        {
            get { return _p3l; }
            set { _p3l = value; }
        }
        public double P3_T
        {
            get { return _p3t; }
            set { _p3t = value; }
        }
        public double P4_L
        {
            get { return _p4l; }
            set { _p4l = value; }
        }
        public double P4_T
        {
            get { return _p4t; }
            set { _p4t = value; }
        }


        public double l1
        {
            get { return _l1; }
            set { _l1 = value; }
        }
        public double l2
        {
            get { return _l2; }
            set { _l2 = value; }
        }

        /// <summary>
        /// vy is backed by _VY, and vpy, vz and vpz follow the same change of case.
        /// </summary>
        public double vy
        {
            get { return _VY; }
            set { _VY = value; }
        }
        public double vpy
        {
            get { return _VPY; }
            set { _VPY = value; }
        }
        public double vz
        {
            get { return _VZ; }
            set { _VZ = value; }
        }
        public double vpz
        {
            get { return _VPZ; }
            set { _VPZ = value; }
        }



        /// <summary>
        /// Leaves every dimension at 0.0.
        /// </summary>
        public REXSectionParamDimensions()
            : base()
        {

        }


        protected REXSectionParamDimensions(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {

        }

        /// <summary>
        /// The body assigns nothing, so the copy's values depend on the base constructor. Clone
        /// uses this constructor.
        /// </summary>
        public REXSectionParamDimensions(REXSectionParamDimensions pattern)
            : base((REXDescription)pattern)
        {
        }

        public REXSectionParamDimensions(DTableDataObjectCollection pattern)
            : base(pattern)
        {
        }

        public REXSectionParamDimensions(DataRow pattern)
            : base(pattern)
        {
        }

        internal REXSectionParamDimensions(REXDBParams dbdesc) : base(dbdesc) { }

        /// <summary>
        /// Version is ignored. The 27 entries cover every property exactly once and follow
        /// declaration order except at the end, where vz and vpz come before vy and vpy. For
        /// example, the last entry is vpy even though vpz is declared last.
        /// </summary>
        protected override List<string> GetPropertyStringList(long Version)
        {
            return new List<string>(new string[] {"b",
                        "bf",
                        "h",
                        "h1",
                        "h2",
                        "t",
                        "d",
                        "tw",
                        "tf",
                        "b1",
                        "b2",
                        "tf2",
                        "tf1",
                        "P1_L",
                        "P1_T",
                        "P2_L",
                        "P2_T",
                        "P3_L",
                        "P3_T",
                        "P4_L",
                        "P4_T",
                        "l1",
                        "l2",
                        "vz",
                        "vpz",
                        "vy",
                        "vpy"});
        }

        /// <summary>
        /// Returns a new instance built by the copy constructor.
        /// </summary>
        public override object Clone()
        {
            return new REXSectionParamDimensions(this);
        }
    }
}
