using System;
using System.IO;
using System.Reflection;

#nullable disable
namespace f;

// The constructor and resolve handler of the scope, as the resolver of 007 (SDACommon.AssemblyResolveScope)
// does it: the assembly's file is its simple name with the first of these extensions found, read into memory
// and loaded; the add-in folder is searched before the macro IDE's folder.
internal partial class AssemblyResolveScope
{
    private static readonly string[] Extensions = { ".dll", ".tlb", ".olb", ".ocx", ".exe", ".manifest" };

    public AssemblyResolveScope(string addinDir, string revitSDADir)
    {
        this.m_addinDir = addinDir;
        this.m_RevitSDADir = revitSDADir;
        AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(this.CurrentDomain_AssemblyResolve);
    }

    private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
    {
        try
        {
            int commaIndex = args.Name.IndexOf(",");
            if (commaIndex < 1)
                return null;
            string name = args.Name.Substring(0, commaIndex);
            foreach (string dir in new[] { this.m_addinDir, this.m_RevitSDADir })
            {
                foreach (string extension in Extensions)
                {
                    string path = Path.Combine(dir, name + extension);
                    if (File.Exists(path))
                        return Assembly.Load(File.ReadAllBytes(path));
                }
            }
        }
        catch (Exception)
        {
        }
        return null;
    }
}
