// Stand-in for the outside resource loader Autodesk.Common.AResourcesControl, written from its
// callers: it finds the resources of an assembly for a language, in the assembly's satellite
// assemblies (beside it, or under a sub-folder) or, for the default language, in the assembly itself.
using System.IO;
using System.Reflection;

namespace Autodesk.Common.AResourcesControl
{
    public class Manager
    {
        // Language numbers: 1 is the default, English.
        private static readonly string[] Cultures = { "", "en-US", "fr-FR", "de-DE", "pl-PL", "es-ES", "it-IT", "ru-RU",
            "zh-CN", "ja-JP", "ko-KR", "cs-CZ", "pt-BR", "nl-NL", "hu-HU", "zh-TW" };

        private readonly Assembly mainAssembly;
        private readonly string subPath;
        private long language;
        protected string cultureName;

        public Manager(Assembly assembly, long language, string subPath)
        {
            mainAssembly = assembly;
            this.subPath = subPath ?? "";
            Language = language;
        }

        public long Language
        {
            get { return language; }
            set { language = value; cultureName = GetCultureInfoName(value); }
        }

        /// <summary>
        /// The assembly that holds the resources of the language, or null when there are none.
        /// </summary>
        public Assembly Check()
        {
            if (mainAssembly == null || string.IsNullOrEmpty(cultureName))
                return null;
            string name = mainAssembly.GetName().Name + ".resources.dll";
            string folder = Path.GetDirectoryName(mainAssembly.Location);
            foreach (string culture in new[] { cultureName, cultureName.Split('-')[0] })
            {
                foreach (string path in new[] { Path.Combine(folder, culture, name), Path.Combine(folder, subPath, culture, name) })
                {
                    if (File.Exists(path))
                        return Assembly.LoadFrom(path);
                }
            }
            if (cultureName == Cultures[1] && mainAssembly.GetManifestResourceNames().Length > 0)
                return mainAssembly;
            return null;
        }

        public bool Loaded()
        {
            return Check() != null;
        }

        public static int GetLanguage(string cultureInfoName)
        {
            int index = System.Array.IndexOf(Cultures, cultureInfoName);
            return index > 0 ? index : 1;
        }

        public static string GetCultureInfoName(long language)
        {
            return language > 0 && language < Cultures.Length ? Cultures[language] : Cultures[1];
        }
    }

    public class CultureManager : Manager
    {
        public CultureManager(Assembly assembly, long language)
            : base(assembly, language, "")
        {
        }

        public CultureManager(Assembly assembly, string cultureInfoName)
            : base(assembly, GetLanguage(cultureInfoName), "")
        {
            cultureName = cultureInfoName;
        }
    }
}
