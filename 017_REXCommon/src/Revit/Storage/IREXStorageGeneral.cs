/*
 * Defines the storage contract that IREXStorage<T> builds on. It covers setup from a Revit
 * Application, finding extension ids on elements or on the selection, global dynamic-update
 * switches, regional settings and access to parameters on each element. Many lookups also return
 * host elements through ref parameters alongside the ids.
 */
using Autodesk.Revit.DB;
using Autodesk.REX.Framework;
using System.Collections.Generic;
using REX.Common.Parameters;
using Autodesk.Revit.UI;

namespace REX.Common.Revit.Storage
{
    public interface IREXStorageGeneral<T>
    {
        bool Setup(Autodesk.Revit.ApplicationServices.Application revitApp);

        IList<T> GetElements();

        /// <summary>
        /// Returns one extension id and passes the related host back through the ref argument; the
        /// second overload adds a recognizeHost flag.
        /// </summary>
        string GetExtensionIdFromElement(T element, ref T hostElementRet);

        string GetExtensionIdFromElement(T element, ref T hostElementRet, bool recognizeHost);

        List<string> GetExtensionsIdFromElement(T element, ref List<T> hostElementsRet);

        List<string> GetExtensionsIdFromElement(T element, ref List<T> hostElementsRet, bool recognizeHost);

        string GetExtensionIdFromSelection();

        string GetExtensionIdFromSelection(ref T hostElementRet);

        string[] GetExtensionsIdFromSelection();

        string[] GetExtensionsIdFromSelection(ref T hostElementRet);

        List<string> GetExtensionsListIdFromSelection(ref T hostElementRet);

        List<string> GetExtensionsListIdFromSelection(ref List<T> hostElementsRet);

        List<string> GetExtensionsListIdFromSelection(ref List<T> hostElementsRet, bool explicite);

        /// <summary>
        /// The document and defaultValue parameters are optional and default to null and true; the
        /// name overloads take an extra string key.
        /// </summary>
        bool IsGlobalDynamicUpdateEnabled(Autodesk.Revit.DB.Document document = null, bool defaultValue = true);

        bool IsGlobalDynamicUpdateEnabled(string name, Autodesk.Revit.DB.Document document = null, bool defaultValue = true);

        void EnableGlobalDynamicUpdate(bool enable, Autodesk.Revit.DB.Document document = null);

        void EnableGlobalDynamicUpdate(string name, bool enable, Autodesk.Revit.DB.Document document = null);

        T GetHostElement(T element);

        bool IsExtensionsData(T element);

        bool Multiselection();

        bool Multiselection(bool hostsOnly);

        bool NoSelection();

        bool SaveRegionalSettings(IREXPreferences2 preferences);
        bool LoadRegionalSettings(IREXPreferences2 preferences);

        /// <summary>
        /// GetValue and SetValue address a value by REXParameter.ParameterType, and SetValue takes
        /// the value by ref.
        /// </summary>
        string GetValue(T element, REXParameter.ParameterType type);

        bool SetValue(T element, REXParameter.ParameterType type, ref string value);

        REXParameter.ParameterState State(T element);


    }



}
