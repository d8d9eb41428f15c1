/*
 * Keeps process-wide cached resource managers for one assembly, chosen either by a numeric
 * language code or by a culture name. The code-based Manager is built once, while the
 * CultureManager is rebuilt whenever the requested code or name changes. Both fall back to a
 * default (language 1 or "en-US") when Check returns null. MainAssembly should be set before the
 * first Get, because the managers capture it when they are built. The culture class also swaps the
 * thread cultures temporarily and restores them, and caches a culture built from the system
 * default locale id.
 */
using Autodesk.Common.AResourcesControl;
using System;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Autodesk.Common
{
    [ComVisible(false)]
    class AResourcesControlManager
    {
        /// <summary>
        /// Built by the first Get call only; later calls return it unchanged and ignore their Lang
        /// and SubPath arguments.
        /// </summary>
        static Autodesk.Common.AResourcesControl.Manager m_ResControl = null;

        static Assembly assembly = null;

        public static Manager Get()
        {
            // Defaults to the "res" subpath and language 1.
            return Get("res", 1);
        }

        public static Manager Get(long Lang)
        {
            return Get("res", Lang);
        }

        public static Manager Get(string SubPath, long Lang)
        {
            if (m_ResControl == null)
            {
                m_ResControl = new Autodesk.Common.AResourcesControl.Manager(MainAssembly, Lang, SubPath);
                // Unlike the culture manager, the existing instance is kept and only its Language
                // property is switched to 1.
                if (m_ResControl.Check() == null)           //Μήπως έχει δοθεί λάθος κωδικός γλώσσας..? Set το Autodesk default (1)
                    m_ResControl.Language = 1;
            }
            return m_ResControl;
        }

        /// <summary>
        /// Falls back to the executing assembly when nothing has been set.
        /// </summary>
        public static Assembly MainAssembly
        {
            set
            {
                assembly = value;
            }
            get
            {
                if (assembly == null)
                {
                    return Assembly.GetExecutingAssembly();
                }
                else
                {
                    return assembly;
                }
            }
        }
    }

    class AResourcesControlCultureManager
    {
        /// <summary>
        /// Starts at -1, so the first Get(long) with any other code differs and goes through ReGet.
        /// </summary>
        static long m_Language = -1;
        static string m_CultureInfo = "";

        static Assembly assembly = null;

        static CultureInfo CurrentUICultureRef = null;
        static CultureInfo CurrentCultureRef = null;
        static CultureInfo TempUICultureRef = null;
        static CultureInfo TempCultureRef = null;

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetSystemDefaultLCID();

        public static Assembly MainAssembly
        {
            set
            {
                assembly = value;
            }
            get
            {
                if (assembly == null)
                {
                    return Assembly.GetExecutingAssembly();
                }
                else
                {
                    return assembly;
                }
            }
        }

        static Autodesk.Common.AResourcesControl.CultureManager m_ResControl = null;
        /// <summary>
        /// Returns whichever manager the last Get or ReGet built, and null before any of them has
        /// run.
        /// </summary>
        public static CultureManager Get()
        {
            return m_ResControl;
        }

        public static CultureManager Get(long Lang)
        {
            // The cache is reused only when the same code is requested twice in a row: Get(3),
            // Get(3) returns one instance, then Get(1) builds another. Both overloads share
            // m_ResControl, so a Get(string) in between replaces what a repeated Get(3) returns.
            if (Lang != m_Language)
            {
                m_Language = Lang;
                return ReGet(Lang);
            }

            if (m_ResControl == null)
            {
                m_ResControl = new Autodesk.Common.AResourcesControl.CultureManager(MainAssembly, Lang);
                if (m_ResControl.Check() == null)   //Μήπως έχει δοθεί λάθος κωδικός γλώσσας..? Set το Autodesk default (1)
                {
                    m_ResControl = new Autodesk.Common.AResourcesControl.CultureManager(MainAssembly, 1);
                }
            }
            return m_ResControl;
        }

        public static CultureManager ReGet(long Lang)
        {
            // Always builds a new manager and does not update m_Language or m_CultureInfo, so a
            // later Get with the same code still returns this instance.
            m_ResControl = new Autodesk.Common.AResourcesControl.CultureManager(MainAssembly, Lang);
            if (m_ResControl.Check() == null)   //Μήπως έχει δοθεί λάθος κωδικός γλώσσας..? Set το Autodesk default (1)
            {
                m_ResControl = new Autodesk.Common.AResourcesControl.CultureManager(MainAssembly, 1);
            }

            return m_ResControl;
        }

        public static CultureManager Get(string CultureInfoName)
        {
            // Also rebuilds when the cached name differs from the thread's current UI culture:
            // with "fr-FR" cached while the thread runs "en-US", every Get("fr-FR") builds a new
            // manager.
            if (CultureInfoName != m_CultureInfo || m_CultureInfo != System.Threading.Thread.CurrentThread.CurrentUICulture.Name)
            {
                m_CultureInfo = CultureInfoName;
                return ReGet(CultureInfoName);
            }

            if (m_ResControl == null)
            {
                m_ResControl = new Autodesk.Common.AResourcesControl.CultureManager(MainAssembly, CultureInfoName);
                if (m_ResControl.Check() == null)     //Μήπως έχει δοθεί λάθος κωδικός γλώσσας..? Set το Autodesk default (1)
                {
                    m_ResControl = new Autodesk.Common.AResourcesControl.CultureManager(MainAssembly, "en-US");
                }
            }

            return m_ResControl;
        }

        public static CultureManager ReGet(string CultureInfoName)
        {
            m_ResControl = new Autodesk.Common.AResourcesControl.CultureManager(MainAssembly, CultureInfoName);
            if (m_ResControl.Check() == null)     //Μήπως έχει δοθεί λάθος κωδικός γλώσσας..? Set το Autodesk default (1)
            {
                m_ResControl = new Autodesk.Common.AResourcesControl.CultureManager(MainAssembly, "en-US");
            }

            return m_ResControl;
        }

        /// <summary>
        /// The saved cultures live in single static slots, so a second call before
        /// CurrentThreadCultureRestore overwrites them; calls must be paired and not nested.
        /// </summary>
        public static void CurrentThreadCultureSet(string CultureName)
        {
            TempUICultureRef = Thread.CurrentThread.CurrentUICulture;
            TempCultureRef = Thread.CurrentThread.CurrentCulture;

            // An unknown culture name makes the CultureInfo constructor throw after the old
            // cultures have already been saved.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(CultureName);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(CultureName);
        }

        public static void CurrentThreadCultureRestore()
        {
            // Assigns whatever the last CurrentThreadCultureSet saved.
            Thread.CurrentThread.CurrentUICulture = TempUICultureRef;
            Thread.CurrentThread.CurrentCulture = TempCultureRef;
        }

        public static CultureInfo UserCurrentCulture
        {
            get {
                // Computed once from the system default locale id; if that id cannot be turned
                // into a CultureInfo, the thread's current culture at first access is cached
                // instead.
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
            get {
                // Uses the same system locale id as UserCurrentCulture, cached separately, with
                // the thread's UI culture as the fallback.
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
    }
}
