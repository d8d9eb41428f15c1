/*
 * Lazily builds one shared resource Manager from MainAssembly, a sub-path and a language number,
 * and hands the same instance to every later caller. If the new manager's Check() returns null,
 * its Language is set to 1.
 */
using Autodesk.Common.AResourcesControl;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Autodesk.Common
{
    [ComVisible(false)]
    class AResourcesControlManager
    {
        private static Manager m_ResControl;

        public static Manager Get()
        {
            return Get("res", 1);
        }

        public static Manager Get(long Lang)
        {
            return Get("res",Lang);

        }

        private static Assembly assembly;

        /// <summary>
        /// The arguments only matter on the first call. Once m_ResControl exists, SubPath and Lang
        /// are ignored and the cached manager is returned unchanged.
        /// </summary>
        public static Manager Get(string SubPath, long Lang)
        {
            if (m_ResControl == null)
            {
                    m_ResControl = new Manager(MainAssembly, Lang, SubPath);
                    if (m_ResControl.Check() == null)
                    {
                        m_ResControl.Language = 1;
                    }
            }
            return m_ResControl;
        }

        /// <summary>
        /// Falls back to the executing assembly while unset. Set it before the first Get, because
        /// the manager is built only once.
        /// </summary>
        public static System.Reflection.Assembly MainAssembly
        {
            get
            {
                if (assembly == null)
                { return System.Reflection.Assembly.GetExecutingAssembly(); }
                else
                { return assembly; }
            }
            set { assembly = value; }
        }
    }
}
