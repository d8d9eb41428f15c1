// Stand-in for the macro IDE's Ruby binding (RevitRuby.dll), written from its callers in 007_SDACommon
// (ScriptEngineManager, IScriptEngine). No Ruby engine is to be had here: the stand-in keeps the search paths it
// is given and answers every run with NotSupportedException.
using System;
using System.Collections.Generic;
using SDACommon;

namespace RevitRuby
{
    public class ScriptEngine : IScriptEngine
    {
        public const string Message = "No Ruby engine is installed: Ruby macros cannot run here.";

        private readonly List<string> searchPaths = new List<string>();

        public void SetSearchPaths(ICollection<string> paths)
        {
            searchPaths.Clear();
            searchPaths.AddRange(paths);
        }

        public void ExecuteFile(string path) => throw new NotSupportedException(Message);

        public object CreateInstance(string className) => throw new NotSupportedException(Message);

        public object InvokeMember(object obj, string memberName) => throw new NotSupportedException(Message);

        public IList<string> GetMacros(string className, object obj, List<string> excludedMethodNames) => throw new NotSupportedException(Message);
    }
}
