/*
 * Describes one database material as two parts plus the DBName and Directory it came from.
 * REXMaterialCharacteristics holds the numeric values, and REXMaterialProperties holds NAME and
 * four more values. Every constructor except the serialization one creates both parts from a
 * single source: a fresh default, a pattern, a DTableDataObjectCollection, a DataRow or a
 * REXDBParams. NAME acts as the identity. GetName returns it, FillDBParams writes it together with
 * DBName, and the identity composite methods carry it and DBName out and back in.
 */
using System;
using System.Collections.Generic;
using REX.Common.ADO;
using System.Xml.Serialization;
using System.IO;
using System.Data;
using REX.ContentGenerator.Converters;

namespace REX.ContentGenerator.Families
{
    [Serializable()]
    public class REXMaterialDBDescription : REXDBDescription
    {
        private REXMaterialCharacteristics _Characteristics;
        private REXMaterialProperties _Description;

        public REXMaterialProperties Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }
        }
        public REXMaterialCharacteristics Characteristics
        {
            get
            {
                return _Characteristics;
            }
            set
            {
                _Characteristics = value;
            }
        }


        /// <summary>
        /// Proxies Description.NAME. With no Description, the getter returns "" and the setter does
        /// nothing.
        /// </summary>
        public string NAME {
            get { if (_Description != null) return _Description.NAME; else return ""; }
            set { if (_Description != null) _Description.NAME = value; }
        }
        public REXMaterialDBDescription()
            : base()
        {
            Characteristics = new REXMaterialCharacteristics();
            Description = new REXMaterialProperties();

        }

        /// <summary>
        /// Neither part is assigned in this body.
        /// </summary>
        protected REXMaterialDBDescription(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {

        }

        public REXMaterialDBDescription(string dbName)
            : base(dbName)
        {
            Characteristics = new REXMaterialCharacteristics();
            Description = new REXMaterialProperties();
        }

        /// <summary>
        /// No base arguments are given, so the parameterless base constructor runs. DBName and
        /// Directory are then copied, and each part is rebuilt through its own copy constructor
        /// rather than shared.
        /// </summary>
        public REXMaterialDBDescription(REXMaterialDBDescription pattern)

        {
            DBName = pattern.DBName;
            Directory = pattern.Directory;
            Characteristics = new REXMaterialCharacteristics(pattern.Characteristics);
            Description = new REXMaterialProperties(pattern.Description);
        }

        public REXMaterialDBDescription(string dir, string dbname, DTableDataObjectCollection col) {
            DBName = dbname;
            Directory = dir;
            Characteristics = new REXMaterialCharacteristics(col);
            Description = new REXMaterialProperties(col);
        }

        public REXMaterialDBDescription(string dir, string dbname, DataRow row) {
            DBName = dbname;
            Directory = dir;
            Characteristics = new REXMaterialCharacteristics(row);
            Description = new REXMaterialProperties(row);
        }
        internal REXMaterialDBDescription(string dir, string dbname, REXDBParams row) {
            DBName = dbname;
            Directory = dir;
            Characteristics = new REXMaterialCharacteristics(row);
            Description = new REXMaterialProperties(row);
        }

        public override int CompareTo(object obj)
        {
            // The inherited comparison runs first, and then both parts must compare equal. Every
            // difference yields 1, so the result means only equal (0) or not equal.
            if (base.CompareTo(obj) != 0) return 1;
            REXMaterialDBDescription pob = obj as REXMaterialDBDescription;
            if (pob == null) return 1;
            if (pob.Characteristics.CompareTo(Characteristics) != 0) return 1;
            if (pob.Description.CompareTo(Description) != 0) return 1;
            return 0;
        }


        public override object Clone()
        {
            return new REXMaterialDBDescription(this);
        }

        public override string GetName()
        {
            return NAME;
        }

        internal override REXDBParams GetDBParams(bool identity, bool characteristic)
        {
            REXDBParams _res = new REXDBParams();
            FillDBParams(_res, identity, characteristic);
            return _res;
        }
        /// <summary>
        /// The identity flag writes "db" and "NAME", and the characteristic flag passes the same
        /// dbdesc and flags on to Characteristics. For example, with identity true and
        /// characteristic false only those two keys are set. The other REXMaterialProperties values
        /// are not written by this method.
        /// </summary>
        internal override void FillDBParams(REXDBParams dbdesc, bool identity, bool characteristic)
        {
            if (identity)
            {
                dbdesc.SetParam("db", DBName);
                dbdesc.SetParam("NAME", NAME);
            }
            if (characteristic)
            {
                Characteristics.FillDBParams(dbdesc, identity, characteristic);
            }
        }

        protected override List<string> GetPropertyStringList(long Version)
        {
            // The two part names are appended after whatever the base lists for this Version.
            List<string> _res = base.GetPropertyStringList(Version);
            
            _res.Add("Characteristics");
            _res.Add("Description");
            return _res;
        }

        internal override CompositeLevel GetIdentityComposite() {
            // Unlike the NAME property, this reads Description.NAME directly, so Description must
            // be set when it is called.
            CompositeLevel _res = new CompositeLevel(null, "Alias", Description.NAME);
            _res.AddAttribute("db", DBName);
            return _res;
        }
        /// <summary>
        /// Inverse of GetIdentityComposite: cl.name becomes Description.NAME. DBName is replaced
        /// only when a db attribute is present; otherwise it keeps its current value.
        /// </summary>
        internal override void FillIdentityComposite(CompositeLevel cl)
        {
            Description.NAME = cl.name;
            object _o = cl.GetAttribute("db");
            if (_o != null)
                DBName = _o.ToString();
        }
        
    }
}
