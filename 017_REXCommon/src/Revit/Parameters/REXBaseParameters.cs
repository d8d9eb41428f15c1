/*
 * Binds the extension's shared parameters to a Revit document's categories, reads and writes their
 * string values on elements, and works out which extension ids are stored on selected elements or
 * on their hosts. Setup saves Revit's shared-parameters filename and points it at the extension's
 * own definition file. It then reads definitions for two parameter sets, one pass each through
 * UseParameters, and binds or removes them. EndSetup then puts the saved filename back. The
 * project information element is a shared store: a Tag parameter marks that binding was done, and
 * a Group parameter holds a serialized map from generated element ids to their UniqueIds.
 * ActiveDocument and appUI exist only once Setup has stored RevitApp and Valid has run, so
 * selection-based members rely on that order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

using Autodesk.REX.Framework;
using REX.Common.Parameters;

namespace REX.Common.Revit.Parameters
{
    /// <summary>
    /// Revit form of the generic parameter control, typed on Revit's Application and Element.
    /// ActiveDocument, and the appUI that Valid creates, are the way in to the document for nearly
    /// every member.
    /// </summary>
    public class REXBaseParameters : REXParametersControl2<Autodesk.Revit.ApplicationServices.Application, Autodesk.Revit.DB.Element>
    {
        /// <summary>
        /// A handler adds built-in categories to the list it receives. Setup passes a fresh empty
        /// list; if it comes back empty, binding covers every category that allows bound
        /// parameters.
        /// </summary>
        public delegate void QueryCategoriesEventHandler(List<BuiltInCategory> ListCategory);

        /// <summary>
        /// Created lazily by Valid and reused afterwards. Multiselection, NoSelection and the
        /// selection readers use it without calling Valid, so ActiveDocument or Valid must have run
        /// first or it is still null.
        /// </summary>
        private UIApplication appUI;

        /// <summary>
        /// Assigned only in the main Setup overload. While it is null, Valid returns false and
        /// ActiveDocument returns null.
        /// </summary>
        protected Autodesk.Revit.ApplicationServices.Application RevitApp;

        /// <summary>
        /// Only the REXParametersFile property and the constructor touch this field; nothing else
        /// in this class reads it.
        /// </summary>
        private string REXParametersFileVal;
        /// <summary>
        /// Holds the user's shared-parameters filename saved at the start of Setup.
        /// RestoreRevitParametersFile writes it back and resets it to null, so a second restore in
        /// a row does nothing.
        /// </summary>
        private string OldParametersFileVal = null;

        /// <summary>
        /// File name for the compatible parameter set, built once in the constructor.
        /// GetREXParamsPath picks it whenever the active set is not ParametersCurrent.
        /// </summary>
        private string FileREXParamsCompatible = null;
        /// <summary>
        /// File name for the current parameter set, used by GetREXParamsPath when Parameters equals
        /// ParametersCurrent.
        /// </summary>
        private string FileREXParams = null;

        /// <summary>
        /// Categories from the last Setup. Null means all categories: Setup then binds every
        /// category that allows bound parameters, and GetElements collects every non-type element.
        /// </summary>
        private List<BuiltInCategory> ListCategory = null;

        public string REXParametersFile
        { get { return REXParametersFileVal; } set { REXParametersFileVal = value; } }

        /// <summary>
        /// Raised from the public Setup overload before binding, so that subscribers can narrow the
        /// categories.
        /// </summary>
        public event QueryCategoriesEventHandler QueryCategories;

        /// <summary>
        /// Both file names are fixed here from the two version names. For a version name X the file
        /// is REXParams.X.txt; an empty or null name gives REXParams.txt.
        /// </summary>
        public REXBaseParameters()
        {
            FileREXParamsCompatible = GetParamsFileName(REXConst.ENG_DedicatedCompatibileVersionName);
            FileREXParams = GetParamsFileName(REXConst.ENG_DedicatedVersionName);

            REXParametersFileVal = "";
        }

        /// <summary>
        /// Runs Setup in check-only mode with no categories. It reports whether the Parameters-type
        /// parameter already exists on the project information, and binds nothing. It still swaps
        /// and restores the shared-parameters filename.
        /// </summary>
        public override bool Exists(Autodesk.Revit.ApplicationServices.Application RevitApp)
        {
            return Setup(RevitApp, null, null, true);
        }

        /// <summary>
        /// Binding entry point: the same as the public three-argument Setup with Remove false, so
        /// categories still come from QueryCategories.
        /// </summary>
        public override bool Setup(Autodesk.Revit.ApplicationServices.Application RevitApp,
            DelegateGetExtensionName GetExtensionName)
        {
            return Setup(RevitApp, GetExtensionName, false);
        }

        /// <summary>
        /// True only when RevitApp is set and Revit has an active UI document that holds a
        /// document. The first call after RevitApp is set creates appUI, which the selection
        /// members then reuse.
        /// </summary>
        public override bool Valid()
        {
            if (RevitApp == null)
                return false;
            if (appUI == null)
                appUI = new UIApplication(RevitApp);
            if (appUI == null)
                return false;
            if (appUI.ActiveUIDocument == null)
                return false;
            if (appUI.ActiveUIDocument.Document == null)
                return false;
            return true;
        }

        /// <summary>
        /// Null whenever Valid fails. Members such as GetProjectElement, GetElement and
        /// ParametersBinded dereference it directly, so they need a valid state.
        /// </summary>
        public Autodesk.Revit.DB.Document ActiveDocument
        {
            get
            {
                if (Valid())
                    return appUI.ActiveUIDocument.Document;
                else return null;
            }
        }

        /// <summary>
        /// The ParameterType argument is ignored. The result depends only on whether the element
        /// carries the Extensions parameter, found by its GUID through GetElementParameter.
        /// </summary>
        public override bool ValidParameter(Autodesk.Revit.DB.Element Element,
            REXParameter.ParameterType ParameterType)
        {
            if (GetElementParameter(Element, REXParameter.ParameterType.Extensions) == null)
                return false;

            return true;
        }

        /// <summary>
        /// The project information element holds the binding marker and the generated-elements map
        /// used further down.
        /// </summary>
        public override Autodesk.Revit.DB.Element GetProjectElement()
        {
            return ActiveDocument.ProjectInformation as Element;
        }

        /// <summary>
        /// Turns an integer id into an ElementId and looks it up in the active document. An unknown
        /// id gives whatever GetElement returns for it.
        /// </summary>
        public override Autodesk.Revit.DB.Element GetElement(int Id)
        {
            ElementId id = new ElementId(Id);

            return ActiveDocument.GetElement(id);
        }

        /// <summary>
        /// Integer form of the element id, the same key the generated-elements map and the
        /// parameter cache use.
        /// </summary>
        public override int GetElementId(Autodesk.Revit.DB.Element Element)
        {
            return Element.Id.IntegerValue;
        }

        /// <summary>
        /// Defaults to comparing hosts rather than raw selected elements.
        /// </summary>
        public override bool Multiselection()
        {
            return Multiselection(true);
        }

        /// <summary>
        /// With HostsOnly, each selected element is replaced by its host (a rebar's host or an
        /// opening's host) or by itself. The method returns true as soon as two different resulting
        /// ids are seen. Two rebars in the same wall give false; a rebar plus a different wall give
        /// true. Without HostsOnly it simply tests for more than one selected id.
        /// </summary>
        public override bool Multiselection(bool HostsOnly)
        {
            if (HostsOnly)
            {
                Element LastElement = null;
                foreach (ElementId id in
                    appUI.ActiveUIDocument.Selection.GetElementIds())
                {
                    Autodesk.Revit.DB.Element Element =
                        appUI.ActiveUIDocument.Document.GetElement(id);
                    if (Element != null)
                    {
                        Autodesk.Revit.DB.Element HostElement =
                            GetHostElement(Element);
                        if (HostElement == null)
                            HostElement = Element;
                        if (HostElement != null)
                        {
                            if (LastElement == null)
                                LastElement = HostElement;
                            else
                            {
                                if (HostElement != null)
                                {
                                    if (HostElement.Id.IntegerValue !=
                                        LastElement.Id.IntegerValue)
                                        return true;
                                }
                            }
                        }
                    }
                }
                // Every selected element resolved to the same host, or the selection was empty.
                return false;
            }
            else
                return (appUI.ActiveUIDocument.Selection.GetElementIds().Count > 1);
        }

        /// <summary>
        /// Reads the live selection through appUI, so Valid must already have created it.
        /// </summary>
        public override bool NoSelection()
        {
            return (appUI.ActiveUIDocument.Selection.GetElementIds().Count == 0);
        }

        /// <summary>
        /// Starts with no preferred element, so only the current selection is searched.
        /// </summary>
        public override string GetExtensionIdFromSelection()
        {
            Element HostElementRet = null;
            return GetExtensionIdFromSelection(ref HostElementRet);
        }

        /// <summary>
        /// First tries the element passed in HostElementRet, then each selected element in
        /// selection order. It returns the first non-empty id, and HostElementRet is updated to the
        /// element that carried it. When nothing matches, the last attempt's value is returned,
        /// which can be empty or null.
        /// </summary>
        public override string GetExtensionIdFromSelection(
            ref Autodesk.Revit.DB.Element HostElementRet)
        {
            String ReturnValue = "";

            if (HostElementRet != null)
            {
                ReturnValue = GetExtensionIdFromElement(HostElementRet,
                    ref HostElementRet);
                if (ReturnValue != "" && ReturnValue != null)
                    return ReturnValue;
            }

            foreach (ElementId id in
                appUI.ActiveUIDocument.Selection.GetElementIds())
            {
                Autodesk.Revit.DB.Element Element =
                    appUI.ActiveUIDocument.Document.GetElement(id);
                if (Element != null)
                {
                    ReturnValue = GetExtensionIdFromElement(Element, ref HostElementRet);
                    if (ReturnValue != "" && ReturnValue != null)
                        return ReturnValue;
                }
            }

            return ReturnValue;
        }

        public override string GetExtensionIdFromElement(Autodesk.Revit.DB.Element Element,
            ref Autodesk.Revit.DB.Element HostElementRet)
        {
            // Host recognition is on by default, so a rebar or an opening reports its host's
            // extension id.
            return GetExtensionIdFromElement(Element, ref HostElementRet, true);
        }

        /// <summary>
        /// Resolves the host first when RecognizeHost is set, falling back to the element itself. A
        /// null element with no host returns an empty string.
        /// </summary>
        public override string GetExtensionIdFromElement(Autodesk.Revit.DB.Element Element,
            ref Autodesk.Revit.DB.Element HostElementRet, bool RecognizeHost)
        {
            string ExtId = "";

            Autodesk.Revit.DB.Element HostElement = null;
            if (RecognizeHost)
                HostElement = GetHostElement(Element);
            if (HostElement == null)
                HostElement = Element;
            if (HostElement == null)
                return ExtId;

            // Two passes, calling UseParameters with true and then false, so an id stored under
            // either parameter set is found. The first set to yield an id wins.
            for (byte i = 0; i < 2; i++)
            {
                UseParameters(i == 0);
                // Values are read only in the states Ok, Copied and Other; any other state skips
                // this pass.
                REXParameter.ParameterState ParamState = State(HostElement, true);
                if (ParamState == REXParameter.ParameterState.Ok ||
                    ParamState == REXParameter.ParameterState.Copied ||
                    ParamState == REXParameter.ParameterState.Other)
                {
                    // A hit returns at once and sets HostElementRet to the host that carried the
                    // parameter.
                    ExtId = GetValue(HostElement, REXParameter.ParameterType.Extension);
                    if (ExtId != "" && ExtId != null)
                    {
                        HostElementRet = HostElement;
                        return ExtId;
                    }
                    else
                    {
                        // Fallback: collects all ids on the original element, including extension
                        // module names, and returns the first. Both lists are filled in step, so
                        // subelements[0] is the element that goes with ListExtId[0].
                        List<Element> subelements = new List<Element>();
                        List<string> ListExtId = GetExtensionsIdFromElement(Element, ref subelements);
                        if (ListExtId != null && ListExtId.Count > 0)
                        {
                            {
                                HostElementRet = subelements[0];
                                return ListExtId[0];
                            }
                        }
                    }
                }
            }

            return ExtId;
        }

        /// <summary>
        /// Starts with no preferred host element and delegates to the overload that takes a host
        /// reference.
        /// </summary>
        public override string[] GetExtensionsIdFromSelection()
        {
            Element LastHostElement = null;
            return GetExtensionsIdFromSelection(ref LastHostElement);
        }

        /// <summary>
        /// Non-explicit mode: each id string is reported once, however many elements carry it.
        /// </summary>
        public override List<string> GetExtensionsListIdFromSelection(
            ref List<Autodesk.Revit.DB.Element> HostElementsRet)
        {
            return GetExtensionsListIdFromSelection(ref HostElementsRet, false);
        }

        /// <summary>
        /// Collects ids from every selected element, adding to HostElementsRet so that each new id
        /// has its carrying element at the matching index. Example: walls A and B both carry id E1.
        /// In Explicite mode the result is [E1, E1] with hosts [A, B]. Otherwise it is [E1] with
        /// hosts [A].
        /// </summary>
        public List<string> GetExtensionsListIdFromSelection(
            ref List<Autodesk.Revit.DB.Element> HostElementsRet, bool Explicite)
        {
            var Result = new List<string>();

            // An incoming non-empty list is kept. In Explicite mode, its elements count as already
            // reported, so their ids are not added again.
            if (HostElementsRet != null && HostElementsRet.Count > 0)
            {
                foreach (ElementId id in appUI.ActiveUIDocument.Selection.GetElementIds())
                {
                    Element element = appUI.ActiveUIDocument.Document.GetElement(id);
                    if (element != null)
                    {
                        List<Element> subelements = new List<Element>();
                        List<string> ExtIds = GetExtensionsIdFromElement(element, ref subelements);
                        if (ExtIds != null && ExtIds.Count > 0)
                        {
                            for (int i = 0; i < ExtIds.Count; i++)
                                if (Explicite)
                                {
                                    // Explicite mode deduplicates by carrying element id, not by
                                    // id string.
                                    if (HostElementsRet.Find((el) => subelements[i].Id.IntegerValue == el.Id.IntegerValue) == null)
                                    {
                                        Result.Add(ExtIds[i]);
                                        HostElementsRet.Add(subelements[i]);
                                    }
                                }
                                else if (!Result.Contains(ExtIds[i]))
                                {
                                    Result.Add(ExtIds[i]);
                                    HostElementsRet.Add(subelements[i]);
                                }
                        }
                    }
                }
                return Result;
            }

            // Path for a null or empty incoming list. In the non-Explicite branch a null list is
            // allowed, and the host elements are then simply not recorded.
            foreach (ElementId id in
                appUI.ActiveUIDocument.Selection.GetElementIds())
            {
                Element element = appUI.ActiveUIDocument.Document.GetElement(id);
                if (element != null)
                {
                    List<Element> subelements = new List<Element>();
                    List<string> ExtIds = GetExtensionsIdFromElement(element, ref subelements);
                    if (ExtIds != null && ExtIds.Count > 0)
                    {
                        for (int i = 0; i < ExtIds.Count; i++)
                        {
                            if (Explicite)
                            {
                                if (HostElementsRet.Find((el) => subelements[i].Id.IntegerValue == el.Id.IntegerValue) == null)
                                {
                                    Result.Add(ExtIds[i]);
                                    HostElementsRet.Add(subelements[i]);
                                }
                            }
                            else if (!Result.Contains(ExtIds[i]))
                            {
                                Result.Add(ExtIds[i]);
                                if (HostElementsRet != null) HostElementsRet.Add(subelements[i]);
                            }
                        }
                    }
                }
            }

            return Result;
        }

        public override List<string> GetExtensionsIdFromElement(Autodesk.Revit.DB.Element Element,
            ref List<Autodesk.Revit.DB.Element> HostElementsRet)
        {
            return GetExtensionsIdFromElement(Element, ref HostElementsRet, true);
        }

        /// <summary>
        /// Gathers every id found on one element: the Extension parameter value plus the names of
        /// the modules from GetExtensions, over both parameter sets. Empty and repeated strings are
        /// skipped. Each added id also appends the host to HostElementsRet, which is appended to,
        /// not cleared, and must not be null once something is found. Returns null only when both
        /// the element and its host are null.
        /// </summary>
        public override List<string> GetExtensionsIdFromElement(Autodesk.Revit.DB.Element Element,
            ref List<Autodesk.Revit.DB.Element> HostElementsRet, bool RecognizeHost)
        {
            List<string> Result = new List<string>();

            string ExtId = "";

            Autodesk.Revit.DB.Element HostElement = null;
            if (RecognizeHost)
                HostElement = GetHostElement(Element);
            if (HostElement == null)
                HostElement = Element;
            if (HostElement == null)
                return null;

            for (byte i = 0; i < 2; i++)
            {
                // Pass 0 uses true and pass 1 uses false, the same order as the single-id lookup,
                // so the ids keep the same order of preference.
                UseParameters(i == 0);
                REXParameter.ParameterState ParamState = State(HostElement, true);
                if (ParamState == REXParameter.ParameterState.Ok ||
                    ParamState == REXParameter.ParameterState.Copied ||
                    ParamState == REXParameter.ParameterState.Other)
                {
                    ExtId = GetValue(HostElement, REXParameter.ParameterType.Extension);
                    // The Contains test stops the same id from being listed twice when both
                    // parameter sets hold it.
                    if (ExtId != "" && ExtId != null && !Result.Contains(ExtId))
                    {
                        Result.Add(ExtId);
                        HostElementsRet.Add(HostElement);
                    }
                }

                // Runs whatever the parameter state is, so module names are collected even when
                // the Extension parameter could not be read.
                List<REXExtensionModule> ListExt = GetExtensions(HostElement);
                if (ListExt != null)
                    foreach (REXExtensionModule mod in ListExt)
                        if (mod.Name != "" && !Result.Contains(mod.Name))
                        {
                            Result.Add(mod.Name);
                            HostElementsRet.Add(HostElement);
                        }
            }

            return Result;
        }

        /// <summary>
        /// Only two kinds are mapped: rebar through GetHostId, and openings through Host. Any other
        /// element, a null element or a missing host gives null, and callers then fall back to the
        /// element itself.
        /// </summary>
        public Autodesk.Revit.DB.Element GetHostElement(Autodesk.Revit.DB.Element Element)
        {
            if (Element != null)
            {
                if (Element is Rebar)
                {
                    Rebar OneBar = Element as Rebar;
                    if (OneBar != null)
                    {
                        Document doc = OneBar.Document;
                        Element Host = doc.GetElement(OneBar.GetHostId());
                        if (Host != null)
                            return Host;
                    }
                }
                else if (Element is Opening)
                {
                    Opening opening = Element as Opening;
                    if (opening != null)
                    {
                        Autodesk.Revit.DB.Element Host = opening.Host;
                        if (Host != null)
                            return Host;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns false when the element lacks the parameter, otherwise the result of
        /// Parameter.Set. Value is not changed here.
        /// </summary>
        public override bool SetValue(Autodesk.Revit.DB.Element Element,
            REXParameter.ParameterType Type, ref string Value)
        {
            Parameter Parameter = GetElementParameter(Element, Type);
            if (Parameter != null)
                return Parameter.Set(Value);

            return false;
        }

        /// <summary>
        /// Returns an empty string when the parameter is missing. An existing parameter can still
        /// give null from AsString, which is why callers test for both empty and null.
        /// </summary>
        public override string GetValue(Autodesk.Revit.DB.Element Element,
            REXParameter.ParameterType Type)
        {
            Parameter Parameter = GetElementParameter(Element, Type);
            if (Parameter != null)
                return Parameter.AsString();

            return "";
        }

        /// <summary>
        /// Binds (or removes) the parameters for the categories that QueryCategories gives, or for all categories.
        /// </summary>
        public virtual bool Setup(Autodesk.Revit.ApplicationServices.Application RevitApp,
            DelegateGetExtensionName GetExtensionName, bool Remove)
        {
            // A fresh list on each call lets the QueryCategories handlers fill it. An empty result
            // becomes null, so the final overload binds every allowed category. Check is always
            // false on this path.
            ListCategory = new List<BuiltInCategory>();
            QueryCategories?.Invoke(ListCategory);
            return Setup(RevitApp, GetExtensionName, ListCategory.Count > 0 ? ListCategory : null, false, Remove);
        }

        /// <summary>
        /// Binds with explicit categories, in neither check nor remove mode.
        /// </summary>
        protected virtual bool Setup(Autodesk.Revit.ApplicationServices.Application RevitApp,
            DelegateGetExtensionName GetExtensionName,
            List<BuiltInCategory> ListCategory)
        {
            return Setup(RevitApp, GetExtensionName, ListCategory, false);
        }

        /// <summary>
        /// Adds the check flag and keeps Remove false.
        /// </summary>
        protected virtual bool Setup(Autodesk.Revit.ApplicationServices.Application RevitApp,
            DelegateGetExtensionName GetExtensionName, List<BuiltInCategory> ListCategory,
            bool Check)
        {
            return Setup(RevitApp, GetExtensionName, ListCategory, Check, false);
        }

        /// <summary>
        /// Does the real work. After the filename swap, every exit goes through EndSetup, including
        /// the exception path, so the user's shared-parameters file is always restored. The steps
        /// run in this order: read both definition sets, answer a check request, skip when already
        /// bound and no update is needed, build the category set, then bind or remove.
        /// </summary>
        protected virtual bool Setup(Autodesk.Revit.ApplicationServices.Application RevitApp,
            DelegateGetExtensionName GetExtensionName, List<BuiltInCategory> ListCategory,
            bool Check, bool Remove)
        {
            if (RevitApp == null)
                return false;

            // Stored before ActiveDocument is read, because Valid depends on RevitApp.
            this.RevitApp = RevitApp;
            // AppRef is what the regional-settings members pass on to the preferences helper.
            this.AppRef = RevitApp;
            this.GetExtensionName = GetExtensionName;
            this.ListCategory = ListCategory;

            // Returns before the filename is touched, so no restore is needed here.
            if (ActiveDocument == null)
                return false;

            try
            {
                // Must be saved before ReadParamaetersData overwrites SharedParametersFilename.
                // RestoreRevitParametersFile relies on it being non-null.
                OldParametersFileVal = RevitApp.SharedParametersFilename;

                Autodesk.Revit.DB.DefinitionFile DefFile = null;
                // On success, DefFile and the active parameter set are those of the second pass,
                // and the group lookups in BindParameters and RemoveParameters use that same
                // state.
                if (!ReadParamaetersData(out DefFile))
                {
                    EndSetup();
                    return false;
                }
                if (DefFile == null)
                {
                    EndSetup();
                    return false;
                }

                bool Update = false;

                Autodesk.Revit.DB.Element ProjectElement = ActiveDocument.ProjectInformation;

                // Check mode binds nothing. Its answer is whether the project information already
                // carries the Parameters-type parameter.
                if (Check)
                {
                    if (GetElementParameter(ProjectElement, REXParameter.ParameterType.Parameters) != null)
                    {
                        EndSetup();
                        return true;
                    }
                    else
                    {
                        EndSetup();
                        return false;
                    }
                }

                // A Tag parameter on the project information means the parameters are already
                // bound. Binding is then skipped unless MustUpdate asks for it. Remove requests
                // always go ahead.
                if (!Remove &&
                    ProjectElement != null && GetElementParameter(ProjectElement, REXParameter.ParameterType.Tag) != null)
                {
                    // When true, BindParameters snapshots values, rebinds each definition and
                    // writes the values back.
                    Update = MustUpdate();

                    if (!Update)
                    {
                        EndSetup();
                        return true;
                    }
                }

                // A category set that is created but empty is still accepted; only a failure to
                // create the set aborts.
                CategorySet Categories;
                if (ListCategory != null)
                {
                    Categories = CreateCategories(ListCategory);
                    if (Categories == null)
                    {
                        EndSetup();
                        return false;
                    }
                }
                else
                {
                    Categories = CreateAllCategories();
                    if (Categories == null)
                    {
                        EndSetup();
                        return false;
                    }
                }

                // Both operations log their own errors and return nothing, so Setup reports true
                // once it gets this far.
                if (Remove)
                    RemoveParameters(Categories, DefFile);
                else
                    BindParameters(Categories, DefFile, Update);

                EndSetup();
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from Revit during setup is logged, the filename is restored, and
                // the method reports failure.
                REXLogger.Log(REXLogger.Level.Error, "REXParameters.Setup exception!:", ex);
                EndSetup();
                return false;
            }
        }

        /// <summary>
        /// Errors while restoring are logged and swallowed, so the cleanup does not replace Setup's
        /// own return value with an exception.
        /// </summary>
        protected virtual void EndSetup()
        {
            try
            {
                RestoreRevitParametersFile();
            }
            catch (Exception ex)
            {
                REXLogger.Log(REXLogger.Level.Error, "REXParameters.EndSetup exception!:", ex);
            }
        }

        /// <summary>
        /// With no categories it returns every non-type element. Otherwise it returns the elements
        /// in any of the listed categories. A null ListCategory is replaced by an empty list, which
        /// stays in the field.
        /// </summary>
        public IList<Autodesk.Revit.DB.Element> GetElements()
        {
            if (ListCategory == null)
                ListCategory = new List<BuiltInCategory>();

            FilteredElementCollector fec = new FilteredElementCollector(ActiveDocument);

            // One category filter per category, joined by LogicalOrFilter, so an element matches
            // if it belongs to any listed category.
            IList<ElementFilter> LElements = new List<ElementFilter>();
            foreach (BuiltInCategory Cat in ListCategory)
                LElements.Add(new ElementCategoryFilter(Cat));

            if (LElements.Count == 0)
                return fec.WhereElementIsNotElementType().ToElements();

            return fec.WherePasses(new LogicalOrFilter(LElements)).ToElements();
        }

        /// <summary>
        /// Appends one "name &gt; value" line per parameter for each element whose state is Ok,
        /// Copied or Other. TextLines must already exist, since it is only appended to.
        /// </summary>
        public void Dump(ref List<string> TextLines)
        {
            foreach (Autodesk.Revit.DB.Element Element in GetElements())
            {
                if (Element != null)
                {
                    REXParameter.ParameterState ParamState = State(Element, true);
                    if (ParamState == REXParameter.ParameterState.Ok ||
                        ParamState == REXParameter.ParameterState.Copied ||
                        ParamState == REXParameter.ParameterState.Other)
                    {
                        foreach (REXParameter Param in Parameters)
                        {
                            String Val = GetValue(Element, Param.Type);
                            TextLines.Add(GetParameterName(Param.Name) + " > " + Val);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the parameter type to its GUID, which AssignParameters took from the definition
        /// file, and looks the parameter up by that GUID.
        /// </summary>
        public Parameter GetElementParameter(Autodesk.Revit.DB.Element Element,
            REXParameter.ParameterType Type)
        {
            Guid Id = ParameterId(Type);

            return GetElementParameter(Element, Id);
        }

        /// <summary>
        /// A lookup that throws, for example on a null element, is logged and turned into null, so
        /// callers only have to test for null.
        /// </summary>
        public Parameter GetElementParameter(Autodesk.Revit.DB.Element Element, Guid Id)
        {
            try
            {
                Parameter Retorno = Element.get_Parameter(Id);
                return Retorno;
            }
            catch (Exception ex)
            {
                REXLogger.Set("");
                REXLogger.Log(REXLogger.Level.Error, "REXParameters.GetElementParameter exception!:", ex);
            }

            return null;
        }

        /// <summary>
        /// Reads the Group parameter of the project information and deserializes it into a map from
        /// integer element id to UniqueId. Returns null when there is no application, document,
        /// project element or value, or when deserialization fails.
        /// </summary>
        public Dictionary<int, string> LoadGeneratedElements(
            Autodesk.Revit.ApplicationServices.Application App)
        {
            if (App == null)
                return null;

            if (ActiveDocument == null)
                return null;

            Autodesk.Revit.DB.Element ProjectElement = ActiveDocument.ProjectInformation;
            if (ProjectElement != null)
            {
                // A one-element array, because REXSerialization works on a string array passed by
                // ref.
                string[] Val = new string[1];
                Val[0] = GetValue(ProjectElement, REXParameter.ParameterType.Group);
                if (Val[0] != null && Val[0] != "")
                {
                    Dictionary<int, string> Elements = new Dictionary<int, string>();
                    if (REXSerialization.LoadFromString(ref Val, ref Elements))
                        return Elements;
                }
            }

            return null;
        }

        /// <summary>
        /// Records the current selection as generated elements, after first dropping stale entries.
        /// </summary>
        public bool SaveGeneratedSelectedElements(
            Autodesk.Revit.ApplicationServices.Application App)
        {
            if (App == null)
                return false;

            if (ActiveDocument == null)
                return false;

            List<int> Elements = new List<int>();
            foreach (ElementId id in appUI.ActiveUIDocument.Selection.GetElementIds())
                Elements.Add(id.IntegerValue);

            return SaveGeneratedElements(App, Elements);
        }

        public bool SaveGeneratedElements(Autodesk.Revit.ApplicationServices.Application App,
            List<int> Elements)
        {
            return SaveGeneratedElements(App, Elements, true);
        }

        /// <summary>
        /// Merges the given ids into the stored map, recording each element's current UniqueId. An
        /// id whose element no longer exists is left out. Example: the stored map is {5:a} and
        /// Elements is [5, 7], where 7 exists with UniqueId b; the result is {5:a, 7:b}, with 5
        /// re-read from the document.
        /// </summary>
        public bool SaveGeneratedElements(Autodesk.Revit.ApplicationServices.Application App,
            List<int> Elements, bool VerifyDeleted)
        {
            if (App == null)
                return false;

            if (ActiveDocument == null)
                return false;

            // Writes a pruned map back first. LoadGeneratedElements below then re-reads that
            // pruned version, so the order matters.
            if (VerifyDeleted)
                VerifyGeneratedElements(App);

            Autodesk.Revit.DB.Element ProjectElement = ActiveDocument.ProjectInformation;
            ElementId ElementId;

            Dictionary<int, string> GeneredElements = LoadGeneratedElements(App);
            if (GeneredElements != null)
            {
                foreach (int iElementId in Elements)
                {
                    // Removing before adding refreshes an existing entry and avoids a
                    // duplicate-key error from Dictionary.Add.
                    if (GeneredElements.ContainsKey(iElementId))
                        GeneredElements.Remove(iElementId);
                    ElementId = new ElementId(iElementId);
                    Autodesk.Revit.DB.Element Element = ActiveDocument.GetElement(ElementId);
                    if (Element != null)
                        GeneredElements.Add(iElementId, Element.UniqueId);
                }
            }
            else
            {
                GeneredElements = new Dictionary<int, string>();
                foreach (int iElementId in Elements)
                {
                    ElementId = new ElementId(iElementId);
                    Autodesk.Revit.DB.Element Element = ActiveDocument.GetElement(ElementId);
                    if (Element != null)
                        GeneredElements.Add(iElementId, Element.UniqueId);

                }
            }

            // Returns true only when both serialization and the write to the Group parameter
            // succeed.
            string[] Val = new string[1];
            if (REXSerialization.SaveToString(ref Val, ref GeneredElements))
                if (SetValue(ProjectElement, REXParameter.ParameterType.Group, ref Val[0]))
                    return true;

            return false;
        }

        /// <summary>
        /// Removes the given ids from the map without deleting any elements. The map is written
        /// back only if something matched. Returns false when there is no map or nothing matched,
        /// otherwise the result of SetValue.
        /// </summary>
        public bool FreeGeneratedElements(Autodesk.Revit.ApplicationServices.Application App,
            List<int> Elements)
        {
            if (App == null)
                return false;

            if (ActiveDocument == null)
                return false;

            Dictionary<int, string> GeneredElements = LoadGeneratedElements(App);
            if (GeneredElements != null)
            {
                bool Changed = false;
                // The keys are copied first, because removing entries while enumerating Keys would
                // throw InvalidOperationException.
                List<int> Ids = new List<int>();
                foreach (int GeneredElementId in GeneredElements.Keys)
                    Ids.Add(GeneredElementId);

                foreach (int GeneredElementId in Ids)
                    if (Elements.Contains(GeneredElementId))
                    {
                        GeneredElements.Remove(GeneredElementId);
                        if (!Changed)
                            Changed = true;
                    }

                if (Changed)
                {
                    Autodesk.Revit.DB.Element ProjectElement = ActiveDocument.ProjectInformation;
                    if (ProjectElement != null)
                    {
                        string[] Val = new string[1];
                        if (REXSerialization.SaveToString(ref Val, ref GeneredElements))
                            return SetValue(ProjectElement, REXParameter.ParameterType.Group, ref Val[0]);
                    }
                }
            }

            return false;
        }

        public bool ClearGeneratedElements(Autodesk.Revit.ApplicationServices.Application App)
        {
            return ClearGeneratedElements(App, false);
        }

        /// <summary>
        /// Deletes generated elements from the document and drops them from the map. With All,
        /// every stored entry whose element still has the recorded UniqueId is deleted. Otherwise
        /// only the selected elements that appear in the map with a matching UniqueId are deleted.
        /// </summary>
        public bool ClearGeneratedElements(Autodesk.Revit.ApplicationServices.Application App,
            bool All)
        {
            if (App == null)
                return false;

            if (ActiveDocument == null)
                return false;

            // Not in All mode with nothing selected: there is nothing to clear, and this counts as
            // success.
            if (!All && (appUI.ActiveUIDocument.Selection == null ||
                appUI.ActiveUIDocument.Selection.GetElementIds().Count == 0))
                return true;

            bool Changed = false;

            Dictionary<int, string> GeneredElements = LoadGeneratedElements(App);
            if (GeneredElements != null)
            {
                List<int> Ids = new List<int>();
                ElementId ElementId;

                foreach (int GeneredElementId in GeneredElements.Keys)
                    Ids.Add(GeneredElementId);

                if (All)
                    foreach (int GeneredElementId in Ids)
                    {
                        // Each deletion is wrapped on its own, so one failure leaves that entry in
                        // the map and the loop goes on with the rest.
                        try
                        {
                            ElementId = new ElementId(GeneredElementId);
                            Autodesk.Revit.DB.Element Element = ActiveDocument.GetElement(ElementId);
                            // The UniqueId check makes sure the integer id still belongs to the
                            // same element before it is deleted. A different element now holding
                            // that id is left alone.
                            if (Element != null && Element.UniqueId == GeneredElements[GeneredElementId])
                            {
                                ActiveDocument.Delete(Element.Id);
                                GeneredElements.Remove(GeneredElementId);
                                if (!Changed)
                                    Changed = true;
                            }
                        }
                        catch
                        { }
                    }
                else
                    if (appUI.ActiveUIDocument.Selection != null)
                    foreach (ElementId id in appUI.ActiveUIDocument.Selection.GetElementIds())
                    {
                        Autodesk.Revit.DB.Element Element = appUI.ActiveUIDocument.Document.GetElement(id);
                        string Value;
                        if (Element != null &&
                            GeneredElements.TryGetValue(Element.Id.IntegerValue, out Value))
                        {
                            // An element that was selected but is not recorded as generated, or
                            // whose UniqueId differs, is not deleted.
                            if (Value == Element.UniqueId)
                            {
                                ActiveDocument.Delete(Element.Id);
                                GeneredElements.Remove(Element.Id.IntegerValue);

                                if (!Changed)
                                    Changed = true;
                            }
                        }
                    }
            }

            // Returns the result of SetValue when something was deleted and the map could be
            // saved. Otherwise returns Changed, so true can come back even when saving was not
            // possible.
            if (Changed)
            {
                Autodesk.Revit.DB.Element ProjectElement = ActiveDocument.ProjectInformation;
                if (ProjectElement != null)
                {
                    string[] Val = new string[1];
                    if (REXSerialization.SaveToString(ref Val, ref GeneredElements))
                        return SetValue(ProjectElement, REXParameter.ParameterType.Group, ref Val[0]);
                }
            }

            return Changed;
        }

        /// <summary>
        /// Drops map entries whose element is gone or whose UniqueId no longer matches, and writes
        /// the map back if anything was dropped. Lookups that throw are ignored for that entry.
        /// </summary>
        public bool VerifyGeneratedElements(Autodesk.Revit.ApplicationServices.Application App)
        {
            if (App == null)
                return false;

            if (ActiveDocument == null)
                return false;

            bool Changed = false;

            Dictionary<int, string> GeneredElements = LoadGeneratedElements(App);

            if (GeneredElements != null)
            {
                List<int> Ids = new List<int>();
                ElementId ElementId;

                foreach (int GeneredElementId in GeneredElements.Keys)
                    Ids.Add(GeneredElementId);

                foreach (int GeneredElementId in Ids)
                    try
                    {
                        ElementId = new ElementId(GeneredElementId);
                        Autodesk.Revit.DB.Element Element = ActiveDocument.GetElement(ElementId);
                        if (Element == null)
                        {
                            // Se remueve el elemento de la lista ya que no existe en el Documento.

                            GeneredElements.Remove(GeneredElementId);
                            if (!Changed)
                                Changed = true;
                        }
                        else
                        {
                            // Same integer id, different UniqueId: the id now belongs to another
                            // element, so the entry is stale.
                            if (Element.UniqueId != GeneredElements[GeneredElementId])
                            {
                                GeneredElements.Remove(GeneredElementId);
                                if (!Changed)
                                    Changed = true;
                            }
                        }
                    }
                    catch
                    { }
            }

            if (Changed)
            {
                Autodesk.Revit.DB.Element ProjectElement = ActiveDocument.ProjectInformation;
                if (ProjectElement != null)
                {
                    string[] Val = new string[1];
                    if (REXSerialization.SaveToString(ref Val, ref GeneredElements))
                        return SetValue(ProjectElement, REXParameter.ParameterType.Group, ref Val[0]);
                }
            }

            return Changed;
        }

        /// <summary>
        /// Selects a parameter set with UseParameters, then checks for the binding marker under
        /// that set.
        /// </summary>
        protected bool ParametersBinded(bool Compatible)
        {
            UseParameters(Compatible);

            return ParametersBinded();
        }

        /// <summary>
        /// True when the project information carries the Tag parameter, the same marker Setup uses
        /// to skip rebinding.
        /// </summary>
        protected bool ParametersBinded()
        {
            Autodesk.Revit.DB.Element ProjectElement =
                ActiveDocument.ProjectInformation as Element;

            if (ProjectElement != null &&
                GetElementParameter(ProjectElement, REXParameter.ParameterType.Tag) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// For each of the two parameter sets, points Revit at that set's file, opens it and copies
        /// the matching definitions' GUIDs into the parameter list. It fails as soon as a file is
        /// missing or unreadable, or its group is absent.
        /// </summary>
        private bool ReadParamaetersData(out DefinitionFile DefFile)
        {
            DefFile = null;

            for (byte i = 0; i < 2; i++)
            {
                UseParameters(i == 0);

                // Overwrites Revit's shared-parameters setting. Setup has already saved the old
                // value for EndSetup.
                AssignRevitParametersFile();
                DefFile = OpenDefinitionFile();
                if (DefFile == null)
                    return false;

                if (!AssignParameters(DefFile))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Changes an application-wide Revit setting. It must be paired with
        /// RestoreRevitParametersFile.
        /// </summary>
        private void AssignRevitParametersFile()
        {
            RevitApp.SharedParametersFilename = GetREXParamsPath();
        }

        /// <summary>
        /// Does nothing unless Setup saved a value, and clears it so the restore happens once.
        /// </summary>
        private void RestoreRevitParametersFile()
        {
            if (OldParametersFileVal != null)
            {
                RevitApp.SharedParametersFilename = OldParametersFileVal;
                OldParametersFileVal = null;
            }
        }

        /// <summary>
        /// Both files live in the same Revit subfolder of the user data folder. The active
        /// parameter set decides which file name is used. The environment is always built with the
        /// current version name.
        /// </summary>
        private string GetREXParamsPath()
        {
            REXEnvironment Environment =
                new REXEnvironment(REXConst.ENG_DedicatedVersionName);

            if (Parameters == ParametersCurrent)
                return Path.Combine(
                    Environment.GetPath(REXEnvironment.PathType.UserDataFolder, "Revit"),
                    FileREXParams);
            else
                return Path.Combine(
                    Environment.GetPath(REXEnvironment.PathType.UserDataFolder, "Revit"),
                    FileREXParamsCompatible);
        }

        private DefinitionFile OpenDefinitionFile()
        {
            DefinitionFile DefFile = null;

            // The existence check means a missing file gives null and a log entry instead of an
            // open attempt.
            if (File.Exists(RevitApp.SharedParametersFilename))
                DefFile = RevitApp.OpenSharedParameterFile();

            if (DefFile == null)
            {
                REXLogger.Log(REXLogger.Level.Error, "No parameters file!:"
                    + RevitApp.SharedParametersFilename);
                return null;
            }

            return DefFile;
        }

        /// <summary>
        /// Finds the group by its exact name, then copies each definition's GUID to the parameter
        /// whose name matches it, ignoring case. Parameters with no matching definition keep their
        /// previous Id. Returns false only when the group is missing.
        /// </summary>
        private bool AssignParameters(DefinitionFile DefFile)
        {
            DefinitionGroup DefGroup = null;
            String ParamsGroupName = GetParamsGroupName();
            foreach (DefinitionGroup group in DefFile.Groups)
                if (group.Name == ParamsGroupName)
                {
                    DefGroup = group;
                    break;
                }

            if (DefGroup == null)
            {
                REXLogger.Log(REXLogger.Level.Error, "No REX group for parameters!:" + DefGroup);
                return false;
            }

            string pName;
            foreach (ExternalDefinition exDef in DefGroup.Definitions)
                foreach (REXParameter Param in Parameters)
                {
                    pName = GetParameterName(Param.Name);
                    // Names are compared after ToLower on both sides, so case differences between
                    // the definition file and the parameter list do not matter.
                    if (pName.ToLower() == exDef.Name.ToLower())
                        Param.Id = exDef.GUID;
                }

            return true;
        }

        /// <summary>
        /// Keeps only the document categories whose id equals one of the listed built-in categories
        /// and that allow bound parameters. The set can end up empty but not null, and Setup then
        /// goes on with it.
        /// </summary>
        private CategorySet CreateCategories(List<BuiltInCategory> ListCategory)
        {
            CategorySet Categories = RevitApp.Create.NewCategorySet();
            if (Categories == null)
            {
                REXLogger.Log(REXLogger.Level.Error, "Can't create categories!");
                return null;
            }

            Categories.Clear();

            foreach (Category category in ActiveDocument.Settings.Categories)
            {
                foreach (BuiltInCategory ItemCategory in ListCategory)
                {
                    // A built-in category's numeric value equals the category's integer id, which
                    // is how the two are matched.
                    Int32 iItemCategory = (Int32)ItemCategory;
                    if (category.Id.IntegerValue == iItemCategory)
                    {
                        // Once a category has matched, the search over the list stops, whether or
                        // not the category is inserted.
                        if (!category.AllowsBoundParameters)
                            break;

                        Categories.Insert(category);
                        break;
                    }
                }
            }

            return Categories;
        }

        /// <summary>
        /// Every document category that allows bound parameters goes in. Categories that do not
        /// allow them are skipped, because binding to them is not allowed.
        /// </summary>
        private CategorySet CreateAllCategories()
        {
            CategorySet Categories = RevitApp.Create.NewCategorySet();
            if (Categories == null)
            {
                REXLogger.Log(REXLogger.Level.Error, "Can't create categories!");
                return null;
            }

            foreach (Category category in ActiveDocument.Settings.Categories)
                if (category.AllowsBoundParameters)
                    Categories.Insert(category);

            return Categories;
        }

        /// <summary>
        /// Same filter as the list version, for one built-in category. The result holds at most one
        /// category.
        /// </summary>
        private CategorySet CreateCategories(BuiltInCategory ItemCategory)
        {
            CategorySet Categories = RevitApp.Create.NewCategorySet();
            if (Categories == null)
            {
                REXLogger.Log(REXLogger.Level.Error, "Can't create categories!");
                return null;
            }

            Categories.Clear();

            foreach (Category category in ActiveDocument.Settings.Categories)
                if (category.Id.IntegerValue == (Int32)ItemCategory)
                {
                    if (!category.AllowsBoundParameters)
                        break;

                    Categories.Insert(category);
                    break;
                }

            return Categories;
        }

        private string GetParamsFileName(string VersionName)
        {
            string FileName;

            // Version X gives REXParams.X.txt; an empty or null version gives REXParams.txt.
            if (VersionName != "" && VersionName != null)
                FileName = "REXParams." + VersionName + ".txt";
            else
                FileName = "REXParams.txt";

            return FileName;
        }

        private string GetParamsGroupName(string VersionName)
        {
            string GroupName;

            // Version X gives the group Extensions.X; an empty or null version gives the group
            // REX. AssignParameters and BindParameters look groups up by this exact name.
            if (VersionName != "" && VersionName != null)
                GroupName = "Extensions." + VersionName;
            else
                GroupName = "REX";

            return GroupName;
        }

        /// <summary>
        /// Follows the same current-or-compatible choice as GetREXParamsPath, so the file and the
        /// group always belong to the same set.
        /// </summary>
        private string GetParamsGroupName()
        {
            if (Parameters == ParametersCurrent)
                return GetParamsGroupName(REXConst.ENG_DedicatedVersionName);
            else
                return GetParamsGroupName(REXConst.ENG_DedicatedCompatibileVersionName);
        }

        /// <summary>
        /// Takes a snapshot of the non-empty values of every parameter, for every element in the
        /// bound categories, keyed by integer element id, into UpdateParametersCache.
        /// BindParameters can then remove and re-insert the definitions and write the values back.
        /// Elements with no values are not cached.
        /// </summary>
        private void StoreParametersData()
        {
            if (ActiveDocument == null)
                return;

            int Th = 0;
            try
            {
                IList<Autodesk.Revit.DB.Element> Elements = GetElements();
                foreach (Autodesk.Revit.DB.Element element in Elements)
                {
                    if (element != null)
                    {
                        if (UpdateParametersCache == null)
                            UpdateParametersCache =
                                new Dictionary<int, Dictionary<REXParameter.ParameterType, String>>();

                        Dictionary<REXParameter.ParameterType, String> Values =
                            new Dictionary<REXParameter.ParameterType, String>();

                        for (int i = 0; i < Parameters.Count; i++)
                        {
                            string Val = GetValue(element, Parameters[i].Type);
                            if (!string.IsNullOrEmpty(Val))
                                Values.Add(Parameters[i].Type, Val);
                        }

                        if (Values.Count > 0)
                            UpdateParametersCache.Add(element.Id.IntegerValue, Values);

                        Th++;
                    }
                }
            }
            catch (Exception ex)
            {
                // The cache is dropped and the exception rethrown. BindParameters catches it and
                // logs it, which skips the rebinding and the restore for this run.
                REXLogger.Log(REXLogger.Level.Error, "Error storing parameters data!", ex);
                UpdateParametersCache = null;
                throw;
            }
        }

        private void RestoreParametersData()
        {
            try
            {
                // No snapshot was taken, so there is nothing to restore.
                if (UpdateParametersCache == null) return;

                if (ActiveDocument == null) return;

                foreach (int ElementId in UpdateParametersCache.Keys)
                {
                    ElementId id = new ElementId(ElementId);
                    Autodesk.Revit.DB.Element element = ActiveDocument.GetElement(id);
                    // Elements deleted since the snapshot are skipped. Values go back through
                    // SetValue, which looks each parameter up again by its GUID.
                    if (element != null)
                    {
                        Dictionary<REXParameter.ParameterType, String> Values =
                            UpdateParametersCache[ElementId];

                        if (Values != null)
                        {
                            foreach (var type in Values.Keys)
                            {
                                string Val = Values[type];
                                SetValue(element, type, ref Val);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                REXLogger.Log(REXLogger.Level.Error, "Error restoring parameters data!", ex);
            }

            // The cache is emptied after use, so the next update starts with a fresh snapshot.
            UpdateParametersCache.Clear();
            UpdateParametersCache = null;
        }

        private void BindParameters(CategorySet Categories, DefinitionFile DefFile)
        {
            BindParameters(Categories, DefFile, false);
        }

        /// <summary>
        /// Finds the definition group, then inserts each definition into the document's binding map
        /// as an instance binding for Categories. Progress is reported through OnStartBinding,
        /// OnStepBinding once per definition, and OnEndBinding. A missing group returns early,
        /// before OnStartBinding.
        /// </summary>
        private void BindParameters(CategorySet Categories, DefinitionFile DefFile, bool Update)
        {
            DefinitionGroup DefGroup = null;
            String ParamsGroupName = GetParamsGroupName();
            foreach (DefinitionGroup group in DefFile.Groups)
                if (group.Name == ParamsGroupName)
                {
                    DefGroup = group;
                    break;
                }

            if (DefGroup == null)
            {
                REXLogger.Log(REXLogger.Level.Error, "No REX group for parameters!:" + DefGroup);
                return;
            }

            // The length passed to OnStartBinding is the definition count minus one; for example,
            // 5 definitions give 4.
            int Th = DefGroup.Definitions.Size - 1;
            OnStartBinding(Th);

            try
            {
                // Values must be snapshotted before any definition is removed, because removing a
                // binding drops the values stored under it.
                if (Update)
                    StoreParametersData();

                BindingMap BindMap = ActiveDocument.ParameterBindings;
                if (BindMap != null)
                {
                    // One instance binding for all categories is shared by every definition.
                    InstanceBinding instanceBinding =
                        RevitApp.Create.NewInstanceBinding(Categories);

                    if (instanceBinding != null)
                    {
                        foreach (ExternalDefinition exDef in DefGroup.Definitions)
                        {
                            OnStepBinding();

                            // In update mode each definition is removed before it is inserted
                            // again, so the new category set takes effect.
                            if (Update)
                                BindMap.Remove(exDef);

                            ExternalDefinition eDef = exDef;
                            if (eDef != null)
                            {
                                // A failed insert is logged for that definition and the loop goes
                                // on, so one bad definition does not stop the others.
                                try
                                {
                                    BindMap.Insert(eDef, instanceBinding);
                                }
                                catch (Exception ex)
                                {
                                    REXLogger.Log(REXLogger.Level.Error, "Error binding parameter!:" + exDef.Name, ex);
                                }

                                if (eDef.Name == "")
                                    REXLogger.Log(REXLogger.Level.Error, "Error binding parameter!:" + exDef.Name);
                            }
                            else
                                REXLogger.Log(REXLogger.Level.Error, "Error binding parameter! Null definition.");
                        }
                    }
                }

                // Runs only after the loop has finished without an exception escaping.
                if (Update)
                    RestoreParametersData();

                // Reached only when nothing above has thrown, so a failed run does not record the
                // version.
                SaveParametersVersion();
            }
            catch (Exception ex)
            {
                REXLogger.Log(REXLogger.Level.Error, "Error binding parameters!", ex);
            }

            // Always follows OnStartBinding, whether the binding succeeded or failed.
            OnEndBinding();
        }

        private void RemoveParameters(CategorySet Categories, DefinitionFile DefFile)
        {
            DefinitionGroup DefGroup = null;
            String ParamsGroupName = GetParamsGroupName();
            foreach (DefinitionGroup group in DefFile.Groups)
                if (group.Name == ParamsGroupName)
                {
                    DefGroup = group;
                    break;
                }

            if (DefGroup == null)
            {
                REXLogger.Log(REXLogger.Level.Error, "No REX group for parameters!:" + DefGroup);
                return;
            }

            // Progress is reported the same way as in BindParameters, with the count minus one.
            int Th = DefGroup.Definitions.Size - 1;
            OnStartBinding(Th);

            try
            {
                BindingMap BindMap = ActiveDocument.ParameterBindings;
                if (BindMap != null)
                {
                    // Categories only serve to create the instance binding. Removal is done per
                    // definition, for whatever categories it is bound to.
                    InstanceBinding instanceBinding = RevitApp.Create.NewInstanceBinding(Categories);
                    if (instanceBinding != null)
                        foreach (ExternalDefinition exDef in DefGroup.Definitions)
                        {
                            OnStepBinding();
                            // Each definition of the active group is taken out of the document's
                            // binding map. Errors end the loop and are logged once.
                            BindMap.Remove(exDef);
                        }
                }
            }
            catch (Exception ex)
            {
                REXLogger.Log(REXLogger.Level.Error, "Error removing parameters!", ex);
            }

            OnEndBinding();
        }

        /// <summary>
        /// Builds a preferences helper from AppRef and the given preferences and sends it a
        /// RegionalChanged event. Always returns true, whatever the handler did.
        /// </summary>
        public bool RegionalSettingsChanged(IREXPreferences2 preferences)
        {
            REXRevitPreferencesParameters Rp = new REXRevitPreferencesParameters();
            Rp.Set(AppRef, preferences);
            REXManagerEventArgs mEvent = new REXManagerEventArgs();
            mEvent.Type = REXManagerEventType.RegionalChanged;
            Rp.HandleManagerEvent(ref mEvent);

            return true;
        }

        /// <summary>
        /// Same as RegionalSettingsChanged, but sends a RegionalLoad event. Always returns true.
        /// </summary>
        public bool RegionalSettingsLoad(IREXPreferences2 preferences)
        {
            REXRevitPreferencesParameters Rp = new REXRevitPreferencesParameters();
            Rp.Set(AppRef, preferences);
            REXManagerEventArgs mEvent = new REXManagerEventArgs();
            mEvent.Type = REXManagerEventType.RegionalLoad;
            Rp.HandleManagerEvent(ref mEvent);

            return true;
        }

        /// <summary>
        /// Overridable load hook; by default it goes to RegionalSettingsLoad.
        /// </summary>
        public virtual bool LoadRegionalSettings(IREXPreferences2 preferences)
        {
            return RegionalSettingsLoad(preferences);
        }
        /// <summary>
        /// Overridable save hook; by default it sends the RegionalChanged event.
        /// </summary>
        public virtual bool SaveRegionalSettings(IREXPreferences2 preferences)
        {
            return RegionalSettingsChanged(preferences);
        }

        /// <summary>
        /// Does nothing by default. Subclasses can override it to show progress; Length is the
        /// definition count minus one.
        /// </summary>
        public virtual void OnStartBinding(int Length)
        { }

        /// <summary>
        /// Called once per definition, before it is bound or removed.
        /// </summary>
        public virtual void OnStepBinding()
        { }

        /// <summary>
        /// Called after each bind or remove run that got as far as OnStartBinding.
        /// </summary>
        public virtual void OnEndBinding()
        { }
    }
}
