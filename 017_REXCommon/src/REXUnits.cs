/*
 * Converts numbers between base, display and interface units and formats them as text, delegating
 * every conversion to a framework units object assigned through UnitsBase. Overloads taking an
 * EUnitType first turn it into a category name with GetUnitName and then fall through to the
 * string-named overloads; an empty name means the type is unmapped and the input comes back
 * unchanged. When no units object is assigned, each method returns its input untouched (the value,
 * or the unit name for text methods) instead of throwing. D2I and I2D chain two conversions
 * through the base value.
 */
using System;

namespace REX.Common
{
	public class REXUnits : REXExtensionObject
	{
		/// <summary>
		/// Framework units object that does all the real work; until it is set, the null checks
		/// below turn every method into a pass-through.
		/// </summary>
		private Autodesk.REX.Framework.IREXUnits UnitsBaseRef;

		public Autodesk.REX.Framework.IREXUnits UnitsBase
		{
			get
			{
				return UnitsBaseRef;
			}
			set
			{
				UnitsBaseRef = value;
			}
		}

		/// <summary>
		/// Treats InterfaceValue as expressed in the interface of the extension context's current
		/// product, passing that product type as the interface argument to Base.
		/// </summary>
		public double BaseFromInterface(double InterfaceValue, string UnitName, double Power)
		{
			return Base(InterfaceValue, UnitName, Power, ThisExtension.Context.Product.Type);
		}

		/// <summary>
		/// Maps the unit type to a category name and converts with power 1; an unmapped type
		/// returns InterfaceValue as it is.
		/// </summary>
		public double BaseFromInterface(double InterfaceValue, Autodesk.REX.Framework.EUnitType UnitType)
		{
			string unitName = GetUnitName(UnitType);
			if (unitName != "")
			{
				return BaseFromInterface(InterfaceValue, unitName, 1.0);
			}
			return InterfaceValue;
		}

		public string DisplayText(double DisplayValue, Autodesk.REX.Framework.EUnitType UnitType, bool Unit)
		{
			return DisplayText(DisplayValue, UnitType, 1, Unit);
		}

		/// <summary>
		/// For an unmapped type this returns the value's current-culture ToString with no unit
		/// suffix, even when Unit is true.
		/// </summary>
		public string DisplayText(double DisplayValue, Autodesk.REX.Framework.EUnitType UnitType, int Power, bool Unit)
		{
			string unitName = GetUnitName(UnitType);
			if (unitName != "")
			{
				return DisplayText(DisplayValue, unitName, Power, Unit);
			}
			return DisplayValue.ToString();
		}

		/// <summary>
		/// Expects a value already in display units; it starts from the plain ToString so that a
		/// usable result remains when no units object is set.
		/// </summary>
		public string DisplayText(double DisplayValue, string UnitName, int Power, bool Unit)
		{
			string text = DisplayValue.ToString();
			if (UnitsBaseRef == null)
			{
				return text;
			}
			UnitsBase.DisplayType(UnitName);
			// Power is widened to double here, so this binds to the three-argument overload that
			// applies the power.
			text = FormatDisplayValue(UnitName, DisplayValue, Power);
			// With Unit set, the display name for the same power is appended after one space; a
			// formatted "2.50" with the name "m" gives "2.50 m".
			if (Unit)
			{
				text = text + " " + DisplayName(UnitName, Power);
			}
			return text;
		}

		/// <summary>
		/// Converts from base to display units first and then formats, so both steps use the same
		/// unit name and power.
		/// </summary>
		public string DisplayTextFromBase(double BaseValue, string UnitName, int Power, bool Unit)
		{
			return DisplayText(Display(BaseValue, UnitName, Power), UnitName, Power, Unit);
		}

		public string DisplayTextFromBase(double BaseValue, Autodesk.REX.Framework.EUnitType UnitType, bool Unit)
		{
			return DisplayText(Display(BaseValue, UnitType), UnitType, Unit);
		}

		public string DisplayTextFromBase(double BaseValue, Autodesk.REX.Framework.EUnitType UnitType, int Power, bool Unit)
		{
			return DisplayText(Display(BaseValue, UnitType, Power), UnitType, Power, Unit);
		}

		/// <summary>
		/// Unlike the numeric methods, this returns the mapped unit name, possibly empty, when no
		/// units object is set or the type is unmapped; the value is formatted only when both are
		/// present.
		/// </summary>
		public string FormatDisplayValue(Autodesk.REX.Framework.EUnitType UnitType, double Value)
		{
			string unitName = GetUnitName(UnitType);
			if (UnitsBaseRef == null)
			{
				return unitName;
			}
			if (unitName != "")
			{
				return UnitsBaseRef.FormatDisplayValue(unitName, Value);
			}
			return unitName;
		}

		public string FormatDisplayValue(Autodesk.REX.Framework.EUnitType UnitType, double Value, double Power)
		{
			string unitName = GetUnitName(UnitType);
			if (UnitsBaseRef == null)
			{
				return unitName;
			}
			if (unitName != "")
			{
				return UnitsBaseRef.FormatDisplayValue(unitName, Value, Power);
			}
			return unitName;
		}

		/// <summary>
		/// Returns the unit name itself, not the value, when no units object is set.
		/// </summary>
		public string FormatDisplayValue(string UnitName, double Value)
		{
			if (UnitsBaseRef == null)
			{
				return UnitName;
			}
			return UnitsBaseRef.FormatDisplayValue(UnitName, Value);
		}

		public string FormatDisplayValue(string UnitName, double Value, double Power)
		{
			if (UnitsBaseRef == null)
			{
				return UnitName;
			}
			return UnitsBaseRef.FormatDisplayValue(UnitName, Value, Power);
		}

		/// <summary>
		/// Base-to-display conversion: the int power becomes a double for the string overload, and
		/// an unmapped type returns BaseValue unchanged.
		/// </summary>
		public double Display(double BaseValue, Autodesk.REX.Framework.EUnitType UnitType, int Power)
		{
			string unitName = GetUnitName(UnitType);
			if (unitName != "")
			{
				return Display(BaseValue, unitName, Power);
			}
			return BaseValue;
		}

		public double Display(double BaseValue, Autodesk.REX.Framework.EUnitType UnitType)
		{
			return Display(BaseValue, UnitType, 1);
		}

		public double Display(double BaseValue, string UnitName)
		{
			if (UnitsBaseRef == null)
			{
				return BaseValue;
			}
			return UnitsBaseRef.Display(BaseValue, UnitName);
		}

		public double Display(double BaseValue, string UnitName, double Power)
		{
			if (UnitsBaseRef == null)
			{
				return BaseValue;
			}
			return UnitsBaseRef.Display(BaseValue, UnitName, Power);
		}

		/// <summary>
		/// Display-to-base conversion. Base overloads whose last argument is a power, or that have
		/// no extra argument, read a display value; the overloads further down whose last argument
		/// is an interface type or name read an interface value instead.
		/// </summary>
		public double Base(double DisplayValue, Autodesk.REX.Framework.EUnitType UnitType, int Power)
		{
			string unitName = GetUnitName(UnitType);
			if (unitName != "")
			{
				return Base(DisplayValue, unitName, Power);
			}
			return DisplayValue;
		}

		public double Base(double DisplayValue, Autodesk.REX.Framework.EUnitType UnitType)
		{
			return Base(DisplayValue, UnitType, 1);
		}

		public double Base(double DisplayValue, string UnitName)
		{
			if (UnitsBaseRef == null)
			{
				return DisplayValue;
			}
			return UnitsBaseRef.Base(DisplayValue, UnitName);
		}

		public double Base(double DisplayValue, string UnitName, double Power)
		{
			if (UnitsBaseRef == null)
			{
				return DisplayValue;
			}
			return UnitsBaseRef.Base(DisplayValue, UnitName, Power);
		}

		/// <summary>
		/// Base-to-interface conversion, the reverse of the Base overloads that take an interface
		/// argument; the interface is chosen either by REXInterfaceType or by name.
		/// </summary>
		public double Interface(double BaseValue, Autodesk.REX.Framework.EUnitType UnitType, int Power, Autodesk.REX.Framework.REXInterfaceType InterfaceType)
		{
			string unitName = GetUnitName(UnitType);
			if (unitName != "")
			{
				return Interface(BaseValue, unitName, Power, InterfaceType);
			}
			return BaseValue;
		}

		public double Interface(double BaseValue, Autodesk.REX.Framework.EUnitType UnitType, Autodesk.REX.Framework.REXInterfaceType InterfaceType)
		{
			return Interface(BaseValue, UnitType, 1, InterfaceType);
		}

		public double Interface(double BaseValue, string UnitName, Autodesk.REX.Framework.REXInterfaceType InterfaceType)
		{
			if (UnitsBaseRef == null)
			{
				return BaseValue;
			}
			return UnitsBaseRef.Interface(BaseValue, UnitName, InterfaceType);
		}

		public double Interface(double BaseValue, string UnitName, double Power, Autodesk.REX.Framework.REXInterfaceType InterfaceType)
		{
			if (UnitsBaseRef == null)
			{
				return BaseValue;
			}
			return UnitsBaseRef.Interface(BaseValue, UnitName, Power, InterfaceType);
		}

		public double Interface(double BaseValue, string UnitName, string InterfaceName)
		{
			if (UnitsBaseRef == null)
			{
				return BaseValue;
			}
			return UnitsBaseRef.Interface(BaseValue, UnitName, InterfaceName);
		}

		public double Interface(double BaseValue, string UnitName, double Power, string InterfaceName)
		{
			if (UnitsBaseRef == null)
			{
				return BaseValue;
			}
			return UnitsBaseRef.Interface(BaseValue, UnitName, Power, InterfaceName);
		}

		/// <summary>
		/// Interface-to-base conversion: this checks the units object before mapping the type,
		/// unlike the EUnitType overloads above, but both fallbacks return InterfaceValue
		/// unchanged.
		/// </summary>
		public double Base(double InterfaceValue, Autodesk.REX.Framework.EUnitType UnitType, Autodesk.REX.Framework.REXInterfaceType Interface)
		{
			if (UnitsBaseRef == null)
			{
				return InterfaceValue;
			}
			string unitName = GetUnitName(UnitType);
			if (unitName != "")
			{
				return UnitsBaseRef.Base(InterfaceValue, unitName, Interface);
			}
			return InterfaceValue;
		}

		public double Base(double InterfaceValue, Autodesk.REX.Framework.EUnitType UnitType, double Power, Autodesk.REX.Framework.REXInterfaceType Interface)
		{
			if (UnitsBaseRef == null)
			{
				return InterfaceValue;
			}
			string unitName = GetUnitName(UnitType);
			if (unitName != "")
			{
				return UnitsBaseRef.Base(InterfaceValue, unitName, Power, Interface);
			}
			return InterfaceValue;
		}

		public double Base(double InterfaceValue, string UnitName, Autodesk.REX.Framework.REXInterfaceType Interface)
		{
			if (UnitsBaseRef == null)
			{
				return InterfaceValue;
			}
			return UnitsBaseRef.Base(InterfaceValue, UnitName, Interface);
		}

		public double Base(double InterfaceValue, string UnitName, double Power, Autodesk.REX.Framework.REXInterfaceType Interface)
		{
			if (UnitsBaseRef == null)
			{
				return InterfaceValue;
			}
			return UnitsBaseRef.Base(InterfaceValue, UnitName, Power, Interface);
		}

		public double Base(double InterfaceValue, string UnitName, string InterfaceName)
		{
			if (UnitsBaseRef == null)
			{
				return InterfaceValue;
			}
			return UnitsBaseRef.Base(InterfaceValue, UnitName, InterfaceName);
		}

		public double Base(double InterfaceValue, string UnitName, double Power, string InterfaceName)
		{
			if (UnitsBaseRef == null)
			{
				return InterfaceValue;
			}
			return UnitsBaseRef.Base(InterfaceValue, UnitName, Power, InterfaceName);
		}

		/// <summary>
		/// Converts between two unit definitions inside one category, applying Power; without a
		/// units object Value is returned as given.
		/// </summary>
		public double Calculate(double Value, double Power, string CategoryName, string FromDefinition, string ToDefinition)
		{
			if (UnitsBaseRef == null)
			{
				return Value;
			}
			return UnitsBaseRef.Calculate(Value, Power, CategoryName, FromDefinition, ToDefinition);
		}

		/// <summary>
		/// An unmapped unit type returns Value without attempting the conversion.
		/// </summary>
		public double Calculate(double Value, double Power, Autodesk.REX.Framework.EUnitType UnitType, string FromDefinition, string ToDefinition)
		{
			string unitName = GetUnitName(UnitType);
			if (unitName != "")
			{
				return Calculate(Value, Power, unitName, FromDefinition, ToDefinition);
			}
			return Value;
		}

		/// <summary>
		/// Converts from base units to the named definition; CalculateToBase below goes the other
		/// way.
		/// </summary>
		public double CalculateFromBase(double Value, double Power, string ToDefinition)
		{
			if (UnitsBaseRef == null)
			{
				return Value;
			}
			return UnitsBaseRef.CalculateFromBase(Value, Power, ToDefinition);
		}

		public double CalculateToBase(double Value, double Power, string FromDefinition)
		{
			if (UnitsBaseRef == null)
			{
				return Value;
			}
			return UnitsBaseRef.CalculateToBase(Value, Power, FromDefinition);
		}

		/// <summary>
		/// Returns an empty string for unmapped types, whereas the string overloads return the unit
		/// name itself when no units object is set.
		/// </summary>
		public string DisplayName(Autodesk.REX.Framework.EUnitType UnitType)
		{
			string unitName = GetUnitName(UnitType);
			if (unitName != "")
			{
				return DisplayName(unitName, 1.0);
			}
			return "";
		}

		public string DisplayName(Autodesk.REX.Framework.EUnitType UnitType, int Power)
		{
			string unitName = GetUnitName(UnitType);
			if (unitName != "")
			{
				return DisplayName(unitName, Power);
			}
			return "";
		}

		public string DisplayName(string UnitName)
		{
			if (UnitsBaseRef == null)
			{
				return UnitName;
			}
			return UnitsBaseRef.DisplayName(UnitName);
		}

		public string DisplayName(string UnitName, double Power)
		{
			if (UnitsBaseRef == null)
			{
				return UnitName;
			}
			return UnitsBaseRef.DisplayName(UnitName, Power);
		}

		public string DisplayName(Autodesk.REX.Framework.EUnitType UnitType, bool ForceReturn)
		{
			string unitName = GetUnitName(UnitType);
			if (unitName != "")
			{
				return DisplayName(unitName, 1.0, ForceReturn);
			}
			return "";
		}

		public string DisplayName(Autodesk.REX.Framework.EUnitType UnitType, int Power, bool ForceReturn)
		{
			string unitName = GetUnitName(UnitType);
			if (unitName != "")
			{
				return DisplayName(unitName, Power, ForceReturn);
			}
			return "";
		}

		/// <summary>
		/// The ForceReturn overloads need the extended IREXUnits2 interface; the direct cast throws
		/// InvalidCastException if the assigned units object does not implement it.
		/// </summary>
		public string DisplayName(string UnitName, bool ForceReturn)
		{
			if (UnitsBaseRef == null)
			{
				return UnitName;
			}
			Autodesk.REX.Framework.IREXUnits2 iREXUnits = (Autodesk.REX.Framework.IREXUnits2)UnitsBaseRef;
			if (iREXUnits == null)
			{
				return UnitName;
			}
			return iREXUnits.DisplayName(UnitName, ForceReturn);
		}

		public string DisplayName(string UnitName, double Power, bool ForceReturn)
		{
			if (UnitsBaseRef == null)
			{
				return UnitName;
			}
			Autodesk.REX.Framework.IREXUnits2 iREXUnits = (Autodesk.REX.Framework.IREXUnits2)UnitsBaseRef;
			if (iREXUnits == null)
			{
				return UnitName;
			}
			return iREXUnits.DisplayName(UnitName, Power, ForceReturn);
		}

		/// <summary>
		/// Reports REXUnitsSystem_Unknown both for unmapped unit types and when no units object is
		/// set.
		/// </summary>
		public Autodesk.REX.Framework.REXUnitsSystemType DisplayUnitSystem(Autodesk.REX.Framework.EUnitType UnitType)
		{
			string unitName = GetUnitName(UnitType);
			if (unitName != "")
			{
				return DisplayUnitSystem(unitName);
			}
			return Autodesk.REX.Framework.REXUnitsSystemType.REXUnitsSystem_Unknown;
		}

		public Autodesk.REX.Framework.REXUnitsSystemType DisplayUnitSystem(string UnitName)
		{
			if (UnitsBaseRef == null)
			{
				return Autodesk.REX.Framework.REXUnitsSystemType.REXUnitsSystem_Unknown;
			}
			Autodesk.REX.Framework.IREXUnits2 iREXUnits = (Autodesk.REX.Framework.IREXUnits2)UnitsBaseRef;
			if (iREXUnits == null)
			{
				return Autodesk.REX.Framework.REXUnitsSystemType.REXUnitsSystem_Unknown;
			}
			return iREXUnits.DisplayUnitSystem(UnitName);
		}

		/// <summary>
		/// Without a units object, the category name itself is returned as the base name.
		/// </summary>
		public string BaseName(string UnitName)
		{
			if (UnitsBaseRef == null)
			{
				return UnitName;
			}
			return UnitsBaseRef.BaseName(UnitName);
		}

		/// <summary>
		/// Display to interface in two steps: first display value to base units, then base to the
		/// given interface, both with the same unit name.
		/// </summary>
		public double D2I(double Value, string UnitName, Autodesk.REX.Framework.REXInterfaceType InterfaceType)
		{
			return Interface(Base(Value, UnitName), UnitName, InterfaceType);
		}

		public double D2I(double Value, string UnitName, double Power, Autodesk.REX.Framework.REXInterfaceType InterfaceType)
		{
			return Interface(Base(Value, UnitName, Power), UnitName, Power, InterfaceType);
		}

		public double D2I(double Value, string UnitName, string InterfaceName)
		{
			return Interface(Base(Value, UnitName), UnitName, InterfaceName);
		}

		public double D2I(double Value, string UnitName, double Power, string InterfaceName)
		{
			return Interface(Base(Value, UnitName, Power), UnitName, Power, InterfaceName);
		}

		/// <summary>
		/// Interface to display: the value goes to base units through the interface-aware Base
		/// overload, then on to display units.
		/// </summary>
		public double I2D(double Value, string UnitName, Autodesk.REX.Framework.REXInterfaceType InterfaceType)
		{
			return Display(Base(Value, UnitName, InterfaceType), UnitName);
		}

		public double I2D(double Value, string UnitName, double Power, Autodesk.REX.Framework.REXInterfaceType InterfaceType)
		{
			return Display(Base(Value, UnitName, Power, InterfaceType), UnitName, Power);
		}

		public double I2D(double Value, string UnitName, string InterfaceName)
		{
			return Display(Base(Value, UnitName, InterfaceName), UnitName);
		}

		public double I2D(double Value, string UnitName, double Power, string InterfaceName)
		{
			return Display(Base(Value, UnitName, Power, InterfaceName), UnitName, Power);
		}

		/// <summary>
		/// Builds the category name from the enum member's name by prefixing "UC_" to the text
		/// after the first underscore, so a member named "X_Length" yields "UC_Length". A name with
		/// no underscore, or one that starts with it, yields "", which every caller treats as
		/// unmapped. A value that is not a defined member makes Enum.GetName return null, and
		/// IndexOf then throws NullReferenceException.
		/// </summary>
		public static string GetUnitName(Autodesk.REX.Framework.EUnitType u)
		{
			string text = Enum.GetName(typeof(Autodesk.REX.Framework.EUnitType), u);
			int num = text.IndexOf('_');
			if (num > 0)
			{
				text.Substring(0, num);
				return "UC_" + text.Substring(num + 1);
			}
			return "";
		}

		public REXUnits(REXExtension Ext)
			: base(Ext)
		{
		}
	}
}
