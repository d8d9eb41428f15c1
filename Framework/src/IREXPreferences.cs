using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Autodesk.REX.Framework
{
    /// <summary>
    /// The engine's preferences of a context.
    /// </summary>
    public interface IREXPreferences
    {
    }

    /// <summary>
    /// The preferences' second generation: the regional settings.
    /// </summary>
    public interface IREXPreferences2 : IREXPreferences
    {
        IREXRegionalSettings RegionalSettings { get; }
    }

    /// <summary>
    /// The selected regional (country) and its catalogues of sections and materials with their database
    /// files. Save writes the selection as text, Load reads it back (and leaves the text as saved).
    /// </summary>
    public interface IREXRegionalSettings
    {
        REXRegional Selected { get; }
        REXCatalogues Catalogues { get; }
        bool Save(ref string Text);
        bool Load(ref string Text);

        /// <summary>
        /// Data of the regional settings command: CommandDescription (its text), CommandImage (its image,
        /// or null); null for other names.
        /// </summary>
        object GetData(string Name);

        /// <summary>
        /// New regional settings of the same engine, with the selection a later Load gives them.
        /// </summary>
        IREXRegionalSettings NewInstance { get; }
    }

    /// <summary>
    /// The regional settings' second generation: the dialog that selects a regional.
    /// </summary>
    public interface IREXRegionalSettings2 : IREXRegionalSettings
    {
        IREXRegionalSettingsForm Form { get; }
    }

    public interface IREXRegionalSettingsForm
    {
        event REXRegionalSettingsFormEventHandler Event;
        DialogResult ShowDialog(IWin32Window Owner);
    }

    public delegate void REXRegionalSettingsFormEventHandler(object sender, REXRegionalSettingsFormEventArgs e);

    /// <summary>
    /// How the user closed the regional settings dialog.
    /// </summary>
    public class REXRegionalSettingsFormEventArgs : EventArgs
    {
        public REXDialogResult DialogResult;
    }

    /// <summary>
    /// A regional of the engine's settings: a country with its culture (Name), locale id, and the
    /// catalogues it uses (catalogue name: the system-paths type of its folder and its databases).
    /// </summary>
    public class REXRegional
    {
        public string Name = "";
        public string Country = "";
        public string CountryCode = "";
        public string Language = "";
        public int LCID;
        public List<REXCatalogue> Catalogues = new List<REXCatalogue>();
    }

    /// <summary>
    /// The catalogues of the selected regional, and the user's own databases folder (UserFullPath).
    /// </summary>
    public class REXCatalogues : List<REXCatalogue>
    {
        public enum KnownNames
        {
            SECTIONS = 0, Sections = SECTIONS,
            MATERIALS = 1, Materials = MATERIALS,
        }

        public string UserFullPath = "";

        public REXCatalogue this[KnownNames Name]
        {
            get { return GetOne(Name); }
        }

        /// <summary>
        /// The catalogue of that name (ignoring case), or null.
        /// </summary>
        public REXCatalogue GetOne(KnownNames Name)
        {
            return Find(c => string.Compare(c.Name, Name.ToString(), StringComparison.OrdinalIgnoreCase) == 0);
        }
    }

    /// <summary>
    /// A catalogue: its name, its folder (FullPath; before it is resolved, the name of the system-paths
    /// type of the folder) and its databases.
    /// </summary>
    public class REXCatalogue
    {
        public string Name = "";
        public string FullPath = "";
        public REXDatabases Databases = new REXDatabases();
    }

    public class REXDatabases : List<REXDatabase>
    {
        /// <summary>
        /// The first database of that name (ignoring case), or null.
        /// </summary>
        public REXDatabase GetByNameOne(string Name)
        {
            return Find(d => string.Compare(d.Name, Name, StringComparison.OrdinalIgnoreCase) == 0);
        }
    }

    /// <summary>
    /// A database file of a catalogue: its name and its file (FullPath; before it is resolved, the name of
    /// the system-paths type of the catalogue's folder).
    /// </summary>
    public class REXDatabase
    {
        public string Name = "";
        public string FullPath = "";
    }

    /// <summary>
    /// The engine's manager of extensions.
    /// </summary>
    public interface IREXManager
    {
    }

    /// <summary>
    /// What the manager tells its listeners.
    /// </summary>
    public class REXManagerEventArgs : EventArgs
    {
        public REXManagerEventType Type;
    }
}
