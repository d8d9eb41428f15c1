// Replacement for the outside catalogue database library (IDbRootLib), written from its callers in
// 004_REXCommon, 014_REXContentGenerator and 017_REXCommon: reads a catalogue file on first use.
// 017_REXCommon's proxies (DbRoot/*) create each class by its CLSID (its Guid), so each has a public
// constructor without arguments.
//
// A catalogue file is XML:
//   <database category="Profiles">
//     <table name="Shape">
//       <field name="NAME" type="string" /> <field name="H" type="double" /> ...
//       <row NAME="IPE 100" H="100" ... />
//     </table>
//   </database>
// Field types are string, double and int; a row's missing value is empty text (string) or 0.
// A file that is no catalogue database reads as one with no category and no tables.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace IDbRootLib
{
    [Guid("311CA20C-0155-43CC-A04F-B33CE4E5A2FD")]
    public class DbDatabaseClass : DbDatabase
    {
        private readonly DbSourceClass source = new DbSourceClass();
        private readonly DbHeaderClass header = new DbHeaderClass();
        private readonly List<DbTable> tables = new List<DbTable>();
        private string readPath;

        public DbHeader Header
        {
            get { Read(); return header; }
        }

        public DbSource Source
        {
            get { return source; }
        }

        public int TablesCount
        {
            get { Read(); return tables.Count; }
        }

        public string TableName(int Index)
        {
            return Table(Index).Name;
        }

        /// <summary>
        /// The table's fields, or null when the database has no such table (names ignore case).
        /// </summary>
        public DbTableDescr TableDescrByName(string Name)
        {
            DbTable table = Find(Name);
            return table == null ? null : new DbTableDescrClass(table);
        }

        public DbTableDescr TableDescrByIndex(int Index)
        {
            return new DbTableDescrClass(Table(Index));
        }

        public DbTableData TableDataByName(string Name)
        {
            DbTable table = Find(Name);
            return table == null ? null : new DbTableDataClass(table);
        }

        public DbTableData TableDataByIndex(int Index)
        {
            return new DbTableDataClass(Table(Index));
        }

        /// <summary>
        /// A table's rows by index (a number) or name (text).
        /// </summary>
        public DbTableData TableData(object Index)
        {
            string name = Index as string;
            return name != null ? TableDataByName(name) : TableDataByIndex(Convert.ToInt32(Index, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Runs "SELECT [TOP n] * FROM table [WHERE condition]" and adds its rows as a table named Name
        /// (replacing a table of that name). Conditions compare columns, numbers and quoted texts with
        /// = &lt;&gt; &lt; &gt; &lt;= &gt;=, joined by AND, OR and parentheses; UCase(x) is x in capitals.
        /// </summary>
        public void Query(string Sql, ref string Name)
        {
            Read();
            DbQuery query = DbQuery.Parse(Sql);
            DbTable from = Find(query.Table);
            if (from == null)
                throw new ArgumentException("No table " + query.Table + " in " + source.FilePath);
            DbTable result = new DbTable { Name = Name };
            result.Fields.AddRange(from.Fields);
            foreach (object[] row in from.Rows)
            {
                if (query.Top >= 0 && result.Rows.Count >= query.Top)
                    break;
                if (query.Matches(from, row))
                    result.Rows.Add(row);
            }
            string name = Name;
            tables.RemoveAll(t => t != from && string.Compare(t.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
            tables.Add(result);
        }

        private DbTable Table(int index)
        {
            Read();
            if (index < 0 || index >= tables.Count)
                throw new ArgumentOutOfRangeException("Index", "No table " + index + " in " + source.FilePath);
            return tables[index];
        }

        private DbTable Find(string name)
        {
            Read();
            return tables.Find(t => string.Compare(t.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// Reads the file the source points at, once per path.
        /// </summary>
        private void Read()
        {
            if (readPath == source.FilePath)
                return;
            readPath = source.FilePath;
            tables.Clear();
            header.Category = "";
            if (string.IsNullOrEmpty(readPath) || !File.Exists(readPath))
                throw new FileNotFoundException("No database file.", readPath);
            XmlDocument document = new XmlDocument();
            try
            {
                document.Load(readPath);
            }
            catch (XmlException)
            {
                return;
            }
            if (document.DocumentElement.Name != "database")
                return;
            header.Category = Attribute(document.DocumentElement, "category");
            foreach (XmlNode node in document.DocumentElement.SelectNodes("table"))
            {
                DbTable table = new DbTable { Name = Attribute(node, "name") };
                foreach (XmlNode field in node.SelectNodes("field"))
                    table.Fields.Add(new DbFieldDescrClass(Attribute(field, "name"), Attribute(field, "type")));
                foreach (XmlNode item in node.SelectNodes("row"))
                {
                    object[] row = new object[table.Fields.Count];
                    for (int i = 0; i < row.Length; i++)
                        row[i] = table.Fields[i].Parse(Attribute(item, table.Fields[i].Name));
                    table.Rows.Add(row);
                }
                tables.Add(table);
            }
        }

        private static string Attribute(XmlNode node, string name)
        {
            XmlAttribute a = node.Attributes[name];
            return a == null ? "" : a.Value;
        }
    }

    internal class DbTable
    {
        public string Name = "";
        public List<DbFieldDescrClass> Fields = new List<DbFieldDescrClass>();
        public List<object[]> Rows = new List<object[]>();

        public int IndexOf(string field)
        {
            return Fields.FindIndex(f => string.Compare(f.Name, field, StringComparison.OrdinalIgnoreCase) == 0);
        }
    }

    [Guid("829AE458-2016-48A0-AB39-297CB7C56D83")]
    public class DbHeaderClass : DbHeader
    {
        public string Category { get; internal set; } = "";
    }

    [Guid("8DCD587F-4899-4505-A6BD-D2B298AF250C")]
    public class DbSourceClass : DbSource
    {
        public string FilePath { get; set; } = "";
        public bool SequentialAccess { get; set; }
    }

    [Guid("CE0E9724-5FD6-4C3C-B498-4B9CFF76A53A")]
    public class DbTableDescrClass : DbTableDescr
    {
        private readonly DbTable table;

        /// <summary>
        /// The fields of an empty table (none).
        /// </summary>
        public DbTableDescrClass()
            : this(new DbTable())
        {
        }

        internal DbTableDescrClass(DbTable table)
        {
            this.table = table;
        }

        public int FieldsCount
        {
            get { return table.Fields.Count; }
        }

        public DbFieldDescr FieldByIndex(int Index)
        {
            return table.Fields[Index];
        }
    }

    [Guid("66FF02A6-9E08-40F2-8594-E417A28CA1E0")]
    public class DbFieldDescrClass : DbFieldDescr
    {
        private readonly string type;

        /// <summary>
        /// A text field with no name.
        /// </summary>
        public DbFieldDescrClass()
            : this("", "string")
        {
        }

        internal DbFieldDescrClass(string name, string type)
        {
            Name = name;
            this.type = type;
        }

        public string Name { get; private set; }

        internal object Parse(string text)
        {
            switch (type)
            {
                case "double":
                    return text == "" ? 0.0 : double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
                case "int":
                    return text == "" ? 0 : int.Parse(text, CultureInfo.InvariantCulture);
                default:
                    return text;
            }
        }
    }

    [Guid("A2EE29D3-1792-46DC-AA90-39A5EAC7C462")]
    public class DbTableDataClass : DbTableData
    {
        private readonly DbTable table;

        /// <summary>
        /// The rows of an empty table (none).
        /// </summary>
        public DbTableDataClass()
            : this(new DbTable())
        {
        }

        internal DbTableDataClass(DbTable table)
        {
            this.table = table;
        }

        public int RowsCount
        {
            get { return table.Rows.Count; }
        }

        public DbTableRow Row(int Index)
        {
            return new DbTableRowClass(table, table.Rows[Index]);
        }
    }

    [Guid("14725ED6-3F69-410B-9DF0-AA690D0E6734")]
    public class DbTableRowClass : DbTableRow
    {
        private readonly DbTable table;
        private readonly object[] values;

        /// <summary>
        /// A row of a table with no fields.
        /// </summary>
        public DbTableRowClass()
            : this(new DbTable(), new object[0])
        {
        }

        internal DbTableRowClass(DbTable table, object[] values)
        {
            this.table = table;
            this.values = values;
        }

        public int FieldsCount
        {
            get { return values.Length; }
        }

        public DbFieldValue FieldByIndex(int Index)
        {
            return new DbFieldValueClass(values[Index]);
        }

        /// <summary>
        /// The value of the named field (ignoring case), or null when the table has no such field.
        /// </summary>
        public DbFieldValue FieldByName(string Name)
        {
            int index = table.IndexOf(Name);
            return index < 0 ? null : new DbFieldValueClass(values[index]);
        }
    }

    [Guid("F28B70D3-B709-4B8D-ABEB-937E44DD6F7B")]
    public class DbFieldValueClass : DbFieldValue
    {
        /// <summary>
        /// No value (null).
        /// </summary>
        public DbFieldValueClass()
            : this(null)
        {
        }

        internal DbFieldValueClass(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }

    [Guid("104F1FC3-85A5-4AB7-BAD3-9EEA911518B1")]
    public class DbPropertiesClass : DbProperties
    {
    }
}
