using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.REX.Framework;
using REX.DContentGeneratorLT;
using System.Windows.Forms;
using System.Drawing;
using Application = REX.DContentGeneratorLT.Application;
using REX.Common;
using REX.ContentGenerator.Families;

namespace REX.ContentGenerator.Dialog {
    public class REXContentDialogManager {
        private SelectionForm _SelectionForm;
        private IREXApplication _ApplicationInstance;
        private REXContext _Context;
        private static bool _ResolveHandlerAdded;
        private static readonly object _ResolveLock = new object();

        public REXContentDialogManager(REXContext context) {
            _Context = context;
            lock ( _ResolveLock ) {
                if ( !_ResolveHandlerAdded ) {
                    AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler( SharedAssemblyResolve );
                    _ResolveHandlerAdded = true;
                }
            }

            REXEnvironment env = new REXEnvironment( REXConst.ENG_DedicatedVersionName );
            string path = System.IO.Path.Combine( env.GetPath( REXEnvironment.PathType.DedicatedLibraries ), "AREXContentGenerator\\DContentGeneratorLT" );
            REXAssemblies.AssembliesPaths.Add( path );
            REXAssemblies.AssembliesPaths.Add( path );
        }
        private static System.Reflection.Assembly SharedAssemblyResolve( object sender, ResolveEventArgs args ) {
            return REXAssemblies.Resolve( sender, args, REXConst.ENG_DedicatedVersionName, System.Reflection.Assembly.GetExecutingAssembly() );
        }
        private System.Reflection.Assembly CurrentDomain_AssemblyResolve( object sender, ResolveEventArgs args ) {
            return REXAssemblies.Resolve( sender, args, REXConst.ENG_DedicatedVersionName, System.Reflection.Assembly.GetExecutingAssembly() );
        }

        /// <summary>
        /// Set application instance for selection dialog.
        /// </summary>
        /// <param name="settings">Application settings.</param>
        public void SetApplicationInstance( REXContentDialogSettings settings) {
            // create application instance only once
            if ( _ApplicationInstance == null ) {
                REXEnvironment env = new REXEnvironment( REXConst.ENG_DedicatedVersionName );
                REXContext execContext = new REXContext();
                
                REXContext.Set( ref execContext, ref _Context, false );
                execContext.Extension.References.Add( "DialogSettings", settings );
                execContext.Control.ControlMode = REXControlMode.Attached;

                Application instance = new Application();

                if ( instance == null || instance.Create( ref execContext ) == false ) {
                    _ApplicationInstance = null;
                    return;
                }
                _ApplicationInstance = (IREXApplication)instance;
            }
        }

        /// <summary>
        /// Show selection dialog in specific position and return result.
        /// </summary>
        /// <param name="settings">Modifiable content dialog settings.</param>
        /// <param name="owner">Wrapper for using IWin32Window interface as parent from IntPtr.</param>
        /// <returns>True if the dialog was confirmed.</returns>
        public bool ShowContentDialogParentIntPtr( REXContentDialogSettings settings, IntPtr owner ) {
            HWnd hwnd = new HWnd( owner ); // HWnd represents REX.Common wrapper class that need to be used
            if ( ShowContentDialog( settings, hwnd ) == DialogResult.OK )
                return true;
            return false;
        }

        /// <summary>
        /// Show selection dialog in specific position and return result.
        /// </summary>
        /// <param name="settings">Modifiable content dialog settings.</param>
        /// <param name="owner">Owner window interface.</param>
        /// <returns>OK if the dialog was confirmed, otherwise Cancel.</returns>
        public DialogResult ShowContentDialog( REXContentDialogSettings settings, IWin32Window owner ) {
            // set full object type settings for application
            SetApplicationInstance( settings );
            // create or use existing selection dialog (only one dialog can be opened)
            SetSelectionForm();
            if ( _ApplicationInstance != null ) {
                // possiblity to change dialog icon
                if ( settings.DialogIcon != null )
                    _SelectionForm.Icon = settings.DialogIcon;
                // possiblity to set other name to dialog caption
                if ( !String.IsNullOrEmpty( settings.Caption ) )
                    _SelectionForm.SetTexts( settings.Caption );
                REXCommand cmd = new REXCommand( REXCommandType.CreateUserControl, settings);
                _ApplicationInstance.Command( ref cmd );

                // get the UserControl and set some properties
                UserControl control = _ApplicationInstance.Control() as UserControl;
                control.Dock = DockStyle.Fill;
                _SelectionForm.AddControl( control );
                _SelectionForm.SetHeight( settings.RegionalSettings );
                if ( _SelectionForm.ShowDialog( owner ) == DialogResult.OK ) {
                    REXCommand cmdapply = new REXCommand( REXCommandType.Apply );
                    _ApplicationInstance.Command( ref cmdapply );
                    return DialogResult.OK;
                }
            }
            return DialogResult.Cancel;
        }
        /// <summary>
        /// Dispose dialog control and form.
        /// </summary>
        public void DisposeContentDialog() {
            if ( _ApplicationInstance != null ) {
                REXCommand cmd = new REXCommand( REXCommandType.DisposeControl );
                _ApplicationInstance.Command( ref cmd );

                if (_SelectionForm!=null)
                    _SelectionForm.Dispose();
                _SelectionForm = null;
                _ApplicationInstance = null;
            }
        }
        /// <summary>
        /// Creates new instance of SelectionForm if it does not exists.
        /// </summary>
        private void SetSelectionForm() {
            if ( _SelectionForm == null )
                _SelectionForm = new SelectionForm();
        }


    }

    /// <summary>
    /// Modifiable content dialog settings.
    /// </summary>
    public class REXContentDialogSettings {
        public const string keyExtensionModuleName = "DContentGeneratorLT";
        public const string keyDialogSettings = "DialogSettings";
        /// <summary>
        /// Dialog settings for each category.
        /// </summary>
        private Dictionary<ECategoryType, REXContentDialogCategorySettings> _Categories;
        /// <summary>
        /// Dialog settings for each category.
        /// </summary>
        public Dictionary<ECategoryType, REXContentDialogCategorySettings> Categories {
            get { return _Categories; }
            set { _Categories = value; }
        }
        /// <summary>
        /// Section filter settings.
        /// </summary>
        public REXContentDialogCategorySettings SectionDBSettings {
            get { return _Categories[ECategoryType.SECTION_DB]; }
        }
        /// <summary>
        /// Section param filter settings.
        /// </summary>
        public REXContentDialogCategorySettings SectionParamSettings {
            get { return _Categories[ECategoryType.SECTION_PARAM]; }
        }
        /// <summary>
        /// Material filter settings.
        /// </summary>
        public REXContentDialogCategorySettings MaterialSettings {
            get { return _Categories[ECategoryType.MATERIAL]; }
        }

        /// <summary>
        /// Dialog mode.
        /// </summary>
        private EContentDialogMode _DialogMode;
        /// <summary>
        /// Setup with regional settings.
        /// </summary>
        private bool _RegionalSettings;
        /// <summary>
        /// Show list of selecting items.
        /// </summary>
        private bool _ShowList;
        /// <summary>
        /// Show progress bar during executing selection.
        /// </summary>
        private bool _Progress;
        /// <summary>
        /// Dialog mode.
        /// </summary>
        public EContentDialogMode DialogMode {
            get { return _DialogMode; }
            set { _DialogMode = value; }
        }
        /// <summary>
        /// Setup with regional settings.
        /// </summary>
        public bool RegionalSettings {
            get { return _RegionalSettings; }
            set { _RegionalSettings = value; }
        }
        /// <summary>
        /// Show list of selecting items.
        /// </summary>
        public bool ShowList {
            get { return _ShowList; }
            set { _ShowList = value; }
        }
        /// <summary>
        /// Show progress bar during executing selection.
        /// </summary>
        public bool Progress {
            get { return _Progress; }
            set { _Progress = value; }
        }
        /// <summary>
        /// Icon.
        /// </summary>
        public Icon DialogIcon { get; set; }
        /// <summary>
        /// Name to dialog caption.
        /// </summary>
        public string Caption { get; set; }
        /// <summary>
        /// True if validation of the types (example: from a database) is need to be done. Default is true.
        /// </summary>
        public bool ValidateTypes { get; set; }

        public REXContentDialogSettings() {
            _Categories = new Dictionary<ECategoryType, REXContentDialogCategorySettings>();
            _Categories.Add( ECategoryType.MATERIAL, new REXContentDialogCategorySettings( ECategoryType.MATERIAL, this ) );
            _Categories.Add( ECategoryType.SECTION_DB, new REXContentDialogCategorySettings( ECategoryType.SECTION_DB, this ) );
            _Categories.Add( ECategoryType.SECTION_PARAM, new REXContentDialogCategorySettings( ECategoryType.SECTION_PARAM, this ) );

            _ShowList = true;
            _Progress = true;
            ValidateTypes = true;
        }
        /// <summary>
        /// Gets settings for a Category.
        /// </summary>
        /// <param name="category">A category of the setting.</param>
        /// <returns></returns>
        public REXContentDialogCategorySettings GetSettings( ECategoryType category ) {
            if ( _Categories.ContainsKey( category ) )
                return _Categories[category];
            return null;
        }
        /// <summary>
        /// Gets visible categories.
        /// </summary>
        /// <returns>The visible Categories.</returns>
        public List<ECategoryType> GetVisibleCategories() {
            List<ECategoryType> res = new List<ECategoryType>();
            foreach ( REXContentDialogCategorySettings cat in _Categories.Values )
                if ( cat.Visible )
                    res.Add( cat.Category );
            return res;
        } 
        /// <summary>
        /// Gets if the Category visible.
        /// </summary>
        /// <param name="category">A category to check.</param>
        /// <returns>True if the Category is visible.</returns>
        public bool IsVisible( ECategoryType category ) {
            REXContentDialogCategorySettings settings = GetSettings( category );
            return settings != null && settings.Visible;
        }
        /// <summary>
        /// Set only one category visible.
        /// </summary>
        /// <param name="category">A category to set only visible.</param>
        public void SetOneCategoryVisible( ECategoryType category ) {
            foreach ( REXContentDialogCategorySettings cat in _Categories.Values )
                cat.Visible = category == cat.Category;
        }
    }

    /// <summary>
    /// Modifiable object type settings.
    /// </summary>
    public class REXContentDialogCategorySettings{
        REXContentDialogSettings _ParentSetting;
        bool _Visible;
        ECategoryType _Category;
        Dictionary<string, List<REXFamilyType>> _Databases;
        REXFamilyType _SelectedElement;
        List<REXFamilyType> _SelectedElements;
        /// <summary>
        /// Can select elements of that kind.
        /// </summary>
        public bool Visible {
            get { return _Visible; }
            set { _Visible = value; }
        }
        public ECategoryType Category {
            get { return _Category; }
        }
        public Dictionary<string, List<REXFamilyType>> Databases {
            get { return _Databases; }
            set { _Databases = value; }
        }
        public REXFamilyType SelectedElement {
            get { return _SelectedElement; }
            set { _SelectedElement = value; }
        }
        public List<REXFamilyType> SelectedElements {
            get { return _SelectedElements; }
        }
        public REXContentDialogCategorySettings( ECategoryType category, REXContentDialogSettings parent ) {
            _Category = category;
            _Visible = false;
            _ParentSetting = parent;
            _Databases = new Dictionary<string, List<REXFamilyType>>();
            _SelectedElements = new List<REXFamilyType>();
        }
    }
}
