// Replacement for the outside catalogue database library (IDbRootLib), written from its callers in
// 004_REXCommon, 014_REXContentGenerator and 017_REXCommon: the interfaces they program against. Each
// object has its interface (IDbDatabase), the interface of its class (DbDatabase) and its class
// (DbDatabaseClass).
namespace IDbRootLib
{
    /// <summary>
    /// A catalogue database file: its header, where it is read from (Source), its tables by index (from 0)
    /// or name, and queries that add their result as a table.
    /// </summary>
    public interface IDbDatabase
    {
        DbHeader Header { get; }
        DbSource Source { get; }
        int TablesCount { get; }
        string TableName(int Index);
        DbTableDescr TableDescrByName(string Name);
        DbTableDescr TableDescrByIndex(int Index);
        DbTableData TableDataByName(string Name);
        DbTableData TableDataByIndex(int Index);
        DbTableData TableData(object Index);
        void Query(string Sql, ref string Name);
    }

    public interface IDbHeader
    {
        string Category { get; }
    }

    public interface IDbSource
    {
        string FilePath { get; set; }
        bool SequentialAccess { get; set; }
    }

    /// <summary>
    /// The fields of a table.
    /// </summary>
    public interface IDbTableDescr
    {
        int FieldsCount { get; }
        DbFieldDescr FieldByIndex(int Index);
    }

    public interface IDbFieldDescr
    {
        string Name { get; }
    }

    /// <summary>
    /// The rows of a table.
    /// </summary>
    public interface IDbTableData
    {
        int RowsCount { get; }
        DbTableRow Row(int Index);
    }

    public interface IDbTableRow
    {
        int FieldsCount { get; }
        DbFieldValue FieldByIndex(int Index);
        DbFieldValue FieldByName(string Name);
    }

    /// <summary>
    /// A value of a row: a string, double or int as its field's type says.
    /// </summary>
    public interface IDbFieldValue
    {
        object Value { get; }
    }

    /// <summary>
    /// The properties of a database.
    /// </summary>
    public interface IDbProperties
    {
    }

    public interface DbDatabase : IDbDatabase { }
    public interface DbHeader : IDbHeader { }
    public interface DbSource : IDbSource { }
    public interface DbTableDescr : IDbTableDescr { }
    public interface DbFieldDescr : IDbFieldDescr { }
    public interface DbTableData : IDbTableData { }
    public interface DbTableRow : IDbTableRow { }
    public interface DbFieldValue : IDbFieldValue { }
    public interface DbProperties : IDbProperties { }
}
