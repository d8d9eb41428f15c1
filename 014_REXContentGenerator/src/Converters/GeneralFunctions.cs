/*
 * Stateless static helpers used by the converters. They map between the program's enums and Revit
 * structural material, asset and category types, and turn unit-tagged strings into int, double or
 * string values. Doubles are parsed and formatted with fixed en-US rules or with the current
 * culture. Other helpers collect and trim file paths and do small geometry math.
 * Convert2ProperValue chains through GetDataType and Convert2Double, and FormatValue relies on
 * GetDouble(double); the remaining methods stand alone.
 */
using System;
using System.Collections.Generic;

//Common
using REX.Common.Geometry;
using REX.ContentGenerator.Families;

//Revit
using DB = Autodesk.Revit.DB;
using Structure = Autodesk.Revit.DB.Structure;

using EElementType = REX.ContentGenerator.Families.EElementType;

namespace REX.ContentGenerator.Converters
{
    class GeneralFunctions
    {
        /// <summary>
        /// Method used to change hierchical structure of Content
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static Autodesk.REX.Framework.REXCatalogues.KnownNames GetCategory(ECategoryType type)
        {
            // The default label shares the SECTION_DB branch, so every value other than MATERIAL
            // maps to Sections.
            switch (type)
            {
                default:
                case ECategoryType.SECTION_DB:
                    return Autodesk.REX.Framework.REXCatalogues.KnownNames.Sections;
                case ECategoryType.MATERIAL:
                    return Autodesk.REX.Framework.REXCatalogues.KnownNames.Materials;
            }
        }

        /// <summary>
        /// Get DB access from path
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static EDBAccess GetDBAccess(string path)
        {
            // The extension is the text after the last dot, and only an exact lowercase "mdb"
            // selects the mdb root. A path with no dot gives -1, fails the index test and falls to
            // xml; e.g. C:\db\steel.mdb gives DbRoot_mdb and steel gives DbRoot_xml.
            int index = path.LastIndexOf(".");
            string extension = path.Substring(index + 1);
            if (index > 0)
                if (extension == "mdb")
                    return EDBAccess.DbRoot_mdb;
                else
                    return EDBAccess.DbRoot_xml;
            else
                return EDBAccess.DbRoot_xml;
        }

        public static void GetDBNameAndDir(string path, out string dir, out string dbName)
        {
            // Every occurrence of .xml or .mdb is removed, not only a trailing one, before
            // splitting at the last directory separator; e.g. C:\db\steel.xml gives dir C:\db and
            // dbName steel.
            string t_path = path.Replace(".xml", "");
            t_path = t_path.Replace(".mdb", "");

            int hor = t_path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            dir = t_path.Substring(0, hor);

            dbName = t_path.Substring(hor + 1);
        }

        /// <summary>
        /// Get type from EnumDataType, two different types can have the same name (section characteristic: eString and eDbl)
        /// </summary>
        /// <param name="unitName"></param>
        /// <returns></returns>
        public static REX.Common.ADO.EnumDataTypes GetDataType(string unitName)
        {
            // Any unit name not listed, such as UC_Text, UC_Time or UC_MomentOfInertia, falls to
            // eString; UC_Number is the only integer case.
            switch (unitName)
            {
                default:
                    return REX.Common.ADO.EnumDataTypes.eString;
                case UnitsNames.Dimensions_Length:
                case UnitsNames.Dimensions_SectionDim:
                case UnitsNames.Dimensions_StructureDim:
                case UnitsNames.Dimensions_SectionChar:
                case UnitsNames.Dimensions_SectionDiam:
                case UnitsNames.Dimensions_Displacement:
                case UnitsNames.Dimensions_SecDimDistLen:
                case UnitsNames.Dimensions_DispDistLen:
                case UnitsNames.Dimensions_AngleLen:
                case UnitsNames.Dimensions_ConnectionDim:
                case UnitsNames.Dimensions_CoverChar:
                case UnitsNames.Dimensions_Spacing:
                case UnitsNames.Dimensions_Angle:
                case UnitsNames.Geometry_Surface:
                case UnitsNames.Geometry_Volume:
                case UnitsNames.Forces_Force:
                case UnitsNames.Forces_ForceDistLen:
                case UnitsNames.Forces_ForceDistSurf:
                case UnitsNames.Forces_Moment:
                case UnitsNames.Other_Percent:
                case UnitsNames.Other_Coefficient:
                case UnitsNames.Forces_Stress:
                case UnitsNames.Temperature_Temp:
                case UnitsNames.Forces_ForceDistVol:
                case UnitsNames.MassWeight_Mass:
                    return REX.Common.ADO.EnumDataTypes.eDbl;
                case UnitsNames.Other_Number:
                    return REX.Common.ADO.EnumDataTypes.eInt;
            }
        }

        public static double Convert2Double(string val, string separator)
        {
            if (val == "")
                return 0.0;
            else
                try
                {
                    // The caller's separator is swapped for the current culture's before parsing
                    // with that culture; e.g. "2.5" with separator "." on a culture using ","
                    // becomes "2,5" and parses to 2.5.
                    string decSeparatorRegional = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                    return Convert.ToDouble(val.Replace(separator, decSeparatorRegional));
                }
                catch { return 0.0; }
        }

        public static double GetDouble(string val)
        {
            // Parses with en-US number format, so "." is the decimal separator whatever the
            // machine culture; unlike Convert2Double, bad input throws.
            return Convert.ToDouble(val, new System.Globalization.CultureInfo("en-US", false).NumberFormat);
        }

        public static string GetDouble(double val)
        {
            // Formats with en-US rules, so written values always use "." and read back through
            // GetDouble(string).
            return Convert.ToString(val, new System.Globalization.CultureInfo("en-US", false).NumberFormat);
        }

        public static string FormatValue(object val)
        {
            // Doubles go through the en-US formatter; every other type uses its own ToString.
            if (val is double)
                return GeneralFunctions.GetDouble((double)val);
            return val.ToString();
        }

        /// <summary>
        /// Convert value to proper value from string
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static object Convert2ProperValue(string unit, string data)
        {
            // The unit name picks the target type: UC_Number "12" gives int 12, UC_Length "3.5"
            // gives double 3.5, and UC_Text "3.5" stays a string.
            switch (GetDataType(unit))
            {
                case REX.Common.ADO.EnumDataTypes.eInt:
                    {
                        // Convert.ToInt32 rejects text such as "3.5", which falls back to 0.
                        try { return Convert.ToInt32(data); }
                        catch { return 0; }
                    }
                case REX.Common.ADO.EnumDataTypes.eDbl:
                    {
                        return GeneralFunctions.Convert2Double(data, ".");
                    }
                default: //eString
                    {
                        return data;
                    }
            }
        }

        public static string getTempDir(bool create)
        {
            // The temp environment variable is used as it is when it names an existing directory.
            // Otherwise the fallback is the Temp folder beside LocalApplicationData, created only
            // when create is true.
            string tempPath = System.Environment.GetEnvironmentVariable("temp");
            if (!System.IO.Directory.Exists(tempPath))
            {
                tempPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData).ToString() + @"\..\Temp";
                tempPath = System.IO.Path.GetFullPath(tempPath);
                if (!System.IO.Directory.Exists(tempPath) & create)
                    System.IO.Directory.CreateDirectory(tempPath);
            }
            return tempPath;
        }

        public static string getTempDir()
        {
            return getTempDir(true);
        }

        #region Directory

        public static void ExamineDir(string strDir, ref List<string> paths, string pattern, bool recursive)
        {
            // Any exception, such as a directory that cannot be read, silently ends the scan of
            // that directory; entries already added stay in paths.
            try
            {
                // Files matching pattern in strDir are added before any subdirectory is visited,
                // so paths is filled depth-first.
                string[] names = System.IO.Directory.GetFiles(strDir, pattern);
                foreach (string name in names)
                    paths.Add(name);
                if (recursive)
                {
                    string[] directories = System.IO.Directory.GetDirectories(strDir);
                    foreach (string directory in directories)
                        ExamineDir(directory, ref paths, pattern, recursive);
                }
            }
            catch { }
        }

        public static void ClearStrings(List<string> list_str, string str2remove, bool matchCase)
        {
            // Edits the list in place.
            for (int i = 0; i < list_str.Count; i++)
                list_str[i] = ClearString(list_str[i], str2remove, matchCase);
        }

        public static string ClearString(string str, string str2remove, bool matchCase)
        {
            // With matchCase false both strings are lowered only for the search; the cut is made
            // on the original str, which keeps its casing.
            string arg1 = matchCase ? str : str.ToLower();
            string arg2 = matchCase ? str2remove : str2remove.ToLower();
            int idx = arg1.IndexOf(arg2);
            // Keeps only the text before the first occurrence; e.g. "Beam.XML" with ".xml" and
            // matchCase false gives "Beam".
            if (idx >= 0)
                return ClearString(str.Substring(0, idx), str2remove, matchCase);
            return str;
        }

        public static void ClearStringsFromDir(List<string> list_str)
        {
            for (int i = 0; i < list_str.Count; i++)
            {
                int index = -1;
                // Drops everything up to and including the last directory separator, leaving the
                // file name; entries without a separator are left unchanged.
                if ((index = list_str[i].LastIndexOf(System.IO.Path.DirectorySeparatorChar)) > -1)
                    list_str[i] = list_str[i].Remove(0, index + 1);
            }
        }

        public static bool FindStringOnList(List<string> list, string name)
        {
            foreach (string str in list)
                if (str.Trim() == name.Trim())
                    return true;
            return false;
        }

        #endregion

        #region Math

        public static double Pitagoras(double c, double a)
        {
            // Returns the other leg of a right triangle with hypotenuse c and leg a; e.g. c 5 and
            // a 3 give 4. If a exceeds c in magnitude, Math.Sqrt yields NaN.
            return Math.Sqrt(c * c - a * a);
        }

        /// <summary>
        /// Gives the angle at ptMiddle between the directions to ptStart and ptEnd, in radians from
        /// 0 to pi; e.g. (1,0,0), (0,0,0) and (0,1,0) give a dot product of 0 and an angle of pi/2.
        /// </summary>
        public static double GetAngle(REXxyz ptStart, REXxyz ptMiddle, REXxyz ptEnd)
        {
            REXxyz first = ptStart - ptMiddle;
            REXxyz second = ptEnd - ptMiddle;
            double dot = first.DotProduct(second);
            double len = first.GetLength() * second.GetLength();
            // A leg of zero length has no direction, so 0 is returned instead of dividing by zero.
            if (len == 0.0)
                return 0.0;
            // The cosine is clamped to [-1, 1], so rounding just outside that range does not make
            // Math.Acos return NaN.
            double angle = Math.Acos(Math.Max(-1.0, Math.Min(1.0, dot / len)));
            return angle;  //[rad]
        }

        #endregion Math

        /// <summary>
        /// Booleans are stored as integers: any nonzero value reads as true, and SetBool writes 1
        /// or 0.
        /// </summary>
        public static bool GetBool(int val)
        {
            return val != 0;
        }

        public static int SetBool(bool val)
        {
            return val ? 1 : 0;
        }

        public static EElementType GetCategory(int val)
        {
            return (EElementType)(val);
        }

        public static int GetCategory(EElementType val)
        {
            return (int)val;
        }

        // Return a positive value if the family is valid to template
        public static ECategoryType GetDescType(int val)
        {
            // Math.Abs drops the sign that GetDescType(ECategoryType, bool) uses for template
            // validity, giving back the category alone.
            return (ECategoryType)Math.Abs(val);
        }

        // Return a positive value if the family is valid to template
        public static int GetDescType(ECategoryType val, bool templateValid)
        {
            // A family not valid for templates is stored negated; e.g. a category whose value is 2
            // becomes -2.
            return (int)val * (templateValid ? 1 : -1);
        }

        public static ESectionType GetSectionType(int val)
        {
            return (ESectionType)(val);
        }

        public static int GetSectionType(ESectionType val)
        {
            return (int)val;
        }

        public static string ClearEndOfString(string txt, char txt2clear)
        {
            // Removes only the trailing run of txt2clear; e.g. "12.500" with '0' gives "12.5", and
            // a string made only of that character gives "".
            if (txt == "")
                return "";
            if (!txt.Contains(txt2clear.ToString()))
                return txt;

            string newTxt = "";
            bool newCharacterAppear = false;
            for (int i = txt.Length - 1; i >= 0; i--)
            {
                // Walking from the end, characters are skipped until the first different one
                // appears. After that every character is kept, including txt2clear inside the
                // text.
                if (txt[i] != txt2clear || newCharacterAppear)
                {
                    newTxt = txt[i] + newTxt;
                    newCharacterAppear = true;
                }
            }
            return newTxt;
        }

        #region Material conversion

        public static EMaterial GetMaterial(Structure.StructuralMaterialType matRvt)
        {
            switch (matRvt)
            {
                // Precast concrete also maps to CONCRETE, so converting back gives Concrete rather
                // than PrecastConcrete.
                case Structure.StructuralMaterialType.Concrete:
                case Structure.StructuralMaterialType.PrecastConcrete:
                    return EMaterial.CONCRETE;
                case Structure.StructuralMaterialType.Steel:
                    return EMaterial.STEEL;
                case Structure.StructuralMaterialType.Wood:
                    return EMaterial.WOOD;
                case Structure.StructuralMaterialType.Other:
                    return EMaterial.GENERIC;
                default: // DB.Structure.StructuralMaterialType.Undefined
                    return EMaterial.UNKNOWN;
            }
        }

        public static Structure.StructuralMaterialType GetMaterial(EMaterial matRvt)
        {
            switch (matRvt)
            {
                case EMaterial.CONCRETE:
                    return Structure.StructuralMaterialType.Concrete;
                case EMaterial.STEEL:
                    return Structure.StructuralMaterialType.Steel;
                case EMaterial.WOOD:
                    return Structure.StructuralMaterialType.Wood;
                case EMaterial.GENERIC:
                    return Structure.StructuralMaterialType.Other;
                default:
                    return Structure.StructuralMaterialType.Undefined;
            }
        }

        public static EMaterial GetMaterial(DB.StructuralAssetClass matRvt)
        {
            switch (matRvt)
            {
                case DB.StructuralAssetClass.Concrete:
                    return EMaterial.CONCRETE;
                // Metal assets map to STEEL, and GetMaterialAsset maps STEEL back to Metal.
                case DB.StructuralAssetClass.Metal:
                    return EMaterial.STEEL;
                case DB.StructuralAssetClass.Wood:
                    return EMaterial.WOOD;
                case DB.StructuralAssetClass.Generic:
                    return EMaterial.GENERIC;
                default: // DB.StructuralAssetClass.Undefined
                    return EMaterial.UNKNOWN;
            }
        }

        public static DB.StructuralAssetClass GetMaterialAsset(EMaterial matRvt)
        {
            switch (matRvt)
            {
                case EMaterial.CONCRETE:
                    return DB.StructuralAssetClass.Concrete;
                case EMaterial.STEEL:
                    return DB.StructuralAssetClass.Metal;
                case EMaterial.WOOD:
                    return DB.StructuralAssetClass.Wood;
                case EMaterial.GENERIC:
                    return DB.StructuralAssetClass.Generic;
                default:
                    return DB.StructuralAssetClass.Undefined;
            }
        }

        #endregion

        public static EElementType GetCategory(DB.Category cat)
        {
            if (cat == null)
                return EElementType.UNKNOWN;

            // The category id's integer value is read as a built-in category. Only structural
            // columns and structural framing are recognised; everything else gives UNKNOWN.
            DB.BuiltInCategory catEnum = (DB.BuiltInCategory)cat.Id.IntegerValue;
            if (catEnum == DB.BuiltInCategory.OST_StructuralColumns)
                return EElementType.COLUMN;
            else if (catEnum == DB.BuiltInCategory.OST_StructuralFraming)
                return EElementType.BEAM;
            return EElementType.UNKNOWN;
        }

        public static void ChangeFileReadOnlyAttribute(string path, bool readable)
        {
            try
            {
                System.IO.FileInfo info = new System.IO.FileInfo(path);
                // The flag changes only when it disagrees: readable true clears read-only, and
                // false sets it. Any exception, such as one for a missing file, is swallowed.
                if (info.IsReadOnly == readable)
                    info.IsReadOnly = !readable;
            }
            catch { }
        }
    }
}
