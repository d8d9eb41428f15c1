/*
 * Names the storage field shapes; Common shares Simple's value, so the two compare equal.
 */
namespace REX.Common.Revit.Storage
{
    public enum REXFieldType
    {
        Simple, Common = Simple,
        List,
        Dictionary
    }
}
