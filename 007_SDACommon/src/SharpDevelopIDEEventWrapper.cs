using System;

namespace SDACommon
{
    /// <summary>
    /// A wrapper of events of sda host and forward events to client
    /// </summary>
    public class SharpDevelopIDEEventWrapper : MarshalByRefObject
    {
        public event BuildStartedEventHandler BuildStarted;
        public event BuildFinishedEventHandler BuildFinished;
        public event DebugStartingEventHandler DebugStarting;
        public event DebugStoppedEventHandler DebugStopped;
        public event IDEClosedEventHandler IDEClosed;

        public void StartBuild()
        {
            if (BuildStarted != null)
                BuildStarted();
        }

        public void EndBuild(bool success)
        {
            if (BuildFinished != null)
                BuildFinished(success);
        }

        public void StartDebug()
        {
            if (DebugStarting != null) //send event to client
            {
                DebugStarting();
            }
        }

        public void StopDebug()
        {
            if (DebugStopped != null)
            {
                DebugStopped();
            }
        }

        public void CloseIDE()
        {
            if (IDEClosed != null)
            {
                IDEClosed();
            }
        }

        public override object InitializeLifetimeService()
        {
            // ensures a host won't be autoclosed by .net remoting service
            return null;
        }
    }
}
