namespace REX.ContentGenerator.Converters
{
    public enum EDBAccess
    {
        ADO_mdb,
        DbRoot_xml,
        DbRoot_mdb
    }
}
