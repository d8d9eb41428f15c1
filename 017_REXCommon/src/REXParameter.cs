/*
 * Describes a parameter that carries an arbitrary Object. It is identified either by a kind from a
 * fixed enumeration, whose enum name becomes the parameter name, or by a Guid and a free-form
 * name.
 */
using System;

namespace REX.Common
{
	public class REXParameter
	{
		public enum ParameterState
		{
			/// <summary>
			/// ErrorIdParam has the same value 0 as Missing, so comparisons and switches cannot
			/// tell the two apart.
			/// </summary>
			Missing = 0, ErrorIdParam = Missing,
			Ok = 1,
			Copied = 2,
			Other = 3
		}

		public enum ParameterType
		{
			Parameters = 0,
			Extension,
			Id,
			Group,
			New,
			Data,
			Data1,
			Data2,
			Data3,
			Data4,
			Position,
			Extensions,
			Buffer,
			Buffer1,
			Buffer2,
			Buffer3,
			Buffer4,
			Buffer5,
			Buffer6,
			Buffer7,
			Buffer8,
			Buffer9,
			Tag,
			ViewId
		}

		public const int MaxData = 5;

		public const int MaxBuffer = 10;

		public Guid Id;

		public string Name;

		public ParameterType Type;

		public object Object;

		public REXParameter(ParameterType Type)
		{
			this.Type = Type;
			Name = Type.ToString();
		}

		public REXParameter(Guid Id, string Name)
		{
			this.Id = Id;
			this.Name = Name;
		}
	}
}
