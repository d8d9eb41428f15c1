/*
 * Callback contracts for a REX extension, layered by inheritance: IREXThisExtension exposes the
 * extension, application and context. IREXExtension adds lifecycle, dialog, layout, run, close,
 * data and template callbacks, and IREXExtension2, 3 and 4 each add a few more.
 */
using System;
using System.Windows.Forms;
using Autodesk.REX.Framework;

namespace REX.Common
{
    public interface IREXExtension3 : IREXExtension2
    {
        void OnSetContext(Autodesk.REX.Framework.REXContext context);
    }

    public interface IREXExtension : IREXThisExtension
    {
        // Initialize Extension object
        bool OnInitialize();

        // Initialize Extension data
        void OnCreate();

        void OnCreateDialogs();
        void OnCreateLayout();

        void OnSetDialogs();
        void OnSetData();

        void OnShowResults();
        void OnActivateLayout(REXLayoutItem LItem, bool Activate);
        
        void OnErrorSelected(REXErrorsEventArgs e);

        bool OnCanRun();
        void OnRun();

        bool OnCanClose();
        /// <summary>
        /// Overload taking a REXCanCloseType, alongside the parameterless form above.
        /// </summary>
        bool OnCanClose(REXCanCloseType Type);

        //Close Extension object
        void OnClose();

        void OnPreferencesChanged();
        string OnGetText(string Name);

        void OnUpdateDialogs();
        
        bool OnDataLoad();
        void OnDataLoaded(bool Result);

        bool OnDataSave();
        void OnDataSaved(bool Result);

        /// <summary>
        /// The out flag reports separately from the bool result whether clearing is implemented.
        /// </summary>
        bool OnClear(out bool Implemented);

        bool OnLoadTemplate();
        bool OnSaveTemplate();

        /// <summary>
        /// The command and event structs are passed by reference, so an implementation can modify
        /// them.
        /// </summary>
        object OnCommand(ref REXCommand CommandStruct);
        object OnEvent(ref REXEvent EventStruct);
    }

    public interface IREXThisExtension
    {
        REXExtension ThisExtension { get; set; }
        REXApplication ThisApplication { get; }
        Autodesk.REX.Framework.REXContext ThisContext { get; }
    }

    public interface IREXExtension2 : IREXExtension
    {
        void OnRegionalSettingsChanged();
        bool OnCanActivateLayout(REXLayoutItem LItem);

        string OnGetExtensionName(REXExtensionNameContext nameContext);
    }

    public enum REXCanCloseType
    {
        Close,
        OK,
        Check
    }

    public interface IREXExtension4 : IREXExtension3
    {
        /// <summary>
        /// Nullable result: null is a third outcome besides true and false.
        /// </summary>
        bool? OnCheckValidity();
    }
}
