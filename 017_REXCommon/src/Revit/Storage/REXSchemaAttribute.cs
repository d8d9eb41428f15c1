/*
 * Attributes that map a class onto a Revit extensible storage schema. The class-level attribute
 * supplies the schema id and name. The property-level attribute marks each stored property, says
 * whether it is a plain value, a list or a dictionary, and gives the unit used to convert it.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;

namespace REX.Common.Revit.Storage
{
	public class REXSchemaAttribute : System.Attribute
	{
		public Guid SchemaID { get; set; }
		public string Name { get; set; }

		public REXSchemaAttribute(string schemaId, string name)
		{
			// A null or empty id leaves SchemaID unset, so the caller has to provide the id some
			// other way, as the storage header does through its schemaID field.
			if (!string.IsNullOrEmpty(schemaId))
				this.SchemaID = new Guid(schemaId);
			this.Name = name;
		}
	}

	public class REXSchemaPropertyAttribute : System.Attribute
	{
		public UnitType Unit { get; set; }
		public DisplayUnitType DisplayUnit { get; set; }
		public REXFieldType FieldType { get; set; }
		public Type KeyType { get; set; }
		public Type ValueType { get; set; }

		public REXSchemaPropertyAttribute(UnitType unitType, DisplayUnitType displayUnit)
		{
			this.Unit = unitType;
			this.DisplayUnit = displayUnit;
		}

		public REXSchemaPropertyAttribute()
		{
			this.Unit = UnitType.UT_Undefined;
			this.DisplayUnit = DisplayUnitType.DUT_UNDEFINED;
		}

		/// <summary>
		/// The single type is the element type of the list, and schema generation passes it to
		/// AddArrayField.
		/// </summary>
		public REXSchemaPropertyAttribute(Type type)
		{
			this.Unit = UnitType.UT_Undefined;
			this.DisplayUnit = DisplayUnitType.DUT_UNDEFINED;

			this.ValueType = type;
			this.FieldType = REXFieldType.List;
		}

		/// <summary>
		/// Both types go to AddMapField, for example (typeof(string), typeof(int)) for a
		/// string-to-int map.
		/// </summary>
		public REXSchemaPropertyAttribute(Type keyType, Type valueType)
		{
			this.Unit = UnitType.UT_Undefined;
			this.DisplayUnit = DisplayUnitType.DUT_UNDEFINED;

			this.ValueType = valueType;
			this.KeyType = keyType;
			this.FieldType = REXFieldType.Dictionary;
		}
	}
}
