// Stand-in for the CAD host's API (Autodesk.Revit.DB.Events): the application's events and their arguments.
// The stand-in raises those of what it does itself: a document opened, created, saved, saved under a new name or
// closed, and a committed transaction that added, changed or deleted elements (DocumentChanged). It never prints,
// exports, imports or synchronizes; those events exist so that subscribing to them works.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Events
{
    public class RevitAPIEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The arguments of an event about a document.
    /// </summary>
    public class DocumentEventArgs : RevitAPIEventArgs
    {
        public Document Document { get; internal set; }
    }

    public class DocumentOpeningEventArgs : RevitAPIEventArgs
    {
        public string PathName { get; internal set; }
    }

    public class DocumentOpenedEventArgs : DocumentEventArgs { }
    public class DocumentCreatingEventArgs : RevitAPIEventArgs { }
    public class DocumentCreatedEventArgs : DocumentEventArgs { }
    public class DocumentSavingEventArgs : DocumentEventArgs { }
    public class DocumentSavedEventArgs : DocumentEventArgs { }

    public class DocumentSavingAsEventArgs : DocumentEventArgs
    {
        public string PathName { get; internal set; }
    }

    public class DocumentSavedAsEventArgs : DocumentEventArgs { }
    public class DocumentClosingEventArgs : DocumentEventArgs { }
    public class DocumentClosedEventArgs : RevitAPIEventArgs { }
    public class DocumentPrintingEventArgs : DocumentEventArgs { }
    public class DocumentPrintedEventArgs : DocumentEventArgs { }
    public class ViewPrintingEventArgs : DocumentEventArgs { }
    public class ViewPrintedEventArgs : DocumentEventArgs { }
    public class FileExportingEventArgs : DocumentEventArgs { }
    public class FileExportedEventArgs : DocumentEventArgs { }
    public class FileImportingEventArgs : DocumentEventArgs { }
    public class FileImportedEventArgs : DocumentEventArgs { }
    public class DocumentSynchronizingWithCentralEventArgs : DocumentEventArgs { }
    public class DocumentSynchronizedWithCentralEventArgs : DocumentEventArgs { }

    /// <summary>
    /// The elements a committed transaction added, changed and deleted.
    /// </summary>
    public class DocumentChangedEventArgs : RevitAPIEventArgs
    {
        private readonly Document document;
        private readonly ElementChanges changes;
        internal DocumentChangedEventArgs(Document document, ElementChanges changes) { this.document = document; this.changes = changes; }

        public Document GetDocument() => document;
        public ICollection<ElementId> GetAddedElementIds() => changes.Added.Select(e => e.Id).ToList();
        public ICollection<ElementId> GetModifiedElementIds() => changes.Modified.Select(e => e.Id).ToList();
        public ICollection<ElementId> GetDeletedElementIds() => changes.Deleted.Select(e => e.Id).ToList();
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    using Autodesk.Revit.DB.Events;

    /// <summary>
    /// The application's events: the handlers are kept by the type of their arguments, one type per event.
    /// </summary>
    public partial class Application
    {
        private readonly Dictionary<Type, Delegate> handlers = new Dictionary<Type, Delegate>();

        private void Add<T>(EventHandler<T> handler) => handlers[typeof(T)] = Delegate.Combine(handlers.TryGetValue(typeof(T), out Delegate d) ? d : null, handler);
        private void Remove<T>(EventHandler<T> handler) => handlers[typeof(T)] = Delegate.Remove(handlers.TryGetValue(typeof(T), out Delegate d) ? d : null, handler);
        internal void Raise<T>(T args) => (handlers.TryGetValue(typeof(T), out Delegate d) ? d as EventHandler<T> : null)?.Invoke(this, args);

        public event EventHandler<DocumentOpeningEventArgs> DocumentOpening { add => Add(value); remove => Remove(value); }
        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened { add => Add(value); remove => Remove(value); }
        public event EventHandler<DocumentCreatingEventArgs> DocumentCreating { add => Add(value); remove => Remove(value); }
        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated { add => Add(value); remove => Remove(value); }
        public event EventHandler<DocumentSavingEventArgs> DocumentSaving { add => Add(value); remove => Remove(value); }
        public event EventHandler<DocumentSavedEventArgs> DocumentSaved { add => Add(value); remove => Remove(value); }
        public event EventHandler<DocumentSavingAsEventArgs> DocumentSavingAs { add => Add(value); remove => Remove(value); }
        public event EventHandler<DocumentSavedAsEventArgs> DocumentSavedAs { add => Add(value); remove => Remove(value); }
        public event EventHandler<DocumentClosingEventArgs> DocumentClosing { add => Add(value); remove => Remove(value); }
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed { add => Add(value); remove => Remove(value); }
        public event EventHandler<DocumentChangedEventArgs> DocumentChanged { add => Add(value); remove => Remove(value); }
        public event EventHandler<DocumentPrintingEventArgs> DocumentPrinting { add => Add(value); remove => Remove(value); }
        public event EventHandler<DocumentPrintedEventArgs> DocumentPrinted { add => Add(value); remove => Remove(value); }
        public event EventHandler<ViewPrintingEventArgs> ViewPrinting { add => Add(value); remove => Remove(value); }
        public event EventHandler<ViewPrintedEventArgs> ViewPrinted { add => Add(value); remove => Remove(value); }
        public event EventHandler<FileExportingEventArgs> FileExporting { add => Add(value); remove => Remove(value); }
        public event EventHandler<FileExportedEventArgs> FileExported { add => Add(value); remove => Remove(value); }
        public event EventHandler<FileImportingEventArgs> FileImporting { add => Add(value); remove => Remove(value); }
        public event EventHandler<FileImportedEventArgs> FileImported { add => Add(value); remove => Remove(value); }
        public event EventHandler<DocumentSynchronizingWithCentralEventArgs> DocumentSynchronizingWithCentral { add => Add(value); remove => Remove(value); }
        public event EventHandler<DocumentSynchronizedWithCentralEventArgs> DocumentSynchronizedWithCentral { add => Add(value); remove => Remove(value); }
    }
}
