// Stand-in for the CAD host's user interface API (Autodesk.Revit.UI): the application and document the
// host hands to a command, and the command interface. The host runner builds them. As in the host, every
// UIApplication of an application sees the same active document, add-in and posted commands, and every UIDocument
// of a document the same selection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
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
        private IDictionary<string, string> journalData;

        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; set; }

        /// <summary>
        /// Data a command keeps in the journal of the session (and finds there when the journal is replayed).
        /// </summary>
        public IDictionary<string, string> JournalData
        {
            get => journalData ?? (journalData = new Dictionary<string, string>());
            set => journalData = value;
        }
    }

    public class UIApplication
    {
        // What the host's user interface keeps for an application, whichever UIApplication looks at it.
        private class Session
        {
            public UIDocument ActiveUIDocument;
            public readonly AddInId AddInId = new AddInId(Guid.NewGuid());
            public readonly List<RevitCommandId> Posted = new List<RevitCommandId>();
        }

        private static readonly ConditionalWeakTable<ApplicationServices.Application, Session> sessions = new ConditionalWeakTable<ApplicationServices.Application, Session>();
        private readonly Session session;

        public UIApplication(ApplicationServices.Application application)
        {
            Application = application;
            session = sessions.GetValue(application, a => new Session());
        }

        public ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get => session.ActiveUIDocument; set => session.ActiveUIDocument = value; }

        /// <summary>
        /// The add-in whose command runs; the session gives it an id when it starts.
        /// </summary>
        public AddInId ActiveAddInId => session.AddInId;

        /// <summary>
        /// The commands posted to the host; it runs them after the current command ends.
        /// </summary>
        internal List<RevitCommandId> Posted => session.Posted;
        public void PostCommand(RevitCommandId command) => Posted.Add(command);

        /// <summary>
        /// Raised on the host's thread each time its user interface has handled its messages and waits.
        /// </summary>
        public event EventHandler<Events.IdlingEventArgs> Idling
        {
            add { idling[value] = (s, e) => value(this, new Events.IdlingEventArgs()); System.Windows.Forms.Application.Idle += idling[value]; }
            remove { if (idling.TryGetValue(value, out EventHandler handler)) System.Windows.Forms.Application.Idle -= handler; idling.Remove(value); }
        }
        private readonly Dictionary<EventHandler<Events.IdlingEventArgs>, EventHandler> idling = new Dictionary<EventHandler<Events.IdlingEventArgs>, EventHandler>();

        public UIDocument OpenAndActivateDocument(string path)
        {
            ActiveUIDocument = new UIDocument(Application.OpenDocumentFile(path), this);
            return ActiveUIDocument;
        }
    }

    public class UIDocument
    {
        public UIDocument(Document document) : this(document, new UIApplication(document.Application)) { }

        public UIDocument(Document document, UIApplication application)
        {
            Document = document;
            Application = application;
            Selection = new Selection.Selection(document);
        }

        public Document Document { get; }
        public UIApplication Application { get; }
        public Selection.Selection Selection { get; }
    }
}

namespace Autodesk.Revit.UI.Events
{
    public class IdlingEventArgs : EventArgs { }
}

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Nothing, Element }

    /// <summary>
    /// What the user picks in the host, one selection per document: the host runner sets the picked elements before
    /// the command runs. Deleted elements drop out of it.
    /// </summary>
    public class Selection
    {
        private static readonly ConditionalWeakTable<Document, List<ElementId>> selections = new ConditionalWeakTable<Document, List<ElementId>>();
        private readonly Document document;

        internal Selection(Document document)
        {
            this.document = document;
            Picked = document != null ? selections.GetValue(document, d => new List<ElementId>()) : new List<ElementId>();
        }

        internal readonly List<ElementId> Picked;
        public ICollection<ElementId> PickObjects(ObjectType type, string prompt) => Picked.ToList();
        public ICollection<ElementId> GetElementIds() => Picked.Where(id => document?.GetElement(id) != null).Distinct().ToList();

        public void SetElementIds(ICollection<ElementId> elementIds)
        {
            Picked.Clear();
            Picked.AddRange(elementIds.Distinct());
        }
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
