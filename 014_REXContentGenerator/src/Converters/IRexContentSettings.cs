using System;

using Autodesk.Revit;
using Autodesk.Revit.DB;

using REX.ContentGenerator.Families;

namespace REX.ContentGenerator.Converters
{
    public interface IRexContentSettings
    {
        /// <summary>
        /// Multisearch flag;
        /// true = multisearch, ie sections with same name can occur in others databses;
        /// false = simple search, search in selected database only;
        /// </summary>
        Boolean MultiSearch { get; set; }

        /// <summary>
        /// DatabaseAccess selection
        /// </summary>
        EDBAccess DatabaseAccess { get; set; }

        /// <summary>
        /// MultiThread application;
        /// </summary>
        Boolean MultiThread { get; set; }

        /// <summary>
        /// Releasing of database between each Generate() call
        /// true = new connection for each generation;
        /// false = connection will stay open;
        /// </summary>
        Boolean ReleaseDBAfterEachAction { get; set; }

        /// <summary>
        /// Get mapped values for user parameteres;
        /// </summary>
        FieldParams GetParamsForDisplayName(String generalname, ECategoryType type);

        /// <summary>
        /// Get parameters for database field;
        /// </summary>
        FieldParams GetParamsForField(String fieldname, ECategoryType type);

        /// <summary>
        /// REX Resources;
        /// Specified by Category;
        /// </summary>
        String GetResource(ECategoryType cat, String item);

        /// <summary>
        /// Custom parameters;
        /// </summary>
        Boolean LoadCustomParametersFile(String category, String path);

        /// <summary>
        /// Labels
        /// </summary>
        Boolean Labels { get; set; }

        /// <summary>
        /// User Databases support;
        /// </summary>
        Boolean SupportUserDatabases { get; set; }
    }
}
