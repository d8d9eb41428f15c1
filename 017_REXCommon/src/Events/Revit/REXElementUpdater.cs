/*
 * Revit dynamic-model updater that turns element additions, deletions or modifications reported by
 * Revit into REX events raised through a REXRevitEventService. The service builds an updater for a
 * given event type and registers it with UpdaterRegistry. Revit then calls Execute for the
 * triggers attached to its UpdaterId, and Execute raises one event per affected element id.
 */
using Autodesk.Revit.DB;
using Autodesk.REX.Framework;
using System;

namespace REX.Common.Events.Revit
{
    /// <summary>
    /// This class serves as an implementation of a revit updater class for rex
    /// </summary>
    public class REXElementUpdater : IUpdater
    {
        AddInId AppId { get; set; }
        UpdaterId UpdaterId { get; set; }
        REXEventType EventType { get; set; }

        REXRevitEventService Service { get; set; }

        public REXElementUpdater(REXRevitEventService service,AddInId addInId , REXEventType eventType)
        {
            AppId = addInId;
            // A fresh Guid per instance gives every updater a distinct id, even though they share
            // the add-in id and the name returned by GetUpdaterName.
            UpdaterId = new UpdaterId(AppId, Guid.NewGuid());
            EventType = eventType;
            Service = service;
        }
        /// <summary>
        /// Get the extension name the updater is used for
        /// </summary>
        /// <param name="nameContext"></param>
        /// <returns></returns>
        public string GetExtensionName(REXExtensionNameContext nameContext)
        {

            return "";

           
        }
        /// <summary>
        /// This function is called by revit to execute the updater
        /// </summary>
        /// <param name="data"></param>
        public void Execute(UpdaterData data)
        {

            // Only the three element event types produce events; an updater built for any other
            // type does nothing in Execute. Example: three elements deleted with EventType
            // RevitElementRemoved give three REXRevitElementRemovedEvent calls, each carrying the
            // same document.
            switch (EventType)
            {
                case REXEventType.RevitElementAdded:
                    foreach (var id in data.GetAddedElementIds())
                    {
                        Service.RaiseEvent(new REXRevitElementAddedEvent(id, data.GetDocument()));
                    }
                    break;
                case REXEventType.RevitElementRemoved:
                    foreach (var id in data.GetDeletedElementIds())
                    {
                        Service.RaiseEvent(new REXRevitElementRemovedEvent(id, data.GetDocument()));
                    }
                    break;
                case REXEventType.RevitElementModified:
                    foreach (var id in data.GetModifiedElementIds())
                    {
                        Service.RaiseEvent(new REXRevitElementModifiedEvent(id, data.GetDocument()));
                    }
                    break;
            }
        }

        
        public string GetAdditionalInformation()
        {
            return "";
        }

        public ChangePriority GetChangePriority()
        {
            return ChangePriority.FloorsRoofsStructuralWalls;
        }

        public UpdaterId GetUpdaterId()
        {
            return UpdaterId;
        }

        public string GetUpdaterName()
        {
                return "Extension";
        }
    }
}
