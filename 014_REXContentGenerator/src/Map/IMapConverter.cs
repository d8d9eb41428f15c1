using System;
using System.Collections.Generic;
using Autodesk.Revit;
using Autodesk.Revit.DB;

using REX.ContentGenerator.Families;

using Parameter = Autodesk.Revit.DB.Parameter;

namespace REX.ContentGenerator.Map
{
    interface IMapConverter
    {
        REXFamilyType GetMapElement(Object elem, ECategoryType type);
        void SetMapElement(Boolean user, Object elem, REXFamilyType fam, ECategoryType type);
        REXFamilyType GetFamilyForMap(Object elem, ECategoryType type);
        void LoadUserMap(String path);

        /// <summary>
        /// Loads Global Map into memory
        /// </summary>
        void ReloadGlobalMap();

        /// <summary>
        /// Clears maps from memory
        /// </summary>
        void ResetUserMap();

        /// <summary>
        /// Save user map to file
        /// </summary>
        void SaveUserMap(String path);

        /// <summary>
        /// Save global map
        /// </summary>
        void SaveGlobalMap();

        List<REXFamilyType_Label> GetLabels(ECategoryType cat);
    }
}
