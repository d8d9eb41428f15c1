/*
 * Event classes that wrap Revit event arguments as REX events. REXRevitBaseEvent<T> stores the
 * arguments in Details and passes a REXEventType to REXEvent, and each subclass fixes one event
 * type together with its argument class.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.REX.Framework;

namespace REX.Common.Events.Revit
{
    public class REXRevitBaseEvent<T> : REXEvent
    {
        /// <summary>
        /// The Revit arguments object as received by the service's handler, available to
        /// subscribers that need the document or file details.
        /// </summary>
        public T Details { get; set; }

        public REXRevitBaseEvent(REXEventType eventType, T details)
            : base(eventType)
        {
            Details = details;
        }
    }
    public class REXRevitViewPrintingEvent : REXRevitBaseEvent<ViewPrintingEventArgs>
    {
        public REXRevitViewPrintingEvent(ViewPrintingEventArgs details)
            :base(REXEventType.RevitViewPrinting , details)
        {

        }
    }
    public class REXRevitViewPrintedEvent : REXRevitBaseEvent<ViewPrintedEventArgs>
    {
        public REXRevitViewPrintedEvent(ViewPrintedEventArgs details)
            : base(REXEventType.RevitViewPrinted, details)
        {

        }
    }
    public class REXRevitFileImportingEvent : REXRevitBaseEvent<FileImportingEventArgs>
    {
        public REXRevitFileImportingEvent(FileImportingEventArgs details)
            : base(REXEventType.RevitFileImporting, details)
        {

        }
    }
 
}
