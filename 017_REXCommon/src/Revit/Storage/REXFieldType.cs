namespace REX.Common.Revit.Storage
{
    public enum REXFieldType
    {
        Simple,
        List,
        Dictionary
    }
}
