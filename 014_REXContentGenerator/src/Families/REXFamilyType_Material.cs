/*
 * Family type for materials that holds a REXMaterialDBDescription as its description. Every
 * constructor except the serialization one puts such a description in place, and ordering compares
 * the nested NAME values.
 */
using System;

namespace REX.ContentGenerator.Families
{
  using Converters;
	using System.Runtime.Serialization;

  [Serializable]
  public class REXFamilyType_Material : REXFamilyType
  {
    public override ECategoryType CategoryType => ECategoryType.MATERIAL;


    /// <summary>
    /// Uses as, so reading gives null when Description holds another type.
    /// </summary>
    public REXMaterialDBDescription Parameters { get => Description as REXMaterialDBDescription;
		  set => Description = value;
		}

		public REXFamilyType_Material()
    {
      this.Description = new REXMaterialDBDescription();
    }

    public REXFamilyType_Material(REXFamilyType_Material pattern) : base(pattern)
		{
      // Replaces whatever the base copy constructor left in Description with a new description
      // built from the pattern's parameters.
      Description = new REXMaterialDBDescription(pattern.Parameters);
		}

		protected REXFamilyType_Material( SerializationInfo info, StreamingContext context ) : base( info, context )
		{ }

		public REXFamilyType_Material(String familyName, String typeName, EElementType category, Boolean certified, EMaterial material) : 
			base(familyName, typeName, category, certified, material)
		{
      Description = new REXMaterialDBDescription();
    }

    public override int CompareTo(Object obj)
    {
      REXFamilyType_Material familyType = obj as REXFamilyType_Material;
      if (familyType == null)
      {
        return 1;
      }
      // Unlike REXDescription.CompareTo, this gives a real ordering by NAME; a non-material
      // argument returns 1.
      return this.Parameters.Description.NAME.CompareTo(familyType.Parameters.Description.NAME);
    }

		public override Object Clone()
		{
      return new REXFamilyType_Material(this);
    }
  }
}
