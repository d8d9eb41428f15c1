/*
 * Delegate types for IDE notifications. Only build completion carries a value, its success flag.
 */
namespace SDACommon
{
    public delegate void BuildStartedEventHandler();
    public delegate void BuildFinishedEventHandler(bool success);
    public delegate void DebugStartingEventHandler();
    public delegate void DebugStoppedEventHandler();
    public delegate void IDEClosedEventHandler();
}
