using Autodesk.REX.Framework;

namespace REX.Common
{
    public static class REXConst
    {
        #region Public Constants

        /// <summary>
        /// REX product native name (at the dynamic library creation time) 
        /// Constant: Extensions
        /// </summary>
        public const string REX_Name = "Extensions";

        /// <summary>
        /// REX product internal name
        /// Constant: REX_Extensions
        /// </summary>
        public const string REX_NameInternal = "REX_Extensions";

        /// <summary>
        /// REX natice inside release resource default language
        /// </summary>
        public const long ENG_ResDefaultLanguage = 0x1L;

        /// <summary>
        /// REX natice inside release resource default culture
        /// </summary>
        public const string ENG_ResDefaultCulture = "en-US";

        /// <summary>
        /// REX module file extension name
        /// Constant: rxd
        /// </summary>
        public const string REXFileExtensionName = "rxd";

        /// <summary>
        /// REX module file extension name for temporary (export goals)
        /// </summary>
        public const string REXFileExtensionNameTemp = "rxt";

        /// <summary>
        /// TCP Service channel port
        /// </summary>
        public const string SRV_ChannelPort = "9191";

        /// <summary>
        /// Runing service disposition mutex name
        /// </summary>
        public const string SRV_MutexName = "REX.Service";
        
        /// <summary>
        /// Key in registry (application default)
        /// </summary>
        public const string ENG_RegKey = @"SOFTWARE\Autodesk";

        /// <summary>
        /// Key in registry for 64 bit support
        /// </summary>
        public const string ENG_RegKey64 = @"SOFTWARE\Wow6432Node\Autodesk";

        /// <summary>
        /// Key in registry (REX)
        /// </summary>
        public const string ENG_RegKeyREX = @"Extensions";

        /// <summary>
        /// Value for the Language property
        /// </summary>
        public const string ENG_RegKeyValLang = "Language";

        /// <summary>
        /// Value for the CultureInfo property
        /// </summary>
        public const string ENG_RegKeyCultureInfo = "CultureInfo";

        /// <summary>
        /// Value for the VersionName property
        /// </summary>
        public const string ENG_RegKeyVersionName = "VersionName";

        /// <summary>
        /// Value for the REX engine properties
        /// </summary>
        public const string ENG_RegKeyVal = "Engine";

        /// <summary>
        /// Value for the REX version number property
        /// </summary>
        public const string ENG_RegKeyVersion = "Version";

        /// <summary>
        /// Value for the REX directory location
        /// </summary>
        public const string ENG_RegKeyValDir = "Directories";
        
        /// <summary>
        /// Value for the REX contexts
        /// </summary>
        public const string ENG_RegKeyValContexts = "Contexts";

        /// <summary>
        /// REX directory location. (User module directory).
        /// </summary>
        public const string ENG_RegKeyValUserMod = "UserModules";
        
        /// <summary>
        /// REX directory location. (Modules directory).
        /// </summary>
        public const string ENG_RegKeyValMod = "Modules";

        /// <summary>
        /// REX directory location. (Documents directory).
        /// </summary>
        public const string ENG_RegKeyValDoc = "Documents";

        /// <summary>
        /// REX directory location. (Root directory).
        /// </summary>
        public const string ENG_RegKeyValRoot = "Root";

        /// <summary>
        /// REX directory location. (Products directory).
        /// </summary>
        public const string ENG_RegKeyValProducts = "Products";

        /// <summary>
        /// REX directory location. (Shared framework directory).
        /// </summary>
        public const string ENG_RegKeyValFramework = "Framework";

        /// <summary>
        /// REX directory location. (Shared extension directory).
        /// </summary>
        public const string ENG_RegKeyValExtensions = "Extensions";

        /// <summary>
        /// Default REX subdirectories. (Configuration for REX in subdirectory).
        /// </summary>
        public const string ENG_LocConfiguration = "Configuration";

        /// <summary>
        /// Default REX subdirectories. (Assembly cache in subdirectory).
        /// </summary>
        public const string ENG_LocAssemblyCache = "AssemblyCache";

        /// <summary>
        /// Default REX subdirectories. (Assemblies in subdirectory).
        /// </summary>
        public const string ENG_LocAssemblies = "Assemblies";
                
        /// <summary>
        /// Default REX subdirectories. (Foundation in subdirectory).
        /// </summary>
        public const string ENG_LocFoundation = "Foundation";

        /// <summary>
        /// Default REX subdirectories. (Components in subdirectory).
        /// </summary>
        public const string ENG_LocComponents = "Components";

        /// <summary>
        /// Default REX subdirectories. (Interops in subdirectory).
        /// </summary>
        public const string ENG_LocInterop = "Interop";

        /// <summary>
        /// Default REX subdirectories. (Common modules in subdirectory).
        /// </summary>
        public const string ENG_LocModulesShared = "Shared";
        
        /// <summary>
        /// Default REX subdirectories. (ASD Common modules in subdirectory).
        /// </summary>
        public const string ENG_LocModulesSharedASD = "Shared.ASD";

        /// <summary>
        /// Default REX subdirectories. (Robot Common modules in subdirectory).
        /// </summary>
        public const string ENG_LocModulesSharedRobot = "Shared.Robot";

        /// <summary>
        /// Default REX subdirectories. (Revit Common modules in subdirectory).
        /// </summary>
        public const string ENG_LocModulesSharedRevit = "Shared.Revit";

        /// <summary>
        /// Default REX subdirectories. (User location modules in base subdirectory).
        /// Value: Autodesk\REX
        /// </summary>
        public const string ENG_UserLocationBase = @"Autodesk\REX";

        /// <summary>
        /// Default REX subdirectories. (User location modules in modules subdirectory).
        /// Value: Autodesk\Extensions
        /// </summary>
        public const string ENG_UserLocationModules = @"Autodesk\Extensions";
                

        /// <summary>
        /// Default module configuration XML parameters file.
        /// File name: REX.xml
        /// </summary>
        public const string ENG_FileModulesConfiguration = "REX.xml";

        /// <summary>
        /// Modules settings XML parameters file.
        /// File name: settings.xml
        /// </summary>
        public const string ENG_FileSettings = "settings.xml";

        /// <summary>
        /// Modules preferences XML parameters file.
        /// File name: preferences.xml
        /// </summary>
        public const string ENG_FilePreferences = "preferences.xml";

        /// <summary>
        /// Units file name prefix.
        /// Value: units
        /// </summary>
        public const string ENG_FileUnitsPrefix = "units";

        /// <summary>
        /// REX GUID. (Submission Services GUID).
        /// </summary>
        public const string AREX_Application = "YOUR_SUBMISSION_SERVICES_APP_ID";

        /// <summary>
        /// REX GUID. (Local Services GUID).
        /// </summary>
        public const string AREX_Application_2015 = "YOUR_LOCAL_SERVICES_APP_ID";

        /// <summary>
        /// CAD Platform - REX sub product. Subname: Revit Structure context
        /// Value: Revit
        /// </summary>
        public const string REX_RevitName = "Revit";

        /// <summary>
        /// CAD Platform - REX sub product. Subname: Revit Structure context
        /// Value: Structure
        /// </summary>
        public const string REX_RevitSubNameStructure = "Structure";

        /// <summary>
        /// CAD Platform - REX sub product. Subname: Revit Architecture context
        /// Value: Architecture
        /// </summary>
        public const string REX_RevitSubNameArchitecture = "Architecture";

        /// <summary>
        /// CAD Platform - REX sub product. Subname: Revit MEP context
        /// Value: MEP
        /// </summary>
        public const string REX_RevitSubNameMEP = "MEP";

        /// <summary>
        /// CAD Platform - REX sub product. Subname: Revit Stand Alone context
        /// Value: empty
        /// </summary>
        public const string REX_RevitSubNameOneBox = "";

        /// <summary>
        /// CAD Platform - REX product name. Platform name: ESOP
        /// </summary>
        public const string REX_ESOPName = "ESOP";

        /// <summary>
        /// CAD Platform - REX product name. Platform name: RCad
        /// </summary>
        public const string REX_RCadName = "RCad";

        /// <summary>
        /// Constant for the ASD Environment
        /// </summary>
        public const string REX_ASDName = "ASD";
        
        /// <summary>
        /// CAD Platform - REX product name. Platform name: Robot
        /// </summary>
        public const string REX_RobotName = "Robot";

        /// <summary>
        /// CAD Platform - REX product name. Platform name: CBS
        /// </summary>
        public const string REX_CBSProName = "CBSPro";

        /// <summary>
        /// CAD Platform - REX product name. Platform name: Civil 3D
        /// </summary>
        public const string REX_Civil3DName = "Civil3D";

        /// <summary>
        /// CAD Platform - Inventor
        /// </summary>
        public const string REX_InventorName = "Inventor";


        /// <summary>
        /// REX product description file name
        /// File name: product.xml
        /// </summary>
        public const string ENG_ProductXML = "product.xml";

        /// <summary>
        /// REX resource methods. Title. Product trade marks file.
        /// </summary>
        public const string REX_ProductTrademarksFile = "REX_ProductTrademarksFile";

        /// <summary>
        /// REX resource methods. Title. Product resource names.
        /// </summary>
        public const string REX_ProductResIcon = "REX_Icon";

        /// <summary>
        /// REX resource methods. Data. Title. Product subscription icon in manager.
        /// </summary>
        public const string REX_ProductDataSubscriptionIcon = "SubscriptionIcon";

        /// <summary>
        /// REX resource methods. Title. Product resource HTML about name.
        /// </summary>
        public const string REX_ProductAboutHTML = "REX_ProductAboutHTML";

        /// <summary>
        /// Link for the product support
        /// </summary>
        public const string REX_ProductSupportAbout = "REX_ProductSupportAbout";

        /// <summary>
        /// REX resource methods. Title. Product resource bitmap about name.
        /// </summary>
        public const string REX_ProductResAbout = "REX_AboutBitmap";

        /// <summary>
        /// REX resource methods. Data. Title. Product name. 
        /// </summary>
        public const string REX_ProductDataName = "REX_ProductName";

        /// <summary>
        /// REX resource methods. Data. Title. Product subname.
        /// </summary>
        public const string REX_ProductDataSubName = "REX_ProductSubName";

        /// <summary>
        /// REX resource methods. Data. Title. Product name default.
        /// </summary>
        public const string REX_ProductDataSubNameDefault = "REX_ProductSubNameDefault";

        /// <summary>
        /// REX resource methods. Data. Title. Product URL.
        /// </summary>
        public const string REX_ProductDataURL = "REX_URL";

        /// <summary>
        /// REX resource methods. Data. Title. Product Send Feedback URL.
        /// </summary>
        public const string REX_ProductDataFeedbackURL = "REX_FeedbackURL";

        /// <summary>
        /// REX resource methods. Data. Title. Product URL description.
        /// </summary>
        public const string REX_ProductDataURLDesc = "REX_URLDescription";

        /// <summary>
        /// REX resource methods. Reference. Title. Product object.
        /// </summary>
        public const string REX_ProductRefObject = "REX_ProductObject";

        /// <summary>
        /// REX parameters. Options
        /// </summary>
        public const string REX_Options = "REX_Options";

        /// <summary>
        /// REX resource methods. Reference. Data. Title. Product options. Subscription.
        /// </summary>
        public const string REX_Options_Subscription = "subscription";

        /// <summary>
        /// REX resource methods. Title. Product - language services.
        /// </summary>
        public const string REX_Language = "REX_Language";

        /// <summary>
        /// REX resource methods. Title. Product - additional version name.
        /// </summary>
        public const string REX_AdditionalVersionName = "REX_AdditionalVersionName";

        /// <summary>
        /// REX resource methods. Title. Product resource bitmap about name.
        /// </summary>
        public const string REX_Bitmap_About = "REX_Bitmap_About";

        /// <summary>
        /// REX resource methods. Data. Title. Product small bitmap resource name.
        /// </summary>
        public const string REX_ProductDataBitmap_16 = "REX_Bitmap_16";

        /// <summary>
        /// REX resource methods. Data. Title. Product big bitmap resource name.
        /// </summary>
        public const string REX_ProductDataBitmap_32 = "REX_Bitmap_32";

        public const string REX_LevelsRefresh = "REFRESH";

        /// <summary>
        /// Hides ribbon item REX Manager
        /// </summary>
        public const string REX_ManagerCommand_Hide = "ManagerCommand_Hide";

        /// <summary>
        /// Constant value for different methods when temporary pass base parameters directly. (Pass parameters)
        /// Value: Extensions.Parameters
        /// </summary>
        public const string REX_ParametersName = "Extensions.Parameters";
        
        /// <summary>
        /// REX system reference. Activation command document.
        /// </summary>
        public const string ENG_SystemRefParent = "REX_Parent";

        /// <summary>
        /// REX system reference. Current context command helping document.
        /// </summary>
        public const string ENG_SystemRefParentCurrent = "REX_ParentCurrent";

        /// <summary>
        /// REX system reference. Executes run context COMMAND. On the fly context. 
        /// </summary>
        public const string ENG_SystemRefRunContext = "REX_RunContext";
        
        /// <summary>
        /// REX system reference. Verify the setting selection Iodes on synchronization.
        /// </summary>
        public const string ENG_SystemRefVerifySelection = "REX_VerifySelection";
        
        /// <summary>
        /// REX system reference. No systsem message for overwrite.
        /// </summary>
        public const string ENG_SystemNoMessageForOverwrite = "REX_NoMessageForOverwrite";

        /// <summary>
        /// REX system reference. No user interface.
        /// </summary>
        public const string ENG_SystemRefNoUI = "REX_NoUI";

        /// <summary>
        /// REX context for the product version
        /// </summary>
        public const string REX_ProductVersion = "ProductVersion";

        /// <summary>
        /// REX system reference. Template library path
        /// </summary>
        public const string ENG_SystemRefTemplatePath = "REX_TemplatePath";




        /// <summary>
        /// REX context. Revit Element Information.
        /// </summary>
        public const string REX_RevitObjectElements = "Elements";

        /// <summary>
        /// REX context. Revit Command Data.
        /// </summary>
        public const string REX_RevitObjectCommandData = "ExternalCommandData";

        /// <summary>
        /// REX context. Revit Message.
        /// </summary>
        public const string REX_RevitDataMessage = "Message";

        /// <summary>
        /// REX context. Revit Updater Data.
        /// </summary>
        public const string REX_RevitObjectUpdaterData = "UpdaterData";



        /// <summary>
        /// REX context. Civil 3D Document
        /// </summary>
        public const string REX_Civil3DObject = "Civil3DApplication";

        /// <summary>
        /// REX context. Civil 3D Autocad Document
        /// </summary>
        public const string REX_Civil3DACadObject = "Civil3DACadApplication";

        /// <summary>
        /// REX context. Civil 3D Workspace
        /// </summary>
        public const string REX_Civil3DWorkspace = "Civil 3D";

        /// <summary>
        /// REX context. ASD document
        /// </summary>
        public const string REX_RCadObject = "RCad";

        /// <summary>
        /// REX context. ASD Autocad document
        /// </summary>
        public const string REX_RCadACadObject = "RCadACad";

        /// <summary>
        /// REX context. ASD Reference to the base Autocad document
        /// </summary>
        public const string REX_RCadRootObject = "RCadRoot";

        /// <summary>
        /// REX context. ASD Reference to the access database file. Plain design.
        /// </summary>
        public const string REX_RCadDataBaseBar = "bar_rex.mdb";

        /// <summary>
        /// REX context. ASD Reference to the access database file. Imperial design.
        /// </summary>
        public const string REX_RCadDataBaseBarImperial = "bar_rex_imperial.mdb";


        /// <summary>
        /// REX context. Robot end application interface.
        /// </summary>
        public const string REX_RobotApplicationObject = "RobotApplication";

        /// <summary>
        /// REX context. Robot application. Current project.
        /// </summary>
        public const string REX_RobotRnfProjectObject = "RobotRnfProjectObject";

        /// <summary>
        /// REX context. Inventor end application interface.
        /// </summary>
        public const string REX_InventorApplicationObject = "InventorApplication";
        
        /// <summary>
        /// Command activation root item. Returns RootObject object.
        /// </summary>
        public const string REX_RootObject = "RootObject";


        /// <summary>
        /// RCT geometry definition mode
        /// </summary>
        public const string RCT_Geom_Mode = "RCT:GEOM";

        /// <summary>
        /// RCT reinforcement definition mode
        /// </summary>
        public const string RCT_Reinf_Mode = "RCT:REINF";

        /// <summary>
        /// RCT constant definition
        /// </summary>
        public const string RCT_Geom_Dim_Fixed_Enabled = "RCT:FIXED_ON";

        /// <summary>
        /// RCT constant definition
        /// </summary>
        public const string RCT_Geom_Dim_Fixed_Disabled = "RCT:FIXED_OFF";


        /// <summary>
        /// REX information value name for description
        /// Value name:REX_ModuleDescription
        /// </summary>
        public const string ENG_ResModuleDescription = "REX_ModuleDescription";

        /// <summary>
        /// REX information value name for version information
        /// File name:REX_VersionInfo
        /// </summary>
        public const string ENG_ResVersionInfo = "REX_VersionInfo";


        /// <summary>
        /// Value name for query
        /// </summary>
        public const string REX_InteractiveCommandQuery = "REX_InteractiveCommandQuery";

        /// <summary>
        /// Value name for call
        /// </summary>
        public const string REX_InteractiveCommandCall = "REX_InteractiveCommandCall";



        public struct Journaling
        {
            public const string ModuleName = "REXJournalingModuleName";
            public const string ModuleData = "REXJournalingModuleData";
        }


        /// <summary>
        /// Unit XML data. Unit identification
        /// </summary>
        public const string ENG_UnitDataId = "Id";

        /// <summary>
        /// Unit XML data. Unit identification
        /// </summary>
        public const string ENG_UnitDataIdInterface = "IdInterface";

        /// <summary>
        /// Unit XML data. Unit data
        /// </summary>
        public const string ENG_UnitData = "Data";

        /// <summary>
        /// Unit XML data. Unit data suffix value
        /// </summary>
        public const string ENG_UnitDataSuffix = "Suffix";

        /// <summary>
        /// Unit preference group. Units
        /// </summary>
        public const string ENG_Units = "Units";

        /// <summary>
        /// Unit preference group. Interface units
        /// </summary>
        public const string ENG_InterfaceUnits = "InterfaceUnits";




        /// <summary>
        /// Command Regional modified settings
        /// Command Description
        /// </summary>
        public struct RegionalSettings
        {
            public const string Data_CommandDescription = "CommandDescription";
            public const string Data_CommandImage = "CommandImage";
        }

        /// <summary>
        /// REX context. REX inside contexts.
        /// </summary>
        public struct RunContext
        {
            public const string Civil3D = REXConst.REX_Civil3DName;
            public const string Inventor = REXConst.REX_InventorName;
            public const string RCad = REXConst.REX_RCadName;
            public const string Robot = REXConst.REX_RobotName;
            public const string Revit = REXConst.REX_RevitName;
            public const string ESOP = REXConst.REX_ESOPName;
            public const string CBS = REXConst.REX_CBSProName;
            public const string OperationClear = "OperationClear";
            public const string OperationUpdate = "OperationUpdate";
            public const string OperationEditTemplate = "OperationEditTemplate";
            public const string RCadCreate = "ASDCreate";
            public const string RCadModify = "ASDModify";
            public const string RCadMcopy = "ASDMcopy";
            public const string RCadUpdate = "ASDUpdate";
            public const string RCadGenerate = "ASDGenerate";
            public const string RCadFormwork = "ASDFormwork";
            public const string RCadCreate3d = "ASDCreate3d";
            public const string RCadCreate3dShape = "ASDCreate3dShape";
            public const string RCadCreateShape = "ASDCreateShape";
            

            /// <summary>
            /// Query for user interface context
            /// </summary>
            public const string QueryUserInterface = "UserInterface";

            /// <summary>
            /// Query for API interface context
            /// </summary>
            public const string QueryAPIInterface = "APIInterface";
        }






        /// <summary>
        /// Engine system constatant of the dedicated design version
        /// </summary>
        public static string ENG_DedicatedCompatibileVersionName
        {
            get { return REXVersionControl.ENG_DedicatedCompatibileVersionName; }
        }

        /// <summary>
        /// Engine system constatant of the dedicated design version
        /// </summary>
        public static string ENG_DedicatedVersionName
        {
            get { return REXVersionControl.ENG_DedicatedVersionName; }
        }



        /// <summary>
        /// Engine system constant of the section design product's version (its configured version, else the dedicated one)
        /// </summary>
        public static string ENG_Section6VersionName
        {
            get
            {
                REXConfigurationProduct configurationProduct = REXVersionControl.GetConfigurationProduct(REXInterfaceType.TEKLA_SEC6);
                if (configurationProduct == null || string.IsNullOrEmpty(configurationProduct.Versions))
                    return ENG_DedicatedVersionName;
                else
                    return configurationProduct.Versions;
            }
        }

        /// <summary>
        /// CAD Platform - Civil 3D - Progid. Civil 3D application.
        /// </summary>
        public static string REX_Civil3DProgIdApp
        {
            get
            {
                REXConfigurationProduct configurationProduct = REXVersionControl.GetConfigurationProduct(REXInterfaceType.IntCivil3D);
                if (configurationProduct == null || string.IsNullOrEmpty(configurationProduct.Platform))
                    return "AeccXUiLand.AeccApplication.8.0";
                else
                    return configurationProduct.ProgId;
            }
        }

        /// <summary>
        /// CAD Platform - RCad - Connection name 
        /// </summary>
        public static string REX_RCadConnection
        {
            get { return REXVersionControl.REX_RCadConnection; }
        }
        #endregion
    }
}
