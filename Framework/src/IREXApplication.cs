using System;

namespace Autodesk.REX.Framework
{
    /// <summary>
    /// An extension as the engine and other extensions drive it: created for a context, shown (modal) or
    /// handed out as a control, sent commands and events.
    /// </summary>
    public interface IREXApplication
    {
        bool Create(ref REXApplicationContext AppContext);
        bool Modal(ref REXApplicationContext AppContext);
        bool Show();
        void Close();
        object Control();
        object Event(ref REXEvent EventStruct);
        object Command(ref REXCommand CommandStruct);
        bool Visible { get; set; }
        string GetVersion(REXVersionType Version);
        string GetText(string Name);
    }

    /// <summary>
    /// The second generation: created for a REXContext.
    /// </summary>
    public interface IREXApplication2 : IREXApplication
    {
        bool Create(ref REXContext AppContext);
        bool Modal(ref REXContext AppContext);
    }

    /// <summary>
    /// The third generation: an object serving the application (or null).
    /// </summary>
    public interface IREXApplication3 : IREXApplication2
    {
        object GetService();
    }

    /// <summary>
    /// The fourth generation: the extension's unique id.
    /// </summary>
    public interface IREXApplication4 : IREXApplication3
    {
        Guid GetUniqueId();
    }

    /// <summary>
    /// A command sent to an extension, with its object (a query's name, a setting...).
    /// </summary>
    public struct REXCommand
    {
        public REXCommandType Command;
        public object CommandObject;

        public REXCommand(REXCommandType Command)
        {
            this.Command = Command;
            CommandObject = null;
        }

        public REXCommand(REXCommandType Command, object CommandObject)
        {
            this.Command = Command;
            this.CommandObject = CommandObject;
        }
    }

    /// <summary>
    /// An event forwarded to an extension; events with details derive from it.
    /// </summary>
    public class REXEvent
    {
        public REXEventType Event;

        public REXEvent(REXEventType Event)
        {
            this.Event = Event;
        }
    }

    /// <summary>
    /// An extension loaded from its assembly (LoadExtension), ready to be created for a context.
    /// </summary>
    public class REXApplicationInstance
    {
        public IREXApplication Application { get; private set; }

        /// <summary>
        /// Loads the assembly and creates the named class; true when it is an extension (IREXApplication).
        /// </summary>
        public bool LoadExtension(string AssemblyPath, string TypeName)
        {
            Application = Autodesk.REX.Framework.Application.REXApplicationCaller.LoadExtension(AssemblyPath, TypeName);
            return Application != null;
        }
    }
}
