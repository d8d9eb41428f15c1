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
}
