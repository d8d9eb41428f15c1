using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using REX.ContentGenerator.Converters;

namespace REX.ContentGenerator.Families
{
    /// <summary>
    /// Trieda prestavujúca reprezentáciu rodiny v databáze. Abstraktná bázová trieda pre všetky rodiny.
    /// </summary>
    [Serializable()]
    public class REXFamilyType : SerializableObject, IComparable, ICloneable
    {
        private string _ClearedFamilyName = "";
        private string _ClearedName = "";

        private string _typeName;
        private string _familyName;

        internal string id; //ID, ktoré sa generuje pri vytvorení typu rodiny, a ktoré bude slúžiť na jednoznačnú identifikáciu
        
        internal int version_created;
        internal bool templateValid;

        internal string origFamilyName;
        internal string origTypeName;

        internal bool updated;

        internal string lang;

        internal bool ismapped;

        public bool Mapped
        {
            get
            {
                return ismapped;
            }
        }

        public string UniqueID
        {
            get
            {
                return id;
            }
        }

        internal string ClearedFamilyName
        {
            get
            {
                if (_ClearedFamilyName != "")
                    return _ClearedFamilyName;
                else
                {
                    SetClearedFamilyName();
                    return _ClearedFamilyName;
                }
            }
        }

        internal string ClearedName
        {
            get
            {
                if (_ClearedName != "")
                    return _ClearedName;
                else
                {
                    SetClearedName();
                    return _ClearedName;
                }
            }
        }


        public string TypeName
        {
            get { return _typeName; }
            set { _typeName = value; }
        }

        public string FamilyName
        {
            get { return _familyName; }
            set { _familyName = value; }
        }

        private EElementType _ElementType;
        public EElementType ElementType
        {
            get
            {
                return _ElementType;
            }
            set
            {
                _ElementType = value;
                if (_Description != null)
                {
                    _Description.FamilyTypePropertyChanged("ElementType", _ElementType);
                }
            }
        }

        private EMaterial _material;
        public EMaterial Material
        {
            get
            {
                return _material;
            }
            set
            {
                _material = value;
                if (_Description != null)
                {
                    _Description.FamilyTypePropertyChanged("Material", _material);
                }
            }
        }

        private bool _Certified;
        public bool Certified
        {
            get
            {
                return _Certified;
            }
            set
            {
                _Certified = value;
            }
        }

        private REXDescription _Description;
        public REXDescription Description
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

        private object _Element;
        public object Element
        {
            get
            {
                return _Element;
            }
            set
            {
                _Element = value;
            }
        }

        /// <summary>
        /// Defines the category type of current family.
        /// </summary>
        public virtual ECategoryType CategoryType
        {
            get
            {
                return ECategoryType.UNKNOWN;
            }
        }

        /// <summary>
        /// Constructor to support deserialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected REXFamilyType(SerializationInfo info, StreamingContext context) : base(info,context)
        {
            ismapped = false;
        }

        public REXFamilyType()
        {
            FamilyName = "";
            TypeName = "";
            ElementType = EElementType.UNKNOWN;
            Certified = true;
            Guid gd = Guid.NewGuid();
            id = gd.ToString();

            version_created = 0;

            ismapped = false;
        }

        public REXFamilyType(string familyName, string typeName, EElementType category, bool certified, EMaterial material)
        {
            FamilyName = familyName;
            TypeName = typeName;
            ElementType = category;
            Certified = certified;
            Material = material;
            Guid gd = Guid.NewGuid();
            id = gd.ToString();

            version_created = 0;

            ismapped = false;

        }
        public REXFamilyType(REXFamilyType pattern) : this(pattern.FamilyName, pattern.TypeName, pattern.ElementType, pattern.Certified, pattern.Material)
        {
            version_created = pattern.version_created;
            templateValid = pattern.templateValid;
            origFamilyName = pattern.origFamilyName;
            origTypeName = pattern.origTypeName;
            updated = pattern.updated;
            _ClearedFamilyName = pattern._ClearedFamilyName;
            _ClearedName = pattern._ClearedName;

            ismapped = pattern.ismapped;
            Element = pattern.Element;
            Description = pattern.Description == null ? null : (REXDescription)pattern.Description.Clone();
            lang = pattern.lang;
        }

        internal void SetClearedName()
        {
            _ClearedName = GeneralFunctions.ClearEndOfString(_typeName, RvtConversionSettings.addChar);
        }
        internal void SetClearedFamilyName()
        {
            _ClearedFamilyName = GeneralFunctions.ClearEndOfString(_familyName, RvtConversionSettings.addChar);
        }

        internal bool GetDbCertifyIdentity()
        {
            return Certified | ismapped;
        }

        /// <summary>
        /// Construct the list of strings of all properties that should be serialize.
        /// This method will be called by Save and Load method because just the version can vary.
        /// </summary>
        /// <param name="Version">The version of serialization data that would be returned.</param>
        /// <returns>This method returns the list of string that contains only properties name.</returns>
        protected override List<string> GetPropertyStringList(long Version)
        {
            return new List<string>(new string[] {
                "TypeName",
                "FamilyName",
                "ElementType",
                "Material",
                "Certified",
                "Description"
            });
        }

        /// <summary>
        /// Compares this object with another referenced when in list of the same type.
        /// </summary>
        /// <param name="obj">The another object to compare.</param>
        /// <returns>This method returns true if the compared objects represents the similar family with the same parameters.</returns>
        public virtual int CompareTo(object obj)
        {
            REXFamilyType ft = obj as REXFamilyType;
            if (ft == null)
                return 1;
            if (ft.CategoryType != CategoryType)
                return CategoryType.CompareTo(ft.CategoryType);
            if (ft.ElementType != ElementType)
                return ElementType.CompareTo(ft.ElementType);
            if (ft.Material != Material)
                return Material.CompareTo(ft.Material);

            if (Description == null)
                return ft.Description == null ? 0 : -1;
            if (ft.Description == null)
                return 1;
            return Description.CompareTo(ft.Description);
        }

        /// <summary>
        /// Method from ICloneable interface. Creates deep copy of this instance by creating an instance of current class using Clone constructor (protected/internal).
        /// </summary>
        /// <returns>Returns newly created instance of current class.</returns>
        public virtual object Clone()
        {
            return new REXFamilyType(this);
        }
    }
}
