// Stand-in for the structural analysis host's COM API (RobotOM), written from its callers in 017_REXCommon
// (REXRobotContextAccess, Robot/Units/REXUnitsControl, Robot/Parameters/REXParameters): the application with
// its preferences (language), its project (unit preferences, the selections of its structure) and its
// parameter server. Everything is held in memory; nothing is computed or read from elsewhere.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace RobotOM
{
    /// <summary>
    /// Languages, numbered as the resource loader numbers them (1 is English).
    /// </summary>
    public enum IRobotLanguage
    {
        I_RL_ENGLISH = 1,
    }

    /// <summary>
    /// Kinds of objects of a structure. The values are the host's numbers; 017 asks for -1 (every kind).
    /// </summary>
    public enum IRobotObjectType
    {
    }

    public interface IRobotApplication
    {
        RobotProject Project { get; }
        IRobotPreferences Preferences { get; }
        IRobotParamServer ParamServer { get; }
    }

    public interface RobotApplication : IRobotApplication
    {
    }

    /// <summary>
    /// The application: it holds one project, its preferences and its parameter server from the start.
    /// </summary>
    [Guid("869EE2A2-B9BF-4B28-B3C9-CB3F6B7E18F5")]
    [ProgId("Robot.Application")]
    public class RobotApplicationClass : RobotApplication
    {
        private readonly RobotProjectClass project = new RobotProjectClass();
        private readonly RobotPreferencesClass preferences = new RobotPreferencesClass();
        private readonly RobotParamServerClass paramServer = new RobotParamServerClass();

        public RobotProject Project
        {
            get { return project; }
        }

        public IRobotPreferences Preferences
        {
            get { return preferences; }
        }

        public IRobotParamServer ParamServer
        {
            get { return paramServer; }
        }
    }

    public interface IRobotPreferences
    {
        int GetLanguage(IRobotLanguage Default);
    }

    /// <summary>
    /// The application's preferences: the language of its interface.
    /// </summary>
    public class RobotPreferencesClass : IRobotPreferences
    {
        /// <summary>
        /// The language number (1 is English); 0 while none is set.
        /// </summary>
        public int Language { get; set; }

        /// <summary>
        /// The language set, or Default when none is.
        /// </summary>
        public int GetLanguage(IRobotLanguage Default)
        {
            return Language != 0 ? Language : (int)Default;
        }
    }

    public interface IRobotProject
    {
        IRobotProjectPreferences Preferences { get; }
        IRobotStructure Structure { get; }
    }

    public interface RobotProject : IRobotProject
    {
    }

    public class RobotProjectClass : RobotProject
    {
        private readonly RobotProjectPreferencesClass preferences = new RobotProjectPreferencesClass();
        private readonly RobotStructureClass structure = new RobotStructureClass();

        public IRobotProjectPreferences Preferences
        {
            get { return preferences; }
        }

        public IRobotStructure Structure
        {
            get { return structure; }
        }
    }

    public interface IRobotProjectPreferences
    {
        IRobotUnits Units { get; }
    }

    public class RobotProjectPreferencesClass : IRobotProjectPreferences
    {
        private readonly RobotUnitsClass units = new RobotUnitsClass();

        public IRobotUnits Units
        {
            get { return units; }
        }
    }

    public interface IRobotStructure
    {
        IRobotSelectionFactory Selections { get; }
    }

    public class RobotStructureClass : IRobotStructure
    {
        private readonly RobotSelectionFactoryClass selections = new RobotSelectionFactoryClass();

        public IRobotSelectionFactory Selections
        {
            get { return selections; }
        }
    }

    public interface IRobotSelectionFactory
    {
        RobotSelection Get(IRobotObjectType Type);
    }

    /// <summary>
    /// The selections of a structure, one per kind of object; a kind's selection is empty until objects are
    /// added to it.
    /// </summary>
    public class RobotSelectionFactoryClass : IRobotSelectionFactory
    {
        private readonly Dictionary<IRobotObjectType, RobotSelectionClass> selections = new Dictionary<IRobotObjectType, RobotSelectionClass>();

        public RobotSelection Get(IRobotObjectType Type)
        {
            RobotSelectionClass selection;
            if (!selections.TryGetValue(Type, out selection))
            {
                selection = new RobotSelectionClass();
                selections.Add(Type, selection);
            }
            return selection;
        }
    }

    public interface IRobotSelection
    {
        int Count { get; }
        int Get(int Index);
    }

    public interface RobotSelection : IRobotSelection
    {
    }

    /// <summary>
    /// Selected objects by their numbers, in the order they were added (indexes from 0).
    /// </summary>
    public class RobotSelectionClass : RobotSelection
    {
        private readonly List<int> numbers = new List<int>();

        public int Count
        {
            get { return numbers.Count; }
        }

        public int Get(int Index)
        {
            return numbers[Index];
        }

        /// <summary>
        /// Selects an object (once).
        /// </summary>
        public void Add(int Number)
        {
            if (!numbers.Contains(Number))
                numbers.Add(Number);
        }
    }
}
