using Autodesk.REX.Framework;

namespace REX.Common.Events
{
    public abstract class REXEventService
    {
        protected REXExtension ThisExtension { get; set; }
        protected bool FreezeEvents { get; set; }

        /// <summary>
        ///  The registration of the event is done by the derived class.<br />
        /// This function is needed in order to fire Late Initialization events when needed,
        /// otherwise Initialization would be too early.<br />
        /// This would normally be called in the Framework.ExtentionInit function.
        /// </summary>
        /// <param name="eventType">Event type to be registered to receive events</param>
        /// <returns>True if the operation is successful</returns>
        abstract public bool AddEventOn(REXEventType eventType);

        public REXEventService(REXExtension ext)
        {
            ThisExtension = ext;
            FreezeEvents = false;     // all events can be fired
        }

        /// <summary>
        /// Use this function to pass events to the Extension Host
        /// </summary>
        /// <param name="ev">The event to raise</param>
        internal void RaiseEvent(REXEvent ev)
        {
            // Do not raise the events if the plugin is in the middle
            // of a COM interaction
            if (!FreezeEvents)
                ThisExtension.OnEvent(ref ev);
        }

        /// <summary>
        /// Changes the current events notification policy to
        /// not notify events.
        /// </summary>
        internal void SuspendEvents() { FreezeEvents = true; }  // not ready to receive any events

        /// <summary>
        /// Changes the current events notification policy to
        /// notify AddIn events.
        /// </summary>
        internal void ResumeEvents() { FreezeEvents = false; } // ready to receive events
    }
}
