using System;
using System.Linq;

namespace SDACommon
{
    /// <summary>
    /// Available project Type. The supported project Type may increase
    /// in the future.
    /// </summary>
    public enum ProjectType
    {
        Unknown,
        CSharp,
        VBNet,
        IronRuby,
        IronPython
    }
    /// <summary>
    ///  Project info that client will send to sda to configure the sda
    ///  properties and the user friendly project template name.
    /// </summary>
    [Serializable]
    public class ProjectInfo
    {
        public bool IsApplication;
        public bool IsDB;                   // Whether it is a project that runs in revit DB thread.
        public ProjectType ProjectType;
        public string ProjectTemplateName;
        public string ProjectTemplateCategoryName;
        public string MainFileName;         //Main file of this project
        public string SolutionName;
        public string SolutionPath;
        public string ProjectName;              // project name in a solution
        public string ProjectPath;              // project path in the solution path
        public string SolutionFilePath;
        public string StartupClass;             //  the startup class of the ruby project
        public string MethodToInsertAfter;      // showed for ruby project, insert the tools after this method

        /// <summary>
        /// Get the method full name from the project script (i.e. add full class name to the
        /// method name).
        /// </summary>
        /// <param name="methodName">Method name.</param>
        /// <returns>Method's full name.</returns>
        public string GetMethodDotNetName(string methodName)
        {
            return StartupClass + "." + methodName;
        }
    }
}
