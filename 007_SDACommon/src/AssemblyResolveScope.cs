/*
 * Hooks the current AppDomain's AssemblyResolve event for as long as an instance lives, so that
 * assemblies the runtime cannot find are looked up by simple name in one given folder. The
 * constructor subscribes and Dispose unsubscribes, so a scope should wrap the code whose
 * dependencies must be found there. The finalizer unsubscribes if Dispose was never called.
 */
using System;
using System.IO;
using System.Reflection;

namespace SDACommon
{
    //This class is used to resovle the issue "Assembly not Found" status in Revit
    public class AssemblyResolveScope : IDisposable
    {
        private string m_addinFolder;
        /// <summary>
        /// Set by Dispose so that the finalizer does not unsubscribe a second time.
        /// </summary>
        private bool m_mDisposed = false;

        public AssemblyResolveScope(string folder)
        {
            m_addinFolder = folder;
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }

        ~AssemblyResolveScope()
        {
            if (!m_mDisposed) Dispose();
        }

        public void Dispose()
        {
            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            m_mDisposed = true;
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly rtnAssembly = null;

            try
            {
                //index for the comma befor version number
                int commaIndex = args.Name.IndexOf(",");
                if (commaIndex != -1)
                {
                    // get the file name of the assembly
                    string name = args.Name.Substring(0, commaIndex);
                    if (!string.IsNullOrEmpty(name))
                    {
                        string fileName = Path.Combine(m_addinFolder, name);
                        string realFileName = null;

                        // Extensions are tried in this fixed order and the first existing file
                        // wins, so Foo.dll is chosen over Foo.exe when both are present.
                        if (File.Exists(fileName + ".dll"))
                        {
                            realFileName = fileName + ".dll";
                        }
                        else if (File.Exists(fileName + ".tlb"))
                        {
                            realFileName = fileName + ".tlb";
                        }
                        else if (File.Exists(fileName + ".olb"))
                        {
                            realFileName = fileName + ".olb";
                        }
                        else if (File.Exists(fileName + ".ocx"))
                        {
                            realFileName = fileName + ".ocx";
                        }
                        else if (File.Exists(fileName + ".exe"))
                        {
                            realFileName = fileName + ".exe";
                        }
                        else if (File.Exists(fileName + ".manifest"))
                        {
                            realFileName = fileName + ".manifest";
                        }

                        if (!string.IsNullOrEmpty(realFileName))
                        {
                            byte[] rawAssembly = null;
                            FileStream fileStream = new FileStream(realFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                            int length = Convert.ToInt32(fileStream.Length);
                            rawAssembly = new byte[length];
                            fileStream.Read(rawAssembly, 0, length);
                            fileStream.Close();
                            // The assembly is built from the bytes read here, not loaded by its
                            // path.
                            rtnAssembly = Assembly.Load(rawAssembly);
                        }
                    }
                }
            }
            catch (Exception)
            {
                //ignor the error
                return null;
            }

            // Null tells the runtime this handler found nothing. Any exception above also ends in
            // null.
            return rtnAssembly;
        }
    }
}
