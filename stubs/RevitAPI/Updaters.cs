// Stand-in for the CAD host's API (Autodesk.Revit.DB): updaters. An add-in registers an updater and its triggers
// (elements of a filter or given ids, in one document or in all, and a kind of change); when a transaction is
// committed, each updater whose triggers match the transaction's changes runs, in the order of their priority,
// with the matching elements.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class AddInId
    {
        private readonly Guid guid;
        public AddInId(Guid guid) { this.guid = guid; }
        public Guid GetGUID() => guid;
    }

    public class UpdaterId : IEquatable<UpdaterId>
    {
        public UpdaterId(AddInId addInId, Guid guid) { AddInId = addInId; Guid = guid; }
        internal AddInId AddInId { get; }
        internal Guid Guid { get; }

        public bool Equals(UpdaterId other) => !(other is null) && other.Guid == Guid && other.AddInId.GetGUID() == AddInId.GetGUID();
        public override bool Equals(object obj) => Equals(obj as UpdaterId);
        public override int GetHashCode() => Guid.GetHashCode();
    }

    // The order updaters run in: the earlier members first.
    public enum ChangePriority
    {
        GridsLevelsReferencePlanes,
        FloorsRoofsStructuralWalls,
        Structure,
        Rebar,
    }

    public interface IUpdater
    {
        void Execute(UpdaterData data);
        string GetAdditionalInformation();
        ChangePriority GetChangePriority();
        UpdaterId GetUpdaterId();
        string GetUpdaterName();
    }

    /// <summary>
    /// A kind of change a trigger waits for: an element added, deleted, or changed in any way.
    /// </summary>
    public class ChangeType
    {
        internal enum Kind { Addition, Deletion, Any }
        internal ChangeType(Kind kind) { Of = kind; }
        internal Kind Of { get; }
    }

    public partial class Element
    {
        public static ChangeType GetChangeTypeAny() => new ChangeType(ChangeType.Kind.Any);
        public static ChangeType GetChangeTypeElementAddition() => new ChangeType(ChangeType.Kind.Addition);
        public static ChangeType GetChangeTypeElementDeletion() => new ChangeType(ChangeType.Kind.Deletion);
    }

    /// <summary>
    /// The elements a transaction added, changed and deleted (the deleted ones as they were).
    /// </summary>
    internal class ElementChanges
    {
        public readonly List<Element> Added = new List<Element>();
        public readonly List<Element> Modified = new List<Element>();
        public readonly List<Element> Deleted = new List<Element>();
        public int Count => Added.Count + Modified.Count + Deleted.Count;
    }

    /// <summary>
    /// What an updater is given when it runs: its document and the elements of the changes that triggered it.
    /// </summary>
    public class UpdaterData
    {
        private readonly Document document;
        private readonly ElementChanges changes;
        internal UpdaterData(Document document, ElementChanges changes) { this.document = document; this.changes = changes; }

        public Document GetDocument() => document;
        public ICollection<ElementId> GetAddedElementIds() => changes.Added.Select(e => e.Id).ToList();
        public ICollection<ElementId> GetModifiedElementIds() => changes.Modified.Select(e => e.Id).ToList();
        public ICollection<ElementId> GetDeletedElementIds() => changes.Deleted.Select(e => e.Id).ToList();
    }

    /// <summary>
    /// The updaters of the session and their triggers.
    /// </summary>
    public static class UpdaterRegistry
    {
        // A trigger: the document it watches (null: all), the elements (a filter or ids) and the kind of change.
        private class Trigger
        {
            public Document Document;
            public ElementFilter Filter;
            public ICollection<ElementId> Ids;
            public ChangeType Change;
            public bool Matches(Document document, Element element) => (Document == null || Document == document)
                && (Filter == null || Filter.Passes(element)) && (Ids == null || Ids.Contains(element.Id));
        }

        private static readonly Dictionary<UpdaterId, IUpdater> updaters = new Dictionary<UpdaterId, IUpdater>();
        private static readonly Dictionary<UpdaterId, List<Trigger>> triggers = new Dictionary<UpdaterId, List<Trigger>>();

        public static void RegisterUpdater(IUpdater updater)
        {
            UpdaterId id = updater.GetUpdaterId();
            if (updaters.ContainsKey(id))
                throw new InvalidOperationException("The updater is already registered: " + updater.GetUpdaterName());
            updaters[id] = updater;
            triggers[id] = new List<Trigger>();
        }

        public static void AddTrigger(UpdaterId id, ElementFilter filter, ChangeType change) => Add(id, new Trigger { Filter = filter, Change = change });
        public static void AddTrigger(UpdaterId id, Document document, ElementFilter filter, ChangeType change) => Add(id, new Trigger { Document = document, Filter = filter, Change = change });
        public static void AddTrigger(UpdaterId id, Document document, ICollection<ElementId> elementIds, ChangeType change) => Add(id, new Trigger { Document = document, Ids = elementIds.ToList(), Change = change });

        private static void Add(UpdaterId id, Trigger trigger)
        {
            if (!triggers.ContainsKey(id))
                throw new ArgumentException("The updater is not registered.");
            triggers[id].Add(trigger);
        }

        /// <summary>
        /// Runs, in the order of their priority, the updaters whose triggers match some of the changes, each with those.
        /// </summary>
        internal static void Run(Document document, ElementChanges changes)
        {
            foreach (IUpdater updater in updaters.Values.OrderBy(u => u.GetChangePriority()).ToList())
            {
                List<Trigger> own = triggers[updater.GetUpdaterId()];
                var matched = new ElementChanges();
                matched.Added.AddRange(changes.Added.Where(e => own.Any(t => t.Change.Of == ChangeType.Kind.Addition && t.Matches(document, e))));
                matched.Modified.AddRange(changes.Modified.Where(e => own.Any(t => t.Change.Of == ChangeType.Kind.Any && t.Matches(document, e))));
                matched.Deleted.AddRange(changes.Deleted.Where(e => own.Any(t => t.Change.Of == ChangeType.Kind.Deletion && t.Matches(document, e))));
                if (matched.Count > 0)
                    updater.Execute(new UpdaterData(document, matched));
            }
        }
    }
}
