/*
 * Fills a REXContext for running an extension from a Revit external command. PresetContext first
 * applies the base defaults, then stores the command data, element set and message, the version
 * and product sub-name, and finally picks a culture name and a units system. The culture comes
 * from MapLanguageToCultureInfoName and is then narrowed twice, so the stored CultureInfoName is
 * either en-US or a culture whose resource folder exists and which is not on the fallback list.
 */
using System;
using System.Reflection;
using System.IO;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Common.AResourcesControl;
using Autodesk.REX.Framework;

namespace REX.Common
{
    /// <summary>
    /// Development version REX direct Revit Access.
    /// </summary>
    public class REXDirectRevitAccess : REXDirectAccess
    {
        /// <summary>
        /// Get Revit sub-name of specified version name.
        /// </summary>
        public static string GetRevitSubName(string VersionName)
        {
            // Matching is case-insensitive and by substring, tested in the order Structure,
            // Architecture, MEP, so the first hit wins: a name containing both "Structure" and
            // "MEP" gives "Structure", and a name with none of the three gives an empty string.
            string Check = VersionName.ToLower();
            if (Check.Contains("Structure".ToLower()))
                return "Structure";
            if (Check.Contains("Architecture".ToLower()))
                return "Architecture";
            if (Check.Contains("MEP".ToLower()))
                return "MEP";
            return "";
        }

        /// <summary>
        /// Get Revit sub-name of specified application.
        /// </summary>
        public static string GetRevitSubName(Autodesk.Revit.ApplicationServices.Application RevitApp)
        {
            // Uses the application's VersionName, so the same matching rules apply.
            return GetRevitSubName(RevitApp.VersionName);
        }

        /// <summary>
        /// Preset specific context for API.
        /// </summary>
        public void PresetContext(ref ExternalCommandData commandData, ref string message, ref ElementSet elements, ref REXContext Context)
        {
            // Define default context parameters.
            PresetContext(ref Context);

            // Setting specific parameters.
            Context.Product.Type = REXInterfaceType.REX_REVIT;
            // These are the keys that REXRevitAccess.CommandData and Elements look up first,
            // before their numbered fallbacks.
            Context.Product.Objects.Add("ExternalCommandData", commandData);
            Context.Product.Objects.Add("Elements", elements);
            Context.Product.Data.Add("Message", message);

            // Preset version name.
            Context.Product.VersionName = REXConst.ENG_DedicatedVersionName;

            // Preset product version data.
            Context.Product.Data.Add("ProductVersion", Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + "." + Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString());

            // Preset sub-name.
            Context.Product.Data.Add("REX_ProductSubName", GetRevitSubName(commandData.Application.Application));
            // Preset the default sub-name.
            Context.Product.Data.Add("REX_ProductSubNameDefault", "Structure");

            // Get Revit language.
            string CultureInfoName = "en-US";
            // Without command data or a UI application, the culture stays en-US instead of
            // following the Revit language.
            if (commandData != null && commandData.Application != null)
                CultureInfoName = MapLanguageToCultureInfoName(commandData.Application.Application.Language);

            // Precise that non supported language fall on the English version
            if (!Directory.Exists(Path.Combine(Path.Combine((new REXEnvironment(Context.Product.VersionName)).GetPath(REXEnvironment.PathType.REX_ENVIRONMENT) , Context.Product.Type.ToString()), CultureInfoName)))
                CultureInfoName = "en-US";

            // Cultures in this list fall back to English even when their resource folder exists.
            // Because this check runs after the folder check, a Korean Revit with a ko-KR folder
            // still ends up with en-US.
            if (CultureInfoName == "es-ES" || CultureInfoName == "cs-CZ" || CultureInfoName == "ko-KR" || CultureInfoName == "zh-TW" || CultureInfoName == "it-IT")
                CultureInfoName = "en-US";

            // The language id and the culture name are both set from the same final
            // CultureInfoName, which keeps the two in step.
            Context.Control.Language = Manager.GetLanguage(CultureInfoName);
            Context.Control.CultureInfoName = CultureInfoName;

            // Metric is chosen only when an active document exists and its display unit system is
            // metric. With no open document, or any other unit system, the context gets the US
            // system.
            if (commandData != null && commandData.Application != null && commandData.Application.ActiveUIDocument != null && commandData.Application.ActiveUIDocument.Document != null
                && commandData.Application.ActiveUIDocument.Document.DisplayUnitSystem == DisplayUnit.METRIC)
                Context.Control.UnitsSystem = REXUnitsSystemType.REX_METRIC;
            else
                Context.Control.UnitsSystem = REXUnitsSystemType.REX_USA;
        }

        // Returns the culture name based on the current Revit language
        public string MapLanguageToCultureInfoName(Autodesk.Revit.ApplicationServices.LanguageType language)
        {
            // A non-empty string stored as ForceLanguage in the current REX environment's registry
            // data overrides Revit's language. It is returned unchanged, without going through the
            // mapping below, but PresetContext still applies its folder and fallback checks.
            if (REXEnvironment.Current != null)
            {
                object ForceLang = REXEnvironment.Current.GetRegistryData("ForceLanguage");
                if ((ForceLang != null) && !String.IsNullOrEmpty(ForceLang as string))
                    return ForceLang as string;
            }
            // Languages that have no case below, such as English, keep this default.
            string lang = "en-US";
            switch (language)
            {
                case LanguageType.German:
                    lang = "de-DE";
                    break;
                case LanguageType.Spanish:
                    lang = "es-ES";
                    break;
                case LanguageType.French:
                    lang = "fr-FR";
                    break;
                case LanguageType.Italian:
                    lang = "it-IT";
                    break;
                case LanguageType.Dutch:
                    lang = "nl-NL";
                    break;
                case LanguageType.Chinese_Simplified:
                    lang = "zh-CN";
                    break;
                case LanguageType.Chinese_Traditional:
                    lang = "zh-TW";
                    break;
                case LanguageType.Japanese:
                    lang = "ja-JP";
                    break;
                case LanguageType.Korean:
                    lang = "ko-KR";
                    break;
                case LanguageType.Russian:
                    lang = "ru-RU";
                    break;
                case LanguageType.Czech:
                    lang = "cs-CZ";
                    break;
                case LanguageType.Polish:
                    lang = "pl-PL";
                    break;
                case LanguageType.Hungarian:
                    lang = "hu-HU"; break;
                case LanguageType.BrazilianPortuguese:
                    lang = "pt-BR"; break;
            }
            return lang;
        }
    }
}
