/*
 * Caches a CultureManager built from MainAssembly, keyed either by a language number or by a
 * culture name, and falls back to language 1 or "en-US" when Check() returns null. Both keys share
 * the single m_ResControl field, so either overload may return an instance the other one built.
 * The class can also swap the calling thread's cultures temporarily, and it reports the system
 * default culture, read once and cached.
 */
using System;
using Autodesk.Common.AResourcesControl;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Runtime.InteropServices;

namespace Autodesk.Common
{
    internal class AResourcesControlCultureManager
    {

        /// <summary>
        /// Returns the system default locale identifier, which is turned into a CultureInfo below.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr GetSystemDefaultLCID();


        private static Assembly assembly;
        private static CultureManager m_ResControl;
        /// <summary>
        /// Starts at -1 so that the first Get(long) with any other value goes through ReGet.
        /// </summary>
        private static long m_Language = -1;
        /// <summary>
        /// Starts empty, so the first Get(string) with a non-empty name always rebuilds.
        /// </summary>
        private static string m_CultureInfo = "";
        private static CultureInfo CurrentUICultureRef = null;
        private static CultureInfo CurrentCultureRef = null;
        /// <summary>
        /// Hold the thread's cultures saved by CurrentThreadCultureSet until
        /// CurrentThreadCultureRestore puts them back.
        /// </summary>
        private static CultureInfo TempUICultureRef = null;
        private static CultureInfo TempCultureRef = null;

        public static Assembly MainAssembly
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

        /// <summary>
        /// Returns null until one of the Get or ReGet overloads has built a manager.
        /// </summary>
        public static CultureManager Get()
        {
            return m_ResControl;
        }

        /// <summary>
        /// A changed language number rebuilds through ReGet. With an unchanged number the cached
        /// manager is returned, even if a Get(string) call built it.
        /// </summary>
        public static CultureManager Get(long Lang)
        {

            if (Lang != m_Language)
            {
                m_Language = Lang;
                return ReGet(Lang);
            }
            else
            {
                if (m_ResControl == null)
                {
                    m_ResControl = new CultureManager(MainAssembly, Lang);
                    if (m_ResControl.Check() == null)
                    {
                        m_ResControl = new CultureManager(MainAssembly, 1);
                    }
                }
                return m_ResControl;
            }

        }

        /// <summary>
        /// Always replaces the cached manager. If Check() returns null for the requested language,
        /// it retries with language 1.
        /// </summary>
        public static CultureManager ReGet(long Lang)
        {

            m_ResControl = new CultureManager(MainAssembly, Lang);
            if (m_ResControl.Check() == null)
            {
                m_ResControl = new CultureManager(MainAssembly, 1);
            }
            return m_ResControl;

        }

        /// <summary>
        /// Rebuilds when the name differs from the last one or when the thread's UI culture name
        /// differs from it. For example, after Get("de-DE") on a thread whose UI culture is
        /// "en-US", every repeated Get("de-DE") rebuilds.
        /// </summary>
        public static CultureManager Get(String CultureInfoName)
        {
            if (CultureInfoName != m_CultureInfo || m_CultureInfo != Thread.CurrentThread.CurrentUICulture.Name)
            {
                m_CultureInfo = CultureInfoName;
                return ReGet(CultureInfoName);
            }
            else
            {
                if (m_ResControl == null)
                {
                    m_ResControl = new CultureManager(MainAssembly, CultureInfoName);
                    if (m_ResControl.Check() == null)
                    {
                        m_ResControl = new CultureManager(MainAssembly, "en-US");
                    }
                }
                return m_ResControl;
            }

        }

        /// <summary>
        /// Always replaces the cached manager, falling back to "en-US" when Check() returns null.
        /// </summary>
        public static CultureManager ReGet(String CultureInfoName)
        {

            m_ResControl = new CultureManager(MainAssembly, CultureInfoName);
            if (m_ResControl.Check() == null)
            {
                m_ResControl = new CultureManager(MainAssembly, "en-US");
            }
            return m_ResControl;

        }

        /// <summary>
        /// Saves the current cultures and then installs the new one. A second call before restoring
        /// overwrites the saved pair, so a restore returns only to the intermediate culture.
        /// </summary>
        public static void CurrentThreadCultureSet(string CultureName)
        {
            TempUICultureRef = Thread.CurrentThread.CurrentUICulture;
            TempCultureRef = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(CultureName);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(CultureName);
        }

        /// <summary>
        /// Call this only after CurrentThreadCultureSet, because the saved references start out
        /// null.
        /// </summary>
        public static void CurrentThreadCultureRestore()
        {
            Thread.CurrentThread.CurrentUICulture = TempUICultureRef;
            Thread.CurrentThread.CurrentCulture = TempCultureRef;
        }


        /// <summary>
        /// Built from the system default LCID on first access and cached afterwards. If
        /// construction throws, the thread's culture at that moment is cached instead.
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

        /// <summary>
        /// Same as UserCurrentCulture, but its separate cache falls back to the thread's UI
        /// culture.
        /// </summary>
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
    }
}
