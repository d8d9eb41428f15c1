using System;
using System.Linq;
using REX.ContentGenerator.Converters;

namespace REX.ContentGenerator.Families
{
    /// <summary>
    /// Štítok rodiny
    /// - Parametre štítku umiestneného na rodinu
    /// </summary>
    public class REXFamilyType_Label : REXFamilyType
    {
        /// <summary>
        /// Gets the label description of current family.
        /// </summary>
        public REXLabelDescription Parameters
        {
            get
            {
                return Description as REXLabelDescription;
            }
        }


        /// <summary>
        /// Defines the category type of current family.
        /// </summary>
        public override ECategoryType CategoryType
        {
            get
            {
                return Parameters.Category;
            }
        }


        public REXFamilyType_Label()
        {
            Description = new REXLabelDescription();
        }

        public REXFamilyType_Label(REXFamilyType_Label pattern) : base(pattern)
        {
            Description = new REXLabelDescription(pattern.Parameters);
        }

        public REXFamilyType_Label(ECategoryType cat, string name)
        {
            Description = new REXLabelDescription(cat, name);
        }

        /// <summary>
        /// Compares this object with another referenced when in list of the same type.
        /// </summary>
        /// <param name="obj">The another object to compare.</param>
        /// <returns>This method returns true if the compared objects represents the similar family with the same parameters.</returns>
        public override int CompareTo(object obj)
        {
            REXFamilyType_Label ftm = obj as REXFamilyType_Label;
            if (ftm == null)
                return 1;
            return Parameters.CompareTo(ftm.Parameters);
        }

        /// <summary>
        /// Method from ICloneable interface. Creates deep copy of this instance by creating an instance of current class using Clone constructor (protected/internal).
        /// </summary>
        /// <returns>Returns newly created instance of current class.</returns>
        public override object Clone()
        {
            return new REXFamilyType_Label(this);
        }
    }
}
