/*
 * Binds the shared Revit parameter storage to one extension. After Setup(REXExtension), every
 * load, save and check override forwards the string data to that extension's System object, and
 * binding progress is shown in the extension's progress window. Wrapper methods pass the current
 * Revit application into the base class's generated-element bookkeeping. The dynamic-update
 * members of the storage interfaces keep no state here: queries report enabled or return the given
 * default, and enable calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.ApplicationServices;
using Autodesk.REX.Framework;
using REX.Common.Parameters;

namespace REX.Common.Revit.Parameters
{   
    public class REXParameters : REXBaseParameters, REX.Common.Revit.Storage.IREXStorage<Autodesk.Revit.DB.Element>, REX.Common.Revit.Storage.IREXStorageGeneral<Autodesk.Revit.DB.Element>
    {
        /// <summary>
        /// Set only by Setup(REXExtension); every override and wrapper below dereferences it, so
        /// that Setup must run first.
        /// </summary>
        protected REXExtension ThisExtension;

        public virtual bool Setup(REXExtension Ext)
        {
            ThisExtension = Ext;

            Autodesk.Revit.ApplicationServices.Application App = Ext.Revit.Application();
            bool Ret = true;

            // The base setup is tried a second time if the first attempt fails, and only the
            // second result decides Ret.
            if (Setup(App, new DelegateGetExtensionName(Ext.OnGetExtensionName)) == false)
            {
                Ret = Setup(App, new DelegateGetExtensionName(Ext.OnGetExtensionName)); 
            }

            if (Ret == true)
            {
                // Regional settings are loaded from the engine preferences only after a successful
                // setup; the as cast yields null if the preferences do not implement
                // IREXPreferences2.
                this.RegionalSettingsLoad(ThisExtension.Context.Engine.Preferences as IREXPreferences2); 
            }

            return Ret;
        }

        public override bool OnLoadFromString(ref string[] Strings, REXSystem.DataOperationType OperationType, REXExtensionData.DataMode DataModeSet)
        {
            return ThisExtension.System.LoadFromStringEx(ref Strings, OperationType, DataModeSet);
        }

        public override bool OnSaveToString(ref string[] Strings, REXSystem.DataOperationType OperationType, REXExtensionData.DataMode DataModeSet)
        {
            return ThisExtension.System.SaveToStringEx(ref Strings, OperationType, DataModeSet);
        }

        /// <summary>
        /// The context hooks do no work and always report success.
        /// </summary>
        public override bool OnLoadContext(Autodesk.Revit.DB.Element element, REXSystem.DataOperationType OperationType, REXExtensionData.DataMode DataModeSet)
        {
            return true;
        }

        public override bool OnSaveContext(Autodesk.Revit.DB.Element element, REXSystem.DataOperationType OperationType, REXExtensionData.DataMode DataModeSet)
        {
            return true;
        }

        public override bool OnLoadFromString(ref string[] Strings, REXSystem.DataOperationType OperationType)
        {
            return ThisExtension.System.LoadFromString(ref Strings, OperationType);
        }

        public override bool OnSaveToString(ref string[] Strings, REXSystem.DataOperationType OperationType)
        {
            return ThisExtension.System.SaveToString(ref Strings, OperationType);
        }

        public override bool OnCheckExtensionModuleData(ref string[] Strings, REXSystem.DataOperationType OperationType)
        {
            return ThisExtension.System.CheckExtensionModuleData(ref Strings, OperationType);
        }

        public override bool OnCheckExtensionModuleData(ref string[] Strings, REXSystem.DataOperationType OperationType, REXExtensionData.DataMode DataModeSet)
        {
            return ThisExtension.System.CheckExtensionModuleDataEx(ref Strings, OperationType, DataModeSet);
        }

        /// <summary>
        /// Length becomes the number of progress steps. OnStepBinding advances one step per call,
        /// and OnEndBinding resets the count to zero before hiding the window.
        /// </summary>
        public override void OnStartBinding(int Length)
        {
            ThisExtension.System.SystemBase.Tools.Progress.Show(ThisExtension.GetWindowForParent(), Length);
            ThisExtension.System.SystemBase.Tools.Progress.Header = ThisExtension.System.SystemBase.Resources.Text("REXInitialization");
            ThisExtension.System.SystemBase.Tools.Progress.Text = ThisExtension.System.SystemBase.Resources.Text("REXParametersBinding");
        }

        public override void OnStepBinding()
        {
            ThisExtension.System.SystemBase.Tools.Progress.Step();
        }

        public override void OnEndBinding()
        {
            ThisExtension.System.SystemBase.Tools.Progress.Steps = 0;
            ThisExtension.System.SystemBase.Tools.Progress.Hide();
        }

        /// <summary>
        /// Each wrapper reads the Revit application from the extension at call time and hands it to
        /// the matching base overload.
        /// </summary>
        public Dictionary<int, string> LoadGeneratedElements()
        {
            return LoadGeneratedElements(ThisExtension.Revit.Application());
        }

        public bool SaveGeneratedSelectedElements()
        {
            return SaveGeneratedSelectedElements(ThisExtension.Revit.Application());
        }

        public bool SaveGeneratedElements(List<int> Elements)
        {
            return SaveGeneratedElements(ThisExtension.Revit.Application(), Elements);
        }

        public bool SaveGeneratedElements(List<int> Elements, bool VerifyDeleted)
        {
            return SaveGeneratedElements(ThisExtension.Revit.Application(), Elements, VerifyDeleted);
        }

        public bool FreeGeneratedElements(List<int> Elements)
        {
            return FreeGeneratedElements(ThisExtension.Revit.Application(), Elements);
        }

        public bool ClearGeneratedElements()
        {
            // The base prefix selects the base overload that takes only the application.
            return base.ClearGeneratedElements(ThisExtension.Revit.Application());
        }

        public bool ClearGeneratedElements(bool All)
        {
            return ClearGeneratedElements(ThisExtension.Revit.Application(), All);
        }

        public bool VerifyGeneratedElements()
        {
            return VerifyGeneratedElements(ThisExtension.Revit.Application());
        }

        public void TestSaveLoad()
        {
            // For every selected element that still resolves in the active document, this loads,
            // saves, reloads and removes its host data, then writes the element as its own host id
            // and reads it back. It also saves to and loads from the project once per element.
            foreach (Autodesk.Revit.DB.ElementId ElementIdSet in ThisExtension.Revit.UIApplication.ActiveUIDocument.Selection.GetElementIds())
            {
                Autodesk.Revit.DB.Element ElementSet = ThisExtension.Revit.UIApplication.ActiveUIDocument.Document.GetElement(ElementIdSet);

                if (ElementSet != null)
                {
                    this.LoadFromHost(ElementSet, REXSystem.DataOperationType.All);
                    this.SaveToHost(ElementSet, REXSystem.DataOperationType.All);
                    this.LoadFromHost(ElementSet, REXSystem.DataOperationType.All);
                    this.RemoveFromHost(ElementSet);
                    
                    this.SetHostId(ElementSet, ElementSet);
                    this.GetHostId(ElementSet);
                    this.GetExtensionsIdFromSelection();
                    this.SaveToProject(REXSystem.DataOperationType.All);

                    this.LoadFromProject(REXSystem.DataOperationType.All);
                }
            }
        }

        /// <summary>
        /// This overload ignores the application and reports success; Setup(REXExtension) calls the
        /// two-argument base Setup instead.
        /// </summary>
        public bool Setup(Autodesk.Revit.ApplicationServices.Application revitApp)
        {
            return true;
        }

        public bool IsDynamicUpdateEnabled(Autodesk.Revit.DB.Element element)
        {
            return true;
        }

        public void EnableDynamicUpdate(Autodesk.Revit.DB.Element element, bool enable)
        {
        }

        /// <summary>
        /// Global queries return defaultValue whatever the document or name, and the enable methods
        /// store nothing, so a later query is unaffected by them.
        /// </summary>
        public bool IsGlobalDynamicUpdateEnabled(Autodesk.Revit.DB.Document document = null, bool defaultValue = true)
        {
            return defaultValue;
        }

        public bool IsGlobalDynamicUpdateEnabled(string name, Autodesk.Revit.DB.Document document = null, bool defaultValue = true)
        {
            return defaultValue;
        }

        public void EnableGlobalDynamicUpdate(bool enable, Autodesk.Revit.DB.Document document = null)
        {
        }

        public void EnableGlobalDynamicUpdate(string name, bool enable, Autodesk.Revit.DB.Document document = null)
        {
        }

        public bool IsModuleDynamicUpdateEnabled()
        {
            return true;
        }

        public void EnableModuleDynamicUpdate(bool enable)
        {
        }
    }
}
