/*
 * Holds an ordered list of column descriptors for one table row and turns them into in-memory
 * filters and SQL fragments. Each descriptor carries a column name, a value, primary and
 * auto-increment flags, an optional table name and a DataTypesComparer. The comparer says which
 * comparison outcomes count as a match. Compare2DataRow applies those comparers to a DataRow in
 * memory, while GetSQLQuestion, GetSQLInsert and GetSQLUpdate build WHERE, INSERT and SET text
 * from the same list. Agregation switches both the matching and the WHERE joining between
 * all-must-match and any-may-match.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace REX.Common.ADO
{
    public class DTableDataObjectCollection
    {
        public List<DTableDataObject> DataList;
        /// <summary>
        /// When true, descriptors are combined with OR: one match is enough in Compare2DataRow, and
        /// conditions are joined with OR. When false, which is the default, every checked
        /// descriptor must match and conditions are joined with AND.
        /// </summary>
        public Boolean Agregation;

        public DTableDataObjectCollection()
        {
            DataList = new List<DTableDataObject>();
        }

        public DTableDataObjectCollection(Boolean agregate)
        {
            Agregation = agregate;
            DataList = new List<DTableDataObject>();
        }

        /// <summary>
        /// Builds one descriptor per column in table order, copying the row value and using the
        /// column's Unique flag as the primary marker; Agregation stays false.
        /// </summary>
        public DTableDataObjectCollection(DataRow row)
        {
            DataList = new List<DTableDataObject>();
            for (Int32 i = 0; i < row.Table.Columns.Count; i++)
            {
                DataColumn column = row.Table.Columns[i];
                this.AddItem2Collection(row[i], column.ColumnName, column.Unique, column.AutoIncrement);
            }
        }

        /// <summary>
        /// Works like the row constructor but sets null data, so Compare2DataRow skips every
        /// descriptor until SetData fills in values.
        /// </summary>
        public DTableDataObjectCollection(DataTable table)
        {
            DataList = new List<DTableDataObject>();
            for (Int32 i = 0; i < table.Columns.Count; i++)
            {
                DataColumn column = table.Columns[i];
                this.AddItem2Collection(null, column.ColumnName, column.Unique, column.AutoIncrement);
            }
        }

        /// <summary>
        /// Going by the argument order of the comparer overload below, this creates a descriptor
        /// that accepts only equal comparisons and has an empty table name.
        /// </summary>
        public DTableDataObject AddItem2Collection(Object in_data, String in_column, Boolean in_primary, Boolean in_automat)
        {
            DTableDataObject item = new DTableDataObject(in_data, in_column, in_primary, false, false, true, in_automat, "");
            DataList.Add(item);

            return item;
        }

        /// <summary>
        /// Takes the three accepted outcomes from the comparer and always marks the column as not
        /// auto-increment, so it appears in INSERT and UPDATE text.
        /// </summary>
        public DTableDataObject AddItem2Collection(Object in_data, String in_column, Boolean in_primary, DataTypesComparer in_comparer,String in_TableName)
        {
            DTableDataObject item = new DTableDataObject(in_data, in_column, in_primary, in_comparer.more,in_comparer.less, in_comparer.equal, false, in_TableName);
            DataList.Add(item);

            return item;
        }

        public DTableDataObject AddItem2Collection(Object in_data, String in_column)
        {
            DTableDataObject item = new DTableDataObject(in_data, in_column, false);
            DataList.Add(item);

            return item;
        }

        public DTableDataObject AddItem2Collection(Type in_dataType, String in_col, Boolean in_automat)
        {
            DTableDataObject item = new DTableDataObject(in_dataType, in_col, in_automat);
            DataList.Add(item);

            return item;
        }

        public void AddItem2Collection(DTableDataObject in_object)
        {
            DataList.Add(in_object);
        }

        /// <summary>
        /// Returns the first descriptor whose name equals in_column exactly, case-sensitive, or
        /// null; with duplicate names, the earlier entry hides the later ones.
        /// </summary>
        public DTableDataObject GetObject(String in_column)
        {
            foreach (DTableDataObject obj in DataList)
            {
                if (obj.column == in_column) return obj;
            }
            return null;
        }

        /// <summary>
        /// Returns false and changes nothing when no column has that name.
        /// </summary>
        public Boolean SetData(String in_column, Object in_data)
        {
            DTableDataObject obj = GetObject(in_column);
            if (obj == null) return false;
           
            obj.data = in_data;
            return true;
        }

        /// <summary>
        /// Returns the first descriptor flagged primary, or null when there is none.
        /// </summary>
        public DTableDataObject GetPrimaryKey()
        {
            foreach (DTableDataObject obj in DataList)
            {
                if (obj.primary) return obj;
            }
            return null;
        }

        /// <summary>
        /// Walks the descriptors in order and ignores any with null data or no comparer. Example
        /// with Agregation false and an equal-only comparer holding 5: a row value of 5 gives 0,
        /// which is accepted, so checking continues and the method ends true. A row value of 6
        /// gives -1 and returns false at once. With Agregation true, the first accepted result
        /// returns true, and reaching the end returns false.
        /// </summary>
        public Boolean Compare2DataRow(DataRow in_row)
        {
            foreach (DTableDataObject obj in DataList)
            {
                if (obj.data == null) continue;
                Object row_data = in_row[obj.column];
                if (row_data == null)
                {
                    if (Agregation == false) return false;
                    else continue;
                }
                // A result of -2 from a failed conversion is never in the accepted list, so it
                // counts as a mismatch.
                Int32 fce_rez = DataTypesComparer.CompareObjects(obj.typ, obj.data, row_data);
                if (obj.comparer == null) continue;
                if (!obj.comparer.getCompareList().Contains(fce_rez))
                {
                    if (Agregation == false) return false;
                    else continue;
                }
                else
                {
                    if (Agregation) return true;
                    else continue;
                }
            }
            if (Agregation == true) return false;
            else return true;
        }

        /// <summary>
        /// Returns empty text for an empty list or when any comparer accepts no outcome. Returns "
        /// * " when every comparer accepts all three outcomes, because then no filter is needed.
        /// </summary>
        public String GetSQLQuestion(Boolean fullname, Boolean addWhere, Boolean caseSensitive)
        {
            if (DataList.Count == 0) return "";

            Boolean any = false;

            foreach (DTableDataObject obj in DataList)
            {
                if (obj.comparer.SQLQuestionNeeded()) any = true;
                if (!obj.comparer.SQLQuestionSense()) return "";
            }

            if (!any) return " * ";
          
            String ret;
            ret = "";
            if (addWhere) ret += "Where ";
            
            Boolean firstItem = false;

            // Only descriptors whose comparer rejects some outcome add a condition. For example,
            // equal-only on A and accept-all on B gives "Where " followed by A's condition alone.
            for (Int32 i = 0; i < DataList.Count; i++)
            {
                if (DataList[i].comparer.SQLQuestionNeeded())
                {
                    if (firstItem)
                    {
                        if (Agregation) ret += " OR ";
                        else ret += " AND ";
                    }
                    firstItem = true;
                    ret += DataList[i].GetSQLCondString(fullname,caseSensitive);
                }
            }
            return ret;
        }

        /// <summary>
        /// Defaults to adding "Where" and to case-sensitive conditions.
        /// </summary>
        public String GetSQLQuestion(Boolean fullname)
        {
            return GetSQLQuestion(fullname, true, true);
        }

        public String GetSQLQuestion()
        {
            return GetSQLQuestion(false, true, true);
        }
        
        /// <summary>
        /// Leaves out auto-increment columns; two columns A and B give "(A , B) VALUES (a , b)",
        /// using each descriptor's SQL-formatted value.
        /// </summary>
        public String GetSQLInsert()
        {
            if (DataList.Count == 0) return "";
            String firstPart, secondPart;
            firstPart = "";
            secondPart = "";
            Boolean addComma = false;
            for (Int32 i = 0; i < DataList.Count; i++)
            {
                if (DataList[i].automat) continue;
                if (addComma)
                {
                    firstPart += " , ";
                    secondPart += " , ";
                }
                addComma = true;
                firstPart += DataList[i].column;
                secondPart += DataList[i].GetSQLDataFormat();
            }
            return "(" + firstPart + ") VALUES (" + secondPart + ")";
        }


        /// <summary>
        /// Produces "Set A = a , B = b", again skipping auto-increment columns.
        /// </summary>
        public String GetSQLUpdate()
        {
            if (DataList.Count == 0) return "";
            String fullpart;
            fullpart = "";
            Boolean addComma = false;
            for (Int32 i = 0; i < DataList.Count; i++)
            {
                if (DataList[i].automat) continue;
                if (addComma) fullpart += " , ";
                addComma = true;
                fullpart += DataList[i].column + " = " + DataList[i].GetSQLDataFormat();
            }
            return "Set " + fullpart;
        }

        public void Clear()
        {
            DataList.Clear();
        }

        /// <summary>
        /// Adds the separator after every name, including the last: A and B with "," give "A,B,".
        /// </summary>
        public String GetColumnsNames(String in_separator)
        {
            String ret = "";
            foreach (DTableDataObject obj in DataList)
            {
                ret += obj.column + in_separator;
            }
            return ret;
        }

        /// <summary>
        /// Skips blank table names and keeps duplicates, one entry per descriptor.
        /// </summary>
        public List<String> GetTableNames()
        {
            List<String> ttnames = new List<string>();
            foreach (DTableDataObject obj in DataList)
            {
                if (obj.TableName.Trim() != "") ttnames.Add(obj.TableName);
            }
            return ttnames;
        }

        /// <summary>
        /// Joins the same non-blank names as GetTableNames, with the separator placed only between
        /// them.
        /// </summary>
        public String GetStringTableName(String in_separator)
        {
            String ret;
            Boolean addsep = false;
            ret = "";
            foreach (DTableDataObject obj in DataList)
            {
                if (obj.TableName.Trim() != "")
                {
                    if (addsep) ret += in_separator;
                    ret += obj.TableName;
                    addsep = true;
                }
            }
            return ret;
        }
    }
}
