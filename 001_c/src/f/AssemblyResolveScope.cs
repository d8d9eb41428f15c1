/*
 * Unhooks its assembly-resolve handler when disposed. Only an explicit Dispose call unregisters
 * it, because Dispose(false) leaves the handler attached.
 */
using System;

#nullable disable
namespace f;

internal partial class AssemblyResolveScope : IDisposable
{
    private string m_addinDir;
    private string m_RevitSDADir;

    private void UnregisterAssemblyResolve()
    {
        AppDomain currentDomain = AppDomain.CurrentDomain;
        currentDomain.AssemblyResolve -= new ResolveEventHandler(this.CurrentDomain_AssemblyResolve);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            this.UnregisterAssemblyResolve();
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize((object) this);
    }
}
