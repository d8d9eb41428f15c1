/*
 * Loads a language binding assembly from a fixed subfolder under the Revit folder and returns a
 * new instance of its ScriptEngine class as IScriptEngine. Each property read loads the assembly
 * from its path and creates a fresh engine. The result is null if that type does not implement the
 * interface.
 */
using System;
using SDACommon;
using System.Reflection;
using System.IO;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;

namespace SDACommon
{
    public class ScriptEngineManager
    {
        public static IScriptEngine RubyEngine
        {
            get
            {
                IScriptEngine IronRubyBinding = null;

                string ironRubyBindingDLLPath = Path.Combine(getRevitFolderPath(),
                    "SDA", "AddIns", "BackendBindings", "RubyBinding", "RevitRuby.dll");

                Assembly binding = Assembly.LoadFrom(ironRubyBindingDLLPath);

                Type engineClass = binding.GetType("RevitRuby.ScriptEngine");
                object engineInstance = Activator.CreateInstance(engineClass);
                IronRubyBinding = engineInstance as IScriptEngine;

                return IronRubyBinding;
            }
        }

        public static IScriptEngine PythonEngine
        {
            get
            {
                IScriptEngine PythonBinding = null;

                string pythonBindingDLLPath = Path.Combine(
                    getRevitFolderPath(),
                    "SDA", "AddIns", "BackendBindings", "PythonBinding", "RevitPython.dll");

                Assembly binding = Assembly.LoadFrom(pythonBindingDLLPath);

                // The class is looked up by its full name in that assembly only.
                Type engineClass = binding.GetType("RevitPython.ScriptEngine");
                object engineInstance = Activator.CreateInstance(engineClass);
                PythonBinding = engineInstance as IScriptEngine;

                return PythonBinding;
            }

        }

        static string getRevitFolderPath()
        {
            // The folder of this assembly is taken as the Revit folder, unless it ends in sda\bin
            // in any letter case. In that case those seven characters are cut, so ...\SDA\bin
            // becomes ...\ with its trailing separator kept.
            string pathOfThisDll = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (pathOfThisDll.ToLower().EndsWith("sda\\bin"))
                pathOfThisDll = pathOfThisDll.Substring(0, pathOfThisDll.Length - 7);
            return pathOfThisDll;
        }

    }
}
