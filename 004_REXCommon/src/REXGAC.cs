using System;
using System.IO;
using System.Reflection;

namespace REX.Common
{
    internal class REXGAC
    {
        /// <summary>
        /// This is Default Path for GAC...
        /// </summary>
        private string REXGACPath;

        /// <summary>
        /// Constructor
        /// </summary>
        public REXGAC(string Path)
        {
            // Set GAC Location...
            REXGACPath = Path;

            // Set Assembly Resolver...
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(REXResolveEventHandler);
        }

        /// <summary>
        /// This is main event used to dynamically resolve and load required Assemblies... 
        /// </summary>
        private Assembly REXResolveEventHandler(object sender, ResolveEventArgs args)
        {
            string Path = "";
            foreach (AssemblyName Ref in Assembly.GetExecutingAssembly().GetReferencedAssemblies())
            {
                if (Ref.FullName.Substring(0, Ref.FullName.IndexOf(",")) == args.Name.Split(',')[0])
                {
                    Path = System.IO.Path.Combine(REXGACPath, args.Name.Split(',')[0]) + ".dll";
                    break;
                }
            }
            if (File.Exists(Path))
            {
                return Assembly.LoadFrom(Path);
            }
            return null;
        }
    }
}
