/*
 * Describes one column value used to build SQL: the value, the column name, key and auto-increment
 * flags, an optional table prefix, and a comparer of more, less and equal flags. GetSQLDataFormat
 * turns the value into a SQL literal, and GetSQLCondString turns value, column and comparer into a
 * condition. GetDataType maps a CLR type to EnumDataTypes, and typ applies it to the stored
 * value's type.
 */
using System;

namespace REX.Common.ADO
{
	/// <summary>
	/// helper class for TableMNg and ta finding string SQL
	/// </summary>
	public class DTableDataObject
	{
		public object	data;
		public string		column;
		public bool			primary;
		public bool			automat;
		public DataTypesComparer comparer;
		public Type dataType;
		public EnumDataTypes typ{get{return DTableDataObject.GetDataType(dataType);}}
		/// <summary>
		/// An empty string means the column is written without a table prefix.
		/// </summary>
		public string TableName;//default for fuse tables


		public DTableDataObject(object in_data, string in_col, bool in_primary)
			:this(in_data,in_col,in_primary,false,false,false,false,"")
		{
		}

		public DTableDataObject(object in_data, string in_col, bool in_primary, bool in_automat)
			:this(in_data,in_col,in_primary,false,false,false,in_automat,"")
		{}
		
		public DTableDataObject(object in_data, 
			string in_col, 
			bool in_primary, 
			bool in_more,
			bool in_less,
			bool in_equal, 
			bool in_automat,
			string in_TableName)
		{
			TableName = in_TableName;
			data = in_data;
			column = in_col;
			primary = in_primary;
			automat = in_automat;
			comparer = new DataTypesComparer(in_more,in_less,in_equal);
			// With null data, dataType stays null and typ is eUnknown.
			if (in_data != null)
				dataType = in_data.GetType();
		}

		/// <summary>
		/// Describes a column by type alone; data stays null.
		/// </summary>
		public DTableDataObject(Type in_dataType, string in_col, bool in_automat)
			: this(null, in_col, false, false, false, false, in_automat, "")
		{
			dataType = in_dataType;
		}

		public DTableDataObject(DTableDataObject obj)
			: this(obj.data, obj.column, obj.primary, obj.comparer.more, obj.comparer.less, obj.comparer.equal, obj.automat, obj.TableName)
		{
			TableName = obj.TableName;
			dataType = obj.dataType;
		}

		public string GetSQLDataFormat()
		{
			string ret = "";
			// Strings are quoted with embedded quotes doubled, so O'Neil gives " 'O''Neil' ". Any
			// other value has commas turned into dots, so 3,5 gives " 3.5 ". Null data throws.
			if (typ == EnumDataTypes.eString)
				ret = " '" + data.ToString().Replace("'", "''") + "' ";
			else
			{
				ret = " " + data.ToString() + " ";
				ret = ret.Replace(",", ".");
			}
			return ret;
		}

		public string GetSQLCondString(bool fullname, bool caseSensitive)
		{
			string ret = "";
			string sData = GetSQLDataFormat();
			string sColumnName = column;
			if (TableName != "")
				sColumnName = TableName + "." + sColumnName;
		
			// For case-insensitive matching both sides are upper-cased, and the column is wrapped
			// in UCase.
			if (typ == EnumDataTypes.eString && !caseSensitive)
			{
				sData = sData.ToUpper();
				sColumnName = "UCase("+sColumnName.ToUpper()+")";
			}

			// All three flags give "*" and no flags give "". Neither is a condition; the caller
			// must handle both.
			if (comparer.equal && comparer.more && comparer.less)
				return "*";
			if (!comparer.equal && !comparer.more && !comparer.less)
				return "";

			// At most one of more and less is set here. For example, more and equal on column Age
			// with data 5 give "Age>= 5 ".
			if (!comparer.more || !comparer.less)
			{// not both more and less
				if(comparer.more)
					ret+=">";
				if(comparer.less)
					ret+="<";
				if(comparer.equal)
					ret+="=";
				
				return sColumnName+ret+sData;
			}
			else if (comparer.more && comparer.less) // interval
			{
				// With both more and less set and equal clear, the condition matches any value
				// other than data.
				string eq = comparer.equal?" = ":"";
				return "(" + sColumnName + " > " + eq + sData + " OR " + sColumnName + " < " + eq + sData + ")";
			}
			return "";
		}

		/// <summary>
		/// Matches the type's short name case-insensitively. Int16, Int32 and Int64 all give eInt;
		/// every other type, and null, gives eUnknown.
		/// </summary>
		public static EnumDataTypes GetDataType(Type in_type)
		{
			if (in_type != null)
			{
				string sType = in_type.Name;
                switch (sType.ToLower())
                {
                    case "double": return EnumDataTypes.eDbl;
                    case "string": return EnumDataTypes.eString;
                    case "int32":
                    case "int16":
                    case "int64": return EnumDataTypes.eInt;
                    default: return EnumDataTypes.eUnknown;
                }
            }
			return EnumDataTypes.eUnknown;
		}

		public double GetDouble()
		{
			double ret = 0;
			try
			{
				// Null data converts to 0; a value that cannot be converted also returns 0 through
				// the catch.
				ret = Convert.ToDouble(data);
			}
			catch 
			{
				// return 0
			}
			return ret;
		}

		public int GetInt()
		{
			int ret = 0;
			try
			{
				ret = Convert.ToInt32(data);
			}
			catch 
			{
				// return 0
			}
			return ret;
		}
		
		public string GetString()
		{
			return data.ToString();
		}
			
	}
}
