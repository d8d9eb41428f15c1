/*
 * Supplies the element and attribute names used in product, settings, units and ROXML files, plus
 * static helpers that read attributes from XmlNode objects. Every reader tries the attribute name
 * as given and then in lowercase. Instead of throwing when the attribute is missing or malformed,
 * each returns a fallback: an empty string, 0, false or null. CompareObjectsValues compares values
 * such as those from GetAttributeAsObject, which are boxed integers or strings.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

namespace REX.Common.XML
{
    /// <summary>
    /// Fixed names; IsNode compares them with node names ignoring case, and the attribute readers
    /// also try them in lowercase.
    /// </summary>
    public struct ProductTags
    {
        //metadata
        public const string PRODUCT = "REXProduct";
        public const string OBJECT = "Object";
        public const string TYPE = "Type";
        public const string ASSEMBLY = "Assembly";
        public const string COM = "COM";
        public const string LIBRARY = "Library";
        public const string CLASS = "Class";

        //info
        public const string NAME = "Name";
        public const string ICON = "Icon";
        public const string ABOUT = "About";
        public const string INFO = "Information";
        public const string URL = "URL";
        public const string DATA = "Data";
    }

    public struct SettingsTags
    {
        public const string SETTINGS = "settings";
        public const string LANGUAGES = "languages";
        public const string REGIONALS = "regionals";
        public const string CONTROL = "control";
        public const string CONTEXT = "context";

        public const string AVERSION = "version";
        public const string AREGIONAL = "regional";
        public const string ACOUNTRY = "country";
        public const string ALANGUAGE = "language";
        public const string ACOUNTRYCODE = "countrycode";
        public const string ALIST = "list";
        public const string ANAME = "name";
        public const string ALCID = "LCID";
        public const string ASUPPORTED = "supported";
        public const string AOPTIONLIST = "optionlist";
    }

    public struct UnitsTags
    {
        public const string SYSTEMS = "systems";
        public const string SYSTEM = "system";
        public const string UNITGROUPS = "unitgroups";
        public const string UNITGROUP = "unitgroup";
        public const string CONVERSION = "conversion";
        public const string UNIT = "unit";
        public const string UNITS = "units";
        public const string CATEGORIES = "categories";
        public const string CATEGORYGROUP = "categorygroup";
        public const string CATEGORY = "category";
        public const string DEFINITION = "definition";

        public const string UNITSET = "unitset";
        public const string OPERATOR = "operator";
        public const string DISPLAY = "display";
        public const string TYPES = "types";
        public const string ENGEENERING = "engeenering";
        public const string FORMAT = "format";
        public const string SETTINGS = "settings";
        public const string CONTEXT = "context";

        public const string FORMULA_VAL = "%x";

        public const string ANAME = "name";
        public const string ADATA = "data";
        public const string AUSES = "uses";
        public const string ASYSTEM = "system";
        public const string ADISPLAYSYSTEM = "display_system";
        public const string ATOSYSTEM = "tosystem";
        public const string ACOEFFICIENT = "coefficient";
        public const string AFORMULA = "formula";
        public const string AREVFORMULA = "revformula";
        public const string ADISPLAY = "display";
        public const string ATYPE = "type";
        public const string APRECISION = "precision";
        public const string AEXPONENTIAL = "exponential";
        public const string AID = "id";
        public const string AIDVALUE = "idvalue";
        public const string AGROUP = "group";
        public const string AUNIT = "unit";
        public const string APOWER = "power";
        public const string ATOPOWER = "topower";
        public const string ADEFINITION = "definition";
        public const string AINTERFACE = "interface";

        public const string VDECIMAL = "decimal";
        public const string VIFI = "imperial_fractional_inches";
        public const string VIFFI = "imperial_fractional_feet_inches";
        public const string VTEXT = "text";
    }

    public struct RobotOffice
    {
        //metadata
        public const string ROXML = "ROXML";

        /// <summary>
        /// ATRUE is exactly the text GetAttributeAsBool accepts as true.
        /// </summary>
        public const string ATRUE = "true";
        public const string AFALSE = "false";
    }

    /// <summary>
    /// Class that help to read XML file
    /// </summary>
    public class REXXML
    {
        /// <summary>
        /// Compare if node contain same name
        /// </summary>
        /// <param name="Node">Node</param> 
        /// <param name="Name">Name</param> 
        public static bool IsNode(XmlNode Node, string Name)
        {
            // Both names are lowercased with the invariant culture before comparing, so the match
            // ignores case.
            return Node.Name.ToLowerInvariant() == Name.ToLowerInvariant();
        }

        /// <summary>
        /// Get XmlAttribute from node
        /// </summary>
        /// <param name="Node">Node</param> 
        /// <param name="Name">Name</param> 
        /// <returns>Value of attribute</returns> 
        public static XmlAttribute GetAttribute(XmlNode Node, string Name)
        {
            // Example: asking for "LCID" also finds an attribute written "lcid"; only these two
            // spellings are tried, so "Lcid" in the file is not found.
            XmlAttribute Query = Node.Attributes[Name];
            if (Query == null)
            {
                Query = Node.Attributes[Name.ToLowerInvariant()];
            }
            // Null when neither spelling exists.
            return Query;
        }

        /// <summary>
        /// Check if node has the attribute
        /// </summary>
        /// <param name="Node">Node</param> 
        /// <param name="Name">Name</param> 
        public static bool IsAttribute(XmlNode Node, string Name)
        {
            return GetAttribute(Node, Name) != null;
        }

        /// <summary>
        /// Get value from node as string
        /// </summary>
        /// <param name="Node">node</param> 
        /// <param name="Name">Name</param> 
        /// <returns>Value</returns> 
        public static string GetAttributeAsString(XmlNode Node, string Name)
        {
            XmlAttribute Query = Node.Attributes[Name];
            if (Query == null)
            {
                Query = Node.Attributes[Name.ToLowerInvariant()];
            }
            if (Query != null)
            {
                return Query.Value;
            }
            // A missing attribute and one with an empty value both yield an empty string.
            return "";
        }
        
        /// <summary>
        /// Get value from node as integer
        /// </summary>
        /// <param name="Node">node</param> 
        /// <param name="Name">Name</param> 
        /// <returns>Value</returns> 
        public static int GetAttributeAsInteger(XmlNode Node, string Name)
        {
            XmlAttribute Query = Node.Attributes[Name];
            if (Query == null)
            {
                Query = Node.Attributes[Name.ToLowerInvariant()];
            }
            int Int;
            // Missing attributes and text that is not a whole number both return 0, so they cannot
            // be told apart from a real 0. Example: "12" gives 12, "12.5" gives 0.
            if (Query != null && int.TryParse(Query.Value, out Int))
            {
                return Int;
            }
            return 0;
        }

        /// <summary>
        /// Get value from node as double
        /// </summary>
        /// <param name="Node">node</param> 
        /// <param name="Name">Name</param> 
        /// <returns>Value</returns> 
        public static double GetAttributeAsDouble(XmlNode Node, string Name)
        {
            XmlAttribute Query = Node.Attributes[Name];
            if (Query == null)
            {
                Query = Node.Attributes[Name.ToLowerInvariant()];
            }
            double Dod;
            // Parsing uses en-US number rules without user overrides, whatever the machine's
            // culture, so the decimal separator is always a dot; NumberStyles.Any also allows
            // thousands separators, signs and currency symbols, so "1,250.5" reads as 1250.5.
            if (Query != null && double.TryParse(Query.Value, NumberStyles.Any, new CultureInfo("en-US", false).NumberFormat, out Dod))
            {
                return Dod;
            }
            return 0;
        }

        /// <summary>
        /// Get value from node as boolean
        /// </summary>
        /// <param name="Node">node</param> 
        /// <param name="Name">Name</param> 
        /// <returns>Value</returns> 
        public static bool GetAttributeAsBool(XmlNode Node, string Name)
        {
            XmlAttribute Query = Node.Attributes[Name];
            if (Query == null)
            {
                Query = Node.Attributes[Name.ToLowerInvariant()];
            }
            // Only the exact lowercase text "true" counts; "True", "1" and a missing attribute all
            // give false.
            if (Query != null && Query.Value == "true")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get value from node as string or integer
        /// </summary>
        /// <param name="Node">node</param> 
        /// <param name="Name">Name</param> 
        /// <returns>Value</returns> 
        public static object GetAttributeAsObject(XmlNode Node, string Name)
        {
            XmlAttribute Att = Node.Attributes[Name];
            if (Att == null)
            {
                Att = Node.Attributes[Name.ToLowerInvariant()];
            }
            // A nonzero integer text gives a boxed int, other non-empty text gives the string, and
            // "0", an empty value or a missing attribute give null. Example: "5" gives 5, "0"
            // gives null, "IPE" gives "IPE".
            if (Att != null)
            {
                int tmp;
                if (int.TryParse(Att.Value, out tmp))
                {
                    // A parsed zero falls through to the null return.
                    if (tmp != 0)
                    {
                        return tmp;
                    }
                }
                else if (Att.Value != "")
                {
                    return Att.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Compare if values are the same
        /// </summary>
        /// <param name="V1">Value 1</param>
        /// <param name="V2">Value 2</param>
        /// <returns>True if values are the same</returns> 
        public static bool CompareObjectsValues(object V1, object V2)
        {
            // Plain comparison, without the substring matching of list mode.
            return CompareObjectsValues(V1, V2, false);
        }

        /// <summary>
        /// Compare if values are the same
        /// </summary>
        /// <param name="V1">Value 1</param>
        /// <param name="V2">Value 2</param>
        /// <param name="List">Comparision is for list of selectors</param>
        /// <returns>True if values are the same</returns> 
        public static bool CompareObjectsValues(object V1, object V2, bool List)
        {
            // Values of different runtime types never match, so int 5 and string "5" compare
            // unequal; a null in either argument gives false.
            if (V1 == null || V2 == null)
            {
                return false;
            }
            if (V1.GetType().Equals(V2.GetType()))
            {
                if (V1.GetType().Equals(typeof(int)) && (int)V1 == (int)V2)
                {
                    return true;
                }
                else if (V1.GetType().Equals(typeof(string)))
                {
                    // Exact, case-sensitive string match.
                    if ((string)V1 == (string)V2)
                    {
                        return true;
                    }
                    else
                    {
                        // In list mode either string containing the other counts as a match.
                        // Example: "IPE;HEA" and "HEA" match, in either argument order.
                        if (List)
                        {
                            if (((string)V1).IndexOf((string)V2) >= 0)
                            {
                                return true;
                            }
                            if (((string)V2).IndexOf((string)V1) >= 0)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            // Types other than int and string, such as double, never match even when equal.
            return false;
        }
    }
}
