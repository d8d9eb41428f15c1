using System;
using System.Collections.Generic;
using System.Reflection;
using ICSharpCode.SharpDevelop.Project;
using Microsoft.CSharp;
using Microsoft.VisualBasic;

internal static class MacroInteropUtilities
{
    internal static bool IsValidIdentifier(string identifier, bool isCSharp)
    {
        if (isCSharp)
        {
            return new CSharpCodeProvider().IsValidIdentifier(identifier);
        }
        return new VBCodeProvider().IsValidIdentifier(identifier);
    }

    internal static bool IsValidMacroIdentifier(string identifier, bool isCSharp)
    {
        if (isCSharp)
        {
            return new CSharpCodeProvider().IsValidIdentifier(identifier);
        }
        return new VBCodeProvider().IsValidIdentifier(identifier);
    }

    internal static List<string> GetBaseTypeMethodNames(Type addinType)
    {
        if (addinType == null)
        {
            return null;
        }
        Type baseType = addinType.BaseType;
        Assembly baseAssembly = baseType.Assembly;
        string baseTypeName = baseType.FullName;
        Type resolvedType = baseAssembly.GetType(baseTypeName);
        if (resolvedType == null)
        {
            return null;
        }
        List<string> names = new List<string>();
        MethodInfo[] methods = resolvedType.GetMethods(BindingFlags.Instance | BindingFlags.Public);
        foreach (MethodInfo method in methods)
        {
            string name = method.Name;
            string[] parts = name.Split(new char[] { '_' });
            if (parts.Length != 1)
            {
                name = parts[1];
            }
            if (!names.Contains(name))
            {
                names.Add(name);
            }
        }
        return names;
    }

    internal static Type FindRevitApiUIType(string typeName)
    {
        Assembly uiAssembly = null;
        Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
        foreach (Assembly assembly in assemblies)
        {
            if (assembly.GetName().Name.ToLower() == "revitapiui")
            {
                uiAssembly = assembly;
                break;
            }
        }
        if (uiAssembly == null)
        {
            return null;
        }
        Type type = uiAssembly.GetType(typeName);
        if (type == null)
        {
            return null;
        }
        return type;
    }

    internal static object CreateUIApplication(Autodesk.Revit.ApplicationServices.Application dbApplication)
    {
        Type uiApplicationType = FindRevitApiUIType("Autodesk.Revit.UI.UIApplication");
        if (uiApplicationType == null)
        {
            return null;
        }
        ConstructorInfo constructor = uiApplicationType.GetConstructor(new Type[] { typeof(Autodesk.Revit.ApplicationServices.Application) });
        if (constructor == null)
        {
            return null;
        }
        return constructor.Invoke(new object[] { dbApplication });
    }

    internal static object CreateUIDocument(Autodesk.Revit.DB.Document dbDocument)
    {
        Type uiDocumentType = FindRevitApiUIType("Autodesk.Revit.UI.UIDocument");
        if (uiDocumentType == null)
        {
            return null;
        }
        ConstructorInfo constructor = uiDocumentType.GetConstructor(new Type[] { typeof(Autodesk.Revit.DB.Document) });
        if (constructor == null)
        {
            return null;
        }
        return constructor.Invoke(new object[] { dbDocument });
    }

    internal static void OnProjectCreated(object sender, ProjectEventArgs e)
    {
        MSBuildBasedProject project = e.Project as MSBuildBasedProject;
        if (project != null)
        {
            foreach (string platform in project.PlatformNames)
            {
                if (Environment.Is64BitProcess)
                {
                    project.SetProperty(null, platform, "PlatformTarget", "x64", PropertyStorageLocations.PlatformSpecific, false);
                }
                else
                {
                    project.SetProperty(null, platform, "PlatformTarget", "x86", PropertyStorageLocations.PlatformSpecific, false);
                }
            }
            project.Save();
        }
    }
}
