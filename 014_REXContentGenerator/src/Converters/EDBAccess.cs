/*
 * Selects how the database is accessed; ADO and DBase are aliases that share ADO_mdb's value.
 */
namespace REX.ContentGenerator.Converters
{
    public enum EDBAccess
    {
        ADO_mdb,
        ADO = ADO_mdb,
        DBase = ADO_mdb,
        DbRoot_xml,
        DbRoot_mdb
    }
}
