/*
 * Bridges Revit application events, dynamic-model updaters and selection polling into REX events
 * raised through the base REXEventService. Callers subscribe per event type with AddEventOn,
 * either application-wide (null document) or for one document. Those scopes are recorded in
 * ApplicationRegisteredEvents and DocumentRegisteredEvents, and each Revit handler checks them
 * through IsEventRegistered before forwarding. Selection changes go through one
 * REXRevitSelectionObserver per project, whose callback raises the event. Detach removes the
 * handlers and stops the observers, then sets FreezeEvents.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.REX.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace REX.Common.Events.Revit
{
    /// <summary>
    /// This class implements the REX event service for all of revit events
    /// </summary>
    public class REXRevitEventService : REXEventService
    {
        /// <summary>
        /// Gives access to the Revit Application whose events are hooked, and to the active UI
        /// document used for selection requests without a document.
        /// </summary>
        private UIApplication RevitApplication;
        /// <summary>
        /// Every updater created by AddElementUpdater, kept for the service's lifetime.
        /// </summary>
        private List<REXElementUpdater> ElementUpdaters;
        /// <summary>
        /// Selection observers keyed by ProjectInformation.UniqueId, so at most one observer exists
        /// per key.
        /// </summary>
        private Dictionary<string, REXRevitSelectionObserver> SelectionObservers;
        /// <summary>
        /// Add-in id stamped on updaters as they are created; it starts as the GUID of the add-in
        /// active at construction and can be replaced by SetApplicationId.
        /// </summary>
        private AddInId REXAppId;
        /// <summary>
        /// Event types requested for a specific document, one list per document.
        /// </summary>
        private Dictionary<Document, List<REXEventType>> DocumentRegisteredEvents;
        /// <summary>
        /// Event types requested application-wide; a type listed here passes IsEventRegistered for
        /// every document.
        /// </summary>
        private List<REXEventType> ApplicationRegisteredEvents;

        public REXRevitEventService(UIApplication app, REXExtension ext)  : base(ext)
        {
            RevitApplication = app;
            ElementUpdaters = new List<REXElementUpdater>();
            SelectionObservers = new Dictionary<string, REXRevitSelectionObserver>();
            REXAppId = new AddInId(app.ActiveAddInId.GetGUID());
            DocumentRegisteredEvents = new Dictionary<Document, List<REXEventType>>();
            ApplicationRegisteredEvents = new List<REXEventType>();
        }
        /// <summary>
        /// Affects only updaters created after the call; updaters already registered keep the id
        /// they were built with.
        /// </summary>
        public void SetApplicationId(Guid id)
        {
            REXAppId = new AddInId(id);
        }

        /// <summary>
        /// Revit handlers are removed first, then updaters, then selection observers are stopped,
        /// and only after all of that is FreezeEvents set on the base service.
        /// </summary>
        internal void Detach()
        {
            UnRegisterRegularEvents();
            UnRegisterUpdaters();
            UnRegisterSelectionObservers();
            FreezeEvents = true;

        }

        /// <summary>
        /// Records eventType for the document, or application-wide when document is null, and
        /// returns true if the event is hooked now or was already hooked. A Revit handler is shared
        /// by all scopes, so it is subscribed only the first time its type is requested anywhere;
        /// later scopes are just recorded. Example: ElementAdded for docA subscribes the handler,
        /// then ElementAdded with null finds it in docA's list, adds it to the application list and
        /// returns true with no second subscription.
        /// </summary>
        public bool AddEventOn(REXEventType eventType, Document document)
        {
            List<REXEventType> registeredEvents;
            if (document != null)
            {
                // The document's list is stored before the type is checked, so a request with an
                // unsupported type leaves an empty list in the dictionary.
                if (DocumentRegisteredEvents.ContainsKey(document))
                    registeredEvents =  DocumentRegisteredEvents[document];
                else
                {
                    registeredEvents = new List<REXEventType>();
                    DocumentRegisteredEvents.Add(document, registeredEvents);
                }
            }
            else
            {
                registeredEvents = ApplicationRegisteredEvents;
            }

            // A repeat request in the same scope changes nothing and still reports success.
            if (registeredEvents.Contains(eventType))
            {
                return true;
            }

            // Selection is left out of this shortcut because each document needs its own observer,
            // which the switch creates below.
            if (eventType != REXEventType.RevitSelectionChanged && (ApplicationRegisteredEvents.Contains(eventType) || DocumentRegisteredEvents.Values.Any(l => l.Contains(eventType))))
            {
                registeredEvents.Add(eventType);
                return true;
            }

            // found stays false for any type the switch does not list, so nothing is recorded and
            // false is returned.
            bool found = false;
            switch (eventType)
            {
                // The four DocumentChanged-based types each attach a different handler to the same
                // Revit event, and UnRegisterRegularEvents removes all four.
                case REXEventType.RevitDocumentChanged:
                    RevitApplication.Application.DocumentChanged += new EventHandler<DocumentChangedEventArgs>(REXRevitContextAccess_DocumentChanged);
                    found = true;
                    break;
                case REXEventType.RevitElementAdded:
                    RevitApplication.Application.DocumentChanged += new EventHandler<DocumentChangedEventArgs>(REXRevitContextAccess_ElementAdded);
                    found = true;
                    break;
                case REXEventType.RevitElementModified:
                    RevitApplication.Application.DocumentChanged += new EventHandler<DocumentChangedEventArgs>(REXRevitContextAccess_ElementModified);
                    found = true;
                    break;
                case REXEventType.RevitElementRemoved:
                    RevitApplication.Application.DocumentChanged += new EventHandler<DocumentChangedEventArgs>(REXRevitContextAccess_ElementRemoved);
                    found = true;
                    break;
                case REXEventType.RevitDocumentClosed:
                    RevitApplication.Application.DocumentClosed += new EventHandler<Autodesk.Revit.DB.Events.DocumentClosedEventArgs>(REXRevitContextAccess_DocumentClosed);
                    found = true;
                    break;
                case REXEventType.RevitDocumentClosing:
                    RevitApplication.Application.DocumentClosing += new EventHandler<Autodesk.Revit.DB.Events.DocumentClosingEventArgs>(REXRevitContextAccess_DocumentClosing);
                    found = true;
                    break;
                case REXEventType.RevitDocumentCreated:
                    RevitApplication.Application.DocumentCreated += new EventHandler<Autodesk.Revit.DB.Events.DocumentCreatedEventArgs>(REXRevitContextAccess_DocumentCreated);
                    found = true;
                    break;
                case REXEventType.RevitDocumentCreating:
                    RevitApplication.Application.DocumentCreating += new EventHandler<Autodesk.Revit.DB.Events.DocumentCreatingEventArgs>(REXRevitContextAccess_DocumentCreating);
                    found = true;
                    break;
                case REXEventType.RevitDocumentOpened:
                    RevitApplication.Application.DocumentOpened += new EventHandler<Autodesk.Revit.DB.Events.DocumentOpenedEventArgs>(REXRevitContextAccess_DocumentOpened);
                    found = true;
                    break;
                case REXEventType.RevitDocumentOpening:
                    RevitApplication.Application.DocumentOpening += new EventHandler<Autodesk.Revit.DB.Events.DocumentOpeningEventArgs>(REXRevitContextAccess_DocumentOpening);
                    found = true;
                    break;
                case REXEventType.RevitDocumentPrinted:
                    RevitApplication.Application.DocumentPrinted += new EventHandler<Autodesk.Revit.DB.Events.DocumentPrintedEventArgs>(REXRevitContextAccess_DocumentPrinted);
                    found = true;
                    break;
                case REXEventType.RevitDocumentPrinting:
                    RevitApplication.Application.DocumentPrinting += new EventHandler<Autodesk.Revit.DB.Events.DocumentPrintingEventArgs>(REXRevitContextAccess_DocumentPrinting);
                    found = true;
                    break;
                case REXEventType.RevitDocumentSaved:
                    RevitApplication.Application.DocumentSaved += new EventHandler<Autodesk.Revit.DB.Events.DocumentSavedEventArgs>(REXRevitContextAccess_DocumentSaved);
                    found = true;
                    break;
                case REXEventType.RevitDocumentSavedAs:
                    RevitApplication.Application.DocumentSavedAs += new EventHandler<Autodesk.Revit.DB.Events.DocumentSavedAsEventArgs>(REXRevitContextAccess_DocumentSavedAs);
                    found = true;
                    break;
                case REXEventType.RevitDocumentSaving:
                    RevitApplication.Application.DocumentSaving += new EventHandler<Autodesk.Revit.DB.Events.DocumentSavingEventArgs>(REXRevitContextAccess_DocumentSaving);
                    found = true;
                    break;
                case REXEventType.RevitDocumentSavingAs:
                    RevitApplication.Application.DocumentSavingAs += new EventHandler<Autodesk.Revit.DB.Events.DocumentSavingAsEventArgs>(REXRevitContextAccess_DocumentSavingAs);
                    found = true;
                    break;
                case REXEventType.RevitDocumentSynchronizedWithCentral:
                    found = true;
                    RevitApplication.Application.DocumentSynchronizedWithCentral += new EventHandler<Autodesk.Revit.DB.Events.DocumentSynchronizedWithCentralEventArgs>(REXRevitContextAccess_DocumentSynchronizedWithCentral);
                    break;
                case REXEventType.RevitDocumentSynchronizingWithCentral:
                    found = true;
                    RevitApplication.Application.DocumentSynchronizingWithCentral += new EventHandler<Autodesk.Revit.DB.Events.DocumentSynchronizingWithCentralEventArgs>(REXRevitContextAccess_DocumentSynchronizingWithCentral);
                    break;
                case REXEventType.RevitFileExported:
                    RevitApplication.Application.FileExported += new EventHandler<Autodesk.Revit.DB.Events.FileExportedEventArgs>(REXRevitContextAccess_FileExported);
                    found = true;
                    break;
                case REXEventType.RevitFileExporting:

                    RevitApplication.Application.FileExporting += new EventHandler<Autodesk.Revit.DB.Events.FileExportingEventArgs>(REXRevitContextAccess_FileExporting);
                    found = true;
                    break;
                case REXEventType.RevitFileImported:
                    RevitApplication.Application.FileImported += new EventHandler<FileImportedEventArgs>(REXRevitContextAccess_FileImported);
                    found = true;
                    break;
                case REXEventType.RevitFileImporting:
                    RevitApplication.Application.FileImporting += new EventHandler<FileImportingEventArgs>(REXRevitContextAccess_FileImporting);
                    found = true;
                    break;
                case REXEventType.RevitViewPrinted:
                    RevitApplication.Application.ViewPrinted += new EventHandler<ViewPrintedEventArgs>(REXRevitContextAccess_ViewPrinted);
                    found = true;
                    break;
                case REXEventType.RevitViewPrinting:
                    RevitApplication.Application.ViewPrinting += new EventHandler<ViewPrintingEventArgs>(REXRevitContextAccess_ViewPrinting);
                    found = true;
                    break;
                case REXEventType.RevitSelectionChanged:
                    // Without a document the active UI document is used; if there is none, found
                    // stays false and the type is not recorded.
                    UIDocument uiDocument = document != null ? new UIDocument(document) : RevitApplication.ActiveUIDocument;
                    if (uiDocument != null)
                    {
                        AddEventOnSelectionChanged(uiDocument);
                        found = true;
                    }
                    break;
            }
            if (found)
            {
                registeredEvents.Add(eventType);
            }

            return found;
        }

        /// <summary>
        /// Application-wide request, the same as passing a null document.
        /// </summary>
        public override bool AddEventOn(REXEventType eventType)
        {
            return AddEventOn(eventType, null);
        }
        /// <summary>
        /// This function will remove all the registered event to send event
        /// </summary>
        
        private void UnRegisterRegularEvents()
        {
            // Removal works with newly built delegates because delegate equality compares target
            // and method. Every handler is removed here whether or not AddEventOn ever added it.
            RevitApplication.Application.DocumentChanged -= new EventHandler<DocumentChangedEventArgs>(REXRevitContextAccess_DocumentChanged);
            RevitApplication.Application.DocumentChanged -= new EventHandler<DocumentChangedEventArgs>(REXRevitContextAccess_ElementAdded);
            RevitApplication.Application.DocumentChanged -= new EventHandler<DocumentChangedEventArgs>(REXRevitContextAccess_ElementModified);
            RevitApplication.Application.DocumentChanged -= new EventHandler<DocumentChangedEventArgs>(REXRevitContextAccess_ElementRemoved);
            RevitApplication.Application.DocumentClosed -= new EventHandler<Autodesk.Revit.DB.Events.DocumentClosedEventArgs>(REXRevitContextAccess_DocumentClosed);
            RevitApplication.Application.DocumentClosing -= new EventHandler<Autodesk.Revit.DB.Events.DocumentClosingEventArgs>(REXRevitContextAccess_DocumentClosing);
            RevitApplication.Application.DocumentCreated -= new EventHandler<Autodesk.Revit.DB.Events.DocumentCreatedEventArgs>(REXRevitContextAccess_DocumentCreated);
            RevitApplication.Application.DocumentCreating -= new EventHandler<Autodesk.Revit.DB.Events.DocumentCreatingEventArgs>(REXRevitContextAccess_DocumentCreating);
            RevitApplication.Application.DocumentOpened -= new EventHandler<Autodesk.Revit.DB.Events.DocumentOpenedEventArgs>(REXRevitContextAccess_DocumentOpened);
            RevitApplication.Application.DocumentOpening -= new EventHandler<Autodesk.Revit.DB.Events.DocumentOpeningEventArgs>(REXRevitContextAccess_DocumentOpening);
            RevitApplication.Application.DocumentPrinted -= new EventHandler<Autodesk.Revit.DB.Events.DocumentPrintedEventArgs>(REXRevitContextAccess_DocumentPrinted);
            RevitApplication.Application.DocumentPrinting -= new EventHandler<Autodesk.Revit.DB.Events.DocumentPrintingEventArgs>(REXRevitContextAccess_DocumentPrinting);
            RevitApplication.Application.DocumentSaved -= new EventHandler<Autodesk.Revit.DB.Events.DocumentSavedEventArgs>(REXRevitContextAccess_DocumentSaved);
            RevitApplication.Application.DocumentSavedAs -= new EventHandler<Autodesk.Revit.DB.Events.DocumentSavedAsEventArgs>(REXRevitContextAccess_DocumentSavedAs);
            RevitApplication.Application.DocumentSaving -= new EventHandler<Autodesk.Revit.DB.Events.DocumentSavingEventArgs>(REXRevitContextAccess_DocumentSaving);
            RevitApplication.Application.DocumentSavingAs -= new EventHandler<Autodesk.Revit.DB.Events.DocumentSavingAsEventArgs>(REXRevitContextAccess_DocumentSavingAs);
            RevitApplication.Application.DocumentSynchronizedWithCentral -= new EventHandler<Autodesk.Revit.DB.Events.DocumentSynchronizedWithCentralEventArgs>(REXRevitContextAccess_DocumentSynchronizedWithCentral);
            RevitApplication.Application.DocumentSynchronizingWithCentral -= new EventHandler<Autodesk.Revit.DB.Events.DocumentSynchronizingWithCentralEventArgs>(REXRevitContextAccess_DocumentSynchronizingWithCentral);
            RevitApplication.Application.FileExported -= new EventHandler<Autodesk.Revit.DB.Events.FileExportedEventArgs>(REXRevitContextAccess_FileExported);
            RevitApplication.Application.FileExporting -= new EventHandler<Autodesk.Revit.DB.Events.FileExportingEventArgs>(REXRevitContextAccess_FileExporting);
            RevitApplication.Application.FileImported -= new EventHandler<Autodesk.Revit.DB.Events.FileImportedEventArgs>(REXRevitContextAccess_FileImported);
            RevitApplication.Application.FileImporting -= new EventHandler<Autodesk.Revit.DB.Events.FileImportingEventArgs>(REXRevitContextAccess_FileImporting);
            RevitApplication.Application.ViewPrinted -= new EventHandler<Autodesk.Revit.DB.Events.ViewPrintedEventArgs>(REXRevitContextAccess_ViewPrinted);
            RevitApplication.Application.ViewPrinting -= new EventHandler<Autodesk.Revit.DB.Events.ViewPrintingEventArgs>(REXRevitContextAccess_ViewPrinting);
        }

        #region Regular Revit events
        
        /// <summary>
        /// True when the type is registered application-wide or for this document. The document is
        /// used as a dictionary key only after the application check fails, so a null document is
        /// tolerated only when the type is registered application-wide.
        /// </summary>
        private bool IsEventRegistered(REXEventType eventType, Document document)
        {
             if(ApplicationRegisteredEvents.Contains(eventType) || ( DocumentRegisteredEvents.ContainsKey(document) && DocumentRegisteredEvents[document].Contains(eventType)))
             {
                 return true;
             }
             return false;
        }

        /// <summary>
        /// Each handler below forwards a Revit event as the matching REX event only when
        /// IsEventRegistered allows it for the event's document, because one subscription serves
        /// every scope.
        /// </summary>
        private void REXRevitContextAccess_ViewPrinting(object sender, ViewPrintingEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitViewPrinting, e.Document))
            {
                RaiseEvent(new REXRevitViewPrintingEvent(e));
            }
        }

        private void REXRevitContextAccess_ViewPrinted(object sender, ViewPrintedEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitViewPrinted, e.Document))
            {
                RaiseEvent(new REXRevitViewPrintedEvent(e));
            }
        }

        private void REXRevitContextAccess_FileImporting(object sender, FileImportingEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitFileImporting, e.Document))
            {
                RaiseEvent(new REXRevitFileImportingEvent(e));
            }
        }

        private void REXRevitContextAccess_FileImported(object sender, FileImportedEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitFileImported, e.Document))
            {
                RaiseEvent(new REXRevitFileImportedEvent(e));
            }
        }

        private void REXRevitContextAccess_FileExporting(object sender, FileExportingEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitFileExporting, e.Document))
            {
                RaiseEvent(new REXRevitFileExportingEvent(e));
            }
        }

        private void REXRevitContextAccess_FileExported(object sender, FileExportedEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitFileExported, e.Document))
            {
                RaiseEvent(new REXRevitFileExportedEvent(e));
            }
        }

        private void REXRevitContextAccess_DocumentSynchronizingWithCentral(object sender, DocumentSynchronizingWithCentralEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitDocumentSynchronizingWithCentral, e.Document))
            {
                RaiseEvent(new REXRevitDocumentSynchronizingWithCentralEvent(e));
            }
        }

        private void REXRevitContextAccess_DocumentSynchronizedWithCentral(object sender, DocumentSynchronizedWithCentralEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitDocumentSynchronizedWithCentral , e.Document))
            {
                RaiseEvent(new REXRevitDocumentSynchronizedWithCentralEvent(e));
            }
        }


        private void REXRevitContextAccess_DocumentSavingAs(object sender, DocumentSavingAsEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitDocumentSavingAs, e.Document))
            {
                RaiseEvent(new REXRevitDocumentSavingAsEvent(e));
            }
        }

        private void REXRevitContextAccess_DocumentSaving(object sender, DocumentSavingEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitDocumentSaving , e.Document))
            {
                RaiseEvent(new REXRevitDocumentSavingEvent(e));
            }
        }

        private void REXRevitContextAccess_DocumentSavedAs(object sender, DocumentSavedAsEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitDocumentSavedAs , e.Document))
            {
                RaiseEvent(new REXRevitDocumentSavedAsEvent(e));
            }
        }

        private void REXRevitContextAccess_DocumentSaved(object sender, DocumentSavedEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitDocumentSaved , e.Document))
            {
                RaiseEvent(new REXRevitDocumentSavedEvent(e));
            }

        }

        private void REXRevitContextAccess_DocumentPrinting(object sender, DocumentPrintingEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitDocumentPrinting , e.Document))
            {
                RaiseEvent(new REXRevitDocumentPrintingEvent(e));
            }

        }

        private void REXRevitContextAccess_DocumentPrinted(object sender, DocumentPrintedEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitDocumentPrinted , e.Document))
            {
                RaiseEvent(new REXRevitDocumentPrintedEvent(e));
            }

        }

        /// <summary>
        /// Forwarded with no registration check, so every DocumentOpening after subscription
        /// becomes a REX event.
        /// </summary>
        private void REXRevitContextAccess_DocumentOpening(object sender, DocumentOpeningEventArgs e)
        {
            RaiseEvent(new REXRevitDocumentOpeningEvent(e));
        }

        private void REXRevitContextAccess_DocumentOpened(object sender, DocumentOpenedEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitDocumentOpened , e.Document))
            {
                RaiseEvent(new REXRevitDocumentOpenedEvent(e));
            }

        }

        /// <summary>
        /// Forwarded with no registration check, like DocumentOpening.
        /// </summary>
        private void REXRevitContextAccess_DocumentCreating(object sender, DocumentCreatingEventArgs e)
        {
            RaiseEvent(new REXRevitDocumentCreatingEvent(e));
        }

        private void REXRevitContextAccess_DocumentCreated(object sender, DocumentCreatedEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitDocumentCreated , e.Document))
            {
                RaiseEvent(new REXRevitDocumentCreatedEvent(e));
            }

        }

        private void REXRevitContextAccess_DocumentClosing(object sender, DocumentClosingEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitDocumentClosing , e.Document))
            {
                RaiseEvent(new REXRevitDocumentClosingEvent(e));
            }

        }

        /// <summary>
        /// Forwarded with no registration check, like DocumentOpening.
        /// </summary>
        private void REXRevitContextAccess_DocumentClosed(object sender, DocumentClosedEventArgs e)
        {
            RaiseEvent(new REXRevitDocumentClosedEvent(e));
        }

        /// <summary>
        /// Raises a single REX event carrying the whole change set, unlike the element handlers
        /// below, which split it per id.
        /// </summary>
        private void REXRevitContextAccess_DocumentChanged(object sender, DocumentChangedEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitDocumentChanged , e.GetDocument()))
            {
                RaiseEvent(new REXRevitDocumentChangedEvent(e));
            }
        }

        /// <summary>
        /// Raises one event per added id; a change that adds three elements gives three
        /// REXRevitElementAddedEvent calls.
        /// </summary>
        private void REXRevitContextAccess_ElementAdded(object sender, DocumentChangedEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitElementAdded , e.GetDocument()))
            {
                foreach (var id in e.GetAddedElementIds())
                {
                    RaiseEvent(new REXRevitElementAddedEvent(id, e.GetDocument()));
                }
            }
        }

        /// <summary>
        /// Raises one event per deleted id, in the same way as the added-element handler.
        /// </summary>
        private void REXRevitContextAccess_ElementRemoved(object sender, DocumentChangedEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitElementRemoved, e.GetDocument()))
            {
                foreach (var id in e.GetDeletedElementIds())
                {
                    RaiseEvent(new REXRevitElementRemovedEvent(id, e.GetDocument()));
                }
            }
        }

        /// <summary>
        /// Raises one event per modified id, in the same way as the added-element handler.
        /// </summary>
        private void REXRevitContextAccess_ElementModified(object sender, DocumentChangedEventArgs e)
        {
            if (IsEventRegistered(REXEventType.RevitElementModified, e.GetDocument()))
            {
                foreach (var id in e.GetModifiedElementIds())
                {
                    RaiseEvent(new REXRevitElementModifiedEvent(id, e.GetDocument()));
                }
            }
        }
        #endregion
        #region  Event Updaters

        /// <summary>
        /// Registers the updater with Revit before storing it. The returned updater's id is what
        /// the private AddEventOn overloads attach their triggers to.
        /// </summary>
        private REXElementUpdater AddElementUpdater(REXEventType eventType)
        {
            REXElementUpdater updater = new REXElementUpdater(this, REXAppId, eventType);
            UpdaterRegistry.RegisterUpdater(updater);
            ElementUpdaters.Add(updater);
            return updater;
        }

        private void UnRegisterUpdaters()
        {
        }


        /// <summary>
        /// Application-wide trigger. Each call creates a new updater, so two calls for the same
        /// type give two updaters, and each raises its own event for the same change.
        /// </summary>
        private void AddEventOn(ElementFilter filter, ChangeType change, REXEventType eventType)
        {
            UpdaterRegistry.AddTrigger(AddElementUpdater(eventType).GetUpdaterId(), filter, change);
        }

        /// <summary>
        /// Like the overload above, but the trigger applies only to changes in doc.
        /// </summary>
        private void AddEventOn(Document doc, ElementFilter filter, ChangeType change, REXEventType eventType)
        {
            
            UpdaterRegistry.AddTrigger(AddElementUpdater(eventType).GetUpdaterId(), doc, filter, change);
        }

        /// <summary>
        /// Trigger limited to the listed element ids in doc.
        /// </summary>
        private void AddEventOn(Document doc, ICollection<ElementId> elements, ChangeType change, REXEventType eventType)
        {
            UpdaterRegistry.AddTrigger(AddElementUpdater(eventType).GetUpdaterId(), doc, elements, change);
        }

        #endregion

        #region Observers
        /// <summary>
        /// A second call whose document has the same ProjectInformation.UniqueId keeps the existing
        /// observer. A new observer starts polling immediately because it is built with start set
        /// to true.
        /// </summary>
        public void AddEventOnSelectionChanged(UIDocument document)
        {
            if (!SelectionObservers.ContainsKey(document.Document.ProjectInformation.UniqueId))
            {
                REXRevitSelectionObserver observer = new REXRevitSelectionObserver(document, true);
                observer.EventSelectionChanged += new REXRevitSelectionObserver.SelectionChanged(observer_EventSelectionChanged);
                SelectionObservers.Add(document.Document.ProjectInformation.UniqueId, observer);
            }
        }

        /// <summary>
        /// raise event so observers are notificated
        /// </summary>
        /// <param name="sender"></param>
        private void observer_EventSelectionChanged(REXRevitSelectionObserver sender)
        {
            // The event carries the observer's UIDocument, which identifies the document whose
            // selection changed.
            RaiseEvent(new REXRevitSelectionChangedEvent(sender.Document));
        }
        private void UnRegisterSelectionObservers()
        {
            // Each observer is stopped and this service's handler is detached from it; the
            // dictionary entries stay in place.
            foreach (var observer in SelectionObservers.Values)
            {
                observer.Stop();
                observer.EventSelectionChanged -= new REXRevitSelectionObserver.SelectionChanged(observer_EventSelectionChanged);
            }
        }


        #endregion
    }
}
