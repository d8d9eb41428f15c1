namespace Autodesk.REX.Framework
{
    /// <summary>
    /// The product (host) that runs the engine. Names of two generations of the files that mean one
    /// product share one value.
    /// </summary>
    public enum REXInterfaceType
    {
        IntNone = 0, R_None = IntNone, rxUnknown = IntNone, REX_UNKNOWN = IntNone,
        IntFramework = 1,
        IntRSA = 2, rxIntRobot = IntRSA, REX_ROBOT = IntRSA,
        IntACad = 3, rxIntAutoCAD2000 = IntACad,
        IntCivil3D = 4, Civil3D = IntCivil3D,
        REX_REVIT = 5,
        ASDRCADVer01 = 6,
        Inventor = 7,
        TEKLA_SEC6 = 8,
        CommonForm = 9,
    }

    /// <summary>
    /// How a unit category shows its values.
    /// </summary>
    public enum REXUnitsDisplayTypes
    {
        DISPLAY_TYPE_DECIMAL = 0, eDecimal = DISPLAY_TYPE_DECIMAL,
        DISPLAY_TYPE_FRACTIONAL_FEET_INCHES = 1, eFraction = DISPLAY_TYPE_FRACTIONAL_FEET_INCHES,
        DISPLAY_TYPE_FRACTIONAL_INCHES = 2,
        DISPLAY_TYPE_SCIENTIFIC = 3,
        eFeetDecimal = 4,
        SingleText = 5,
        MultipleText = 6,
    }

    /// <summary>
    /// The unit category of a unit control: UT_X stands for the engine's category UC_X
    /// (see REXEditControlEngine.GetUnitName).
    /// </summary>
    public enum EUnitType
    {
        UT_Text, UT_Number, UT_Coefficient, UT_Percent, UT_Currency,
        UT_Length, UT_Angle, UT_SectionDim, UT_StructureDim, UT_SectionChar, UT_SectionDiam, UT_Displacement,
        UT_SecDimDistLen, UT_DispDistLen, UT_AngleLen, UT_ConnectionDim, UT_CoverChar, UT_Spacing,
        UT_Surface, UT_Volume, UT_MomentOfInertia, UT_SectionArea,
        UT_Force, UT_ForceDistLen, UT_ForceDistSurf, UT_ForceDistVol, UT_SurfForce, UT_Moment, UT_MomentDistLen,
        UT_Stress, UT_Pressure, UT_Mass, UT_MassDens, UT_MassDistLen, UT_Temp, UT_TempGradient, UT_Time,
        UT_Frequency, UT_FrequencyPolar, UT_Speed, UT_SpeedPolar, UT_Accel, UT_AccelPolar, UT_Energy, UT_Power,
        UT_PowerFlux, UT_PowerTime, UT_Flux, UT_ImpactRes,
        UT_CostCurr, UT_CostCurrDivArea, UT_CostCurrDivLen, UT_CostCurrDivMass, UT_CostCurrDivTimeMachine,
        UT_CostCurrDivTimeWork, UT_CostCurrDivVol, UT_CostTimeMachine, UT_CostTimeWork,
    }

    /// <summary>
    /// The system of units of a context and of the units engine. REX_METRIC and eMetric name Metric,
    /// REX_USA and eImperial name Imperial.
    /// </summary>
    public enum REXUnitsSystemType
    {
        REXUnitsSystem_Unknown = -1,
        Metric = 0, REX_METRIC = Metric, eMetric = Metric,
        Imperial = 1, REX_USA = Imperial, eImperial = Imperial,
    }

    /// <summary>
    /// How the engine runs an extension: stand-alone (from a host's command), as part of a program
    /// (the program shows its own progress and commands), or through the API.
    /// </summary>
    public enum REXMode
    {
        rxModeStandAlone = 0,
        rxModeProgram = 1,
        API = 2,
    }

    /// <summary>
    /// How an extension shows itself. A modal dialog (Standard, Modal, rxCtrlStandAloneDlg, REX_REXFORM),
    /// a modeless one, a control placed in another window (Control, rxCtrlStandAloneManaged, Attached,
    /// REXCONTROL_USER_PANE, RCM_Hosted), a hidden dialog, or no user interface (API).
    /// </summary>
    public enum REXControlMode
    {
        Standard = 0, Modal = Standard, rxCtrlStandAloneDlg = Standard, REX_REXFORM = Standard,
        NonModal = 1, rxCtrlStandAloneDlgModeless = NonModal,
        Control = 2, rxCtrlStandAloneManaged = Control, Attached = Control, REXCONTROL_USER_PANE = Control, RCM_Hosted = Control,
        Hide = 3,
        API = 4,
    }

    /// <summary>
    /// The command sent to an extension (IREXApplication.Command). IntRun is rxCommRun, IntQuery asks for
    /// an interface (rxCommGetInterface), REXCOMMAND_CLOSE closes (rxCommFileClose), REXCOMMAND_CUSTOM is
    /// the extension's own command (User).
    /// </summary>
    public enum REXCommandType
    {
        User = 0, REXCOMMAND_CUSTOM = User,
        rxCommRun = 1, IntRun = rxCommRun,
        rxCommGetInterface = 2, IntQuery = rxCommGetInterface,
        rxCommRunClose = 3,
        rxCommRunQuery = 4,
        rxCommHelpAbout = 5,
        rxCommHelpHelp = 6,
        rxCommGetContext = 7,
        rxCommFileClose = 8, REXCOMMAND_CLOSE = rxCommFileClose,
        rxCommLinkAppClose = 9,
        REXCOMMAND_REFRESH = 10,
        CreateUserControl = 11,
        Apply = 12,
        DisposeControl = 13,
    }

    /// <summary>
    /// Events the engine forwards to an extension (REXEvent.Event).
    /// </summary>
    public enum REXEventType
    {
        rxEvtConfigFileChanged = 0,
        RevitDocumentChanged, RevitDocumentClosed, RevitDocumentClosing, RevitDocumentCreated, RevitDocumentCreating,
        RevitDocumentOpened, RevitDocumentOpening, RevitDocumentPrinted, RevitDocumentPrinting, RevitDocumentSaved,
        RevitDocumentSavedAs, RevitDocumentSaving, RevitDocumentSavingAs, RevitDocumentSynchronizedWithCentral,
        RevitDocumentSynchronizingWithCentral, RevitElementAdded, RevitElementModified, RevitElementRemoved,
        RevitFileExported, RevitFileExporting, RevitFileImported, RevitFileImporting, RevitSelectionChanged,
        RevitViewPrinted, RevitViewPrinting,
    }

    /// <summary>
    /// What an extension's run left: rxResSavedUpdated (OK), rxResSaved (OKNoMessage) or nothing done
    /// (rxResNotAvailable, Cancel, the value a context starts with).
    /// </summary>
    public enum REXResultType
    {
        Cancel = 0, rxResNotAvailable = Cancel,
        OK = 1, rxResSavedUpdated = OK,
        OKNoMessage = 2, rxResSaved = OKNoMessage,
    }

    /// <summary>
    /// The state of an extension's window.
    /// </summary>
    public enum REXStatusType
    {
        rxStatusNotAvailable = 0,
        rxStatusShown = 1,
        rxStatusClosedOK = 2,
        rxStatusClosedCancel = 3,
    }

    /// <summary>
    /// Which version an extension reports (IREXApplication.GetVersion).
    /// </summary>
    public enum REXVersionType
    {
        Extension = 0,
        Engine = 1,
        Controls = 2,
        Math = 3,
        Main = 4,
    }

    /// <summary>
    /// The licence level of a module. LevelNone: nothing answered; Low (LevelLow) is the lowest level,
    /// the answer of a licence that is refused.
    /// </summary>
    public enum REXLevel
    {
        LevelNone = 0,
        LevelLow = 1, Low = LevelLow,
        LevelHi = 2,
        LevelFree = 3,
    }

    /// <summary>
    /// The stage of an extension in which errors were added.
    /// </summary>
    public enum REXErrorContext
    {
        rxErrContextNone = 0,
        rxErrContextCreate = 1,
        rxErrContextRun = 2,
        rxErrContextRunProcess = 3,
    }

    /// <summary>
    /// How grave an error is; a critical error stops the extension's run.
    /// </summary>
    public enum REXErrorLevel
    {
        rxErrorWarning = 0,
        rxErrorError = 1,
        rxErrorCritical = 2,
    }

    /// <summary>
    /// How the user closed an engine dialog.
    /// </summary>
    public enum REXDialogResult
    {
        rxDialogResultCancel = 0,
        rxDialogResultOK = 1,
    }

    /// <summary>
    /// What the manager tells its listeners.
    /// </summary>
    public enum REXManagerEventType
    {
        GenerationOpening = 0,
        Closed = 1,
        RegionalChanged = 2,
        RegionalLoad = 3,
    }
}
