using System.Linq;

namespace SDACommon
{
    public interface ISharpDeveopIDE
    {
        event BuildStartedEventHandler BuildStarted;
        event BuildFinishedEventHandler BuildFinished;
        event DebugStartingEventHandler DebugStarting;
        event DebugStoppedEventHandler DebugStopped;
        event IDEClosedEventHandler IDEClosed;

        //Create or open a new project
        bool NewProject(ProjectInfo projectInfo);
        bool OpenProject(ProjectInfo projectInfo);
        //Rebuild the Project
        void BuildProject();
        //Create a new method script (i.e. file) in sda
        bool NewMethod(string methodName);
        //Delete a method script
        bool DeleteMethod(string methodName);
        //jump to a method script in sda
        bool JumpToMethod(string methodName);
        //Attach to an external process for debugging
        void Attach(int processId);
        // Detach from an external process for debugging
        void Detach();
        //Set various properties that related to project and app itself
        void SetProperty(string propertyName, string newValue);
        //Set Language
        void SetLanguage(string languageCode);
        //add a breakpoint
        void AddBreakpoint(string methodName);
        //delete a breakpoint
        void RemoveBreakpoint(string methodName);
        //save
        void SaveAll();
        //close the sda
        void Close(bool force);
        // to bring the application window to front, cannot use the window focus method as it will not pop up the window.
        void ActiveWindow();
        //Gets/Sets Visible property
        bool Visible { get; set; }
        //Gets IsDirty Property
        bool IsDirty { get; }
        //Gets IsDebugging Property
        bool IsDebugging { get; }
    }
}
