/*
 * Typed REX events that carry Revit document, element and selection notifications. Each
 * document-level class pairs one REXEventType value with the matching Revit event-args object and
 * hands both to REXRevitBaseEvent, so a handler can select by event type and still read the Revit
 * details. Element add, remove and modify events share REXRevitElementChangedEvent, which stores
 * the element id and document; the selection event stores the UI document.
 */
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.ApplicationServices;
using Autodesk.REX.Framework;

//======================================================================
namespace REX.Common.Events.Revit
{
    /// <summary>
    /// Tagged RevitFileImported; the constructor adds no state beyond what the base keeps.
    /// </summary>
    public class REXRevitFileImportedEvent : REXRevitBaseEvent<FileImportedEventArgs>
    {
        public REXRevitFileImportedEvent(FileImportedEventArgs details) : base(REXEventType.RevitFileImported, details)
        {
        }
    }
    //--------------------------------------------------------------------
    public class REXRevitFileExportingEvent : REXRevitBaseEvent<FileExportingEventArgs>
    {
        /// <summary>
        /// Export is split into a before and an after event, each with its own event type and args
        /// class.
        /// </summary>
        public REXRevitFileExportingEvent(FileExportingEventArgs details) : base(REXEventType.RevitFileExporting, details)
        {
        }
    }
    //--------------------------------------------------------------------
    public class REXRevitFileExportedEvent : REXRevitBaseEvent<FileExportedEventArgs>
    {
        /// <summary>
        /// After-export counterpart of the class above, tagged RevitFileExported.
        /// </summary>
        public REXRevitFileExportedEvent(FileExportedEventArgs details) : base(REXEventType.RevitFileExported, details)
        {
        }
    }
    //--------------------------------------------------------------------
    public class REXRevitDocumentSynchronizingWithCentralEvent : REXRevitBaseEvent<DocumentSynchronizingWithCentralEventArgs>
    {
        /// <summary>
        /// Carries the args from before a synchronization with central.
        /// </summary>
        public REXRevitDocumentSynchronizingWithCentralEvent(DocumentSynchronizingWithCentralEventArgs details) : base(REXEventType.RevitDocumentSynchronizingWithCentral, details)
        {
        }
    }
    //--------------------------------------------------------------------
    public class REXRevitDocumentSynchronizedWithCentralEvent : REXRevitBaseEvent<DocumentSynchronizedWithCentralEventArgs>
    {
        /// <summary>
        /// After-synchronization counterpart of the class above, with its own event type.
        /// </summary>
        public REXRevitDocumentSynchronizedWithCentralEvent(DocumentSynchronizedWithCentralEventArgs details) : base(REXEventType.RevitDocumentSynchronizedWithCentral, details)
        {
        }
    }
    //--------------------------------------------------------------------
    public class REXRevitDocumentSavingAsEvent : REXRevitBaseEvent<DocumentSavingAsEventArgs>
    {
        /// <summary>
        /// Save-as and plain save each get separate before and after classes, so handlers can tell
        /// them apart by type.
        /// </summary>
        public REXRevitDocumentSavingAsEvent(DocumentSavingAsEventArgs details) : base(REXEventType.RevitDocumentSavingAs, details)
        {
        }
    }
    //--------------------------------------------------------------------
    public class REXRevitDocumentSavingEvent : REXRevitBaseEvent<DocumentSavingEventArgs>
    {
        /// <summary>
        /// Plain-save before event, with a type distinct from the save-as one above.
        /// </summary>
        public REXRevitDocumentSavingEvent(DocumentSavingEventArgs details) : base(REXEventType.RevitDocumentSaving, details)
        {
        }
    }
    //--------------------------------------------------------------------
    public class REXRevitDocumentSavedAsEvent : REXRevitBaseEvent<DocumentSavedAsEventArgs>
    {
        /// <summary>
        /// After-save-as counterpart of REXRevitDocumentSavingAsEvent.
        /// </summary>
        public REXRevitDocumentSavedAsEvent(DocumentSavedAsEventArgs details) : base(REXEventType.RevitDocumentSavedAs, details)
        {
        }
    }
    //--------------------------------------------------------------------
    public class REXRevitDocumentSavedEvent : REXRevitBaseEvent<DocumentSavedEventArgs>
    {
        /// <summary>
        /// After-save counterpart of REXRevitDocumentSavingEvent.
        /// </summary>
        public REXRevitDocumentSavedEvent(DocumentSavedEventArgs details) : base(REXEventType.RevitDocumentSaved, details)
        {
        }
    }
    //--------------------------------------------------------------------
    public class REXRevitDocumentPrintingEvent : REXRevitBaseEvent<DocumentPrintingEventArgs>
    {
        /// <summary>
        /// Before-print event; the printed event below carries the after args.
        /// </summary>
        public REXRevitDocumentPrintingEvent(DocumentPrintingEventArgs details) : base(REXEventType.RevitDocumentPrinting, details)
        {
        }
    }
    //--------------------------------------------------------------------
    public class REXRevitDocumentPrintedEvent : REXRevitBaseEvent<DocumentPrintedEventArgs>
    {
        /// <summary>
        /// After-print counterpart of the class above.
        /// </summary>
        public REXRevitDocumentPrintedEvent(DocumentPrintedEventArgs details) : base(REXEventType.RevitDocumentPrinted, details)
        {
        }
    }
    //--------------------------------------------------------------------
    public class REXRevitDocumentOpeningEvent : REXRevitBaseEvent<DocumentOpeningEventArgs>
    {
        /// <summary>
        /// Before-open event; the opened event below pairs with it.
        /// </summary>
        public REXRevitDocumentOpeningEvent(DocumentOpeningEventArgs details) : base(REXEventType.RevitDocumentOpening, details)
        {
        }
    }
    //--------------------------------------------------------------------
    public class REXRevitDocumentOpenedEvent : REXRevitBaseEvent<DocumentOpenedEventArgs>
    {
        /// <summary>
        /// After-open counterpart, carrying DocumentOpenedEventArgs.
        /// </summary>
        public REXRevitDocumentOpenedEvent(DocumentOpenedEventArgs details) : base(REXEventType.RevitDocumentOpened, details)
        {
        }
    }
    //--------------------------------------------------------------------
    public class REXRevitDocumentCreatingEvent : REXRevitBaseEvent<DocumentCreatingEventArgs>
    {
        /// <summary>
        /// Before-create event for new documents.
        /// </summary>
        public REXRevitDocumentCreatingEvent(DocumentCreatingEventArgs details) : base(REXEventType.RevitDocumentCreating, details)
        {
        }
    }
    //--------------------------------------------------------------------
    public class REXRevitDocumentCreatedEvent : REXRevitBaseEvent<DocumentCreatedEventArgs>
    {
        /// <summary>
        /// After-create counterpart of the class above.
        /// </summary>
        public REXRevitDocumentCreatedEvent(DocumentCreatedEventArgs details) : base(REXEventType.RevitDocumentCreated, details)
        {
        }
    }
    //--------------------------------------------------------------------
    public class REXRevitDocumentClosingEvent : REXRevitBaseEvent<DocumentClosingEventArgs>
    {
        /// <summary>
        /// Before-close event; the closed event below carries the after args.
        /// </summary>
        public REXRevitDocumentClosingEvent(DocumentClosingEventArgs details) : base(REXEventType.RevitDocumentClosing, details)
        {
        }
    }
    //--------------------------------------------------------------------
    public class REXRevitDocumentClosedEvent : REXRevitBaseEvent<DocumentClosedEventArgs>
    {
        /// <summary>
        /// After-close counterpart of the class above.
        /// </summary>
        public REXRevitDocumentClosedEvent(DocumentClosedEventArgs details) : base(REXEventType.RevitDocumentClosed, details)
        {
        }
    }
    //--------------------------------------------------------------------
    public class REXRevitDocumentChangedEvent : REXRevitBaseEvent<DocumentChangedEventArgs>
    {
        /// <summary>
        /// Wraps the document-wide change args as a whole; the per-element events below carry a
        /// single id instead.
        /// </summary>
        public REXRevitDocumentChangedEvent(DocumentChangedEventArgs details) : base(REXEventType.RevitDocumentChanged, details)
        {
        }
    }
    //--------------------------------------------------------------------
   
    public class REXRevitElementChangedEvent : REXEvent
    {
        /// <summary>
        /// Public setters let any recipient replace the id and document after construction.
        /// </summary>
        public ElementId Id { get; set; }
        public Document RevitDocument { get; set; }

        /// <summary>
        /// The event type is a parameter here; each of the three subclasses below fixes it.
        /// </summary>
        public REXRevitElementChangedEvent(REXEventType eventType, ElementId elementId, Document document) : base(eventType)
        {
            Id = elementId;
            RevitDocument = document;
        }
    }
    /// <summary>
    /// Fixes the type to RevitElementAdded.
    /// </summary>
    public class REXRevitElementAddedEvent : REXRevitElementChangedEvent
    {
        public REXRevitElementAddedEvent(ElementId elementId, Document document) : base(REXEventType.RevitElementAdded, elementId, document)
        {
        }
    }
    /// <summary>
    /// Fixes the type to RevitElementRemoved.
    /// </summary>
    public class REXRevitElementRemovedEvent : REXRevitElementChangedEvent
    {
        public REXRevitElementRemovedEvent(ElementId elementId, Document document) : base(REXEventType.RevitElementRemoved, elementId, document)
        {
        }
    }
    /// <summary>
    /// Fixes the type to RevitElementModified.
    /// </summary>
    public class REXRevitElementModifiedEvent : REXRevitElementChangedEvent
    {
        public REXRevitElementModifiedEvent(ElementId elementId, Document document) : base(REXEventType.RevitElementModified, elementId, document)
        {
        }
    }
    //--------------------------------------------------------------------
    public class REXRevitSelectionChangedEvent : REXEvent
    {
        /// <summary>
        /// Holds a UIDocument rather than the Document the element events carry.
        /// </summary>
        public UIDocument RevitDocument { get; set; }

        public REXRevitSelectionChangedEvent(UIDocument document) : base(REXEventType.RevitSelectionChanged)
        {
            RevitDocument = document;
        }
    }
}
