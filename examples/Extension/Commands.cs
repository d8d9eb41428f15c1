using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.REX.Framework;
using REX.Common;

namespace REX.Example
{
    /// <summary>
    /// The host command that starts the extension with its form, as an add-in does.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class Command : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return new REXDirectRevitExecute(new Application()).Execute(commandData, ref message, elements);
        }
    }

    /// <summary>
    /// The host command that runs the extension without its form: the run context is the host's.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class RunCommand : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return new REXDirectRevitExecute(new Application()).Execute(commandData, ref message, elements,
                REXMode.API, REXControlMode.API, REXInterfaceType.REX_REVIT.ToString(), null);
        }
    }

    /// <summary>
    /// The host command that removes the extension's data from the picked element (the clear run context).
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class ClearCommand : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return new REXDirectRevitExecute(new Application()).Execute(commandData, ref message, elements,
                REXMode.API, REXControlMode.API, "OperationClear", null);
        }
    }
}
