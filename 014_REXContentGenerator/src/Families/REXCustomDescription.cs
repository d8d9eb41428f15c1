/*
 * Extends REXDBDescription for custom descriptions whose subclasses define their data as public
 * properties. It writes parameters into REXDBParams in two separately switched parts: the database
 * name for identity, and the full property walk for characteristics. Its matching helpers walk two
 * descriptions property by property, recursing into nested descriptions and building dotted paths
 * such as "Outer.Inner". For each path and category they ask ConversionSettings which fields
 * count. Template and identity checks compare only the fields flagged for that purpose and stop at
 * the first mismatch, while the collector gathers flagged template values into a dictionary.
 */
namespace REX.ContentGenerator.Families
{
	using System;
	using System.Reflection;
	using System.Collections.Generic;
	using System.Data;

	using REX.Common.ADO;
	using REX.ContentGenerator.Converters;
	using System.Runtime.Serialization;

	[Serializable]
	public abstract class REXCustomDescription : REXDBDescription
	{
		public abstract string GetTypeName();
		public abstract override object Clone();

		public REXCustomDescription()
		{ }

		protected REXCustomDescription( SerializationInfo info, StreamingContext context ) : base( info, context )
		{ }
		public REXCustomDescription(REXCustomDescription pattern) : base(pattern)
		{ }

		/// <summary>
		/// Builds a fresh collection and fills it through the FillDBParams override below, so the
		/// identity and characteristic switches apply. With both switches off the collection stays
		/// empty.
		/// </summary>
		internal override REXDBParams GetDBParams(Boolean identity, Boolean characteristic)
		{
			REXDBParams col = new REXDBParams();
			FillDBParams( col, identity, characteristic );
			return col;
		}

		internal override void FillDBParams(REXDBParams dbdesc, Boolean identity, Boolean characteristic)
		{
			// With identity alone, the only entry written is DBName.
			if ( identity )
			{
				dbdesc.SetParam(ParamNames.DBName, DBName);
			}
			// The inherited walk writes every public property, DBName and Directory included. When
			// both flags are on, DBName is therefore set a second time with the same value.
			if (characteristic)
			{
				base.FillDBParams(dbdesc, identity, characteristic);
			}
		}

		/// <summary>
		/// Starts from an empty root, so top-level paths are bare property names.
		/// </summary>
		internal virtual Boolean IsOfSameTemplate(REXCustomDescription obj, ConversionSettings settings, String category)
		{
			return IsOfSameTemplate( this, obj, settings, "", category );
		}

		internal static Boolean IsOfSameTemplate(REXDescription obj1, REXDescription obj2, ConversionSettings settings, String root, String category)
		{
			Boolean res = true;
			// Iterating a description yields the PropertyInfo objects of obj1's runtime type, so
			// obj2 is read by the same names. A name that obj2 lacks comes back as null through
			// GetValue.
			foreach ( Object val in obj1 )
			{
				PropertyInfo property = val as PropertyInfo;
				if ( property != null )
				{
					String name = property.Name;
					if ( !String.IsNullOrEmpty( root ) )
					{
						name = root + "." + property.Name;
					}
					// Values are read by the bare property name; the dotted path in name is used
					// only for the settings lookup.
					Object value1 = obj1.GetValue(property.Name);
					Object value2 = obj2.GetValue(property.Name);
					REXDescription d1 = value1 as REXDescription;
					REXDescription d2 = value2 as REXDescription;
					// The walk recurses only when both sides hold nested descriptions. For
					// example, root "" and property "Outer" give "Outer", and a child "Inner" is
					// then looked up as "Outer.Inner". If only one side is a description, the
					// property falls through to the flagged comparison below.
					if ( d1 != null && d2 != null )
					{
						String subClassRoot = root;
						if ( !String.IsNullOrEmpty( root ) )
						{
							subClassRoot += ".";
						}
						subClassRoot += property.Name;
						if ( !IsOfSameTemplate( d1, d2, settings, subClassRoot, category ) )
						{
							res = false;
							break;
						}
						else
						{
							// A matching nested pair skips the settings lookup for the container
							// property itself.
							continue;
						}
					}
					// Fields with no FieldParams, or without the template flag, never affect the
					// result.
					FieldParams p = settings.GetParamsForField( name, category );
					if ( p != null && p.template )
					{
						// CompareProperty returns only 0 or 1, and doubles count as equal within
						// Epsilon.
						if ( obj1.CompareProperty( property.Name, obj2 ) != 0 )
						{
							res = false;
							break;
						}
					}
				}
			}
			return res;
		}

		internal virtual Boolean IsOfSameIdentity( REXCustomDescription obj, ConversionSettings settings, String category )
		{
			return IsOfSameIdentity( this, obj, settings, "", category );
		}

		/// <summary>
		/// Same walk as the template check, but it tests the identity flag instead of template.
		/// </summary>
		internal static Boolean IsOfSameIdentity(REXDescription obj1, REXDescription obj2, ConversionSettings settings, String root, String category)
		{
			Boolean res = true;
			foreach ( Object val in obj1 )
			{
				PropertyInfo property = val as PropertyInfo;
				if ( property != null )
				{
					String name = property.Name;
					if ( !String.IsNullOrEmpty( root ) )
					{
						name = root + "." + property.Name;
					}
					Object value1 = obj1.GetValue( property.Name );
					Object value2 = obj2.GetValue( property.Name );
					REXDescription d1 = value1 as REXDescription;
					REXDescription d2 = value2 as REXDescription;
					if ( d1 != null && d2 != null )
					{
						String subClassRoot = root;
						if ( !String.IsNullOrEmpty( root ) )
						{
							subClassRoot += ".";
						}
						subClassRoot += property.Name;
						if ( !IsOfSameIdentity( d1, d2, settings, subClassRoot, category ) )
						{
							res = false;
							break;
						}
						else
						{
							continue;
						}
					}
					FieldParams p = settings.GetParamsForField( name, category );
					if ( p != null && p.identity )
					{
						if ( obj1.CompareProperty( property.Name, obj2 ) != 0 )
						{
							res = false;
							break;
						}
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Returns a new dictionary keyed by FieldParams.name rather than by property path.
		/// </summary>
		internal Dictionary<String, String> GetTemplateIdentites(ConversionSettings settings, String category)
		{
			Dictionary<String, String> res = new Dictionary<String, String>();
			GetTemplateIdentites(res, this, settings, "", category);
			return res;
		}

		internal static void GetTemplateIdentites(Dictionary<String, String> dict, REXDescription desc, ConversionSettings settings, String root, String category)
		{
			foreach ( Object val in desc )
			{
				PropertyInfo property = val as PropertyInfo;
				if ( property != null )
				{
					// Reads straight from the property. Unlike the comparisons, this descends into
					// any non-null nested description on its own.
					Object value = property.GetValue( desc, null );
					REXDescription d = value as REXDescription;
					if ( d != null )
					{
						String subClassRoot = root;
						if ( !String.IsNullOrEmpty( root ) )
						{
							subClassRoot += ".";
						}
						subClassRoot += property.Name;
						GetTemplateIdentites( dict, d, settings, subClassRoot, category );
					}
					else
					{
						// Settings are looked up by dotted path and category; unflagged fields are
						// skipped.
						FieldParams p = settings.GetParamsForField( String.IsNullOrEmpty( root ) ? property.Name : root + "." + property.Name, category );
						if ( p != null && p.template )
						{
							String val2 = "";
							// Fields whose unit maps to eDbl are converted to double and formatted
							// through GeneralFunctions.GetDouble. Other fields use ToString, and
							// null becomes "" in either case.
							if ( GeneralFunctions.GetDataType( p.unitName ) == EnumDataTypes.eDbl )
							{
								val2 = value != null ? GeneralFunctions.GetDouble( Convert.ToDouble( value ) ) : "";
							}
							else
							{
								val2 = value != null ? value.ToString() : "";
							}
							// Dictionary.Add throws ArgumentException if two fields map to the
							// same FieldParams name.
							dict.Add( p.name, val2 );
						}
					}
				}
			}
		}
	}
}
