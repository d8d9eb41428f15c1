/*
 * Describes which outcomes of a three-way value comparison count as a match, and compares two
 * values after converting both to int, double or string. DTableDataObjectCollection reads these
 * flags both to filter DataRows in memory and to decide whether a descriptor needs a WHERE
 * condition.
 */
using System;
using System.Collections.Generic;

namespace REX.Common.ADO
{
    public enum EnumDataTypes
    {
        eInt,
        eDbl,
        eString,
        eUnknown
    }

    public class DataTypesComparer
    {
        /// <summary>
        /// accepts comparison result -1;
        /// </summary>
        public Boolean more;

        /// <summary>
        /// accepts comparison result 1;
        /// </summary>
        public Boolean less;

        /// <summary>
        /// values that match;
        /// </summary>
        public Boolean equal;

        public DataTypesComparer(Boolean in_more, Boolean in_less, Boolean in_equal)
        {
            more = in_more;
            less = in_less;
            equal = in_equal;
        }

        /// <summary>
        /// returns list of accepted comparison results;
        /// </summary>
        public List<Int32> getCompareList()
        {
            // A result of -1 means the first operand is smaller. Compare2DataRow passes the stored
            // value first, so "more" accepts row values larger than the stored one.
            List<Int32> compareSet = new List<Int32>();
            if (more == true) compareSet.Add(-1);
            if (less == true) compareSet.Add(1);
            if (equal == true) compareSet.Add(0);
            return compareSet;
        }
        
        /// <summary>
        /// Converts both arguments to the chosen type and returns CompareTo's result. A failed
        /// conversion, a null string operand or eUnknown gives -2, which no accepted list contains.
        /// Example: eDbl with 2.5 and 3 returns -1.
        /// </summary>
        public static Int32 CompareObjects(EnumDataTypes in_type,Object in_obj1, Object in_obj2)
        {
            switch (in_type)
            {
                case EnumDataTypes.eDbl:
                    try
                    {
                        Double val1,val2;
                        val1 = Convert.ToDouble(in_obj1);
                        val2 = Convert.ToDouble(in_obj2);
                        return val1.CompareTo(val2);
                    }
                    catch{}
                    break;
                case EnumDataTypes.eInt:
                    try
                    {
                        Int32 val1, val2;
                        val1 = Convert.ToInt32(in_obj1);
                        val2 = Convert.ToInt32(in_obj2);
                        return val1.CompareTo(val2);
                    }
                    catch { }
                    break;                
                case EnumDataTypes.eString:
                    try
                    {
                        String val1, val2;
                        val1 = in_obj1.ToString();
                        val2 = in_obj2.ToString();
                        return val1.CompareTo(val2);
                    }
                    catch { }
                    break;
            }
            return -2;            
        }

        /// <summary>
        /// True when at least one outcome is rejected, which means the comparer actually narrows
        /// the results.
        /// </summary>
        public Boolean SQLQuestionNeeded()
        {
            if (!more || !less || !equal) return true;
            return false;
        }

        /// <summary>
        /// False only when all three outcomes are rejected, so no value could ever match.
        /// </summary>
        public Boolean SQLQuestionSense()
        {
            if (!more && !less && !equal) return false;
            return true;
        }

        public static DataTypesComparer NewEqual()
        {
            return new DataTypesComparer(false, false, true);
        }

        public static DataTypesComparer NewMore()
        {
            return new DataTypesComparer(true, false, false);
        }

        public static DataTypesComparer NewLess()
        {
            return new DataTypesComparer(false, true, false);
        }
    }
}
