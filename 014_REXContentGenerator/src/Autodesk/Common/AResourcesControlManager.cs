/*
 * Keeps one lazily built resource manager per process for the main assembly and a language or
 * culture, and swaps the current thread's cultures on request. AResourcesControlManager builds its
 * manager once and keeps it. AResourcesControlCultureManager rebuilds its shared instance whenever
 * the requested language or culture changes, and falls back to language 1 or "en-US" when Check()
 * on a new instance returns null. Set MainAssembly before the first Get, since a built manager
 * keeps the assembly it was given.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace Autodesk.Common
{
    [ComVisible(false)]
    internal class AResourcesControlManager
    {
        private static Autodesk.Common.AResourcesControl.Manager m_ResControl;
        private static Assembly assembly;

        public static Autodesk.Common.AResourcesControl.Manager Get()
        {
            return Get("res", 1L);
        }

        public static Autodesk.Common.AResourcesControl.Manager Get(long Lang)
        {
            return Get("res", Lang);
        }

        /// <summary>
        /// Only the first call uses SubPath and Lang. Later calls return the cached manager
        /// whatever arguments they pass, so Get(2) after Get() still returns the manager built for
        /// language 1.
        /// </summary>
        public static Autodesk.Common.AResourcesControl.Manager Get(string SubPath, long Lang)
        {
            if (m_ResControl == null)
            {
                m_ResControl = new Autodesk.Common.AResourcesControl.Manager(MainAssembly, Lang, SubPath);
                // When Check() returns null, the language is switched to 1 on the same instance
                // instead of building a new one.
                if (m_ResControl.Check() == null)
                {
                    m_ResControl.Language = 1L;
                }
            }
            return m_ResControl;
        }

        /// <summary>
        /// Falls back to the executing assembly until something is assigned.
        /// </summary>
        public static Assembly MainAssembly
        {
            get
            {
                if (assembly == null)
                {
                    return Assembly.GetExecutingAssembly();
                }
                return assembly;
            }
            set
            {
                assembly = value;
            }
        }

        public AResourcesControlManager()
        {
        }
    }

    internal class AResourcesControlCultureManager
    {
        private static Assembly assembly;
        private static Autodesk.Common.AResourcesControl.CultureManager m_ResControl;

        /// <summary>
        /// Starts at -1 so the first Get(long) with any other value takes the rebuild path. The
        /// long and string overloads share m_ResControl, so a call to one replaces the instance the
        /// other returned.
        /// </summary>
        private static long m_Language = -1L;
        private static string m_CultureInfo = "";
        private static CultureInfo CurrentUICultureRef = null;
        private static CultureInfo CurrentCultureRef = null;
        private static CultureInfo TempUICultureRef = null;
        private static CultureInfo TempCultureRef = null;

        [DllImport("kernel32.dll", EntryPoint = "GetSystemDefaultLCID")]
        private static extern IntPtr GetSystemDefaultLCID();

        public static Assembly MainAssembly
        {
            get
            {
                if (assembly == null)
                {
                    return Assembly.GetExecutingAssembly();
                }
                return assembly;
            }
            set
            {
                assembly = value;
            }
        }

        public static Autodesk.Common.AResourcesControl.CultureManager Get()
        {
            return m_ResControl;
        }

        public static Autodesk.Common.AResourcesControl.CultureManager Get(long Lang)
        {
            // A changed language always rebuilds through ReGet: Get(7) then Get(7) builds once and
            // then returns the cached instance, while Get(7) then Get(9) builds twice. On a first
            // call, the cached branch below is reached only when Lang is -1.
            if (Lang != m_Language)
            {
                m_Language = Lang;
                return ReGet(Lang);
            }
            if (m_ResControl == null)
            {
                m_ResControl = new Autodesk.Common.AResourcesControl.CultureManager(MainAssembly, Lang);
                if (((Autodesk.Common.AResourcesControl.Manager)m_ResControl).Check() == null)
                {
                    m_ResControl = new Autodesk.Common.AResourcesControl.CultureManager(MainAssembly, 1L);
                }
            }
            return m_ResControl;
        }

        /// <summary>
        /// Always builds a new instance and falls back to language 1 when Check() returns null; it
        /// does not update m_Language.
        /// </summary>
        public static Autodesk.Common.AResourcesControl.CultureManager ReGet(long Lang)
        {
            m_ResControl = new Autodesk.Common.AResourcesControl.CultureManager(MainAssembly, Lang);
            if (((Autodesk.Common.AResourcesControl.Manager)m_ResControl).Check() == null)
            {
                m_ResControl = new Autodesk.Common.AResourcesControl.CultureManager(MainAssembly, 1L);
            }
            return m_ResControl;
        }

        public static Autodesk.Common.AResourcesControl.CultureManager Get(string CultureInfoName)
        {
            // Rebuilds when the name changes, or when the stored name differs from the thread's UI
            // culture. With the UI culture "de-DE", calling Get("de-DE") twice builds once, but
            // with any other UI culture every call rebuilds.
            if (CultureInfoName != m_CultureInfo || m_CultureInfo != Thread.CurrentThread.CurrentUICulture.Name)
            {
                m_CultureInfo = CultureInfoName;
                return ReGet(CultureInfoName);
            }
            if (m_ResControl == null)
            {
                m_ResControl = new Autodesk.Common.AResourcesControl.CultureManager(MainAssembly, CultureInfoName);
                if (((Autodesk.Common.AResourcesControl.Manager)m_ResControl).Check() == null)
                {
                    m_ResControl = new Autodesk.Common.AResourcesControl.CultureManager(MainAssembly, "en-US");
                }
            }
            return m_ResControl;
        }

        public static Autodesk.Common.AResourcesControl.CultureManager ReGet(string CultureInfoName)
        {
            m_ResControl = new Autodesk.Common.AResourcesControl.CultureManager(MainAssembly, CultureInfoName);
            if (((Autodesk.Common.AResourcesControl.Manager)m_ResControl).Check() == null)
            {
                m_ResControl = new Autodesk.Common.AResourcesControl.CultureManager(MainAssembly, "en-US");
            }
            return m_ResControl;
        }

        /// <summary>
        /// Saves the thread's cultures in static fields before replacing both with CultureName. A
        /// second call before CurrentThreadCultureRestore overwrites the saved pair, and because
        /// the fields are shared by all threads, Set and Restore belong on the same thread.
        /// </summary>
        public static void CurrentThreadCultureSet(string CultureName)
        {
            TempUICultureRef = Thread.CurrentThread.CurrentUICulture;
            TempCultureRef = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(CultureName);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(CultureName);
        }

        public static void CurrentThreadCultureRestore()
        {
            Thread.CurrentThread.CurrentUICulture = TempUICultureRef;
            Thread.CurrentThread.CurrentCulture = TempCultureRef;
        }

        /// <summary>
        /// Computed once per process from the system default locale identifier. If CultureInfo
        /// rejects that identifier, the thread's culture at the first read is cached instead;
        /// UserCurrentUICulture does the same with the UI culture.
        /// </summary>
        public static CultureInfo UserCurrentCulture
        {
            get
            {
                if (CurrentCultureRef == null)
                {
                    try
                    {
                        CurrentCultureRef = new CultureInfo((int)GetSystemDefaultLCID());
                    }
                    catch (Exception)
                    {
                        CurrentCultureRef = Thread.CurrentThread.CurrentCulture;
                    }
                }
                return CurrentCultureRef;
            }
        }

        public static CultureInfo UserCurrentUICulture
        {
            get
            {
                if (CurrentUICultureRef == null)
                {
                    try
                    {
                        CurrentUICultureRef = new CultureInfo((int)GetSystemDefaultLCID());
                    }
                    catch (Exception)
                    {
                        CurrentUICultureRef = Thread.CurrentThread.CurrentUICulture;
                    }
                }
                return CurrentUICultureRef;
            }
        }

        public AResourcesControlCultureManager()
        {
        }
    }
}
