using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace DALVITIX
{
    /// <summary>
    /// The export command: hands the call to the shared ExCmdRvt2DALVITIX, as ExCmdNgenImport does for the import.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class ExCmdNgenExport : IExternalCommand
    {
        public Result Execute(ExternalCommandData RvtExtCmdData, ref string message, ElementSet elements)
        {
            return ExCmdRvt2DALVITIX.Instance.Execute(RvtExtCmdData, ref message, elements);
        }
    }
}
