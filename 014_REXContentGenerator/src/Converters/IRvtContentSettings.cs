/*
 * Declares the settings a content converter exposes: a language switch, clearing of loaded data,
 * and boolean options. Labels, SupportUserDatabases and LoadCustomParametersFile repeat members of
 * IRexContentSettings with the same signatures, so one class can implement both interfaces.
 */
using System;

using Autodesk.Revit;
using Autodesk.Revit.DB;

using REX.ContentGenerator.Families;

namespace REX.ContentGenerator.Converters
{
    public interface IRvtContentSettings
    {
        /// <summary>
        /// Language Change
        /// </summary>
        void SetLanguage(String lang);

        /// <summary>
        /// Cleaning of loaded data;
        /// </summary>
        Boolean Clean();

        Boolean Update { get; set; }
        Boolean IgnoreFamilyNameLanguage { get; set; }
        Boolean CreateNewElement { get; set; }
        Boolean Labels { get; set; }
        Boolean BufferElements { get; set; }
        Boolean LoadCustomParametersFile(String category, String path);
        Boolean SupportUserDatabases { get; set; }
    }
}
