// Stand-in for the CAD host's user interface API (Autodesk.Revit.UI): the application and document the
// host hands to a command, and the command interface. The host runner builds them.
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
    }

    public class UIApplication
    {
        public UIApplication(ApplicationServices.Application application) { Application = application; }
        public ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get; set; }

        /// <summary>
        /// The commands posted to the host; it runs them after the current command ends.
        /// </summary>
        internal readonly System.Collections.Generic.List<RevitCommandId> Posted = new System.Collections.Generic.List<RevitCommandId>();
        public void PostCommand(RevitCommandId command) => Posted.Add(command);

        public UIDocument OpenAndActivateDocument(string path)
        {
            ActiveUIDocument = new UIDocument(Application.OpenDocumentFile(path), this);
            return ActiveUIDocument;
        }
    }

    public class UIDocument
    {
        public UIDocument(Document document, UIApplication application) { Document = document; Application = application; }
        public Document Document { get; }
        public UIApplication Application { get; }
        public Selection.Selection Selection { get; } = new Selection.Selection();
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Nothing, Element }

    /// <summary>
    /// What the user picks in the host: the host runner sets the picked elements before the command runs.
    /// </summary>
    public class Selection
    {
        internal readonly System.Collections.Generic.List<ElementId> Picked = new System.Collections.Generic.List<ElementId>();
        public System.Collections.Generic.ICollection<ElementId> PickObjects(ObjectType type, string prompt) => Picked.ToList();
    }
}

namespace Autodesk.Revit.UI
{
    public enum PostableCommand { Undo, Redo }

    public class RevitCommandId
    {
        private RevitCommandId(PostableCommand command) { Command = command; }
        internal PostableCommand Command { get; }
        public static RevitCommandId LookupPostableCommandId(PostableCommand command) => new RevitCommandId(command);
    }
}
