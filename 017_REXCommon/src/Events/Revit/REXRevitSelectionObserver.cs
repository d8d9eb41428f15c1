/*
 * Detects selection changes in one UIDocument by polling. A timer sets a flag every 100 ms, and
 * the next Revit Idling callback reads the selection, compares it with the last snapshot and
 * raises EventSelectionChanged if it differs. Start and Stop attach and detach both the timer and
 * the Idling handler.
 */
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using TIMER = System.Timers;

namespace REX.Common.Events.Revit
{
    internal class REXRevitSelectionObserver
    {
        protected object locker;
        private TIMER.Timer timer = null;
        private Dictionary<int, object> Selection;
        /// <summary>
        /// Marked volatile because the timer's Elapsed handler writes it on a thread-pool thread
        /// while OnIdling reads it.
        /// </summary>
        private volatile bool pending;
        private UIApplication idlingApp;

        public delegate void SelectionChanged(REXRevitSelectionObserver sender);

        public event SelectionChanged EventSelectionChanged;

        public UIDocument Document
        {
            get; set;
        }

        public REXRevitSelectionObserver(UIDocument doc, bool start)
        {
            Document = doc;
            timer = new TIMER.Timer();
            Selection = new Dictionary<int, object>();
            timer.Elapsed += new TIMER.ElapsedEventHandler(timer_Elapsed);
            timer.Interval = 100;
            locker = new object();
            // Takes the first snapshot, so the selection present at construction is not reported
            // as a change.
            UpdateSelection();
            if (start)
                Start();
        }
        public void Start()
        {
            // The idlingApp check stops Idling from being subscribed twice on repeated Start
            // calls; Stop resets it so a later Start can subscribe again.
            if (idlingApp == null && Document != null)
            {
                idlingApp = Document.Application;
                idlingApp.Idling += OnIdling;
            }
            timer.Start();
        }

        public void Stop()
        {
            timer.Stop();
            if (idlingApp != null)
            {
                idlingApp.Idling -= OnIdling;
                idlingApp = null;
            }
        }

        /// <summary>
        /// Only sets the flag; the selection itself is read in OnIdling, not on the timer thread.
        /// </summary>
        void timer_Elapsed(object sender, TIMER.ElapsedEventArgs e)
        {
            pending = true;
        }

        private void OnIdling(object sender, Autodesk.Revit.UI.Events.IdlingEventArgs e)
        {
            if (!pending)
                return;
            // The flag is cleared before the update, so a tick that arrives during the update
            // schedules another check.
            pending = false;
            lock (locker)
            {
                if (UpdateSelection())
                {
                    if (EventSelectionChanged != null)
                        EventSelectionChanged(this);
                }
            }
        }

        /// <summary>
        /// Returns true when the selected ids differ from the snapshot, then replaces the snapshot.
        /// Only the keys are used; values are null. Example: snapshot {5,7} and selection {5,9}
        /// have equal counts, but 9 is missing, so the result is true; {5,7} again gives false.
        /// </summary>
        private bool UpdateSelection()
        {
            bool updated = false;
            if (Document == null || Document.Document == null)
                return updated;

            // A count difference alone marks a change, which catches pure removals such as {5,7}
            // becoming {5}, where every current id is still in the snapshot.
            if (Document.Selection.GetElementIds().Count != Selection.Count)
                updated = true;

           
            Dictionary<int, object> newsel = new Dictionary<int, object>();
            foreach (var id in Document.Selection.GetElementIds())
            {
                var ele = Document.Document.GetElement(id);
                if (!Selection.ContainsKey(ele.Id.IntegerValue))
                    updated = true;
                newsel.Add(ele.Id.IntegerValue, null);
            }
            Selection.Clear();
            Selection = newsel;
            return updated;
        }
    }
}
