/*
 * Adds a handler for assemblies the runtime cannot find and looks for them as DLL files in a fixed
 * directory. The handler is registered when the object is built and removed on Dispose, so the
 * object's lifetime decides when that directory is searched.
 */
using System;
using System.IO;
using System.Reflection;

#nullable disable
namespace d;

public class SDAAssemblyResolver : IDisposable
{
    private string m_RevitSDADir;

    public SDAAssemblyResolver(string revitSDADir)
    {
        this.m_RevitSDADir = revitSDADir;
        AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(this.currentDomain_AssemblyResolve);
    }

    private void Cleanup() => this.UnregisterAssemblyResolve();

    private void UnregisterAssemblyResolve()
    {
        AppDomain currentDomain = AppDomain.CurrentDomain;
        currentDomain.AssemblyResolve -= new ResolveEventHandler(this.currentDomain_AssemblyResolve);
    }

    public Assembly currentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
    {
        string fileName = args.Name;
        if (fileName.Contains(","))
            fileName = fileName.Substring(0, args.Name.IndexOf(",")) + ".dll";
        else
            fileName = fileName + ".dll";
        string path = Path.Combine(this.m_RevitSDADir, fileName);
        // Returning null lets other handlers or the default failure path deal with names that are
        // not in the directory.
        if (!File.Exists(path))
            return null;
        Assembly assembly = Assembly.LoadFrom(path);
        if (assembly == null)
            throw new FileLoadException(string.Format("Failed to load {0} from {1}.", (object) fileName, (object) this.m_RevitSDADir));
        return assembly;
    }

    protected virtual void Dispose(bool disposing)
    {
        // A new delegate with the same target and method equals the one added, so the removal
        // succeeds. Both Dispose overloads unregister whatever the value of disposing.
        this.UnregisterAssemblyResolve();
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize((object) this);
    }
}
