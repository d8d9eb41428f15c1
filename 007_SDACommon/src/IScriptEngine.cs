/*
 * Contract for a script engine: set search paths, run a file, create class instances, invoke
 * members and list macro names.
 */
using System.Collections.Generic;

namespace SDACommon
{
    public interface IScriptEngine
    {
        void SetSearchPaths(ICollection<string> paths);
        void ExecuteFile(string path);
        object CreateInstance(string className);
        object InvokeMember(object obj, string memberName);
        IList<string> GetMacros(string className, object obj, List<string> excludedMethodNames);
    }
}
