using System;
using System.Windows.Forms;

namespace Autodesk.REX.Framework
{
    /// <summary>
    /// The engine's system services of a context: errors of the running extension, progress, texts and
    /// icons, and the modules' licence level, help and about box.
    /// </summary>
    public interface IREXSystem
    {
        IREXSystemErrors Errors { get; }
        IREXTools Tools { get; }
        IREXResources Resources { get; }
        IREXModules Modules { get; }
    }

    /// <summary>
    /// The errors an extension added while it was created or ran. Show lists them in a dialog (modal or
    /// not); selecting one raises ErrorsEventHandler.
    /// </summary>
    public interface IREXSystemErrors
    {
        bool Is { get; }
        REXErrorContext Context { get; set; }
        event REXErrorsEventHandler ErrorsEventHandler;
        void Clear();
        void AddError(string Id, string Text, object ErrorObject);
        void AddError(string Id, string Text, object ErrorObject, REXErrorLevel Level);
        void Show(bool Modal, IWin32Window Owner);
    }

    /// <summary>
    /// The errors' third generation, as the extensions' system object hands them out.
    /// </summary>
    public interface IREXSystemErrors3 : IREXSystemErrors
    {
    }

    public delegate void REXErrorsEventHandler(object sender, REXErrorsEventArgs e);

    /// <summary>
    /// The error the user selected in the errors dialog.
    /// </summary>
    public class REXErrorsEventArgs : EventArgs
    {
        public string Id = "";
        public string Text = "";
        public object ErrorObject;
    }

    public interface IREXTools
    {
        /// <summary>
        /// The progress of the extension's main work.
        /// </summary>
        IREXProgress Progress { get; }

        /// <summary>
        /// The progress of a task within that work.
        /// </summary>
        IREXProgress ProgressTask { get; }
    }

    /// <summary>
    /// A progress bar with a header and a text: its own window, or a status bar's controls once
    /// ConnectExternal handed them over.
    /// </summary>
    public interface IREXProgress
    {
        string Header { get; set; }
        string Text { get; set; }
        int Steps { get; set; }
        void Show(IWin32Window Owner, int Steps);
        void Step();
        void Hide();
        void ConnectExternal(ToolStripProgressBar Bar, ToolStripLabel HeaderLabel, ToolStripLabel TextLabel);
    }

    /// <summary>
    /// The engine's texts (by id, in the context's culture) and icons (by name).
    /// </summary>
    public interface IREXResources
    {
        string Text(string Id);
        object EngineIcon();
        object EngineIcon(string Name);
    }

    /// <summary>
    /// The modules (extensions) as the engine knows them: Level asks the licence of a module, Help opens
    /// its help, About shows its about box (fields separated by tabs: name, level, description, version,
    /// parent window).
    /// </summary>
    public interface IREXModules
    {
        REXLevel Level(string Module);
        void Help(string Module, long Context);
        void About(string AboutText);
    }
}
