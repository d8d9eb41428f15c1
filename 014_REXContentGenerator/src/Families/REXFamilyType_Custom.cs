/*
 * Abstract family type for the custom category; its description is read as a REXCustomDescription,
 * and subclasses supply the custom category name.
 */
namespace REX.ContentGenerator.Families
{
  using System;
  using System.Runtime.Serialization;

  [Serializable]
  public abstract class REXFamilyType_Custom : REXFamilyType
  {
    public override ECategoryType CategoryType => ECategoryType.CUSTOM;

    /// <summary>
    /// This is a direct cast, so it throws InvalidCastException when Description holds another type
    /// and passes null through.
    /// </summary>
    public REXCustomDescription CustomParameters => (REXCustomDescription)Description;

    public abstract string CustomCategory { get; }

		public abstract override object Clone();

		public REXFamilyType_Custom()
		{ }

		public REXFamilyType_Custom(REXFamilyType_Custom pattern) : base(pattern)
		{ }

		protected REXFamilyType_Custom( SerializationInfo info, StreamingContext context ) : base( info, context )
		{ }

		public REXFamilyType_Custom(string familyName, string typeName, EElementType category, bool certified, EMaterial mat) :
			base(familyName, typeName, category, certified, mat)
		{ }
  }
}
