/*
 * Two dialog modes: a single Selection at value 0, or MultiSelection.
 */
namespace REX.ContentGenerator.Dialog
{
    public enum EContentDialogMode
    {
        Selection,
        MultiSelection
    };
}
