using Autodesk.REX.Framework;

namespace REX.Common
{
    public static class REXTexts
    {

        #region Public Constants

        /// <summary>
        /// Text - Invalid REX RSA protection. Text Id
        /// </summary>
        public const string REXRSAProtectionFail = "REXRSAProtectionFail";

        /// <summary>
        /// Text - Wrong REX version define in CAD product. Text Id
        /// </summary>
        public const string REXMainContextBadVersion = "REXMainContextBadVersion";

        /// <summary>
        /// Text - Main context not supported in loaded product. Text Id
        /// </summary>
        public const string REXMainContextNotSupported = "REXMainContextNotSupported";

        /// <summary>
        /// Text - Product progress load bar. Text Id
        /// </summary>
        public const string REXProgressLoad = "REXProgressLoad";

        /// <summary>
        /// Text - REX parameters binding. Text Id
        /// </summary>
        public const string REXParametersBinding = "REXParametersBinding";

        /// <summary>
        /// Text - Newer extension design data. Text Id
        /// </summary>
        public const string REXMessageNewerExtensionData = "REXMessageNewerExtensionData";

        /// <summary>
        /// Module text - Low level. Text Id
        /// </summary>
        public const string REXLevelLow = "REXLevelLow";

        /// <summary>
        /// Module text - Hi level. Text Id
        /// </summary>
        public const string REXLevelHi = "REXLevelHi";

        /// <summary>
        /// Module text - Free level. Text Id
        /// </summary>
        public const string REXLevelFree = "REXLevelFree";

        /// <summary>
        /// Text - Initialization
        /// </summary>
        public const string REXInitialization = "REXInitialization";

        /// <summary>
        /// Text - Module file type filter. Text Id
        /// </summary>
        public const string REXFileFilter = "REXFileFilter";

        /// <summary>
        /// Text - Error - Module file type filter. Text Id
        /// </summary>
        public const string REXErrorFileFilter = "REXErrorFileFilter";

        #endregion

        #region Public Methods
        /// <summary>
        /// Get system text messages by ID
        /// </summary>
        /// <param name="System">REX reader</param>
        /// <param name="TextName">Text ID</param>
        /// <returns></returns>
        public static string GetSystemText(IREXSystem System, string TextName)
        {
            return System.Resources.Text(TextName);
        }
        #endregion
    }
}
