/*
 * Copies an object's attributed public properties to and from Revit extensible storage entities on
 * an Element. REXSchemaMaker finds or builds the Schema by reflection over the class's attributes.
 * It then moves values in either direction by calling Entity's generic Get and Set overloads for
 * each schema field. REXSchemaClass keeps the element and schema id from the last Load, and Save()
 * and the one-argument overloads reuse them. A null schemaID means the id is taken from the
 * class's REXSchemaAttribute. GenerateSchema writes the resolved id back through its ref
 * parameter, so later calls reuse it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace REX.Common.Revit.Storage
{
	public class REXSchemaClass
	{
		public REXSchemaClass(Autodesk.Revit.DB.Element element, Guid schemaID)
			: this()
		{
			this.Load(element, schemaID);
		}

		/// <summary>
		/// Null until Load or a subclass sets it; GenerateSchema fills it from the class attribute
		/// when it is null.
		/// </summary>
		protected Guid? schemaID = null;
		protected Autodesk.Revit.DB.Element element = null;

		/// <summary>
		/// Only set to true after a successful load; nothing here resets it to false.
		/// </summary>
		public bool IsLoaded { get; set; }

		public virtual bool Load(Autodesk.Revit.DB.Element element)
		{
			return this.Load(element, this.schemaID);
		}

		public virtual bool Load(Autodesk.Revit.DB.Element element, Guid? schemaID)
		{
			// Stored before the lookup, so Save() and Exists/Remove(element) use this element and
			// id even when the load finds no data.
			this.element = element;
			this.schemaID = schemaID;

			// The schema is null when the runtime type has no REXSchemaAttribute, and the load
			// then fails.
			Schema schema = REXSchemaMaker.GenerateSchema(GetType(), ref this.schemaID);
			if (schema != null)
			{
				Entity entity = element.GetEntity(schema);
				// An element with no data for this schema gives an entity without a schema, so
				// that check separates "no data" from a stored entity.
				if (entity != null && entity.Schema != null)
				{
					REXSchemaMaker.SetParamsEntityBased(this, entity);
					this.IsLoaded = true;
					return true;
				}
			}
			return false;
		}

		public virtual bool Save()
		{
			// Save() needs an element remembered by Load or set by a subclass; objects built from
			// an Entity have none.
			if (this.element == null)
				return false;

			return this.Save(element);
		}

		public virtual bool Save(Autodesk.Revit.DB.Element element)
		{
			// A fresh entity is built from the current property values and replaces the element's
			// entity for that schema.
			Entity entity = GetEntity();
			if (entity != null)
			{
				element.SetEntity(entity);
				return true;
			}
			return false;
		}

		public virtual bool Exists(Autodesk.Revit.DB.Element element)
		{
			return this.Exists(element, this.schemaID);
		}

		/// <summary>
		/// The id is resolved into a local copy here, so unlike Load this does not change the
		/// instance's schemaID.
		/// </summary>
		public bool Exists(Autodesk.Revit.DB.Element element, Guid? schemaID)
		{
			Schema schema = REXSchemaMaker.GenerateSchema(GetType(), ref schemaID);
			if (schema != null && element.GetEntity(schema)?.Schema != null)
				return true;
			return false;
		}

		public virtual bool Remove(Autodesk.Revit.DB.Element element)
		{
			return this.Remove(element, this.schemaID);
		}

		public bool Remove(Autodesk.Revit.DB.Element element, Guid? schemaID)
		{
			Schema schema = REXSchemaMaker.GenerateSchema(GetType(), ref schemaID);
			if (schema != null)
				return element.DeleteEntity(schema);
			return false;
		}

		/// <summary>
		/// Fills the properties from an existing entity without an element or schema id, so Save()
		/// returns false until Load or Save(element) is used.
		/// </summary>
		public REXSchemaClass(Entity entity)
			: this()
		{
			REXSchemaMaker.SetParamsEntityBased(this, entity);
			this.IsLoaded = true;
		}

		public REXSchemaClass()
		{
		}

		public void SetProperties(Entity entity)
		{
			REXSchemaMaker.SetParamsEntityBased(this, entity);
		}

		public Entity GetEntity()
		{
			Schema schema = REXSchemaMaker.GenerateSchema(GetType(), ref this.schemaID);

			Entity entity = new Entity(schema);
			REXSchemaMaker.SetEntityParamBased(entity, this);

			return entity;
		}

		/// <summary>
		/// Writes into the caller's entity; that entity's schema, not this class, decides which
		/// properties are copied.
		/// </summary>
		public void FillEntity(Entity entity)
		{
			REXSchemaMaker.SetEntityParamBased(entity, this);
		}
	}

	public class REXSchemaMaker
	{
		/// <summary>
		/// Looks up the schema by id first, so it is built only once per id; any later change to
		/// the class's properties does not alter an already registered schema. Only properties with
		/// REXSchemaPropertyAttribute become fields, and each field is named after its property.
		/// For example, a string property Name becomes the simple string field "Name".
		/// </summary>
		public static Schema GenerateSchema(Type type, ref Guid? schemaID)
		{
			REXSchemaAttribute schemaAtt = REXSchemaMaker.GetSchemaInformation(type);
			if (schemaAtt != null)
			{
				if (schemaID == null)
					schemaID = schemaAtt.SchemaID;

				Schema schema = Schema.Lookup(schemaID.Value);
				if (schema == null)
				{
					SchemaBuilder schemaBuilder = new SchemaBuilder(schemaID.Value);
					schemaBuilder.SetSchemaName(schemaAtt.Name);
					foreach (PropertyInfo propertyInfo in type.GetProperties())
					{
						REXSchemaPropertyAttribute schemaPropertyAttribute = REXSchemaMaker.GetSchemaUnitAttribute(propertyInfo);
						if (schemaPropertyAttribute != null)
						{
							if (schemaPropertyAttribute.FieldType == REXFieldType.Common)
							{
								FieldBuilder fieldBuilder = schemaBuilder.AddSimpleField(propertyInfo.Name, propertyInfo.PropertyType);
								// Double properties always get a unit type set, even when it is
								// UT_Undefined; other simple types get one only when a unit is
								// given.
								if (schemaPropertyAttribute.Unit != UnitType.UT_Undefined || propertyInfo.PropertyType == typeof(double))
									fieldBuilder.SetUnitType(schemaPropertyAttribute.Unit);
							}
							else if (schemaPropertyAttribute.FieldType == REXFieldType.List)
							{
								FieldBuilder fieldBuilder = schemaBuilder.AddArrayField(propertyInfo.Name, schemaPropertyAttribute.ValueType);
								if (schemaPropertyAttribute.Unit != UnitType.UT_Undefined)
									fieldBuilder.SetUnitType(schemaPropertyAttribute.Unit);
							}
							else if (schemaPropertyAttribute.FieldType == REXFieldType.Dictionary)
							{
								FieldBuilder fieldBuilder = schemaBuilder.AddMapField(propertyInfo.Name, schemaPropertyAttribute.KeyType, schemaPropertyAttribute.ValueType);
								if (schemaPropertyAttribute.Unit != UnitType.UT_Undefined)
									fieldBuilder.SetUnitType(schemaPropertyAttribute.Unit);
							}
						}
					}
					// Finish registers the schema, so the next Lookup with the same id returns it
					// instead of rebuilding it.
					schema = schemaBuilder.Finish();
				}
				return schema;
			}
			return null;
		}

		/// <summary>
		/// Walks the schema's fields, not the object's properties, so every field name must match a
		/// public property of obj with a getter.
		/// </summary>
		public static void SetEntityParamBased(Entity entity, object obj)
		{
			Type type = obj.GetType();
			IList<Field> fields = entity.Schema.ListFields();
			Type entityType = typeof(Entity);

			foreach (Field field in fields)
			{
				PropertyInfo propInfo = type.GetProperty(field.FieldName);
				REXSchemaPropertyAttribute schemaPropertyAttribute = REXSchemaMaker.GetSchemaUnitAttribute(propInfo);
				object propertyValue = propInfo.GetValue(obj, null);

				// Entity has several Set overloads; the correct generic definition is picked below
				// by parameter shape and then bound to the field's value type.
				var _methods = entityType.GetMethods()
					.Where(o => o.Name == "Set");

				// Properties without a unit use Set(Field, value). Those with a unit use the
				// overload taking a DisplayUnitType, which converts from that display unit.
				if (schemaPropertyAttribute == null || schemaPropertyAttribute.Unit == UnitType.UT_Undefined)
				{
					MethodInfo genericSetMethod = null;
					foreach (var x in _methods)
					{
						var l = x.GetParameters();

						// The first two-parameter Set whose first parameter is a Field is taken as
						// the plain generic overload.
						if (l.Length == 2 && l[0].ParameterType == typeof(Field))
						{
							genericSetMethod = x;
							break;
						}
					}

					// Container fields need the collection type as the generic argument. For
					// example, an array of int gives IList<int>, and a map from string to double
					// gives IDictionary<string, double>.
					Type valueType = field.ValueType;
					if (field.ContainerType == ContainerType.Array)
						valueType = CreateGeneric(typeof(IList<>), field.ValueType);
					if (field.ContainerType == ContainerType.Map)
						valueType = CreateGeneric(typeof(IDictionary<,>), field.KeyType, field.ValueType);

					genericSetMethod.MakeGenericMethod(valueType)
						.Invoke(entity, new object[] { field, propertyValue });
				}
				else
				{
					MethodInfo genericSetMethod = null;
					foreach (var x in _methods)
					{
						var l = x.GetParameters();

						// The unit-aware overload is identified by its third parameter being a
						// DisplayUnitType.
						if (l.Length == 3 && l[0].ParameterType == typeof(Field) && l[2].ParameterType == typeof(DisplayUnitType))
						{
							genericSetMethod = x;
							break;
						}
					}

					Type valueType = field.ValueType;
					if (field.ContainerType == ContainerType.Array)
						valueType = CreateGeneric(typeof(IList<>), field.ValueType);
					if (field.ContainerType == ContainerType.Map)
						valueType = CreateGeneric(typeof(IDictionary<,>), field.KeyType, field.ValueType);

					propertyValue = genericSetMethod.MakeGenericMethod(valueType)
						.Invoke(entity, new object[] { field, propertyValue, schemaPropertyAttribute.DisplayUnit });
				}
			}
		}

		/// <summary>
		/// Builds a closed generic type with one type argument, or with two when innerType2 is
		/// given.
		/// </summary>
		public static Type CreateGeneric(Type generic, Type innerType, Type innerType2 = null)
		{
			if (innerType2 == null)
				return generic.MakeGenericType(innerType);
			return generic.MakeGenericType(innerType, innerType2);
		}

		/// <summary>
		/// Mirrors SetEntityParamBased in the other direction: each field is read with
		/// Get&lt;T&gt;(Field), or with Get&lt;T&gt;(Field, DisplayUnitType) when a unit is set,
		/// and then assigned to the property of the same name.
		/// </summary>
		public static void SetParamsEntityBased(object obj, Entity entity)
		{
			Type type = obj.GetType();
			IList<Field> fields = entity.Schema.ListFields();
			Type entityType = typeof(Entity);

			foreach (Field field in fields)
			{
				PropertyInfo propInfo = type.GetProperty(field.FieldName);
				REXSchemaPropertyAttribute schemaPropertyAttribute = REXSchemaMaker.GetSchemaUnitAttribute(propInfo);

				object propertyValue;

				// The same container mapping as on save, so an array field is read as IList<T> and
				// a map field as IDictionary<K, V>.
				Type valueType = field.ValueType;
				if (field.ContainerType == ContainerType.Array)
					valueType = CreateGeneric(typeof(IList<>), field.ValueType);
				if (field.ContainerType == ContainerType.Map)
					valueType = CreateGeneric(typeof(IDictionary<,>), field.KeyType, field.ValueType);

				if (schemaPropertyAttribute == null || schemaPropertyAttribute.Unit == UnitType.UT_Undefined)
				{
					propertyValue = entityType.GetMethod("Get", new Type[] { typeof(Field) })
						.MakeGenericMethod(valueType)
						.Invoke(entity, new object[] { field });
				}
				else
				{
					propertyValue = entityType.GetMethod("Get", new Type[] { typeof(Field), typeof(DisplayUnitType) })
						.MakeGenericMethod(valueType)
						.Invoke(entity, new object[] { field, schemaPropertyAttribute.DisplayUnit });
				}

				// The property needs a setter whose type accepts the value read, for example an
				// IList<int> property for an int array field.
				propInfo.SetValue(obj, propertyValue, null);
			}
		}

		/// <summary>
		/// Passing false to GetCustomAttributes ignores attributes on base classes, so each stored
		/// subclass needs its own REXSchemaAttribute.
		/// </summary>
		public static REXSchemaAttribute GetSchemaInformation(Type type)
		{
			foreach (var attribute in type.GetCustomAttributes(false))
			{
				if (attribute is REXSchemaAttribute)
					return attribute as REXSchemaAttribute;
			}
			return null;
		}

		/// <summary>
		/// Returns the first REXSchemaPropertyAttribute on the property, or null when the property
		/// is not stored.
		/// </summary>
		public static REXSchemaPropertyAttribute GetSchemaUnitAttribute(PropertyInfo propertyInfo)
		{
			foreach (var attribute in propertyInfo.GetCustomAttributes(false))
			{
				if (attribute is REXSchemaPropertyAttribute)
					return attribute as REXSchemaPropertyAttribute;
			}
			return null;
		}
	}
}
