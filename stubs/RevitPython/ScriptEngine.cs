// Replacement for the macro IDE's Python binding (RevitPython.dll), written from its callers in 007_SDACommon
// (ScriptEngineManager, IScriptEngine): a script engine over IronPython. Macro files run in one scope of the
// engine; their classes are created and their methods invoked by name. A class's macros are its methods whose
// names do not start with "_" and that take no argument but self.
using System.Collections.Generic;
using System.Linq;
using IronPython.Hosting;
using Microsoft.Scripting.Hosting;
using SDACommon;

namespace RevitPython
{
    public class ScriptEngine : IScriptEngine
    {
        private readonly Microsoft.Scripting.Hosting.ScriptEngine engine;
        private readonly ScriptScope scope;

        public ScriptEngine()
        {
            engine = Python.CreateEngine();
            scope = engine.CreateScope();
        }

        public void SetSearchPaths(ICollection<string> paths) => engine.SetSearchPaths(paths);

        public void ExecuteFile(string path) => engine.ExecuteFile(path, scope);

        public object CreateInstance(string className) => engine.Operations.CreateInstance(scope.GetVariable<object>(className));

        public object InvokeMember(object obj, string memberName) => engine.Operations.InvokeMember(obj, memberName);

        /// <summary>
        /// The macros of the class named className (of obj's class where no name is given), less the excluded names.
        /// </summary>
        public IList<string> GetMacros(string className, object obj, List<string> excludedMethodNames)
        {
            ObjectOperations operations = engine.Operations;
            object type = string.IsNullOrEmpty(className) ? operations.GetMember<object>(obj, "__class__") : scope.GetVariable<object>(className);
            return operations.GetMemberNames(type)
                .Where(name => !name.StartsWith("_") && excludedMethodNames?.Contains(name) != true)
                .Where(name => operations.TryGetMember(operations.GetMember<object>(type, name), "__code__", out object code)
                    && operations.GetMember<int>(code, "co_argcount") == 1)
                .ToList();
        }
    }
}
