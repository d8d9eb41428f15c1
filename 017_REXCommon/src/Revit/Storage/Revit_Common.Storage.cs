using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.ApplicationServices;
using Autodesk.REX.Framework;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

using REX.Common.Revit.Storage;
using REX.Common.Revit.Parameters;

namespace REX.Common.Revit.Storage
{
    /// <summary>
    /// General storage of extension data in Revit elements
    /// </summary>
    public class REXStorageGeneral: IREXStorageGeneral<Element>
    {
        /// <summary>
        /// Revit API application
        /// </summary>
        private Application revitApp;
        /// <summary>
        /// Revit UI application
        /// </summary>
        private UIApplication revitAppUI = null;
        /// <summary>
        /// Revit base storage
        /// </summary>
        private REXBaseParameters parameters;
        /// <summary>
        /// Class constructor
        /// </summary>
        public REXStorageGeneral()
        {

        }

        /// <summary>
        /// Storage initialization
        /// </summary>
        /// <param name="revitApp">Revit application</param>
        /// <param name="supportParameters">if true parameter based storage is used when available</param>
        /// <returns>Returns true if setup was successful otherwise false</returns>
        public bool Setup(Application revitApp, bool supportParameters)
        {
            this.revitApp = revitApp;
            this.revitAppUI = new UIApplication(revitApp);

            if (supportParameters)
            {
                if (ParametersExists())
                {
                    this.parameters = new REXBaseParameters();
                    this.parameters.Setup(revitApp, null);
                }
            }
            return true;
        }
        /// <summary>
        /// Storage initialization
        /// </summary>
        /// <param name="revitApp">Revit application</param>
        /// <returns>Returns true if setup was successful otherwise false</returns>
        public bool Setup(Application revitApp)
        {
            return Setup(revitApp, true);
        }
        /// <summary>
        /// Valid api data
        /// </summary>
        private bool Valid()
        {
            if (revitApp == null)
                return false;
            if (revitAppUI == null)
                return false;
            if (revitAppUI.ActiveUIDocument == null)
                return false;
            if (revitAppUI.ActiveUIDocument.Document == null)
                return false;
            return true;
        }
        /// <summary>
        /// Returns if rex storage system is present
        /// </summary>
        /// <param name="element">Input element for checking</param>
        /// <returns>Returns true if rex data is available otherwise false</returns>
        public bool ParametersExists(Element element = null)
        {
            try
            {
                if (element == null)
                    element = revitAppUI.ActiveUIDocument.Document.ProjectInformation;
                return element.get_Parameter(new Guid("{AE42A8AA-65D1-425b-904D-9CB09949ACD9}")) != null;
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Save global regional settings into the storage
        /// </summary>
        /// <param name="preferences">Regional settings control for saving</param>
        /// <returns>Returns true if settings were saved otherwise false</returns>
        public virtual bool SaveRegionalSettings(IREXPreferences2 preferences)
        {
            if (preferences == null)
                return false;
            if (!Valid())
                return false;
            Element element = revitAppUI.ActiveUIDocument.Document.ProjectInformation;
            string xmlData = "";
            if (preferences.RegionalSettings.Save(ref xmlData))
            {
                using (REXStorageRegionalSettings storage = new REXStorageRegionalSettings(element, false))
                {
                    storage.ReadOnly = false;
                    storage.RegionalSettingsXML = xmlData;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Load global regional settings from storage
        /// </summary>
        /// <param name="preferences">Regional settings control for loading</param>
        /// <returns>Returns true if settings were loaded otherwise false</returns>
        public virtual bool LoadRegionalSettings(IREXPreferences2 preferences)
        {
            if (preferences == null)
                return false;

            if (!Valid())
                return false;
            using (REXStorageRegionalSettings storage = new REXStorageRegionalSettings(revitAppUI.ActiveUIDocument.Document.ProjectInformation, false))
            {
                storage.ReadOnly = true;
                if (storage.IsLoaded)
                {
                    string xmlData = storage.RegionalSettingsXML;
                    return preferences.RegionalSettings.Load(ref xmlData);
                }
                else
                {
                    if (this.parameters != null)
                        return this.parameters.LoadRegionalSettings(preferences);
                }
            }
            return false;
        }
        /// <summary>
        /// Get extension id from the selection
        /// </summary>
        /// <returns>Return extension id from the selection Id available otherwise null</returns>
        public virtual string GetExtensionIdFromSelection()
        {
            Element tmpHostElementRet = null;
            return GetExtensionIdFromSelection(ref tmpHostElementRet);
        }
        /// <summary>
        /// Get extension Id from the selection
        /// </summary>
        /// <param name="hostElementRet">Hosting (window) selected element where extension is stored</param>
        /// <returns>Return extension id from the selection if Id available otherwise null</returns>
        public virtual string GetExtensionIdFromSelection(ref Element hostElementRet)
        {
            string extensionId = "";
            if (hostElementRet != null)
            {
                extensionId = GetExtensionIdFromElement(hostElementRet, ref hostElementRet);
                if (extensionId != "" && extensionId != null)
                {
                    return extensionId;
                }
            }
            ICollection<ElementId> ids = revitAppUI.ActiveUIDocument.Selection.GetElementIds();
            foreach (ElementId id in ids)
            {
                Element revitElem = revitAppUI.ActiveUIDocument.Document.GetElement(id);
                if (revitElem != null)
                {
                    extensionId = GetExtensionIdFromElement(revitElem, ref hostElementRet);
                    if (extensionId != "" && extensionId != null)
                    {
                        return extensionId;
                    }
                }
            }
            return extensionId;
        }
        /// <summary>
        /// Get extension Id from the secific element
        /// </summary>
        /// <param name="element">Input element</param>
        /// <param name="hostElementRet">Hosting (window) selected element where extension is stored</param>
        /// <returns>Return extension id from the element if Id available otherwise null</returns>
        public virtual string GetExtensionIdFromElement(Element element, ref Element hostElementRet)
        {
            return GetExtensionIdFromElement(element, ref hostElementRet, true);
        }
        /// <summary>
        /// Get extension Id from the secific element
        /// </summary>
        /// <param name="element">Input element</param>
        /// <param name="hostElementRet">Hosting (window) selected element where extension is stored</param>
        /// <param name="recognizeHost">if true host item is recognized</param>
        /// <returns>Return extension id from the element if Id available otherwise null</returns>
        public virtual string GetExtensionIdFromElement(Element element, ref Element hostElementRet, bool recognizeHost)
        {
            string extensionId = "";

            Element revitElem = element;
            if (revitElem == null)
                return extensionId;

            REXParameter.ParameterState state = State(revitElem);
            if (state == REXParameter.ParameterState.Other ||
                state == REXParameter.ParameterState.Ok ||
                state == REXParameter.ParameterState.Copied)
            {
                List<Element> hostElementsRet = new List<Element>();
                List<string> extensions = GetExtensionsIdFromElement(element, ref hostElementsRet, recognizeHost);
                if (extensions != null && extensions.Count > 0)
                {
                    hostElementRet = hostElementsRet[0] as Element;
                    return extensions[0];
                }
            }
            return extensionId;
        }
        /// <summary>
        /// Get extension Ids from the selection
        /// </summary>
        /// <returns>Return extension ids from the selection if any Id available otherwise null</returns>
        public virtual string[] GetExtensionsIdFromSelection()
        {
            Element tmpHostElementRet = null;
            return GetExtensionsIdFromSelection(ref tmpHostElementRet);
        }
        /// <summary>
        /// Get extension Ids from the selection
        /// </summary>
        /// <param name="hostElementRet">Element to host (window) which the extensions is stored</param>
        /// <returns>Return extension ids from the selection if any Id available otherwise null</returns>
        public virtual string[] GetExtensionsIdFromSelection(ref Element hostElementRet)
        {
            return GetExtensionsListIdFromSelection(ref hostElementRet).ToArray();
        }
        /// <summary>
        /// Get extension Ids from the selection
        /// </summary>
        /// <param name="hostElementRet">Element to host (window) with the extensions is stored</param>
        /// <returns>Return extension ids from the selection if any Id available otherwise null</returns>
        public virtual List<string> GetExtensionsListIdFromSelection(ref Element hostElementRet)
        {
            List<Element> hostElementsRet = new List<Element>();
            if (hostElementRet != null)
                hostElementsRet.Add(hostElementRet);
            List<string> extensionsId = GetExtensionsListIdFromSelection(ref hostElementsRet);
            if (hostElementsRet.Count > 0)
                hostElementRet = hostElementsRet[0];
            return extensionsId;
        }
        /// <summary>
        /// Get extension Ids from the selection
        /// </summary>
        /// <param name="hostElementsRet">Element to host (window) with the extensions is stored</param>
        /// <returns>Return extension ids from the selection if any Id available otherwise null</returns>
        public virtual List<string> GetExtensionsListIdFromSelection(ref List<Element> hostElementsRet)
        {
            return GetExtensionsListIdFromSelection(ref hostElementsRet, false);
        }
        /// <summary>
        /// Get extension Ids from the selection
        /// </summary>
        /// <param name="hostElementsRet">Element to host (window) with the extensions is stored</param>
        /// <param name="explicite">explicit if true all extensions will be extracted even in the case that multiple items has the extension with same id</param>
        /// <returns>Return extension ids from the selection if any Id available otherwise null</returns>
        public virtual List<string> GetExtensionsListIdFromSelection(ref List<Element> hostElementsRet, bool explicite)
        {
            List<string> extensionsIdRet = new List<string>();
            if (hostElementsRet != null && hostElementsRet.Count > 0)
            {
                ICollection<ElementId> ids = revitAppUI.ActiveUIDocument.Selection.GetElementIds();
                foreach (ElementId id in ids)
                {
                    Element revitElem = revitAppUI.ActiveUIDocument.Document.GetElement(id);
                    if (revitElem != null)
                    {
                        List<Element> subelements = new List<Element>();
                        List<string> retIds = GetExtensionsIdFromElement(revitElem, ref subelements);
                        if (retIds != null && retIds.Count > 0)
                        {
                            for (int i = 0; i < retIds.Count; ++i)
                            {
                                if (explicite)
                                {
                                    if (hostElementsRet.Find(el => { return subelements[i].Id.IntegerValue == el.Id.IntegerValue; }) == null)
                                    {
                                        extensionsIdRet.Add(retIds[i]);
                                        hostElementsRet.Add(subelements[i]);
                                    }
                                }
                                else
                                {
                                    if (extensionsIdRet.Contains(retIds[i]) == false)
                                    {
                                        extensionsIdRet.Add(retIds[i]);
                                        hostElementsRet.Add(subelements[i]);
                                    }
                                }
                            }
                        }
                    }
                }
                return extensionsIdRet;
            }
            ICollection<ElementId> ids2 = revitAppUI.ActiveUIDocument.Selection.GetElementIds();
            foreach (ElementId id in ids2)
            {
                Element revitElem = revitAppUI.ActiveUIDocument.Document.GetElement(id);
                if (revitElem != null)
                {
                    List<Element> subelements = new List<Element>();
                    List<string> retIds = GetExtensionsIdFromElement(revitElem, ref subelements);
                    if (retIds != null && retIds.Count > 0)
                    {
                        for (int i = 0; i < retIds.Count; ++i)
                        {
                            if (explicite)
                            {
                                if (hostElementsRet.Find(el => { return subelements[i].Id.IntegerValue == el.Id.IntegerValue; }) == null)
                                {
                                    extensionsIdRet.Add(retIds[i]);
                                    hostElementsRet.Add(subelements[i]);
                                }
                            }
                            else
                            {
                                if (extensionsIdRet.Contains(retIds[i]) == false)
                                {
                                    extensionsIdRet.Add(retIds[i]);
                                    if (hostElementsRet != null) hostElementsRet.Add(subelements[i]);
                                }
                            }
                        }
                    }
                }
            }
            return extensionsIdRet;
        }
        /// <summary>
        /// Get extension Ids from the secific element
        /// </summary>
        /// <param name="element">Input element</param>
        /// <param name="hostElementsRet">Hosting (window) selected elements where extensions are stored</param>
        /// <returns>Return extension id from the element if Id available otherwise null</returns>
        public virtual List<string> GetExtensionsIdFromElement(Element element, ref List<Element> hostElementsRet)
        {
            return GetExtensionsIdFromElement(element, ref hostElementsRet, true);
        }
        /// <summary>
        /// Get extension Ids from the secific element
        /// </summary>
        /// <param name="element">Input element</param>
        /// <param name="hostElementsRet">Hosting (window) selected elements where extensions are stored</param>
        /// <param name="recognizeHost">if true host item is recognized</param>
        /// <returns>Return extension id from the element if Id available otherwise null</returns>
        public virtual List<string> GetExtensionsIdFromElement(Element element, ref List<Element> hostElementsRet, bool recognizeHost)
        {
            Element hostElement = null;
            if (recognizeHost)
            {
                hostElement = GetHostElement(element);
            }
            if (hostElement == null)
            {
                hostElement = element;
            }

            if (hostElement == null)
                return null;

            List<string> ids = new List<string>();
            using (REXStorageExtensions storage = new REXStorageExtensions(hostElement, false))
            {
                foreach (var id in storage.Extensions.Keys)
                {
                    ids.Add(id);
                    if (hostElementsRet != null)
                        hostElementsRet.Add(hostElement);
                }
            }
            if (parameters != null)
            {
                List<Element> subElementsRet = new List<Element>();
                ids.AddRange(parameters.GetExtensionsIdFromElement(element, ref subElementsRet, recognizeHost));
                hostElementsRet.AddRange(subElementsRet);

            }
            return ids;
        }
        /// <summary>
        /// Returns if multiple selection
        /// </summary>
        /// <returns>Returns true if selection contains more then one object</returns>
        public virtual bool Multiselection()
        {
            return Multiselection(true);
        }
        /// <summary>
        /// Returns host element for famil extension. For example for rebars.
        /// </summary>
        /// <param name="Element">input element for recognition</param>
        /// <returns>Returns host element if extension if inner extension recognise in input element otherwise null</returns>
        public Element GetHostElement(Element Element)
        {
            if (Element != null)
            {
                if (Element is Rebar)
                {
                    Rebar rebar = Element as Rebar;
                    if (rebar != null)
                    {
                        Element elem = rebar.Document.GetElement(rebar.GetHostId());
                        if (elem != null) return elem;
                    }
                }
                if (Element is Autodesk.Revit.DB.Opening)
                {
                    Autodesk.Revit.DB.Opening opening = Element as Autodesk.Revit.DB.Opening;
                    if (opening != null)
                    {
                        Element elem = opening.Host;
                        if (elem != null) return elem;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns if multiple selection
        /// </summary>
        /// <param name="hostsOnly">if true multiple objects of same host are treated as one object</param>
        /// <returns>Returns true if selection contains more then one object</returns>
        public virtual bool Multiselection(bool hostsOnly)
        {
            if (hostsOnly)
            {
                Element hostElement = null;
                ICollection<ElementId> ids = revitAppUI.ActiveUIDocument.Selection.GetElementIds();
                foreach (ElementId id in ids)
                {
                    Element revitElem = revitAppUI.ActiveUIDocument.Document.GetElement(id);
                    if (revitElem != null)
                    {
                        Element tmpHostElement = GetHostElement(revitElem);
                        if (tmpHostElement == null)
                            tmpHostElement = revitElem;
                        if (tmpHostElement != null && hostElement == null)
                        {
                            hostElement = tmpHostElement;
                        }
                        else if (tmpHostElement != null && hostElement != null)
                        {
                            if (tmpHostElement.Id.IntegerValue != hostElement.Id.IntegerValue)
                                return true;
                        }
                    }
                }
                return false;
            }
            else
            {
                return revitAppUI.ActiveUIDocument.Selection.GetElementIds().Count > 1;
            }
        }
        /// <summary>
        /// Returns if specific element contains REX Extension data
        /// </summary>
        /// <param name="element">Input element</param>
        /// <returns>Returns true if input element conain rex extension</returns>
        public virtual bool IsExtensionsData(Element element)
        {
            Element hostElementRet = null;
            return (!string.IsNullOrEmpty(GetExtensionIdFromElement(element, ref hostElementRet, false)) ||
                    (this.parameters != null && this.parameters.IsExtensionsData(element)));
        }
        /// <summary>
        /// Returns if selection is empty
        /// </summary>
        /// <returns>Returns true if selection is empty</returns>
        public virtual bool NoSelection()
        {
            return revitAppUI.ActiveUIDocument.Selection.GetElementIds().Count == 0;
        }
        /// <summary>
        /// Save value to storage
        /// </summary>
        /// <param name="element">Input element</param>
        /// <param name="type">Parameter type</param>
        /// <param name="value">Parameter value</param>
        /// <returns>Returns true if storage was saved otherwise false</returns>
        public virtual bool SetValue(Element element, REXParameter.ParameterType type, ref string value)
        {
            using (REXStorageCommon storage = new REXStorageCommon(element, false))
            {
                storage.ReadOnly = false;
                storage.SetParameter(type.ToString(), value);
            }
            return true;
        }
        /// <summary>
        /// Get storage value 
        /// </summary>
        /// <param name="element">Input element</param>
        /// <param name="type">Parameter type</param>
        /// <returns>Returns storage value on input element otherwise null</returns>
        public virtual string GetValue(Element element, REXParameter.ParameterType type)
        {
            using (REXStorageCommon storage = new REXStorageCommon(element, false))
            {
                string retVal = storage.GetParameter(type.ToString());
                if (string.IsNullOrEmpty(retVal) && this.parameters != null)
                {
                    return this.parameters.GetValue(element, type);
                }
                return retVal;
            }
        }

        public IList<Element> GetElements()
        {
            return new FilteredElementCollector(this.revitAppUI.ActiveUIDocument.Document)
                        .WherePasses(new LogicalOrFilter(new ElementIsElementTypeFilter(), new ElementIsElementTypeFilter(true))).ToList();
        }

        /// <summary>
        /// Get element parameter state
        /// </summary>
        /// <param name="element">Input element</param>
        /// <returns>Returns element parameter state</returns>
        public virtual REXParameter.ParameterState State(Element element)
        {
            using (REXStorageCommon storage = new REXStorageCommon(element, false))
            {
                if (storage.IsLoaded == true)
                {
                    if (storage.ElementId == -1)
                        return REXParameter.ParameterState.Missing;
                    if (storage.ElementId != element.Id.IntegerValue)
                        return REXParameter.ParameterState.Copied;
                    if (storage.ElementId == element.Id.IntegerValue)
                        return REXParameter.ParameterState.Ok;
                }
                else
                {
                    if (this.parameters != null)
                        return this.parameters.State(element);
                }
            }
            return REXParameter.ParameterState.Missing;
        }

        private Element GetProjectInformation(Document document = null)
        {
            if (document != null)
            {
                return document.ProjectInformation;
            }
            return this.revitAppUI.ActiveUIDocument.Document.ProjectInformation;
        }
        public bool IsGlobalDynamicUpdateEnabled(Document document = null, bool defaultValue = true)
        {
            if (!Valid())
                return defaultValue;
            Element element = GetProjectInformation(document);
            if (element == null)
                return false;
            using (REXStorageProjectInformation storage = new REXStorageProjectInformation(element, false))
            {
                return storage.EnableDynamicUpdate;
            }
        }
        public bool IsGlobalDynamicUpdateEnabled(string name, Document document = null, bool defaultValue = true)
        {
            if (!Valid())
                return defaultValue;
            Element element = GetProjectInformation(document);
            if (element == null)
                return false;
            using (REXStorageProjectInformation storage = new REXStorageProjectInformation(element, false))
            {
                if (storage.DynamicUpdateExtensions.ContainsKey(name))
                {
                    return storage.DynamicUpdateExtensions[name];
                }
            }
            return true;
        }
        public Dictionary<string, bool> GetDynamicUpdateSettings(out bool enableDynamicUpdate, Document document = null)
        {
            enableDynamicUpdate = false;
            if (!Valid())
                return null;

            Element element = this.GetProjectInformation(document);
            if (element == null)
                return null;

            using (REXStorageProjectInformation storage = new REXStorageProjectInformation(element, false))
            {
                enableDynamicUpdate = storage.EnableDynamicUpdate;
                return storage.DynamicUpdateExtensions;
            }
        }
        public void SetDynamicUpdateSettings(Dictionary<string, bool> extensionsSettings, bool enableDynamicUpdate, Document document = null)
        {
            if (!Valid())
                return;

            Element element = GetProjectInformation(document);
            if (element == null)
                return;
            using (REXStorageProjectInformation storage = new REXStorageProjectInformation(element, false))
            {
                storage.ReadOnly = false;
                storage.EnableDynamicUpdate = enableDynamicUpdate;
                storage.DynamicUpdateExtensions = extensionsSettings;
            }
        }
        public void EnableGlobalDynamicUpdate(bool enable, Document document = null)
        {
            if (document == null && !Valid())
                return;
            Element element = GetProjectInformation(document);
            if (element == null)
                return;
            using (REXStorageProjectInformation storage = new REXStorageProjectInformation(element, false))
            {
                storage.ReadOnly = false;
                storage.EnableDynamicUpdate = enable;
            }
        }
        public void EnableGlobalDynamicUpdate(string name, bool enable, Document document = null)
        {
            if (!Valid())
                return;

            Element element = GetProjectInformation(document);
            if (element == null)
                return;
            using (REXStorageProjectInformation storage = new REXStorageProjectInformation(element, false))
            {
                storage.ReadOnly = false;
                if(storage.DynamicUpdateExtensions.ContainsKey(name))
                {
                    storage.DynamicUpdateExtensions[name] = enable;
                }
                else
                {
                    storage.DynamicUpdateExtensions.Add(name, enable);
                }
            }
        }
    }
}
