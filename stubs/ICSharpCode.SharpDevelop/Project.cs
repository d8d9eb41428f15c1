// Stand-in for the macro IDE's projects (ICSharpCode.SharpDevelop.Project), written from its callers in 001_c
// (MacroDocument, MacroInteropUtilities, BuildLogger): loading a project file through its binding, the event a
// created project raises, an MSBuild project's properties per configuration and platform, and a build's error
// or warning. A project holds what it is given in memory and writes its properties into its file on Save.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ICSharpCode.SharpDevelop.Dom;

namespace ICSharpCode.SharpDevelop.Project
{
    /// <summary>
    /// Watches a solution's project files for changes made outside the IDE.
    /// </summary>
    public interface IProjectChangeWatcher
    {
    }

    public class Solution
    {
        public Solution(IProjectChangeWatcher changeWatcher)
        {
            ChangeWatcher = changeWatcher;
        }

        public IProjectChangeWatcher ChangeWatcher { get; }
    }

    /// <summary>
    /// What a binding needs to load a project: its solution, file and name.
    /// </summary>
    public class ProjectLoadInformation
    {
        public ProjectLoadInformation(Solution parentSolution, string fileName, string projectName)
        {
            ParentSolution = parentSolution;
            FileName = fileName;
            ProjectName = projectName;
        }

        public Solution ParentSolution { get; }
        public string FileName { get; }
        public string ProjectName { get; }
    }

    public interface IProject
    {
        string FileName { get; }
        string Name { get; }

        /// <summary>
        /// A new content of the project's classes, to be filled by the parser.
        /// </summary>
        DefaultProjectContent CreateProjectContent();
    }

    public interface IProjectBinding
    {
        IProject LoadProject(ProjectLoadInformation loadInformation);
    }

    /// <summary>
    /// The language bindings that load projects. Every language's project file is an MSBuild project here.
    /// </summary>
    public static class ProjectBindingService
    {
        private class MSBuildBinding : IProjectBinding
        {
            public IProject LoadProject(ProjectLoadInformation loadInformation) => new MSBuildBasedProject(loadInformation);
        }

        public static IProjectBinding GetBindingPerProjectFile(string fileName) => new MSBuildBinding();
    }

    /// <summary>
    /// Where a property is kept in the project file: for every configuration and platform, or for one of them.
    /// </summary>
    [Flags]
    public enum PropertyStorageLocations
    {
        Base = 0,
        ConfigurationSpecific = 1,
        PlatformSpecific = 2,
    }

    /// <summary>
    /// A project in an MSBuild file. A new project has the platform AnyCPU; Save writes each property into a
    /// property group conditioned on the configuration and platform it was set for.
    /// </summary>
    public class MSBuildBasedProject : IProject
    {
        private readonly Dictionary<(string Configuration, string Platform, string Name), string> properties = new Dictionary<(string, string, string), string>();

        public MSBuildBasedProject(ProjectLoadInformation loadInformation)
        {
            FileName = loadInformation.FileName;
            Name = loadInformation.ProjectName;
        }

        public string FileName { get; }
        public string Name { get; }
        public ICollection<string> PlatformNames { get; } = new List<string> { "AnyCPU" };

        public DefaultProjectContent CreateProjectContent() => new DefaultProjectContent();

        public void SetProperty(string configuration, string platform, string propertyName, string value, PropertyStorageLocations location, bool treatPropertyValueAsLiteral)
        {
            if ((location & PropertyStorageLocations.ConfigurationSpecific) == 0)
                configuration = null;
            if ((location & PropertyStorageLocations.PlatformSpecific) == 0)
                platform = null;
            properties[(configuration, platform, propertyName)] = value;
        }

        public void Save()
        {
            XNamespace ns = "http://schemas.microsoft.com/developer/msbuild/2003";
            var project = new XElement(ns + "Project");
            foreach (var group in properties.GroupBy(p => (p.Key.Configuration, p.Key.Platform)))
            {
                var element = new XElement(ns + "PropertyGroup", group.Select(p => new XElement(ns + p.Key.Name, p.Value)));
                var conditions = new List<string>();
                if (group.Key.Configuration != null)
                    conditions.Add("'$(Configuration)' == '" + group.Key.Configuration + "'");
                if (group.Key.Platform != null)
                    conditions.Add("'$(Platform)' == '" + group.Key.Platform + "'");
                if (conditions.Count > 0)
                    element.SetAttributeValue("Condition", " " + string.Join(" And ", conditions) + " ");
                project.Add(element);
            }
            project.Save(FileName);
        }
    }

    public class ProjectEventArgs : EventArgs
    {
        public ProjectEventArgs(IProject project)
        {
            Project = project;
        }

        public IProject Project { get; }
    }

    /// <summary>
    /// An error or a warning of a build, shown as one line: file(line,column): error|warning code: text.
    /// </summary>
    public class BuildError
    {
        public BuildError(string fileName, int line, int column, string errorCode, string errorText)
        {
            FileName = fileName;
            Line = line;
            Column = column;
            ErrorCode = errorCode;
            ErrorText = errorText;
        }

        public string FileName { get; }
        public int Line { get; }
        public int Column { get; }
        public string ErrorCode { get; }
        public string ErrorText { get; }
        public bool IsWarning { get; set; }
        public string Subcategory { get; set; }
        public string HelpKeyword { get; set; }

        public override string ToString()
        {
            string place = string.IsNullOrEmpty(FileName) ? "" : FileName + "(" + Line + "," + Column + "): ";
            return place + (IsWarning ? "warning " : "error ") + ErrorCode + ": " + ErrorText;
        }
    }
}
