using System;
using System.Linq;

using REX.Common;

using REX.ContentGenerator.Converters;

namespace REX.ContentGenerator.Families
{
    public class REXLabelDescription : REXDescription
    {
        private ECategoryType _category;
        private string _name;

        public ECategoryType Category { get { return _category; } set { _category = value; } }
        public string Name { get { return _name; } set { _name = value; } }

        public REXFamilyType LabelFamilyDescription { get; set; }

        public REXLabelDescription(ECategoryType cat, string name)
        {
            _category = cat;
            Name = name;
        }

        public REXLabelDescription(REXLabelDescription pattern) : base(pattern)
        {
        }

        public REXLabelDescription()
        {
        }

        internal override CompositeLevel GetIdentityComposite()
        {
            CompositeLevel cl = new CompositeLevel(null, "Alias", Name);
            cl.AddAttribute("label", "");

            return cl;
        }

        internal override void FillIdentityComposite(CompositeLevel cl)
        {
            Name = cl.name;
        }
        /// <summary>
        /// Compares this object with another referenced when in list of the same type.
        /// </summary>
        /// <param name="obj">The another object to compare.</param>
        /// <returns>This method returns true if the compared objects represents the similar family with the same parameters.</returns>
        public override int CompareTo(object obj)
        {
            REXLabelDescription lDesc = obj as REXLabelDescription;
            if (lDesc == null)
                return 1;
            if (lDesc.Name != Name)
                return 1;
            if(Category != lDesc.Category)
                return 1;

            return 0;
        }

        /// <summary>
        /// Method from ICloneable interface. Creates deep copy of this instance by creating an instance of current class using Clone constructor (protected/internal).
        /// </summary>
        /// <returns>Returns newly created instance of current class.</returns>
        public override object Clone()
        {
            return new REXLabelDescription(this);
        }

        public override string GetName()
        {
            return Name;
        }
    }
}
